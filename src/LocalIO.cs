/*
 * Contract that shared code calls for platform-specific services: file and cache storage, device
 * and network info, browser, email, sharing, ads, social login and app exit.
 */
namespace CrossApp
{
    public interface LocalIO
    {
        string GetDir(int id, string filename);
        void FileSave(string filename, string text);
        string FileLoad(string filename);
        bool FileExist(string path);
        void FileDelete(string path);
        void StartPlayer();
        string GetUniCode();
        string getDeviceName();
        int GetConnectionType();
        void OpenWebBrowser(string url);
        string GetLanguage();
        void SendEmail(string title, string message, string receiver);
        void ShareLink(string message);
        void PreloadFullScreenAd(bool isShowNow);
        void OpenFullScreenAd();
        void FullScreenAdRelease();
        void FacebookLogin();
        void FacebookLogout();
        /// <summary>
        /// When expireSec is omitted it is -1; what that means is left to each implementation.
        /// </summary>
        void SetCache(string sign, string _content, double expireSec = -1);
        string GetCache(string sign);
        void CloseApp();
    }
}
