/*
 * Collects the URL, parameters and file payloads of one API call and turns them into a signed POST
 * HttpRequestMessage. Callers chain AddParameter, AddFile and AddStream, then call
 * BuildRequestMessageAsync, which reads Url and BuildContent and hashes the body with MD5. It
 * passes that hash, KeyId and the current time to RequestSigner for the Authorization header. Mode
 * decides whether parameters travel in the URL (Query) or in the body, and adding any file or
 * stream switches Mode to Multipart.
 */
using Newtonsoft.Json;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using WelreLio.Common;

namespace WelreLio.Client {
    /// <summary>
    /// Represents a packaged HTTP request to be sent.
    /// </summary>
    public class PackagedRequest {
        private readonly string _baseUrl;
        private readonly Dictionary<string, string> _parameters =
            new();
        private readonly string _path;
        /// <summary>
        /// Each entry holds a file name, its buffer and how many bytes from the start of that
        /// buffer to send.
        /// </summary>
        private readonly List<Tuple<string, byte[], int>> _files =
            new();
        /// <summary>
        /// Keyed by file name, so the same name cannot be added twice.
        /// </summary>
        private readonly Dictionary<string, Stream> _streams =
            new();

        /// <summary>
        /// Gets or sets the identifier included in the request signature.
        /// </summary>
        public Guid KeyId { get; set; }

        public PackagedRequest(string baseUrl, string path,
            TransportMode mode) {
            _baseUrl = baseUrl;
            _path = path;
            Mode = mode;
        }

        /// <summary>
        /// Gets the transport mode used to deliver the request.
        /// </summary>
        public TransportMode Mode { get; private set; }

        /// <summary>
        /// Gets the request URL.
        /// </summary>
        public string Url {
            get {
                // Base URL and path have slashes trimmed at the ends that meet, then are joined
                // with a separator returned by Unscramble.
                var url = string.Join(Unscramble("\u0089", "=ÄcAØYÌ2J"), new[]
                {
                    _baseUrl.TrimEnd('/'),
                    _path.Trim('/')
                });

                // Parameters appear in the URL only in Query mode. Each value is the JSON text
                // from AddParameter, URL-encoded, so a string parameter carries its JSON quotes.
                if (Mode == TransportMode.Query &&
                    _parameters.Count > 0)
                    url +=
                        Unscramble("Ó", "") + string.Join(Unscramble("Ì", "\u000Fèøùo\u0008o(Ør"),
                            _parameters.Select(parameter =>
                                parameter.Key + Unscramble(",", "áÍD\u001DlÖQ\u001E") +
                                WebUtility.UrlEncode(parameter.Value)));

                return url;
            }
        }

        public PackagedRequest AddParameter(string name, object value) {
            // Values are stored as JSON text, and adding the same name again replaces the earlier
            // value.
            _parameters[name] = JsonConvert.SerializeObject(value);
            return this;
        }

        public PackagedRequest AddFile(string fileName,
            byte[] data, int length) {
            // Any file forces multipart even if the request was created in Query mode, which also
            // keeps parameters out of the URL.
            Mode = TransportMode.Multipart;
            _files.Add(new Tuple<string, byte[], int>(fileName, data,
                length));
            return this;
        }

        public PackagedRequest AddStream(string fileName,
            Stream stream) {
            Mode = TransportMode.Multipart;
            // Dictionary.Add throws ArgumentException when this file name was already added.
            _streams.Add(fileName, stream);
            return this;
        }

