/*
 * Loads a Vpon native ad into an inflated layout for the shared native-ad element. Each Init
 * creates a new ad and inflates a new view, and the constructor runs Init and an immediate reload.
 * The receive handler fills the view and registers it for interaction before reporting success.
 * Success and failure fall back to the delegates of the INativeADView in BindingContext when this
 * wrapper's own delegates are unset.
 */
using Com.Vpadn.Ads;
using Android.Views;
using Android.Widget;

namespace CrossApp.Droid
{
    public class VponNativeADEx : INativeADView
    {
        public View nativeAdView;
        public VpadnNativeAd ad;
        global::Android.Content.Context context;
        public VponNativeADEx(global::Android.Content.Context _context, string _id)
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
                    // Release unregisters the view and stops any pending load before destroying,
                    // then clears ad so the next reload rebuilds both ad and view.
                    ad.UnregisterView();
                    ad.StopLoading();
                    ad.Destroy();
                    ad = null;
                }
            };
            Init();
            ReloadDelegate();
        }

        public void Init()
        {
            ad = new VpadnNativeAd((Android.App.Activity)context, id, "TW");

            LayoutInflater _inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
            nativeAdView = _inflater.Inflate(Resource.Layout.NativeVpon, null, false);
    
            ad.VpadnReceiveAd += (sender, e) => 
            {
                // The views are looked up on every receive. The casts assume the layout holds an
                // ImageView and two TextViews with these ids.
                var _imageIcon = (ImageView)nativeAdView.FindViewById(Resource.Id.iv_icon);
                var _title = (TextView)nativeAdView.FindViewById(Resource.Id.tv_title);
                var _body = (TextView)nativeAdView.FindViewById(Resource.Id.tv_body);

                // Titles are shown with an "[AD]" prefix, so a title of "Sale" displays as
                // "[AD]Sale".
                _title.Text = "[AD]" + ad.AdTitle;
                _body.Text = ad.AdBody;
                VpadnNativeAd.DownloadAndDisplayImage(ad.AdIcon, _imageIcon);

                ad.RegisterViewForInteraction(nativeAdView);
                if (ReceiveAdSuccessDelegate != null)
                    ReceiveAdSuccessDelegate();
                else
                {
                    var _context = (INativeADView)BindingContext;
                    if (_context != null)
                    {
                        if (_context.ReceiveAdSuccessDelegate != null)
                            _context.ReceiveAdSuccessDelegate();
                    }
                }
            };
            ad.VpadnFailedToReceiveAd += (sender, e) => 
            {
                if (ReceiveAdFailDelegate != null)
                    ReceiveAdFailDelegate();
                else
                {
                    var _context = (INativeADView)BindingContext;
                    if (_context != null)
                    {
                        if (_context.ReceiveAdFailDelegate != null)
                            _context.ReceiveAdFailDelegate();
                    }
                }
            };
        }
    }
}
