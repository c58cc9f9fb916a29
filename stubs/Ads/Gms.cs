// Stand-in for Google Play Services Ads (Xamarin.GooglePlayServices.Ads, namespaces Android.Gms.Ads and
// Android.Gms.Ads.Formats): banner, interstitial and native content ads answered by Stubs.AdLoads —
// loaded when the ad unit id is not empty, failed otherwise; a native content ad carries placeholder
// texts and blank images.
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Ads.Formats;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace Android.Gms.Ads
{
    public sealed class AdSize : Java.Lang.Object
    {
        public static readonly AdSize Banner = new AdSize("320x50");
        public static readonly AdSize FullBanner = new AdSize("468x60");
        public static readonly AdSize Leaderboard = new AdSize("728x90");
        readonly string size;
        AdSize(string size) { this.size = size; }
        public override string ToString() => size;
    }

    public sealed class AdRequest : Java.Lang.Object
    {
        /// <summary>The error code of a request that cannot be served (here: no ad unit id).</summary>
        internal const int ErrorCodeInvalidRequest = 1;
        AdRequest() { }

        public sealed class Builder : Java.Lang.Object
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded() { }
        public virtual void OnAdFailedToLoad(int errorCode) { }
    }

    public class AdView : ViewGroup
    {
        readonly Stubs.AdLoads loads = new Stubs.AdLoads();
        public AdView(Context context) : base(context) { }
        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }

        public void LoadAd(AdRequest request) => loads.Load(AdUnitId,
            () => AdListener?.OnAdLoaded(),
            () => AdListener?.OnAdFailedToLoad(AdRequest.ErrorCodeInvalidRequest));

        public void Destroy() => loads.Destroy();
    }

    public class InterstitialAd : Java.Lang.Object
    {
        readonly Stubs.AdLoads loads = new Stubs.AdLoads();
        public InterstitialAd(Context context) { }
        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request) => loads.Load(AdUnitId,
            () => { IsLoaded = true; AdListener?.OnAdLoaded(); },
            () => AdListener?.OnAdFailedToLoad(AdRequest.ErrorCodeInvalidRequest));

        /// <summary>Shows the loaded ad (recorded in Stubs.Ads.Shown); an ad is shown once.</summary>
        public void Show()
        {
            if (!IsLoaded || loads.Destroyed) return;
            IsLoaded = false;
            Stubs.Ads.RecordShown("admob", AdUnitId);
        }

        public override void Dispose() { loads.Destroy(); IsLoaded = false; }
    }

    /// <summary>Loads native ads: a success hands a NativeContentAd to the content-ad listener, then
    /// tells the ad listener it loaded; a failure tells the ad listener.</summary>
    public class AdLoader : Java.Lang.Object
    {
        readonly Stubs.AdLoads loads = new Stubs.AdLoads();
        readonly string unitId;
        readonly NativeContentAd.IOnContentAdLoadedListener contentListener;
        readonly AdListener adListener;

        AdLoader(string unitId, NativeContentAd.IOnContentAdLoadedListener contentListener, AdListener adListener)
        {
            this.unitId = unitId;
            this.contentListener = contentListener;
            this.adListener = adListener;
        }

        public void LoadAd(AdRequest request) => loads.Load(unitId,
            () => { contentListener?.OnContentAdLoaded(new NativeContentAd()); adListener?.OnAdLoaded(); },
            () => adListener?.OnAdFailedToLoad(AdRequest.ErrorCodeInvalidRequest));

        public class Builder : Java.Lang.Object
        {
            readonly string unitId;
            NativeContentAd.IOnContentAdLoadedListener contentListener;
            AdListener adListener;

            public Builder(Context context, string adUnitId) { unitId = adUnitId; }
            public Builder ForContentAd(NativeContentAd.IOnContentAdLoadedListener listener) { contentListener = listener; return this; }
            public Builder WithAdListener(AdListener listener) { adListener = listener; return this; }
            public AdLoader Build() => new AdLoader(unitId, contentListener, adListener);
        }
    }
}

namespace Android.Gms.Ads.Formats
{
    public abstract class NativeAd : Java.Lang.Object
    {
        public class Image : Java.Lang.Object
        {
            public Drawable Drawable { get; } = new Drawable();
        }
    }

    /// <summary>A loaded content ad with placeholder texts, one blank image and a blank logo.</summary>
    public class NativeContentAd : NativeAd
    {
        public interface IOnContentAdLoadedListener
        {
            void OnContentAdLoaded(NativeContentAd ad);
        }

        internal NativeContentAd() { }
        public string Headline { get; } = "Sponsored title";
        public string Body { get; } = "Sponsored text";
        public string CallToAction { get; } = "Open";
        public string Advertiser { get; } = "Advertiser";
        public IList<NativeAd.Image> Images { get; } = new List<NativeAd.Image> { new NativeAd.Image() };
        public NativeAd.Image Logo { get; } = new NativeAd.Image();
    }

    public class NativeAppInstallAd : NativeAd
    {
        public interface IOnAppInstallAdLoadedListener
        {
            void OnAppInstallAdLoaded(NativeAppInstallAd ad);
        }

        NativeAppInstallAd() { }
    }

    /// <summary>The layout root of a native content ad; the app names its asset views.</summary>
    public class NativeContentAdView : FrameLayout
    {
        public NativeContentAdView(Context context) : base(context) { }
        public View HeadlineView { get; set; }
        public View ImageView { get; set; }
        public View BodyView { get; set; }
        public View CallToActionView { get; set; }
        public View LogoView { get; set; }
        public View AdvertiserView { get; set; }

        /// <summary>Registers the ad for clicks and impressions; nothing is counted here.</summary>
        public void SetNativeAd(NativeContentAd ad) { }
    }
}
