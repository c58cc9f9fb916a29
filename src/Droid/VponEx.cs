/*
 * Wraps a Vpon banner for the shared banner element. Init builds a smart-size banner and sets the
 * element's size straight away, reload requests an auto-refreshing ad, and release destroys the
 * banner.
 */
using Com.Vpadn.Ads;

namespace CrossApp.Droid
{
    public class VponEx : BannerADView
    {
        public VpadnBanner ad;
        Android.Content.Context context;
        public VponEx(Android.Content.Context _context ,string _id)
        {
            context = _context;
            id = _id;
            ReloadDelegate += () => 
            {
                if (ad == null)
                    Init();

                VpadnAdRequest adRequest = new VpadnAdRequest();
                adRequest.SetAutoRefresh(true);

                ad.LoadAd(adRequest);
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
            // The context is cast to Activity, so construction fails with InvalidCastException for
            // a non-activity context.
            ad = new VpadnBanner((Android.App.Activity)context, id, VpadnAdSize.SmartBanner, "TW");

            // Unlike the other banner wrappers, this one applies the size requests in Init, before
            // any ad arrives. A page width of 800 gives w 728 and h 90, and 400 gives 320 and 50.
            if (App.PageWidth >= 728.0)
            {
                w = 728;
                h = 90;
            }
            else if (App.PageWidth >= 468.0)
            {
                w = 468;
                h = 60;
            }
            else
            {
                w = 320;
                h = 50;
            }

            WidthRequest = w;
            HeightRequest = h;
            ad.VpadnReceiveAd += (sender, e) => 
            {
                if (ReceiveAdSuccessDelegate != null)
                    ReceiveAdSuccessDelegate();
            };
            ad.VpadnFailedToReceiveAd += (sender, e) => 
            {
                if (ReceiveAdFailDelegate != null)
                    ReceiveAdFailDelegate();
            };
        }
    }
}
