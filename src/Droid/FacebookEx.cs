/*
 * Wraps a Facebook Audience Network banner for the shared banner element. It uses the same pattern
 * as the other banner wrappers: the constructor builds the AdView, reload rebuilds it if released
 * and then loads, and release destroys it.
 */
using Xamarin.Facebook.Ads;

namespace CrossApp.Droid
{
    public class FacebookEx : BannerADView
    {
        public AdView ad;
        Android.Content.Context context;
        public FacebookEx(Android.Content.Context _context ,string _id)
        {
            context = _context;
            id = _id;
            ReloadDelegate += () => 
            {
                if (ad == null)
                    Init();
                ad.LoadAd();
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
            // Only widths of 728 or more switch the requested size to BannerHeight90; all narrower
            // widths request BannerHeight50.
            AdSize adSize = AdSize.BannerHeight50;

            w = App.PageWidth;
            if (App.PageWidth >= 728.0)
            {
                h = 90;
            adSize = AdSize.BannerHeight90;
            }
            else if (App.PageWidth >= 468.0)
            {
                h = 60;
            }
            else
            {
                h = 50;
            }
     
            // The context is cast to Activity, so the wrapper has to be built with an activity
            // context.
            ad = new AdView((Android.App.Activity)context, id, adSize);
            ad.AdLoaded += (sender, e) => 
            {
                // The tiers are recomputed from App.PageWidth at load time, so a page resized
                // since Init gets matching values; a width of 600 gives 468 and 60.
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
                if (ReceiveAdSuccessDelegate != null)
                    ReceiveAdSuccessDelegate();
            };
            ad.Error += (sender, e) => 
            {
                if (ReceiveAdFailDelegate != null)
                    ReceiveAdFailDelegate();
            };
        }
    }
}
