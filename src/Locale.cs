/*
 * Fixed Traditional Chinese UI text, kept as compile-time constants so every screen reads the same
 * wording. Some entries are composite-format templates whose {0} and {1} slots are filled with
 * string.Format at the call site. Embedded \n breaks split dialog text over lines. Because these
 * are const, their values are copied into each caller when it is compiled, so changing one needs a
 * rebuild of every referencing project.
 */
namespace CrossApp
{
    static class Locale
    {
        public const string APPNAME = "愛動漫";
        public const string CONFIRMTOEXIT = "確定退出程式嗎？";
        public const string ERROR_MESSAGE = "發生非遇期的錯誤。";
        public const string ERROR_VIDEO_MESSAGE = "影片來源不穩定或者可能已經下架，無法使用緩存。";
        public const string ERROR_DISCONNECTED = "無法連接至伺服器\n可能伺服器正在維護\n或者連線中斷。";
        public const string REPLY = "點擊回覆";
        public const string PLAYLATEST = "播放最新一集";
        /// <summary>
        /// {0} takes the episode number, e.g. 5 gives "你上次看到第5集".
        /// </summary>
        public const string PLAYRECORD = "你上次看到第{0}集";
        public const string PLAYRECORD_2 = "看到{0}";
        /// <summary>
        /// Two slots for the first and last episode: string.Format(CHAPTERRANGE, 1, 12) yields "第 1
        /// ~ 12 集".
        /// </summary>
        public const string CHAPTERRANGE = "第 {0} ~ {1} 集";
        /// <summary>
        /// {0} takes the title name; the \n breaks yield three lines in the alert.
        /// </summary>
        public const string BOOKMARKED = "收藏 {0} 成功\n在左下角本地儲存\n也可利用分享功能，分享給同好";
        public const string CHOOSEEPSMAX = "其他集數";
        public const string WRITECOMMENT = "寫評論";
        public const string COMMENT = "評論";
        public const string SHARE = "分享";
        public const string DESC = "簡介";
        public const string REPORT = "回報這集片源問題";
        public const string REPORT_DURATION_ERROR = "影片時間不正確，欠缺一部份";
        public const string REPORT_CONTENT_ERROR = "影片內容不是這套作品的";
        public const string REPORT_DUPLICATE_ERROR = "影片內容重複";
        public const string REPORT_LAGGING_ERROR = "影片播放速度常卡頓";
        public const string REPORT_INVALIDVIDEO_ERROR = "影片無法觀看";
        public const string REPORT_SUCCESS = "提交回報結果：";
        public const string PLAYNOW = "〉現在播放";
        public const string CACHENOW = "〉緩存下載(稍後觀看)";
        public const string NEXTSTEP = "下一步";
        public const string NOWIFIDOWNLOAD = "檢測到您目前不在WIFI\n確定要進行緩存下載嗎";
        public const string INVALIDVIDEO = "片源無法使用，可能已被下架或者暫時無法使用。\n您也可重試看看或通知客服。";
        public const string PLAYCACHEFILE = "找到已經緩存的文件\n要觀看已經緩存的文件嗎";
        public const string BE_THE_FIRST_COMMENT = "點擊成為第一個寫評論的人";
        public const string LEAVE_YOUR_COMMENT = "要為這作品寫個評論嗎？";
        public const string NOTFUNCTION = "功能未開放";
        public const string ALERT_TITLE = "通知";
        public const string OK = "OK";
        public const string CANCEL = "取消";
        public const string YES = "是";
        public const string NO = "不是";
        public const string SUCCESS = "成功";
        public const string FAIL = "失敗";
        public const string EMPTYSEARCH = "沒有找到任何作品。";
        public const string AUTHOR = "作者：";
        public const string LIKE = "讚:";
        public const string DISLIKE = "爛:";
        /// <summary>
        /// {0} takes the name of the commenter being replied to.
        /// </summary>
        public const string REPLYTO = "回覆 {0} 的評論";
        public const string OPTION_REPLY = "〉回覆";
        public const string OPTION_LIKE = "〉讚";
        public const string OPTION_DISLIKE = "〉爛";
        public const string NOSPACE = "您的SD卡已經沒有位置了\n這樣會影響到使用效果\n或者容易造成錯誤\n請先清理一下SD卡喔";
        /// <summary>
        /// The trailing space separates this prefix from whatever text is appended to it.
        /// </summary>
        public const string CACHELIMIT_ = "緩存上限 ";
        /// <summary>
        /// The inner quotes are escaped so they appear literally around the menu item name.
        /// </summary>
        public const string CACHELIMIT_2 = "您可以刪除舊有的緩存來騰空位置\n\n或者你想要更多位置的話\n可按右下角選單的\"增加緩存推廣計劃\"來增加";
        public const string CACHE = "緩存";
        public const string RETRY = "如果錯誤一直出現\n請改用緩存另一分流或者直接線上看\n或者聯絡我們";
        public const string CACHEPAGE_TITLE = "緩存的作品";
        public const string CACHEPAGE_EMPTY = "未有任何緩存作品";
        public const string CLEAR_CACHES = "要清理全部緩存嗎";
        public const string DOWNLOAD_TIPS_IOS = "緩存下載時需要一直打開本程式至完成\n退出程式會令緩存進程被系統中斷而重新開始\n當下載好慢,可試其他分流/刪掉重新緩存/耐心等待";
        /// <summary>
        /// Same text as the iOS version plus a last line ending in a colon, after which a folder
        /// path can be appended.
        /// </summary>
        public const string DOWNLOAD_TIPS_ANDROID = "緩存下載時需要一直打開本程式至完成\n退出程式會令緩存進程被系統中斷而重新開始\n當下載好慢,可試其他分流/刪掉重新緩存/耐心等待\n緩存文件夾位置:";
        /// <summary>
        /// The numeric suffixes skip values; there is no text for 3, 4, 6, 7 or 8, so code that
        /// builds these names from a number only finds 0, 1, 2, 5, 9 and 10.
        /// </summary>
        public const string CACHE_STATUS_0 = "準備連接中，會花一些時間";
        public const string CACHE_STATUS_1 = "重新下載";
        public const string CACHE_STATUS_2 = "暫停下載";
        public const string CACHE_STATUS_5 = "出錯，需重重新緩存";
        public const string CACHE_STATUS_9 = "可以離線觀看";
        public const string CACHE_STATUS_10 = "已被刪除";
        public const string CACHE_DOWNLOADING = "正在緩存中";
        public const string CACHE_PLAY = "〉播放影片";
        public const string CACHE_REDOWNLOAD = "〉重新下載";
        public const string CACHE_REMOVE = "〉刪除緩存";
        public const string CACHE_REMOVE_CONFIRM = "刪除這個緩存文件？";
        public const string PICKER_TITLE = "作品分類";
        public const string SEARCH_RESULTS = "搜索結果： ";
        public const string SORTING = "排序";
        public const string SORTING_UPDATETIME = "依更新時間排序";
        public const string SORTING_PLAYCNT = "依播放次數排序";
        public const string SORTING_ENDHOT = "依經典完載排序";
        public const string SORTING_OVA = "依劇場版排序";
        public const string SORTING_TYPE = "依分類風格排序";
        /// <summary>
        /// This and SORTING_OVA_KEYWOR are single short terms rather than sentences, unlike the
        /// display strings around them.
        /// </summary>
        public const string SORTING_ENDHOT_KEYWOR = "全";
        public const string SORTING_OVA_KEYWOR = "劇場";
        public const string FAV_TITLE = "收藏的作品";
        public const string FAV_REMOVEALL = "要清理全部 收藏 嗎";
        public const string CACHE_REMOVEALL = "要清理全部 緩存 嗎";
        public const string HISTORY_REMOVEALL = "要清理全部 觀看記錄 嗎";
        public const string NEWMESSAGE = "有一則新消息公告";
        public const string SEARCH_TITLE = "搜尋";
        public const string SEARCH_PLACEHOLD = "作品名或關鍵字";
        public const string MENU_TITLE = "設定";
        /// <summary>
        /// Begins with a space and dash so it reads correctly when appended after another heading;
        /// {0} takes the version text.
        /// </summary>
        public const string MENU_TABHEAD = " - 本版本：{0}";
        public const string MENU_SENDEMAIL = "回饋問題時\n留下作品名，集數和問題詳情\n這樣會方便客服更快處理和向你回覆。";
        public const string MENU_SENDEMAIL_HEAD = "查詢事宜";
        public const string MENU_SENDEMAIL_CONTENT = "在這下面填寫您的內容：";
        /// <summary>
        /// {0} takes the newer version found.
        /// </summary>
        public const string MENU_NEWVERFOND = "發現更新的版本 {0}，要進行更新嗎？";
        public const string MENU_LASTESTVER = "目前版本已經是最新版本。";
        public const string SETTING_TITLE = "點擊圖像登入帳號";
        public const string SETTING_DETAIL = "登入帳號後使用各種個人化功能";
        public const string SETTING_DETAIL_2 = "發表評論時會顯示FB名字和頭像";
        /// <summary>
        /// {0} takes the date or text the VIP access lasts until.
        /// </summary>
        public const string SETTING_DETAIL_VIP = "VIP權限至 {0}";
        public const string SETTING_FACEBOOK = "愛動漫俱樂部";
        /// <summary>
        /// {0} takes the current cache amount.
        /// </summary>
        public const string SETTING_AFF = "獲取無限緩存 - 目前緩存量：{0}";
        public const string SETTING_AFF_2 = "無限緩存至{0}";
        public const string SETTING_ORDERS = "訂單";
        public const string SETTING_MESSAGE = "聊天";
        public const string SETTING_OTHER = "其他";
        public const string SETTING_MENU_LOGOUT = "登出帳號";
        public const string SETTING_MENU_AVATAR = "修改頭像";
        public const string SETTING_MENU_NICKNAME = "修改暱稱";
        public const string SETTING_VIP = "享受無廣告無限緩存 - 升級VIP";
        public const string SETTING_CONTACT_US = "聯絡我們";
        public const string SETTING_RANKING = "給予好評";
        public const string SETTING_UPDATE = "本版本{0}\u3000發現新更新{1}";
        public const string SETTING_UPDATE_2 = "已經是最新版本{0}";
        public const string SETTING_FAQ = "常見問題";
        public const string SETTING_CLEARCACHE = "清除本地快取";
        public const string LOGIN = "登錄";
        public const string LOGIN_USERNAME_PLACEHOLDER = "輸入用戶名";
        public const string LOGIN_PASSWORD_PLACEHOLDER = "輸入密碼";
        public const string LOGIN_PASSWORD2_PLACEHOLDER = "再次輸入密碼";
        public const string LOGIN_FORGOT_PASSWORD = "忘記密碼？";
        public const string LOGIN_WITH_FACEBOOK = "使用FACEBOOK登入";
        public const string LOGOUT_CONFIRM = "要登出目前帳號？";
        public const string ERROR_EMPTY = "沒有輸入資料，請重新嘗試。";
        public const string SETTING_AFF_PLACEHOLD = "輸入好友ID";
        public const string SETTING_AFF_ERROR = "無法獲取ID，請稍後重試。";
        /// <summary>
        /// The digits are full-width characters, matching the surrounding Chinese text width.
        /// </summary>
        public const string SETTING_AFF_HINS = "你已加過一次好友，接著請向朋友推廣自己ID。\n集滿３點會獲得２個月無限下載，分數會回到零重計。\n此時，等半小時重啟手機會生效２個月無限下載\n再另外集３個會再疊加２個月";
        public const string REGISTER = "註冊帳號";
        /// <summary>
        /// The 3 to 12 and 6 to 12 length rules here are message text only; nothing in this class
        /// enforces them.
        /// </summary>
        public const string REGISTER_ERROR_USER = "用戶名必須是 3 至 12 位的英數單字。";
        public const string REGISTER_ERROR_PASSWORD = "密碼必須是 6 至 12 位的英數單字。";
        public const string REGISTER_ERROR_PASSWORDNOTSAME = "你兩次輸入的密碼不相同，請重新輸入。";
        public const string COMMENT_TITLE = "發表評論";
        public const string COMMENT_NAME = "您的名字";
        public const string COMMENT_CONTENT = "您的評論：";
        public const string TAB_HISTORY = "觀看記錄";
        public const string TAB_CACHE = "緩存作品";
        public const string TAB_CACHE_PAGETITLE = "緩存作品頁數";
        /// <summary>
        /// {0} takes the cache page number to jump to.
        /// </summary>
        public const string TAB_CACHE_PAGE = "跳至緩存第 {0} 頁";
        public const string TAB_FAV = "收藏作品";
        /// <summary>
        /// The % after {0} is literal, e.g. string.Format(PLAYER_UI_VOL, 80) gives "音量：80%".
        /// </summary>
        public const string PLAYER_UI_VOL = "音量：{0}%";
        /// <summary>
        /// {0} takes the error detail shown in parentheses.
        /// </summary>
        public const string PLAYER_UI_ERROR = "片源無法播放({0})，你可嘗試選擇其他分流";
        public const string PLAYER_UI_INVAILDVIDEO = "影片格式不正確";
        public const string PLAYER_UI_PLAY_PREV = "播放上一節";
        public const string PLAYER_UI_PLAY_NEXT = "播放下一節";
        /// <summary>
        /// {0} takes the download speed in KB/s and {1} the buffered percentage.
        /// </summary>
        public const string PLAYER_UI_PLAY_BUFFER = "緩存中 {0} KB/S {1} %";
        public const string PLAYER_UI_RESTORE_POSITION = "回復到上一次的位置";
        public const string PLAYER_UI_NOSEEK_SUPPORT = "本片源不支援拖動進度";
        public const string STOREAGE_REQUEST = "本程式需要獲得讀寫文件權限";
        public const string STOREAGE_REJECTED = "本程式將無法正常使用，因無法獲得讀寫文件權限\n請至系統設定開啟本程式權限";
        /// <summary>
        /// Payment method labels, shown as fixed text with no placeholders.
        /// </summary>
        public const string PAYPAL = "PAYPAL";
        public const string CREDITCARD = "信用卡";
        public const string IBON = "7-11 IBON";
        public const string FAMILYMART = "全家 FamiPort";
        public const string ALIPAY = "支付寶";
        public const string WECHATPAY = "微信支付";
    }
}
