/*
 * Loads a Facebook Audience Network native ad for the shared native-ad element. Each Init inflates
 * a fresh layout and creates a fresh NativeAd. The constructor runs Init and an immediate reload,
 * release unregisters and destroys the ad, and a reload after a release runs Init again.
 */
using Android.Views;
using Android.Widget;
using FFImageLoading;
using Xamarin.Facebook.Ads;

namespace CrossApp.Droid
{
    public partial class FacebookNativeADEx : INativeADView
    {
        public View nativeAdView;
        public NativeAd ad;
        global::Android.Content.Context context;
        public FacebookNativeADEx(global::Android.Content.Context _context, string _id)
        {
            context = _context;
            id = _id;
            ReloadDelegate += () =>
            {
                if (ad == null)
                    Init();
                ad.LoadAd();
            };
            // UnregisterView comes before Destroy, so the ad lets go of the view it was bound to.
            ReleaseDelegate += () =>
            {
                if (ad != null)
                {
                    ad.UnregisterView();
                    ad.Destroy();
                    ad = null;
                }
            };
            Init();
            ReloadDelegate();
        }

        public void Init()
        {
            LayoutInflater _inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
            // Each Init replaces nativeAdView; the renderer takes the new one on reload.
            nativeAdView = _inflater.Inflate(Resource.Layout.NativeFB, null, false);
            ad = new NativeAd(context, id);
            // The loaded handler OnAdLoaded is defined in another part of this partial class.
            ad.AdLoaded += OnAdLoaded;
            ad.Error += (s, e) => 
            {
                // Failures go to this wrapper's delegate or, when it is unset, to the delegate of
                // the INativeADView held in BindingContext; the cast throws for any other type.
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
        }


    }
}
