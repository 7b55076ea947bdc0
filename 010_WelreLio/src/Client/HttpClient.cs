using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelreLio.Client.Data;
using WelreLio.Client.Api;
using WelreLio.Core;

namespace WelreLio.Client
{
    /// <summary>
    /// Http Client builder to call brain
    /// </summary>
    public sealed class BrainHttpClientBuilder
    {
        /// <summary>
        /// Resolved only on first access through Value, so building this object does not ask the
        /// resolver for ClientServices; the first CreateRequest call does, and every later request
        /// reuses that one instance.
        /// </summary>
        private readonly Lazy<ClientServices> _clientServices;
        private readonly BrainService _brainService;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IClientDataConnectionManager _connectionManager;

        /// <summary>
        /// Http client connection manager to call brain
        /// </summary>
        public BrainHttpClientBuilder(BrainService brainServiceToUse, IHttpClientFactory httpClientFactory, IClientDataConnectionManager connectionManager, IDependencyResolver dependencyResolver)
        {
            _brainService = brainServiceToUse;
            _httpClientFactory = httpClientFactory;
            _connectionManager = connectionManager;
            _clientServices =
                new Lazy<ClientServices>(() => dependencyResolver.Resolve<ClientServices>());
        }

        /// <summary>
        /// Creates a new Http request
        /// </summary>
        public ApiRequest CreateRequest(ApiMethod method, ApiOptions options) {
            // Each request gets its own client from the factory, while the services, brain
            // service, connection manager and options are shared by all requests.
            var httpClient = _httpClientFactory.CreateClient();
            var services = _clientServices.Value;
            return new ApiRequest(httpClient, _brainService, method, services, _connectionManager, options);
        }
    }

    /// <summary>
    /// Http request
    /// </summary>
    public class BrainHttpRequest
    {
        /// <summary>
        /// Joined with _relativePath in Url after trailing slashes are trimmed from this one and
        /// both ends are trimmed from the relative path, so a base of "api/" with a path of "/x/"
        /// gives "api" and "x".
        /// </summary>
        private readonly string _baseUrl;
        private readonly string _relativePath;

        /// <summary>
        /// Request id of this request, it will be used to identify the logs and the exception so we can track who does what
        /// </summary>
        public Guid RequestId { get; set; }
        
        /// <summary>
        /// The method type
        /// </summary>
        public RequestMethod Method { get; private set; }

        /// <summary>
        /// URL calculated
        /// </summary>
        public string Url =>
            string.Join(Decode("\u0007", "\u0089øü¨áB¹N\u0013µÞç²V°\u00A0\u00AD°V\u0011I³\u001F"), _baseUrl.TrimEnd('/'),
                _relativePath.Trim('/')) + (Method == RequestMethod.Get &&
                                                    _parameters.Count > 0
                ? Decode("æ", "") + string.Join(Decode("\u0087", "fÈf\u000C=z\u001CY"), _parameters.Select(parameter =>
                      parameter.Key + Decode("\u0097", "fà*9<\u0008}·") +
                      System.Net.WebUtility.UrlEncode(parameter.Value)))
                : "");

