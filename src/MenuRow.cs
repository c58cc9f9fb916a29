/*
 * Builds a fixed-height horizontal menu row with an icon loaded from a local file on the left and
 * a large text label beside it, the row as wide as App.PageWidth.
 */
using Forms9Patch;
using FFImageLoading;
using FFImageLoading.Forms;
using System.Net.Http;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;


namespace CrossApp {
    public class MenuRow : HStack {
		public MenuRow (string _img, string _text) {
			Xamarin.Forms.Image ic = new Xamarin.Forms.Image()
			{
				HeightRequest = 30,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Aspect = Aspect.AspectFit,
				Source = ImageSource.FromFile(_img)
			};
			LargeLabel lbl = new LargeLabel
			{
				HeightRequest = 25,
				YAlign = TextAlignment.Center,
				XAlign = TextAlignment.Start,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Text = _text
			};
			HeightRequest = 30;
			WidthRequest = App.PageWidth;
			HorizontalOptions = LayoutOptions.StartAndExpand;
			VerticalOptions = LayoutOptions.Start;
			Padding = 10;
			Spacing = 20;

			// The order of adding sets the layout: the icon comes first, and the label's
			// StartAndExpand lets it take the width left after the 20-unit spacing.
			Children.Add (ic);
			Children.Add (lbl);
		}
    }

}
