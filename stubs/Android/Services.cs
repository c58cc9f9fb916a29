// Stand-in for Android.Webkit, Android.Media and Android.Net: a web view that reports each page as
// finished, an audio manager and the network state of a phone on Wi-Fi, kept as plain state.
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool SupportZoom { get; private set; }
        public void SetSupportZoom(bool support) { SupportZoom = support; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual void OnProgressChanged(WebView view, int newProgress) { }
    }

    /// <summary>Loads nothing: each LoadUrl reports progress 100 and the page finished at that address.</summary>
    public class WebView : View
    {
        WebViewClient client;
        WebChromeClient chrome;
        public WebView(Context context) : base(context) { }
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public void SetWebViewClient(WebViewClient c) { client = c; }
        public void SetWebChromeClient(WebChromeClient c) { chrome = c; }

        public void LoadUrl(string url)
        {
            Url = url;
            new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() =>
            {
                chrome?.OnProgressChanged(this, 100);
                client?.OnPageFinished(this, url);
            });
        }
    }
}

namespace Android.Media
{
    public enum Stream { Music = 3 }

    public class AudioManager : Java.Lang.Object
    {
        readonly Dictionary<Stream, int> volume = new Dictionary<Stream, int> { [Stream.Music] = 7 };
        public int GetStreamMaxVolume(Stream stream) => 15;
        public int GetStreamVolume(Stream stream) => volume[stream];
        /// <summary>
        /// The flags are ignored and the index is stored as given, without the clamp to 0–15 that
        /// Android applies.
        /// </summary>
        public void SetStreamVolume(Stream stream, int index, int flags) { volume[stream] = index; }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => text;
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1 }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected { get; set; }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public Dictionary<ConnectivityType, NetworkInfo> Networks { get; } = new Dictionary<ConnectivityType, NetworkInfo>
        {
            [ConnectivityType.Mobile] = new NetworkInfo(),
            [ConnectivityType.Wifi] = new NetworkInfo { IsConnected = true },
        };
        public NetworkInfo GetNetworkInfo(ConnectivityType type) => Networks[type];
    }
}

namespace Android.Net.Wifi
{
    public class WifiInfo : Java.Lang.Object
    {
        public string MacAddress { get; set; } = "02:00:00:00:00:00";
    }

    public class WifiManager : Java.Lang.Object
    {
        public WifiInfo ConnectionInfo { get; } = new WifiInfo();
    }
}
