/*
 * Android implementation of the shared LocalIO service, registered with the Xamarin.Forms
 * dependency service by the assembly attribute below. It launches system intents for email,
 * sharing, browsing and other activities through the static MainActivity.MainContext. It keeps
 * string cache entries in a Realm database, keyed by the MD5 hex of the caller's key and carrying
 * an optional expiry time, and it reads and writes files and reports device details.
 * InterstitialView steps through the configured interstitial list, loading the entry at adIndex
 * and moving on after a failure; App.adSeed ties each load to the request that started it.
 * MainActivity sets MainContext in OnCreate before LoadApplication, so every intent-based method
 * needs that activity to exist first.
 */
using System;
using System.IO;
using Xamarin.Forms;
using CrossApp.Droid;
using Android.Content;
using System.Collections.Generic;
using Android.Gms.Ads;
using Android.Net.Wifi;
using Java.Util;
using Android.Net;

[assembly: Xamarin.Forms.Dependency(typeof(CrossApp.Droid.LocalIO_ANDROID))]
namespace CrossApp.Droid
{
    public class LocalIO_ANDROID : LocalIO
    {
        /// <summary>
        /// Created lazily by PreloadFullScreenAd; FullScreenAdRelease and OpenFullScreenAd use it
        /// without a null check, so a preload has to run before either of them.
        /// </summary>
        InterstitialView interstitialView;

        #region 同iOS  
        public LocalIO_ANDROID()
            : base()
        {
        }


        /// <summary>
        /// Sends an ACTION_SEND intent wrapped in a chooser, so the user picks the mail app;
        /// nothing is sent until the user confirms in that app.
        /// </summary>
        public void SendEmail(string title, string message, string receiver)
        {
            Intent intent = new Intent(Intent.ActionSend);
            // set the type to 'email'
            intent.SetType("message/rfc822");
            // The email extra expects an array of addresses, so the single receiver is wrapped in
            // a one-element array.
            intent.PutExtra(Intent.ExtraEmail, new String[] { receiver });
            intent.PutExtra(Intent.ExtraSubject, title);
            intent.PutExtra(Intent.ExtraText, message);
            // Starts the chooser from the main activity, which is the only context this class
            // keeps.
            MainActivity.MainContext.StartActivity(Intent.CreateChooser(intent, "Send Email"));
        }

