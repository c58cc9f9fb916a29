// Stand-in for Forms9Patch's Android start-up (Forms9Patch package): it keeps the licence key it is
// given; no key is made or checked.
namespace Forms9Patch.Droid
{
    public static class Settings
    {
        internal static string LicenseKey { get; private set; }
        public static void Initialize(global::Android.App.Activity activity, string licenseKey) { LicenseKey = licenseKey; }
    }
}
