// Types that the Catalogs files name and no file declares.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Ixlerio.Catalogs
{
    /// <summary>The catalog sets CatalogSearch loads, one by one.</summary>
    public enum CatalogKind
    {
        Set1,
        Set2,
        Set3,
        Set4,
        Set5
    }

    /// <summary>The server the catalogs are loaded from: no address ships; the host sets it.</summary>
    public static class ServerSettings
    {
        public static string BaseUrl { get; set; }
    }

    /// <summary>Loads a catalog's text over HTTP; null when the download fails.</summary>
    public static class WebLoader
    {
        private static readonly HttpClient Client = new HttpClient();

        public static async Task<string> DownloadStringAsync(string url, bool noCache)
        {
            try
            {
                using (var request = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    if (noCache) request.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue { NoCache = true };
                    using (var response = await Client.SendAsync(request))
                    {
                        response.EnsureSuccessStatusCode();
                        return await response.Content.ReadAsStringAsync();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>The catalog entries that ship with the program (used when a catalog can't be loaded).</summary>
    public static class BuiltInCatalog
    {
        private static readonly List<string> Entries = new List<string>();

        public static string[] GetDefaultEntries()
        {
            return Entries.ToArray();
        }

        public static bool IsAvailable(string entry)
        {
            return Entries.Contains(entry);
        }
    }
}
