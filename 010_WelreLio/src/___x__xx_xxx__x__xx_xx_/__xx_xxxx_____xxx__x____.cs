/*
 * Collects a request's parameters, files and streams, then turns them into a signed POST
 * HttpRequestMessage. The stored method value never becomes the HTTP verb; it only decides where
 * parameters go. With the default value they are appended to the URL and the body stays empty.
 * Otherwise they go in the body, as JSON, or as multipart parts once a file or stream is added.
 * Signing hashes the built body with MD5 and passes the hash, date, URL and Guid to a static
 * signer, whose result becomes the Authorization header.
 */
using System.Net.Http.Headers;
using System.Security.Cryptography;
using Newtonsoft.Json;
using WelreLio._x_x___xxx_xx___xxx__x_;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public class __xx_xxxx_____xxx__x____
    {
        private readonly string _baseUrl;

        private readonly string _path;

        /// <summary>
        /// This value is passed unchanged to the signer; nothing in this class sets it, so it must
        /// be assigned before building.
        /// </summary>
        public Guid _xx________x_x_x_xx___x_ { get; set; }

        public _x_x_xx_xx___xxx_xxx_xx_ ___xx__xx_xxx_xx_x_x_x__ { get; private set; }

        /// <summary>
        /// The URL is recomputed on every read, so parameters added later change it. The builder
        /// reads it twice and gets the same string as long as nothing is added in between.
        /// </summary>
        public string _x__x__x___xxx___xxxxx__
        {
            get
            {
                var url = string.Join(DecodeString("^", "mý\u0093r¢ÒC\u008A!"),
                    _baseUrl.TrimEnd('/'), _path.Trim('/'));
                // Only the default method value puts parameters in the query string. Values are
                // already JSON text, so the string a b arrives quoted, and WebUtility.UrlEncode
                // turns it into %22a+b%22. Keys are not encoded.
                if (___xx__xx_xxx_xx_x_x_x__ == default(_x_x_xx_xx___xxx_xxx_xx_)
                    && _parameters.Count > 0)
                {
                    url += DecodeString("J", "Ú=^þ\u008F¤$\n") +
                           string.Join(DecodeString(".", "xòç´Ç¿\u0082ä\u0088ÛRý"),
                               _parameters.Select(new Func<KeyValuePair<string, string>, string>(
                                   (KeyValuePair<string,
                                       string>
                                       pair) =>
                                       pair.Key +
                                       DecodeString("\u0004", "¤[\u009D\u009BfÆØw6") +
                                       System.Net.WebUtility.UrlEncode(pair.Value))));
                }

                return url;
            }
        }

        /// <summary>
        /// Returns an empty StringContent whenever the method is the default, because in that case
        /// the parameters have already gone into the URL.
        /// </summary>
        private HttpContent BuildContent()
        {
            if (___xx__xx_xxx_xx_x_x_x__ != default(_x_x_xx_xx___xxx_xxx_xx_))
            {
                // Any file or stream switches the body to multipart, and then plain parameters are
                // sent as separate string parts instead of JSON.
                if (_files.Count > 0
                    || _streams.Count > 0)
                {
                    var multipart = new MultipartFormDataContent();
                    foreach (var field in _parameters)
                    {
                        multipart.Add(new StringContent(field.Value),
                            DecodeString("/", "") + field.Key +
                            DecodeString("%", "mö¸éªû<ñ\u008A\u001DÕ\u0013¹X"));
                    }

                    foreach (var file in _files)
                    {
                        // Only the first Item3 bytes of the array are sent, so a buffer larger
                        // than its data can be passed.
                        var fileContent = new ByteArrayContent(file.Item2, 0, file.Item3);
                        fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue(
                            DecodeString("\u0011\u0011÷á¾þÀÜÎ", "¥T\u0003z-PO"))
                        {
                            FileName = DecodeString("®", "#=r»%8\u0095î®¥\u0097¢") + file.Item1
                        };

                        fileContent.Headers.ContentType = new MediaTypeHeaderValue(
                            DecodeString("g}dwKJQCW*\"|5\u0002\u001C\n\u0002P÷ÿàüÁÊ", "¼\u00A0XP\u009C¨"));
                        multipart.Add(fileContent);
                    }

                    foreach (var stream in _streams)
                    {
                        // The stream is wrapped, not copied, and is read when the content is sent,
                        // so it has to remain readable until then.
                        var streamContent = new StreamContent(stream.Value);

                        streamContent.Headers.ContentDisposition =
                            new ContentDispositionHeaderValue(
                                DecodeString("ëûéÏ\u0084ÔÖÊ¤", "")) {
                                FileName = DecodeString("³", "") + stream.Key
                            };

                        streamContent.Headers.ContentType = new MediaTypeHeaderValue(
                            DecodeString("!7>95\0\u000B\u0005\u0011\u0010è¢ûøÖÌÄ\u009AÍ±¾¶»\u008C",
                                "ßü¯³h\u0098ý\u008E÷/"));
                        multipart.Add(streamContent);
                    }

                    return multipart;
                }

                // Values are JSON strings already, so they are encoded a second time here: a value
                // of 5 becomes the entry "5", as in {"key":"5"}.
                if (_parameters.Count > 0)
                {
                    return new StringContent(JsonConvert.SerializeObject(_parameters));
                }
            }

            return new StringContent("");
        }

        private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();

        /// <summary>
        /// Each entry holds a file name, its data and the number of bytes to send; duplicate names
        /// are kept.
        /// </summary>
        private readonly List<Tuple<string, byte[], int>> _files = new List<Tuple<string, byte[], int>>();

        private readonly Dictionary<string, Stream> _streams = new Dictionary<string, Stream>();

        public __xx_xxxx_____xxx__x____(string baseUrl, string path,
            _x_x_xx_xx___xxx_xxx_xx_ method)
        {
            _baseUrl = baseUrl;
            _path = path;
            ___xx__xx_xxx_xx_x_x_x__ = method;
        }

        /// <summary>
        /// Stores the JSON form of value, so null becomes the text null and strings keep their
        /// quotes. Adding an existing key replaces its value. Returns this so calls can be chained.
        /// </summary>
        public __xx_xxxx_____xxx__x____ _x_xxx__xx____xx_x__xx_x(string key, object value)
        {
            _parameters[key] = JsonConvert.SerializeObject(value);
            return this;
        }

        /// <summary>
        /// Adding a file forces the method to the value that enables multipart, which also takes
        /// parameters out of the URL.
        /// </summary>
        public __xx_xxxx_____xxx__x____ _______x_xxx_x__x__x_xxx(string fileName, byte[] data,
            int length)
        {
            ___xx__xx_xxx_xx_x_x_x__ = _x_x_xx_xx___xxx_xxx_xx_.__x____xxxxx_xx__x_x_xx;
            _files.Add(new Tuple<string, byte[], int>(fileName, data,
                length));
            return this;
        }

        public __xx_xxxx_____xxx__x____ _x_____xxx_xxxxx____xx_(string fileName, Stream stream)
        {
            ___xx__xx_xxx_xx_x_x_x__ = _x_x_xx_xx___xxx_xxx_xx_.__x____xxxxx_xx__x_x_xx;
            // Dictionary.Add throws ArgumentException if this fileName was already added as a
            // stream.
            _streams.Add(fileName, stream);

            return this;
        }

        /// <summary>
        /// Builds the content, hashes it, then signs it. continueOnCapturedContext only feeds
        /// ConfigureAwait on the single await.
        /// </summary>
        public async Task<HttpRequestMessage> ___x__x_x_x__xx___xxx_x_(
            _______x_xx__xx_x credentials, bool continueOnCapturedContext)
        {
            // The verb is always POST, whatever the stored method is, and the signer receives its
            // upper-case name.
            var httpMethod = HttpMethod.Post;

            var request = new HttpRequestMessage(httpMethod, _x__x__x___xxx___xxxxx__)
            {
                Content = BuildContent()
            };

            string hash;
            Stream body;
            body = await request.
                Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);

            DateTimeOffset date;
            string signature;

            using (var md5 = MD5.Create())
            {
                md5.ComputeHash(body);
                // BitConverter produces upper-case hex pairs with separators, so the text is
                // lower-cased and a decoded separator string is removed before signing.
                hash = BitConverter.ToString(md5.Hash).
                    ToLower().Replace(DecodeString("\u0080", ""), "");
            }

            // Hashing reads the stream to its end, and rewinding lets the body be sent in full.
            body.Position = 0;
            // One timestamp feeds both the signature and the Date header, so the two always match.
            date = DateTimeOffset.UtcNow;
            signature = _xx__xxx_xx_x_____x____.
                _xxx_x_xx_xxxxxxx_xx_x__(credentials,
                            httpMethod.ToString().ToUpper(),
                            new Uri(_x__x__x___xxx___xxxxx__), _xx________x_x_x_xx___x_, date, hash);
            request.Headers.Date = date;
            request.Headers.Authorization = new AuthenticationHeaderValue(
                DecodeString("ZW-", ""), signature);

            return request;
        }


        /// <summary>
        /// This is the same transform as in the URL entry type. The key needs at least four
        /// characters, and each mask is (sum of the first four + 7i) mod 255.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] +
                             key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
