/*
 * Drives the menu's account row from a start with no saved account: each test begins with
 * User.StartApp, which deletes account.json, then acts on the main thread through Phone.Run and
 * waits with Phone.WaitUntil. Signing out is checked in memory, in the saved account.json and in
 * the row's label. Signing in follows the Facebook login web page until its success address hands
 * back a token.
 */
using CrossApp.Droid;
using Stubs;
using Xamarin.Forms;
using Xunit;

namespace CrossApp.Tests
{
    [Collection("app")]
    public class AccountTests
    {
        [Fact]
        public void SigningOutClearsAndSavesTheAccountAndTheMenuShowsIt()
        {
            User.StartApp();
            Phone.Run(() =>
            {
                // Filling the three Facebook fields and calling Update makes the menu show the
                // signed-in row without going through the login page.
                App.account.facebookToken = "token-1";
                App.account.facebookName = "Amy";
                App.account.facebookId = "42";
                App.root.menuPage.Update();
            });
            Assert.Equal("登出帳號 Amy", Phone.Run(() => ((Label)App.root.menuPage.accountRow.Children[1]).Text));

            User.Tap(App.root.menuPage.accountRow);
            Assert.True(Phone.WaitUntil(() => App.account.facebookToken == "" && Phone.Top is MainActivity));
            Assert.Equal("", App.account.facebookName);
            var io = DependencyService.Get<LocalIO>();
            Assert.Contains("\"facebookId\":\"\"", io.FileLoad(io.GetDir(0, "account.json")));
            Assert.Equal("使用FACEBOOK登入", Phone.Run(() => ((Label)App.root.menuPage.accountRow.Children[1]).Text));
        }

        [Fact]
        public void SigningInKeepsTheTokenFacebookReturns()
        {
            User.StartApp();
            User.Tap(App.root.menuPage.accountRow);
            Assert.True(Phone.WaitUntil(() => Phone.Top is FBWebViewAuthActivity));
            // The login activity's content view holds the WebView as its first child.
            var web = Phone.Run(() => (Android.Webkit.WebView)((Android.Views.ViewGroup)Phone.Top.FindViewById(Android.Resource.Id.Content)).GetChildAt(0));
            Assert.StartsWith("https://www.facebook.com/dialog/oauth?", web.Url);
            Assert.Contains("response_type=token", web.Url);
            Assert.Equal("", App.account.facebookToken);

            // The token rides in the address fragment after '#', as response_type=token asks;
            // loading this address plays the part of the redirect after a good login.
            Phone.Run(() => web.LoadUrl("https://www.facebook.com/connect/login_success.html#access_token=tok-9&expires_in=3600"));
            Assert.True(Phone.WaitUntil(() => Phone.Top is MainActivity));
            Assert.Equal("tok-9", App.account.facebookToken);
            var io = DependencyService.Get<LocalIO>();
            Assert.Contains("\"facebookToken\":\"tok-9\"", io.FileLoad(io.GetDir(0, "account.json")));
            Assert.StartsWith("登出帳號", Phone.Run(() => ((Label)App.root.menuPage.accountRow.Children[1]).Text));
        }
    }
}
