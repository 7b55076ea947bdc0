using System;
using System.Net;

namespace WelreLio.Utilities
{
    // Gap: the members FileTypeHelper calls, written from its callers.
    public static class WebHelper
    {
        /// <summary>
        /// Asks the address for its response (FileTypeHelper.IsStreamableUrl reads its ContentType); null when it can't be had.
        /// </summary>
        public static WebResponse GetResponse(string url, int timeout)
        {
            try
            {
                var request = WebRequest.Create(url);
                request.Timeout = timeout;
                return request.GetResponse();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The id of the video a page address names (its "v" query value, else its last path segment),
        /// and as provider the host that serves it; null when the address names no video.
        /// </summary>
        public static string ParseVideoId(string url, out string provider)
        {
            provider = null;
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || uri.Segments.Length < 2)
                return null;
            string videoId = null;
            foreach (var pair in uri.Query.TrimStart('?').Split('&'))
            {
                var parts = pair.Split('=');
                if (parts.Length == 2 && parts[0] == "v")
                    videoId = Uri.UnescapeDataString(parts[1]);
            }
            videoId = videoId ?? uri.Segments[uri.Segments.Length - 1].Trim('/');
            if (videoId.Length == 0)
                return null;
            provider = UrlHelper.GetHost(url);
            return videoId;
        }
    }
}
