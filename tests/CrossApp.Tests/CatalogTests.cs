/*
 * Checks the catalogue page against the data answered by the server that ServerFixture starts. It
 * covers the default play-count order, the other sorts from the header's action sheet, the genre
 * picker with its clearing refresh button, and name searches through the search popup. It also
 * covers a start with an unreachable server, watched episode colours and the back button. Expected
 * orders are title codes as User.Titles reads them, row by row.
 */
using System.Linq;
using CrossApp.Droid;
using Rg.Plugins.Popup.Services;
using Stubs;
using Xamarin.Forms;
using Xunit;

namespace CrossApp.Tests
{
    [Collection("app")]
    public class CatalogTests
    {
        /// <summary>
        /// Every title in play-count order; ByUpdateTime holds the same seven codes in update-time
        /// order.
        /// </summary>
        static readonly string[] ByPlayCount = { "a002", "a004", "a001", "a005", "a007", "a003", "a006" };
        static readonly string[] ByUpdateTime = { "a006", "a003", "a001", "a005", "a002", "a004", "a007" };

        /// <summary>
        /// The catalogue page's first child is its header: its child 0 opens the sort sheet and its
        /// child 3 is the search button.
        /// </summary>
        static HStack Header => (HStack)App.root.catalogPage.Children[0];
        static string Label => Phone.Run(() => App.root.catalogPage.rankLabel.Text);

        [Fact]
        public void StartShowsTheCatalogueFromTheServerByPlayCount()
        {
            User.StartApp();
            Assert.IsType<MainActivity>(Phone.Top);
            Assert.Equal(360, App.PageWidth);
            Assert.Equal(ByPlayCount, User.Titles());
            Assert.Equal("依播放次數排序", Label);
        }

        [Fact]
        public void TheSortSheetReordersTheListAndNamesTheSort()
        {
            User.StartApp();
            User.Tap(Header.Children[0]);
            User.Pick("依更新時間排序");
            Assert.True(Phone.WaitUntil(() => App.root.catalogPage.rankLabel.Text == "依更新時間排序"));
            Assert.Equal(ByUpdateTime, User.Titles());

            User.Tap(Header.Children[0]);
            User.Pick("依經典完載排序");
            Assert.True(Phone.WaitUntil(() => App.root.catalogPage.rankLabel.Text == "依經典完載排序"));
            // This sort shows only three of the seven titles.
            Assert.Equal(new[] { "a004", "a001", "a007" }, User.Titles());
        }

        [Fact]
        public void AGenreFilterShowsItsTitlesUntilRefreshClearsIt()
        {
            User.StartApp();
            User.Tap(Header.Children[0]);
            User.Pick("依分類風格排序");
            // Picking the genre sort opens a picker instead of reordering at once; setting
            // SelectedItem plays the user's choice.
            Assert.True(Phone.WaitUntil(() => Phone.Pickers.Count == 1), "no picker");
            Phone.Run(() => Phone.Pickers[0].SelectedItem = "冒險");
            // While a genre filter is on, the refresh button shows fa-times; refresh clears the
            // filter and the icon returns to fa-refresh.
            Assert.True(Phone.WaitUntil(() => App.root.catalogPage.refreshBtn.Text == "fa-times"));
            Assert.Equal("<冒險>排序", Label);
            Assert.Equal(new[] { "a004", "a001", "a005" }, User.Titles());

            Phone.Run(() => App.root.catalogPage.refreshBtn.Command.Execute(null));
            // The wait counts albums across all rows, since the filtered list also has rows; seven
            // means the whole catalogue is back.
            Assert.True(Phone.WaitUntil(() => User.Rows().Sum(r => r.albums.Count) == 7));
            Assert.Equal(ByPlayCount, User.Titles());
            Assert.Equal("fa-refresh", Phone.Run(() => App.root.catalogPage.refreshBtn.Text));
        }

        static void Search(string key)
        {
            // Executing the button's Command opens the popup; SendCompleted acts as the keyboard's
            // return key, which starts the search.
            Phone.Run(() => ((Button)Header.Children[3]).Command.Execute(null));
            Assert.True(Phone.WaitUntil(() => PopupNavigation.PopupStack.Count == 1));
            Phone.Run(() =>
            {
                var popup = (SearchPopup)PopupNavigation.PopupStack[0];
                popup.entry.Text = key;
                ((IEntryController)popup.entry).SendCompleted();
            });
        }

