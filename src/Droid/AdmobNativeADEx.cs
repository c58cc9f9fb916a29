/*
 * Loads a Google Mobile Ads native content ad into a layout that is inflated once per wrapper.
 * Init maps the layout's asset views and prepares an AdLoader builder, whose content callback
 * fills those views and whose listener reports the outcome. Reload builds a loader from that
 * builder and sends a request, and the constructor runs Init and an immediate reload, so loading
 * starts on construction. Results go to this wrapper's delegates or, when those are unset, to
 * those of the INativeADView in BindingContext.
 */
using System;
using System.Linq;
using Android.Gms.Ads;
using Android.Gms.Ads.Formats;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace CrossApp.Droid
{
    public class ForAppInstallAdEvt : Java.Lang.Object, NativeAppInstallAd.IOnAppInstallAdLoadedListener
    {
        public void OnAppInstallAdLoaded(NativeAppInstallAd ad)
        {
        }
    }
    /// <summary>
    /// Fills the given content-ad view from a loaded ad. It keeps a reference to the view because
    /// the loader callback receives only the ad.
    /// </summary>
    public class ForContentAdEvt :  Java.Lang.Object, NativeContentAd.IOnContentAdLoadedListener
    {
        NativeContentAdView nativeAdView;
        public ForContentAdEvt(NativeContentAdView n)
        {
            nativeAdView = n;
        }
        public void OnContentAdLoaded(NativeContentAd ad)
        {
            // The casts assume the layout's headline, body and call-to-action views are TextViews
            // and its image and logo views are ImageViews. Any other type throws
            // InvalidCastException.
            if (nativeAdView != null)
            {
                ((TextView)nativeAdView.HeadlineView).Text = ad.Headline;
                ((TextView)nativeAdView.BodyView).Text = ad.Body;
                ((TextView)nativeAdView.CallToActionView).Text = ad.CallToAction;
                var _advertiser = (TextView)nativeAdView.AdvertiserView;
                if (_advertiser != null)
                    _advertiser.Text = ad.Advertiser;
                var _images = ad.Images;
                // Only the first image is shown; an ad with no images leaves the image view as it
                // was.
                if (_images.Count > 0)
                {
                    ((ImageView)nativeAdView.ImageView).SetImageDrawable(_images.First().Drawable);
                }
                var _logo = ad.Logo;
                if (_logo == null)
                {
                    // Invisible rather than Gone keeps the logo's space in the layout, so the
                    // other assets do not shift.
                    nativeAdView.LogoView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    ((ImageView)nativeAdView.LogoView).SetImageDrawable(_logo.Drawable);
                    nativeAdView.LogoView.Visibility = ViewStates.Visible;
                }
                // SetNativeAd links the ad to this view and is called last, after every asset view
                // is set.
                nativeAdView.SetNativeAd(ad);
            }
        }
    }
    public class AdmobNativeADEx : INativeADView
    {
        public NativeContentAdView nativeAdView;
        public AdLoader.Builder ad;
        global::Android.Content.Context context;
        public AdmobNativeADEx(global::Android.Content.Context _context, string _id)
        {
            context = _context;
            id = _id;

            ReloadDelegate += () =>
            {
                if (ad == null)
                    Init();

                AdRequest.Builder builder = new AdRequest.Builder();
                // A new AdLoader is built from the stored builder on every reload, so one builder
                // serves all requests until a release clears it.
                ad.Build().LoadAd(builder.Build());
            };
            ReleaseDelegate += () =>
            {
                // Release drops only the builder and keeps nativeAdView. The next Init therefore
                // skips inflation, and the renderer's control stays the same view.
                if (ad != null)
                {
                    ad = null;
                }
            };
            Init();
            ReloadDelegate();
        }

        public void Init()
        {
            if (nativeAdView == null)
            {
                LayoutInflater _inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
                nativeAdView = (NativeContentAdView)_inflater.Inflate(Resource.Layout.NativeAdmob, null, false);
                nativeAdView.HeadlineView = nativeAdView.FindViewById(Resource.Id.contentad_headline);
                nativeAdView.ImageView = nativeAdView.FindViewById(Resource.Id.contentad_image);
                nativeAdView.BodyView = nativeAdView.FindViewById(Resource.Id.contentad_body);
                nativeAdView.CallToActionView = nativeAdView.FindViewById(Resource.Id.contentad_call_to_action);
                nativeAdView.LogoView = nativeAdView.FindViewById(Resource.Id.contentad_logo);
                nativeAdView.AdvertiserView = nativeAdView.FindViewById(Resource.Id.contentad_advertiser);
            }

            adlistener _adlistener = new adlistener();
            _adlistener.AdLoaded += () =>
            {
                if (ReceiveAdSuccessDelegate != null)
                    ReceiveAdSuccessDelegate();
                else
                {
                    // This cast throws if BindingContext holds anything other than an
                    // INativeADView; the renderer stores the element there.
                    var _context = (INativeADView)BindingContext;
                    if (_context != null)
                    {
                        if (_context.ReceiveAdSuccessDelegate != null)
                            _context.ReceiveAdSuccessDelegate();
                    }
                }
            };
            _adlistener.AdLoadFailed += () => 
            {
                if (ReceiveAdFailDelegate != null)
                    ReceiveAdFailDelegate();
                else
                {
                    var _context = (INativeADView)BindingContext;
                    if (_context != null)
                    {
                        if (_context.ReceiveAdFailDelegate != null)
                            _context.ReceiveAdFailDelegate();
                    }
                }
            };
            ad = new AdLoader.Builder(context, id)
                                        .ForContentAd(new ForContentAdEvt(nativeAdView))
                                        .WithAdListener(_adlistener);


        }

 
    }
}
