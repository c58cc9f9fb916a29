/*
 * Checks the ad views against the ad groups in App.config. Each test starts the app, adds ad views
 * to the page the detail area shows so that they get rendered, then waits on the main thread for
 * them to load or fail. An empty id makes a network fail, which is how the tests push the app on
 * to the next network in a group.
 */
using System.Linq;
using Android.Widget;
using CrossApp.Droid;
using Stubs;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace CrossApp.Tests
{
    [Collection("app")]
    public class AdTests
    {
        /// <summary>
        /// The detail page's content, where added views get a renderer.
        /// </summary>
        static VStack Shown => (VStack)((ContentPage)App.root.Detail).Content;

        [Fact]
        public void ABannerThatFailsMakesWayForTheNextNetwork()
        {
            User.StartApp();
            var banner = Phone.Run(() =>
            {
                // Blanking the first network's id makes it fail, so the stack must fall back to
                // the next entry in the group.
                App.config.adBannerGroup[0].id = "";
                var b = new BannerStack();
                Shown.Children.Add(b);
                b.Reload();
                return b;
            });
            Assert.True(Phone.WaitUntil(() => banner.IsVisible && ((BannerADView)banner.Children.Single()).sdk == "vpon"));
            var ad = Phone.Run(() => (BannerADView)banner.Children.Single());
            Assert.IsType<VponEx>(ad.BindingContext);
            Assert.Equal(320, ad.WidthRequest);
            Assert.Equal(50, ad.HeightRequest);

            // Released and loaded again, the banner shows its new ad.
            Phone.Run(() => { App.config.adBannerGroup[1].Release(); App.config.adBannerGroup[1].Reload(); });
            // The renderer's native control must follow the new ad object the wrapper holds, not
            // keep the released one.
            Assert.Same(((VponEx)ad.BindingContext).ad, Platform.GetRenderer(ad).Control);
        }

        [Theory]
        [InlineData("admob", Resource.Id.contentad_headline)]
        [InlineData("vpon", Resource.Id.tv_title)]
        [InlineData("facebook", Resource.Id.fb_native_ad_title)]
        public void ANativeAdFillsItsLayoutOrTellsItFailed(string sdk, int titleId)
        {
            User.StartApp();
            bool loaded = false, failed = false;
            var ad = Phone.Run(() =>
            {
                // Each network gets two views: one with an id that should load, and one with an
                // empty id that should call its fail delegate.
                var loading = new NativeAdView { sdk = sdk, id = "native-" + sdk };
                loading.ReceiveAdSuccessDelegate += () => loaded = true;
                var empty = new NativeAdView { sdk = sdk, id = "" };
                empty.ReceiveAdFailDelegate += () => failed = true;
                Shown.Children.Add(loading);
                Shown.Children.Add(empty);
                return loading;
            });
            Assert.True(Phone.WaitUntil(() => loaded && failed));
            // Each network fills its own layout, so the title is found by that network's view id,
            // given with the InlineData.
            var title = Phone.Run(() => ((TextView)Platform.GetRenderer(ad).Control.FindViewById(titleId)).Text);
            Assert.Contains("Sponsored title", title);

            // Released and loaded again, it shows the view its new ad fills.
            Phone.Run(() => { var wrapper = (INativeADView)ad.BindingContext; wrapper.ReleaseDelegate(); wrapper.ReloadDelegate(); });
            // The wrapper's type differs per network, so its nativeAdView is read through dynamic.
            Assert.Same((object)((dynamic)ad.BindingContext).nativeAdView, Platform.GetRenderer(ad).Control);
        }

        [Fact]
        public void AFullScreenAdShowsTheFirstNetworkThatLoads()
        {
            User.StartApp();
            // Ads.Shown collects entries as network:id and is shared across tests, so it is
            // emptied first.
            Stubs.Ads.Shown.Clear();
            Phone.Run(() => App.PreloadFullScreenAdEx(true));
            Assert.True(Phone.WaitUntil(() => Stubs.Ads.Shown.Contains("vpon:interstitial-vpon-1")));

            // With the first interstitial network blanked, the next one in the group is shown
            // instead.
            Phone.Run(() => { App.config.adInitInterstitialGroup[0].id = ""; App.PreloadFullScreenAdEx(true); });
            Assert.True(Phone.WaitUntil(() => Stubs.Ads.Shown.Contains("admob:interstitial-admob-1")));
        }
    }
}
