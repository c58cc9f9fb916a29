// Stand-in for the Rg.Plugins.Popup package's PopupPage (not its real code): a plain ContentPage.
namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : Xamarin.Forms.ContentPage
    {
    }
}
