using System.Linq;
using Stubs;
using Xamarin.Forms;
using Xunit;

namespace CrossApp.Tests
{
    [Collection("app")]
    public class CatalogTests
    {
        [Fact]
        public void StartShowsTheCatalogueFromTheServerByPlayCount()
        {
            User.StartApp();
            Assert.Equal(360, App.PageWidth);
            Assert.Equal(new[] { "a002", "a004", "a001", "a005", "a007", "a003", "a006" }, User.Titles());
            Assert.Equal("依播放次數排序", Phone.Run(() => App.root.catalogPage.rankLabel.Text));
        }
    }
}
