/*
 * Exercises the app's LocalIO service as DependencyService returns it after a start. It covers the
 * cache with its lifetimes, file save, load and delete, and the chooser intents for e-mail and
 * sharing. It also covers the connection type and device identity taken from the phone's state,
 * and a WebPage that goes blank when hidden. Intents the app sends are gathered in Phone.Intents,
 * which is cleared before each check.
 */
using System;
using System.IO;
using System.Linq;
using Android.Content;
using CrossApp.Droid;
using Stubs;
using Xamarin.Forms;
using Xunit;

namespace CrossApp.Tests
{
    [Collection("app")]
    public class PlatformTests
    {
        static LocalIO IO => DependencyService.Get<LocalIO>();

        [Fact]
        public void TheCacheKeepsEntriesUntilTheyExpire()
        {
            User.StartApp();
            IO.SetCache("list", "fresh", 60);
            Assert.Equal("fresh", IO.GetCache("list"));

            // A negative lifetime stores an entry that has already expired: it reads as null, and
            // no FileCache is left in the Realm store under the key's lowercase MD5 hex, which
            // serves as its primary key.
            IO.SetCache("list", "stale", -5);
            Assert.Null(IO.GetCache("list"));
            var hash = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes("list"))).ToLowerInvariant();
            Assert.Null(Realms.Realm.GetInstance().Find<FileCache>(hash));

            // Without a lifetime the entry is kept, and a key never set reads as null.
            IO.SetCache("forever", "kept");
            Assert.Equal("kept", IO.GetCache("forever"));
            Assert.Null(IO.GetCache("never set"));
        }

        [Fact]
        public void FilesAreSavedAndLoadedAndAMissingOneReadsNA()
        {
            User.StartApp();
            var path = IO.GetDir(0, "note.txt");
            IO.FileSave(path, "第1集");
            Assert.True(IO.FileExist("note.txt"));
            Assert.Equal("第1集", IO.FileLoad(path));

            IO.FileDelete("note.txt");
            Assert.False(IO.FileExist("note.txt"));
            // A missing file loads as "NA", not as null or an exception.
            Assert.Equal("NA", IO.FileLoad(path));
            // Paths of kind 1 point into a folder that already exists.
            Assert.True(Directory.Exists(Path.GetDirectoryName(IO.GetDir(1, "x.mp4"))));
        }

        [Fact]
        public void EmailAndShareOpenAChooserWithTheirExtras()
        {
            User.StartApp();
            Phone.Intents.Clear();
            IO.SendEmail("查詢事宜", "內容", "help@example.com");
            IO.ShareLink("http://example.com/a001");

            Assert.Equal(2, Phone.Intents.Count);
            Assert.All(Phone.Intents, i => Assert.Equal(Intent.ActionChooser, i.Action));
            // Each chooser wraps the real intent in its ExtraIntent extra.
            var mail = (Intent)Phone.Intents[0].Extras[Intent.ExtraIntent];
            Assert.Equal("message/rfc822", mail.Type);
            Assert.Equal(new[] { "help@example.com" }, mail.Extras[Intent.ExtraEmail]);
            Assert.Equal("查詢事宜", mail.Extras[Intent.ExtraSubject]);
            Assert.Equal("內容", mail.Extras[Intent.ExtraText]);
            var share = (Intent)Phone.Intents[1].Extras[Intent.ExtraIntent];
            Assert.Equal("text/plain", share.Type);
            Assert.Equal("http://example.com/a001", share.Extras[Intent.ExtraText]);
        }

        [Fact]
        public void DeviceFactsComeFromThePhone()
        {
            User.StartApp();
            // The phone starts with only Wi-Fi connected, which gives 2. With mobile also on the
            // result is 1, so mobile wins over Wi-Fi; with neither connected it is -1.
            Assert.Equal(2, IO.GetConnectionType());
            Phone.Connectivity.Networks[Android.Net.ConnectivityType.Mobile].IsConnected = true;
            Assert.Equal(1, IO.GetConnectionType());
            Phone.Connectivity.Networks[Android.Net.ConnectivityType.Mobile].IsConnected = false;
            Phone.Connectivity.Networks[Android.Net.ConnectivityType.Wifi].IsConnected = false;
            Assert.Equal(-1, IO.GetConnectionType());
            // Phone state is shared across tests, so Wi-Fi is turned back on.
            Phone.Connectivity.Networks[Android.Net.ConnectivityType.Wifi].IsConnected = true;

            Assert.Equal("Generic_phone", IO.getDeviceName());
            Assert.Equal(Phone.AndroidId + "_02:00:00:00:00:00360640", IO.GetUniCode());
            Phone.Intents.Clear();
            IO.OpenWebBrowser("http://example.com/faq");
            Assert.Equal(Intent.ActionView, Phone.Intents.Single().Action);
            Assert.Equal("http://example.com/faq", Phone.Intents.Single().Data.ToString());
        }

        [Fact]
        public void AWebPageShowsItsAddressAndIsBlankOnceHidden()
        {
            User.StartApp();
            var page = Phone.Run(() => new WebPage());
            // The test checks only the WebView's source, not what loads, so an address nothing
            // answers is enough.
            Phone.Run(() => page.Showed("http://127.0.0.1:1/faq"));
            var web = page.Children.OfType<WebView>().Single();
            Assert.Equal("http://127.0.0.1:1/faq", ((UrlWebViewSource)web.Source).Url);
            // Hiding the page replaces the address source with an HtmlWebViewSource whose Html is
            // empty.
            Phone.Run(() => page._Show(false));
            Assert.False(page.IsVisible);
            Assert.Equal("", ((HtmlWebViewSource)web.Source).Html);
        }
    }
}
