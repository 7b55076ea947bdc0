/*
 * Serves URL requests whose scheme matches a decoded string from content supplied by HtmlManager.
 * The loading system first asks CanInitWithRequest, takes the request unchanged as canonical, then
 * calls StartLoading, which answers the whole request in one synchronous pass.
 */
using System;

namespace LorroTo
{
    public class LocalContentUrlProtocol : Foundation.NSUrlProtocol
    {
        public LocalContentUrlProtocol(nint handle) : base(handle) { }
        
        [Foundation.Export("canInitWithRequest:")]
        public static bool CanInitWithRequest(Foundation.NSUrlRequest request) => request.Url.Scheme == DecodeString("", "");

        private static string DecodeString(string encoded, string key)
        {
            // Requires a key of at least four characters, whose codes are summed into the seed.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Modulo binds tighter than XOR, so each character is XORed with (seed + 7 ×
                // index) % 255; for example, index 2 uses (seed + 14) % 255.
                chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255);
            }

            return new string(chars);
        }

        [Foundation.Export("canonicalRequestForRequest:")]
        public static Foundation.NSUrlRequest GetCanonicalRequest(Foundation.NSUrlRequest request) => request;

        public override void StartLoading()
        {
            var client = Client;
            System.IO.Stream stream; string mimeType;
            WelreLio.Client.App.HtmlManager.GetData((Uri)Request.Url, out stream, out mimeType);
            if (stream != null)
            {
                // Passing -1 as the expected length marks the content length as unknown.
                var response = new Foundation.NSHttpUrlResponse(
                                Request.Url,
                                mimeType,
                                -1,
                                null); 

                // The response must reach the client before any data, and the data before
                // FinishedLoading.
                client.ReceivedResponse(this, response, Foundation.NSUrlCacheStoragePolicy.NotAllowed);

                // Reads the entire stream into memory before handing it over.
                var data = Foundation.NSData.FromStream(stream);
                client.DataLoaded(this, data);
                client.FinishedLoading(this);
            }
            else
            {
                client.FailedWithError(this, new Foundation.NSError());
            }

        }

        /// <summary>
        /// Nothing to cancel, since StartLoading finishes before returning.
        /// </summary>
        public override void StopLoading() { }
    }
}
