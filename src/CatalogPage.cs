/*
 * Builds the catalogue screen: a header with logo, sort label, hidden genre picker, refresh and
 * search buttons, above a list of album rows. Showed is the central path. It records the sort in
 * App.account and fetches the full list into the shared App.albums cache only when that cache is
 * empty. It then sorts or filters the list, or runs a separate name search into App.albumsName,
 * and packs the result into ListRow items of Config.Colums albums. The logo's action sheet, the
 * genre picker, Search and refresh all call Showed or clear its cached state.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using FormsPlugin.Iconize;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;


namespace CrossApp
{
    public class CatalogPage : VStack, ViewInterface
    {
        /// <summary>
        /// Sort key and argument of the last Showed call that did work; an empty _index makes the
        /// next call run even for a repeated key, and both refresh and a failed fetch clear it.
        /// </summary>
        private string _index = "";
        private string _args = "";
        private IconButton searchBtn;
        /// <summary>
        /// Number of hits from the last name search, or -1 when the last Showed call was not a name
        /// search or found nothing; Search reads it to report the count.
        /// </summary>
        private int searchCnt = -1;
        public MediumLabel rankLabel;
        public IconButton refreshBtn;
        /// <summary>
        /// 1 while a search or genre filter is shown; the refresh button then shows a close icon,
        /// and tapping it restores the default sort.
        /// </summary>
        public int isSearch = 0;
        public ListView mainList;
        /// <summary>
        /// Maps each action-sheet label to the sort key passed to Showed; the sheet lists the
        /// labels in the dictionary's key enumeration order.
        /// </summary>
        Dictionary<string, string> listPickerData = new Dictionary<string, string>{  
                {"依更新時間排序", "updateTime"},
                {"依播放次數排序", "playCnt"},
                {"依經典完載排序", "endHot"},
                {"依劇場版排序", "ova"},
                {"依分類風格排序", "type"}
            };
        /// <summary>
        /// Genre names offered by the picker; Showed keeps albums whose tags contain the selected
        /// name.
        /// </summary>
        string[] cata = {"劇情", "冒險", "科幻", "美少女", "校園", "戀愛", "搞笑", "熱血",
            "神魔", "魔法", "青春", "機戰", "格斗", "戰爭", "競技", "運動", "后宮", "LOLI", "推理",
            "歷史", "社會", "勵志", "刑偵", "親子", "童話", "吸血鬼", "同人", "神話", "忍者", "穿越",
            "奇幻", "戰斗", "愛情", "動作", "教育", "寵物", "益智"};

        public CatalogPage()
        {
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;

            var logo = new Image { HorizontalOptions = LayoutOptions.Start, HeightRequest = Config.TopNavHeight * 0.8, VerticalOptions = LayoutOptions.CenterAndExpand, Source = ImageSource.FromFile("nav_3.png") };
            this.rankLabel = new MediumLabel { Text = "", TextColor = Color.White, LineBreakMode = LineBreakMode.TailTruncation };
            var logoStack = new HStack { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand, Spacing = 3 };
            logoStack.Children.Add(logo);
            logoStack.Children.Add(this.rankLabel);

            this.refreshBtn = new IconButton
            {
                Text = "fa-refresh",
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
                FontSize = Config.TopNavHeight * 0.5,
                Margin = new Thickness(10, 0),
                TextColor = Color.White,
                Command = new Command(async () =>
                {
                    // While a search or filter is shown, a tap also resets the saved default sort
                    // and turns the icon back to refresh.
                    if (isSearch == 1)
                    {
                        App.account.defaultSort = "default";
                        App.account.defaultSortArg = "";
                        isSearch = 0;
                        this.refreshBtn.Text = "fa-refresh";
                    }
                    // Clearing _index and App.albums makes the next Showed refetch the full list
                    // instead of reusing the cache or skipping a repeated key.
                    _index = "";
                    App.albums = null;
                    App.root.NavTo("list");
                })
            };

            this.searchBtn = new IconButton
            {
                Text = "fa-search",
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
                FontSize = Config.TopNavHeight * 0.5,
                Margin = new Thickness(10, 0),
                TextColor = Color.White,
                Command = new Command(async () =>
                {
                    // App.root.IsBusy keeps a second tap from pushing another search popup while
                    // the first is being pushed.
                    if (App.root.IsBusy) return;
                    App.root.IsBusy = true;
                    await PopupNavigation.PushAsync(new SearchPopup(), false);
                    App.root.IsBusy = false;
                })
            };

            // The picker is zero-sized so it takes no room in the header; the action sheet's genre
            // entry opens it through Focus.
            Picker picker = new Picker { Title = "作品分類", WidthRequest = 0, HeightRequest = 0 };
            foreach (string item in cata)
            {
                picker.Items.Add(item);
            }

            picker.SelectedIndexChanged += async (sender, args) =>
            {
                // SelectedIndex is -1 when nothing is chosen; either way the picker is unfocused
                // afterwards.
                if (picker.SelectedIndex != -1)
                {
                    // A selection is ignored while App.root.isTapped is set.
                    if (App.root.isTapped) return;
                    App.root.SetBusy(true);
                    await Showed("type", cata[picker.SelectedIndex]);
                    App.root.SetBusy(false);
                    isSearch = 1;
                    this.refreshBtn.Text = "fa-times";
                }
                picker.Unfocus();
            };

            var header = new HStack
            {
                Padding = new Thickness(0, Config.TopNavPadding, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = Config.TopNavHeight,
                WidthRequest = App.Width,
                BackgroundColor = Color.FromHex(Config.ColorSub4)
            };

            header.Children.Add(logoStack);
            header.Children.Add(picker);
            header.Children.Add(this.refreshBtn);
            header.Children.Add(this.searchBtn);
            // DisplayActionSheet takes a plain array, so the labels are copied out of
            // listPickerData's keys.
            string[] listPicker = new string[listPickerData.Count];
            int i = 0;
            foreach (var key in listPickerData.Keys)
            {
                listPicker[i] = key;
                i++;
            }
            var logoTaped = new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    var action = await App.root.DisplayActionSheet("排序", "取消", null, listPicker);
                    if (action != null && action != "取消")
                    {
                        string index = listPickerData[action];
                        // Genre sorting needs a genre name, so this opens the picker, whose
                        // SelectedIndexChanged handler then calls Showed with it.
                        if(index == "type")
                        {
                            picker.Focus();
                        }
                        else
                        {
                            if (App.root.isTapped) return;
                            App.root.SetBusy(true);
                            await Showed(index);
                            App.root.SetBusy(false);
                        }
                    }
                })
            };
            logoStack.GestureRecognizers.Add(logoTaped);
            this.Children.Add(header);
            // RecycleElement reuses ListPageTemplate cells as rows scroll, so each cell is rebound
            // to a new ListRow through its BindingContext.
            mainList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(typeof(ListPageTemplate)),
                SeparatorColor = Color.White,
                SeparatorVisibility = SeparatorVisibility.None
            };
            // Clearing the selection after each tap keeps rows from staying selected.
            mainList.ItemTapped += (object sender, ItemTappedEventArgs e) => { if (mainList.SelectedItem == null) return; mainList.SelectedItem = null; };
            this.Children.Add(mainList);
        }

        //Search
        public async Task Search(string key)
        {
            try
            {
                isSearch = 1;
                if (App.root.isTapped) return;
                // An empty key shows the full list by update time; any other key runs a name
                // search.
                if(key == "")
                    await Showed("updateTime");
                else await Showed("name", key);
                // searchCnt stays -1 unless the name search returned a list, so the result count
                // message appears only then.
                if (searchCnt >= 0)
                    App.root.NavTo("message@搜索結果： " + searchCnt.ToString(), true);
                this.refreshBtn.Text = "fa-times";
            }
            catch (Exception ex)
            {
                Console.WriteLine("[Search]" + ex.Message);
            }
        }

        public void _Show(bool show)
        {
            // IsVisible is changed only when it differs from the requested state.
            if (show && !this.IsVisible)
            {
                this.IsVisible = true;
            }
            else if (!show && this.IsVisible)
            {
                this.IsVisible = false;
            }
        }

        public async Task Showed(string index = "default", string args = null)
        {
            // Reset first so a non-name call, or a failed name search, leaves -1 for Search to
            // read.
            searchCnt = -1;
            // Repeating the same index and args does nothing, so picking the same genre twice in a
            // row runs only once.
            if (_index == "" || _index != index || args != _args)
            {
                App.root.SetBusy();
                _index = index;
                _args = args;
                // Genre filters are not stored as the default sort, so App.account keeps the last
                // non-genre choice.
                if(index != "type") {
                    App.account.defaultSort = index;
                    App.account.defaultSortArg = args;
                }
                try
                {
                    // The full list is fetched only when the cache is empty, also for a name search
                    // or genre filter; every sort except "name" reorders or filters it locally.
                    if (App.albums == null)
                    {
                        // For name and type, the full list is fetched with the default key, since
                        // both are handled after fetching; other keys are passed through.
                        App.albums = await WebIO.shared.getList(index == "name" || index == "type" ? "default" : index, null);
                        if (App.albums == null)
                        {
                            App.root.DisplayAlert("通知", "影片來源不穩定或者可能已經下架，無法使用緩存。", "OK");
                            // Clearing _index lets the next call retry instead of being skipped as
                            // a repeat.
                            _index = "";
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[ERROR]" + ex.Message);
                    WebIO.shared.sendError("error=LoadList_" + ex.Message);
                }
                //ListView
                try
                {
                    if (App.albums != null)
                    {
                        // _albums starts as the cached list itself, so the playCnt, default and
                        // updateTime sorts reorder App.albums in place, while the filters below
                        // build new lists.
                        List<Drama> _albums = App.albums;
                        if (index == "playCnt" || index == "default")
                        {
                            rankLabel.Text = "依播放次數排序";
                            try
                            {
                                // Negating CompareTo sorts descending, so an album with 120 clicks
                                // comes before one with 45.
                                _albums.Sort((x, y) => -x.clickTotalCnt.CompareTo(y.clickTotalCnt));
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("[SORTERROR]" + ex.Message);
                            }
                        }
                        else if (index == "updateTime")
                        {
                            rankLabel.Text = "依更新時間排序";
                            try
                            {
                                _albums.Sort((x, y) => -x.updateTime.CompareTo(y.updateTime));
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("[SORTERROR]" + ex.Message);
                            }
                        }
                        else if (index == "name")
                        {
                            App.root.SetBusy();
                            App.albumsName = null;
                            // A name search is fetched anew on every call and kept in
                            // App.albumsName, leaving App.albums as the cached full list.
                            App.albumsName = await WebIO.shared.getList("name", args);
                            if (App.albumsName != null)
                            {
                                _albums = App.albumsName;
                                searchCnt = _albums.Count;
                                try
                                {
                                    _albums.Sort((x, y) => -x.clickTotalCnt.CompareTo(y.clickTotalCnt));
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("[SORTERROR]" + ex.Message);
                                }
                            }
                            else
                            {
                                App.root.NavTo("message@沒有找到任何作品。", true);
                            }
                            App.root.SetBusy(false);
                        }
                        //分類風格排序
                        else if (index == "type"){

                            List<Drama> tmpAlbums = new List<Drama>();
                            rankLabel.Text = "<" + args + ">排序";
                            for (int i = 0; i < App.albums.Count; i++)
                            {
                                // Keeps albums whose tags contain the chosen genre name, then
                                // ranks them by clicks.
                                if (App.albums[i].tags.IndexOf(args) >= 0)
                                    tmpAlbums.Add(App.albums[i]);
                            }
                            try
                            {
                                tmpAlbums.Sort((x, y) => -x.clickTotalCnt.CompareTo(y.clickTotalCnt));
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("[SORTERROR]" + ex.Message);
                            }
                            _albums = tmpAlbums;
                        }
                        //經典完載排序
                        else if (index == "endHot")
                        {

                            List<Drama> tmpAlbums = new List<Drama>();
                            rankLabel.Text = "依經典完載排序";
                            for (int i = 0; i < App.albums.Count; i++)
                            {
                                // Keeps albums whose memo contains the character 全.
                                if (App.albums[i].memo.IndexOf("全") >= 0)
                                    tmpAlbums.Add(App.albums[i]);
                            }
                            try
                            {
                                tmpAlbums.Sort((x, y) => -x.clickTotalCnt.CompareTo(y.clickTotalCnt));
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("[SORTERROR]" + ex.Message);
                            }
                            _albums = tmpAlbums;
                        }
                        //劇場版優先
                        else if (index == "ova")
                        {

                            List<Drama> tmpAlbums = new List<Drama>();
                            rankLabel.Text = "依劇場版排序";
                            for (int i = 0; i < App.albums.Count; i++)
                            {
                                // Keeps albums tagged with either ova or 劇場.
                                if (App.albums[i].tags.IndexOf("ova") >= 0 || App.albums[i].tags.IndexOf("劇場") >= 0)
                                    tmpAlbums.Add(App.albums[i]);
                            }
                            try
                            {
                                tmpAlbums.Sort((x, y) => -x.clickTotalCnt.CompareTo(y.clickTotalCnt));
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("[SORTERROR]" + ex.Message);
                            }
                            _albums = tmpAlbums;
                        }

                        // Albums are packed Config.Colums per row, and row.i ends at the index of
                        // the row's last slot. With 3 columns and 7 albums the rows hold albums
                        // 0–2 with i 2, albums 3–5 with i 5, and album 6 alone with i 8.
                        var source = new ObservableCollection<ListRow>();
                        for (int i = 0; i < _albums.Count;)
                        {
                            var row = new ListRow();
                            for (int k = 0; k < Config.Colums; k++)
                            {
                                row.i = i;
                                if (i < _albums.Count)
                                {
                                    row.albums.Add(_albums[i]);
                                }
                                i++;
                            }
                            source.Add(row);
                        }
                        // Assigning null before the new collection clears the existing rows first.
                        this.mainList.ItemsSource = null;
                        this.mainList.ItemsSource = source;
                        this.UpdateChildrenLayout();
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[ERROR]" + ex.Message);
                    WebIO.shared.sendError("error=LoadList2_" + ex.Message);
                }
                // Busy state is cleared whether or not the fetch or the list build succeeded,
                // since both blocks catch their exceptions.
                App.root.SetBusy(false);
            }
        }




    }
}
