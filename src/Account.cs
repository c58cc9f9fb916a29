using System.Collections.Generic;

namespace CrossApp
{
    /// <summary>
    /// The user's saved state, kept as account.json. playRecords keys: code + chapter (source
    /// index watched) and code + source index + chapter ("part*positionMs").
    /// </summary>
    public class Account
    {
        public Dictionary<string, string> playRecords = new Dictionary<string, string>();
        public string defaultSort = "default";
        public string defaultSortArg = "";
        public string facebookToken = "";
        public string facebookName = "";
        public string facebookId = "";
        public int playCnt;
    }
}
