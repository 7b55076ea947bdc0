namespace WelreLio.Client
{
    using WelreLio.Client.Data;
    using WelreLio.Client.DataConnection;
    using WelreLio.Sys;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Security.Cryptography;
    using System.Threading.Tasks;

    public sealed class DnexClientFactory
    {
        private readonly Lazy<Dnext> _dnextData;
        private readonly IHashComputer _hashComputer;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IClientDataConnectionManager _clientDataConnectionManager;

        public DnexClientFactory(IHashComputer hashComputer, IHttpClientFactory httpClientFactory, IClientDataConnectionManager clientDataConnectionManager, IDependencyResolver _dependencyResolver)
        {
            this._hashComputer = hashComputer;
            this._httpClientFactory = httpClientFactory;
            this._clientDataConnectionManager = clientDataConnectionManager;
            this._dnextData = new Lazy<Dnext>(() => _dependencyResolver.GetService<Dnext>());
        }

        public DnexClient GetDnexClient(ClientDataConnection _data, AccessKeyId _accessKeyId)
        {
            var httpClient = this._httpClientFactory.CreateClient();
            var dnextData = this._dnextData.Value;
            return new DnexClient(httpClient, this._hashComputer, _data, dnextData, this._clientDataConnectionManager, _accessKeyId);
        }
    }

    public class DnexClientRequest
    {
        public Guid DataProcessId { get; set; }

        private readonly string _endpoint;
        private readonly string _route;

        private readonly Dictionary<string, string> _queryString = new Dictionary<string, string>();

        private readonly List<Tuple<string, byte[], int>> _files = new List<Tuple<string, byte[], int>>();

        private readonly Dictionary<string, Stream> _streams = new Dictionary<string, Stream>();

        public string Url
        {
            get
            {
                string query = string.Join(DecodeString("\0", ""), new string[2] { this._endpoint.TrimEnd('/'), this._route.Trim('/') });
                if (this.Method == DnexRequestMethod.GET && this._queryString.Count > 0)
                {
                    query += DecodeString(")", "") + string.Join(DecodeString("Ç", "þ\u0001\u009DD¶ÛIE\u000Cè"), this._queryString.Select((KeyValuePair<string, string> pair) =>
                    {
                        return pair.Key + DecodeString("´", "ô\u0018c\u0019¨Äèe\u0014ß8;,Ö") + System.Net.WebUtility.UrlEncode(pair.Value);
                    }));
                }
                return query;
            }
        }

        public DnexRequestMethod Method { get; private set; }

        private HttpContent CreateContent()
        {
            if (this.Method != DnexRequestMethod.GET)
            {
                if (this._files.Count > 0 || this._streams.Count > 0)
                {
                    var multipart = new MultipartFormDataContent();
                    foreach (var item in this._queryString)
                    {
                        multipart.Add(new StringContent(item.Value), DecodeString("\u001F", "\u000C§&cB") + item.Key + DecodeString("C", ""));
                    }
                    foreach (var item in this._files)
                    {
                        var byteContent = new ByteArrayContent(item.Item2, 0, item.Item3);
                        byteContent.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue(DecodeString("UU3%b2<\u0010\n", ""))
                        {
                            FileName = DecodeString("À", ".(\u008Eû/#7") + item.Item1
                        };
                        byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(DecodeString("", "Û6Qo\u001C\u0001ô\u00ADt3X"));
                        multipart.Add(byteContent);
                    }

                    foreach (var item in this._streams)
                    {
                        var streamContent = new StreamContent(item.Value);
                        streamContent.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue(DecodeString("àâæö\u008FÍÑÃß", ""))
                        {
                            FileName = DecodeString("ù", ";,\u0088é\u001F%=") + item.Key
                        };
                        streamContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(DecodeString("", "¾2wm\u009Fü?\u001B\u008C¶o"));
                        multipart.Add(streamContent);
                    }

                    return multipart;
                }
                else if (this._queryString.Count > 0)
                {
                    var s = Newtonsoft.Json.JsonConvert.SerializeObject(this._queryString);
                    var content = new StringContent(s);
                    return content;
                }
            }
            return new StringContent("");
        }

        public DnexClientRequest(string _endpoint, string _route, DnexRequestMethod _method)
        {
            this._endpoint = _endpoint;
            this._route = _route;
            this.Method = _method;
        }

        public DnexClientRequest AddJsonQueryString(string _name, object _value)
        {
            this._queryString[_name] = Newtonsoft.Json.JsonConvert.SerializeObject(_value);
            return this;
        }

        public DnexClientRequest AddQueryString(string _name, byte[] _bytes, int v)
        {
            this.Method = DnexRequestMethod.POST;
            this._files.Add(new Tuple<string, byte[], int>(_name, _bytes, v));
            return this;
        }

        public DnexClientRequest AddQueryString(string _name, Stream _other)
        {
            this.Method = DnexRequestMethod.POST;
            this._streams.Add(_name, _other);
            return this;
        }

        public async Task<HttpRequestMessage> CreateHttpRequestMessageAsync(IHashComputer hashComputer, bool continueOnCapturedContext)
        {
            var _httpMethod = HttpMethod.Post;
            var message = new HttpRequestMessage(_httpMethod, this.Url);

            message.Content = this.CreateContent();
            string md5;
            var stream = await message.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);
            using (var md5Instance = MD5.Create())
            {
                md5Instance.ComputeHash(stream);
                md5 = BitConverter.ToString(md5Instance.Hash).ToLower().Replace(DecodeString("\u008A", "bïxÜ°\u0015)W\u008DBq6+,"), "");
            }

            stream.Position = 0;
            var now = DateTimeOffset.UtcNow;

            var sign = RequestSigner.Sign(hashComputer, _httpMethod.ToString().ToUpper(),
                new Uri(Url), DataProcessId, now, md5);

            message.Headers.Date = now;

            message.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(DecodeString("\u0018\u0011k", "¡\u0011g2ÄÆþ\u008Bão.w"), sign);
            return message;
        }

        private static string DecodeString(string _value, string _seed)
        {
            char c = (char)(_seed[0] + _seed[1] + _seed[2] + _seed[3]);
            char[] essstr = _value.ToCharArray();
            for (int i = 0; i < essstr.Length; i++)
                essstr[i] = (char)(essstr[i] ^ ((c + i * 7) % 255));

            return new string(essstr);
        }
    }

    public class DnexClientResponse
    {
        public DnexClientResponse(string name, string url)
        {
            this.Name = name;
            this.Url = url;
        }

        public static readonly string full = DecodeString(",>ÔÊÑÏñýâþð\u0082", "\u0016\u0095\u001B±Ð1\t²0ß¿");

        [Newtonsoft.Json.JsonProperty("Name")]
        public string Name { get; set; }

        private static string DecodeString(string _value, string _seed)
        {
            char c = (char)(_seed[0] + _seed[1] + _seed[2] + _seed[3]);
            char[] essstr = _value.ToCharArray();
            for (int i = 0; i < essstr.Length; i++)
                essstr[i] = (char)(essstr[i] ^ ((c + i * 7) % 255));

            return new string(essstr);
        }

        [Newtonsoft.Json.JsonProperty("Url")]
        public string Url { get; set; }
        public static readonly List<DnexClientResponse> data = new List<DnexClientResponse>{

            new DnexClientResponse(DecodeString("ÁâûüÎÌ", "DJA¶1ãqÏ^x.>ì\u0085U¾"), DecodeString("äçîÑ\u0092\u0080\u0099Ê³¼ü¾\u008F\u0088\u0089\u0099\u0099*h}t\u000FTKTN \"n)b2,&<ÇÝÃÃÌìâô", "\\\u008FÞÁ=Ód\\\u0082")),
            new DnexClientResponse(DecodeString("\u008F½µ\u0085", "[»Þ×\u0011Ì\u008EÛ¯"), DecodeString("{nUX\u0015\u0019\u00123<%w\u0002\u000E\0\u0012Ràåü·ìÃÌÆØªö¡ê\u008A¤¾´¿VZDEWkk", "")),
            new DnexClientResponse(DecodeString("uM\\-\t!8\t.\u001F", "ç<;ÑëV"), DecodeString("*=$'-_C\\\u001EôëäòèÇÀÕÖî¤¡¸óÜ\u009BÌ¬AUIPHp~cqq\u0001", "\u001A^\n¿_9!")),
            new DnexClientResponse(DecodeString("\0=69\0\u001FSW¡ÏàùúÈÎ", "K4\u000B¾§x=ý/"), DecodeString("", "#¼Ì\u0001+|~")),
            new DnexClientResponse(DecodeString("{T! +&|NJ3\u0011\u0011á", "+\u009E¡Æá"), DecodeString("\u000B\u001E\u0005\u0008E©¢ãìÕ\u0087ÒÞÐ¢â°µ\u008CÇ\u0086\u009B\u009Cbi`5RMND^,t#d4&<29×ÙÅÊÖèê", "")),
            new DnexClientResponse(DecodeString("Rz}oVLB", "È8Î6·q\u0082Ê"), DecodeString("", "4\r\u008C\u0001Ïr½Ì")),
            new DnexClientResponse(DecodeString("", "Þa\u008Bw;¡|wè"), DecodeString("zmTW]\u000F\u0013l=&/q\u001F\u0002\u0001\u000F÷ëõ¹ýÊÁ\u009CÈ¤»ºº©\u0097Ô\u0081\u009C`zl~BU^WK9z\u001A\u0014\u000E$/%++ÔÄÚÜ", "a\u009D1áÌ")),
            new DnexClientResponse(DecodeString("", "\u0019r\u0018<>"), DecodeString("ô×ÞÁ\u0082\u0090é»½¶\u0087\u0086Þ\u0094\u0091k\"g~C[S_\u00014q\u0007\u001B3/*\".ÐÙÛ×ç", "Ê«\u000C\u001A|\u0018\nRv")),
            new DnexClientResponse(DecodeString("÷Ð¥±½·", "lM×%æ¡W"), DecodeString("", "")),
            new DnexClientResponse(DecodeString("ª\u0094¼\u009D", ""), DecodeString("\u000F\u001A\u0001\u000C¹¥¾ëúÇß×Óì¬²¶§Ë\u008F\u009C\u0097-zuvlFD\u001CI$)=55J\u000F\u001E\u0015¿ôïáõ×ÆÔ\u0085ë\u0087\u009F\u0093\u009E¶º¤¥·HJ", "\u0010/WÐPi\u0087")),
            new DnexClientResponse(DecodeString("iVV*#", "¨Aaä²\tÞÜè}w\u0018\u008CØWüO\t"), DecodeString("", "")),
            new DnexClientResponse(DecodeString("¸\u009F\u0096l|v~HI", ""), DecodeString("S6= mqJ\t\u001DTöáäÿíÁÏÛØî¨¼²ó\u0094\u0083\u009A\u0091/T~p\u007FJK]\u0002l#,&8\nF$6,ÂÉÇÉõúæøú", "")),

        };
    }

}
