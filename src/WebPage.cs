/*
 * Hosts a full-size WebView in a vertical stack, hidden or shown through _Show and pointed at a
 * URL by Showed.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Net.Http;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Forms9Patch;

namespace CrossApp {
    public class WebPage : VStack, ViewInterface {
        private WebView web;
        private HtmlWebViewSource EmptyHTML = new HtmlWebViewSource{Html=""};


		
		public WebPage () {
			web = new WebView () { 
			    HorizontalOptions = LayoutOptions.FillAndExpand,
			    VerticalOptions = LayoutOptions.FillAndExpand,
            };
            HorizontalOptions = LayoutOptions.FillAndExpand;
			VerticalOptions = LayoutOptions.FillAndExpand;

            // A blank label of TopNavPadding height pushes the web view down; at zero or below, no
            // spacer is added.
            if(Config.TopNavPadding>0) Children.Add(new Xamarin.Forms.Label { Text = "", HeightRequest = Config.TopNavPadding });

			Children.Add (web);
		}
        public void _Show(bool show)
        {
            //Popup/View 通用接口
            if (show == true && IsVisible == false)
            {
                IsVisible = true;
            }
            else if (show == false && IsVisible == true)
            {
                // Hiding replaces the URL source with the shared HTML source, dropping the page
                // Showed loaded; showing again does not restore it.
                IsVisible = false;
                EmptyHTML.Html = "";
                web.Source = EmptyHTML;
            }
        }

        public async Task Showed(string address)
        {
            try{

            App.root.SetBusy(true);

            // Nothing is awaited, so the busy indicator is cleared right after the source is
            // assigned rather than when loading finishes; any exception is only written to the
            // console.
            web.Source = new UrlWebViewSource { Url = address };

            App.root.SetBusy(false);

            }catch(Exception e){
                Console.WriteLine(e.Message);
            }

        }
	}
}
