// Stand-in for Plugin.Permissions and Plugin.CurrentActivity: the activity result hook (no permission
// request is ever pending here) and the current activity, kept as plain state.
namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        /// <summary>Answers a pending permission request; none are made here, so nothing waits for it.</summary>
        public void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults) { }
    }
}

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity
    {
        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();
        public global::Android.App.Activity Activity { get; set; }
    }
}
