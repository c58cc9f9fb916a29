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
    }
}
