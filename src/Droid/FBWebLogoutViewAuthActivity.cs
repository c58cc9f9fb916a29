/*
 * Logs the user out of Facebook in a full-screen WebView, then clears the stored Facebook account
 * data. OnCreate builds the logout URL from the saved token. The web client reacts to the first
 * finished page by wiping and saving the account, closing the activity and refreshing the menu,
 * and the chrome client shows load progress in the title.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using Facebook;
using System.Dynamic;

namespace CrossApp.Droid
{
    [Activity(Label = "FBWebLogoutViewAuthActivity")]
    public class FBWebLogoutViewAuthActivity : Activity
    {
        FacebookClient fb;
        string url;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            fb = new FacebookClient();
            url = GetFacebookLogoutUrl();

            WebView webView = new WebView(this);

            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.SetSupportZoom(true);
            webView.Settings.BuiltInZoomControls = true;
            webView.Settings.LoadWithOverviewMode = true;
            webView.ScrollBarStyle = ScrollbarStyles.OutsideOverlay;
            webView.ScrollbarFadingEnabled = true;
            webView.VerticalScrollBarEnabled = true;
            webView.HorizontalScrollBarEnabled = true;

            webView.SetWebViewClient(new FBWebClient(this));
            webView.SetWebChromeClient(new FBWebChromeClient(this));

            AddContentView(webView, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)); 

            webView.LoadUrl(url);
        }

        string GetFacebookLogoutUrl()
        {
            var parameters = new Dictionary<string, object>();

            // The token is still set at this point, since the page-finished handler clears it only
            // after a page loads.
            parameters["access_token"] = App.account.facebookToken;
            // GetLogoutUrl folds both parameters into the returned URI; next is where the site
            // sends the browser after logout.
            parameters["next"] = "https://www.facebook.com/connect/login_success.html";

            return fb.GetLogoutUrl(parameters).AbsoluteUri;
        }

        class FBWebClient : WebViewClient
        {
            FBWebLogoutViewAuthActivity parentActivity;

            public FBWebClient(FBWebLogoutViewAuthActivity parentActivity)
            {
                this.parentActivity = parentActivity;
            }

            /// <summary>
            /// Fires for each finished page without checking url, so whichever page finishes first,
            /// the logout page or its redirect, clears the account and closes the activity.
            /// </summary>
            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                App.account.facebookToken = "";
                App.account.facebookName = "";
                App.account.facebookId = "";

                App.SaveAccount(true, false);

                parentActivity.Finish();
                App.root.menuPage.Update();
            }
        }

        class FBWebChromeClient : WebChromeClient
        {
            private Activity mParentActivity;

            public FBWebChromeClient(Activity parentActivity) : base()
            {
                mParentActivity = parentActivity;
            }

            public override void OnProgressChanged(WebView view, int newProgress)
            {
                mParentActivity.Title = string.Format("Loading {0}%", newProgress);
                // WebView reports 0 to 100 while the activity progress scale runs to 10000, so 45
                // percent becomes 4500.
                mParentActivity.SetProgress(newProgress * 100);

                if (newProgress == 100)
                {
                    mParentActivity.Title = view.Url;
                }
            }
        }

    }
}
