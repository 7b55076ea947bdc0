/*
 * Proxies selected web requests: it declines any request carrying a marker property and records
 * the URL that follows a marker in certain URLs. Later requests whose full URL was recorded are
 * fetched again with HttpWebRequest and streamed back to the loading client in chunks.
 * StartLoading tags a copy of the request and calls SendResponse. SendResponse opens the response,
 * then pulls chunks through ReadNextChunk until it returns null. The static InterceptedUrls set
 * links the decision step to the loading step, while each instance keeps its own response, buffer
 * and byte count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Foundation;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xxxxx_xx____x__xx_x_x_;
namespace LorroTo
{
    public class AppCacheUrlProtocol: NSUrlProtocol
    {
        [Export("canInitWithRequest:")]
        public static bool CanInitWithRequest(NSUrlRequest request)
        {
            // Any request that carries this property is declined at once, before its URL is looked
            // at.
            if (GetProperty(Unscramble(
                "B¼¼Ï¶ßÊØÐºfkcjbpAI!7)$,/-(\u0016\u0017", "Ê¯ÜÀÎ¡ê±¾¦R")
                , request) != null)
            {
                return false;
            }
            var absoluteString = request.Url.AbsoluteString;
            // A URL containing this marker is never loaded by this protocol itself (every path
            // below returns false). It only registers the URL embedded after the marker, for a
            // later request.
            if (absoluteString.Contains(Unscramble(
                "¸«°ò\u0093\u008E\u0090ÖwajaxV\u0005ZM-+", "ì\u0018ýÅH_\u009E")))
            {
                var index = absoluteString.IndexOf(Unscramble(
                      ":jzvD\u0015", "R«k\u009B%\u0099í¾ß"));
                if (index < 0)
                {
                      return false;
                }
                // Unscramble keeps the text's length, so adding the six-character result's length
                // skips a six-character marker. Example: with the marker at index 10, the embedded
                // URL starts at index 16.
                var url = absoluteString.Substring(index + Unscramble(
                    "\u0090ÐÔ¨®ï", 
                    "bK\"ße`ào~ä7kfa\u008F¥").Length);
                if (url.StartsWith(Unscramble(
                    "\u0093w~a\"0\t", "½Z6\u00AD")) 
                 || url.StartsWith(Unscramble(
                     "p{¨ì¸µÈ;:Âh««°¿ý¸ò¨î¸Èsäµ¿à¹«°ã¥àR*", "ØÞ×åI\u0001{¦9Ô¬\u0091ú'+")))
                {
                    // Only embedded URLs with one of the two prefixes are recorded. HashSet.Add on
                    // a URL already present does nothing.
                    InterceptedUrls.Add(url);
                }
                return false;
            }
            // The match is exact and ordinal, so the later request must have the same absolute
            // string as the recorded one, character for character.
            return InterceptedUrls.Contains(absoluteString);
        }
        [Export("canonicalRequestForRequest:")]
        public static NSUrlRequest GetCanonicalRequest(NSUrlRequest request)
        {
            return request;
        }
        public AppCacheUrlProtocol(IntPtr handle)
            : base(handle)
        {
        }
        /// <summary>
        /// 131072 bytes (128 KiB) is both the buffer size and the most one read can return.
        /// </summary>
        const long ChunkSize = 131072;
        private HttpWebResponse _response;
        private byte[] _buffer;
        private void SetHeader(NSMutableDictionary headers,string key, string value)
        {
            headers.SetValueForKey(
                new NSString(value), new NSString(key));
        }
        private long _bytesRead;
        /// <summary>
        /// Resets the byte count and tries to get a response. On any failure it logs and returns
        /// without assigning _response.
        /// </summary>
        private void OpenResponse(string url)
        {
            _bytesRead = 0;
            try
            {
                var webRequest = (WebRequest.Create(url) as HttpWebRequest);
                // WebRequest.Create gives a non-HTTP request for other schemes, such as file:, so
                // the cast yields null.
                if (webRequest == null)
                {
                    Log._x__x_xx__x__xx_xx_xx___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Unscramble("{)::7\r\u0008\u0014\"\u000CéÞöéÑÇÁÅØþë¢«\u008F\u0085\u0082\u0090\u0091$o}nNKATX*$6x*\u0014\u0001~[¢ò\u00A0ê", "Å\u000fJ`ææ­öÚ"), url), 56);
                    return;
                }
                webRequest.MaximumAutomaticRedirections = 10;
                // This limit is in kilobytes, so response headers over 4 KB make GetResponse
                // throw, and the catch below handles it.
                webRequest.MaximumResponseHeadersLength = 4;
                webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                // GetResponse throws a WebException for error statuses, so those also end in the
                // catch rather than giving a response.
                _response = (HttpWebResponse)webRequest.GetResponse();
            }
            catch (Exception ex)
            {
                Log._x__x_xx__x__xx_xx_xx___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Unscramble("ãÕ×Þ²½¹¸°Å\u009E\u0092\u0093qlt7iMI]\u001A5:6?3\u0003K\u0006\u0016\u00A0ãáâòÏÅÐÜ\u009F³¿¸ÑÂÉ\u008BÇ\u0083\u000C-4`\u0013T", "V·ÒÅ<À\u0088ß"), url, ex.Message), 67);
            }
        }
        /// <summary>
        /// Returns a fresh array holding up to ChunkSize bytes of the body. It returns null when
        /// there is no response, at end of stream, or after a read error, and the caller treats
        /// every null as the end.
        /// </summary>
        public byte[] ReadNextChunk()
        {
            int count = -1;
            if (_response == null)
            {
                  return null;
            }
            var stream = _response.GetResponseStream();
            var chunkSize = ChunkSize;

            if (chunkSize <= 0)
            {
                return null;
            }
            // The buffer is allocated once and reused for each read. Reuse is possible because
            // each returned chunk is a separate copy.
            if (_buffer == null)
            {
                _buffer = new byte[ChunkSize];
            }
            try
            {
                // Read may return fewer bytes than asked for. Example: a 300000-byte body can
                // arrive as 131072, 131072 and 37856 bytes, and then 0 at the end.
                count = stream.Read(_buffer, 0, (int)chunkSize);
            }
            catch (Exception ex)
            {
                Log._x__x_xx__x__xx_xx_xx___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Unscramble("û½¯¶ª\u0095\u0081\u0080\u0098ÝwmziDL\u000FBO=\"<>@\u0013\u0001U\u0018ìýÿôðÇÉ\u0094Î°¥Ú÷þ\u009EÜ\u008Eð\")k&c", "Kñ\u0084üâ^ ë¥\u0088,5"), _response.ResponseUri.ToString(), ex.Message), 93);
                count = 0;
                return null;
            }

            if (count > 0)
            {
                _bytesRead += count;
                byte[] chunk = new byte[count];
                for (int i = 0; i < count; i++)
                {
                      chunk[i] = _buffer[i];
                }
                return chunk;
            }
            return null;
        }
        /// <summary>
        /// Builds three headers, the third carrying the method, then answers with either a 200
        /// followed by the body chunks or a bare 404.
        /// </summary>
        private void SendResponse(INSUrlProtocolClient client
                            , string method, string url)
        {
            var headers = new NSMutableDictionary();
            this.SetHeader(headers, Unscramble("ÖýÆÉÀÉì\u008B\u00A0¸©\u0096\u0084\u009EÔ@dcyj\td@P'. ", "0!\u001D)8\u008F\u001E¯Ðú¨\u000C<"), Unscramble("B", "|e2T"));
            this.SetHeader(headers, Unscramble("¼foviR\u0005lYS09=5M&\u0002\u0019\u0013ô§ÙýþÂÈÆÈ", "ñ«åz\u0087"), Unscramble(
                "~R1#\u008aÉK#\t6:;F<ý\u0001A?#\u0006\r\t\u0011ÒÜØÎà×³§~ «rv¯¹", "HE&)\u008EÏY"));
            this.SetHeader(headers, Unscramble("+èäÛÑÖê", "3òIÈCP\u0096"), method);
            bool responseSent = false;
             OpenResponse(url);
              byte[] chunk = null;
            NSData data = null;
            NSHttpUrlResponse response;
              if (_response != null)
              {
                  while (true)
                  {
                      chunk = ReadNextChunk();
                      // The 200 goes out on the first pass, before the first chunk is checked. An
                      // empty body therefore still gets a response before loading finishes.
                      if (!responseSent)
                      {
                            response = new NSHttpUrlResponse(Request.Url, 200, Unscramble(
                                "úüè", "d¸×Ö\u0098\u001AL"), headers);
                            // NotAllowed keeps the URL loading system from storing this response
                            // in its cache.
                            client.ReceivedResponse(this, response, NSUrlCacheStoragePolicy.NotAllowed);
                            responseSent = true;
                      }
                      // End of stream and read errors both land here, and both finish the load
                      // normally.
                      if (chunk == null || chunk.Length < 1)
                      {
                          // Send EOF
                          client.FinishedLoading(this);
                          return;
                      }

                      data = NSData.FromArray(chunk);

                      // Load the data
                      client.DataLoaded(this, data);
                  }
              }
            else
            {
                // Reached when the URL was not HTTP or the request threw, because _response stayed
                // null.
                response = new NSHttpUrlResponse(Request.Url, 404, Unscramble(
                    "ýýë", "¼Æ¤»Ñ½Î"), headers);
                client.ReceivedResponse(this, response, NSUrlCacheStoragePolicy.NotAllowed);
                client.FinishedLoading(this);
            }
        }
        /// <summary>
        /// Derived class must override to begin a protocol-specific load of [Request].
        /// </summary>
        public override void StartLoading()
        {
            var request = this.Request;
            var mutableRequest = (request.MutableCopy() as NSMutableUrlRequest);
            var absoluteString = request.Url.AbsoluteString;
            // Tags a mutable copy of the request with a property. The key and value are scrambled
            // strings.
            NSUrlProtocol.SetProperty(
                  new NSString(Unscramble("uzzs", "\u0080ýÔ\u00AD\u0096ëÊ"))
                  , Unscramble("4¦Éàà\x004'#)", "\x7fJ®óYPg"), mutableRequest);
            // This decoded string becomes the method header value in SendResponse.
            var httpRequest = Unscramble("êâéÌÎÍÔÈª¥¿÷¯\u0082\u008B", "Ú±J´-oA\u001F");
            var client = Client;

            SendResponse(client
                , httpRequest, absoluteString);
        }

        /// <summary>
        /// Derived class must override to stop protocol-specific load of request.
        /// </summary>
        public override void StopLoading()
        {
        }        
        /// <summary>
        /// Static, so URLs recorded by the CanInitWithRequest check are visible to every protocol
        /// instance.
        /// </summary>
        static readonly HashSet<string> InterceptedUrls = new HashSet<string>();
        static readonly ILogger Log = ___x__xxxxxx_x_x_xx_xx.GetLogger(
              Unscramble("T\u007fµ¾¶Ç£ûÝ²è'°¤¹ÍÇ", "\u0089Äo\u0084@$Ù?\u000C\u000E0ø×"));
        /// <summary>
        /// The seed is the sum of the key's first four characters, so a key shorter than four
        /// throws and characters after the fourth are ignored. Since % binds tighter than ^,
        /// character i is XORed with (seed + 7i) % 255. Example: seed 500 and i = 2 give (500 + 14)
        /// % 255 = 4. Applying the same key twice restores the text, and the length never changes.
        /// </summary>
        static string Unscramble(string text,string key)
        {
            char seed = (char)(key[0] + key[1]
                + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i]
                        ^(seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
