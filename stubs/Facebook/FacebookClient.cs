// Stand-in for the Facebook C# SDK (Facebook package, FacebookClient): it only builds the login and
// logout addresses from the parameters given; it sends nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook
{
    public class FacebookClient
    {
        public Uri GetLoginUrl(object parameters) => Build("https://www.facebook.com/dialog/oauth", parameters);
        public Uri GetLogoutUrl(object parameters) => Build("https://www.facebook.com/logout.php", parameters);

        /// <summary>The address followed by the url-encoded parameters (an IDictionary&lt;string, object&gt;) in their order.</summary>
        static Uri Build(string address, object parameters)
        {
            var query = string.Join("&", ((IDictionary<string, object>)parameters)
                .Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value?.ToString() ?? "")));
            return new Uri(address + "?" + query);
        }
    }
}
