/*
 * Signs the user in through the social login page, shown in a full-screen web view, and asks for
 * the access token to come back in the redirect address. The web view's client checks each
 * finished page. On the success address it copies the token into the account, saves it, closes the
 * activity and rebuilds the menu.
 */
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;

using Facebook;

namespace CrossApp.Droid
{
    /// <summary>
    /// Opens the social login page in a full-screen web view; when a page finishes on the success
    /// address carrying an access token, the token is kept in the account.
    /// </summary>
    [Activity(Label = "FBWebViewAuthActivity")]
    public class FBWebViewAuthActivity : Activity
    {
        const string FacebookAppId = "YOUR_FACEBOOK_APP_ID";
        const string SuccessUrl = "https://www.facebook.com/connect/login_success.html";
        FacebookClient fb;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            fb = new FacebookClient();

            WebView webView = new WebView(this);
            webView.Settings.JavaScriptEnabled = true;
            webView.SetWebViewClient(new FBWebClient(this));

            AddContentView(webView, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

            webView.LoadUrl(GetFacebookLoginUrl());
        }

        string GetFacebookLoginUrl()
        {
            var parameters = new Dictionary<string, object>();
            parameters["client_id"] = FacebookAppId;
            parameters["redirect_uri"] = SuccessUrl;
            // With response_type set to token, the token itself comes back in the redirect
            // address.
            parameters["response_type"] = "token";
            parameters["display"] = "touch";

            return fb.GetLoginUrl(parameters).AbsoluteUri;
        }

        class FBWebClient : WebViewClient
        {
            FBWebViewAuthActivity parentActivity;

            public FBWebClient(FBWebViewAuthActivity parentActivity)
            {
                this.parentActivity = parentActivity;
            }

            /// <summary>
            /// The token comes back in the fragment of the success address, e.g.
            /// "...login_success.html#access_token=TOKEN&expires_in=3600".
            /// </summary>
            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                int start = url.IndexOf("access_token=");
                // Pages that are not the success address, or that carry no token, are ignored, and
                // the web view stays open.
                if (!url.StartsWith(SuccessUrl) || start < 0) return;
                start += "access_token=".Length;
                // If no '&' follows the token, the token runs to the end of the address.
                int end = url.IndexOf('&', start);

                App.account.facebookToken = end < 0 ? url.Substring(start) : url.Substring(start, end - start);
                // Only the token is stored here; facebookName is left as it was.
                App.SaveAccount(true, false);

                parentActivity.Finish();
                // The menu is rebuilt here because SaveAccount was told not to rebuild it.
                App.root.menuPage.Update();
            }
        }
    }
}
