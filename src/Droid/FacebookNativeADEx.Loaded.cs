/*
 * Handles a loaded native ad. It fills the inflated layout's icon, title, body and action views
 * from the ad, registers the layout with the ad and then reports success.
 */
using System;
using Android.Widget;
using Xamarin.Facebook.Ads;

namespace CrossApp.Droid
{
    public partial class FacebookNativeADEx
    {
        /// <summary>
        /// Fills the inflated NativeFB layout from the loaded ad, then tells the own handler or,
        /// when none is set, the bound element's.
        /// </summary>
        void OnAdLoaded(object sender, EventArgs e)
        {
            var _imageIcon = (ImageView)nativeAdView.FindViewById(Resource.Id.fb_native_ad_icon);
            var _title = (TextView)nativeAdView.FindViewById(Resource.Id.fb_native_ad_title);
            var _body = (TextView)nativeAdView.FindViewById(Resource.Id.fb_native_ad_body);
            var _action = (TextView)nativeAdView.FindViewById(Resource.Id.fb_native_ad_call_to_action);

            _title.Text = ad.AdTitle;
            _body.Text = ad.AdBody;
            _action.Text = ad.AdCallToAction;
            NativeAd.DownloadAndDisplayImage(ad.AdIcon, _imageIcon);

            // Registration happens after the texts are set, so the ad is tied to the filled-in
            // view.
            ad.RegisterViewForInteraction(nativeAdView);
            // The wrapper's own success handler takes priority. The bound element's handler runs
            // only when the wrapper has none, and nothing is called if neither is set.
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
        }
    }
}
