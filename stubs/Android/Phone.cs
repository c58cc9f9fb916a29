// Stand-in for the phone itself (Android's activity manager and the user's hands): it starts the app's
// application and launcher activity as the manifest says, runs each activity's lifecycle on the main
// thread, records intents that name no activity class and the toasts shown, and keeps the device state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace Stubs
{
    public static partial class Phone
    {
        public static Application App { get; private set; }
        /// <summary>The back stack; the last one is in front.</summary>
        public static List<Activity> Activities { get; } = new List<Activity>();
        public static Activity Top => Activities.LastOrDefault();
        /// <summary>Intents with no activity class (send, view, chooser): recorded, not opened.</summary>
        public static List<Intent> Intents { get; } = new List<Intent>();
        public static List<string> Toasts { get; } = new List<string>();
        public static string AndroidId = "5f3a9c0e12ab34cd";
        public static Android.Net.Wifi.WifiManager Wifi { get; } = new Android.Net.Wifi.WifiManager();
        public static Android.Net.ConnectivityManager Connectivity { get; } = new Android.Net.ConnectivityManager();
        public static Android.Media.AudioManager Audio { get; } = new Android.Media.AudioManager();

        /// <summary>What tapping the app's icon does: create its [Application], then start its MainLauncher activity.</summary>
        public static void Launch(Assembly app)
        {
            var appType = app.GetTypes().First(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Run(() =>
            {
                App = (Application)Activator.CreateInstance(appType, IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
                App.OnCreate();
                App.StartActivity(launcher);
            });
        }

        internal static void StartActivity(Intent intent)
        {
            if (intent.Component == null) { Intents.Add(intent); return; }
            Post(() =>
            {
                var previous = Top;
                if (previous != null && previous.resumed) Pause(previous);
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Intent = intent;
                Activities.Add(activity);
                activity.PerformCreate();
                Tell(c => c.OnActivityCreated(activity, null));
                activity.PerformStart();
                Tell(c => c.OnActivityStarted(activity));
                Resume(activity);
            });
        }

        internal static void Finish(Activity activity) => Post(() =>
        {
            if (activity.resumed) Pause(activity);
            activity.PerformStop();
            Tell(c => c.OnActivityStopped(activity));
            activity.PerformDestroy();
            activity.IsDestroyed = true;
            Tell(c => c.OnActivityDestroyed(activity));
            Activities.Remove(activity);
            if (Top != null && !Top.resumed && !Top.IsFinishing) Resume(Top);
        });

        static void Pause(Activity a) { a.resumed = false; a.PerformPause(); Tell(c => c.OnActivityPaused(a)); }
        static void Resume(Activity a) { a.resumed = true; a.PerformResume(); Tell(c => c.OnActivityResumed(a)); }
        static void Tell(Action<Application.IActivityLifecycleCallbacks> call) { if (App != null) foreach (var c in App.callbacks.ToList()) call(c); }

        /// <summary>The home key: the activity in front is paused and stopped.</summary>
        public static void Leave() => Run(() => { var a = Top; Pause(a); a.PerformStop(); Tell(c => c.OnActivityStopped(a)); });

        /// <summary>The app's icon again: the activity in front is started and resumed.</summary>
        public static void Return() => Run(() => { var a = Top; a.PerformStart(); Tell(c => c.OnActivityStarted(a)); Resume(a); });

        /// <summary>The back key, pressed on the activity in front.</summary>
        public static void PressBack() => Run(() => Top?.OnBackPressed());

        internal static void KillApp() { foreach (var a in Activities.ToList()) a.Finish(); }

        public static void Post(Action action) => new Handler(Looper.MainLooper).Post(action);

        /// <summary>Runs on the main thread and waits for it.</summary>
        public static T Run<T>(Func<T> func)
        {
            if (Looper.MainLooper.IsCurrentThread) return func();
            var done = new TaskCompletionSource<T>();
            Post(() => { try { done.SetResult(func()); } catch (Exception e) { done.SetException(e); } });
            return done.Task.GetAwaiter().GetResult();
        }

        public static void Run(Action action) => Run(() => { action(); return 0; });

        /// <summary>Waits until the condition, read on the main thread, holds; false after the timeout.</summary>
        public static bool WaitUntil(Func<bool> condition, int timeoutMs = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (DateTime.UtcNow < end)
            {
                if (Run(condition)) return true;
                Thread.Sleep(20);
            }
            return false;
        }
    }
}
