/*
 * Realm-stored cache record keyed by its unique hash, holding content and a numeric expiry time.
 */
using Realms;

namespace CrossApp.Droid
{
    [Realms.Preserve(AllMembers = true)]
    public class FileCache : Realms.RealmObject
    {
        [Realms.PrimaryKey]
        public string hash { get; set; }
        public string content { get; set; }
        public double expireTime { get; set; }
    }

}
