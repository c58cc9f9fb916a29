// Stand-in for Acr.UserDialogs' Android start-up: the activity dialogs would be shown over. The app's
// own dialogs go through Forms (DisplayAlert), so nothing is kept.
namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        public static void Init(global::Android.App.Activity activity) { }
    }
}
