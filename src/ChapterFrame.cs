/*
 * A fixed-size button for one episode in a chapter grid; tapping it passes its chapter number to
 * App.root.detailPage.SourcePick. Update labels it and colours it purple when
 * App.account.playRecords has the work code joined with the episode index, while Hide turns it
 * into a placeholder.
 */
using Xamarin.Forms;
using System.Threading.Tasks;


namespace CrossApp
{
    public class ChapterFrame : Button
    {
        public int chapter = 0;


        public void Hide()
        {
            // A chapter of -1 makes the command do nothing, because it only acts on values of 0 or
            // more.
            chapter = -1;
            this.Text = "-";
            this.TextColor = Color.Blue;
            this.BorderColor = Color.Gray;
            IsVisible = true;
        }

        public async Task Update(string code, int _chapter = -1, string epName = null)
        {
            IsVisible = true;
            chapter = _chapter;
            if (epName == null)
                this.Text = (_chapter + 1).ToString();
            else this.Text = epName;
            // For code "A12" and episode 3, the key checked is "A123".
            if(App.account.playRecords.ContainsKey(code + _chapter.ToString()))
            {
                this.TextColor = Color.Purple;
                this.BorderColor = Color.Purple;
            }
            else
            {
                this.TextColor = Color.Blue;
                this.BorderColor = Color.FromHex("00b7ee");
            }
        }

        public ChapterFrame()
        {
            this.BorderRadius = 0;
            this.BorderColor = Color.FromHex("00b7ee");
            this.BorderWidth = 1;
            this.BackgroundColor = Color.FromRgb(235, 235, 235);
            this.WidthRequest = (App.PageWidth - 4) * 0.2;
            this.HeightRequest = 50;
            this.Font = Font.SystemFontOfSize(13);
            this.Command = new Command(() => { if (chapter >= 0) App.root.detailPage.SourcePick(chapter); });
        }
        

    }
}
