using System;
using System.Collections.Generic;

namespace CrossApp
{
    /// <summary>
    /// Layout constants and the server address (statics), and the ad configuration the server
    /// sends (instance fields, read from JSON).
    /// </summary>
    public class Config
    {
        public static int Colums = 3;
        public static double TopNavHeight = 50;
        public static double TopNavPadding = 0;
        public static string ColorSub4 = "#3b5998";
        // Where the catalogue server is; points at this machine unless CROSSAPP_SERVER says otherwise.
        public static string ServerUrl = Environment.GetEnvironmentVariable("CROSSAPP_SERVER") ?? "http://127.0.0.1:5080/";

        public List<AdBannerConfig> adBannerGroup;
        public List<AdInterstitialConfig> adInitInterstitialGroup;
    }
}
