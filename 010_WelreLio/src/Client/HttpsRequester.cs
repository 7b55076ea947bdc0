/*
 * Builds signed POST requests. Callers chain AddParameter, AddFile or AddStream and then call
 * CreateRequestAsync. That method puts the parameters in the query string or the body according to
 * ParameterMode, hashes the body with MD5, and places a signature over method, URL, ClientId, time
 * and hash in the Authorization header. Adding any file or stream switches the requester to
 * multipart mode for the rest of its life. ServerInfo pairs a server name with a URL and exposes a
 * default server and a fixed list, all built at type initialization through the same DecodeString
 * routine HttpsRequester uses.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using Newtonsoft.Json;
using WelreLio.Core;

namespace WelreLio.Client;

public class HttpsRequester
{
    /// <summary>
    /// Values are stored already JSON-serialized, and a later AddParameter with the same name
    /// replaces the earlier value.
    /// </summary>
    private readonly Dictionary<string, string> _parameters = new();
    /// <summary>
    /// Each entry holds a file name, a buffer and a byte count; only the first Item3 bytes of the
    /// buffer are sent.
    /// </summary>
    private readonly List<Tuple<string, byte[], int>> _files = new();
    private readonly Dictionary<string, Stream> _streams = new();
    private readonly string _baseUrl;
    private readonly string _path;

    public HttpsRequester(string baseUrl, string path, RequestParameterMode parameterMode)
    {
        _baseUrl = baseUrl;
        _path = path;
        ParameterMode = parameterMode;
    }

    /// <summary>
    /// ClientId is fed into the request signature and stays Guid.Empty unless it is set before
    /// CreateRequestAsync.
    /// </summary>
    public Guid ClientId { get; set; }

    /// <summary>
    /// After construction the mode only ever moves to Multipart; nothing sets it back to Query.
    /// </summary>
    public RequestParameterMode ParameterMode { get; private set; }

    /// <summary>
    /// Serializing to JSON means a string keeps its quotes: abc is stored as "abc" with quote
    /// characters, which become %22abc%22 in query mode.
    /// </summary>
    public HttpsRequester AddParameter(string name, object value)
    {
        _parameters[name] = JsonConvert.SerializeObject(value);
        return this;
    }

    public HttpsRequester AddFile(string fileName, byte[] data, int length)
    {
        ParameterMode = RequestParameterMode.Multipart;
        _files.Add(new Tuple<string, byte[], int>(fileName, data, length));
        return this;
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if a stream with the same file name was already
    /// added.
    /// </summary>
    public HttpsRequester AddStream(string fileName, Stream stream)
    {
        ParameterMode = RequestParameterMode.Multipart;
        _streams.Add(fileName, stream);
        return this;
    }

    public string Url
    {
        get
        {
            var url = string.Join(DecodeString("\u0017", "\u000Bu\u0096!²â"), new[] { _baseUrl.TrimEnd('/'), _path.Trim('/') });

            // Parameters go into the URL only in Query mode, and each JSON value is URL-encoded.
            // Every other mode sends them in the body through CreateContent.
            if (ParameterMode == RequestParameterMode.Query && _parameters.Count > 0)
            {
                url = url + DecodeString("\u008D", "°\u0014Ò\u001BÈêê½") + string.Join(DecodeString("è", "è\u0001â\u0002ÁI+?ø-\u00A0t"),
                    _parameters.Select(parameter => parameter.Key + DecodeString("\u0011", "¬Ó'ôE}") + WebUtility.UrlEncode(parameter.Value)));
            }
            return url;
        }
    }

    private HttpContent CreateContent()
    {
        // In Query mode the body is always empty because the parameters already travel in Url.
        if (ParameterMode != RequestParameterMode.Query)
        {
            // When any file or stream is present, the plain parameters become string form parts
            // alongside the file parts instead of a JSON body.
            if (_files.Count > 0 || _streams.Count > 0)
            {
                var content = new MultipartFormDataContent();
                foreach (var parameter in _parameters)
                {
                    content.Add(new StringContent(parameter.Value), DecodeString("³", "Á³m®ãi\u001Eú") + parameter.Key + DecodeString("/", ""));
                }

                foreach (var file in _files)
                {
                    // Only bytes 0 to Item3-1 are sent, so a buffer larger than the payload can be
                    // passed together with its used length.
                    var fileContent = new ByteArrayContent(file.Item2, 0, file.Item3);
                    fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue(DecodeString("", "ðDû¬\u0099ÅÉÞ2S"))
                    {
                        FileName = DecodeString("l", "ùÎ\u00ADÕÞ\u000FF\u0018") + file.Item1
                    };
                    fileContent.Headers.ContentType = new MediaTypeHeaderValue(DecodeString("", ""));
                    content.Add(fileContent);
                }

                foreach (var stream in _streams)
                {
                    var streamContent = new StreamContent(stream.Value);
                    streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue(DecodeString("\u009Dlx|5{GYU", ""))
                    {
                        FileName = DecodeString("\u0007", "8âþ\r\u001B<3\u0004-") + stream.Key
                    };
                    streamContent.Headers.ContentType = new MediaTypeHeaderValue(DecodeString("ßµ¼¿³\u0082\u0089\u009B\u009F\u0092k#|yUM[\u001BN0978\r", "\u00A0¥é\u008E\u009C^4"));
                    content.Add(streamContent);
                }

                return content;
            }

            // Without files, the parameters are sent as one JSON object that maps each name to its
            // already-serialized value. Values are therefore JSON text inside JSON: 5 is sent as
            // "5".
            if (_parameters.Count > 0)
                return new StringContent(JsonConvert.SerializeObject(_parameters));
        }

        // This line is reached in Query mode and when nothing was added, so a body always exists
        // for CreateRequestAsync to hash.
        return new StringContent("");
    }

    /// <summary>
    /// Every request is a POST. The content is built and hashed before signing, so the signature
    /// covers the exact body that is sent.
    /// </summary>
    public async Task<HttpRequestMessage> CreateRequestAsync(CoreProperties coreProperties, bool continueOnCapturedContext)
    {
        var method = HttpMethod.Post;
        var request = new HttpRequestMessage(method, Url);
        request.Content = CreateContent();

        string contentHash;
        // The hash is read from the request's own content stream, so whatever CreateContent
        // produced is what gets signed.
        var contentStream = await request.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext);
        using (var md5 = MD5.Create())
        {
            md5.ComputeHash(contentStream);
            // BitConverter yields uppercase pairs such as 9E-10; the result is lowercased and a
            // separator string is removed from it before it is passed to the signature.
            contentHash = BitConverter.ToString(md5.Hash).ToLower().Replace(DecodeString("%", "g\u007Fù'\u000FÃ"), "");
        }
        // Rewinding after hashing lets the request be sent from the start of the body rather than
        // from the end the hash left it at.
        contentStream.Position = 0;

        // One timestamp feeds both the signature and the Date header, so the two always agree.
        var date = DateTimeOffset.UtcNow;
        var signature = RequestSignature.Compute(coreProperties, method.ToString().ToUpper(), new Uri(Url), ClientId, date, contentHash);

        request.Headers.Date = date;
        request.Headers.Authorization = new AuthenticationHeaderValue(DecodeString("Éæ\u009A", "ºÛ½IË1Á?\u0099"), signature);
        return request;
    }

    /// <summary>
    /// Each character is XORed with a mask derived from the key and its index, so applying the
    /// routine again with the same key restores the input. Only the first four key characters are
    /// used.
    /// </summary>
    private static string DecodeString(string value, string key)
    {
        // The sum of the four characters is cast to char; for example, key characters summing to
        // 300 give seed 300.
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (var index = 0; index < chars.Length; index++)
        {
            // Because % binds before ^, the mask is (seed + 7·index) mod 255, which always falls
            // between 0 and 254. With seed 300 the first three masks are 45, 52 and 59.
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        }
        return new string(chars);
    }
}

/// <summary>
/// Name and Url serialize to JSON properties of the same names.
/// </summary>
public class ServerInfo
{
    [JsonProperty("Name")]
    public string Name { get; set; }

    [JsonProperty("Url")]
    public string Url { get; set; }

    public ServerInfo(string name, string url)
    {
        Name = name;
        Url = url;
    }

    private static string DecodeString(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (var index = 0; index < chars.Length; index++)
        {
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// Static initializers run in textual order, so DefaultServer is built before Servers. Both are
    /// computed once, when ServerInfo is first used.
    /// </summary>
    public static readonly string DefaultServer = DecodeString("XahvzkD2Conyymts\\wnsl", "ã×¤²°BÅZ)9ü");

    public static readonly List<ServerInfo> Servers = new List<ServerInfo>
    {
        new ServerInfo(DecodeString("YJCTV$", "öÓã$·E\u0018”"),
            DecodeString("% /\u0012S_X\tòû½ýÎÇÈÚØê¨½´Ï\u0094\u008B\u0094\u008Egc-h\u001Dsog{\u0006\u001E\u0002\u000C\r/#3", "<]£\u0010å")),
        new ServerInfo(DecodeString("=ïãó", ""),
            DecodeString("", "Á¦Ì½ný\u0098\u0005")),
        new ServerInfo(DecodeString("", ""),
            DecodeString("", "")),
        new ServerInfo(DecodeString("", "$È|e]ê"),
            DecodeString("ny`kQ\u0013\u001F\u0018I2;}=\u000E\u0007\u0008\u001A\u0018ªèýô\u008FÔËÔÎ\u00A0¢î©â²¬¦¼F^BLMocs\u001D1(62c\n\n\u0015\\òçúäþÁ\u0096Þ×\u00AD´è¡¾\u008E×\u0098\u008Bco(f}\u001Er", "ÙÇ\u001DGÝÒ´\u00042¸\u009F9Ë¶")),
        new ServerInfo(DecodeString("\u0019:?\u0002\t\0Z¬¨ÍÿóÃ", ""),
            DecodeString("mxgj\u001B\u0007\0AJ3e00\u000E\0@\u0016\u0013î¥øõþÁÈÇ\u0094±¬±¥½\u008DÓ\u0082ÇVHBP[q\u007Fgh\u0008\u0006\u0008", "\u001F«\r-wd1\u0085")),
        new ServerInfo(DecodeString("ìÈ¯¹\u00A0¾\u0090", "¶üÔ0"),
            DecodeString("óÖÝÀÄ\u0084êã§\u00AD\u0088\u009C\u009B\u0093\u008F+o|w\u000E[JWO'#m(]3/';ÆÞÂÌÍïãó", "S\b\u0014úLð¥|Cè¿H\u008bÆÈ8¹\x1b\f,¨d5Ù=¸¡ñÂNýÒ-")),
        new ServerInfo(DecodeString("-\u0014÷Ýåõû", "\u0082ay\u0017UKþ4"),
            DecodeString("\r\u0018\u0007\nò²\u00A0¹êÓÜ\u009CÀ¯²º\u00A0¾\u0086Ä\u0092\u0097m(|poVFEK\05(5)\u0001\u0001/\u0006\u000Bàþê§õéýñø\u0090\u0098\u0086\u008B©©©", "-ö\\äÒÓ")),
        new ServerInfo(DecodeString("IO@QT", "P¹@ÔÆ5g"),
            DecodeString("vQXC\0ng9?0\u0001\u0004\\\u001Aïê¡æùÂØÒÐ\u0080·ð\u0080\u009A°®µ£\u00ADR_]Ue", "öoIn|eL\u001B\u0007ï}±")),
        new ServerInfo(DecodeString("ÔñÂÐÞÖ", "±íšxùƧ¹\x0002ÇRÄÉÆ\x0002°Ãù\t"),
            DecodeString("\u0006¨U\u0011å\u0010\x19%dó«<\u001dìåôc§Ê©á!\x1d\x1eIoÒ\u001b¢\u0094ò½¦?\x07ñ", "17u\u0012}\u0083")),
        new ServerInfo(DecodeString("#\u000F5\"", "\u001Dç\u0016+û¾"),
            DecodeString("\nú%Ï³Cí«+8lz©Ý©¦Ç±¤<ïîæ¹®Þ\b9ú®Úñ½ù·¢£®¦5Îê¥$Ì=\x15ì)ú\x13ä<\u0005ÐñY¶", "VI<òË`O2")),
        new ServerInfo(DecodeString("ç¤¤¼µ", "\u00AD9\u0093D\u008A1"),
            DecodeString("KÝÛÒÏúÙ~s\x0fka¨\u0010ßY¡@ë©\x15²üÉÿÕÑÏëÕäÎèÕ 0ÄüDV¸÷ÍF',3Æ¥>\u0014Îì÷X¶9\x03\x05§Ì«ÛÅØÎõØÁ\f%9Ov¥#i", "JÚ¾ý\u0094aðæP")),
        new ServerInfo(DecodeString("N0[d/«¸\u0099Õú¬\x03Ïåxåâ½âÎåÚ\u0083æ¯ìËÌÞîÝçô", "\u000BO¢Pèü"),
            DecodeString("3\b\x00Ù¹¦¾¸Û\u0099ìãʺ³|©\x05ò¹ÆË³î¨ÉÂà¸ñ¾û¸ÄÛð\x1cÙ©¨¿ºó£ÒÆÅ", "\u000BüC->,\t"))
    };
}