        [Fact]
        public void ANameSearchAsksTheServerAndTellsWhatItFound()
        {
            User.StartApp();
            Search("魔法");
            // The alert gives the hit count, here 2, and the popup is closed once the search is
            // done.
            Assert.Equal("搜索結果： 2", User.Alert().Message);
            Assert.Equal(new[] { "a002", "a004" }, User.Titles());
            Assert.Empty(PopupNavigation.PopupStack);

            Search("不存在的作品");
            Assert.Equal("沒有找到任何作品。", User.Alert().Message);

            // An empty search does not filter: the whole catalogue comes back in update-time
            // order.
            Search("");
            Assert.True(Phone.WaitUntil(() => App.root.catalogPage.rankLabel.Text == "依更新時間排序"));
            Assert.Equal(ByUpdateTime, User.Titles());
        }

        [Fact]
        public void AnUnreachableServerIsToldAndALaterRefreshRetries()
        {
            var server = Config.ServerUrl;
            // Nothing answers on port 1 of the loopback address, so the load fails. The finally
            // block restores the fixture's address so that later steps and tests reach the server
            // again.
            Config.ServerUrl = "http://127.0.0.1:1/";
            try
            {
                // listShown is false because no rows can appear, and StartApp would otherwise wait
                // for them.
                User.StartApp(listShown: false);
                Assert.StartsWith("影片來源不穩定", User.Alert().Message);
                Assert.Empty(User.Rows());
            }
            finally { Config.ServerUrl = server; }

            // A search after the failed load keeps the whole catalogue for the sorts that follow.
            Search("魔法");
            Assert.Equal("搜索結果： 2", User.Alert().Message);
            User.Tap(Header.Children[0]);
            User.Pick("依更新時間排序");
            Assert.True(Phone.WaitUntil(() => App.root.catalogPage.rankLabel.Text == "依更新時間排序"));
            Assert.Equal(ByUpdateTime, User.Titles());

            // Refresh after the earlier failure reloads from the server and goes back to the
            // play-count order.
            Phone.Run(() => App.root.catalogPage.refreshBtn.Command.Execute(null));
            Assert.True(Phone.WaitUntil(() => App.root.catalogPage.rankLabel.Text == "依播放次數排序"));
            Assert.Equal(ByPlayCount, User.Titles());
        }

        [Fact]
        public void AnEpisodeButtonTurnsPurpleOnceWatched()
        {
            User.StartApp();
            User.OpenAlbum("a002");
            var buttons = Phone.Run(() => App.root.detailPage.chapters.ToList());
            Assert.Equal(5, buttons.Count);
            Assert.Equal("2", buttons[1].Text);
            Assert.All(buttons, b => Assert.Equal(Color.Blue, b.TextColor));

            // Play records are keyed by album code plus the zero-based episode index: "a0021" is
            // index 1 of a002, the button labelled "2". Reset rebuilds the buttons from the
            // records.
            Phone.Run(() => { App.account.playRecords["a0021"] = "0"; App.root.detailPage.Reset(); });
            var again = Phone.Run(() => App.root.detailPage.chapters.ToList());
            Assert.Equal(Color.Purple, again[1].TextColor);
            Assert.Equal(Color.Blue, again[0].TextColor);
        }

        [Fact]
        public void BackLeavesTheAlbumThenExitsOnlyOnYes()
        {
            User.StartApp();
            User.OpenAlbum("a003");
            Assert.True(Phone.WaitUntil(() => App.root.detailPage.IsVisible && !App.root.catalogPage.IsVisible));
            Assert.Equal("櫻花坂的青春日記", Phone.Run(() => App.root.detailPage.titleLabel.Text));

            Phone.PressBack();
            Assert.True(Phone.WaitUntil(() => App.root.catalogPage.IsVisible && !App.root.detailPage.IsVisible));

            var main = Phone.Top;
            // The first back on the catalogue asks to exit, and the answer no keeps the activity;
            // the second back, answered yes, destroys it and removes it from Phone.Activities.
            Phone.PressBack();
            Assert.Equal("確定退出程式嗎？", User.Alert(false).Message);
            Phone.PressBack();
            User.Alert(true);
            Assert.True(Phone.WaitUntil(() => main.IsDestroyed));
            Assert.DoesNotContain(main, Phone.Activities);
        }
    }
}
