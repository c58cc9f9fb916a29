/*
 * Builds the flyout menu's single account row from the stored token. When signed in, the row
 * offers sign-out with the stored name; when signed out, it offers a social sign-in.
 */
using Xamarin.Forms;

namespace CrossApp
{
    /// <summary>
    /// The flyout menu: one row showing the Facebook sign-in state; its tap signs in or out.
    /// </summary>
    public class MenuPage : ContentPage
    {
        public MenuRow accountRow;

        public MenuPage()
        {
            Title = Locale.MENU_TITLE;
            Update();
        }

        public void Update()
        {
            // A null account counts as signed out.
            if (App.account != null && !Tool.isNull(App.account.facebookToken))
            {
                accountRow = new MenuRow("menu_facebook.png", Locale.SETTING_MENU_LOGOUT + " " + App.account.facebookName);
                accountRow.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() => DependencyService.Get<LocalIO>().FacebookLogout())
                });
            }
            else
            {
                accountRow = new MenuRow("menu_facebook.png", Locale.LOGIN_WITH_FACEBOOK);
                accountRow.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() => DependencyService.Get<LocalIO>().FacebookLogin())
                });
            }
            // Each Update builds a new row and replaces the whole content, so the previous row and
            // its tap handler are dropped.
            var stack = new VStack();
            stack.Children.Add(accountRow);
            Content = stack;
        }
    }
}
