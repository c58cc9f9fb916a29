using System;
using Xamarin.Forms;

namespace CrossApp
{
    /// <summary>
    /// Banner element; its platform wrappers (AdmobEx, VponEx, FacebookEx) subclass it too and set
    /// w, h and the delegates.
    /// </summary>
    public class BannerADView : View
    {
        public string id;
        public string sdk;
        public double w;
        public double h;
        public Action ReloadDelegate;
        public Action ReleaseDelegate;
        public Action ReceiveAdSuccessDelegate;
        public Action ReceiveAdFailDelegate;
    }

    /// <summary>
    /// Base class (despite the name) of the native ad element and its platform wrappers.
    /// </summary>
    public class INativeADView : View
    {
        public string id;
        public string sdk;
        public Action ReloadDelegate;
        public Action ReleaseDelegate;
        public Action ReceiveAdSuccessDelegate;
        public Action ReceiveAdFailDelegate;
    }

    /// <summary>
    /// The native ad element a page shows; NativeAdViewRender fills it.
    /// </summary>
    public class NativeAdView : INativeADView
    {
    }
}
