/*
 * Serves requests for one custom URL scheme through the URL loading system. CanInitWithRequest
 * picks the requests this class handles and the canonical request is returned unchanged.
 * StartLoading asks a helper for a stream and MIME type, then sends the client a response, the
 * data and completion, or an error when no stream is returned.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using AppKit;
using Foundation;
using ObjCRuntime;

namespace LorroTo {
    public class CustomSchemeUrlProtocol : NSUrlProtocol {
        public CustomSchemeUrlProtocol (nint handle) : base ((NativeHandle) handle) {
        }

        [Export ("canInitWithRequest:")]
        public static bool CanInitWithRequest (NSUrlRequest request) {
            return request.Url.Scheme == DecodeString ("", "sÇ\u0016\u008Fq2¹©%");
        }

        static string DecodeString (string encoded, string key) {
            // Indexes four key characters, so a shorter key throws; the character sum wraps at
            // 65536.
            var seed = (char) (key [0] + key [1] + key [2] + key [3]);
            var chars = encoded.ToCharArray ();
            // XOR binds looser than %, so each mask is (seed + 7i) mod 255; seed 10 gives masks
            // 10, 17, 24.
            for (var i = 0; i < chars.Length; i++) chars [i] = (char) (chars [i] ^ (seed + i * 7) % 255);
            return new string (chars);
        }

        [Export ("canonicalRequestForRequest:")]
        public static NSUrlRequest GetCanonicalRequest (NSUrlRequest request) {
            return request;
        }

        public override void StartLoading () {
            var client = Client;
            Stream stream;
            string mimeType;
            WelreLio.__xx____x__xx_xxxxx__x_x.____xx_x____xxx__xx_x_x_._x_x________x__xx______ ((Uri) Request.Url, out stream, out mimeType);
            if (stream != null) {
                // An expected length of -1 marks the content length as unknown.
                var response = new NSHttpUrlResponse (Request.Url, mimeType, -1, (string) null);
                client.ReceivedResponse (this, response, NSUrlCacheStoragePolicy.NotAllowed);
                var data = NSData.FromStream (stream);
                client.DataLoaded (this, data);
                client.FinishedLoading (this);
            } else {
                // A null stream is reported as a failure, with no response sent first.
                client.FailedWithError (this, new NSError ());
            }
        }

        public override void StopLoading () {
        }
    }
}
