/*
 * Intercepts URL loading so that chosen URLs are fetched with HttpWebRequest and their bytes
 * handed to the URL loading system. The static CanInitWithRequest decides which URLs qualify. When
 * it sees a URL containing a decoded marker, it records the text after a second marker, and it
 * claims only later requests whose full URL is already recorded. StartLoading then opens the HTTP
 * response through SendData and OpenRequest. ReadBuffer pulls the body in chunks of up to 128K,
 * and SendData forwards each chunk to the client. The recorded set and the logger are static and
 * shared by every instance.
 */
using System;
using Foundation;
using NSUrlProtocol = Foundation.NSUrlProtocol;
using NSUrlProtocolClient = Foundation.NSUrlProtocolClient;
using System.Net;
using System.Collections.Generic;


namespace LorroTo
{
    /// <summary>
    /// Instances are created by the URL loading system for each request that CanInitWithRequest
    /// accepts.
    /// </summary>
    public class MyCustomProtocol : Foundation.NSUrlProtocol
    {
        /// <summary>
        /// Holds URLs to intercept; it is filled only by CanInitWithRequest and nothing in this
        /// class removes entries.
        /// </summary>
        static HashSet<string> httpRegistered = new HashSet<string>();
        /// <summary>
        /// Stays null when OpenRequest fails, and SendData uses that to choose the 404 path.
        /// </summary>
        HttpWebResponse httpResponse;

        const long kBufferSize = 131072L; // 128K
        /// <summary>
        /// Running total of body bytes for the current request; OpenRequest resets it to zero.
        /// </summary>
        long bytesRead;
        byte[] buffer;

        [Foundation.ExportAttribute("canInitWithRequest:")]
        public static bool CanInitWithRequest(NSUrlRequest request)
        {
            // A request carrying this protocol property is declined before any URL checks.
            if (GetProperty(MagicString("\"\u000C\näØÆ×òÛßÃÑ¦£¿\u0092\u0080\u0086\u008B\u009A\u0098aGvc", ""), request) != null)
                return false;

            var url = request.Url.AbsoluteString;

            // Recording a URL always returns false, so the request that carries the marker is
            // itself never intercepted.
            if (url.Contains(MagicString("¹´±ñ\u0092\u0089\u0091Õt`u`{W\u0002[N,$", "îþW\u0084N§Ë\u001F°`")))
            {
                var i = url.IndexOf(MagicString("þ®¦º¸Ù", ""));
                if (i < 0)
                    return false;

                var c = url.Substring(i + MagicString("r22\u000E\u000CM", "").Length);

                // Only text starting with one of two decoded prefixes is recorded; other text is
                // dropped silently.
                if (c.StartsWith(MagicString("\u0019\u000C\u000Bö·»´", "")) || c.StartsWith(MagicString("J]DGM\u007Fc|", "V>ÇÅ³æ")))
                    httpRegistered.Add(c);

                return false;
            }

            // The match is exact on the absolute string, so any difference in query or case means
            // the request is not handled.
            return httpRegistered.Contains(url);
        }


        [Foundation.ExportAttribute("canonicalRequestForRequest:")]
        public static NSUrlRequest GetCanonicalRequest(NSUrlRequest request)
        {
            return request;
        }

        /// <summary>
        /// Each character is XORed with (seed + i*7) % 255, where seed is the sum of the key's
        /// first four characters. With seed 400 and i = 2, the mask is 414 % 255 = 159. Applying
        /// the same key again restores the input.
        /// </summary>
        static string MagicString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Constructor used when the native side creates the instance from an existing handle.
        /// </summary>
        public MyCustomProtocol(nint handle) : base(handle) { }

        void AddHeader(NSMutableDictionary headers, string name, string value)
        {
            headers.SetValueForKey(new NSString(value), new NSString(name));
        }

        /// <summary>
        /// Any failure is logged and leaves httpResponse unset rather than throwing.
        /// </summary>
        void OpenRequest(string requestURI)
        {
            bytesRead = 0;

            try
            {
                var request = WebRequest.Create(requestURI) as HttpWebRequest;
                if (request == null)
                {
                    logger.Error(WelreLio.ClientServerComm.StringUtil.Format(MagicString("", ""), new object[] { requestURI }), 66);
                    return;
                }
                request.MaximumAutomaticRedirections = 10;
                request.MaximumResponseHeadersLength = 4;
                request.Credentials = CredentialCache.DefaultCredentials;
                httpResponse = request.GetResponse() as HttpWebResponse;
            }
            catch (Exception e)
            {
                logger.Error(WelreLio.ClientServerComm.StringUtil.Format(MagicString("", "h\u00ADA\u0007*C,ÏðÊ=ÇuÎ"), new object[] { requestURI, e.Message }), 77);
            }
        }

