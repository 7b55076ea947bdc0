/*
 * Assembles a signed POST request from parameters, byte-array files and streams. Url builds the
 * address and, in Query mode, puts the parameters into the query string. BuildContent picks the
 * body: multipart when files or streams exist, otherwise a JSON object of the parameters,
 * otherwise empty. BuildAsync hashes that body with MD5, rewinds it, and passes the hash, the URL,
 * SessionId and the current UTC time to RequestSigner. It then sets the Date and Authorization
 * headers. Adding a file or stream switches Mode to Body for the rest of the builder's life.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Threading.Tasks;
using WelreLio.Core;
using Newtonsoft.Json;

namespace WelreLio.Client
{
    public class ApiRequestBuilder
    {
        /// <summary>
        /// Values are already JSON text, and a repeated name overwrites the earlier value.
        /// </summary>
        private readonly Dictionary<string, string> _parameters = new();
        /// <summary>
        /// Each tuple is the file name, the buffer, and how many bytes from offset 0 to send.
        /// </summary>
        private readonly List<Tuple<string, byte[], int>> _files = new();
        /// <summary>
        /// Keyed by file name, so adding the same name twice makes Dictionary.Add throw.
        /// </summary>
        private readonly Dictionary<string, Stream> _streams = new();
        private readonly string _baseUrl;
        private readonly string _path;
        /// <summary>
        /// Goes into the signature, so it must be set before BuildAsync.
        /// </summary>
        public Guid SessionId { get; set; }

        public ParameterMode Mode { get; private set; }

        public string Url
        {
            get
            {
                // The base loses its trailing slashes and the path loses slashes at both ends
                // before the two are joined. Parameter keys are appended as they are, and only the
                // values are URL-encoded. The URL is rebuilt on every read.
                var url = string.Join(Decode(
                    "E", "©¢PÍ\u0099«î({\u009A"
                ), _baseUrl.TrimEnd('/'), _path.Trim('/'));
                if (Mode == ParameterMode.Query && _parameters.Count > 0) url += Decode(
                    "\u009F", ")/ÞiYL\u0012xYò6kÂ"
                ) + string.Join(Decode("ç", "«^÷¡|2ö"), _parameters.Select((parameter) => {
                    return parameter.Key + Decode(
                        "\u0080", "÷"
                    ) + WebUtility.UrlEncode(parameter.Value);
                }));
                return url;
            }
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, and each character is XORed with
        /// (seed + 7·i) mod 255. For key "ABCD" the seed is 266, giving masks of 11, 18 and 25 for
        /// positions 0, 1 and 2. Because XOR undoes itself, running the result through again with
        /// the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// In Query mode the body is always empty because the parameters travel in the URL. Any
        /// other mode sends multipart when files or streams exist, JSON when only parameters exist,
        /// and empty text otherwise.
        /// </summary>
        private HttpContent BuildContent()
        {
            if (Mode != ParameterMode.Query)
            {
                if (_files.Count > 0 || _streams.Count > 0)
                {
                    var content = new MultipartFormDataContent();
                    foreach (var parameter in _parameters) content.Add(new StringContent(parameter.Value), Decode(
                        "Æ", ",íôÕsD"
                    ) + parameter.Key + Decode(
                        "µ", "*!^í_©9¥2ó"
                    ));
                    // Only the first Item3 bytes of Item2 are sent.
                    foreach (var file in _files) content.Add(new ByteArrayContent(file.Item2, 0, file.Item3)
                    {
                        Headers =
                        {
                            ContentDisposition = new ContentDispositionHeaderValue(Decode(
                                "B", "}ºp\"Cçèº\u0098Z=~S\u0088"
                            ))
                            {
                                FileName = Decode(
                                    "þ", "ï\u0098\u0095À#¯ê\u000Bpo¼"
                                ) + file.Item1
                            },
                            ContentType = new MediaTypeHeaderValue(Decode(
                                "½", "Ì"
                            ))
                        }
                    });
                    // Reads the caller's stream from its current position; the stream itself is
                    // not copied.
                    foreach (var stream in _streams) content.Add(new StreamContent(stream.Value)
                    {
                        Headers =
                        {
                            ContentDisposition = new ContentDispositionHeaderValue(Decode(
                                "-=+\rJ\n\u0014\u0008â", "Z¯¯\u0091÷ÎB\u0003¦°A"
                            ))
                            {
                                FileName = Decode(
                                    "k", "Û\u009Dâîw\u001B^ön\u0002ktQ"
                                ) + stream.Key
                            },
                            ContentType = new MediaTypeHeaderValue(Decode(
                                "óéÐËÇÖÝ·£¾¶ð\u0089\u008E\u0080\u009Ew'blmCLY", "\u0098½íNr"
                            ))
                        }
                    });
                    return content;
                }
                else if (_parameters.Count > 0) return new StringContent(JsonConvert.SerializeObject(_parameters));
            }
            return new StringContent("");
        }

        public ApiRequestBuilder(string baseUrl, string path, ParameterMode mode)
        {
            _baseUrl = baseUrl;
            _path = path;
            Mode = mode;
        }

        public ApiRequestBuilder AddParameter(string name, object value)
        {
            // A string value keeps its JSON quotes, so "abc" is stored as "\"abc\"" and is
            // URL-encoded with those quotes in Query mode.
            _parameters[name] = JsonConvert.SerializeObject(value);
            return this;
        }

        public ApiRequestBuilder AddFile(string fileName, byte[] data, int length)
        {
            // There is no way back to Query mode after a file is added.
            Mode = ParameterMode.Body;
            _files.Add(new Tuple<string, byte[], int>(fileName, data, length));
            return this;
        }

        public ApiRequestBuilder AddStream(string fileName, Stream stream)
        {
            Mode = ParameterMode.Body;
            _streams.Add(fileName, stream);
            return this;
        }

        public async Task<HttpRequestMessage> BuildAsync(ApiCredentials credentials, bool continueOnCapturedContext)
        {
            var method = HttpMethod.Post;
            var request = new HttpRequestMessage(method, Url);
            request.Content = BuildContent();
            string contentHash;
            // The body is read in full to hash it. Position is then reset so the send starts from
            // the first byte again.
            var contentStream = await request.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);
            using (var md5 = MD5.Create())
            {
                md5.ComputeHash(contentStream);
                // BitConverter gives upper-case hex pairs separated by dashes; these are
                // lower-cased and the decoded substring is stripped before signing.
                contentHash = BitConverter.ToString(md5.Hash).ToLower().Replace(Decode(
                    "¯", "ù·eký\u0083&\u0019:V"
                ), "");
            }
            contentStream.Position = 0;
            // The same timestamp goes into both the signature and the Date header, so the receiver
            // can recompute the signature.
            var date = DateTimeOffset.UtcNow;
            // The method name is upper-cased, and the full URL, including any query string, is
            // part of what gets signed.
            var signature = RequestSigner.Sign(credentials, method.ToString().ToUpper(), new Uri(Url), SessionId, date, contentHash);
            request.Headers.Date = date;
            request.Headers.Authorization = new AuthenticationHeaderValue(Decode(
                "\u001D\u0012f", "¬íx6\u008FRþw*\rö"
            ), signature);
            return request;
        }
    }
}
