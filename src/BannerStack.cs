/*
 * Shows one banner ad at a time from App.config.adBannerGroup and falls through to the next entry
 * whenever one reports failure. Reload initialises the entry at adIndex, adds its view and hooks
 * callbacks on the view's BindingContext. The failure callback advances adIndex and calls Reload
 * again, so control walks the group until one ad loads or the end is reached.
 */
using System;
using Xamarin.Forms;
using System.Linq;

namespace CrossApp
{
    public class BannerStack : VStack
    {
        /// <summary>
        /// Time of the last accepted Reload as returned by Tool.GetTimeNow; -1 marks that none has
        /// happened yet.
        /// </summary>
        private double lastReload;
        private int adIndex = 0;

        public BannerStack()
        {
            this.Spacing = 0;
            this.Padding = 0;
            this.BackgroundColor = Color.Black;
            lastReload = -1;
        }

        public void Reload()
        {
            // Calls are ignored when no banners are configured or when fewer than 15 units of
            // Tool.GetTimeNow have passed since the last accepted call.
            if (App.config == null || App.config.adBannerGroup == null || App.config.adBannerGroup.Count == 0 || Tool.GetTimeNow() - lastReload < 15) return;
            this.Children.Clear();
            lastReload = Tool.GetTimeNow();

            if(adIndex < App.config.adBannerGroup.Count)
            {
                App.config.adBannerGroup[adIndex].Init();
                this.Children.Add(App.config.adBannerGroup[adIndex].ad);
                if (App.config.adBannerGroup[adIndex].ad != null)
                {
                    var v = (BannerADView)App.config.adBannerGroup[adIndex].ad.BindingContext;
                    if (v != null)
                    {
                        v.ReceiveAdSuccessDelegate += () =>
                        {
                            this.IsVisible = true;
                            App.config.adBannerGroup[adIndex].ad.WidthRequest = v.w;
                            App.config.adBannerGroup[adIndex].ad.HeightRequest = v.h;
                            Console.WriteLine("[INFO]Load Banner AdNetwork Success " + v.sdk);
                        };
                        v.ReceiveAdFailDelegate += () =>
                        {
                            this.IsVisible = false;
                            Console.WriteLine("[INFO]Load Banner AdNetwork Failed " + v.sdk);
                            App.config.adBannerGroup[adIndex].Release();
                            // Resetting to the constructor's -1 makes the throttle measure from
                            // that marker rather than from the failed attempt.
                            lastReload = -1;
                            adIndex += 1;
                            // With three entries, a failure at index 2 gives 3, which wraps to 0
                            // without chaining, so the next attempt waits for an outside Reload
                            // call.
                            if (adIndex >= App.config.adBannerGroup.Count) adIndex = 0;
                            else Reload();
                        };
                    }
                    App.config.adBannerGroup[adIndex].Reload();
                }
            }
        }



    }
}
