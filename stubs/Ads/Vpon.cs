// Stand-in for the Vpon ad SDK (namespace Com.Vpadn.Ads): banner, native and interstitial ads answered
// by Stubs.AdLoads — received when the ad id is not empty, failed otherwise; a native ad carries
// placeholder texts and a blank icon. Auto refresh is kept as asked but never reloads by itself.
using System;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Com.Vpadn.Ads
{
    public interface IVpadnAd { }

    public interface IVpadnAdListener
    {
        void OnVpadnDismissScreen(IVpadnAd p0);
        void OnVpadnFailedToReceiveAd(IVpadnAd p0, VpadnAdRequest.VpadnErrorCode p1);
        void OnVpadnLeaveApplication(IVpadnAd p0);
        void OnVpadnPresentScreen(IVpadnAd p0);
        void OnVpadnReceiveAd(IVpadnAd p0);
    }

    public sealed class VpadnAdSize : Java.Lang.Object
    {
        public static readonly VpadnAdSize SmartBanner = new VpadnAdSize();
        VpadnAdSize() { }
    }

    public class VpadnAdRequest : Java.Lang.Object
    {
        public enum VpadnErrorCode { InvalidRequest }

        internal bool AutoRefresh { get; private set; }
        public void SetAutoRefresh(bool autoRefresh) { AutoRefresh = autoRefresh; }
    }

    public class VpadnBanner : RelativeLayout
    {
        readonly Stubs.AdLoads loads = new Stubs.AdLoads();
        readonly string bannerId;
        public VpadnBanner(Activity activity, string bannerId, VpadnAdSize adSize, string platform) : base(activity) { this.bannerId = bannerId; }
        public event EventHandler VpadnReceiveAd;
        public event EventHandler VpadnFailedToReceiveAd;

        public void LoadAd(VpadnAdRequest request) => loads.Load(bannerId,
            () => VpadnReceiveAd?.Invoke(this, EventArgs.Empty),
            () => VpadnFailedToReceiveAd?.Invoke(this, EventArgs.Empty));

        public void Destroy() => loads.Destroy();
    }

    /// <summary>A native ad: its texts and icon are set once it has been received.</summary>
    public class VpadnNativeAd : Java.Lang.Object
    {
        public class Image : Java.Lang.Object { }

        readonly Stubs.AdLoads loads = new Stubs.AdLoads();
        readonly string adId;
        public VpadnNativeAd(Activity activity, string adId, string platform) { this.adId = adId; }
        public event EventHandler VpadnReceiveAd;
        public event EventHandler VpadnFailedToReceiveAd;
        public string AdTitle { get; private set; }
        public string AdBody { get; private set; }
        public Image AdIcon { get; private set; }

        public void LoadAd(VpadnAdRequest request) => loads.Load(adId, () =>
        {
            AdTitle = "Sponsored title";
            AdBody = "Sponsored text";
            AdIcon = new Image();
            VpadnReceiveAd?.Invoke(this, EventArgs.Empty);
        }, () => VpadnFailedToReceiveAd?.Invoke(this, EventArgs.Empty));

        /// <summary>Registers the view for clicks and impressions; nothing is counted here.</summary>
        public void RegisterViewForInteraction(View view) { }
        public void UnregisterView() { }
        /// <summary>A load still pending reports nothing.</summary>
        public void StopLoading() => loads.Stop();
        public void Destroy() => loads.Destroy();

        /// <summary>Nothing is downloaded: the image view gets a blank drawable.</summary>
        public static void DownloadAndDisplayImage(Image image, ImageView view) =>
            view.SetImageDrawable(new Android.Graphics.Drawables.Drawable());
    }

    public class VpadnInterstitialAd : RelativeLayout, IVpadnAd
    {
        readonly Stubs.AdLoads loads = new Stubs.AdLoads();
        readonly string adId;
        IVpadnAdListener listener;
        public VpadnInterstitialAd(Activity activity, string adId, string platform) : base(activity) { this.adId = adId; }
        public bool IsReady { get; private set; }
        public void SetAdListener(IVpadnAdListener l) { listener = l; }

        public void LoadAd(VpadnAdRequest request) => loads.Load(adId,
            () => { IsReady = true; listener?.OnVpadnReceiveAd(this); },
            () => listener?.OnVpadnFailedToReceiveAd(this, VpadnAdRequest.VpadnErrorCode.InvalidRequest));

        /// <summary>Shows the ready ad (recorded in Stubs.Ads.Shown); an ad is shown once.</summary>
        public void Show()
        {
            if (!IsReady || loads.Destroyed) return;
            IsReady = false;
            Stubs.Ads.RecordShown("vpon", adId);
        }

        /// <summary>A load still pending reports nothing.</summary>
        public void StopLoading() => loads.Stop();
        public void Destroy() { loads.Destroy(); IsReady = false; }
    }
}
