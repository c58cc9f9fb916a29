// Stand-in for Android.OS and Android.Runtime: the main thread (a looper running posted work in order),
// the process, the build and storage facts of a plain phone.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }

    /// <summary>The app's main (UI) thread: posted actions run one at a time, in order.</summary>
    public sealed class Looper
    {
        static readonly Lazy<Looper> main = new Lazy<Looper>(() => new Looper());
        public static Looper MainLooper => main.Value;
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;

        Looper()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrentThread => Thread.CurrentThread == thread;

        internal void Post(Action action) => queue.Add(action);

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperContext(this));
            foreach (var action in queue.GetConsumingEnumerable())
            {
                // An exception here is printed and the loop goes on to the next action, while on
                // Android an uncaught exception on the main thread ends the app.
                try { action(); }
                catch (Exception e) { Console.WriteLine("[MAIN THREAD] " + e); }
            }
        }

        class LooperContext : SynchronizationContext
        {
            readonly Looper looper;
            public LooperContext(Looper l) { looper = l; }
            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (looper.IsCurrentThread) d(state);
                else { using var done = new ManualResetEventSlim(); looper.Post(() => { try { d(state); } finally { done.Set(); } }); done.Wait(); }
            }
            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;
        public Handler(Looper l) { looper = l; }
        public bool Post(Action action) { looper.Post(action); return true; }
    }

    public static class Process
    {
        public static int MyPid() => System.Environment.ProcessId;
        /// <summary>
        /// The pid is ignored and the process keeps running; each open activity is finished through
        /// Stubs.Phone instead.
        /// </summary>
        public static void KillProcess(int pid) => Stubs.Phone.KillApp();
    }

    public static class Build
    {
        public static string Manufacturer = "Generic";
        public static string Device = "phone";
    }

    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory =>
            new Java.IO.File(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "crossapp-sdcard"));
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer, TransferLocalRef, TransferGlobalRef }

    [AttributeUsage(AttributeTargets.All)]
    public class GeneratedEnumAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class PreserveAttribute : Attribute { public bool AllMembers; }
}
