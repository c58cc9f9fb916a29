/*
 * Shows one slot of a catalogue grid row. Binding a ListRow picks the title at the cell's index,
 * fills in the cover and name, and hides the cell when the row is shorter. A tap hands that title
 * to the album view and navigates there.
 */
using System;
using Xamarin.Forms;

namespace CrossApp
{
    /// <summary>
    /// One catalogue cell: cover and name of the row's title at index; hidden past the row's end.
    /// A tap opens the album view.
    /// </summary>
    public class ListCellAlbum : VStack
    {
        public Image image;
        public Label nameLabel;
        private Drama drama;
        private int index;

        public ListCellAlbum(double width, int index)
        {
            this.index = index;
            WidthRequest = width;
            Spacing = 2;

            // Covers are 1.4 times as tall as they are wide and are cropped to fill.
            image = new Image { WidthRequest = width, HeightRequest = width * 1.4, Aspect = Aspect.AspectFill };
            nameLabel = new Label { FontSize = 13, LineBreakMode = LineBreakMode.TailTruncation, HorizontalTextAlignment = TextAlignment.Center };
            Children.Add(image);
            Children.Add(nameLabel);

            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // A tap is ignored while the root page reports one in progress, or when the
                    // cell is empty.
                    if (App.root.isTapped || drama == null) return;
                    App.root.detailPage.drama = drama;
                    App.root.NavTo("detail");
                })
            });

            BindingContextChanged += (object sender, EventArgs e) =>
            {
                var row = BindingContext as ListRow;
                // For example, a row of 2 titles leaves the cell at index 2 without a drama, so
                // that cell is hidden.
                drama = (row != null && index < row.albums.Count) ? row.albums[index] : null;
                IsVisible = drama != null;
                nameLabel.Text = drama == null ? "" : drama.name;
                // Addresses starting with "http" are loaded from the web, and anything else as a
                // local file.
                image.Source = drama == null || Tool.isNull(drama.image) ? null
                    : drama.image.StartsWith("http") ? ImageSource.FromUri(new Uri(drama.image))
                    : ImageSource.FromFile(drama.image);
            };
        }
    }
}
