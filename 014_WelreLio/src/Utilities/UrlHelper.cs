using System;

namespace WelreLio.Utilities
{
    // Gap: the members FileTypeHelper calls, written from its callers.
    public static class UrlHelper
    {
        public static bool IsUrl(string text)
        {
            return Uri.TryCreate(text, UriKind.Absolute, out var uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// The host an address names, without a leading "www."; null when it is no address.
        /// </summary>
        public static string GetHost(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
                return null;
            var host = uri.Host.ToLowerInvariant();
            return host.StartsWith("www.") ? host.Substring(4) : host;
        }
    }
}
