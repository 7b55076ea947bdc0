/*
 * Each remote operation is a method that builds an ApiRequest from the shared connection, attaches
 * its arguments as named parameters (or as a file or a raw body), and passes it to one of the
 * connection's execute or send methods, which return the typed result. Every route and parameter
 * name passed to CreateRequest, AddParameter and AddFile is an encoded literal that the private
 * Decode helper turns back into text at call time. The only state is the connection and settings
 * given to the constructor, so one call does not affect the next except through whatever the
 * connection itself keeps. Synchronous and Task-returning methods build requests the same way and
 * differ only in which connection method runs them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Core.Entities.Files;
using WelreLio.Core.Entities.Queries;
using WelreLio.Core.Models;
using WelreLio.Core.Net;
using WelreLio.Core.Sync;

namespace WelreLio.Client.WebApi {
    /// <summary>
    /// Class to access WelreLio's REST API and convert the JSON responses to .NET types.
    /// </summary>
    public class BrainApiClient : BrainApiClientBase {
        /// <summary>
        /// Creates and runs every request this class issues; IsAuthenticated also reads its answer
        /// from here.
        /// </summary>
        private readonly ApiConnection _connection;
        /// <summary>
        /// Read only by LoginAsync, which sends ClientId along with the credentials.
        /// </summary>
        private readonly ClientSettings _settings;

        /// <inheritdoc />
        public BrainApiClient(ApiConnection connection, ClientSettings settings) {
            // Both references are kept as given with no null check, so a null connection shows up
            // only when the first method calls CreateRequest.
            _connection = connection;
            _settings = settings;
        }

        /// <summary>
        /// Test database connectivity
        /// </summary>
        public override ApiResult<bool> TestConnection(System.Guid brainId) {
            // The brain id goes out as the only parameter, and the boolean result comes back
            // wrapped in ApiResult, so callers read both the outcome and the value.
            ApiRequest request = _connection.CreateRequest(Decode("M@^E_3\u0004 14\u0007D6\u0016åôÌçýÊÄôÀÖµ¹", "\u0080\u0008á³")).AddParameter(Decode("þÑËØÖÖ¢", ""), brainId);
            return _connection.Execute<ApiResult<bool>>(request);
        }

        /// <summary>
        /// Builds no request; the answer comes straight from the connection.
        /// </summary>
        public override bool IsAuthenticated() {
            return _connection.IsAuthenticated();
        }

        public override async Task<LoginResponse> LoginAsync(string userName, string password) {
            // Three parameters are attached in a chain because each AddParameter returns the
            // request it was called on.
            ApiRequest request = _connection.CreateRequest(Decode("", "ñ\u0081]t$½§cQ\u009Ef"))
                .AddParameter(Decode("öùôêñÇÀÑô°\u008C½¶·\u0089\u00AD\u0097\u009Eplcd", ""), userName)
                .AddParameter(Decode("", "÷Eg&\u00A0ñß\u0019ÙÀz"), password)
                .AddParameter(Decode("<?:\n\n\u0006\u000Còâ", "*¿T\u0011é'²ÄoN"), _settings.ClientId);
            // There is no try/catch, so any exception thrown by the connection reaches the caller
            // of LoginAsync unchanged.
            return await _connection.ExecuteAsync<LoginResponse>(request);
        }

        public override OperationResult Logout(Guid sessionId) {
            // The session id passed in is the only parameter.
            ApiRequest request = _connection.CreateRequest(Decode("", "\u0010¢ÞXÑc\u0019Öô"))
                .AddParameter(Decode("¡¸°±±¯\u0089", ""), sessionId);
            return _connection.Execute<OperationResult>(request);
        }

        public override async Task<AccountResult> CreateAccountAsync(string email, string password, string firstName, string lastName, string company, bool acceptTerms, bool subscribe, string referral) {
            // All eight arguments are attached whatever their values, so null or empty strings are
            // still sent, and the two booleans travel as values rather than being left out when
            // false.
            ApiRequest request = _connection.CreateRequest(Decode("¾\u0091\u0089uocTpADW\u0014\u0001;56*\0-\u0010\u0019îýáâ", "¤A¿HÞ\u009Dm\t\u001C`ã"))
                .AddParameter(Decode("`arsM", ""), email)
                .AddParameter(Decode("ZPKL1\"&?", "Ì6\u009E\u0088\"±"), password)
                .AddParameter(Decode("", "C¥D)-«\\\u00AD0õ\u0019"), firstName)
                .AddParameter(Decode("ØÚ±½\u009E¶³\u0080", "\\\u0010ïX=¼"), lastName)
                .AddParameter(Decode("", "¶Õ7\u0019ÂZî%\u0002"), company)
                .AddParameter(Decode("mofksCY@^0", "| üivq2J¬"), acceptTerms)
                .AddParameter(Decode("dr\u007FHe]N$:*%)", "fh-\u0014DUÁ\u001B\u0010"), subscribe)
                .AddParameter(Decode("\0\u000EàúûÿóÃìÀÖµ·", "s¡mða"), referral);
            return await _connection.ExecuteAsync<AccountResult>(request);
        }

        public override ServerInfo GetServerInfo() {
            // Takes no parameters; the result type alone decides how the response is read.
            ApiRequest request = _connection.CreateRequest(Decode("ÒíýàøÖçÝÞ©¤á\u0092¹\u0097«\u0092\u009Bor`aUML^", ""));
            return _connection.Execute<ServerInfo>(request);
        }

        /// <summary>
        /// Turns an encoded literal back into text by XOR-ing each character with a mask derived
        /// from the key; because XOR undoes itself, running the result through again with the same
        /// key gives back the input.
        /// </summary>
        private static string Decode(string text, string key) {
            // Only the first four characters of key are read, so key must be at least that long;
            // their codes are added and cast to char, which wraps the sum modulo 65536. For
            // example, codes 1, 2, 3 and 4 give a seed of 10.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            // The mask for position i is (seed + 7i) mod 255, so it is always between 0 and 254
            // and changes only the low eight bits of a character. With seed 10 the masks run 10,
            // 17, 24 and so on; at i = 35 the sum is 255, the mask is 0, and that character passes
            // through unchanged.
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        public override ApiResult<SearchResult> Search(string query) {
            // The query string is sent as is; empty or null queries are not screened out here.
            ApiRequest request = _connection.CreateRequest(Decode("®`~e\u007FSd@QT'd\u0015<\u0014!\u001B\u0019\u0010Âéò÷êÈÙýÕ¤¦", "8xqÛ"))
                .AddParameter(Decode("", "è{ñJ$âf"), query);
            return _connection.Execute<ApiResult<SearchResult>>(request);
        }

        public override AccountStatus GetAccountStatus() {
            // Only a route, with no parameters.
            ApiRequest request = _connection.CreateRequest(Decode("", ""));
            return _connection.Execute<AccountStatus>(request);
        }

        public override ChangesResponse GetChanges(Guid brainId, DateTime since) {
            // The caller supplies only the brain id and the date; the third parameter is the fixed
            // value 12 on every call.
            ApiRequest request = _connection.CreateRequest(Decode("", "k×Q\u001ED¿\u0007\u001EÉ©Ãþ\nW"))
                .AddParameter(Decode("¨£¹¶\u0088¤\u0090", "Ü\u0094[ý\u000C\u0099Ô"), brainId)
                .AddParameter(Decode("", "F±ìÞ#eSú:\n"), since)
                .AddParameter(Decode("ëæÈÎòÉ£¤µ\u00A0±\u0097\u0087¥\u009Fpzyxp", ""), 12);
            return _connection.Execute<ChangesResponse>(request);
        }

        public override ApiResult<List<Guid>> GetItemIds(Guid brainId, int count) {
            // count is sent unchanged, with no range check, so zero or negative values reach the
            // server.
            ApiRequest request = _connection.CreateRequest(Decode("", "I^\u0091\u000Bq3\u000B51ä6¿¶À%"))
                .AddParameter(Decode("ulDE]s%", ""), brainId)
                .AddParameter(Decode("\u000Còìæï", "vÙ2ü\u001B\u0086®!Å\u0018"), count);
            return _connection.Execute<ApiResult<List<Guid>>>(request);
        }

        public override async Task<ApiResult<string>> ExportAsync(Guid brainId, Guid? thoughtId, ExportFormat format) {
            // thoughtId is nullable and is attached even when it has no value; the format enum
            // goes as a single parameter.
            ApiRequest request = _connection.CreateRequest(Decode("ýÐÎµ¯£\u0094°\u0081\u0084\u0097ÔDoeKwI_@n0%", "Zhïû[ô"))
                .AddParameter(Decode(",'=\n\u00048\u001C", ""), brainId)
                .AddParameter(Decode("\u0087\u009BpnucWA", ":ùøÆ\u0088ð\u0018Á"), thoughtId)
                .AddParameter(Decode("[WO#.&\r\u0019\u0017\u000B", "Iç=À\u0099ÀòÓÞ\u0094Ú"), format);
            // Runs through SendAsync, unlike LoginAsync and DeleteBrainAsync, which use
            // ExecuteAsync.
            return await _connection.SendAsync<ApiResult<string>>(request);
        }

        public override async Task<BrainInfo> GetBrainInfoAsync(Guid brainId) {
            ApiRequest request = _connection.CreateRequest(Decode("NAYD\\2\u000B!25\0E6\u001D\u000BÄÿõòÌèÓÔÛ¶¿", "w\u0094Ó=jÙQwùlÖÅ\nq\u0090"))
                .AddParameter(Decode("re\u007FLBz^", ""), brainId);
            return await _connection.SendAsync<BrainInfo>(request);
        }

        public override async Task<OperationResult> UpdateFileAsync(Guid fileId, bool flatten, List<FileUpdate> updates) {
            // The whole updates list is attached as one parameter object, not one parameter per
            // update.
            ApiRequest request = _connection.CreateRequest(Decode("", ">Å\u008BÜÜ¿"))
                .AddParameter(Decode("¥¼´µ\u008D£\u0095", ""), fileId)
                .AddParameter(Decode("\u0004\u0007+÷ëüþý", "\u0094§\n'\\X3èô="), flatten)
                .AddParameter(Decode("´¯\u0085\u0082\u009C¸bkjenKYA", ""), updates);
            return await _connection.SendAsync<OperationResult>(request);
        }

        public override async Task<OperationResult> DeleteBrainAsync(Guid brainId) {
            // Runs through ExecuteAsync with the brain id as the only argument.
            ApiRequest request = _connection.CreateRequest(Decode("rM]@X6\u0007=>\t\u0004A&\u0019íîÇýíÏËÝØ£½¹¸°©\u0085\u009D\u0091", "âñMþ²"))
                .AddParameter(Decode("", ""), brainId);
            return await _connection.ExecuteAsync<OperationResult>(request);
        }

        public override async Task<OperationResult> ResetPasswordAsync(string email) {
            // Only the email is sent; no session or client id is added here.
            ApiRequest request = _connection.CreateRequest(Decode("", "~Ç\u009EÌÑ1ÅÇ\u008Bnº"))
                .AddParameter(Decode("P_VH/)\"3", "\u0081wàKÅÉ"), email);
            return await _connection.ExecuteAsync<OperationResult>(request);
        }

        public override SyncPackage GetSyncPackage(Guid brainId, long revision, int maxCount) {
            // Sets the GET verb explicitly, while many other methods leave it to CreateRequest's
            // default. revision and maxCount are sent without validation.
            ApiRequest request = _connection.CreateRequest(Decode("", "©ê\u0004Êqò"), HttpVerb.Get)
                .AddParameter(Decode("íÜÂÐó¥", "Ia<·Ô\u001C îç\u0092uÊ\u001Bu´"), brainId)
                .AddParameter(Decode("", "\u001Adºõ"), revision)
                .AddParameter(Decode("ÆÄÆÔª\u009B¦¬¸", "Z¥s2\u008E!¼"), maxCount);
            return _connection.Execute<SyncPackage>(request);
        }

        public override async Task<SyncPackage> GetInitialSyncPackageAsync(Guid brainId) {
            // Also GET, but without a revision or count, so the caller cannot limit how much comes
            // back.
            ApiRequest request = _connection.CreateRequest(Decode("&\u0019ñüôêÓÉÊÝØí\u008Eµ£\u009C\u0097\u008D\u009A\u0094Vaez|KMZV", "©Z\u001FR"), HttpVerb.Get)
                .AddParameter(Decode("sj~OC}_", "ß¤\u000F}\"$Ó½Tà\u008D8\rât«Ñ!"), brainId);
            return await _connection.SendAsync<SyncPackage>(request);
        }

        public override AccountResult ChangeSubscription(SubscriptionType subscriptionType) {
            // The enum is cast to int, so its numeric value is what is sent; renumbering
            // SubscriptionType changes what the server receives.
            ApiRequest request = _connection.CreateRequest(Decode("", "_ÓVJ"), HttpVerb.Post)
                .AddParameter(Decode("", ""), (int)subscriptionType);
            return _connection.Execute<AccountResult>(request);
        }

        public override BrainStatus GetBrainStatus(Guid brainId) {
            // Sent as POST even though it only reads status for one brain id.
            ApiRequest request = _connection.CreateRequest(Decode("", ""), HttpVerb.Post)
                .AddParameter(Decode("_6*;7)\u0003", "Ù±S^\u00A0üc²>Y6!f"), brainId);
            return _connection.Execute<BrainStatus>(request);
        }

        public override ApiResult<SyncResult> PushItems(Guid brainId, ItemKind kind, Dictionary<Guid, ItemState> items) {
            // One request carries the whole dictionary, and the single kind argument applies to
            // every entry in it.
            ApiRequest request = _connection.CreateRequest(Decode("óÂÜÃÙ±\u0086¾¿¶\u0085Â³\u009EwZc}L_CWh6($\"-", ""), HttpVerb.Post)
                .AddParameter(Decode("\u009Evj{wiC", "Ò/w\u0083¾rÒ\u001DWy9"), brainId)
                .AddParameter(Decode("", ""), kind)
                .AddParameter(Decode("ß¯£´¶«§\u008E\u0097\u009Epy~jl", ""), items);
            return _connection.Execute<ApiResult<SyncResult>>(request);
        }

        public override OperationResult RenameBrain(Guid brainId, string name) {
            // The new name is sent unchanged; an empty or null name is not rejected before
            // sending.
            ApiRequest request = _connection.CreateRequest(Decode("", "ý.%\u0089\u008C%BüÍ"), HttpVerb.Post)
                .AddParameter(Decode("tw{\u007FjN", ""), brainId)
                .AddParameter(Decode("HLX'9$>1\u000B", "S\u000B\u0001Í\u0099ÏÄY"), name);
            return _connection.Execute<OperationResult>(request);
        }

        public override ApiResult<List<BrainSummary>> GetBrains() {
            // POST with no parameters; the list comes back wrapped in ApiResult.
            ApiRequest request = _connection.CreateRequest(Decode("ôËÇÊ¦¸\u009D·¸\u008F\u008EÛ¼f~VwpAAQx#%59:\u0004\u001E\0", ""), HttpVerb.Post);
            return _connection.Execute<ApiResult<List<BrainSummary>>>(request);
        }

        public override OperationResult ShareBrain(Guid brainId, Guid userId, string message) {
            // The message is attached even when null or empty.
            ApiRequest request = _connection.CreateRequest(Decode("", ""), HttpVerb.Post)
                .AddParameter(Decode("yPHYYw!", "Q*éµÆúºµ"), brainId)
                .AddParameter(Decode("Q\u00049'2S)\u001A\u0002\u0015ëùûãÁÓÇÚÒ\u008A®", ""), userId)
                .AddParameter(Decode("", ""), message);
            return _connection.Execute<OperationResult>(request);
        }

        public override OperationResult UnshareBrain(Guid brainId) {
            // Only the brain id is sent, with no user id, unlike ShareBrain.
            ApiRequest request = _connection.CreateRequest(Decode("", ""), HttpVerb.Post)
                .AddParameter(Decode("èãùöÈäÐ", "nWßä"), brainId);
            return _connection.Execute<OperationResult>(request);
        }

        public override async Task<ApiResult<DateTime>> GetLastModifiedAsync(Guid brainId, Guid itemId) {
            // Both ids are needed; the timestamp comes back wrapped in ApiResult, so callers check
            // the result before using the date.
            ApiRequest request = _connection.CreateRequest(Decode("ðÏÃÎÚ´\u0081»¼\u008B\u008Aß°\u009BrL`oCJXZ[+8\u001E5\u0005\u0001\t\u001F\u0018àÏóíÅóÇØÙ", "ëb\u009FµU§ô\u00950"), HttpVerb.Post)
                .AddParameter(Decode("", ""), brainId)
                .AddParameter(Decode("", "\u009DxnYº{®Â.\u0017"), itemId);
            return await _connection.SendAsync<ApiResult<DateTime>>(request);
        }

        public override async Task<SyncPackage> GetItemSyncPackageAsync(Guid brainId, Guid itemId) {
            // GET for a single item's package, keyed by both the brain id and the item id.
            ApiRequest request = _connection.CreateRequest(Decode("", "\u001Ba«8\u007F\u0095³³ð"), HttpVerb.Get)
                .AddParameter(Decode("", ""), brainId)
                .AddParameter(Decode("îâéÅÈÚÔ¥©º\u009C¸", "Ï<¸ÊÝ>pÊÚ¥D'+"), itemId);
            return await _connection.SendAsync<SyncPackage>(request);
        }

        public override OperationResult RestoreBrain(Guid brainId) {
            // POST carrying only the brain id.
            ApiRequest request = _connection.CreateRequest(Decode("è§»¦²¬©\u0083\u0094\u0093a&BrsJZV\u007F9<*$3\u0005\u00073\u001Aãèûûè", ">¤-«"), HttpVerb.Post)
                .AddParameter(Decode("!\u0014)\u0017\u0002C9\nòåûéËÓÑÃ×ª¢\u009A¾", "Àjn´»°\u009FÉ¿"), brainId);
            return _connection.Execute<OperationResult>(request);
        }

        public override OperationResult UploadBrain(Stream content) {
            // The stream is attached as a file and not rewound or disposed here, so the caller
            // owns it and must set its position before the call.
            ApiRequest request = _connection.CreateRequest(Decode("¼\u0093\u008FsiaVNOFU\u0012\u0017>04\t\u0013*\u001C\u001DääþëëÏÎöÎ¬\u00AD¼²", "3!\u009CþxlT\u008F$"), HttpVerb.Post)
                .AddFile(Decode("", "\u000E\u0013Ii2'Wbzw"), content);
            // Runs through ExecuteLongRunning, which PrepareFile also uses.
            return _connection.ExecuteLongRunning<OperationResult>(request);
        }

        public override ApiResult<ItemState> UpdateItem(Guid brainId, Guid itemId, ItemKind kind, LinkKind linkKind, List<Guid> relatedIds, bool recursive) {
            // relatedIds is attached last, after recursive, so the parameter order differs from
            // the method's argument order.
            ApiRequest request = _connection.CreateRequest(Decode("", "R\u000F\u0004×"))
                .AddParameter(Decode("\u001D\u000C\u0012àÃõ", ""), brainId)
                .AddParameter(Decode("i`xIIgQ", "Ä\u000CdÕû\u0082à3ö\u0006÷ø\u0010"), itemId)
                .AddParameter(Decode("", "ó7Âå\u009E\u0003\t"), kind)
                .AddParameter(Decode("PS_[u)/\0\"\u0012\u000C", ""), linkKind)
                .AddParameter(Decode("", "\u0001©¼û÷!øÀæK"), recursive)
                .AddParameter(Decode("", ""), relatedIds);
            return _connection.Execute<ApiResult<ItemState>>(request);
        }

        public override OperationResult UploadChunk(Guid uploadId, byte[] buffer, int offset, int count, long totalLength) {
            // count bytes of buffer go into the body as an octet stream, while offset and
            // totalLength travel as parameters. uploadId is the value that ties these chunks to
            // CompleteUpload.
            ApiRequest request = _connection.CreateRequest(Decode("æÙ±¼´ª\u0093\u0089\u008A\u009D\u0098,]cqkCnXR''$\u0004'\u000B\u000F7\u001FíüîÕõÑÅÙ", ""), HttpVerb.Post)
                .AddBody(MediaTypes.OctetStream, buffer, count)
                .AddParameter(Decode("rqauT@", "?µ\u000Eý1¸ëäzã"), uploadId)
                .AddParameter(Decode("xJ\\^\\w+(6\"", "ê¤v\u0015Ú"), offset)
                .AddParameter(Decode("`tVH\\uG1) \t\u0004\u0006\u001B", "CfÀ©Æ"), totalLength);
            return _connection.Execute<OperationResult>(request);
        }

        public override OperationResult CompleteUpload(Guid uploadId, long totalLength) {
            // Takes the same uploadId and totalLength as UploadChunk, so the caller must pass the
            // values used for the chunks.
            ApiRequest request = _connection.CreateRequest(Decode("", "ÃÈA$òùnä\u0017*"), HttpVerb.Post)
                .AddParameter(Decode("VU]Y\u0008,", ""), uploadId)
                .AddParameter(Decode("", "ð\u008D½°\u0094Úü:\u0099A%¾°å"), totalLength);
            return _connection.Execute<OperationResult>(request);
        }

        public override OperationResult ReportError(Guid brainId, int code, string message) {
            // The integer code and the message are sent unchanged; nothing is logged locally.
            ApiRequest request = _connection.CreateRequest(Decode("", "íºÙq!"), HttpVerb.Post)
                .AddParameter(Decode("", "Oðé@¡ÍÑË\u009EÖë="), brainId)
                .AddParameter(Decode("", "æ§óT3aÈ"), code)
                .AddParameter(Decode("Ð\u00A0þ", ""), message);
            return _connection.Execute<OperationResult>(request);
        }

        public override ShareInfo GetShareInfo(Guid brainId) {
            // The brain id is the only parameter; the reply is read directly into ShareInfo
            // without an ApiResult wrapper.
            ApiRequest request = _connection.CreateRequest(Decode("Qlba{W`\\](+`\u00118\u0010(\u0007\u000BòâàáÏÚÄÒëË§¹¡¨", "\u00AD\u0086\tÄ@z\u0081Â¢!"))
                .AddParameter(Decode("RQAUt ", ""), brainId);
            return _connection.Execute<ShareInfo>(request);
        }

        public override OperationResult LeaveBrain(Guid brainId) {
            // Sends only the brain id.
            ApiRequest request = _connection.CreateRequest(Decode("", "×\u0002¼\u009E"))
                .AddParameter(Decode("ziy}lH", "\u001B\u0090\u0018Eg"), brainId);
            return _connection.Execute<OperationResult>(request);
        }

        public override ApiResult<SyncState> GetSyncState(Guid brainId, bool includeDetails) {
            // includeDetails is always sent, including when false.
            ApiRequest request = _connection.CreateRequest(Decode("¯ayd|RkARU e\u001711\u0007\u0001\u001D\u0001çÚéùý", ",Bç¦Ú \u008E¥e+²«Õ¢\u009Fp¶"))
                .AddParameter(Decode("", ""), brainId)
                .AddParameter(Decode("\\P#>\u00177\u000B\u000C\u001E\u00030àé÷ÔÄßüÏÓ§\u009B½°\u008E\u0093", ""), includeDetails);
            return _connection.Execute<ApiResult<SyncState>>(request);
        }

        public override ApiResult<List<SearchHit>> SearchBrain(Guid brainId, string query) {
            // POST with the brain id and the query text, which is passed through unchanged.
            ApiRequest request = _connection.CreateRequest(Decode("", ""), HttpVerb.Post)
                .AddParameter(Decode("", "ª\u0088ÚÆö¾ïT"), brainId)
                .AddParameter(Decode("ÂÏ¤º¶", "K+LðÃ\u0019ø\u008A2@Ò\u0017Ú¼"), query);
            return _connection.Execute<ApiResult<List<SearchHit>>>(request);
        }

        public override ApiResult<FileDetails> GetFileDetails(FileDescriptor file) {
            // The whole FileDescriptor is attached as a single parameter object.
            ApiRequest request = _connection.CreateRequest(Decode("", "KÊ²&È2\u0085\u0090"))
                .AddParameter(Decode("nxkkTDVN6 ?9\u001D\r\r\u001D\u0014ää", ""), file);
            return _connection.Execute<ApiResult<FileDetails>>(request);
        }

        public override ApiResult<FileDetails> PrepareFile(FileDescriptor file, bool overwrite, bool keepHistory) {
            // overwrite and keepHistory are always sent with the descriptor; like UploadBrain, it
            // runs through ExecuteLongRunning rather than Execute.
            ApiRequest request = _connection.CreateRequest(Decode("ÝðîÕÏÃôÐ¡¤·ô¥\u008C\u0084¢\u0090gx`sGGD^]$86>4\u0018\u000B\u0017\táÂüÿÏ", ""))
                .AddParameter(Decode(">\u0008\u001B\u001B\u0004\u0014æþæðÏÉíÝÝ\u00AD¤´´", "Cª·´`\u0093®"), file)
                .AddParameter(Decode("}}PzTJO#9!:\u000E%\u0019\u0014\u001Bëÿö", "\\\u001E\u009Bþ"), overwrite)
                .AddParameter(Decode("6\u0015=\u0015\u0012æÜàðìÄÈÖõ§®ª¤", ""), keepHistory);
            return _connection.ExecuteLongRunning<ApiResult<FileDetails>>(request);
        }

        public override ApiResult<FileSettings> GetFileSettings(bool includeDefaults) {
            // includeDefaults is the only parameter; settings come back wrapped in ApiResult.
            ApiRequest request = _connection.CreateRequest(Decode("", "9÷aÄêÏ±\u000F"))
                .AddParameter(Decode("", "ÉB\u0093S ê0ÊºHg\u001A\u008Fûa;"), includeDefaults);
            return _connection.Execute<ApiResult<FileSettings>>(request);
        }
    }
}