        /// <summary>
        /// Picks the body from the request state: an empty body for GET, multipart when any file or
        /// stream was added, otherwise the parameter dictionary as one JSON object, or an empty
        /// body if there are no parameters.
        /// </summary>
        private HttpContent BuildContent() {
            if (Method == RequestMethod.Get) return new StringContent("");
            // AddData and AddStream both switch Method to Post, so this branch is reached only
            // after one of them has been called.
            if (_files.Count > 0 || _streams.Count > 0) {
                var multipart = new MultipartFormDataContent();
                // In multipart mode the parameters become string parts of the form instead of
                // query pairs, and each value is still the JSON text stored by AddParameter.
                foreach (var parameter in _parameters)
                    multipart.Add(
                        new StringContent(parameter.Value), Decode("Ã", "H¤<¸Àg®") + parameter.Key + Decode("\u0015", ""));
                foreach (var file in _files) {
                    // Only the first file.Item3 bytes are sent, starting at offset 0, so a buffer
                    // larger than its data can be passed with its used length.
                    var fileContent = new ByteArrayContent(file.Item2, 0, file.Item3);
                    fileContent.Headers.ContentDisposition =
                        new ContentDispositionHeaderValue(Decode("yI_Y\u0016&($6", "")) {
                            FileName = Decode("|", "»§l\u008C,mF\u0011©") + file.Item1
                        };
                    fileContent.Headers.ContentType = new MediaTypeHeaderValue(Decode("vnU@ZY <&93K\u0004\u0011\råó£æèÑÏÐÕ", "Áñ|æ2"));
                    multipart.Add(fileContent);
                }

                foreach (var stream in _streams) {
                    // The stream is read from its current position when the content is serialized,
                    // and it is handed over as is rather than copied.
                    var streamContent = new StreamContent(stream.Value);
                    streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue(Decode("prVF\u001F]!3/", "Wz#!n!¶þNX\u0085w")) {
                        FileName = Decode("c", "\u001637Â\u0083û]") + stream.Key
                    };
                    streamContent.Headers.ContentType = new MediaTypeHeaderValue(Decode("oelOCRYK/\":t\r\n\u0004\u0012\n¨ÿçèÄÉÂ", "ycð@D¨\u0010\u008F9¤"));
                    multipart.Add(streamContent);
                }

                return multipart;
            }

            // For a POST with parameters {"a": "1"} stored as JSON text, the body is the
            // dictionary serialized again, so each value appears as an escaped JSON string.
            return _parameters.Count > 0 ? new StringContent(JsonConvert.SerializeObject(_parameters)) : new StringContent("");
        }

        /// <summary>
        /// Values are JSON text, not raw values; Url appends them as query pairs only for GET,
        /// URL-encoding each value.
        /// </summary>
        private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();
        /// <summary>
        /// Each entry holds the part file name, the byte buffer and the number of bytes to send;
        /// duplicate names are kept as separate parts.
        /// </summary>
        private readonly List<Tuple<string, byte[], int>> _files = new List<Tuple<string, byte[], int>>();
        /// <summary>
        /// Keyed by file name, so adding a second stream with the same name throws from
        /// Dictionary.Add.
        /// </summary>
        private readonly Dictionary<string, Stream> _streams = new Dictionary<string, Stream>();

        /// <summary>
        /// Initialize the http request
        /// </summary>
        public BrainHttpRequest(string baseUrl, string relativePath, RequestMethod method) {
            _baseUrl = baseUrl;
            _relativePath = relativePath;
            Method = method;
        }

        /// <summary>
        /// Add a parameter in the URL, with url encoding.
        /// </summary>
        public BrainHttpRequest AddParameter(string name, object value) {
            // Serializing first means a string is quoted: AddParameter("q", "abc") stores
            // "\"abc\"", which becomes %22abc%22 in a GET query; a repeated name overwrites the
            // earlier value.
            _parameters[name] = JsonConvert.SerializeObject(value);
            return this;
        }

        /// <summary>
        /// Add UTF8 data to the payload (used only with POST method)
        /// </summary>
        public BrainHttpRequest AddData(string fileName, byte[] data, int length) {
            // Setting Post here also turns off query parameters in Url, so parameters added before
            // or after this call go into the multipart body.
            Method = RequestMethod.Post;
            _files.Add(new Tuple<string, byte[], int>(fileName, data, length));
            return this;
        }

        /// <summary>
        /// Add data to the payload  (used only with POST method)
        /// </summary>
        public BrainHttpRequest AddStream(string fileName, Stream stream) {
            Method = RequestMethod.Post;
            _streams.Add(fileName, stream);
            return this;
        }

        /// <summary>
        /// Consutrct the link to welrelio with the header
        /// </summary>
        public async Task<HttpRequestMessage> BuildAsync(BrainService brainService, bool continueOnCapturedContext) {
            // The message method and the method name given to the signer are both taken from this
            // value, not from Method, so the two always agree.
            var httpMethod = HttpMethod.Post;

            var request = new HttpRequestMessage(httpMethod, Url);
            // The content must be built before hashing, because the hash and the signature cover
            // exactly these bytes.
            request.Content = BuildContent();
            string contentHash;
            using (var md5 = MD5.Create()) {
                var contentStream = await request.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);
                md5.ComputeHash(contentStream);
                // BitConverter.ToString gives upper-case hex pairs with separators; lower-casing
                // and stripping the decoded separator yields one lower-case hex string.
                contentHash = BitConverter.ToString(md5.Hash).ToLower().Replace(Decode("\u0005", "}\n\u0003\u009DæÏ"), "");
                // The hash read the stream to its end; rewinding it lets the same content be sent,
                // and without this the body could be sent empty.
                contentStream.Position = 0;
            }


