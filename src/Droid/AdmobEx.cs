/*
 * Wraps a Google Mobile Ads banner for the shared banner element. The constructor builds the view
 * and registers reload and release steps. Reload recreates the view if it was released and then
 * requests an ad, and the listener callbacks set the element's size and forward success or
 * failure. Nothing loads until ReloadDelegate is invoked.
 */
using Android.Gms.Ads;

namespace CrossApp.Droid
{
    public class AdmobEx : BannerADView
    {
        public AdView ad;
        Android.Content.Context context;
        public AdmobEx(Android.Content.Context _context, string _id)
        {
            context = _context;
            id = _id;
            // A reload after a release first rebuilds the AdView through Init, so the renderer has
            // to pick up the new ad object.
            ReloadDelegate += () => 
            {
                if (ad == null)
                    Init();

                AdRequest.Builder builder = new AdRequest.Builder();
                ad.LoadAd(builder.Build());
            };
            ReleaseDelegate += () => 
            {
                if (ad != null)
                {
                    ad.RemoveAllViews();
                    ad.Destroy();
                    ad = null;
                }
            };
            Init();
        }


        public void Init()
        {
            // Size tiers follow App.PageWidth: 728 or more gives Leaderboard with h 90, 468 up to
            // 728 gives FullBanner with h 60, and anything less keeps Banner with h 50. A width of
            // 500 therefore yields FullBanner and h 60.
            AdSize adSize = AdSize.Banner;

            w = App.PageWidth;
            if (App.PageWidth >= 728.0)
            {       
                h = 90;
                adSize = AdSize.Leaderboard;
            }
            else if (App.PageWidth >= 468.0)
            {
                adSize = AdSize.FullBanner;
                h = 60;
            }
            else
            {
                h = 50;
            }
            ad = new AdView(context);
            ad.AdSize = adSize;
            ad.AdUnitId = id;  
            adlistener _adlistener = new adlistener();
            _adlistener.AdLoaded += () => 
            {
                // The element's size requests are applied only once an ad arrives, so a failed
                // load leaves the element at its previous size.
                WidthRequest = w;
                HeightRequest = h;
                if (ReceiveAdSuccessDelegate != null)
                    ReceiveAdSuccessDelegate();
            };
            _adlistener.AdLoadFailed += () => 
            {
                if (ReceiveAdFailDelegate != null)
                    ReceiveAdFailDelegate();
            };
            ad.AdListener = _adlistener;
        }
    }
    /// <summary>
    /// Adapts the SDK's AdListener callbacks to plain C# delegates. Unset delegates are skipped,
    /// and the error code is not passed on.
    /// </summary>
    internal class adlistener : AdListener
    {
        //傳入變數
        public AdLoadedEvent AdLoaded { get; set; }
        public AdLoadFailedEvent AdLoadFailed { get; set; }

        //委派宣告
        public delegate void AdLoadedEvent();
        public delegate void AdLoadFailedEvent();

        public override void OnAdLoaded()
        {
            base.OnAdLoaded();
            if (AdLoaded != null)
            {
                AdLoaded();
            }
        }

        public override void OnAdFailedToLoad(int errorCode)
        {
            base.OnAdFailedToLoad(errorCode);
            if (AdLoadFailed != null)
            {
                AdLoadFailed();
            }
        }
    }
}
