/*
 * Renders a shared native-ad element on Android. It picks an SDK wrapper from the element's sdk
 * string and shows that wrapper's inflated view as the native control. It also links element and
 * wrapper through each other's BindingContext, so the wrapper can fall back to the element's
 * success and failure delegates.
 */
using System;
using CrossApp;
using CrossApp.Droid;
using FFImageLoading.Forms.Droid;
using Xamarin.Forms.Platform.Android;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(NativeAdView), typeof(NativeAdViewRender))]
namespace CrossApp.Droid
{
    public class NativeAdViewRender:Xamarin.Forms.Platform.Android.ViewRenderer
    {
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);
            // Setup runs only when there was no previous element; otherwise nothing is rebuilt.
            if (e.OldElement == null)
            {
                var _element = (INativeADView)Element;
                // The substring tests run in this order, so an sdk value containing both "vpon"
                // and "admob" gets the Vpon wrapper. A value matching none leaves no native
                // control.
                if (_element.sdk.IndexOf("vpon") >= 0)
                {
                    var _context = new VponNativeADEx(MainActivity.MainContext, _element.id);
                    _context.BindingContext = _element;
                    base.SetNativeControl(_context.nativeAdView);
                    _element.BindingContext = _context;
                    // This handler runs after the wrapper's own reload step, which may have
                    // inflated a new view. The check swaps that view in only when it changed.
                    _context.ReloadDelegate += () => { if (Control != _context.nativeAdView) SetNativeControl(_context.nativeAdView); };
                }
                else if (_element.sdk.IndexOf("admob") >= 0)
                {
                    // There is no reload handler here because the Admob wrapper inflates its view
                    // only once, so Control stays valid across reloads.
                    var _context = new AdmobNativeADEx(MainActivity.MainContext, _element.id);
                    _context.BindingContext = _element;
                    base.SetNativeControl(_context.nativeAdView);
                    _element.BindingContext = _context;
                }
                else if (_element.sdk.IndexOf("facebook") >= 0)
                {
                    var _context = new FacebookNativeADEx(MainActivity.MainContext, _element.id);
                    _context.BindingContext = _element;
                    base.SetNativeControl(_context.nativeAdView);
                    _element.BindingContext = _context;
                    _context.ReloadDelegate += () => { if (Control != _context.nativeAdView) SetNativeControl(_context.nativeAdView); };
                }
            }

        }
    }
}