        /// <summary>
        /// Reuses one shared buffer and copies each read into a new array sized to the byte count,
        /// so a later read cannot overwrite data already returned. It returns null when there is no
        /// response, on a zero-byte read at the end of the stream, or on an error.
        /// </summary>
        public byte[] ReadBuffer()
        {
            int bytesRead = -1;

            if (httpResponse == null)
                return null;

            var stream = httpResponse.GetResponseStream();
            var count = kBufferSize;
            if (count <= 0)
                return null;
            if (buffer == null)
                buffer = new byte[kBufferSize];

            try
            {
                bytesRead = stream.Read(buffer, 0, (int)count);
            }
            catch (Exception e)
            {
                logger.Error(WelreLio.ClientServerComm.StringUtil.Format(MagicString("GqsrnQE\\Ta:.?.\u0001\u000FR\ròþçûû\u0083ÞÞ\u0098Û©ºº·\u008D\u0088\u0094×\u008Bta\u001E;\u0002R\0J4el(k\u001C", ""), new object[] { httpResponse.ResponseUri.ToString(), e.Message }), 103);
                bytesRead = 0;
                return null;
            }

            if (bytesRead > 0)
            {
                this.bytesRead += bytesRead;

                byte[] sendData = new byte[bytesRead];
                for (int i = 0; i < bytesRead; i++)
                    sendData[i] = buffer[i];

                return sendData;
            }

            return null;
        }

        void SendData(NSUrlProtocolClient p, string mimeType, string requestURI)
        {
            NSMutableDictionary headers = new NSMutableDictionary();

            AddHeader(headers, MagicString("gNW^1:}\u00141\u000B\u0018\u0001\u0015í¥ÎúñËÜ\u009Fö²®©¼²", "níÎúT\u0013"), MagicString("4", "\u0007¦í\u0082\u000C¯²Ý"));
            AddHeader(headers, MagicString("", ""), MagicString("", "½`§$&j\u0011MÃ\u000CtÙF"));
            AddHeader(headers, MagicString("", "ÎÓ5Ô\u008AÆN\u008E"), mimeType);

            bool sentResponse = false;
            OpenRequest(requestURI);

            if (httpResponse != null)
            {
                byte[] bytes;

                while (true)
                {
                    bytes = ReadBuffer();
                    // The 200 response goes out once, after the first read, so even an empty body
                    // gets a response before FinishedLoading.
                    if (!sentResponse)
                    {
                        NSHttpUrlResponse response = new NSHttpUrlResponse(Request.Url, 200, MagicString("", "\u008C\"[\u009AJ¹Èr"), headers);
                        // NotAllowed keeps the loading system from caching these responses.
                        p.ReceivedResponse(this, response, NSUrlCacheStoragePolicy.NotAllowed);
                        sentResponse = true;
                    }
                    if (bytes == null || bytes.Length < 1)
                    {
                        // The end
                        p.FinishedLoading(this);
                        break;
                    }
                    var nsData = NSData.FromArray(bytes);
                    p.DataLoaded(this, nsData);
                }
            }
            else
            {
                // Reached when OpenRequest produced no response; the client still gets a response
                // followed by completion.
                NSHttpUrlResponse response = new NSHttpUrlResponse(Request.Url, 404, MagicString("/\u000B\u001D", "_\u0098[Ê»é²\u000Fxçõ\u000B<µW"), headers);
                p.ReceivedResponse(this, response, NSUrlCacheStoragePolicy.NotAllowed);
                p.FinishedLoading(this);
            }
        }

        public override void StartLoading()
        {
            var cur = this.Request;
            var req = cur.MutableCopy() as NSMutableUrlRequest;
            string requestURI = cur.Url.AbsoluteString;

            Foundation.NSUrlProtocol.SetProperty(new NSString(MagicString("ghTM", "\u0085ªlv")), MagicString("%8ÅßÃÔÏÔÂÀÔ¡¦¼\u009F¿\u008B\u0088\u009F\u009FfBun", ""), req);

            var mimeType = MagicString("PHO*$7:\u0016\0\u001F\u0019Qõèõ", "¬©:\u00A0òRy\u0002[");

            // Wraps the native client handle so the ReceivedResponse, DataLoaded and
            // FinishedLoading callbacks can be invoked on it.
            var client = new NSUrlProtocolClient(this.WeakClient.Handle);
            SendData(client, mimeType, requestURI);
        }


        public override void StopLoading()
        {
        }

        /// <summary>
        /// Static and readonly, so every instance logs through the same logger.
        /// </summary>
        static readonly WelreLio.ClientServerComm.ILogger logger = WelreLio.ClientServerComm.Factory.GetLogger(MagicString("£\u0096cOfzKG}V]k\u001E67\u000E\u001C\n&9ÂÝûü×ÂÜàÎ¯\u009A£·«\u0089\u008E\u009B\u0097", "+Z\u0002p@\n_ÞB\u008Fõ"));
    }
}
