/*
 * Hosts the app's screens: the catalogue and the album view sit in one vertical stack above the
 * banner. After a normal NavTo, only one of the two is visible. NavTo also shows alerts, refreshes
 * the target view and reloads the banner. OnBackPressed steps back through the flyout, popups and
 * the album view before it asks to exit.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;

namespace CrossApp
{
    /// <summary>
    /// The app's main page: the menu as flyout; the catalogue, the album view and the banner as
    /// detail.
    /// </summary>
    public class RootPage : FlyoutPage
    {
        public MenuPage menuPage;
        public CatalogPage catalogPage;
        public DetailPage detailPage;
        public BannerStack banner;
        public bool isTapped;

        public RootPage()
        {
            menuPage = new MenuPage();
            catalogPage = new CatalogPage();
            // The album view starts hidden so that only the catalogue shows until the first
            // navigation.
            detailPage = new DetailPage { IsVisible = false };
            banner = new BannerStack { VerticalOptions = LayoutOptions.End };

            var main = new VStack { Spacing = 0, Padding = 0 };
            main.Children.Add(catalogPage);
            main.Children.Add(detailPage);
            main.Children.Add(banner);

            Flyout = menuPage;
            Detail = new ContentPage { Content = main };
        }

        public void SetBusy(bool show = true)
        {
            IsBusy = show;
        }

        /// <summary>
        /// Routes: "list", "detail" and "message@TEXT" (an alert over the current view).
        /// </summary>
        public async void NavTo(string path, bool keepCurrent = false)
        {
            try
            {
                // The text after the prefix becomes the alert body, and no view changes.
                if (path.StartsWith("message@"))
                {
                    await DisplayAlert(Locale.ALERT_TITLE, path.Substring("message@".Length), Locale.OK);
                    return;
                }

                // Any path other than "list" and "detail" returns without changing anything.
                ViewInterface target;
                if (path == "list") target = catalogPage;
                else if (path == "detail") target = detailPage;
                else return;

                // keepCurrent skips hiding the other view, so both views can be visible at once.
                if (!keepCurrent)
                {
                    foreach (ViewInterface view in new ViewInterface[] { catalogPage, detailPage })
                    {
                        if (view != target) view._Show(false);
                    }
                }
                target._Show(true);

                // The catalogue reloads with the account's saved sort. The album view rebuilds
                // from whatever drama was set before navigating.
                if (path == "list")
                    await catalogPage.Showed(App.account.defaultSort, App.account.defaultSortArg);
                else
                    detailPage.Reset();
                // The banner reloads after every successful view change.
                banner.Reload();
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR]NavTo " + path + " " + ex.Message);
            }
        }

        /// <summary>
        /// True lets Android close the app.
        /// </summary>
        public async Task<bool> OnBackPressed()
        {
            // Back is handled in this order: close the flyout, then pop a popup, then leave the
            // album view. Each of these returns false, so the app stays open.
            if (IsPresented)
            {
                IsPresented = false;
                return false;
            }
            if (PopupNavigation.PopupStack.Count > 0)
            {
                await PopupNavigation.PopAsync();
                return false;
            }
            if (detailPage.IsVisible)
            {
                NavTo("list");
                return false;
            }
            // Answering yes returns true, which lets the app close.
            return await DisplayAlert(Locale.ALERT_TITLE, Locale.CONFIRMTOEXIT, Locale.YES, Locale.NO);
        }
    }
}
