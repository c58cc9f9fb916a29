/*
 * Shows one catalogue title. Reset rebuilds its name, memo and a grid of episode buttons from the
 * drama field, which the catalogue cell sets before navigating here. SourcePick takes an episode
 * index and lets the user choose among the sources that have that episode. It then stores the
 * choice in the static player fields and the play records, saves the account and starts the
 * platform player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace CrossApp
{
    /// <summary>
    /// Album view: title, memo and one ChapterFrame per episode, five to a row.
    /// </summary>
    public class DetailPage : VStack, ViewInterface
    {
        public Drama drama;
        public LargeLabel titleLabel;
        public Label memoLabel;
        /// <summary>
        /// The episode buttons of the shown title, index = chapter (row padding not included).
        /// </summary>
        public List<ChapterFrame> chapters = new List<ChapterFrame>();
        private VStack chapterStack;

        public DetailPage()
        {
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;
            BackgroundColor = Color.White;
            Padding = 2;

            titleLabel = new LargeLabel { Text = "", LineBreakMode = LineBreakMode.TailTruncation };
            memoLabel = new Label { Text = "" };
            chapterStack = new VStack { Spacing = 1 };

            Children.Add(titleLabel);
            Children.Add(memoLabel);
            Children.Add(new ScrollView { Content = chapterStack, VerticalOptions = LayoutOptions.FillAndExpand });
        }

        /// <summary>
        /// IsVisible is changed only when the state differs, so repeated calls from RootPage.NavTo
        /// do nothing.
        /// </summary>
        public void _Show(bool show)
        {
            if (show && !this.IsVisible)
            {
                this.IsVisible = true;
            }
            else if (!show && this.IsVisible)
            {
                this.IsVisible = false;
            }
        }

        /// <summary>
        /// Rebuilds the title, memo and episode buttons for drama.
        /// </summary>
        public void Reset()
        {
            // Both lists are cleared first so that no buttons from the previous title remain, even
            // when drama is null.
            chapterStack.Children.Clear();
            chapters.Clear();
            if (drama == null)
            {
                titleLabel.Text = "";
                memoLabel.Text = "";
                return;
            }
            titleLabel.Text = drama.name;
            memoLabel.Text = drama.memo;

            var sources = drama.sources ?? new List<DramaSource>();
            // The grid is as long as the longest source's episode list, because sources may differ
            // in length.
            int count = 0;
            foreach (var source in sources)
            {
                if (source.videos != null && source.videos.Count > count)
                    count = source.videos.Count;
            }

            HStack row = null;
            for (int i = 0; i < count; i++)
            {
                // A new row starts every five buttons. For example, a count of 7 gives one row for
                // indices 0-4 and another for 5-6.
                if (i % 5 == 0)
                {
                    row = new HStack { Spacing = 1 };
                    chapterStack.Children.Add(row);
                }
                string epName = null;
                // Episode names come from the first source only. Since count is above zero here,
                // sources has at least one entry.
                var first = sources[0].videos;
                if (first != null && i < first.Count && first[i] != null && !Tool.isNull(first[i].name))
                    epName = first[i].name;
                var btn = new ChapterFrame();
                // The returned value is discarded without waiting, so the button is placed before
                // Update finishes.
                _ = btn.Update(drama.code, i, epName);
                row.Children.Add(btn);
                chapters.Add(btn);
            }
            // This pads the last row with hidden frames until it holds five slots like the others;
            // with a count of 7, frames for 7, 8 and 9 are added. With a count of 0 the loop never
            // runs, so a null row is never reached.
            for (int i = count; i % 5 != 0; i++)
            {
                var pad = new ChapterFrame();
                pad.Hide();
                row.Children.Add(pad);
            }
        }

        /// <summary>
        /// Asks for a source when several have this episode, records the choice and starts the
        /// player.
        /// </summary>
        public async void SourcePick(int chapter)
        {
            try
            {
                if (drama == null || drama.sources == null || chapter < 0) return;
                // Only sources long enough to have this episode are offered.
                var sources = drama.sources.Where(s => s.videos != null && chapter < s.videos.Count).ToList();
                if (sources.Count == 0) return;
                var source = sources[0];
                if (sources.Count > 1)
                {
                    var names = sources.Select(s => s.name).ToArray();
                    var name = await App.root.DisplayActionSheet(drama.name, Locale.CANCEL, null, names);
                    if (name == null || name == Locale.CANCEL) return;
                    // The source is matched by name, so if two sources share a name, the first of
                    // them is used.
                    source = sources.FirstOrDefault(s => s.name == name);
                    if (source == null) return;
                }

                var video = source.videos[chapter];
                App.DetailCodeNow = drama.code;
                App.playerSource = source.name;
                // This is the index in the full source list, not in the filtered one, so records
                // stay tied to the same source.
                App.playerSourceCnt = drama.sources.IndexOf(source);
                App.playerEP = chapter;
                App.playerPartNow = 0;
                App.playerVideo = video;
                // Without an episode name, the title uses the 1-based number; for example, chapter
                // 0 gives "Name 1".
                App.playerTitle = drama.name + " " + (video == null || Tool.isNull(video.name) ? (chapter + 1).ToString() : video.name);

                // ChapterFrame marks code + chapter as watched; PlayerActivity resumes from
                // code + source index + chapter ("part*positionMs").
                App.account.playRecords[drama.code + chapter] = App.playerSourceCnt.ToString();
                // An existing resume position is kept, and only a first play gets "0*0". For
                // example, code "A1" with source index 2 and chapter 3 writes "A13" = "2" and
                // "A123" = "0*0".
                if (!App.account.playRecords.ContainsKey(drama.code + App.playerSourceCnt + chapter))
                    App.account.playRecords[drama.code + App.playerSourceCnt + chapter] = "0*0";
                // The file is saved without rebuilding the menu.
                App.SaveAccount(true, false);

                DependencyService.Get<LocalIO>().StartPlayer();
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR]SourcePick " + ex.Message);
                // Errors are also reported to the server, not only logged.
                WebIO.shared.sendError("error=SourcePick_" + ex.Message);
            }
        }
    }
}
