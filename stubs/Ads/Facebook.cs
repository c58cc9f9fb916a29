// Stand-in for Facebook Audience Network (Xamarin.Facebook.AudienceNetwork, namespace
// Xamarin.Facebook.Ads): banner, native and interstitial ads answered by Stubs.AdLoads — loaded when
// the placement id is not empty, an error otherwise; a native ad carries placeholder texts and a
// blank icon.
using System;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Xamarin.Facebook.Ads
{
    public interface IAd { }

    public class AdError : Java.Lang.Object
    {
        internal AdError() { }
    }

    public interface IInterstitialAdListener
    {
        void OnInterstitialDismissed(IAd p0);
        void OnInterstitialDisplayed(IAd p0);
        void OnAdClicked(IAd p0);
        void OnAdLoaded(IAd p0);
        void OnError(IAd p0, AdError p1);
        void OnLoggingImpression(IAd p0);
    }

    public sealed class AdSize : Java.Lang.Object
    {
        public static readonly AdSize BannerHeight50 = new AdSize("banner height 50");
        public static readonly AdSize BannerHeight90 = new AdSize("banner height 90");
        readonly string size;
        AdSize(string size) { this.size = size; }
        public override string ToString() => size;
    }

    public class AdView : RelativeLayout
    {
        readonly Stubs.AdLoads loads = new Stubs.AdLoads();
        readonly string placementId;
        public AdView(Context context, string placementId, AdSize adSize) : base(context) { this.placementId = placementId; }
        public event EventHandler AdLoaded;
        public event EventHandler Error;

        public void LoadAd() => loads.Load(placementId,
            () => AdLoaded?.Invoke(this, EventArgs.Empty),
            () => Error?.Invoke(this, EventArgs.Empty));

        public void Destroy() => loads.Destroy();
    }

    /// <summary>A native ad: its texts and icon are set once it has loaded.</summary>
    public class NativeAd : Java.Lang.Object
    {
        public class Image : Java.Lang.Object { }

        readonly Stubs.AdLoads loads = new Stubs.AdLoads();
        readonly string placementId;
        public NativeAd(Context context, string placementId) { this.placementId = placementId; }
        public event EventHandler AdLoaded;
        public event EventHandler Error;
        public string AdTitle { get; private set; }
        public string AdBody { get; private set; }
        public string AdCallToAction { get; private set; }
        public Image AdIcon { get; private set; }

        public void LoadAd() => loads.Load(placementId, () =>
        {
            AdTitle = "Sponsored title";
            AdBody = "Sponsored text";
            AdCallToAction = "Open";
            AdIcon = new Image();
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }, () => Error?.Invoke(this, EventArgs.Empty));

        /// <summary>Registers the view for clicks and impressions; nothing is counted here.</summary>
        public void RegisterViewForInteraction(View view) { }
        public void UnregisterView() { }
        public void Destroy() => loads.Destroy();

        /// <summary>Nothing is downloaded: the image view gets a blank drawable.</summary>
        public static void DownloadAndDisplayImage(Image image, ImageView view) =>
            view.SetImageDrawable(new Android.Graphics.Drawables.Drawable());
    }

    public class InterstitialAd : Java.Lang.Object, IAd
    {
        readonly Stubs.AdLoads loads = new Stubs.AdLoads();
        readonly string placementId;
        IInterstitialAdListener listener;
        public InterstitialAd(Context context, string placementId) { this.placementId = placementId; }
        public bool IsAdLoaded { get; private set; }
        public void SetAdListener(IInterstitialAdListener l) { listener = l; }

        public void LoadAd() => loads.Load(placementId,
            () => { IsAdLoaded = true; listener?.OnAdLoaded(this); },
            () => listener?.OnError(this, new AdError()));

        /// <summary>Shows the loaded ad (recorded in Stubs.Ads.Shown); an ad is shown once.</summary>
        public bool Show()
        {
            if (!IsAdLoaded || loads.Destroyed) return false;
            IsAdLoaded = false;
            Stubs.Ads.RecordShown("facebook", placementId);
            return true;
        }

        public override void Dispose() { loads.Destroy(); IsAdLoaded = false; }
    }
}
