/*
 * Starts the app and keeps its shared state in statics. The saved account is read before the root
 * page is built. The server config is then fetched without blocking the constructor, and the
 * catalogue is shown once it arrives. The player fields are filled by the album view just before
 * the platform player starts. SaveAccount writes the account back and can rebuild the menu.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace CrossApp
{
    public class App : Application
    {
        public static Config config;
        public static Account account;
        public static RootPage root;
        public static List<Drama> albums;
        public static List<Drama> albumsName;
        public static double PageWidth;
        public static double PageHeight;
        public static double Width;
        public static double DeviceWidth;
        public static double DeviceHeight;
        public static bool isPlaying;
        public static bool isAdReady;
        public static bool isLocked;
        public static string debugPoint = "";
        public static int adSeed;
        public static string DetailCodeNow;
        public static Video playerVideo;
        public static string playerTitle;
        public static string playerSource;
        public static int playerSourceCnt;
        public static int playerEP;
        public static int playerPartNow;

        public App()
        {
            // The account is loaded before RootPage is built because the menu page reads
            // App.account in its constructor to show the sign-in state.
            account = LoadAccount();
            root = new RootPage();
            MainPage = root;
            Load();
        }

        private static Account LoadAccount()
        {
            try
            {
                var io = DependencyService.Get<LocalIO>();
                if (io != null)
                {
                    var path = io.GetDir(0, "account.json");
                    if (io.FileExist(path))
                    {
                        var loaded = JsonConvert.DeserializeObject<Account>(io.FileLoad(path));
                        if (loaded != null)
                        {
                            // A file holding "playRecords": null would leave the dictionary null,
                            // so it is replaced and callers can index it without checks.
                            if (loaded.playRecords == null)
                                loaded.playRecords = new Dictionary<string, string>();
                            return loaded;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR]LoadAccount " + ex.Message);
            }
            // This is reached when the IO service is missing, the file is absent, reading or
            // parsing throws, or the JSON is the literal null.
            return new Account();
        }

        private async void Load()
        {
            try
            {
                config = await WebIO.shared.getConfig();
                // The catalogue is shown only after the config fetch succeeds. A failure is only
                // logged, and NavTo("list") is skipped.
                root.NavTo("list");
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR]App Load " + ex.Message);
            }
        }

        public static void SaveAccount(bool isSaveFile, bool isUpdateMenu)
        {
            try
            {
                // isSaveFile writes the whole account as JSON, and isUpdateMenu rebuilds the
                // flyout menu. Any exception, including one from a missing IO service, is only
                // logged.
                if (isSaveFile)
                {
                    var io = DependencyService.Get<LocalIO>();
                    io.FileSave(io.GetDir(0, "account.json"), JsonConvert.SerializeObject(account));
                }
                if (isUpdateMenu && root != null)
                    root.menuPage.Update();
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR]SaveAccount " + ex.Message);
            }
        }

        public static void PreloadFullScreenAdEx(bool isShowNow)
        {
            // This does nothing until the server config has loaded.
            if (config != null)
                DependencyService.Get<LocalIO>().PreloadFullScreenAd(isShowNow);
        }
    }
}
