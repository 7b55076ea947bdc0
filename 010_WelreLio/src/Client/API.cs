/*
 * Builds signed HTTP POST requests for the client API and holds a static list of named server
 * endpoints. An ApiRequest collects parameters, files and streams through chained Add calls. Url
 * and BuildContent turn them into a query string, a JSON body or a multipart body according to
 * ContentMode. BuildRequestAsync then hashes that body and attaches a Date header and an
 * Authorization signature. Separators, header values and server data are produced at run time by
 * each class's private Decode helper.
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

namespace WelreLio.Client {
    /// <summary>
    /// Mutable builder whose Add methods return the same instance; changes made after
    /// BuildRequestAsync do not reach a request already built.
    /// </summary>
    public class ApiRequest {
        private readonly string _baseUrl;
        private readonly string _path;
        /// <summary>
        /// Fed into the signature, so it must be set before BuildRequestAsync.
        /// </summary>
        public System.Guid ClientId { get; set; }

        /// <summary>
        /// Set by the constructor and forced to Multipart by AddFile and AddStream; nothing
        /// switches it back.
        /// </summary>
        public RequestContentMode ContentMode { get; private set; }
        /// <summary>
        /// Trims trailing slashes from the base and both ends of the path before joining them. Only
        /// Query mode with at least one parameter appends the query part, where each value is
        /// URL-encoded but the keys are not.
        /// </summary>
        public string Url { get { string url = string.Join(Decode("r", "ÊÂª%0ß"), new string[] { _baseUrl.TrimEnd('/'), _path.Trim('/') }); if (ContentMode == RequestContentMode.Query && _parameters.Count > 0) { url += Decode("×", "\u0018Í=Åuþ\"ì¸") + string.Join(Decode("¢", "÷2«®\u0017Û\u0014H°õ"), _parameters.Select((KeyValuePair<string, string> parameter) => parameter.Key + Decode("Ý", "»\u009Ch ¸D\u0094e") + WebUtility.UrlEncode(parameter.Value)));  } return url; }  }

        /// <summary>
        /// Outside Query mode, any file or stream selects a multipart body in which every
        /// parameter, file and stream becomes its own part. Each file part sends only the first
        /// Item3 bytes of its buffer.
        /// </summary>
        private HttpContent BuildContent() { if (ContentMode != RequestContentMode.Query) { if (_files.Count > 0 || _streams.Count > 0) { MultipartFormDataContent content = new(); foreach (KeyValuePair<string, string> parameter in _parameters) content.Add(new StringContent(parameter.Value), Decode("¯", "") + parameter.Key + Decode("\u0011", "³\u0002ì\u0090Ù§V")); foreach (Tuple<string, byte[], int> file in _files) { var fileContent = new ByteArrayContent(file.Item2, 0, file.Item3); fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue(Decode("M]K-j*4(\u0002", "\u0008m{:\u009Dó9")) { FileName = Decode("6", "=8\u0010\u0090Ãy8äû\u0084¶TÁ¥\tC") + file.Item1 }; fileContent.Headers.ContentType = new MediaTypeHeaderValue(Decode("", "")); content.Add(fileContent);  } foreach (KeyValuePair<string, Stream> stream in _streams) content.Add(new StreamContent(stream.Value) { Headers = { ContentDisposition = new ContentDispositionHeaderValue(Decode("}M[]\u001AZ$82", "")) { FileName = Decode("\u0015", "JsR%\u0018Ã±\u009CÃ") + stream.Key }, ContentType = new MediaTypeHeaderValue(Decode("", "ÇÕ\u000E'%\u0085¡")) } } );  return content; }
            // Values are already JSON text from AddParameter, so the result is JSON strings
            // holding JSON; for example, a value 5 ends up as "5" inside the object.
            if (_parameters.Count > 0) { return new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(_parameters)); }
             }
            // Query mode, or no parameters, files or streams, yields an empty body that is still
            // hashed and signed.
            return new StringContent(""); }

        private readonly Dictionary<string, string> _parameters = new();
        /// <summary>
        /// Name, buffer and count of leading bytes to send.
        /// </summary>
        private readonly List<Tuple<string, byte[], int>> _files = new();
        private readonly Dictionary<string, Stream> _streams = new();

        public ApiRequest(string baseUrl, string path, RequestContentMode contentMode) {
            _baseUrl = baseUrl;
            _path = path;
            ContentMode = contentMode;
        }

        public ApiRequest AddParameter(string name, object value) {
            // Serializes immediately, so the string a is stored with its quotes; a repeated name
            // overwrites the earlier value.
            _parameters[name] = Newtonsoft.Json.JsonConvert.SerializeObject(value);
            return this;
        }

        public ApiRequest AddFile(string name, byte[] data, int length) {
            ContentMode = RequestContentMode.Multipart;
            _files.Add(new Tuple<string, byte[], int>(name, data, length));
            return this;
        }

        /// <summary>
        /// XORs each character with (seed + index * 7) % 255, where seed is the sum of the key's
        /// first four characters, so the key needs at least four characters. For example, with a
        /// seed of 300, index 2 uses the mask (300 + 14) % 255 = 59.
        /// </summary>
        private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int index = 0; index < chars.Length; index++) chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255); return new string(chars); }

        public ApiRequest AddStream(string name, Stream stream) {
            ContentMode = RequestContentMode.Multipart;
            // Dictionary.Add throws ArgumentException if the name was already added.
            _streams.Add(name, stream);
            return this;
        }

        /// <summary>
        /// Always uses POST. It reads the built content as a stream, MD5-hashes it, and turns the
        /// hash into lowercase hex with the decoded separator removed from BitConverter's output.
        /// </summary>
        public async Task<HttpRequestMessage> BuildRequestAsync(WelreLio.Core.ClientIdentity identity, bool continueOnCapturedContext) { System.Net.Http.HttpMethod method = HttpMethod.Post; HttpRequestMessage request = new(method, Url) {  Content = BuildContent() }; string hash; var body = await request.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext); DateTimeOffset date; string signature; using (var md5 = MD5.Create()) { md5.ComputeHash(body); hash = BitConverter.ToString(md5.Hash).ToLower().Replace(Decode("i", ""), ""); }
            
            // Rewinds the stream that the hash consumed so the body can still be sent; this
            // requires a seekable content stream.
            body.Position = 0;
            // The timestamp is taken once so the Date header and the signed date are identical.
            date = DateTimeOffset.UtcNow;
            // Url is evaluated again here and matches the request URI only if no parameters change
            // in between.
            signature = WelreLio.Core.RequestSigner.CreateSignature(identity, method.ToString().ToUpper(), new Uri(Url), ClientId, date, hash);
            request.Headers.Date = date;
            request.Headers.Authorization = new AuthenticationHeaderValue(Decode("£¼7", "Ã|X_P.ôI"), signature);
            return request; }
    }

    public class ServerEntry {
        public static readonly string DefaultServer = Decode("", "Hhjn²$¯\u0095");

        /// <summary>
        /// Each entry pairs a display name with a URL, both decoded when the class is first
        /// initialized.
        /// </summary>
        public static readonly List<ServerEntry> Servers = new() { new(Decode("[LEVTZ", ""), Decode("J]DG\u0004jc$-\u0016F\u0008\u0019\u0012ãç÷·ÃÈÃ\u009AÏ¦«£»·Ù\u009CÉ¯BXV]Kuyfr\u000C\u000E", "1nÛ¦AwC&\u0005ºÖ6ô\u0084\u0081ËQ±")), new(Decode("±\u0093ln", "J½¶5¸>\u0087!"), Decode("MXGJ{g`!*\u0013E\u0010\u0010îà\u00A0öóÎ\u0085ÂÝÞ´®¼ä\u0093Ô¤¶¬AH@Hv{yyy", "Ô°n1\u0004#ø")), new(Decode(")\u0001\u0018éÍåôõâÃ", "½\u008Cé9U\u0002ë"), Decode("", "")), new(Decode("", ""), Decode("'\")\u0014\u0018HV¯ðùâ²ÄÅÞßÓ£ã·´\u008FÆ\u0083\u0092\u009Ftn|$S\u0014dvl\u0002\t\u0007\t5:&8:¢øóÿÅ\u009AÁÓÚå¹¾\u00AD\u00AD\u0085\u0088É\u0097mgb>kD@\tR1*8q-\u0004Q+", "")), new(Decode("@}vy@_\u0013\u0017a\n&8:", ""), Decode("\u008F\u009A\u0081\u008C>$=nWP\0WU--\u007F;0\u000BB\u001D\u0016ãîõä±ÖÉÒÈ¢\u00A0ð§à°ª\u00A0¾D\\\\BOmeu", "")), new(Decode("0\u001C\u001B\rôâü", ""), Decode("ýè×ÚÂ\u0082\u0090é¹£²\u0096\u009D\u0095\u0085Ðeby4QLQE]-s\"g5)=18ÐØÆËééé", "")), new(Decode("", "îû×\n¶\u0011r"), Decode("", "]üã\u001080IÍ\u0015B")), new(Decode("F~s@C", "¡ÁñºÀ^\u000C\u0006\u0017"), Decode("", "þ`z\u008AíÌù")), new(Decode("ò×\u00A0²\u00A0¸", "Êü%Æ±\u0089I=°"), Decode("ÚÍ´·ôúó\u0094\u009D\u0086ÖajoosM\u0004RWRi>k=\u000B\u000C\u001C\u0013SîéêíÎÚËÅ\u0080\u0090\u008A\u0080\u009E¥³½¡®MEU", "\u00ADÃ\u0080ÀÂ\u0002ÇÝYæ")), new(Decode("ÉñÛ¸", "p]\u009CB+*"), Decode("FAH3p~w,\u0003\u000C\u0006\u0018ê§õõÿÜ\u0082ÐÕ¬ç¼³¼\u0096\u0088\u009AÖrmnd~L\u0005VU,x=4(\n\u001E\u001D\u001DBÒÌÆÜçýããì\u008C\u0082\u0094", ":^Úºl")), new(Decode("zKYWP", "*Tr21Å$\u001B"), Decode(">)\u0010\u001BHV¯ôëôîÀÂ\u009FÁÞ®¢»õ\u0081\u0086\u009DØ\u008DclfxJ\u0016@\nj\u0004\u001E\u0014\u001F5;;$4ÊÌ", "Gï-ñ_")), new(Decode("^y|wUIWS ", "Ñ\u0094\u0082 $e&««Hó"), Decode("õÐßÂ\u0083ïè«»ò\u0094\u0083\u009A\u0091pbj|}\rEC_\u00101$?2M:\0\u0012\u001Dìíÿ\u00A0òÍÎÄÞ¬ä\u0086\u0098²\u00A0«¡¯PY[Wg", "×\u0003\u0004¾")) };
        public ServerEntry(string name, string url) { Name = name; Url = url; }
        /// <summary>
        /// Fixed JSON property names keep serialized entries stable if the properties are renamed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Name")] public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("Url")] public string Url { get; set; }

        private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int index = 0; index < chars.Length; index++) chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255); return new string(chars); }
    }
}
