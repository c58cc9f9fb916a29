using Newtonsoft.Json;

namespace CrossApp
{
    public class AdInterstitialConfig
    {
        public string sdk;
        public string id;
    }

    /// <summary>
    /// One banner network; the renderer puts its platform wrapper (a BannerADView subclass) into
    /// ad.BindingContext, and Reload/Release go through that wrapper.
    /// </summary>
    public class AdBannerConfig
    {
        public string sdk;
        public string id;
        [JsonIgnore]
        public BannerADView ad;

        public void Init()
        {
            ad = new BannerADView { sdk = sdk, id = id };
        }

        public void Reload()
        {
            var v = Wrapper();
            if (v != null && v.ReloadDelegate != null)
                v.ReloadDelegate();
        }

        public void Release()
        {
            var v = Wrapper();
            if (v != null && v.ReleaseDelegate != null)
                v.ReleaseDelegate();
        }

        private BannerADView Wrapper()
        {
            if (ad == null) return null;
            return ad.BindingContext as BannerADView;
        }
    }
}
