/*
 * Shows a title, a text entry and a button in a popup; pressing return in the entry or tapping the
 * button closes the popup and then runs the catalogue page's search with the typed text. The first
 * trigger to fire is the only one that acts.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace CrossApp
{
    /// <summary>
    /// Keyword popup: closes itself and runs the catalogue's name search.
    /// </summary>
    public class SearchPopup : PopupPage
    {
        public Entry entry;
        public Button searchBtn;
        /// <summary>
        /// Set on the first search and never cleared, so each popup instance searches at most once.
        /// </summary>
        private bool isDone;

        public SearchPopup()
        {
            var title = new LargeLabel { Text = Locale.SEARCH_TITLE };
            entry = new Entry { Placeholder = Locale.SEARCH_PLACEHOLD };
            searchBtn = new Button { Text = Locale.SEARCH_TITLE };
            entry.Completed += async (sender, e) => await DoSearch();
            searchBtn.Clicked += async (sender, e) => await DoSearch();

            var stack = new VStack { Padding = 20, BackgroundColor = Color.White, VerticalOptions = LayoutOptions.Center };
            stack.Children.Add(title);
            stack.Children.Add(entry);
            stack.Children.Add(searchBtn);
            Content = stack;
        }

        private async Task DoSearch()
        {
            // Completed and the button can both fire; the popup closes and searches once.
            if (isDone) return;
            isDone = true;
            await PopupNavigation.PopAsync();
            // Runs only after the popup is gone, because PopAsync is awaited first; an entry with
            // nothing typed (null Text) searches for "".
            await App.root.catalogPage.Search(entry.Text ?? "");
        }
    }
}
