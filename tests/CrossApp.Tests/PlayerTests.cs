/*
 * Drives the running app through its player screen and checks playback from outside. Each test
 * starts the app, opens an episode source through User.Play, then acts on the returned player and
 * its video inside Phone.Run, using Phone.WaitUntil for changes that land later. Saved places in
 * App.account.playRecords take the form "part*milliseconds", so tests seed them before playing and
 * read them after the player is destroyed. The server fixture collects error reports, which the
 * last test queries.
 */
using System.Collections.Generic;
using Android.Widget;
using CrossApp.Droid;
using Stubs;
using Xamarin.Forms;
using Xunit;

namespace CrossApp.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, so these share the app and the server
    /// fixture without overlapping.
    /// </summary>
    [Collection("app")]
    public class PlayerTests
    {
        readonly ServerFixture server;
        public PlayerTests(ServerFixture server) { this.server = server; }

        [Fact]
        public void AnEpisodeTapPlaysItsFirstPartWithItsHeadersAndPauseKeepsThePlace()
        {
            User.StartApp();
            // A saved part past the source's list starts, and is saved as, the first part.
            Phone.Run(() => App.account.playRecords["a00100"] = "2*0");
            // Saved part 2 lies past the source's parts, so playback begins at 1-1 and carries the
            // Referer and User-Agent headers.
            var player = User.Play("a001", 0, "分流1");
            var video = User.Video(player);
            Assert.Equal("http://127.0.0.1:1/v/a001/1/1-1.mp4", video.Uri);
            Assert.Equal(new Dictionary<string, string> { ["headers"] = "Referer: http://127.0.0.1/\r\nUser-Agent: CrossApp\r\n" }, video.Headers);
            Assert.Equal(Color.Purple, Phone.Run(() => App.root.detailPage.chapters[0].TextColor));

            Assert.True(Phone.WaitUntil(() => video.Duration > 0));
            Phone.Run(() =>
            {
                var bar = player.FindViewById<SeekBar>(Resource.Id.mediacontroller_progress);
                // Progress 500 must land at half the duration for the position assertion below to
                // hold.
                bar.Progress = 500;
                player.OnStopTrackingTouch(bar);
            });
            Assert.Equal(video.Duration / 2, video.CurrentPosition);
            Phone.PressBack();
            Assert.True(Phone.WaitUntil(() => player.IsDestroyed));
            // Destroying the player saves part 0 with the paused position, replacing the seeded
            // 2*0.
            Assert.Equal("0*" + video.Duration / 2, App.account.playRecords["a00100"]);
        }

        [Fact]
        public void ASavedPartResumesAndPartsMoveOnUntilTheLastEnds()
        {
            User.StartApp();
            // Part 1 at 5000 ms resumes on 1-2 at exactly that position.
            Phone.Run(() => App.account.playRecords["a00100"] = "1*5000");
            var player = User.Play("a001", 0, "分流1");
            var video = User.Video(player);
            Assert.Equal("http://127.0.0.1:1/v/a001/1/1-2.mp4", video.Uri);
            Assert.True(Phone.WaitUntil(() => video.CurrentPosition == 5000));

            Phone.Run(() => player.PlayPrev());
            Assert.Equal("http://127.0.0.1:1/v/a001/1/1-1.mp4", video.Uri);
            Assert.True(Phone.WaitUntil(() => video.Duration > 0));
            // Left and come back to at 3 s, the next part still starts from its beginning.
            Phone.Run(() => video.SeekTo(3000));
            Phone.Leave();
            Phone.Return();
            // PlayNext reports true here because 1-2 follows 1-1.
            Assert.True(Phone.Run(() => player.PlayNext()));
            Assert.Equal("http://127.0.0.1:1/v/a001/1/1-2.mp4", video.Uri);
            Assert.True(Phone.WaitUntil(() => video.Duration > 0));
            Assert.Equal(0, video.CurrentPosition);
            // Ending 1-2, the last part, closes the player and clears App.isPlaying.
            video.Complete();
            Assert.True(Phone.WaitUntil(() => player.IsDestroyed));
            Assert.False(App.isPlaying);
        }

        [Fact]
        public void TheControlsLockSlideTheVolumeAndShowBuffering()
        {
            User.StartApp();
            var player = User.Play("a002", 0);
            Android.Views.View View(int id) => player.FindViewById(id);

            // Locking shows btn_glock and hides next_video, and clicking btn_glock brings
            // next_video back.
            Phone.Run(() => View(Resource.Id.btn_lock).PerformClick());
            Assert.True(Phone.WaitUntil(() => View(Resource.Id.btn_glock).Visibility == Android.Views.ViewStates.Visible));
            Assert.Equal(Android.Views.ViewStates.Gone, View(Resource.Id.next_video).Visibility);
            Phone.Run(() => View(Resource.Id.btn_glock).PerformClick());
            Assert.True(Phone.WaitUntil(() => View(Resource.Id.next_video).Visibility == Android.Views.ViewStates.Visible));

            // Left for a while and come back to, the clock still follows playback.
            Phone.Leave();
            System.Threading.Thread.Sleep(1500);
            Phone.Return();
            Phone.Run(() => User.Video(player).SeekTo(60000));
            // A seek to 60000 ms reads as 00:01:00, and the wait allows 3000 for the clock to
            // catch up after returning.
            Assert.True(Phone.WaitUntil(() => ((TextView)View(Resource.Id.tv_now)).Text == "00:01:00", 3000));

            Phone.Run(() =>
            {
                // A 128-pixel upward drag at x 100, from y 600 to 472, sets the music stream to
                // 10, shown as 67%.
                player.OnTouchEvent(new Android.Views.MotionEvent(Android.Views.MotionEventActions.Down, 100, 600));
                player.OnTouchEvent(new Android.Views.MotionEvent(Android.Views.MotionEventActions.Move, 100, 472));
            });
            Assert.Equal(10, Phone.Audio.GetStreamVolume(Android.Media.Stream.Music));
            Assert.Equal("音量：67%", ((TextView)View(Resource.Id.operation_footer_text)).Text);

            // Android's info codes 701 and 702 mark the start and end of buffering: the first
            // stops playback and shows the loading text, and the second resumes it.
            Phone.Run(() => player.OnInfo(null, 701, 0));
            Assert.False(User.Video(player).IsPlaying);
            Assert.Equal("緩存中 0 KB/S 0 %", ((TextView)View(Resource.Id.tv_loading)).Text);
            Phone.Run(() => player.OnInfo(null, 702, 0));
            Assert.True(User.Video(player).IsPlaying);

            // Locked, buffering still ends in playback.
            Phone.Run(() => { View(Resource.Id.btn_lock).PerformClick(); player.OnInfo(null, 701, 0); player.OnInfo(null, 702, 0); });
            Assert.True(User.Video(player).IsPlaying);
        }

        [Fact]
        public void AnErrorClosesThePlayerAndIsReported()
        {
            User.StartApp();
            var player = User.Play("a002", 1);
            // Error -1004 closes the player, shows a toast naming the code and reports the episode
            // title and source name to the server.
            User.Video(player).Fail(-1004, 0);
            Assert.True(Phone.WaitUntil(() => player.IsDestroyed));
            Assert.Contains("片源無法播放(-1004)，你可嘗試選擇其他分流", Phone.Toasts);
            Assert.True(server.Reported("videoerror=InvalidVideo(-1004)_魔法少女繪里香 2&sourcename=分流1"));
        }

    }
}
