/*
 * Builds request URIs from the server address and fetches JSON over one shared HttpClient with a
 * ten-second timeout. getList and getConfig go through GetJson, which returns null for a
 * non-success status, a network or timeout error, or unreadable JSON, so callers must check for
 * null. sendError sends a request and ignores the response.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace CrossApp
{
    /// <summary>
    /// HTTP calls to the catalogue server at Config.ServerUrl; failures give null.
    /// </summary>
    public class WebIO
    {
        public static WebIO shared = new WebIO();
        private HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private Uri MakeUri(string pathAndQuery)
        {
            var server = Config.ServerUrl.EndsWith("/") ? Config.ServerUrl : Config.ServerUrl + "/";
            return new Uri(new Uri(server), pathAndQuery);
        }

        private async Task<T> GetJson<T>(string pathAndQuery) where T : class
        {
            try
            {
                using (var res = await client.GetAsync(MakeUri(pathAndQuery)))
                {
                    if (!res.IsSuccessStatusCode) return null;
                    var json = await res.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<T>(json);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR]" + pathAndQuery + " " + ex.Message);
                return null;
            }
        }

        public async Task<List<Drama>> getList(string index, string args)
        {
            // Null index or args become empty values, and both are escaped, so an args of "a&b"
            // arrives as the single value "a%26b".
            return await GetJson<List<Drama>>("api/list?index=" + Uri.EscapeDataString(index ?? "") + "&args=" + Uri.EscapeDataString(args ?? ""));
        }

        public async Task<Config> getConfig()
        {
            return await GetJson<Config>("api/config");
        }

        /// <summary>
        /// Fire and forget; the query ("key=value&..." or a bare word) is sent as it is.
        /// </summary>
        public async void sendError(string query)
        {
            // Exceptions are caught here because this method is async void, so no caller could
            // catch them.
            try
            {
                // A "#" would start a fragment and cut the report short.
                using (var res = await client.GetAsync(MakeUri("api/error?" + (query ?? "").Replace("#", "%23"))))
                {
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR]sendError " + ex.Message);
            }
        }
    }
}
