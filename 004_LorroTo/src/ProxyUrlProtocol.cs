/*
 * Serves selected web requests from inside the app's URL loading system by fetching them again
 * with HttpWebRequest and streaming the body back to the loading client. CanInitWithRequest learns
 * which URLs to take over: it reads a target out of a marked URL and records it in the shared
 * ProxiedUrls set, and later requests for exactly that URL are claimed. StartLoading then calls
 * SendResponse, which opens the upstream response and pumps ReadChunk until it returns null. The
 * whole download runs synchronously inside StartLoading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Foundation;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;

namespace LorroTo
{
    public class ProxyUrlProtocol : NSUrlProtocol
    {
        /// <summary>
        /// Null until OpenResponse succeeds, and SendResponse uses that null to choose the 404
        /// path.
        /// </summary>
        HttpWebResponse _response;

        #region Content
        /// <summary>
        /// 131072 bytes is 128 KiB, the most that one ReadChunk call can return.
        /// </summary>
        const long BufferSize = 131072;
        /// <summary>
        /// Reset in OpenResponse and increased by each successful read; nothing in this class reads
        /// it.
        /// </summary>
        long _totalBytesRead;
        /// <summary>
        /// Allocated on the first read and reused for later reads, so each chunk has to be copied
        /// out before the next read overwrites it.
        /// </summary>
        byte[] _buffer;
        #endregion

        [Export ("canInitWithRequest:")]
        public static bool CanInitWithRequest (NSUrlRequest request)
        {
            // A request that carries this property is declined whatever its URL.
            if (NSUrlProtocol.GetProperty (Decode ("\u0098¦¬\u0082²¼¹¬vdfvCHB}]-.==;-\b\r", "ù\t\u00971a:J"), request) != null)
            {
                return false;
            }

            string url = request.Url.AbsoluteString;
            // A marked URL is never loaded by this protocol. It only records the target that is
            // embedded in it.
            if (url.Contains (Decode ("`sx\n[VXn>&3*\u0001\u0019\\\u0011ôêâ", "hö÷¸LO\u00A0¯\u000F")))
            {
				int index = url.IndexOf (Decode ("¨øÌÀÖ\u0087", "Y;\u00ADUi0"));
				if (index < 0)
				{
					return false;
				}

                // Skips past the marker. The string decoded here and the one searched for above
                // are both six characters long, so the offset lands just after the marker.
                string target = url.Substring (index + Decode ("w)?1\u0001V", "R\u0010\u0015Ðq²").Length);
				if (target.StartsWith (Decode ("%efagc9", "VWTUWQ")) ||
				    target.StartsWith (Decode ("pqvtq\u0018wowv{z", "erqumn]W")))
                {
					// The URL is kept only if it starts with one of the two prefixes. Because
					// ProxiedUrls is a set, recording the same URL twice keeps one entry.
					ProxiedUrls.Add (target);
                }
    
                return false;
			}

            // Only an exact match with a recorded target is claimed, and nothing in this class
            // removes entries.
            return ProxiedUrls.Contains (url);
        }

        [Export ("canonicalRequestForRequest:")]
        public static NSUrlRequest GetCanonicalRequest (NSUrlRequest request)
        {
            return request;
        }
        public ProxyUrlProtocol(IntPtr handle): base(handle) {}
        private void SetHeader(NSMutableDictionary headers, string key, string value)
        {
            headers.SetValueForKey(new NSString (value), new NSString (key));
        }
        private void OpenResponse(string url)
        {
            _totalBytesRead = 0;
            try
            {
                HttpWebRequest webRequest = WebRequest.Create(url) as HttpWebRequest;
                if (webRequest == null)
                {
                    Logger.___xxx__xxxx__xxx____xxx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("3\u0011òâÿõÀÌúÄÑ\u0096®¡©\u008F\u0089\u009D\u0090Æ${`vBKKX\u001C'%&63\t\u000C\u0010\u0012ìî°âìÉ¦\u0093\u009Aºø²", "<¸ä\u009Dk"), url), 56);
                    return;
                }
                webRequest.MaximumAutomaticRedirections = 10;
                // This property is measured in kilobytes.
                webRequest.MaximumResponseHeadersLength = 4;
                webRequest.UseDefaultCredentials = false;
                // GetResponse throws on HTTP error statuses, so _response is set only for a
                // successful response.
                _response = (HttpWebResponse)webRequest.GetResponse();
            }
            catch (Exception ex)
            {
                Logger.___xxx__xxxx__xxx____xxx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("ÛÒ¼\u009A", "yå\u008A\u000E"), url, ex.Message), 67);
            }
        }

        /// <summary>
        /// Returns null when there is no response, when a read fails, or at end of stream, where
        /// Read returns 0. SendResponse treats all three the same way, as the end of the body.
        /// </summary>
        public byte[] ReadChunk()
        {
            int bytesRead = -1;
            if (_response == null)
            {
                return null;
            }
            Stream stream = _response.GetResponseStream();
            long size = BufferSize;
            if (size <= 0)
            {
                return null;
            }
            if (_buffer == null)
            {
                _buffer = new byte [BufferSize];
            }
            
            try
            {
                bytesRead = stream.Read (_buffer, 0, (int) size);
            }
            catch (Exception ex)
            {
                Logger.___xxx__xxxx__xxx____xxx(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("^ZJUGJ,#=z\u0013\t\u0006\u0005\u0018à«æëÙÎÀÒ\u009C·¥ñ¼°\u0091\u0083\u0098\u0094bn1mmJ'\u0014\u001B9y-]~E\u0017B\u0007", "\u0001\"ÌRB"), _response.ResponseUri.ToString (), ex.Message), 93);
                bytesRead = 0;

                return null;
            }
            
            if (bytesRead > 0)
            {
                _totalBytesRead += bytesRead;

                // Copies exactly bytesRead bytes, so a short read of, say, 500 bytes gives a
                // 500-byte array rather than the full 131072-byte buffer.
                byte[] chunk = new byte [bytesRead];
                for (int i = 0; i < bytesRead; i++)
                {
                    chunk [i] = _buffer [i];
                }
                
                return chunk;
            }

            return null;
        }
        private void SendResponse(NSUrlProtocolClient client, string headerValue, string url) {
            NSMutableDictionary headers = new NSMutableDictionary ();

            SetHeader(headers, Decode("\u0081\u0096\u0087\u0099", "Õ\u009F,³CG\u0011"), Decode("ý", "I'LË”("));
            SetHeader(headers, Decode("ÑôýÀßÀ\u0097\u0082§¡¢¯\u008B\u0087ß¸md`a0lNS]%5=", "¸\u0097Â}\u001Fl"), Decode("\t>6+\u0003\u0003\0VÖðàò", "È¥V¼sÜÔ"));
            SetHeader(headers, Decode("íúùóóÛíêà½Í\u0088·Óè\u0085Þ£Ûí\u0099Ûå·¼Ä}òú\u0095é\u0081\u0002xÄ´ñ\u0094Ó¥úàㆀìÄÞ\u0084êù\u0097öá\u008Bû\u0018\u001F\u001F§ù÷ýû©ÿÿÿáÿÑêÀÖá£Ø°\u0097Ë©", "Ь\u0097\u0094Ç·\u0096ſŋĿ³Ò½Ï\u00AC¹ÁßÅÓÜÕÝè°¸Ô·Þµôü\u0082\u0080þðë¶¼\u0080"), headerValue);
            bool responseSent = false;
            
            OpenResponse(url);
            if (_response != null)
            {
                while (true)
                {
                    byte[] chunk = ReadChunk();

                    // The 200 response goes out before the first chunk is checked, so a body that
                    // is empty or fails on its first read still reports 200 with no data.
                    if (!responseSent)
                    {
                        NSHttpUrlResponse okResponse = new NSHttpUrlResponse(Request.Url, 200, Decode("ùßß", "Ȩ¯ú\u0014"), headers);
                        client.ReceivedResponse(this, okResponse, NSUrlCacheStoragePolicy.NotAllowed);
                        responseSent = true;
                    }
                    
                    if (chunk == null || chunk.Length < 1)
                    {
                        client.FinishedLoading (this);
                        return;
                    }
                    
                    NSData data = NSData.FromArray (chunk);
                    client.DataLoaded (this, data);
                }
            }
            
            // Reached only when OpenResponse left _response null. The success path returns from
            // inside the loop.
            NSHttpUrlResponse notFoundResponse = new NSHttpUrlResponse(Request.Url, 404, Decode("©±\u0097", "Q+\u009D~\u001A."), headers);
            client.ReceivedResponse(this, notFoundResponse, NSUrlCacheStoragePolicy.NotAllowed);
            client.FinishedLoading (this);
        }
		public override void StartLoading()
		{
			NSUrlRequest request = Request;
			NSMutableUrlRequest mutableRequest = request.MutableCopy() as NSMutableUrlRequest;
            string url = request.Url.AbsoluteString;
			NSUrlProtocol.SetProperty (new NSString (Decode ("èÑßÔ", "ã\u00A0MÊ\u0093/\u008C")), Decode ("jxW%", "TÐþ(H"), mutableRequest);

			string headerValue = Decode ("\u0086ÒÔü\u0018î\u008C½Ãŵ", "Ë£\u0008ç,Y");
			
			// Wraps the native client handle so the response, data and finish callbacks can be
			// sent to it.
			NSUrlProtocolClient client = new NSUrlProtocolClient (WeakClient.Handle);
            SendResponse(client, headerValue, url);
		}

		public override void StopLoading()
		{
		}

        /// <summary>
        /// XORs each character with (seed + 7·i) % 255, where seed is the sum of the key's first
        /// four characters, so the key must have at least four characters. For example, if the seed
        /// is 100, the mask is 100 for character 0 and 107 for character 1.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char [] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars [i] = (char)(chars [i] ^ ((seed + i * 7) % 255));
            }
            return new string (chars);
        }
        static readonly ILogger Logger = _x____xxxx_xxxx__x___.GetLogger(Decode("cjoîK5\tK®n£HF", "\u0012\u0007îÄ¹w^\u0016)gõEh"));
        /// <summary>
        /// Static, so targets recorded during one request are visible to every later
        /// CanInitWithRequest call.
        /// </summary>
        static readonly HashSet<string> ProxiedUrls = new HashSet<string>();
    }
}
