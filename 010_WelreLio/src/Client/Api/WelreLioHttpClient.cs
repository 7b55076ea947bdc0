/*
 * Implements the client operations by calling a remote service. Each method builds one ApiRequest
 * from the shared ApiHttpClient. The endpoint name and every parameter name are produced by Decode
 * at call time, and parameters are attached by chaining AddParameter, AddBytes or AddStream. The
 * request then goes through one of Execute, ExecuteAsync, Send or SendAsync, typed to the method's
 * return type, and that result is returned unchanged. The class holds no mutable state, so calls
 * need no ordering between them; chunked uploads are the exception, and there the caller must
 * carry the upload id itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Brains;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Accounts;
using WelreLio.Core.Model.Sync;
using WelreLio.Core.Service;

namespace WelreLio.Client.Api
{
    /// <summary>
    /// Every public member overrides a WelreLioClient member, so code written against the base type
    /// reaches the service through this class. No method catches exceptions, and no method inspects
    /// a result before returning it.
    /// </summary>
    public class WelreLioHttpClient : WelreLioClient
    {
        /// <summary>
        /// Every request is both created and executed through this one instance, so its
        /// configuration (base address, availability check, serialization) decides how all methods
        /// below behave.
        /// </summary>
        private readonly ApiHttpClient _httpClient;
        /// <summary>
        /// Only DeviceId is read from this identity, and only by LoginAsync.
        /// </summary>
        private readonly ClientIdentity _identity;

        /// <summary>
        /// Neither argument is checked; a null ApiHttpClient surfaces only when the first method
        /// calls CreateRequest, and a null identity surfaces only in LoginAsync.
        /// </summary>
        public WelreLioHttpClient(ApiHttpClient httpClient, ClientIdentity identity)
        {
            _httpClient = httpClient;
            _identity = identity;
        }

        /// <summary>
        /// Synchronous and takes one parameter; the server's answer comes back wrapped in
        /// ServiceResult&lt;bool&gt;, not as a bare bool.
        /// </summary>
        public override ServiceResult<bool> BrainExists(Guid brainId)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", "í©/þ¼\\¹è"))
                .AddParameter(Decode("~QKXVV\"", "\u00184ÚôÆ"), brainId);
            return _httpClient.Execute<ServiceResult<bool>>(request);
        }

        /// <summary>
        /// Builds no request and asks the HTTP client whether the service is reachable, so the
        /// answer depends entirely on ApiHttpClient.IsAvailable.
        /// </summary>
        public override bool IsOnline()
        {
            return _httpClient.IsAvailable();
        }

        /// <summary>
        /// Sends the device id from the identity along with the two credentials, so every login
        /// from this instance carries the same device id; email and password go out as given,
        /// without trimming or validation.
        /// </summary>
        public override async Task<LoginResult> LoginAsync(string email, string password)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", ""))
                .AddParameter(Decode("", "½\u009B2AB\u0092ºÏ"), email)
                .AddParameter(Decode("", ""), password)
                .AddParameter(Decode("dwBBRN4:*", "\u000E;Q|NThÑ·"), _identity.DeviceId);
            return await _httpClient.ExecuteAsync<LoginResult>(request);
        }

        /// <summary>
        /// Built the same way as BrainExists, with the brain id as the only parameter, but the
        /// result is an untyped ServiceResult.
        /// </summary>
        public override ServiceResult LeaveBrain(Guid brainId)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", ""))
                .AddParameter(Decode("\u0010\u000BáîàÜø", "Ï¿äý<\u000B\u0092"), brainId);
            return _httpClient.Execute<ServiceResult>(request);
        }

        /// <summary>
        /// All eight arguments are forwarded in signature order without validation; null strings
        /// such as company or referral are handed to AddParameter unchanged, and the two bools are
        /// sent as values rather than omitted when false.
        /// </summary>
        public override async Task<AccountResult> RegisterAsync(string email, string password, string firstName, string lastName, string company, bool subscribe, bool acceptTerms, string referral)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("ÞñéÔÌÂûÑ¢¥°õ¢\u009A\u008A\u0097\u0089`MpyN]AB", ""))
                .AddParameter(Decode("~OHY[", ""), email)
                .AddParameter(Decode("rhcdiJ^W", "~\u0096É#~^$Pr/"), password)
                .AddParameter(Decode("", ""), firstName)
                .AddParameter(Decode("\u001A\u001C÷ÿÜøÍÂ", ""), lastName)
                .AddParameter(Decode("O2-=8<\t\u000E", "U \u008A:&ËÓ¦"), company)
                .AddParameter(Decode("", "\u0089'_Q`"), subscribe)
                .AddParameter(Decode("\u0003\u001BäáÚôÕÍÝÓÎ°", "ý6qÑ\u007Fúê5fP"), acceptTerms)
                .AddParameter(Decode(" .\0\u001A\u001B\u001F\u0013ãÌàöÕ×", "^ì<Ë÷T\u0015¼\u0094\u008A¨ b"), referral);
            return await _httpClient.ExecuteAsync<AccountResult>(request);
        }

        /// <summary>
        /// The only request here with no parameters besides GetStorageLocations and GetAccountInfo.
        /// </summary>
        public override ServerInfo GetServerInfo()
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("g^0?5%\u0012\n\u000B\u001A\u0019®ÏêâÜÇÈÝÌ®³\u0087»º\u008C", "\u001DcjIàê8\u000Bê"));
            return _httpClient.Execute<ServerInfo>(request);
        }

        public override ServiceResult<UserLookup> FindUser(string email)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("IDZYSO\u0008$50\u0003H)\u0010\u0008ÅÿýôÞÅÎÛÎ¬½\u0099¹¸\u008A", "Ï¢\\KT\u0014*°A5"))
                .AddParameter(Decode("", "}ê\u00046)õ=\n\u0010ñ"), email);
            return _httpClient.Execute<ServiceResult<UserLookup>>(request);
        }

        public override AccountInfo GetAccountInfo()
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("²\u008D\u009D\u0080\u0098w@|}HK\0qX0\t 8\t\t\u001D9\u0015ðþ", "åÞî._í\u008EK¤"));
            return _httpClient.Execute<AccountInfo>(request);
        }

        /// <summary>
        /// The third parameter is the literal 12, not an argument, so every call sends the same
        /// value regardless of brainId or since.
        /// </summary>
        public override SyncChanges GetChanges(Guid brainId, DateTime since)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", ""))
                .AddParameter(Decode("\u000C\u0007\u001DêäØü", "þw£T\t\u001C|\u0012"), brainId)
                .AddParameter(Decode("äâüùÍÞåÑÒ£", ""), since)
                .AddParameter(Decode("%$\n\u00084\u000BáêëâóÑÁçÝÍµ¤»µ", ".öNâA\u0089fp\u000F"), 12);
            return _httpClient.Execute<SyncChanges>(request);
        }

        /// <summary>
        /// Reverses the XOR masking used for the endpoint and parameter names; because XOR is its
        /// own inverse, applying it twice with the same key returns the input. Only the first four
        /// key characters affect the result, the output has the same length as value, and each
        /// character is changed only in its low 8 bits, since every mask is below 255.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // The four characters are added as ints and the cast keeps the low 16 bits of the sum,
            // so one seed, and through it one mask sequence, covers the whole string.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The remainder operator binds tighter than XOR, so the mask is (seed + 7i) mod
                // 255. For a seed of 300 the masks are 45, 52 and 59 for positions 0, 1 and 2, and
                // they wrap back below 255 whenever seed + 7i passes a multiple of 255.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// count is forwarded unchecked, so zero or negative values reach the server as they are.
        /// </summary>
        public override ServiceResult<List<Guid>> GetItemIds(Guid brainId, int count)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("NAYD\\2\u000B!25\0E6\u001D\u000BÕôúøòÆÙÙÊ\u008C¨\u00A0", ""))
                .AddParameter(Decode("öéÃÀÞþÚ", "°¯Lçõ·e"), brainId)
                .AddParameter(Decode("ÙÅÙÍ²", ""), count);
            return _httpClient.Execute<ServiceResult<List<Guid>>>(request);
        }

        /// <summary>
        /// userId is nullable and is added even when it has no value, and level goes in as the enum
        /// itself. ChangeAccountType, by contrast, casts its enum to int first.
        /// </summary>
        public override async Task<ServiceResult<string>> ShareBrainAsync(Guid brainId, Guid? userId, ShareLevel level)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("|SO2. \u0015\u000F\0\u0007\u0016SÄïåË÷ÉßÀî°¥", "[ë2µ\u0001f~Àë"))
                .AddParameter(Decode("", "\u0003´\t\r\u0091ÔÑ÷I2IU\u0010"), brainId)
                .AddParameter(Decode("", ""), userId)
                .AddParameter(Decode("", "~$\u0088¹ãÈ\u001D"), level);
            return await _httpClient.SendAsync<ServiceResult<string>>(request);
        }

        /// <summary>
        /// Uses SendAsync, like the other read-style async calls here (ShareBrainAsync,
        /// GetDownloadAsync, GetItemModifiedAsync).
        /// </summary>
        public override async Task<BrainStatus> GetBrainStatusAsync(Guid brainId)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("vIAL$:\u00039:\r\u0008]>åóÌçýÊÄðÛÜ£¾§", "¾~Þ\t³sP\u009D\u0094>q\u009DÍ"))
                .AddParameter(Decode("hcyvHdP", "@!\u0005£×·\u0086N§7³ô"), brainId);
            return await _httpClient.SendAsync<BrainStatus>(request);
        }

        /// <summary>
        /// The whole operation list goes out in one request; no batching or splitting happens here,
        /// so the request size grows with the list.
        /// </summary>
        public override async Task<ServiceResult> PushOperationsAsync(Guid brainId, bool notify, List<SyncOperation> operations)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", ""))
                .AddParameter(Decode("", "\u0089r«+6\u0081¡rëïä"), brainId)
                .AddParameter(Decode("", "cª\u0088%ÖÕ0\u007F"), notify)
                .AddParameter(Decode("kbvwKmPY$;<9/\u0017", "xª\u008DXÚ%b\u009D"), operations);
            return await _httpClient.SendAsync<ServiceResult>(request);
        }

        /// <summary>
        /// Uses ExecuteAsync, not SendAsync; the two execution paths are chosen per method, so
        /// switching one changes behaviour only as far as ApiHttpClient distinguishes them.
        /// </summary>
        public override async Task<ServiceResult> ReleaseLockAsync(Guid brainId)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("uHFM';\u001C89\u000C\u000F\\)äæëÀøÖÂÔÐ£¦º¼³\u008D¦\u0098\u0096k", ""))
                .AddParameter(Decode("Y@_3\u0001+", "\u00107ñò"), brainId);
            return await _httpClient.ExecuteAsync<ServiceResult>(request);
        }

        /// <summary>
        /// The code string goes out exactly as received, without case folding or trimming.
        /// </summary>
        public override async Task<ServiceResult> RedeemCodeAsync(string code)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("ÁüÒÑËÇð¬\u00AD¸»ðµ\u0088\u009A\u009FSkbkhI_Pi':5#\u001B\u0008\r\u001A\u0016", "¢>©\u0008èûç@4°²W"))
                .AddParameter(Decode("{fyQDPUZ", "\u001B©°\u0098ðUø-'_ì"), code);
            return await _httpClient.ExecuteAsync<ServiceResult>(request);
        }

        /// <summary>
        /// One of the few requests that sets RequestMethod.Get explicitly; brainId, version and
        /// part are passed through unchanged, and no bounds are checked on version or part.
        /// </summary>
        public override DownloadInfo GetDownload(Guid brainId, long version, int part)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("\u001A5%(\0\u001E?\u0015æáì¹ÚÁßáÜ²±«§\u008F\u009A\u0084\u0092¼ekzt_K__S", "c1\u00804sª\u0008$"), RequestMethod.Get)
                .AddParameter(Decode("öõýùèÌ", ""), brainId)
                .AddParameter(Decode("", ""), version)
                .AddParameter(Decode("", "H\u0086ÂI¸?»\u0088Ö¶Ü"), part);
            return _httpClient.Execute<DownloadInfo>(request);
        }

        /// <summary>
        /// Also forced to GET, but it sends only the brain id, so it carries no version or part
        /// selection.
        /// </summary>
        public override async Task<DownloadInfo> GetDownloadAsync(Guid brainId)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", ""), RequestMethod.Get)
                .AddParameter(Decode("ÎÁÛ¨¦\u0086²", "XÖm\u0010"), brainId);
            return await _httpClient.SendAsync<DownloadInfo>(request);
        }

        /// <summary>
        /// The enum is cast to int, so the server receives the underlying number; renumbering
        /// AccountKind changes what is sent without any change here.
        /// </summary>
        public override AccountResult ChangeAccountType(AccountKind kind)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", ";ÂÏð+ç3mèÒM°"), RequestMethod.Post)
                .AddParameter(Decode("\u007FdrRBV\\2\u00137%9", "E\n8\u0087\u0084\nøh¦àª"), (int)kind);
            return _httpClient.Execute<AccountResult>(request);
        }

        /// <summary>
        /// Forced to POST even though it only reads by id.
        /// </summary>
        public override BrainInfo GetBrainInfo(Guid brainId)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("G~P_UEr*+:9N/\n\u0002>åç÷÷ÄÆÜæÅ\u00AD©\u0098¶¹\u0089", "ñ$\u0084yÄJOó"), RequestMethod.Post)
                .AddParameter(Decode("", ""), brainId);
            return _httpClient.Execute<BrainInfo>(request);
        }

        /// <summary>
        /// The snapshot and the item dictionary are handed to AddParameter as objects, so their
        /// wire form depends on how ApiHttpClient serializes complex values; an empty dictionary is
        /// still sent.
        /// </summary>
        public override ServiceResult<MergeResult> MergeItems(Guid brainId, SyncSnapshot snapshot, Dictionary<Guid, ItemState> items)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", "W\u0013^\tÐ¯ço\u0015"), RequestMethod.Post)
                .AddParameter(Decode("", ""), brainId)
                .AddParameter(Decode("\u009Fl}ycgtYVH8", "\u0013ÌGÓònAfuÍl"), snapshot)
                .AddParameter(Decode("", "ì¼ê\"®\u0013#ÈÁ"), items);
            return _httpClient.Execute<ServiceResult<MergeResult>>(request);
        }

        /// <summary>
        /// The name is passed through as given; no length or emptiness check happens client-side.
        /// </summary>
        public override ServiceResult RenameBrain(Guid brainId, string name)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("\u001B*$+\u0001\u0019>\u0016çîíºÏÖÈÜÑË\u0095´º¸§\u009B\u0082\u0098\u008CThdtP]", "¬Á%´ÑõÉÄì³\u0014Æ}ç\u000C"), RequestMethod.Post)
                .AddParameter(Decode(">-5\u0001 \u0014", ""), brainId)
                .AddParameter(Decode("pd@OALV)#", ""), name);
            return _httpClient.Execute<ServiceResult>(request);
        }

        /// <summary>
        /// A POST with no parameters; the list comes back wrapped in a ServiceResult.
        /// </summary>
        public override ServiceResult<List<StorageLocation>> GetStorageLocations()
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("þÑÉ´¬¢\u009B±\u0082\u0085\u0090ÕEldPqJK__\u0002)#33\0\n\0\n", ""), RequestMethod.Post);
            return _httpClient.Execute<ServiceResult<List<StorageLocation>>>(request);
        }

        /// <summary>
        /// role is a free-form string, so any value reaches the server, unlike the enum-typed level
        /// in ShareBrainAsync.
        /// </summary>
        public override ServiceResult InviteMember(Guid brainId, Guid userId, string role)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("5\u0008\u0006\rçûÜøùÌÏ\u009Cû²»\u00A0µ´\u0085\u009F\u0097¾nghzxgJ^\\.#/'", ""), RequestMethod.Post)
                .AddParameter(Decode("", "¸ÐßôîG\u0088"), brainId)
                .AddParameter(Decode("BuN6!b\u0016+\u0011\u0004\u001C\u0008èòîâôËÅûÝ", "m¡\u0010\u000E?,^>"), userId)
                .AddParameter(Decode("ì÷ñÁÅÖØ²\u008Eª", ""), role);
            return _httpClient.Execute<ServiceResult>(request);
        }

        /// <summary>
        /// Same shape as RestoreBrain: one brain id, POST, untyped ServiceResult.
        /// </summary>
        public override ServiceResult DeleteBrain(Guid brainId)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("CrlSIAv./&5r \u0002\u0001\u0018óôáöõÂÞÔÿÐ©ª¸¾¡\u0088\u009C\u0092\u0090blf", ">¯¨y\u0085"), RequestMethod.Post)
                .AddParameter(Decode("\\7-:4(\u000C", "±0cø\u008B\u0085V"), brainId);
            return _httpClient.Execute<ServiceResult>(request);
        }

        /// <summary>
        /// Takes the item id as a second parameter and returns the timestamp wrapped in
        /// ServiceResult&lt;DateTime&gt;.
        /// </summary>
        public override async Task<ServiceResult<DateTime>> GetItemModifiedAsync(Guid brainId, Guid itemId)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("NAYD\\2\u000B!25\0E6\u001D\u000BÇùàúÁÁÝÒÐ±\u0081¼¾\u0088\u008E\u0086\u0093\u0099Amg\u007FuABS", ""), RequestMethod.Post)
                .AddParameter(Decode("ª½·´\u008A¢\u0096", "s½ð¦o"), brainId)
                .AddParameter(Decode("aszt\u007FKGTVK\u000F)", "Á\u009FFXqÌÅeý"), itemId);
            return await _httpClient.SendAsync<ServiceResult<DateTime>>(request);
        }

        /// <summary>
        /// Forced to GET and keyed by both brain and attachment ids; the returned DownloadInfo is
        /// passed back as is.
        /// </summary>
        public override async Task<DownloadInfo> GetAttachmentDownloadAsync(Guid brainId, Guid attachmentId)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("G~P_UEr*+:9N/\n\u0002<ðÿóúÈÊËÛÈ\u0085£½½", ""), RequestMethod.Get)
                .AddParameter(Decode("ûÒÆÇÛõ§", "(õ\u0089ñ®\u000Bv"), brainId)
                .AddParameter(Decode("", ""), attachmentId);
            return await _httpClient.SendAsync<DownloadInfo>(request);
        }

        /// <summary>
        /// Same shape as DeleteBrain, with a different endpoint name.
        /// </summary>
        public override ServiceResult RestoreBrain(Guid brainId)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("ÓâüãùÑæÞßÖ¥â\u0086¾\u008F\u0086\u0086\u0092»~yqiLH\\v]&#&4\u0015", ""), RequestMethod.Post)
                .AddParameter(Decode("V\u00012:=n\"\u001F\u0005\u0010\u0010ôäîúÖÀßÙ÷¡", "Û©Mfró¨"), brainId);
            return _httpClient.Execute<ServiceResult>(request);
        }

        /// <summary>
        /// The stream is attached with AddStream and is neither rewound nor disposed here; the
        /// caller keeps ownership and must position it at the data to send before calling.
        /// </summary>
        public override ServiceResult UploadLog(Stream stream)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("2\r\u001D\0\u0018öÇýþÉÄ\u0081æÉ¡§¸¬\u009B\u008F\u008C\u0093\u0095lyeq|dXZ_.,", "\u0088Ìï\u001C¾õç"), RequestMethod.Post)
                .AddStream(Decode("", "\u0086°\u0008×£d"), stream);
            return _httpClient.Send<ServiceResult>(request);
        }

        /// <summary>
        /// Parameters are added in a different order from the signature (includeDeleted before
        /// relatedIds), which matters only if ApiHttpClient or the server depends on parameter
        /// order.
        /// </summary>
        public override ServiceResult<ItemState> GetItemState(Guid brainId, Guid itemId, SyncSnapshot snapshot, ItemKind kind, List<Guid> relatedIds, bool includeDeleted)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("µ\u0088\u0086\u008Dfx]wxON\u001Br, $>?\t\u0005\t\u001FÒñáõ", "¥ÔÛ\u0090]v\u007FÅáJ¯?"))
                .AddParameter(Decode("", "Å£ì¡ÛùP"), brainId)
                .AddParameter(Decode("FYSP.\u000E*", "C¦cÖ\u0088 ±B"), itemId)
                .AddParameter(Decode("", "²¹\u0089;=»"), snapshot)
                .AddParameter(Decode("", "\u0001l(\u008E¨nd<\t"), kind)
                .AddParameter(Decode("", "+ãS{Â\r"), includeDeleted)
                .AddParameter(Decode("", "Dî5$:\u0012\u0090"), relatedIds);
            return _httpClient.Execute<ServiceResult<ItemState>>(request);
        }

        /// <summary>
        /// The payload goes in through AddBytes with the explicit length, so only the first length
        /// bytes of data are meant to be sent; index and offset are plain parameters that the
        /// caller keeps consistent across chunks sharing one uploadId.
        /// </summary>
        public override ServiceResult UploadChunk(Guid uploadId, byte[] data, int index, int length, long offset)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("ÇþÐßÕÅòª«º¹Î¿\u009D\u009F\u0089`O\u007FsDF[eD*(\u0016<\u000C\u0013\u000F6\u0014öäú", "\u0094 Ú\u0005òÜ"), RequestMethod.Post)
                .AddBytes(WelreLio.Core.Transfer.ChunkKind.Data, data, length)
                .AddParameter(Decode("\u0018\u000B\u0017ãÎê", "1b\u0017À-OOJ\u0007\"\u0013ö:"), uploadId)
                .AddParameter(Decode("", "ÕJiBÛ\u0092\u0007"), index)
                .AddParameter(Decode("ðäæøÌå×ÁÙ°\u0099´¶«", "\u0015\u0017wàl§°Æ"), offset);
            return _httpClient.Execute<ServiceResult>(request);
        }

        /// <summary>
        /// Finishes a sequence of UploadChunk calls under the same uploadId; size is sent as given
        /// and not compared here with the bytes actually uploaded.
        /// </summary>
        public override ServiceResult CompleteUpload(Guid uploadId, long size)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("ùÔÊÉ£¿\u0098´\u0085\u0080\u0093Ø·hd`rCEYM[\u0006 :?\u000F\u001C<\u000F\u0013çÏ÷õÔÆ", "\u001D±$·"), RequestMethod.Post)
                .AddParameter(Decode("âáñÅäÐ", "\u00AD»\u008D\u009A{"), uploadId)
                .AddParameter(Decode("", "\u0094V\u009B)im"), size);
            return _httpClient.Execute<ServiceResult>(request);
        }

        /// <summary>
        /// Sends the numeric code and the message text as given; it is synchronous, so the caller
        /// blocks until the report returns.
        /// </summary>
        public override ServiceResult ReportError(Guid brainId, int code, string message)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("-àþåÿÓäÀÑÔ§ä\u0094°\u008E\u0086\u0082\u009C\u0086aH~pEIZfE-)\u0015=3\u0012\u000C", ";cÄ\u001BR8Ãn"), RequestMethod.Post)
                .AddParameter(Decode("¢¡±\u0085¤\u0090", "ÌLwAâ¿¹mymÄí"), brainId)
                .AddParameter(Decode("", "\u0098¯Þ\u0082"), code)
                .AddParameter(Decode("\u0008\u0008F", ""), message);
            return _httpClient.Execute<ServiceResult>(request);
        }

        /// <summary>
        /// Uses CreateRequest's default method, unlike GetBrainInfo, which forces POST for a
        /// similar id-only request.
        /// </summary>
        public override BrainSummary GetBrainSummary(Guid brainId)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", ""))
                .AddParameter(Decode("47;?*\u000E", "\u008F\u0004?tjU~%D"), brainId);
            return _httpClient.Execute<BrainSummary>(request);
        }

        /// <summary>
        /// Takes only the uploadId; this class keeps no upload records, so nothing is cleaned up
        /// locally.
        /// </summary>
        public override ServiceResult CancelUpload(Guid uploadId)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", "\u0012¿¹®:o³q"))
                .AddParameter(Decode("8+7\u0003.\n", ""), uploadId);
            return _httpClient.Execute<ServiceResult>(request);
        }

        /// <summary>
        /// The includeAttachments flag is always sent, true or false.
        /// </summary>
        public override ServiceResult<BrainExport> ExportBrain(Guid brainId, bool includeAttachments)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", "ê¿Íó¿W\u0013B«½\u007F*"))
                .AddParameter(Decode("", "\"OòûPçâ3°\u0008éÍ"), brainId)
                .AddParameter(Decode("xLOB{S/(:/,\u000C\u0015\u00130àûÀãÏËÿÙÔª¿", ""), includeAttachments);
            return _httpClient.Execute<ServiceResult<BrainExport>>(request);
        }

        /// <summary>
        /// filter is forwarded even when null or empty; any matching happens on the server.
        /// </summary>
        public override ServiceResult<List<BrainMember>> GetMembers(Guid brainId, string filter)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", "T6uÙ"), RequestMethod.Post)
                .AddParameter(Decode("ëâö÷Ëå×", "õ¹\u0085TÃy"), brainId)
                .AddParameter(Decode(" -:\u0014\u0014", "¶J0 \u00AD"), filter);
            return _httpClient.Execute<ServiceResult<List<BrainMember>>>(request);
        }

        /// <summary>
        /// The plan enum goes in without an int cast, like level in ShareBrainAsync.
        /// </summary>
        public override ServiceResult<OrderResult> PlaceOrder(PlanKind plan)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("\0?\u0013\u001E\n\u00041ëìûú\u008FàËÁý¶¾¹½±\u0092\u0084\u0097\u009AwouMoBL@^\u000B'68", "ß\u001F[øÆ\u0094wx"))
                .AddParameter(Decode("", "=ñàµÊ\u0010ôZ"), plan);
            return _httpClient.Execute<ServiceResult<OrderResult>>(request);
        }

        /// <summary>
        /// Runs through Send rather than Execute, unlike PlaceOrder; the renew and test flags are
        /// always sent alongside the plan.
        /// </summary>
        public override ServiceResult<OrderResult> ConfirmOrder(PlanKind plan, bool renew, bool test)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", "ïÉÕ#jÅÅ"))
                .AddParameter(Decode("", "\u000C¤\u0017h6_ßÕ\u001Dµ\u0018-o\u0095¡+¦°w"), plan)
                .AddParameter(Decode("", ""), renew)
                .AddParameter(Decode("", "G6\u000Ct\u008A"), test);
            return _httpClient.Send<ServiceResult<OrderResult>>(request);
        }

        /// <summary>
        /// The trial flag is the only parameter; the offer returned depends on it and on the
        /// server.
        /// </summary>
        public override ServiceResult<Offer> GetOffer(bool trial)
        {
            ApiRequest request = _httpClient.CreateRequest(Decode("", ""))
                .AddParameter(Decode("E@{\"<& 8", "\u0080ÔûÚôéä\u008BÖÇ½"), trial);
            return _httpClient.Execute<ServiceResult<Offer>>(request);
        }
    }
}
