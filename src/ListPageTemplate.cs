/*
 * List cell for CatalogPage's mainList that lays out Config.Colums album cells side by side. Each
 * is (PageWidth - 20 - 10 × (Colums - 1)) / Colums wide, which leaves room for the 10-unit padding
 * and spacing; with width 360 and 3 columns each gets about 106.67.
 */
using System;
using Xamarin.Forms;

namespace CrossApp
{
    public class ListPageTemplate : ViewCell
    {
        private bool visible = false;
        private HStack mainStack;
        private int rowIndex;
        public ListPageTemplate()
        {
            mainStack = new HStack { BackgroundColor = Color.White, Spacing = 10, Padding = new Thickness(10, 0) };

            for (int i = 0; i < Config.Colums; i++)
            {
                var drama = new ListCellAlbum((App.PageWidth - 20 - 10*(Config.Colums-1)) / Config.Colums , i);
                mainStack.Children.Add(drama);
            }


            View = mainStack;
            BindingContextChanged += (object sender, EventArgs e) =>
            {
                var row = (ListRow)BindingContext;
                if (row != null)
                {
                    rowIndex = row.i;
                }
            };
        }


    }
}
