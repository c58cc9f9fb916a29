// Stand-in for what the three ad networks (AdMob, Facebook Audience Network, Vpon) share here: a load
// is answered on the main thread, a success when the unit/placement id is not empty and a failure
// otherwise; no ad service is asked. Interstitials shown are recorded in Ads.Shown.
using System;
using System.Collections.Generic;

namespace Stubs
{
    public static class Ads
    {
        /// <summary>Each interstitial shown, as "network:id" (admob, facebook, vpon).</summary>
        public static List<string> Shown { get; } = new List<string>();

        internal static void RecordShown(string network, string id)
        {
            lock (Shown) Shown.Add(network + ":" + id);
            Console.WriteLine("[AD] interstitial shown " + network + ":" + id);
        }
    }

    /// <summary>The loads of one ad: each answer is posted to the main thread and dropped if the ad
    /// was stopped or destroyed in between.</summary>
    internal sealed class AdLoads
    {
        int generation;
        public bool Destroyed { get; private set; }

        public void Load(string id, Action loaded, Action failed)
        {
            if (Destroyed) return;
            var g = generation;
            var ok = !string.IsNullOrEmpty(id);
            new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() =>
            {
                if (Destroyed || g != generation) return;
                if (ok) loaded(); else failed();
            });
        }

        public void Stop() => generation++;
        public void Destroy() { Destroyed = true; generation++; }
    }
}