            // One timestamp is used both for the signature and the Date header, so the receiver
            // can recompute the signature from the header.
            var date = DateTimeOffset.UtcNow;
            var signature = RequestSigner.ComputeSignature(brainService,
                httpMethod.ToString().ToUpper(), new Uri(Url), RequestId, date, contentHash);
            request.Headers.Date = date;
            request.Headers.Authorization = new AuthenticationHeaderValue(Decode("ÔÅ¿", "se\u0083$ý!\u00931ë»L\u0084ÓÉé"), signature);
            return request;
        }

        /// <summary>
        /// Reverses a character-wise XOR: the seed is the sum of the first four key characters,
        /// kept as a char so the sum wraps at 65536, and each character at index i is XORed with
        /// (seed + 7i) % 255; with a seed of 100, indexes 0, 1 and 2 use 100, 107 and 114.
        /// </summary>
        private static string Decode(string value, string key) {
            // Only the first four key characters affect the result, so keys that differ only after
            // them decode the same way.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^
                                  (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }

    public class ServerEndpoint {
        /// <summary>
        /// Name
        /// </summary>
        [JsonProperty("Name")]
        public string Name { get; set; }

        /// <summary>
        /// URL
        /// </summary>
        [JsonProperty("Url")]
        public string Url { get; set; }

        /// <summary>
        /// Constructor to initialize the object
        /// </summary>
        public ServerEndpoint(string name, string url) {
            Name = name;
            Url = url;
        }

		/// <summary>
		/// Same XOR routine as in BrainHttpRequest; applying it twice with the same key gives back
		/// the input.
		/// </summary>
		private static string Decode(string value, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^
                                  (seed + i * 7) % 255);
            }

            return new string(chars);
        }
        /// <summary>
        /// Static fields are initialized in textual order the first time the type is used, so every
        /// name and URL below is decoded once and then reused.
        /// </summary>
        public static readonly string DefaultName = Decode("", "");

