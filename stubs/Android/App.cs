// Stand-in for Android.App: activities and the application object with the lifecycle a phone runs.
// The device side (starting, finishing, the back key) lives in Stubs.Phone.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android
{
    /// <summary>Android's own resource ids.</summary>
    public static class Resource
    {
        public static class Id
        {
            /// <summary>The activity's content root.</summary>
            public const int Content = 0x01020002;
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute { }

    public enum Result { Canceled = 0, Ok = -1 }

    public class Application : ContextWrapper
    {
        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }

        internal readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        public Application() { }
        public Application(IntPtr handle, Runtime.JniHandleOwnership transfer) { }

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Add(callback);
        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Remove(callback);
    }

    public class Activity : ContextWrapper
    {
        internal ViewGroup content;
        internal bool resumed;

        public Intent Intent { get; internal set; }
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; internal set; }
        public string Title { get; set; }
        public int Progress { get; private set; }
        public Window Window { get; } = new Window();
        public Content.PM.ScreenOrientation RequestedOrientation { get; set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Content.PM.Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        /// <summary>
        /// OnCreate always gets null here, so saved state never comes back; Android passes the
        /// saved Bundle when it recreates an activity.
        /// </summary>
        internal void PerformCreate() { OnCreate(null); }
        internal void PerformStart() { OnStart(); }
        internal void PerformResume() { OnResume(); }
        internal void PerformPause() { OnPause(); }
        internal void PerformStop() { OnStop(); }
        internal void PerformDestroy() { OnDestroy(); }

        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Stubs.Phone.Finish(this);
        }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread) action();
            else Looper.MainLooper.Post(action);
        }

        public void SetContentView(int layoutResID)
        {
            content = new FrameLayout(this);
            content.AddView(new LayoutInflater(this).Inflate(layoutResID, null, false));
        }

        /// <summary>
        /// The layout params are ignored here, while Android applies them to the added view.
        /// </summary>
        public void AddContentView(View view, ViewGroup.LayoutParams p)
        {
            if (content == null) content = new FrameLayout(this);
            content.AddView(view);
        }

        /// <summary>
        /// If neither SetContentView nor AddContentView has run, this gives null even for the
        /// content id, where Android returns its own content frame.
        /// </summary>
        public View FindViewById(int id) => id == Android.Resource.Id.Content ? content : content?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public void SetProgress(int progress) { Progress = progress; }
    }
}