        /// <summary>
        /// Picks the body from Mode and the collected data. Query mode gets an empty body because
        /// its parameters are in the URL. Otherwise, files or streams give multipart content with
        /// each parameter as its own string part, parameters alone give one JSON object, and
        /// nothing gives an empty body.
        /// </summary>
        private HttpContent BuildContent() {
            if (Mode != TransportMode.Query)
                if (_files.Count > 0 || _streams.Count > 0) {
                    MultipartFormDataContent multipart = new();

                    foreach (var parameter in _parameters)
                        multipart.Add(new StringContent(parameter.Value),
                            Unscramble("V", "") + parameter.Key +
                            Unscramble("¶", "\u0093c¶æ54\u0080|\u001B\u0091¥ÁËy·6"));

                    foreach (var file in _files) {
                        // Only the first Item3 bytes of the buffer are sent.
                        ByteArrayContent fileContent = new(file.Item2, 0,
                            file.Item3);
                        fileContent.Headers.ContentDisposition =
                            new ContentDispositionHeaderValue(Unscramble("𤼮", "íF\u00A0\u000Cì[\u0088I\u008D")) {
                                FileName = Unscramble("k", "go T³\u0013Ün\u000E") + file.Item1
                            };
                        fileContent.Headers.ContentType =
                            new MediaTypeHeaderValue(Unscramble(
                                "ÉßÆÑ\u00AD¨³\u00AD\u0089\u0088\u0080Ú\u0093g\u007Fwm\rTZGY\"'", "Akë\u00102J]ÈY("));
                        multipart.Add(fileContent);
                    }

                    foreach (var stream in _streams) {
                        StreamContent streamContent = new(stream.Value);
                        streamContent.Headers.ContentDisposition =
                            new ContentDispositionHeaderValue(Unscramble("=\r\u001B\u001DZ\u001Aäøò", "")) {
                                FileName = Unscramble("¹", "") + stream.Key
                            };
                        streamContent.Headers.ContentType =
                            new MediaTypeHeaderValue(Unscramble("𤼹", "#k5"));
                        multipart.Add(streamContent);
                    }

                    return multipart;
                }
                else if (_parameters.Count > 0)
                {
                    // Serializes the dictionary of already-JSON-encoded values, so each value
                    // becomes a JSON string holding JSON text; AddParameter("n", 5) stores "5" and
                    // yields {"n":"5"}.
                    return new StringContent(JsonConvert.SerializeObject(_parameters));
                }

            return new StringContent("");
        }

        public async Task<HttpRequestMessage> BuildRequestMessageAsync(ApiSettings settings,
            bool continueOnCapturedContext) {
            // Every request is POST whatever Mode is, and the uppercased method name also goes
            // into the signature.
            var method = HttpMethod.Post;

            var request = new HttpRequestMessage(method, Url);
            request.Content = BuildContent();

            string contentHash;

            // The body is read here for hashing, so the hash covers exactly the bytes BuildContent
            // produced.
            using (MD5 md5 = MD5.Create()) {
                var contentStream = await request.Content.ReadAsStreamAsync()
                    .ConfigureAwait(continueOnCapturedContext);
                md5.ComputeHash(contentStream);
                // Hash bytes become lowercase hex, with the string returned by Unscramble removed.
                contentHash = BitConverter.ToString(md5.Hash).ToLower()
                    .Replace(Unscramble("t", "9\u0013ÀL#l"), "");
                // Rewinds the stream the hash just consumed.
                contentStream.Position = 0;
            }

            // One timestamp feeds both the signature and the Date header, so the two agree.
            var date = DateTimeOffset.UtcNow;

            var authorization = RequestSigner.CreateAuthorization(settings,
                method.ToString().ToUpper(), new Uri(Url), KeyId,
                date, contentHash);

            request.Headers.Date = date;
            request.Headers.Authorization =
                new AuthenticationHeaderValue(Unscramble("ÜÍ§", ""), authorization);

            return request;
        }

        /// <summary>
        /// XORs character i with (seed + i * 7) % 255, where seed is the sum of the first four key
        /// characters truncated to char; the modulo binds before the XOR. For key "ABCD", seed is
        /// 65+66+67+68 = 266, so character 0 is XORed with 11 and character 1 with 18. The key must
        /// hold at least four characters.
        /// </summary>
        private static string Unscramble(string value, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