        /// <summary>
        /// A shared mutable list, so any code that adds or removes entries changes it for all
        /// callers.
        /// </summary>
        public static readonly List<ServerEndpoint>
            KnownServers = new List<ServerEndpoint> {
                new ServerEndpoint(Decode("Ef\u007Fpr@", "î¿Xú\u009B\u0091ò"), Decode("HSZE\u0006le&/(H\n\u001B\u0014ååõ¹ýÊÁ\u009CÉ¤©½µµÛ\u009AÏ\u00AD@ZHSIw\u007F`p\u000E\0", "¨±nWÎÀ\u0008\u0094")),
				new ServerEndpoint(Decode("ãÁÁÑ", ""), Decode("^I0;hvO\u0010\u0019\u0002Ráãÿÿ±ÅÂÙ\u0094±¬±¥½\u008DÓ\u0082ÇVHBP[q\u007Fgh\u0008\u0006\u0008", "\u0003Ï«·\u007FK¥þ")),
				new ServerEndpoint(Decode("", "¹v2æÃ\""), Decode("L_FI3}az8\u0016\t\u001A\u001C\nåæóô\u008CÊßÚ\u0091ú½î\u008E\u00A0º¨³©VXASoo", "«lã(\u0097\u0019Ð")),
				new ServerEndpoint(Decode("E~{FM\\\u0016\u0010d\u000C=6\u0007\u000B\u000B", "(b\u0095ë1\u0011kX"), Decode("", "\u007F\u0099ì2õ)¦")),
				new ServerEndpoint(Decode("õ®«¶½¬ÆÀÔ¹jdv", "ÝCSHüE¬CÕ#ÝÕ\u0095¡"), Decode("\u0086\u0081\u0088t1=6WPY\u001B^*$6v<\t\0[\u0012ïè÷òí\u008AßÖÛ³«§é¬Ù¿³«FM[EIvb|~", "")),
				new ServerEndpoint(Decode("P|{mTB\\", ""), Decode("äçîÑÛ\u0095\u0099\u0092°¼»\u00AD\u0094\u0082\u009CÛ\u009Fkf=jEF\\VT|;l\u000C\u001E4*1/ÑÝÂÞÐâ", "")),
				new ServerEndpoint(Decode("êÕ´\u009Cº´¸", ""), Decode("vQXCI{g`!*\u0013E\u000B\u0016õóû÷ù\u008DÉÞÕ\u0090´¨§®\u008E\u009D\u0083È\u008DclfxJvAB[75n\u000E :(3)×ßÀÐîà", "")),
				new ServerEndpoint(Decode("", ""), Decode("ÌßÆÉúèá£µ\u008E\u008F\u009EÖchc:oFKC[Wy<i\u000F#;72*ÖØÁÓïï", "")),
				new ServerEndpoint(Decode("íÞÛ»§¡", "m÷Òtk^Í\u008D"), Decode("×²¹¤áÍÆ\u0087\u0080\u0089(lyzXF^\u0019]*!|)^\u000E\u0006\u0013\u0011à¦ùüÙÐÁÇØ°÷\u0085\u0099\u008D¡¨\u00A0¨WXXVX", "_Ù¯Öu½4")),
				new ServerEndpoint(Decode("", ""), Decode("àûâí\u009E\u0084\u009DÊ¥¦¼¶´Í\u008F\u0093\u0099y)mzq\u000CYTYM%%{(\u0007\u0008\u0002\u0014\u0016«èÿö\u009EÛÎÂÔ°§·ä´¦¼²¹PXFKiii", "")),
				new ServerEndpoint(Decode("zKYWP", ""), Decode("j}dg$\n\u0003@_ :,>s\u001D\n\u001A\u0016ï©íúñ\u008CÙÔÙÍ¥¥ë«ß½±¥¹CYGOp`~p", "")),
				new ServerEndpoint(Decode("LKBYG[!%2", "Ð\u0097w;\u009F"), Decode("ÆÁÈ³ðþ÷º\u0088Ã\u0083\u0092hca}{OL\u001AT0.\u007F 7\u000E\u0005\\)ñíìÿüÈ\u0091áÜ¡µ\u00AD½ó·«£¿ES]ANjdv", "$<õXLI\u000C"))
			};

	}
	
	/// <summary>
	/// Client data connection
	/// </summary>
	public abstract class ClientDataStore {
		/// <summary>
		/// Makes LoadDefaults run at most once per instance, on the first Get or Set; Remove and
		/// TryRead do not trigger it.
		/// </summary>
		private bool _initialized;
        private readonly IClientDataConnectionManager _connectionManager;

		/// <summary>
		/// Caches typed values by key; Get reads only this cache, while Set and Remove write
		/// through to the store first.
		/// </summary>
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public ClientDataStore(IClientDataConnectionManager connectionProvider) {
			_connectionManager = connectionProvider;
		}

		/// <summary>
		/// Implementations are expected to call LoadValue or LoadObject for each key, because Get
		/// finds only keys present in the cache.
		/// </summary>
		protected abstract void LoadDefaults();

		/// <summary>
		/// Reads the store directly and skips the cache, so it sees values written by other
		/// connections but never fills _values.
		/// </summary>
		protected bool TryRead<T>(string key, out T value) {
			var found = false;
			string json;
			using (var connection = _connectionManager.OpenConnection()) {
				// A missing key is treated the same as an empty stored string, which counts as not
				// found.
				json = connection.GetValue(key) ?? "";
				if (json != "") {
					found = true;
                }
			}

			if (!found) {
				value = default;
				return found;
			}

			try {
				// Failed deserialization is logged together with the key and the raw JSON, and
				// value falls back to the default of T.
				value = JsonConvert.DeserializeObject<T>(json);
			} catch (Exception ex) {
				Log.Error(WelreLio.Sys.Logging.LogFormatter.Format(
                    Decode("¶\u0096\u0097jhp;VF\u0010S[6)!3\u0000\u0004\u0006\u000C\u0018¤ýóõÕÂ\u008EÓÓ±ê", "\u0009îI¯\u000B") + 
                    key + Decode("^W,äû³ìÀÄÚÓ\u0087ÎæÿôÍÊÃØÑ)&?4\r\n\u0003\u00186", "\u001B×\u0010m\u0081") + json + Decode("", "Vj<Ï:y{") + string.Format("{0}", ex)), 41);

				value = default;
				return found;
			}

			return found;
		}

		protected T Get<T>(string key) {
			if (!_initialized) {
				_initialized = true;
				LoadDefaults();
			}

			// Throws KeyNotFoundException for a key LoadDefaults never loaded, and
			// InvalidCastException when T differs from the cached type.
			return (T) _values[key];
		}
		private static string Decode(string value, string key) {
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = value.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^
								  (seed + i * 7) % 255);
			}

			return new string(chars);
        }

		/// <summary>
		/// Saves to the store before updating the cache, so if the write or SaveChanges throws, the
		/// cached value stays unchanged.
		/// </summary>
		protected void Set(string key, object value) {
			if (!_initialized) {
				_initialized = true;
				LoadDefaults();
			}

			using (var connection = _connectionManager.OpenConnection()) {
				connection.SetValue(key, JsonConvert.SerializeObject(value));
				connection.SaveChanges();
			}

			_values[key] = value;
		}

		/// <summary>
		/// Storing null clears the persisted value; the cache then holds null, so Get of a value
		/// type for this key fails when the null is cast.
		/// </summary>
		protected void Remove(string key) {
			using (var connection = _connectionManager.OpenConnection()) {
				connection.SetValue(key, null);
				connection.SaveChanges();
			}

			_values[key] = null;
		}

		protected void LoadValue<T>(string key, T defaultValue) where T : struct {
			string json;
			using (var connection = _connectionManager.OpenConnection()) {
				json = connection.GetValue(key) ?? "";
			}
			try {
				// Deserializing into a nullable lets a missing key, read as empty text and giving
				// null, fall back to defaultValue; LoadValue("count", 5) with nothing stored
				// caches 5.
				var value = JsonConvert.DeserializeObject<T?>(json);
                _values[key] = value ?? defaultValue;
			} catch (Exception ex) {
				Log.Error(WelreLio.Sys.Logging.LogFormatter.Format(
                    Decode("¾anbpx\u0003^^\u0018[#>1)\u000B\u0008\u001C\u001E\u0004à¬åûÍÝÊ\u0096Û«¹ò", "×à¾\u0081\u0096]") +
                    key + Decode("Ö Uob<UK]MZ|GyvOD]ZS¨¡¾·\u008C\u0085\u0082\u009B\u0090Î", "âkÚÏÄ\u0085t\u0014jGüßì&ùN") + json + Decode("", "") + string.Format("{0}", ex)), 110);
				// Bad stored JSON is logged and replaced by the default in the cache only; the
				// store keeps the bad text until Set overwrites it.
				_values[key] = defaultValue;
			}
		}

		/// <summary>
		/// Same flow as LoadValue for reference types, where a null result from deserializing also
		/// becomes defaultValue.
		/// </summary>
		protected void LoadObject<T>(string key, T defaultValue) where T : class {
			string json;
			using (var connection = _connectionManager.OpenConnection()) {
				json = connection.GetValue(key) ?? "";
			}
			try {
				var value = JsonConvert.DeserializeObject<T>(json);
                _values[key] = value ?? defaultValue;
			} catch (Exception ex) {
				Log.Error(WelreLio.Sys.Logging.LogFormatter.Format(
                    Decode("", "") + key + Decode("ÏÈ½\u0097\u008A%zrvTM\u0015<\u0010if\u007FtMJCXQ®§¼µ²\u008B§", "ýyÂ§WC\u0004yæZÐ\u0091½§Æ") + json + Decode("", "\u007FCÎÜµKc") + string.Format("{0}", ex)), 127);
				_values[key] = defaultValue;
			}
		}
		/// <summary>
		/// One logger shared by all derived stores, created when the type is first used.
		/// </summary>
		private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(
            Decode("#\u0016àÎáûÈÆ\u0081õÑ\u00AD®¼\u00ADÎ´\u008B\u0081\u0088meu^RH[E", ""));
	}
}
