/*
 * Renders the shared banner element on Android. It creates the SDK wrapper named in the sdk
 * string, shows the wrapper's ad view as the native control and stores the wrapper as the
 * element's BindingContext. Each branch also hooks the wrapper's reload, so an ad object recreated
 * after a release replaces the current control.
 */
using System;
using Android.Content;
using CrossApp;
using Xamarin.Facebook.Ads;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using global::Android.Views;
using Com.Vpadn.Ads;
using Android.Gms.Ads;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(BannerADView), typeof(CrossApp.Droid.AdsBannerViewRender))]
namespace CrossApp.Droid
{
    public class AdsBannerViewRender : Xamarin.Forms.Platform.Android.ViewRenderer
    {
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);
            // Setup runs only when there was no previous element.
            if (e.OldElement == null)
            {
                var _element = (BannerADView)Element;
                // The tests run admob, then vpon, then facebook, so the first substring found
                // wins. The match is case-sensitive, and an sdk value matching none leaves the
                // renderer without a native control.
                if (_element.sdk.IndexOf("admob") >= 0)
                {
                    var _context = new AdmobEx(MainActivity.MainContext, _element.id);
                    // The wrapper has already run Init in its constructor, so ad is set here; a
                    // reload after a release makes a new ad, which then replaces the old control.
                    base.SetNativeControl(_context.ad);
                    _element.BindingContext = _context;
                    _context.ReloadDelegate += () => { if (Control != _context.ad) SetNativeControl(_context.ad); };
                }
                else if (_element.sdk.IndexOf("vpon") >= 0)
                {
                    var _context = new VponEx(MainActivity.MainContext, _element.id);
                    base.SetNativeControl(_context.ad);
                    _element.BindingContext = _context;
                    _context.ReloadDelegate += () => { if (Control != _context.ad) SetNativeControl(_context.ad); };
                }
                else if (_element.sdk.IndexOf("facebook") >= 0)
                {
                    var _context = new FacebookEx(MainActivity.MainContext, _element.id);
                    base.SetNativeControl(_context.ad);
                    _element.BindingContext = _context;
                    _context.ReloadDelegate += () => { if (Control != _context.ad) SetNativeControl(_context.ad); };
                }
            }

        }
    }
}
