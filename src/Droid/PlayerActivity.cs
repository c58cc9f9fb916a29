/*
 * Plays a list of video parts full screen in landscape through a Vitamio VideoView. OnCreate reads
 * the saved "part*position" record for the current episode from App.account.playRecords, picks
 * that part's URL and starts playback. It also starts a one-second timer that refreshes the seek
 * bar and time labels and hides the overlays about four clock units after a tap shows them. Player
 * callbacks then take over: OnPrepared seeks to the saved position, OnInfo pauses and resumes
 * around buffering, OnCompletion moves to the next part or closes, and OnError reports and closes.
 * OnPause writes the position back and OnResume restarts playback; many views are static so the
 * nested gesture listener can reach them through the static onVolumeSlide.
 */
using System;
using System.Net.Http;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using IO.Vov.Vitamio;
using IO.Vov.Vitamio.Widget;
using Android.Media;
using Android.OS;
using Android.Net;
using ScreenOrientation = Android.Content.PM.ScreenOrientation;

namespace CrossApp.Droid
{
	/// <summary>
	/// Because these configuration changes are listed, Android delivers rotation and screen-size
	/// changes to the running activity instead of recreating it, so the player, the timer and the
	/// fields below survive them.
	/// </summary>
	[Activity(Label = "Player", Theme = "@android:style/Theme.Holo.NoActionBar.Fullscreen", ScreenOrientation = ScreenOrientation.Landscape, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.SmallestScreenSize | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class PlayerActivity : Activity, IO.Vov.Vitamio.MediaPlayer.IOnBufferingUpdateListener, IO.Vov.Vitamio.MediaPlayer.IOnInfoListener, SeekBar.IOnSeekBarChangeListener, IO.Vov.Vitamio.MediaPlayer.IOnCompletionListener, IO.Vov.Vitamio.MediaPlayer.IOnVideoSizeChangedListener, IO.Vov.Vitamio.MediaPlayer.IOnErrorListener, IO.Vov.Vitamio.MediaPlayer.IOnPreparedListener, IO.Vov.Vitamio.MediaPlayer.IOnSeekCompleteListener
	{
        /// <summary>
        /// These are matched against the `what` argument in OnInfo; only the download-rate case
        /// reads `extra`.
        /// </summary>
        const int InfoBufferingStart = 701;
        const int InfoBufferingEnd = 702;
        const int InfoNotSeekable = 801;
        const int InfoDownloadRateChanged = 901;

        /// <summary>
        /// Set from Tool.GetTimeNow in OnCreate; OnInfo sends its one speed report once at least 15
        /// units of that clock have passed since then.
        /// </summary>
        double startTime = -1;
        /// <summary>
        /// Highest download rate seen before the speed report is sent; -1 until the first rate
        /// arrives.
        /// </summary>
        int maxRate = -1;
        /// <summary>
        /// -1 means no volume drag is in progress. The first onVolumeSlide call of a drag stores
        /// the current stream volume here, and the Up event resets it, so each drag is measured
        /// from the volume at its start.
        /// </summary>
        static int mVolume = -1;
        /// <summary>
        /// UpdateCallBack returns this value, so setting it false ends the one-second timer on its
        /// next tick.
        /// </summary>
        bool isRunning = true;
        /// <summary>
        /// True from a timer's start until the tick that ends it, so OnResume starts one only if
        /// none runs.
        /// </summary>
        bool isTimerOn = false;
        /// <summary>
        /// Stays empty when no part URL is found; OnCreate then returns early and OnResume starts
        /// no timer.
        /// </summary>
        string playUrl = "";
        /// <summary>
        /// Passed to SetVideoLayout and cycled through 0 to 3 by the size button.
        /// </summary>
        int layoutType = 2;
		IO.Vov.Vitamio.Widget.VideoView mVideoView;
		/// <summary>
		/// These views are static so that the static onVolumeSlide, which the nested gesture
		/// listener calls, can reach them; each OnCreate reassigns them.
		/// </summary>
		static View mVolumeBrightnessLayout;
		static ImageView mOperationBg;
		static ImageView mOperationPercent;
		View mLoadingView;
		TextView mLoadingText;
		static TextView mVolumeText;

		static AudioManager mAudioManager;
		GestureDetector mGestureDetector;
		/// <summary>
		/// While true, OnTouchEvent skips gestures and the tap that toggles the controls.
		/// </summary>
		bool isLock;

        static ImageButton prevBtn;
		static ImageButton nextBtn;
		static ImageButton playBtn;
        static ImageButton backBtn;
        static ImageButton lockBtn;
        static ImageButton glockBtn;
        static ImageButton sizeBtn;
        static SeekBar bar;
		/// <summary>
		/// Total duration cached by UpdateCallBack, but only while the controls are visible;
		/// OnStopTrackingTouch turns seek-bar progress into a position with it.
		/// </summary>
		long mDuration;
		/// <summary>
		/// Buffer percent from OnBufferingUpdate and download rate from OnInfo; both are shown in
		/// the loading text.
		/// </summary>
		int percent, rate;
		/// <summary>
		/// Ensures the speed report in OnInfo is sent at most once per activity instance.
		/// </summary>
		bool isReported = false;

        static View mNextLayout;
        static View mTopLayout;
        static View mBottomLayout;
        TextView mTitle;
        TextView mMaxLenText;
        TextView mNowText;
        /// <summary>
        /// Time at which a tap showed the controls; -1 means no auto-hide is pending.
        /// </summary>
        double appearTime = -1;

        static int mMaxVolume;

        /// <summary>
        /// While true, the end of buffering does not restart playback.
        /// </summary>
        bool isShowingVideoAd = false;

        /// <summary>
        /// Position passed to SeekTo in OnPrepared; 0 means start from the beginning. It is cleared
        /// after seeking and when the part changes.
        /// </summary>
        long oldPosition = 0;

		protected override void OnCreate(Android.OS.Bundle bundle)
		{
			base.OnCreate(bundle);

            App.isPlaying = true;
            App.isAdReady = false;

            Vitamio.IsInitialized(this);
			SetContentView(Resource.Layout.player_layout);

            mVideoView = FindViewById<IO.Vov.Vitamio.Widget.VideoView>(Resource.Id.mVideoView);
			mVolumeBrightnessLayout = FindViewById(Resource.Id.operation_volume_brightness);
            mNextLayout = FindViewById(Resource.Id.next_video);
            mTopLayout = FindViewById(Resource.Id.top_layout);
			mOperationBg = (ImageView)FindViewById(Resource.Id.operation_bg);
			mLoadingText = (TextView)FindViewById(Resource.Id.tv_loading);
            mVolumeText = (TextView)FindViewById(Resource.Id.operation_footer_text);
            mMaxLenText = (TextView)FindViewById(Resource.Id.tv_maxlen);
            mNowText = (TextView)FindViewById(Resource.Id.tv_now);
            mTitle = (TextView)FindViewById(Resource.Id.title);

            mLoadingView = FindViewById(Resource.Id.large_loading);
            prevBtn = (ImageButton)FindViewById(Resource.Id.btn_prev);
			nextBtn = (ImageButton)FindViewById(Resource.Id.btn_next);
			playBtn = (ImageButton)FindViewById(Resource.Id.btn_play);
            backBtn = (ImageButton)FindViewById(Resource.Id.btn_back);

            sizeBtn = (ImageButton)FindViewById(Resource.Id.btn_size);
            lockBtn = (ImageButton)FindViewById(Resource.Id.btn_lock);
            glockBtn = (ImageButton)FindViewById(Resource.Id.btn_glock);
            // The unlock button stays hidden until the lock button is pressed.
            glockBtn.Visibility = ViewStates.Gone;

            startTime = Tool.GetTimeNow();

            // Raises the overlays above the video surface so they draw on top of it.
            glockBtn.BringToFront();
            mNextLayout.BringToFront();
            mTopLayout.BringToFront();
            mVolumeBrightnessLayout.BringToFront();
            mLoadingView.BringToFront();

            bar = (SeekBar)FindViewById(Resource.Id.mediacontroller_progress);
            // Only OnStopTrackingTouch acts on seek-bar events; the other listener methods are
            // empty.
            bar.SetOnSeekBarChangeListener(this);

            prevBtn.Click += delegate { PlayPrev(); };
            nextBtn.Click += delegate { PlayNext(); };
            playBtn.Click += delegate
            {
                if (isPlaying())
                {
                    stopPlayer();
                }
                else
                {
                    startPlayer();
                }
            };

            backBtn.Click += delegate
            {
                this.Finish();
            };

            // Locking hides every overlay and leaves only the unlock button; isLock makes
            // OnTouchEvent ignore taps and drags.
            lockBtn.Click += delegate
            {
                isLock = true;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(delegate
                {
                    mNextLayout.Visibility = ViewStates.Gone;
                    mTopLayout.Visibility = ViewStates.Gone;
                    mVolumeBrightnessLayout.Visibility = ViewStates.Gone;
                    glockBtn.Visibility = ViewStates.Visible;
                });
            };


            // Starting from 2, presses give 3, 0, 1, 2, and so on.
            sizeBtn.Click += delegate
            {
                layoutType++;
                if (layoutType > 3) layoutType = 0;

                mVideoView.SetVideoLayout(layoutType, 0f);
            };

            // Unlocking restores the next and top overlays but not the volume overlay, which
            // reappears on the next volume drag.
            glockBtn.Click += delegate
            {
                isLock = false;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(delegate
                {
                    mNextLayout.Visibility = ViewStates.Visible;
                    mTopLayout.Visibility = ViewStates.Visible;
                    glockBtn.Visibility = ViewStates.Gone;
                });
            };

            mVideoView.Holder.SetFormat(Format.Rgbx8888);

            // This activity implements each listener; the callbacks below drive buffering,
            // seeking, completion and errors.
            mVideoView.SetOnCompletionListener(this);
			mVideoView.SetOnSeekCompleteListener(this);
			mVideoView.SetOnInfoListener(this);
			mVideoView.SetOnPreparedListener(this);
			mVideoView.SetOnBufferingUpdateListener(this);
			mVideoView.SetOnErrorListener(this);

            mAudioManager = (AudioManager)GetSystemService(Android.Content.Context.AudioService);
            // The maximum volume scales drag fractions into volume steps in onVolumeSlide.
            mMaxVolume = mAudioManager.GetStreamMaxVolume(Android.Media.Stream.Music);

            // The record key joins the detail code, source count and episode. The value
            // "part*position" splits so that, for example, "3*125000" gives part 3 and a saved
            // position of 125000.
            if (App.account.playRecords.ContainsKey(App.DetailCodeNow + App.playerSourceCnt + App.playerEP.ToString()))
            {
                var str = App.account.playRecords[App.DetailCodeNow + App.playerSourceCnt + App.playerEP.ToString()];
                if (str.IndexOf("*") >= 0)
                {
                    var parts = str.Split(new char[] { '*' });
                    App.playerPartNow = Convert.ToInt32(parts[0]);
                    oldPosition = Convert.ToInt32(parts[1]);
                }
            }

            playUrl = "";

            // A saved part index past the end of the file list falls back to the first part.
            if (App.playerVideo != null && App.playerPartNow >= App.playerVideo.files.Count)
                App.playerPartNow = 0;

            if (App.playerVideo != null)
        	   if (App.playerVideo.files[App.playerPartNow].furl != null)
        		playUrl = App.playerVideo.files[App.playerPartNow].furl;

            // Returning here leaves no timer and no gesture detector; OnTouchEvent then treats the
            // null detector as handled and returns true.
            if (playUrl == "") return;

            if (App.isLocked)
            {
                ((TextView)FindViewById(Resource.Id.operation_full_text)).Text = "";
            }

            mTitle.Text = App.playerTitle;
            mVideoView.RequestFocus();

            // The detector receives touches from OnTouchEvent; its scroll callback drives the
            // volume.
            mGestureDetector = new GestureDetector(this, new MyGestureListener());


			RequestedOrientation = ScreenOrientation.Landscape;
            // Passing the URL sets a new source; restoring the saved position waits until
            // OnPrepared.
            startPlayer(playUrl);

			// The timer keeps firing once a second for as long as UpdateCallBack returns
			// isRunning; OnPause sets it false, which ends the timer, and OnResume starts a new one
			// once it has ended.
			isTimerOn = true;
			Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () => isTimerOn = UpdateCallBack());

			// Keeps the display on for as long as this window is showing.
			this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            if ((App.root != null))
            {
                App.root.detailPage.Reset();
            }
		}

		/// <summary>
		/// Runs on every timer tick and is also called directly by startPlayer and OnPrepared so
		/// the bar updates at once. Its return value decides whether the timer continues.
		/// </summary>
		bool UpdateCallBack()
		{
            try
            {
                // Progress and time labels are refreshed only while the controls are visible.
                if (mNextLayout.Visibility == ViewStates.Visible)
                {
                    var current = mVideoView.CurrentPosition;
                    var total = mVideoView.Duration;
                    if (total > 0)
                    {
                        // Progress uses a 0 to 1000 scale, and multiplying by 1000L first keeps
                        // the arithmetic in long. For example, 30000 ms of 120000 ms gives 250.
                        bar.Progress = (int)(1000L * current / total);
                    }

                    // BufferPercentage runs from 0 to 100, so multiplying by 10 brings it onto the
                    // same 0 to 1000 scale.
                    bar.SecondaryProgress = mVideoView.BufferPercentage * 10;

                    mDuration = total;

            		var ts2 = TimeSpan.FromMilliseconds(current);
            		// For example, 3725000 ms formats as 01:02:05.
            		mNowText.Text = String.Format("{0:D2}:{1:D2}:{2:D2}", ts2.Hours, ts2.Minutes, ts2.Seconds);

            		var ts = TimeSpan.FromMilliseconds(total);
            		mMaxLenText.Text = String.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
                }
                
                // Auto-hide needs appearTime, which only a tap sets, so controls shown by
                // unlocking stay visible until tapped.
                if (mTopLayout.Visibility == ViewStates.Visible)
                    if (appearTime > 0 && (Tool.GetTimeNow() - appearTime > 4.0d))
                        Xamarin.Forms.Device.BeginInvokeOnMainThread(delegate
                        {
                            appearTime = -1;
                            mNextLayout.Visibility = ViewStates.Gone;
                            mTopLayout.Visibility = ViewStates.Gone;
                            mVolumeBrightnessLayout.Visibility = ViewStates.Gone;
                        });

            }
            catch (Exception exc)
            {
                // Exceptions are logged and swallowed so that the method still returns isRunning
                // and the timer keeps going.
                System.Console.WriteLine("[INFO]" + exc.Message);
            }
		    return isRunning;
		}

		/// <summary>
		/// `percent` is the fraction of the page height dragged, positive upward. With a maximum of
		/// 15, a starting volume of 5 and a percent of 0.2, index = (int)3.0 + 5 = 8. The result is
		/// clamped to 0..max and shown as 8/15*100 rounded, which is 53%.
		/// </summary>
		public static void onVolumeSlide(float percent)
		{
			if (mVolume == -1)
			{
				mVolume = mAudioManager.GetStreamVolume (Android.Media.Stream.Music);
				if (mVolume < 0) mVolume = 0;

				mOperationBg.SetImageResource (Resource.Drawable.volume);
				mVolumeBrightnessLayout.Visibility = ViewStates.Visible;
			}

			var index = (int)((percent * mMaxVolume)) + mVolume;
			if (index > mMaxVolume) index = mMaxVolume;
			else if (index < 0) index = 0;
			// A flags value of 0 sets the volume without the system volume panel.
			mAudioManager.SetStreamVolume(Android.Media.Stream.Music, index, 0);

			var i = (double)index / mMaxVolume * 100;
			i = Math.Round(i, 0);
			mVolumeText.Text = string.Format("音量：{0}%", i.ToString());
		}

		void stopPlayer()
		{
            if (mVideoView != null)
            {
                mVideoView.Pause();
                playBtn.SetImageResource(Resource.Drawable.btn_play);
            }
		}

        /// <summary>
        /// With a URL, sets a new source; without one, it resumes the current source. A URL
        /// containing "http" goes through SetVideoURI with optional headers; anything else is
        /// treated as a path.
        /// </summary>
        void startPlayer(string playUrl = null)
		{
            try
            {
                if (mVideoView != null)
                {
                    if (playUrl != null)
                    {
                        if (playUrl.IndexOf("http") >= 0)
                        {
                            var headers = new Dictionary<string, string>();
                            string headerText = "";
                            var quality = App.playerVideo.quality;
                            // A quality of "headers=A: 1|B: 2" becomes "A: 1\r\nB: 2\r\n", stored
                            // under the single key "headers". Segments of one character or less
                            // are dropped.
                            if (quality != null && quality != "" && quality.IndexOf("headers=") >= 0)
                            {
                                var str = quality.Replace("headers=", "");
                                if (str != null && str.Length > 1)
                                {
                                    var lines = str.Split(new char[] { '|' });
                                    foreach (var line in lines)
                                    {
                                        if (line.Length > 1)
                                            headerText = headerText + line + "\r\n";
                                    }
                                }
                                if (headerText.Length > 1)
                                    headers["headers"] = headerText;
                            }

                            if (headers.Count > 0)
                                mVideoView.SetVideoURI(Android.Net.Uri.Parse(playUrl), headers);
                            else
                                mVideoView.SetVideoURI(Android.Net.Uri.Parse(playUrl));
                        }
                        else
                        {
                            mVideoView.SetVideoPath(playUrl);
                        }
                    }

                    // After Start, UpdateCallBack refreshes the bar at once and the button
                    // switches to the pause icon.
                    mVideoView.Start();
                    UpdateCallBack();
                    playBtn.SetImageResource(Resource.Drawable.btn_pause);
                }
            }
            catch (Exception exc)
            {
                System.Console.WriteLine("[INFO]" + exc.Message);
                // The failure report carries App.debugPoint and the URL that failed.
                WebIO.shared.sendError("debugPoint=" + App.debugPoint + "&error=" + "VideoPlay_" + exc.Message + "_" + playUrl);
            }
		}

		bool isPlaying()
		{
		    if (mVideoView != null)
				return mVideoView.IsPlaying;
			return false;
		}

		protected override void OnPause()
		{
            // Ends the timer on its next tick. If the activity resumes within that second, the old
            // timer sees isRunning true again and keeps going, which is why OnResume checks
            // isTimerOn.
            isRunning = false;
            if (mVideoView != null)
            {
                // Only an existing record is updated, as "part*milliseconds"; this method never
                // creates a new entry.
                if (App.account.playRecords.ContainsKey(App.DetailCodeNow + App.playerSourceCnt + App.playerEP.ToString()))
                    App.account.playRecords[App.DetailCodeNow + App.playerSourceCnt + App.playerEP.ToString()] = App.playerPartNow.ToString() + "*" + mVideoView.CurrentPosition.ToString();

                stopPlayer();
            }
			base.OnPause();
		}

        protected override void OnResume()
        {
            isRunning = true;
            // A new timer starts only if the previous one has ended and a URL was found.
            if (!isTimerOn && playUrl != "")
            {
                isTimerOn = true;
                Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () => isTimerOn = UpdateCallBack());
            }
            base.OnResume();
            if (mVideoView != null)
                if (!mVideoView.IsPlaying)
                {
                    if (App.account.playRecords.ContainsKey(App.DetailCodeNow + App.playerSourceCnt + App.playerEP.ToString()))
                    {
                        var str = App.account.playRecords[App.DetailCodeNow + App.playerSourceCnt + App.playerEP.ToString()];
                        if (str.IndexOf("*") >= 0)
                        {
                            var parts = str.Split(new char[] { '*' });
                            App.playerPartNow = Convert.ToInt32(parts[0]);
                            oldPosition = Convert.ToInt32(parts[1]);
                            // The same fallback to the first part as in OnCreate.
                            if (App.playerVideo != null && App.playerPartNow >= App.playerVideo.files.Count)
                                App.playerPartNow = 0;
                        }
                    }
                    // Calling without a URL resumes the source already set on the view.
                    startPlayer();
                }
        }

		protected override void OnDestroy()
		{
            App.isPlaying = false;
			// Playback is stopped only if it is still playing; OnPause has normally paused it
			// already.
			if (mVideoView != null && isPlaying())
			{
				mVideoView.StopPlayback();
			}

			isRunning = false;
			base.OnDestroy();
		}

		/// <summary>
		/// Moves back only when there are several parts and the current one is not the first;
		/// oldPosition is zeroed so the earlier part starts from its beginning.
		/// </summary>
		public void PlayPrev()
		{
            if (App.playerVideo != null)
                if (App.playerVideo.files.Count > 1)
                    if (App.playerPartNow > 0)
                    {
                        Toast.MakeText(this, "播放上一節", ToastLength.Short).Show();
                        App.playerPartNow--;
                        oldPosition = 0;
                        startPlayer(App.playerVideo.files[App.playerPartNow].furl);
                    }
		}

		/// <summary>
		/// Clears the saved record first, even when no next part exists. It returns true only when
		/// another part was started, and OnCompletion closes the activity on false.
		/// </summary>
		public bool PlayNext()
		{
            try
            {
                if (App.account.playRecords.ContainsKey(App.DetailCodeNow + App.playerSourceCnt + App.playerEP.ToString()))
                {
                    App.account.playRecords.Remove(App.DetailCodeNow + App.playerSourceCnt + App.playerEP.ToString());
                }
            }
            catch (Exception exc)
            {
                System.Console.WriteLine("[INFO]Play Next Error:" + exc.Message);
            }

			if (App.playerVideo != null)
				if (App.playerVideo.files.Count > 1)
					if (App.playerPartNow + 1 < App.playerVideo.files.Count)
                    	if (App.root != null)
						{
							Toast.MakeText(this, "播放下一節", ToastLength.Short).Show();
							App.playerPartNow++;
							oldPosition = 0;
							startPlayer(App.playerVideo.files[App.playerPartNow].furl);
							return true;
						}

			return false;
		}

		/// <summary>
		/// Touches on a locked screen go straight to the base handler. Events the detector reports
		/// as handled return early and skip the switch.
		/// </summary>
		public override bool OnTouchEvent(MotionEvent e)
		{
            if (!isLock)
            {
                if (mGestureDetector == null || mGestureDetector.OnTouchEvent(e))
                    return true;

                // Masking removes the pointer index so that Down and Up match on multi-touch
                // events as well.
                var evt = e.Action & MotionEventActions.Mask;
                switch (evt)
                {
                    // A tap shows hidden controls and starts the auto-hide clock, or hides visible
                    // ones.
                    case MotionEventActions.Down:
                        if (App.playerVideo != null)
                            Xamarin.Forms.Device.BeginInvokeOnMainThread(delegate
                            {
                                if (mNextLayout.Visibility != ViewStates.Visible)
                                {
                                    appearTime = Tool.GetTimeNow();
                                    mNextLayout.Visibility = ViewStates.Visible;
                                    mTopLayout.Visibility = ViewStates.Visible;
                                }
                                else
                                {
                                    appearTime = -1;
                                    mNextLayout.Visibility = ViewStates.Gone;
                                    mTopLayout.Visibility = ViewStates.Gone;
                                    mVolumeBrightnessLayout.Visibility = ViewStates.Gone;
                                }
                            });
                        break;
                    case MotionEventActions.Up:
                        // Ends the current volume drag so that the next one captures a fresh
                        // starting volume.
                        mVolume = -1;
                        break;
                }
            }
			return base.OnTouchEvent(e);
		}

		#region Gesture

		class MyGestureListener : GestureDetector.SimpleOnGestureListener
        {
			public override bool OnDoubleTap(MotionEvent e)
			{
				return base.OnDoubleTap(e);
			}

			/// <summary>
			/// The drag distance from its start point is divided by the page height. For example, a
			/// start at y=600, the current point at y=400 and a height of 1000 give 0.2, which
			/// raises the volume.
			/// </summary>
			public override bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
			{
				var e1_y = e1.GetY();
				var e2_y = (int)e2.GetY();
				var pageHeight = Convert.ToInt32(App.PageHeight);
				onVolumeSlide((e1_y - e2_y) / pageHeight);
                
				return base.OnScroll(e1, e2, distanceX, distanceY);
			}
		}
		#endregion

		public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
		{
		}

		public void OnStartTrackingTouch(SeekBar seekBar)
		{
		}

		public void OnStopTrackingTouch(SeekBar seekBar)
		{
            try
            {
                // Maps progress back to time: with mDuration 120000 and progress 500, the seek
                // goes to 60000 ms, clamped below the player's duration.
                var value = mDuration * seekBar.Progress / 1000;
                if (value > mVideoView.Duration)
                    value = mVideoView.Duration - 1;
                mVideoView.SeekTo(value);
            }
            catch (Exception exc)
            {
                System.Console.WriteLine("[INFO]" + exc.Message);
                WebIO.shared.sendError("debugPoint=" + App.debugPoint + "&error=" + "OnStopTrackingTouch_" + exc.Message + "_" + playUrl);
            }
		}

	    public void OnSeekComplete(IO.Vov.Vitamio.MediaPlayer mp)
		{
		}

	    /// <summary>
	    /// Counts a finished play when App.root exists, then either moves to the next part or
	    /// closes the activity.
	    /// </summary>
	    public void OnCompletion(IO.Vov.Vitamio.MediaPlayer mp)
	    {
            try
            {
                if (App.root != null)
                    App.account.playCnt++;
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
            }

            // When the position is past the duration, a toast is shown and the activity neither
            // advances nor closes.
            if (mp.CurrentPosition > mp.Duration)
            {
                Toast.MakeText(this, "本片源不支援拖動進度", ToastLength.Short).Show();
                return;
            }

            if (!PlayNext())
            {
            	this.Finish();
            }
	    }

        public bool OnInfo(IO.Vov.Vitamio.MediaPlayer mp, int what, int extra)
		{
			switch (what)
			{
				case InfoBufferingStart:
					// Buffering pauses playback and shows the loading overlay with the current
					// rate and percent.
					if (isPlaying())
						stopPlayer();
					mLoadingView.Visibility = ViewStates.Visible;
					mLoadingText.Text = string.Format("緩存中 {0} KB/S {1} %", rate, percent);
					break;
				case InfoBufferingEnd:
                    // The end of buffering resumes playback unless a video ad is showing.
                    if (!isShowingVideoAd)
                        startPlayer();
					mLoadingView.Visibility = ViewStates.Gone;
					break;
				case InfoDownloadRateChanged:
					rate = extra;
					if (!isReported)
					{
						// The peak rate is gathered until 15 clock units after start, then
						// reported once.
						maxRate = Math.Max(rate, maxRate);

						if (Tool.GetTimeNow() - startTime >= 15)
						{
							isReported = true;
							WebIO.shared.sendError("speedtest=" + maxRate + "&playUrl=" + playUrl);
						}
					}
					if (mLoadingView.Visibility == ViewStates.Visible)
						mLoadingText.Text = string.Format("緩存中 {0} KB/S {1} %", rate, percent);
					break;
			    case InfoNotSeekable:
                    break;
			}

			// Returning true marks every info event as handled.
			return true;
		}

		public void OnPrepared(IO.Vov.Vitamio.MediaPlayer mp)
		{
            // The title shows a 1-based part count, for example "Title - 2 / 5" for part index 1
            // of 5 files.
            mTitle.Text = App.playerTitle + " - " + (App.playerPartNow + 1) + " / " + App.playerVideo.files.Count;

            if (oldPosition != 0)
            {
                mVideoView.SeekTo(oldPosition);
                Toast.MakeText(this, "回復到上一次的位置", ToastLength.Short).Show();
                oldPosition = 0;
            }

			UpdateCallBack();


            // The full-screen ad is preloaded once per activity, since OnCreate resets
            // App.isAdReady.
            if (!App.isAdReady)
                if ((App.root != null))
                {
                    App.isAdReady = true;
                    App.PreloadFullScreenAdEx(false);
                }
		}
        
		public void OnBufferingUpdate(IO.Vov.Vitamio.MediaPlayer mp, int _percent)
		{
			percent = _percent;
			// The loading text is refreshed only while the loading overlay is visible.
			if (mLoadingView.Visibility == ViewStates.Visible)
				mLoadingText.Text = string.Format("緩存中 {0} KB/S {1} %", rate, percent);
		}

		public void OnVideoSizeChanged(IO.Vov.Vitamio.MediaPlayer mp, int width, int height)
		{
		}

        public bool OnError(IO.Vov.Vitamio.MediaPlayer mp, int whatError, int extra)
        {
            // App.isLocked chooses between a reported error with source details and a plain format
            // message; either way the activity closes.
            if (!App.isLocked)
            {
                Toast.MakeText(this, $"片源無法播放({whatError})，你可嘗試選擇其他分流", ToastLength.Long).Show();
                WebIO.shared.sendError("videoerror=InvalidVideo(" + whatError + ")_" + App.playerTitle + "&sourcename=" + App.playerSource + "&speed=" + rate + "kb&url=" + playUrl);
            }
            else
                Toast.MakeText(this, "影片格式不正確", ToastLength.Long).Show();
            this.Finish();

            // Returning true marks the error as handled by this listener.
            return true;
        }
	}
}
