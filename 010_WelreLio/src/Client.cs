/*
 * Builds signed HTTP POST requests for a remote service and hands out client connection objects.
 * ClientConnectionFactory holds the shared credentials, HTTP client factory and data connection
 * manager, resolves the client logic on first use, and passes all of them to each connection it
 * creates. ClientRequestBuilder collects parameters, byte-array files and streams, and puts the
 * parameters either in the query string, a JSON body or a multipart body. It then hashes the body
 * with MD5 and signs the method, URL, client id, date and hash into the Authorization header.
 * ServiceEndpoint holds named URLs, with a static list built at type initialization through its
 * own Decode.
 */
using CalsaVia.Sys;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Threading.Tasks;
using static WelreLio.values;

namespace WelreLio
{
    namespace _x_x___x_xx_xx_xx______x
    {
        /// <summary>
        /// Creates the client connections of the client package
        /// </summary>
        public sealed class ClientConnectionFactory
        {
            /// <summary>
            /// Deferred so the resolver is only called when the first connection is created, not
            /// when the factory is built.
            /// </summary>
            private readonly Lazy<IClientLogic> _clientLogic;
            private readonly ____xx__x__x__x__x._x_______x________x___ _credentials;
            private readonly IHttpClientFactory _httpClientFactory;
            private readonly __x____x_xxxxxx_x___xxx_.IClientDataConnectionManager _dataConnectionManager;

            public ClientConnectionFactory(____xx__x__x__x__x._x_______x________x___ credentials, IHttpClientFactory httpClientFactory, __x____x_xxxxxx_x___xxx_.IClientDataConnectionManager dataConnectionManager, ____xx__x__x__x__x.IDependencyResolver dependencyResolver)
            {
                _credentials = credentials;
                _httpClientFactory = httpClientFactory;
                _dataConnectionManager = dataConnectionManager;

                // Lazy's default thread-safe mode runs this factory at most once on success, so
                // every connection shares one IClientLogic instance.
                _clientLogic = new Lazy<IClientLogic>(() =>
                    dependencyResolver._xx____x_x____xx___xxxx_<IClientLogic>()
                );
            }

            /// <summary>
            /// Each call obtains an HTTP client from _httpClientFactory but reuses the same
            /// credentials, data connection manager and lazily resolved client logic.
            /// </summary>
            public _xx_xxx_x__xxx_x___x_xx_ Create(_xx_x___x_xxxx__xx_x__x.___xxx_x_x_x______x___ connectionInfo, _xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_ options)
            {
                var httpClient = _httpClientFactory.__x__x_xx__xx___x__x__x();
                var clientLogic = _clientLogic.Value;
                return new _xx_xxx_x__xxx_x___x_xx_(httpClient, _credentials, connectionInfo, clientLogic, _dataConnectionManager, options);
            }
        }

        /// <summary>
        /// Builds the signed http requests of the client package
        /// </summary>
        public class ClientRequestBuilder
        {
            /// <summary>
            /// Values are stored as JSON text, so a string parameter keeps its surrounding quotes
            /// both in the query string and in the body.
            /// </summary>
            private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();
            /// <summary>
            /// Each entry holds the file name, the buffer, and how many leading bytes of that
            /// buffer to send.
            /// </summary>
            private readonly List<Tuple<string, byte[], int>> _files = new List<Tuple<string, byte[], int>>();
            /// <summary>
            /// Keyed by file name; Dictionary.Add throws if the same name is added twice.
            /// </summary>
            private readonly Dictionary<string, System.IO.Stream> _streams = new Dictionary<string, System.IO.Stream>();
            private readonly string _baseAddress;
            private readonly string _path;
            /// <summary>
            /// Goes into the signature computed in BuildRequestAsync, so it must be set before that
            /// call.
            /// </summary>
            public Guid ClientId { get; set; }
            public ___x__xxx___xx_xx__ ContentKind { get; private set; }
            public string Url
            {
                get
                {
                    // Trailing slashes are cut from the base address and slashes on both ends of
                    // the path, so exactly one separator joins them.
                    var url = string.Join(Decode("f", "y\u008E_áÇ{Ì©æ+Ä\u000Bì"), _baseAddress.TrimEnd('/'), _path.Trim('/'));
                    // Only in this content kind do parameters go into the URL; keys are appended
                    // as given, and only values are URL-encoded.
                    if (ContentKind == ___x__xxx___xx_xx__.xxx_xx_____xx_ && _parameters.Count > 0)
                        url += Decode("Ï", "ã\u008EW'~\u000E´è") + string.Join(Decode("ö", "aUè1ù\u000Bp)À"), _parameters.Select(parameter => parameter.Key + Decode("Q", "\u0011ÞÊ±p\u0005Ã") + WebUtility.UrlEncode(parameter.Value)));
                    return url;
                }
            }

