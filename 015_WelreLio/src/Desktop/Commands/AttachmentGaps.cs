// Gap: the address checks the attachment commands of WelreLio.Desktop.Commands call to make a typed link an address
// (AttachmentCommandBase.NormalizeUrl, LinkToUrlCommand: WelreLio.Common.UrlHelper.IsBareHost / IsValidUrl(url, false));
// declared nowhere under that name (the core's WelreLio.Utilities.UrlHelper has neither). Written from those callers.
using System;

namespace WelreLio.Common
{
    public static class UrlHelper
    {
        /// <summary>The text is a host name alone (www.example.com), with no scheme nor path.</summary>
        public static bool IsBareHost(string url)
        {
            if (string.IsNullOrWhiteSpace(url) || url.Contains("://") || url.IndexOfAny(new[] { '/', '@', ' ' }) >= 0)
                return false;
            var host = url.Split(':')[0];
            return host.Contains('.') && Uri.CheckHostName(host) != UriHostNameType.Unknown;
        }

        /// <summary>The text is an address with a scheme and a host (or, when allowed, a relative one).</summary>
        public static bool IsValidUrl(string url, bool relativeAllowed)
        {
            if (string.IsNullOrWhiteSpace(url))
                return false;
            if (Uri.TryCreate(url, UriKind.Absolute, out var uri))
                return uri.IsFile || !string.IsNullOrEmpty(uri.Host) || uri.Scheme == Uri.UriSchemeMailto;
            return relativeAllowed && Uri.TryCreate(url, UriKind.Relative, out _);
        }
    }
}
