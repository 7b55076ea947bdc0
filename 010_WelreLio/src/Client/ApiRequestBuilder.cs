/*
 * Builds signed POST requests for an HTTP API: callers add parameters, byte buffers or streams,
 * then call CreateRequestAsync. Parameters go into the URL query for Query bodies, into form parts
 * for multipart bodies, or into a JSON object otherwise. The finished body is hashed with MD5, and
 * that hash, the method, URL, client id and a UTC timestamp go to RequestSigner.Sign, whose result
 * becomes the Authorization header. Literal strings are stored encoded and decoded by Decrypt each
 * time they are used.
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
        private readonly string _baseUrl;
        private readonly string _path;
        /// <summary>
        /// The body type given here is switched to Multipart later if AddFile or AddStream is
        /// called.
        /// </summary>
        public ApiRequestBuilder(string baseUrl, string path, RequestBodyType bodyType)
        {
            _baseUrl = baseUrl;
            _path = path;
            BodyType = bodyType;
        }

        public System.Guid ClientId { get; set; }
        public RequestBodyType BodyType { get; private set; }

        public string Url
        {
            get
            {
                // Trailing slashes are trimmed from the base and both ends of the path, so slashes
                // the caller adds at the seam do not pile up next to the decoded separator.
                string url = string.Join(Decrypt("\b", "QË-Ü[Ç\x14"), _baseUrl.TrimEnd('/'), _path.Trim('/'));
                // Parameters appear in the URL only for Query bodies; other body types carry them
                // in the content.
                if (BodyType == RequestBodyType.Query && _parameters.Count > 0)
                {
                    // Each value is URL-encoded after JSON serialization, so a string parameter
                    // keeps its JSON quotes in the query.
                    url += Decrypt("¶", "") + string.Join(Decrypt("@", "ôNò0\x01î#¾¶óp\x009D7"), _parameters.Select(parameter =>
                        parameter.Key + Decrypt("\x009F", "tÉº©R|={8ß\x0081Xq")
                        + WebUtility.UrlEncode(parameter.Value)));
                }
                return url;
            }
        }

        /// <summary>
        /// Keys are unique, and values hold JSON text rather than the raw objects.
        /// </summary>
        private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();
        /// <summary>
        /// Each entry is a file name, a buffer and the number of leading buffer bytes to send.
        /// </summary>
        private readonly List<Tuple<string, byte[], int>> _files = new List<Tuple<string, byte[], int>>();
        /// <summary>
        /// Keyed by file name; the streams are read when the content is hashed and sent, so they
        /// must stay open until then.
        /// </summary>
        private readonly Dictionary<string, Stream> _streams = new Dictionary<string, Stream>();

        public ApiRequestBuilder AddParameter(string key, object value)
        {
            // Adding a key again replaces its earlier value.
            _parameters[key] = JsonConvert.SerializeObject(value);
            return this;
        }

        public ApiRequestBuilder AddFile(string fileName, byte[] data, int length)
        {
            // Adding any file forces a multipart body, even if the builder was created for Query.
            BodyType = RequestBodyType.Multipart;
            _files.Add(new Tuple<string, byte[], int>(fileName, data, length));
            return this;
        }

        public ApiRequestBuilder AddStream(string fileName, Stream stream)
        {
            BodyType = RequestBodyType.Multipart;
            // Dictionary.Add throws ArgumentException if the same file name is added twice.
            _streams.Add(fileName, stream);
            return this;
        }

        /// <summary>
        /// XOR cipher: the seed is the sum of the first four key characters, wrapped to 16 bits by
        /// the char cast, and any later key characters are ignored. Character i is XORed with (seed
        /// + 7i) mod 255, so with a seed of 300 the first character uses 45 and the second 52.
        /// Applying it twice with the same key returns the input.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Always uses POST; the content is built once and read in full to compute its hash before
        /// the request is returned.
        /// </summary>
        public async Task<HttpRequestMessage> CreateRequestAsync(Credentials credentials, bool continueOnCapturedContext)
        {
            var method = HttpMethod.Post;
            var request = new HttpRequestMessage(method, Url);
            request.Content = CreateContent();

            var contentStream = await request.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);
            string contentHash;
            using (var md5 = MD5.Create())
            {
                md5.ComputeHash(contentStream);
                // BitConverter gives uppercase hex pairs joined by hyphens; the hash is lowercased
                // and one decoded string is removed from it before signing.
                contentHash = BitConverter.ToString(md5.Hash).ToLower()
                    .Replace(Decrypt("\x001A", ""), "");
            }
            // Rewinds the buffered stream so later readers start from its first byte rather than
            // from where hashing stopped.
            contentStream.Position = 0;

            // One timestamp feeds both the signature and the Date header, so the two always match.
            var date = DateTimeOffset.UtcNow;
            var signature = RequestSigner.Sign(credentials,
                method.ToString().ToUpper(), new Uri(Url),
                ClientId, date, contentHash);

            request.Headers.Date = date;
            request.Headers.Authorization = new AuthenticationHeaderValue(Decrypt("¦»0", "v[+õÙw\x000B\x0010ý!"), signature);
            return request;
        }

        private HttpContent CreateContent()
        {
            // Query bodies get an empty string body, since their parameters are already in the
            // URL.
            if (BodyType != RequestBodyType.Query)
            {
                // Only real files or streams produce multipart content; a Multipart type with
                // neither falls through to the JSON branch below.
                if (_files.Count > 0 || _streams.Count > 0)
                {
                    var multipart = new MultipartFormDataContent();
                    foreach (var parameter in _parameters)
                    {
                        multipart.Add(new StringContent(parameter.Value),
                            Decrypt("ë", "N\x009A\x001BÅö") + parameter.Key
                            + Decrypt("¯", "\x0003ºðÞÈ\x008CH"));
                    }

                    foreach (var file in _files)
                    {
                        // Only the first Item3 bytes of the buffer are sent.
                        var fileContent = new ByteArrayContent(file.Item2, 0, file.Item3);
                        fileContent.Headers.ContentDisposition =
                            new ContentDispositionHeaderValue(Decrypt("ìþêò\x008BÉÕÏ£", ""))
                            {
                                FileName = Decrypt("Í", "") + file.Item1
                            };
                        fileContent.Headers.ContentType = new MediaTypeHeaderValue(Decrypt("RJ1$&5<\x0010\x0002\x001D\x0017¯èíáù×\x0087ÂÌÍ£¬¹", ""));
                        multipart.Add(fileContent);
                    }

                    foreach (var stream in _streams)
                    {
                        // Stream parts use the same disposition form as file parts but their own
                        // decoded content type.
                        var streamContent = new StreamContent(stream.Value);
                        streamContent.Headers.ContentDisposition =
                            new ContentDispositionHeaderValue(Decrypt("óóÑÇ\x009CÜÞ²¬", ""))
                            {
                                FileName = Decrypt("a", "") + stream.Key
                            };
                        streamContent.Headers.ContentType = new MediaTypeHeaderValue(Decrypt("", "jW;Ú"));
                        multipart.Add(streamContent);
                    }

                    return multipart;
                }

                if (_parameters.Count > 0)
                {
                    // The dictionary already holds JSON strings, so values are encoded twice: a
                    // string parameter appears as a JSON string that itself contains quotes.
                    return new StringContent(JsonConvert.SerializeObject(_parameters));
                }
            }

            // Reached for Query bodies and for other bodies with no parameters, files or streams.
            return new StringContent("");
        }
    }
}