            /// <summary>
            /// XORs each character with (seed + index * 7) % 255, where seed is the sum of the
            /// first four key characters cut to a char; for a seed of 10, index 2 uses mask 24. The
            /// key needs at least four characters or it throws, and since XOR undoes itself,
            /// running the result through again with the same key restores the input.
            /// </summary>
            static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]); var chars = text.ToCharArray();
                for (int index = 0; index < chars.Length; index++) { chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255); }
                return new string(chars);
            }

            /// <summary>
            /// With the query-string kind the body is always empty. Otherwise any file or stream
            /// forces a multipart body, parameters alone become a JSON object, and nothing at all
            /// gives an empty body.
            /// </summary>
            private HttpContent BuildContent()
            {
                if (ContentKind != ___x__xxx___xx_xx__.xxx_xx_____xx_)
                {
                    if (_files.Count > 0 || _streams.Count > 0)
                    {
                        var content = new MultipartFormDataContent();
                        foreach (var parameter in _parameters)
                            content.Add(new StringContent(parameter.Value), Decode("Ù", "âiHg") + parameter.Key + Decode("¹", xxxx));
                        foreach (var file in _files)
                        {
                            // Only the first Item3 bytes of the buffer are sent, so a longer,
                            // partly filled buffer can be passed.
                            var fileContent = new ByteArrayContent(file.Item2, 0, file.Item3);
                            fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue(Decode("\u0015\u0015óå¢òüÐÊ", ">2\u000CöÚ`kcM)¯\u0090\u0094\u0006»æ")) { FileName = Decode("c", "¸[+\u0004#.øÚù+ï") + file.Item1 };
                            fileContent.Headers.ContentType = new MediaTypeHeaderValue(Decode(xxxx, xxxx));
                            content.Add(fileContent);
                        }
                        foreach (var stream in _streams)
                        {
                            var streamContent = new StreamContent(stream.Value);
                            streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue(Decode("òôÐÄ\u009DÓß±\u00AD", ".eKµ\u0010Cç9\u0019")) { FileName = Decode("\u001B", xxxx) + stream.Key };
                            streamContent.Headers.ContentType = new MediaTypeHeaderValue(Decode("OEL/#29+\u000F\u0002\u001ATíêäòê\u0088ßÇÈ¤©¢", xxxx));
                            content.Add(streamContent);
                        }
                        return content;
                    }
                    else if (_parameters.Count > 0)
                        return new StringContent(JsonConvert.SerializeObject(_parameters));
                }
                // An empty body still gets hashed and signed in BuildRequestAsync.
                return new StringContent("");
            }

            public ClientRequestBuilder(string baseAddress, string path, ___x__xxx___xx_xx__ contentKind)
            {
                _baseAddress = baseAddress;
                _path = path;
                ContentKind = contentKind;
            }

            /// <summary>
            /// Repeating a name overwrites the earlier value rather than adding a second one.
            /// </summary>
            public ClientRequestBuilder AddParameter(string name, object value)
            {
                _parameters[name] = JsonConvert.SerializeObject(value);
                return this;
            }

            /// <summary>
            /// Changing ContentKind here affects both Url and BuildContent, so files added after
            /// parameters still move those parameters according to the new kind.
            /// </summary>
            public ClientRequestBuilder AddFile(string fileName, byte[] data, int length)
            {
                ContentKind = ___x__xxx___xx_xx__._xxxxxxx_xx_x_xxx_x_x_xx;
                _files.Add(new Tuple<string, byte[], int>(fileName, data, length));
                return this;
            }

            /// <summary>
            /// The stream is read when the content is hashed and again when the request is sent, so
            /// it must support seeking back to the start.
            /// </summary>
            public ClientRequestBuilder AddStream(string fileName, System.IO.Stream stream)
            {
                ContentKind = ___x__xxx___xx_xx__._xxxxxxx_xx_x_xxx_x_x_xx;
                _streams.Add(fileName, stream);
                return this;
            }

            /// <summary>
            /// Always builds a POST. The body is built first because its hash is part of the
            /// signature, and the same date value is used in both the signature and the Date
            /// header.
            /// </summary>
            public async Task<HttpRequestMessage> BuildRequestAsync(____xx__x__x__x__x._x_______x________x___ credentials, bool continueOnCapturedContext)
            {
                var method = HttpMethod.Post;
                var request = new HttpRequestMessage(method, Url);
                request.Content = BuildContent();
                string contentHash;
                // The content is read completely here so the MD5 hash covers exactly the bytes
                // that will be sent.
                var contentStream = await request.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);
                using (var md5 = MD5.Create()) { md5.ComputeHash(contentStream); contentHash = BitConverter.ToString(md5.Hash).ToLower().Replace(Decode(" ", "ö±Ì\u0097ùù\u0088¸"), xxxx); }
                // Rewinds the stream after hashing so the body is sent from the beginning; without
                // this the request would go out with an exhausted stream.
                contentStream.Position = 0;
                var date = DateTimeOffset.UtcNow;
                // Url is recomputed here and must match the request URI, which holds as long as
                // the builder is not changed between these calls.
                var signature = ____xx__x__x__x__x._xxx_xx____x__xx__xx___x._xx__xx_______x_xx_xx_x_(credentials, method.ToString().ToUpper(), new Uri(Url), ClientId, date, contentHash);
                request.Headers.Date = date;
                // The signature string becomes the header parameter under the scheme name produced
                // by Decode.
                request.Headers.Authorization = new AuthenticationHeaderValue(Decode("ez\u000E", "w¢\u0005\u0012Éw¦S~Ad"), signature);
                return request;
            }
        }

        public class ServiceEndpoint
        {
            [JsonProperty("Name")]
            public string Name { get; set; }
            [JsonProperty("Url")]
            public string Url { get; set; }
            public ServiceEndpoint(string name, string url) { Name = name; Url = url; }
            /// <summary>
            /// Same algorithm as ClientRequestBuilder.Decode, kept private to this class.
            /// </summary>
            private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); var chars = text.ToCharArray(); for (int index = 0; index < chars.Length; index++) { chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255); } return new string(chars); }
            /// <summary>
            /// Computed once at type initialization; an exception in Decode here would make the
            /// whole type unusable.
            /// </summary>
            public static readonly string DefaultName = Decode(xxxx, "tþÉâ8ìv");
            /// <summary>
            /// A public, mutable static list shared by all callers, built once when the type is
            /// first used; each name and URL is produced by Decode with its own key.
            /// </summary>
            public static readonly List<ServiceEndpoint> Endpoints = new List<ServiceEndpoint> { new ServiceEndpoint(Decode("ø©¢³·\u0087", "t\u000C|ÂNq7"), Decode("</\u0016\u0019JXQòûä´ÆÇÀÑÑ¡å±¶\u008DÈ\u009D\u0090\u009Dvhz&Q\u001Aztn\u0004\u000F\u0005\u000B\u000B4$:<", "\u0015×\u008F×u«=*1")), new ServiceEndpoint(Decode("ÍÿóÃ", xxxx), Decode("belo\u001C\u0002\u001BL5>~57\u000B\u000B]\u0019îå\u00A0åøÅÙÑÑÿ¶ó\u0081\u009D±\u00AD´¬SS\\\\Rd", "Mñº\u0010Ë¸¼Ûº")), new ServiceEndpoint(Decode("`^QR\u00042->\u001B\u000C", "fa\u001D?½iµÇ+rÒ\u008C¼\u001F"), Decode(xxxx, xxxx)), new ServiceEndpoint(Decode(xxxx, "¬\u0086R\u0080nê"), Decode("\u0085\u0080\u008Fsy+70QZC\u0015%&?02\0B\u0010\u0015ì§üóüÖÈÚ\u0086±ú\u009A\u0094\u008E¤¯¥«TUG[[\u0005YP^Z{\"2=D\u001A\u001F\u0002\u000Cæé®öÏÅÜ\u0090É¦¦ï°\u0093\u0084\u0086Ó\u008Fe6J", xxxx)), new ServiceEndpoint(Decode("{T! +&|NJ3\u0011\u0011á", "°[~§y\u0080\u0099ÏØ\u000C"), Decode("3\u0016\u001D\0MQªûäí\u008FÊÆØÚê¨½´Ï\u008E\u0083\u0094\u009Bax=jEF\\VT|;l\u000C\u001E4*1/ÑÝÂÞÐâ", "p³ZÜ")), new ServiceEndpoint(Decode("áËª¾¥½\u00AD", "Ã\u0019\u0017ÁJ:;CU\u0005¥ê~D"), Decode(xxxx, "èÖ1Í\\¤\u008DY\u0006\u0095X¦g")), new ServiceEndpoint(Decode(xxxx, "Q~`'½Ê<"), Decode(xxxx, "9¾G\u0096_Øþ\u00AD¦z")), new ServiceEndpoint(Decode("+íæ÷ö", xxxx), Decode(xxxx, xxxx)), new ServiceEndpoint(Decode(xxxx, "C¹/µmÒ\u0083\u0004"), Decode("\u000E\u0019\0\u000B¸¦¿àéÒ\u0082Ò×\u00A0²\u00A0¸ó\u0087\u0084\u009FÖr7i\u007FxHO\u001FR%>9:.\u0007\u0019L,>ÔÊÑÏñýâþð\u0082", xxxx)), new ServiceEndpoint(Decode("¾\u00A0\u0088\u0089", "Ç\u008CÄÂÝÇõÃüK"), Decode("ylkV\u0017\u001B\u00141,1%=\rB\u0016\u0018àñ¡õòÉ\u0084ÁÜ¡µ\u00AD½ó\u0090\u008F\u0090\u008Aco qpO\u0015BYK/98>_=1%9ÀØÀÎóááñ", "Úz7\u0084 Å\u00A0HÉWò")), new ServiceEndpoint(Decode(xxxx, "\u0007\u00A0\u000C.Ò?\u008DvÌç¬\u000El"), Decode("¡¤£®ßÃÜ\u0089ghbtv\u000BURR.'a52\tD\u0001\u001Cáõíý£Ó\u0097åùí\u0081\u0088\u0080\u0088¶»¹¹¹", "à£öN¼\t")), new ServiceEndpoint(Decode("rEXS1-+?<", "\u0019ÝQÜÉ3½Ð"), Decode(xxxx, xxxx)) };
        }
    }
}