        public void SendWhatsapp(string message)
        {
        }
        public void SendLine(string message)
        {

        }
        /// <summary>
        /// Returns the lowercase hex form of the MD5 digest of the UTF-8 bytes of input; the
        /// 16-byte digest always gives a 32-character string, which serves as the cache primary
        /// key.
        /// </summary>
        string GetMd5Hash(System.Security.Cryptography.MD5 md5Hash, string input)
        {
            // Convert the input string to a byte array and compute the hash. 
            byte[] data = md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes 
            // and create a string.
            System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();

            // Loop through each byte of the hashed data  
            // and format each one as a hexadecimal string. 
            for (int i = 0; i < data.Length; i++)
            {
                // The "x2" format pads each byte to two lowercase digits, so byte 10 becomes "0a"
                // and the output length stays fixed.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string. 
            return sBuilder.ToString();
        }
        /// <summary>
        /// Looks up the entry for sign by its hashed key and returns its content only if the entry
        /// is unexpired and the content is non-empty. In every other case it returns null: no
        /// entry, an expired entry (which is also deleted), empty content, or any exception.
        /// </summary>
        public string GetCache(string sign)
        {
            string result = null;
            try
            {
                System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                string _hash = GetMd5Hash(md5, sign);
                // The using declaration disposes the Realm instance when the method returns,
                // including the early return inside the checks.
                using var realm = Realms.Realm.GetInstance();
                if (realm != null)
                {
                    // Find looks the entry up by primary key, which is the hash that SetCache
                    // stores.
                    var obj = realm.Find<FileCache>(_hash);
                    if (obj != null)
                    {
                        //check cache time
                        if ((obj.expireTime == -1) || (obj.expireTime > Tool.GetTimeNow()))
                        {
                            //check cache content
                            if (Tool.isNull(obj.content))
                                return result;
                            else
                                result = obj.content;
                        }
                        else
                        {
                            // Realm only allows removal inside a write transaction, so an expired
                            // entry is deleted inside one and committed at once; the next read
                            // then finds nothing.
                            using (var trans = realm.BeginWrite())
                            {
                                realm.Remove(obj);
                                trans.Commit();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // The swallowed exception above leaves result as null, so callers see a failure the
            // same way as a cache miss.
            return result;
        }
        /// <summary>
        /// Stores or overwrites the entry for sign. An expireSec of -1, the default, means the
        /// entry never expires; any other value is a lifetime added to Tool.GetTimeNow. For
        /// example, a current time of 1000 and expireSec 60 store 1060, and GetCache returns the
        /// content while the time stays below 1060. Exceptions are swallowed.
        /// </summary>
        public void SetCache(string sign, string _content, double expireSec = -1)
        {
            try
            {
                // Empty content is never stored, so calling with it leaves an existing entry
                // unchanged.
                if (Tool.isNull(_content))
                    return;

                System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                string _hash = GetMd5Hash(md5, sign);
                // The -1 sentinel is kept as it is so GetCache treats the entry as permanent;
                // every other value becomes an absolute time.
                if (expireSec != -1)
                {
                    expireSec = Tool.GetTimeNow() + expireSec;
                }

                using var realm = Realms.Realm.GetInstance();
                if (realm != null)
                {
                    var obj = realm.Find<FileCache>(_hash);
                    if (obj == null)
                    {
                        // The entry is known to be new here, so it is added with update set to
                        // false.
                        realm.Write(() =>
                        {
                            realm.Add(new FileCache
                            {
                                hash = _hash,
                                content = _content,
                                expireTime = expireSec
                            }, false);

                        });
                    }
                    else
                    {
                        // Properties of a managed Realm object can only be changed inside a write
                        // transaction, so the existing entry is updated in place and committed.
                        using (var trans = realm.BeginWrite())
                        {
                            obj.content = _content;
                            obj.expireTime = expireSec;
                            trans.Commit();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Kills the app's own process at once, so no further code in this process runs after this
        /// call.
        /// </summary>
        public void CloseApp()
        {
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }

        /// <summary>
        /// Shares plain text through a chooser, using a fixed subject and the message as the body.
        /// </summary>
        public void ShareLink(string message)
        {
            Intent intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraSubject, "Share");
            intent.PutExtra(Intent.ExtraText, message);
            MainActivity.MainContext.StartActivity(Intent.CreateChooser(intent, "Share With"));
        }

        /// <summary>
        /// Returns the language code of the device's default locale, such as "en"; if reading it
        /// throws, the fallback is "zh".
        /// </summary>
        public string GetLanguage()
        {

            try
            {
                return Locale.Default.Language;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return "zh";
            }
        }

        /// <summary>
        /// Builds a path for filename. An id of 0 uses the app's ApplicationData folder; any other
        /// id uses a folder under the external storage root, created first if it is missing.
        /// Returns "" if anything throws, for example when the directory cannot be created.
        /// </summary>
        public string GetDir(int id, string filename)
        {
            try
            {
                if (id == 0)
                {
                    return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), filename);
                }
                else
                {
                    var path = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath
                    + "/iComic/";
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);

                    return System.IO.Path.Combine(path, filename);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("[ERROR]" + e.Message);
            }
            return "";
        }

        /// <summary>
        /// Creates the file or truncates an existing one, then writes text. The filename is used as
        /// given and is not combined with the app folder, so callers pass a full path, for example
        /// from GetDir. Exceptions reach the caller.
        /// </summary>
        public void FileSave(string filename, string text)
        {
            // Write the contents of the variable 'text' to a file.
            using (StreamWriter outputFile = File.CreateText(filename))
            {
                outputFile.Write(text);
                outputFile.Close();
            }
        }

        /// <summary>
        /// Returns the whole file content; on any failure, including a missing file, it returns the
        /// string "NA" instead of throwing.
        /// </summary>
        public string FileLoad(string filename)
        {
            string text = "";
            try
            {
                using (StreamReader inputFile = File.OpenText(filename))
                {
                    text = inputFile.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                text = "NA";
                Console.WriteLine("[ERROR]" + ex.Message);
            }
            return text;
        }



        /// <summary>
        /// Opens the login web view activity from the main activity; this call does not return any
        /// result.
        /// </summary>
        public void FacebookLogin()
        {

            Intent intent = new Intent(MainActivity.MainContext, typeof(FBWebViewAuthActivity));
            MainActivity.MainContext.StartActivity(intent);
        }

        /// <summary>
        /// Opens the logout web view activity in the same way as FacebookLogin.
        /// </summary>
        public void FacebookLogout()
        {

            Intent intent = new Intent(MainActivity.MainContext, typeof(FBWebLogoutViewAuthActivity));
            MainActivity.MainContext.StartActivity(intent);
        }

        /// <summary>
        /// Unlike FileSave and FileLoad, path here is relative to the ApplicationData folder, the
        /// same folder GetDir(0, ...) uses.
        /// </summary>
        public bool FileExist(string path)
        {
            return System.IO.File.Exists(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), path));
        }

        /// <summary>
        /// Deletes relative to ApplicationData as well; File.Delete raises no error when the file
        /// is already absent.
        /// </summary>
        public void FileDelete(string path)
        {
            System.IO.File.Delete(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), path));
        }

        /// <summary>
        /// Starts the player activity from the main activity.
        /// </summary>
        public void StartPlayer()
        {
            Intent intent = new Intent(MainActivity.MainContext, typeof(PlayerActivity));
            MainActivity.MainContext.StartActivity(intent);
        }

        #endregion

        #region 獨享   

        /// <summary>
        /// Reads the secure Android ID for this device and app; the value is empty if the lookup
        /// throws.
        /// </summary>
        public string PhoneId
        {
            get
            {
                string _pid = "";
                try
                {
                    _pid = Android.Provider.Settings.Secure.GetString(MainActivity.MainContext.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                }
                catch (Exception)
                {
                }
                return _pid;
            }
        }

        /// <summary>
        /// Builds a device identifier from PhoneId, an underscore, the Wi-Fi MAC address, and the
        /// screen width and height joined with no separator. If reading the MAC fails, it is left
        /// empty and the rest is still built.
        /// </summary>
        public string GetUniCode()
        {
            string mac = "";
            try
            {
                WifiManager wifiManager = (WifiManager)MainActivity.MainContext.GetSystemService(Context.WifiService);
                if (wifiManager != null)
                {
                    mac = wifiManager.ConnectionInfo.MacAddress;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[GetUniCode]" + ex.Message);
            }
            try
            {
                // After joining, hyphens become colons and spaces become underscores; for example,
                // PhoneId "a-b", MAC "m", width 720 and height 1280 give "a:b_m7201280".
                return (PhoneId + "_" + mac + App.DeviceWidth.ToString() + App.DeviceHeight.ToString()).Replace("-", ":").Replace(" ", "_");
            }
            catch (Exception ex)
            {
                Console.WriteLine("[GetUniCode2]" + ex.Message );
            }
            return "";
        }

        /// <summary>
        /// Hands the URL to the system as an ACTION_VIEW intent, so whichever app handles that URI
        /// opens it.
        /// </summary>
        public void OpenWebBrowser(string url)
        {
            var uri = Android.Net.Uri.Parse(url);
            Intent intent = new Intent(Intent.ActionView);
            intent.SetData(uri);
            MainActivity.MainContext.StartActivity(intent);
        }

        /// <summary>
        /// Returns -1 when neither network type is connected, 1 when mobile data is connected (even
        /// if Wi-Fi is too), and 2 for Wi-Fi only. Any exception also returns 2.
        /// </summary>
        public int GetConnectionType()
        {
            try
            {
                ConnectivityManager connMgr = (ConnectivityManager)MainActivity.MainContext.GetSystemService(Context.ConnectivityService);
                // A missing NetworkInfo yields null, and comparing with true turns that into
                // false, so an absent network counts as not connected.
                bool isMobile = connMgr.GetNetworkInfo(ConnectivityType.Mobile)?.IsConnected == true;
                bool isWiFi = connMgr.GetNetworkInfo(ConnectivityType.Wifi)?.IsConnected == true;

                if (!isMobile && !isWiFi)
                {
                    return -1;
                }
                if (isMobile)
                    return 1;
                else
                    return 2;
            }
            catch (Exception e)
            { Console.WriteLine("[IOERROR]" + e.Message); return 2; }
        }

        /// <summary>
        /// Returns the manufacturer and the device code name joined by an underscore, for example
        /// "X_y". If reading the manufacturer throws, the result starts with "_".
        /// </summary>
        public string getDeviceName()
        {
            string name = "";
            try
            {
                name = Android.OS.Build.Manufacturer;
            }
            catch (Exception e)
            {
                Console.WriteLine("[ERROR]" + e.Message);
            }
            try
            {
                string model = Android.OS.Build.Device;
                name = name + "_" + model;
            }
            catch (Exception e)
            {
                Console.WriteLine("[ERROR]" + e.Message);
            }
            return name;
        }

        /// <summary>
        /// Starts a new ad request. It creates or clears the loader, resets the failure count and
        /// list position, draws a fresh App.adSeed for this request, and begins loading. When
        /// isShowNow is true, the ad is shown as soon as it loads.
        /// </summary>
        public void PreloadFullScreenAd(bool isShowNow)
        {
            if (interstitialView == null)
            {
                interstitialView = new InterstitialView();
            }
            else
            {
                interstitialView.Reset();
            }
            interstitialView.errorCnt = 0;
            Console.WriteLine("[INFO]InterstitialAd Preload True:" + isShowNow);
            // Next(1, 999) returns 1 to 998, so a fresh seed is never -1, the value Show stores
            // after it displays an ad. Load callbacks from earlier requests still hold an older
            // seed and will no longer show.
            App.adSeed = new System.Random(System.Guid.NewGuid().GetHashCode()).Next(1, 999);
            interstitialView.ResetIndex();
            // The seed is passed in so the load callbacks can later check that this request is
            // still the current one.
            interstitialView.Preload(isShowNow, App.adSeed);
        }

        public void FullScreenAdRelease()
        {
            // Disposes every loaded ad and zeroes the failure count.
            interstitialView.Reset();
        }

        public void OpenFullScreenAd()
        {
            Console.WriteLine("[INFO]InterstitialAd OpenFullScreenAd");
            // Passing -1 makes Show use the current App.adSeed, so the check inside Show passes
            // for the latest preload.
            interstitialView.Show(-1);
        }

        #endregion

    }

    /// <summary>
    /// Loads and shows interstitial ads from the networks listed in
    /// App.config.adInitInterstitialGroup. adIndex selects the list entry to load, and errorCnt
    /// limits how many load failures in a row it will step through. It holds at most one ad object
    /// per network.
    /// </summary>
    public class InterstitialView
    {
        public int adIndex = 0;
        public int errorCnt = 0;
        Com.Vpadn.Ads.VpadnInterstitialAd vponInterstitialAd;
        InterstitialAd admobInterstitialAd;
        Xamarin.Facebook.Ads.InterstitialAd facebookInterstitialAd;
        /// <summary>
        /// The constructor makes sure the configured list exists, so the Count checks in Show and
        /// Preload do not throw on null.
        /// </summary>
        public InterstitialView()
        {
            if (App.config.adInitInterstitialGroup == null)
                App.config.adInitInterstitialGroup = new List<AdInterstitialConfig>();
            ResetIndex();
        }
        public void ResetIndex()
        {
            adIndex = 0;
        }
        /// <summary>
        /// Shows the ad for the entry at adIndex if that network has one ready, the root page is
        /// visible, and rand matches App.adSeed; -1 stands for the current seed. If no ad is ready,
        /// it retries every 2 seconds, stops if App.isPlaying becomes true, and after 20 retries
        /// moves to the next entry and preloads it with show-now set.
        /// </summary>
        public async void Show(int rand, int retry = 0)
        {
            if (App.config.adInitInterstitialGroup.Count == 0)
                return;
            bool isAdOpen = false;
            if (rand == -1)
                rand = App.adSeed;
            // Reports the show attempt with the network name of the current entry.
            WebIO.shared.sendError("AdInterstrialShow_1_" + App.config.adInitInterstitialGroup[adIndex].sdk);
            if (adIndex < App.config.adInitInterstitialGroup.Count && App.root.IsVisible && rand == App.adSeed)
            {
                // The seed is cleared before showing, so another load callback still holding the
                // old seed cannot show a second ad. Retries call Show(-1), and -1 is then replaced
                // by App.adSeed, which is itself -1, so they still pass the check.
                App.adSeed = -1;
                if (App.config.adInitInterstitialGroup[adIndex].sdk == "admob")
                {
                    if (admobInterstitialAd != null && admobInterstitialAd.IsLoaded)
                    {
                        isAdOpen = true;
                        WebIO.shared.sendError("AdInterstrialShow_2_" + App.config.adInitInterstitialGroup[adIndex].sdk);
                        admobInterstitialAd.Show();
                    }
                }
                else if (App.config.adInitInterstitialGroup[adIndex].sdk == "vpon")
                {
                    if (vponInterstitialAd != null && vponInterstitialAd.IsReady)
                    {
                        isAdOpen = true;
                        WebIO.shared.sendError("AdInterstrialShow_2_" + App.config.adInitInterstitialGroup[adIndex].sdk);
                        vponInterstitialAd.Show();
                    }
                }
                else if (App.config.adInitInterstitialGroup[adIndex].sdk == "facebook")
                {
                    if (facebookInterstitialAd != null && facebookInterstitialAd.IsAdLoaded)
                    {
                        isAdOpen = true;
                        WebIO.shared.sendError("AdInterstrialShow_2_" + App.config.adInitInterstitialGroup[adIndex].sdk);
                        facebookInterstitialAd.Show();
                    }
                }

                if (isAdOpen)
                {
                    // After a successful show, the next preload starts again at the first entry.
                    ResetIndex();
                }
                else
                {
                    // Because the method is async void, callers continue at once; the retry loop
                    // runs in the background.
                    await System.Threading.Tasks.Task.Delay(2000);
                    if (App.isPlaying)
                        return;
                    else
                    {
                        // Retries run from 1 to 20, about 40 seconds in all; on the call with
                        // retry 20, 21 exceeds the limit and the code moves on to the next
                        // network.
                        if (retry + 1 <= 20)
                        {
                            Show(-1, retry + 1);
                        }
                        else
                        {
                            WebIO.shared.sendError("AdInterstrialShow_2_TooLongToGetAd");
                            // Moves to the next entry, wrapping past the end; for example, with 3
                            // entries, index 2 goes back to 0.
                            adIndex++;
                            if (adIndex >= App.config.adInitInterstitialGroup.Count)
                                adIndex = 0;
                            // App.adSeed is -1 at this point, and the load callbacks treat -1 as
                            // matching, so the new ad is shown once it loads.
                            Preload(true, App.adSeed);
                         }
                    }
                }
            }
        }
        public void Reset()
        {
            errorCnt = 0;
            ReleaseAll();
        }

        /// <summary>
        /// Stops and disposes each ad object and sets it to null, so the next Preload builds new
        /// objects with new listeners. Any exception is only logged.
        /// </summary>
        public void ReleaseAll()
        {
            try
            {
                if (vponInterstitialAd != null)
                {
                    vponInterstitialAd.StopLoading();
                    vponInterstitialAd.RemoveAllViews();
                    vponInterstitialAd.Destroy();
                    vponInterstitialAd = null;
                }
                if (admobInterstitialAd != null)
                {
                    admobInterstitialAd.Dispose();
                    admobInterstitialAd = null;
                }
                if (facebookInterstitialAd != null)
                {
                    facebookInterstitialAd.Dispose();
                    facebookInterstitialAd = null;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Loads the ad for the entry at adIndex. It first calls ReleaseAll, so the null checks
        /// below always create a new object and listener. Loading runs only while errorCnt is at
        /// most Count: with 3 entries, after failures on A, B, C and A again, errorCnt reaches 4
        /// and the chain stops after 4 attempts.
        /// </summary>
        public void Preload(bool isShownow, int rand)
        {
            ReleaseAll();
            if (App.config.adInitInterstitialGroup.Count > 0 && adIndex < App.config.adInitInterstitialGroup.Count && errorCnt <= App.config.adInitInterstitialGroup.Count)
            {
                if (App.config.adInitInterstitialGroup[adIndex].sdk == "vpon")
                {
                    if (vponInterstitialAd == null)
                    {
                        vponInterstitialAd = new Com.Vpadn.Ads.VpadnInterstitialAd(MainActivity.MainContext, App.config.adInitInterstitialGroup[adIndex].id, "TW");
                        var listener = new vponListener();
                        // The handlers capture rand and isShownow, but they read adIndex when they
                        // run, after any changes to it.
                        listener.AdLoaded += () =>
                        {
                            WebIO.shared.sendError("AdInterstrialLoadOK_" + App.config.adInitInterstitialGroup[adIndex].sdk);
                            // Shows only if this load still belongs to the current request and the
                            // caller asked for an immediate show.
                            if ((rand == App.adSeed) && isShownow)
                            {
                                Show(rand);
                            }
                        };
                        listener.AdLoadFailed += () =>
                        {
                            WebIO.shared.sendError("AdInterstrialLoadFail_" + App.config.adInitInterstitialGroup[adIndex].sdk);
                            // On failure, moves to the next entry with wraparound and counts the
                            // failure; the errorCnt check in Preload ends the chain.
                            adIndex++;
                            errorCnt++;
                            if (adIndex >= App.config.adInitInterstitialGroup.Count)
                                adIndex = 0;
                            // Tries the next entry if this request is still current, or if the
                            // seed was cleared to -1 by a show or by the retry path in Show.
                            if (rand == App.adSeed || App.adSeed == -1)
                            {
                                Preload(isShownow, rand);
                            }
                        };
                        vponInterstitialAd.SetAdListener(listener);

                    }
                    Com.Vpadn.Ads.VpadnAdRequest adRequest = new Com.Vpadn.Ads.VpadnAdRequest();
                    // Loading is asynchronous; the listener reports the outcome later.
                    vponInterstitialAd.LoadAd(adRequest);
                    WebIO.shared.sendError("AdInterstrialLoadReq_" + App.config.adInitInterstitialGroup[adIndex].sdk);
                }
                else if (App.config.adInitInterstitialGroup[adIndex].sdk == "admob")
                {
                    if (admobInterstitialAd == null)
                    {
                        admobInterstitialAd = new InterstitialAd(MainActivity.MainContext);
                        admobInterstitialAd.AdUnitId = App.config.adInitInterstitialGroup[adIndex].id;
                        var listener = new admobListener();
                        // Has the same show-on-load rule as the vpon branch above.
                        listener.AdLoaded = () =>
                        {
                            WebIO.shared.sendError("AdInterstrialLoadOK_" + App.config.adInitInterstitialGroup[adIndex].sdk);
                            if ((rand == App.adSeed) && isShownow)
                            {
                                Show(rand);
                            }
                        };
                        // Has the same failover rule as the vpon branch: next entry, count the
                        // failure, and retry only while the seed matches or is -1.
                        listener.AdLoadFailed = () =>
                        {
                            WebIO.shared.sendError("AdInterstrialLoadFail_" + App.config.adInitInterstitialGroup[adIndex].sdk);
                            adIndex++;
                            errorCnt++;
                            if (adIndex >= App.config.adInitInterstitialGroup.Count)
                                adIndex = 0;
                            if (rand == App.adSeed || App.adSeed == -1)
                            {
                                Preload(isShownow, rand);
                            }
                        };

                        admobInterstitialAd.AdListener = listener;
                    }
                    AdRequest.Builder adRequest = new AdRequest.Builder();
                    // The request is built with default settings, and the result arrives through
                    // the listener.
                    admobInterstitialAd.LoadAd(adRequest.Build());
                    WebIO.shared.sendError("AdInterstrialLoadReq_" + App.config.adInitInterstitialGroup[adIndex].sdk);
                }
                else if (App.config.adInitInterstitialGroup[adIndex].sdk == "facebook")
                {
                    if (facebookInterstitialAd == null)
                    {
                        facebookInterstitialAd = new Xamarin.Facebook.Ads.InterstitialAd(MainActivity.MainContext, App.config.adInitInterstitialGroup[adIndex].id);
                        var listener = new facebookListener();
                        listener.AdLoaded = () =>
                        {
                            WebIO.shared.sendError("AdInterstrialLoadOK_" + App.config.adInitInterstitialGroup[adIndex].sdk);
                            if ((rand == App.adSeed) && isShownow)
                            {
                                Show(rand);
                            }
                        };
                        // Has the same failover rule as the other two networks.
                        listener.AdLoadFailed = () =>
                        {
                            WebIO.shared.sendError("AdInterstrialLoadFail_" + App.config.adInitInterstitialGroup[adIndex].sdk);
                            adIndex++;
                            errorCnt++;
                            if (adIndex >= App.config.adInitInterstitialGroup.Count)
                                adIndex = 0;
                            if (rand == App.adSeed || App.adSeed == -1)
                            {
                                Preload(isShownow, rand);
                            }
                        };

                        facebookInterstitialAd.SetAdListener(listener);
                    }
                    // Loading is asynchronous, and the result arrives through the listener set
                    // above.
                    facebookInterstitialAd.LoadAd();
                    WebIO.shared.sendError("AdInterstrialLoadReq_" + App.config.adInitInterstitialGroup[adIndex].sdk);
                }
            }
        }

        /// <summary>
        /// Forwards the SDK's load callbacks to the AdLoaded and AdLoadFailed delegates, calling
        /// the base method first; either delegate may be unset.
        /// </summary>
        class admobListener : AdListener
        {
            public delegate void AdLoadedEvent();
            public AdLoadedEvent AdLoaded { get; set; }
            public delegate void AdLoadFailedEvent();
            public AdLoadFailedEvent AdLoadFailed { get; set; }
            public override void OnAdFailedToLoad(int errorCode)
            {
                base.OnAdFailedToLoad(errorCode);
                if (AdLoadFailed != null)
                    AdLoadFailed();
            }

            public override void OnAdLoaded()
            {
                base.OnAdLoaded();
                if (AdLoaded != null)
                    AdLoaded();
            }
        }

        /// <summary>
        /// Forwards only the received and failed-to-receive callbacks; the other callbacks do
        /// nothing.
        /// </summary>
        class vponListener : Java.Lang.Object, Com.Vpadn.Ads.IVpadnAdListener
        {
            public delegate void AdLoadedEvent();
            public AdLoadedEvent AdLoaded { get; set; }
            public delegate void AdLoadFailedEvent();
            public AdLoadFailedEvent AdLoadFailed { get; set; }
            public void OnVpadnDismissScreen(Com.Vpadn.Ads.IVpadnAd p0)
            {
            }

            public void OnVpadnFailedToReceiveAd(Com.Vpadn.Ads.IVpadnAd p0, Com.Vpadn.Ads.VpadnAdRequest.VpadnErrorCode p1)
            {
                if (AdLoadFailed != null)
                    AdLoadFailed();
            }

            public void OnVpadnLeaveApplication(Com.Vpadn.Ads.IVpadnAd p0)
            {
            }

            public void OnVpadnPresentScreen(Com.Vpadn.Ads.IVpadnAd p0)
            {
            }

            public void OnVpadnReceiveAd(Com.Vpadn.Ads.IVpadnAd p0)
            {
                if (AdLoaded != null)
                    AdLoaded();
            }
        }

        /// <summary>
        /// Forwards OnAdLoaded as a load success and OnError as a load failure; display, dismiss,
        /// click and impression events are ignored.
        /// </summary>
        class facebookListener : Java.Lang.Object, Xamarin.Facebook.Ads.IInterstitialAdListener
        {
            public delegate void AdLoadedEvent();
            public AdLoadedEvent AdLoaded { get; set; }
            public delegate void AdLoadFailedEvent();
            public AdLoadFailedEvent AdLoadFailed { get; set; }
            public void OnInterstitialDismissed(Xamarin.Facebook.Ads.IAd p0)
            {
            }

            public void OnInterstitialDisplayed(Xamarin.Facebook.Ads.IAd p0)
            {
            }

            public void OnAdClicked(Xamarin.Facebook.Ads.IAd p0)
            {
            }

            public void OnAdLoaded(Xamarin.Facebook.Ads.IAd p0)
            {
                if (AdLoaded != null)
                    AdLoaded();
            }

            public void OnError(Xamarin.Facebook.Ads.IAd p0, Xamarin.Facebook.Ads.AdError p1)
            {
                if (AdLoadFailed != null)
                    AdLoadFailed();
            }

            public void OnLoggingImpression(Xamarin.Facebook.Ads.IAd p0)
            {
            }
        }
    }


    /// <summary>
    /// The activity handles the listed configuration changes itself, so rotation or keyboard
    /// changes do not recreate it. It is fixed to portrait and is not the launcher entry.
    /// </summary>
    [Android.App.Activity(Label = "愛動漫", ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.SmallestScreenSize
        , MainLauncher = false,ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait )]

    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsApplicationActivity
    {
        /// <summary>
        /// Set in OnCreate and used as the context for every intent, system service and ad object
        /// in this file; it stays null until the activity is created.
        /// </summary>
        public static MainActivity MainContext;
        static MainActivity()
        {

        }
        /// <summary>
        /// The order matters. MainContext is set right after base.OnCreate, Forms and the plugins
        /// are initialized next, and LoadApplication runs last, so the shared App starts with
        /// everything ready.
        /// </summary>
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            // 關閉手機休眠
            Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);

            base.OnCreate(bundle);
            MainContext = this;

            Acr.UserDialogs.UserDialogs.Init(this);

            Xamarin.Forms.Forms.Init(this, bundle);



            // Sets up the payment SDK in production mode, with this activity as the context it
            // uses to launch its screens; its results come back through OnActivityResult below.
            PayPal.Forms.CrossPayPalManager.Init(new PayPal.Forms.Abstractions.PayPalConfiguration(PayPal.Forms.Abstractions.PayPalEnvironment.Production, "YOUR_PAYPAL_CLIENT_ID")
            {
                AcceptCreditCards = true,
                MerchantName = "Example Merchant",
                MerchantPrivacyPolicyUri = "https://www.example.com/privacy",
                MerchantUserAgreementUri = "https://www.example.com/legal",
                ShippingAddressOption = PayPal.Forms.Abstractions.ShippingAddressOption.Both,
                Language = "zh_TW", // Language or locale for the PayPal UI.
                PhoneCountryCode = "01" // The phone country code to prefill in the card.io and PayPal SDKs.
            }, this /* Android activity to use as the context to launch the PayPal service. */);

            CarouselView.FormsPlugin.Android.CarouselViewRenderer.Init();



            // The current title is saved so it can be restored once the library has read the name
            // it needs.
            var origTitle = Title;
            Title = "Forms9Patch Demo"; // This must match the namee declared in the manifest
            Forms9Patch.Droid.Settings.Initialize(this, "YOUR-FORMS9PATCH-LICENSE-KEY");
            Title = origTitle;

            // Passes the toolbar and tab resource ids so the icon library can find those views.
            FormsPlugin.Iconize.Droid.IconControls.Init(Resource.Id.toolbar, Resource.Id.sliding_tabs);

            LoadApplication(new App());
        }

        /// <summary>
        /// Forwards permission results to the Permissions plugin so its pending requests complete.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);


            // Hands activity results to the payment manager only when it has been created.
            if (PayPal.Forms.PayPalManagerImplementation.Manager != null) PayPal.Forms.PayPalManagerImplementation.Manager.OnActivityResult(requestCode, resultCode, data);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Releases the payment manager when the activity is destroyed, if it exists.
            if (PayPal.Forms.PayPalManagerImplementation.Manager != null) PayPal.Forms.PayPalManagerImplementation.Manager.Destroy();
        }
        /// <summary>
        /// When App.root exists, the shared page decides whether back leaves. Its task result true
        /// means the default back action should run, so base is called later and not right away.
        /// Without a root page, the default behavior runs at once.
        /// </summary>
        public override void OnBackPressed()
        {
            if (App.root != null)
            {
                // ContinueWith may run on a background thread, so the base call is moved to the
                // main thread.
                App.root.OnBackPressed().ContinueWith(t =>
                {
                    if (t.Result)
                    {
                        // Use this instead of base.OnBackPressed(), because base.OnBackPressed() does not 
                        // respond to LaunchMode=SingleTask in the manifest.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            base.OnBackPressed();
                        });
                    }
                });

                return;
            }

            base.OnBackPressed();
        }
    }

    /// <summary>
    /// The application object keeps the current-activity plugin pointed at the activity last
    /// created, started or resumed, so plugins that need an activity can find one.
    /// </summary>
    [Android.App.Application]
    public class MainApplication : Android.App.Application, Android.App.Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// Xamarin.Android calls this constructor when it wraps the Java-created application
        /// instance.
        /// </summary>
        public MainApplication(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
          : base(handle, transfer)
        {

        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Registers this object for its own lifecycle callbacks so the plugin stays up to
            // date.
            RegisterActivityLifecycleCallbacks(this);
        }
        public override void OnTerminate()
        {
            base.OnTerminate();
            // Removes the registration added in OnCreate.
            UnregisterActivityLifecycleCallbacks(this);
        }
        #region IActivityLifecycleCallbacks

        public void OnActivityCreated(Android.App.Activity activity, Android.OS.Bundle savedInstanceState)
        {
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
        }



        public void OnActivityDestroyed(Android.App.Activity activity)
        {
        }

        public void OnActivityPaused(Android.App.Activity activity)
        {
        }

        public void OnActivityResumed(Android.App.Activity activity)
        {
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivitySaveInstanceState(Android.App.Activity activity, Android.OS.Bundle outState)
        {
        }

        public void OnActivityStarted(Android.App.Activity activity)
        {
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;

        }

        public void OnActivityStopped(Android.App.Activity activity)
        {
        }

        #endregion
    }
}
