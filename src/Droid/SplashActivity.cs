/*
 * Splash screen that opens first on launch, records screen size in density-independent units on
 * the shared App statics, then hands off to MainActivity. OnCreate starts a one-shot 500 ms timer;
 * its handler moves to the UI thread, runs one-time library setup, waits one more second and
 * starts MainActivity.
 */
using System;
using FFImageLoading.Forms.Droid;
using Plugin.Iconize;
using Plugin.Iconize.Fonts;
using Xamarin.Forms;
using Android.Content.PM;
using Android.Runtime;
using Android.Content.Res;
using Android.Content;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.Threading.Tasks;
using Android.App;

namespace CrossApp.Droid
{
    /// <summary>
    /// NoHistory keeps the splash out of the back stack, so Back from MainActivity won't return
    /// here; the listed ConfigurationChanges stop Android recreating the activity on rotation or
    /// keyboard changes.
    /// </summary>
    [Activity(Label = "愛動漫", Theme = "@android:style/Theme.Black.NoTitleBar", MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.SmallestScreenSize)]
    public class SplashActivity : Activity
    {

        /// <summary>
        /// Guards against running setup and starting MainActivity twice.
        /// </summary>
        bool isInit;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var metrics = Resources.DisplayMetrics;
            // Width and height are divided separately by density, e.g. 1080×1920 px at density 3.0
            // gives 360×640 dp.
            App.DeviceWidth = App.PageWidth = App.Width = ConvertPixelsToDp(metrics.WidthPixels);
            App.DeviceHeight = App.PageHeight = ConvertPixelsToDp(metrics.HeightPixels);

            // AutoReset false makes Elapsed fire exactly once.
            var timer = new System.Timers.Timer(500) { AutoReset = false };
            timer.Elapsed += OnSplashElapsed;
            timer.Start();
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// The cast truncates toward zero: 1081 px at density 3.0 is 360.33, stored as 360.
        /// </summary>
        int ConvertPixelsToDp(float pixelValue)
        {
            return (int)(pixelValue / Resources.DisplayMetrics.Density);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        void OnSplashElapsed(object sender, System.EventArgs args)
        {
            // Elapsed runs on a thread-pool thread, so starting activities must be marshalled to
            // the UI thread.
            RunOnUiThread(new Action(async () =>
            {
                if (!isInit)
                {
                    isInit = true;
                    Iconize.With(new FontAwesomeModule());
                    CachedImageRenderer.Init();

                    await Task.Delay(1000);

                    StartActivity(typeof(MainActivity));
                    Finish();
                }
            }));
        }
    }
}
