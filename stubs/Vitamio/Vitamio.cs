// Stand-in for Vitamio (the IO.Vov.Vitamio player binding): a VideoView that decodes nothing. It records
// the source it is given (Uri or Path, and the request headers), reports it prepared on the main thread
// with a fixed length, plays once it is both started and prepared, and keeps the position set by SeekTo.
// Complete() and Fail() are the stand-in's own: whoever drives the device uses them to end or break
// playback.
using System.Collections.Generic;
using Android.Content;

namespace IO.Vov.Vitamio
{
    public static class Vitamio
    {
        public static bool IsInitialized(Context context) => true;
    }

    /// <summary>The player behind a VideoView: its position and length, as the listeners read them.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        public interface IOnBufferingUpdateListener { void OnBufferingUpdate(MediaPlayer mp, int percent); }
        public interface IOnInfoListener { bool OnInfo(MediaPlayer mp, int what, int extra); }
        public interface IOnCompletionListener { void OnCompletion(MediaPlayer mp); }
        public interface IOnVideoSizeChangedListener { void OnVideoSizeChanged(MediaPlayer mp, int width, int height); }
        public interface IOnErrorListener { bool OnError(MediaPlayer mp, int what, int extra); }
        public interface IOnPreparedListener { void OnPrepared(MediaPlayer mp); }
        public interface IOnSeekCompleteListener { void OnSeekComplete(MediaPlayer mp); }

        internal MediaPlayer() { }
        public long CurrentPosition { get; internal set; }
        public long Duration { get; internal set; }
    }
}

namespace IO.Vov.Vitamio.Widget
{
    public class VideoView : Android.Views.SurfaceView
    {
        /// <summary>The length every prepared source has: 24 minutes.</summary>
        const long PreparedDuration = 1440000;

        readonly MediaPlayer player = new MediaPlayer();
        int source;
        MediaPlayer.IOnBufferingUpdateListener bufferingListener;
        MediaPlayer.IOnInfoListener infoListener;
        MediaPlayer.IOnCompletionListener completionListener;
        MediaPlayer.IOnErrorListener errorListener;
        MediaPlayer.IOnPreparedListener preparedListener;
        MediaPlayer.IOnSeekCompleteListener seekCompleteListener;

        public VideoView(Context context) : base(context) { }

        /// <summary>The source given by SetVideoURI, else null.</summary>
        public string Uri { get; private set; }
        /// <summary>The source given by SetVideoPath, else null.</summary>
        public string Path { get; private set; }
        /// <summary>The headers given with the source, else null.</summary>
        public IDictionary<string, string> Headers { get; private set; }

        bool started;
        /// <summary>Started and prepared, as on a device: a source that is still preparing is not playing.</summary>
        public bool IsPlaying => started && player.Duration > 0;
        public long CurrentPosition => player.CurrentPosition;
        public long Duration => player.Duration;
        /// <summary>Nothing is fetched, so nothing is buffered.</summary>
        public int BufferPercentage => 0;

        public void SetOnBufferingUpdateListener(MediaPlayer.IOnBufferingUpdateListener l) { bufferingListener = l; }
        public void SetOnInfoListener(MediaPlayer.IOnInfoListener l) { infoListener = l; }
        public void SetOnCompletionListener(MediaPlayer.IOnCompletionListener l) { completionListener = l; }
        public void SetOnErrorListener(MediaPlayer.IOnErrorListener l) { errorListener = l; }
        public void SetOnPreparedListener(MediaPlayer.IOnPreparedListener l) { preparedListener = l; }
        public void SetOnSeekCompleteListener(MediaPlayer.IOnSeekCompleteListener l) { seekCompleteListener = l; }

        public void SetVideoURI(Android.Net.Uri uri) => SetSource(uri.ToString(), null, null);
        public void SetVideoURI(Android.Net.Uri uri, IDictionary<string, string> headers) => SetSource(uri.ToString(), null, headers);
        public void SetVideoPath(string path) => SetSource(null, path, null);

        /// <summary>A new source starts at 0 and is reported prepared on the main thread, unless replaced or stopped first.</summary>
        void SetSource(string uri, string path, IDictionary<string, string> headers)
        {
            Uri = uri;
            Path = path;
            Headers = headers;
            player.CurrentPosition = 0;
            player.Duration = 0;
            var s = ++source;
            Post(() =>
            {
                if (s != source) return;
                player.Duration = PreparedDuration;
                preparedListener?.OnPrepared(player);
            });
        }

        public void Start() { started = true; }
        public void Pause() { started = false; }

        public void SeekTo(long msec)
        {
            player.CurrentPosition = msec;
            var s = source;
            Post(() => { if (s == source) seekCompleteListener?.OnSeekComplete(player); });
        }

        /// <summary>Releases the source: nothing more is reported for it.</summary>
        public void StopPlayback()
        {
            started = false;
            source++;
            player.CurrentPosition = 0;
            player.Duration = 0;
        }

        /// <summary>Nothing is drawn, so the layout mode changes nothing.</summary>
        public void SetVideoLayout(int layout, float aspectRatio) { }

        /// <summary>The stand-in's own, for the device: playback reaches the end (position = length, not
        /// playing) and the completion listener is told, on the main thread.</summary>
        public void Complete() => Stubs.Phone.Run(() =>
        {
            player.CurrentPosition = player.Duration;
            started = false;
            completionListener?.OnCompletion(player);
        });

        /// <summary>The stand-in's own, for the device: playback breaks with this error and the error
        /// listener is told, on the main thread.</summary>
        public void Fail(int what, int extra) => Stubs.Phone.Run(() =>
        {
            started = false;
            errorListener?.OnError(player, what, extra);
        });

        static void Post(System.Action action) => new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(action);
    }
}
