using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Threading.Tasks;

using WelreLio.Common;

namespace WelreLio.Client
{
    public class ApiRequest
    {
        public Guid    ClientId { get; set; }
        public ParameterMode Mode { get; private set; }

        private readonly string _baseUrl;
        private readonly string _path;

        public string Url
        {
            get
            {
                var url = string.Join(Unscramble("Ä", ""), _baseUrl.TrimEnd('/'), _path.Trim('/'));

                if (Mode == ParameterMode.Query && _parameters.Count > 0)
                {
                    url += Unscramble("î", "ÕæÑC\u001F7\u0097Î") + string.Join(Unscramble("\u0015", "*§cýã¯\u008C1K÷Ý"), _parameters.Select(parameter => parameter.Key + Unscramble("æ", "§_\u0017½\u009BÚ6¡gD\u0002\\p¶¹\u009Fé") + WebUtility.UrlEncode(parameter.Value)));
                }

                return url;
            }
        }

        private HttpContent CreateContent()
        {
            if (Mode != ParameterMode.Query)
            {
                if (_files.Count > 0 || _streams.Count > 0)
                {
                    var multipartContent = new MultipartFormDataContent();

                    foreach (var kvp in _parameters)
                        multipartContent.Add(new StringContent(kvp.Value), Unscramble("e", "x\u001FAn¦mÈÚ¿ï") + kvp.Key + Unscramble("\u0089", "Jm\u001DÖ"));

                    foreach (var file in _files)
                    {
                        var fContent = new ByteArrayContent(file.Item2, 0, file.Item3);
                        fContent.Headers.ContentDisposition = new ContentDispositionHeaderValue(Unscramble("`bfv\u000FMQC_", "\u00A0\u0002@#â\u0093ânYÏX")) { FileName = Unscramble("ë", "à\u0003Ò\u0015Àá¸") + file.Item1 };
                        fContent.Headers.ContentType = new MediaTypeHeaderValue(Unscramble("", "'=y\u0084ä\u0088"));

                        multipartContent.Add(fContent);
                    }

                    foreach (var sfile in _streams)
                    {
                        var sfContent = new StreamContent(sfile.Value);
                        sfContent.Headers.ContentDisposition = new ContentDispositionHeaderValue(Unscramble("''=;p\0\n\u0006\u0018", "ø\u0083Qs1c\u0017")) { FileName = Unscramble("\u0098", "") + sfile.Key };
                        sfContent.Headers.ContentType = new MediaTypeHeaderValue(Unscramble("", ""));

                        multipartContent.Add(sfContent);
                    }

                    return multipartContent;
                }
                else if (_parameters.Count > 0)
                {
                    return new StringContent(JsonConvert.SerializeObject(_parameters));
                }
            }

            return new StringContent("");
        }

        public ApiRequest(string baseUrl, string path, ParameterMode mode)
        {
            _baseUrl = baseUrl;
            _path = path;
            Mode = mode;
        }

        private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();

        private readonly List<Tuple<string, byte[], int>> _files = new List<Tuple<string, byte[], int>>();

        private readonly Dictionary<string, Stream> _streams = new Dictionary<string, Stream>();

        public ApiRequest AddParameter(string name, object value)
        {
            _parameters[name] = JsonConvert.SerializeObject(value);

            return this;
        }

        public ApiRequest AddFile(string fileName, byte[] data, int length)
        {
            Mode = ParameterMode.Body;

            _files.Add(new Tuple<string, byte[], int>(fileName, data, length));

            return this;
        }

        public ApiRequest AddStream(string fileName, Stream stream)
        {
            Mode = ParameterMode.Body;

            _streams.Add(fileName, stream);

            return this;
        }

        public async Task<HttpRequestMessage> CreateRequestAsync(ClientCredentials credentials, bool continueOnCapturedContext)
        {
            var method = HttpMethod.Post;

            var request = new HttpRequestMessage(method, Url);
            request.Content = CreateContent();

            string by;

            var stream = await request.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);
            using (var md5Instance = MD5.Create())
            {
                md5Instance.ComputeHash(stream);
                by = BitConverter.ToString(md5Instance.Hash).ToLower().Replace(Unscramble("\u0088", ""), "");
            }
            stream.Position = 0;

            var date = DateTimeOffset.UtcNow;

            var signature = RequestSigner.CreateSignature(credentials, method.ToString().ToUpper(), new Uri(Url), ClientId, date, by);

            request.Headers.Date = date;
            request.Headers.Authorization = new AuthenticationHeaderValue(Unscramble("\u001D\u0012f", "\\,Õê\u001Cæ&"), signature);

            return request;
        }

        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] by = text.ToCharArray();
            for (int index = 0; index < by.Length; index++)
            {
                by[index] = (char)(by[index] ^ ((seed + index * 7) % 255));
            }
            return new string(by);
        }
    }
}
