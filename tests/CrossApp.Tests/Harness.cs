using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CrossApp.Droid;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CrossApp.Tests
{
    /// <summary>
    /// Starts the catalogue server replacement on a free loopback port and points the app's server
    /// setting at it; keeps the app's files in a folder of its own.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        readonly Process server;
        readonly List<string> reports = new List<string>();

        public ServerFixture()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory("crossapp-").FullName);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // tests/CrossApp.Tests/bin/<Configuration>/net10.0 -> stubs/Server/bin/<Configuration>/net10.0
            var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/'));
            var dll = Path.Combine(bin.Parent.Parent.Parent.Parent.Parent.FullName, "stubs", "Server", "bin", bin.Parent.Name, bin.Name, "Server.dll");
            var ready = new ManualResetEventSlim();
            server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://127.0.0.1:{port}") { RedirectStandardOutput = true, UseShellExecute = false });
            server.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null) return;
                if (e.Data.StartsWith("Server listening")) ready.Set();
                lock (reports) reports.Add(e.Data);
            };
            server.BeginOutputReadLine();
            Assert.True(ready.Wait(30000), "server did not start");
            Config.ServerUrl = $"http://127.0.0.1:{port}/";
        }

        /// <summary>Waits for a report line containing the text.</summary>
        public bool Reported(string text) => SpinWait.SpinUntil(() => { lock (reports) return reports.Any(r => r.Contains(text)); }, 10000);

        public void Dispose() { server.Kill(); server.Dispose(); }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<ServerFixture> { }

    /// <summary>What the tests do as the phone's user.</summary>
    public static class User
    {
        /// <summary>A fresh start from the app's icon, with no saved account, up to the catalogue shown.</summary>
        public static void StartApp(bool listShown = true)
        {
            var io = new LocalIO_ANDROID();
            io.FileDelete("account.json");
            App.albums = null;
            App.root = null;
            Phone.Alerts.Clear();
            Phone.ActionSheets.Clear();
            Phone.Pickers.Clear();
            Phone.Launch(typeof(MainActivity).Assembly);
            if (listShown) Assert.True(Phone.WaitUntil(() => App.root != null && Rows().Count > 0), "catalogue not shown");
        }

        /// <summary>Taps the title's cell in the catalogue, as the list shows it.</summary>
        public static void OpenAlbum(string code) => Phone.Run(() =>
        {
            var list = App.root.catalogPage.mainList;
            var cells = ((Xamarin.Forms.ITemplatedItemsView<Xamarin.Forms.Cell>)list).TemplatedItems.Cast<Xamarin.Forms.ViewCell>();
            var album = cells.SelectMany(c => ((Xamarin.Forms.Layout<Xamarin.Forms.View>)c.View).Children.Cast<ListCellAlbum>())
                .First(a => a.IsVisible && a.nameLabel.Text == App.albums.First(d => d.code == code).name);
            Tap(album);
        });

        /// <summary>Opens the title and taps its episode; returns the player once it plays.</summary>
        public static PlayerActivity Play(string code, int chapter, string source = null)
        {
            OpenAlbum(code);
            Phone.Run(() => App.root.detailPage.chapters[chapter].Command.Execute(null));
            if (source != null) Pick(source);
            Assert.True(Phone.WaitUntil(() => Phone.Top is PlayerActivity p && Video(p).IsPlaying), "player not playing");
            return Phone.Run(() => (PlayerActivity)Phone.Top);
        }

        public static IO.Vov.Vitamio.Widget.VideoView Video(PlayerActivity player) =>
            player.FindViewById<IO.Vov.Vitamio.Widget.VideoView>(Resource.Id.mVideoView);

        public static List<ListRow> Rows() => (App.root.catalogPage.mainList.ItemsSource as IEnumerable<ListRow>)?.ToList() ?? new List<ListRow>();

        public static List<string> Titles() => Phone.Run(() => Rows().SelectMany(r => r.albums).Select(a => a.code).ToList());

        /// <summary>Waits for an unanswered alert and answers it.</summary>
        public static Xamarin.Forms.Internals.AlertArguments Alert(bool answer = true)
        {
            Assert.True(Phone.WaitUntil(() => Phone.Alerts.Any(a => !a.Result.Task.IsCompleted)), "no alert");
            var alert = Phone.Run(() => Phone.Alerts.Last(a => !a.Result.Task.IsCompleted));
            Phone.Run(() => alert.SetResult(answer));
            return alert;
        }

        /// <summary>Waits for an unanswered action sheet and picks the button.</summary>
        public static void Pick(string button)
        {
            Assert.True(Phone.WaitUntil(() => Phone.ActionSheets.Any(a => !a.Result.Task.IsCompleted)), "no action sheet");
            Phone.Run(() => Phone.ActionSheets.Last(a => !a.Result.Task.IsCompleted).SetResult(button));
        }

        public static void Tap(Xamarin.Forms.View view) => Phone.Run(() =>
            ((Xamarin.Forms.TapGestureRecognizer)view.GestureRecognizers[0]).Command.Execute(null));
    }
}
