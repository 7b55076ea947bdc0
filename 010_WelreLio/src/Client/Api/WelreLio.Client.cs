/*
 * Turns typed calls into requests sent over a ServerConnection. Each method that builds a request
 * gets a string from Decode and passes it to CreateRequest, adds its arguments with AddParameter
 * (or AddStream or AddFile) under names that also come from Decode, and hands the request to one
 * of the connection's send methods, typed to the result it expects. The connection and client info
 * are set once in the constructor and then only read, so no call here changes state that a later
 * call depends on. Some requests name a host from ApiHosts (Legacy, Sync or Brains); the rest use
 * the single-argument CreateRequest. Each method has a fixed send path: Send or SendLongRunning
 * for the synchronous ones, and an awaited SendAsync or SendQueuedAsync for the asynchronous ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Core.Brains;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Accounts;
using WelreLio.Core.Model.Sync;
using WelreLio.Core.Net;

namespace WelreLio.Client.Api
{
    /// <summary>
    /// Typed client that overrides the members of WelreLioClientBase. All network work goes through
    /// the connection it is given, so it holds no per-call state of its own.
    /// </summary>
    public class ClientAPI : WelreLioClientBase
    {
        /// <summary>
        /// Both references are stored as given, with no null check here. A null connection would
        /// only fail later, on the first call that touches it.
        /// </summary>
        public ClientAPI(ServerConnection connection, ClientInfo clientInfo)
        {
            this._connection = connection;
            this._clientInfo = clientInfo;
        }

        /// <summary>
        /// Sends the session id and returns the connection's typed result directly, without
        /// checking or changing it.
        /// </summary>
        public override ApiResult<bool> ValidateSession(Guid sessionId)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("JEUXPN\u000F%61<I)\u001B\u001EñËâö÷ËéËÓ²¼", "\u0005\u0014À?L"))
                .AddParameter(Decode("", "×àå0\u0095C¨«6}!P2\"g"), sessionId);
            return this._connection.Send<ApiResult<bool>>(request);
        }

        /// <summary>
        /// Reversible character mask keyed by the first four characters of key, so key must hold at
        /// least four characters or indexing throws. XOR is its own inverse, so running the output
        /// through again with the same key gives the input back. The output always has the same
        /// length as text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The four chars add up as an int, and the cast to char keeps only the low 16 bits, so
            // the sum wraps at 65536. For example, key chars with codes 100, 50, 100 and 50 give
            // seed 300. Characters after the fourth have no effect.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % binds tighter than ^, so each char is XORed with (seed + 7i) mod 255, a
                // value from 0 to 254. With seed 300 this gives 45 for position 0 and 52 for
                // position 1. The mask changes with position, so equal characters in text come out
                // different.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Reports the connection's own state and sends no request, so it costs nothing and can be
        /// called at any time.
        /// </summary>
        public override bool IsOnline()
        {
            return this._connection.IsConnected();
        }

        /// <summary>
        /// The only method that reads _clientInfo. It attaches the device id next to the caller's
        /// user name and password, so a login is tied to the device set at construction.
        /// </summary>
        public override async Task<LoginResult> LoginAsync(string userName, string password)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("i$:93/(\u0004\u0015\u0010ã¨ÏàèË", ""))
                .AddParameter(Decode("CN!9<8\r\u0002!\u00079îëøôÞÂÉÆÞ±º", ""), userName)
                .AddParameter(Decode("âøÓÔÙÚÎ§", "BÇÔ³\t "), password)
                .AddParameter(Decode("", ""), this._clientInfo.DeviceId);
            // The result is awaited and returned unchanged. Any exception the connection throws
            // reaches the caller.
            return await this._connection.SendAsync<LoginResult>(request);
        }

        /// <summary>
        /// Async counterpart to SetBrainDescription in style. The brain id and the new title are
        /// sent as two parameters, and the base ApiResponse is returned without a payload.
        /// </summary>
        public override async Task<ApiResponse> SetBrainTitleAsync(Guid brainId, string title)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", "ÆäO>$\u001B\u008F"))
                .AddParameter(Decode("³¾±©«\u008D", ""), brainId)
                .AddParameter(Decode("ýÊÈÖ", ""), title);
            return await this._connection.SendAsync<ApiResponse>(request);
        }

        /// <summary>
        /// Synchronous: it blocks until Send returns.
        /// </summary>
        public override ApiResponse DeleteBrain(Guid brainId)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", "\u008B\u001EÙô_}"))
                .AddParameter(Decode("òåÿÌÂúÞ", "¶\u0008\u001D´Y"), brainId);
            return this._connection.Send<ApiResponse>(request);
        }

        /// <summary>
        /// Each of the eight arguments becomes its own parameter, in the order written, including
        /// the two flags and the optional referrer, which are passed through as given.
        /// </summary>
        public override async Task<AccountResult> CreateAccountAsync(string email, string password, string firstName, string lastName, string language, bool newsletter, bool acceptedTerms, string referrer)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", "ñÝL½E+ü\u008Aº"))
                .AddParameter(Decode(":\u000B\u000C\u001D\u0017", ""), email)
                .AddParameter(Decode("2(#$)\n\u001E\u0017", "~ýD\u0081dõP°Mu"), password)
                .AddParameter(Decode("æîüæèíËÜÝ", ""), firstName)
                .AddParameter(Decode("_[2<\u000170\u0001", "\u000Cª\u0089òVs¦PlUb/zü*Ò"), lastName)
                .AddParameter(Decode("ÑØ×Ë®¦£°", "8\\Ü3èÖÞn"), language)
                .AddParameter(Decode("", "Ó[ÆQî"), newsletter)
                .AddParameter(Decode("", "K^u1Ú:\u0099j"), acceptedTerms)
                .AddParameter(Decode("\nôæüáõÍÍöÊÐ³½", "4Æ#[-q["), referrer);
            return await this._connection.SendAsync<AccountResult>(request);
        }

        /// <summary>
        /// Builds a request with no parameters, so the server has to work out whose account is
        /// meant from the connection itself.
        /// </summary>
        public override UserInfoResult GetAccountInfo()
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", ""));
            return this._connection.Send<UserInfoResult>(request);
        }

        /// <summary>
        /// Unlike GetAccountInfo, this one looks an account up by the email the caller supplies.
        /// </summary>
        public override ApiResult<AccountDetails> GetAccountDetails(string email)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("ÎÁÙÄÜ²\u008B¡²µ\u0080Å¶\u009DtA{ypbIRWJ(9\u001D5\u0004\u0006", ""))
                .AddParameter(Decode("Ô¡¤¦¼²\u0086¹\u0098\u009Fnfz`nF", "buß\u0002}å}n\u001F¤"), email);
            return this._connection.Send<ApiResult<AccountDetails>>(request);
        }

        /// <summary>
        /// Takes no arguments and returns the server's status as a StatusResult.
        /// </summary>
        public override StatusResult GetServerStatus()
        {
            ApiRequest request = this._connection.CreateRequest(Decode("[jdkAY~V'.-z\u001B\u0006\u001E3\n\u001Eïãç×ËÚÄ", "5j\u0012V¡ph."));
            return this._connection.Send<StatusResult>(request);
        }

        /// <summary>
        /// Uses the default host. GetLegacyServerVersion asks the same kind of question of the
        /// Legacy host.
        /// </summary>
        public override ApiResult<string> GetServerVersion()
        {
            ApiRequest request = this._connection.CreateRequest(Decode(" \u001FóþêäÑËÌÛÚï\u0080«¡\u0093\u0093\u008F\u009F¹iF~|WFS", "³Y\u0093ÒRµ\u0011×"));
            return this._connection.Send<ApiResult<string>>(request);
        }

        public override ApiResult<string> GetLegacyServerVersion()
        {
            // The ApiHosts.Legacy argument routes this request to another host than the one the
            // single-argument CreateRequest uses.
            ApiRequest request = this._connection.CreateRequest(Decode("a\\21+'\u0010\u000C\r\u0018\u001BPÁèàÝÐÆÞÃû«¨\u0091»\u0092\u008Dº\u0084\u0091", ""), ApiHosts.Legacy);
            return this._connection.Send<ApiResult<string>>(request);
        }

        /// <summary>
        /// Besides the brain id and since, a third parameter always carries the literal 12, which
        /// the caller cannot change.
        /// </summary>
        public override HistoryResult GetChanges(Guid brainId, DateTime since)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", ""))
                .AddParameter(Decode("\u009Arfg{UG", "I\u00A0q\u009D\u001B\u009B"), brainId)
                .AddParameter(Decode("", "\u000E`I+75j"), since)
                .AddParameter(Decode("! \u000E\u0004(\u0007\u001Dîïæ÷íÍûÑÉ±\u00A0¿¹", "\u0006×H,ãjõåL<"), 12);
            return this._connection.Send<HistoryResult>(request);
        }

        /// <summary>
        /// count is passed through unchecked, so zero or negative values go to the server as they
        /// are.
        /// </summary>
        public override ApiResult<List<Guid>> GetRecentIds(Guid brainId, int count)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", ""))
                .AddParameter(Decode("", "5¥MÈQÀñb{ò"), brainId)
                .AddParameter(Decode("kkG_@", "x*\nk"), count);
            return this._connection.Send<ApiResult<List<Guid>>>(request);
        }

        /// <summary>
        /// A null userId is still added as a parameter, not left out. The request goes out through
        /// SendQueuedAsync rather than SendAsync.
        /// </summary>
        public override async Task<ApiResult<string>> ShareBrainAsync(Guid brainId, Guid? userId, ShareRole role)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("ÔëçêÆØý×Ø¯®û\u009C\u0087\u009D£\u009F\u0091tyAiN", "95ñ'°Ò&\u0085ùã"))
                .AddParameter(Decode("ÒÅß¬¢\u009A¾", ""), brainId)
                .AddParameter(Decode("_SK'\":\u001C8", ""), userId)
                .AddParameter(Decode("\tåùõüÔó×ÅÙ", "Õ¾\u0012ÖPY"), role);
            return await this._connection.SendQueuedAsync<ApiResult<string>>(request);
        }

        /// <summary>
        /// Queued like the other brain-info and sync reads, not sent straight through SendAsync.
        /// </summary>
        public override async Task<BrainInfoResult> GetBrainInfoAsync(Guid brainId)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("ÙôêéÃßøÔ¥\u00A0³ø\u0099\u0080\u0098±\u0088c`~V}FI@I", "\n.Ö{Ü\u008B"))
                .AddParameter(Decode("J]WT*\u00026", "=\u0006tp*p\u0018"), brainId);
            return await this._connection.SendQueuedAsync<BrainInfoResult>(request);
        }

        /// <summary>
        /// mode and the full items list travel in a single request. An empty list is still sent,
        /// since nothing here checks it.
        /// </summary>
        public override async Task<ApiResult<bool>> PushChangesAsync(Guid brainId, MergeMode mode, List<SyncItem> items)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("ø×Ë¶¢¼\u0099³\u0084\u0083\u0092×UwjthFhCYV(\u000C78\u0007\u001A\u0003", "Ë\u000Eëå®ÙUù¤"))
                .AddParameter(Decode("\u001DôìýõëÍ", "ZÞ¾\u0087\u0013>7«"), brainId)
                .AddParameter(Decode("", "Áü\u009EÄ-)Ö\u0099±"), mode)
                .AddParameter(Decode("", ""), items);
            return await this._connection.SendQueuedAsync<ApiResult<bool>>(request);
        }

        /// <summary>
        /// Sends only the brain id, and the result is returned without being inspected.
        /// </summary>
        public override async Task<ApiResponse> LeaveBrainAsync(Guid brainId)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("yTJI#?\u00184\u0005\0\u0013X-àâ÷ÌÄÚÆÐÔ§ª¦°\u008F\u0089¢\u009C\u0092o", "é\u0096çÁ\u0082Ïv"))
                .AddParameter(Decode("\u000CóâüÜø", "@S\u0015Ð×Ûwø"), brainId);
            return await this._connection.SendAsync<ApiResponse>(request);
        }

        /// <summary>
        /// Takes only the email, because no session or user id is needed to ask for a reset.
        /// </summary>
        public override async Task<ApiResponse> RequestPasswordResetAsync(string email)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("ÖéáìÄÚãÙÚ\u00AD¨ý\u008A\u0085\u0089\u008A¥\u009DwxevRC|PO&>\u00145>\u000F\u0001", ""))
                .AddParameter(Decode("", "´-5¬a0"), email);
            return await this._connection.SendAsync<ApiResponse>(request);
        }

        /// <summary>
        /// Synchronous read on the Sync host that pages by revision and batchSize.
        /// GetSyncStateAsync asks the same host by brain id alone.
        /// </summary>
        public override SyncStateResult GetSyncState(Guid brainId, long revision, int batchSize)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("\u0099´ª©\u0083\u009F¸\u0094dcr7XCYg^0?5%\r\u001C\u0002\u0010>ääû÷ÞÌÞÜÒ", ""), ApiHosts.Sync)
                .AddParameter(Decode("", ""), brainId)
                .AddParameter(Decode("\u0089vhbcQCJ@_5", "2µ\u001FógWä\u008B\u009A³àvÓA"), revision)
                .AddParameter(Decode("m}iMAbQE#", "\u0084¶¨*'"), batchSize);
            return this._connection.Send<SyncStateResult>(request);
        }

        /// <summary>
        /// Takes only the brain id and returns the same SyncStateResult type as the paged overload,
        /// but through the queued async path.
        /// </summary>
        public override async Task<SyncStateResult> GetSyncStateAsync(Guid brainId)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", ""), ApiHosts.Sync)
                .AddParameter(Decode("MD\\-%\u001B=", "CDßÇ\u0092bvPþ"), brainId);
            return await this._connection.SendQueuedAsync<SyncStateResult>(request);
        }

        public override AccountResult ChangeAccountType(AccountType accountType)
        {
            // The enum is cast to int before it is added, so the numeric value is sent rather than
            // the member name. For example, a member defined as 2 goes out as 2.
            ApiRequest request = this._connection.CreateRequest(Decode("ÁüÒÑËÇð¬\u00AD¸»ð¡\u0088\u0080´B\u007Fep-s_X", "\r.\u0089Í\u0006IX&"), ApiHosts.Brains)
                .AddParameter(Decode("", "ªcv»"), (int)accountType);
            return this._connection.Send<AccountResult>(request);
        }

        /// <summary>
        /// Sent to the Brains host with only the brain id.
        /// </summary>
        public override BrainAccessResult GetBrainAccess(Guid brainId)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", ""), ApiHosts.Brains)
                .AddParameter(Decode("ª½·´\u008A¢\u0096", "Ý«6\t%ÜÙõ\u00A0àÉ#ç\u0007"), brainId);
            return this._connection.Send<BrainAccessResult>(request);
        }

        /// <summary>
        /// The version and the whole states dictionary go out in one call. The result wraps a
        /// BrainUpdate built on the other side.
        /// </summary>
        public override ApiResult<BrainUpdate> UpdateBrain(Guid brainId, BrainVersion version, Dictionary<Guid, ThoughtState> states)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", ""), ApiHosts.Brains)
                .AddParameter(Decode("Ù°¨¹¹\u0097\u0081", "\u0098L\u001B»Ä"), brainId)
                .AddParameter(Decode("}qRD@B\u0013<5%'", "\u0001¾\rKFê"), version)
                .AddParameter(Decode("", "\u0018ó/]ýNâO"), states);
            return this._connection.Send<ApiResult<BrainUpdate>>(request);
        }

        /// <summary>
        /// Same shape as SetBrainTitleAsync, but synchronous and aimed at the Brains host.
        /// </summary>
        public override ApiResponse SetBrainDescription(Guid brainId, string description)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("ï¦¸§½\u00ADª\u0082\u0093\u0092`%Bm}KD@h;'3\u0012,\u0017\u0003\u0001(äøàäé", "ã\u0004×ü; ¶>É"), ApiHosts.Brains)
                .AddParameter(Decode("", "!ðÞú\u0086öë¥Ï\u0094"), brainId)
                .AddParameter(Decode("\u0091\u0083`oalvIC", "\u0004Co>Ýû\u009D\""), description);
            return this._connection.Send<ApiResponse>(request);
        }

        /// <summary>
        /// The only brains request here with no parameters. The list comes back wrapped in
        /// ApiResult.
        /// </summary>
        public override ApiResult<List<BrainSummary>> GetBrains()
        {
            ApiRequest request = this._connection.CreateRequest(Decode("\0?\u0013\u001E\n\u00041ëìûú\u008FàËÁû¬¥¶´º¥\u008C\u0098\u009Emnpjl", "¢ê©\u001C×@\u0002¿Ñ"), ApiHosts.Brains);
            return this._connection.Send<ApiResult<List<BrainSummary>>>(request);
        }

        /// <summary>
        /// The message is passed through as given, with no length or null check here.
        /// </summary>
        public override ApiResponse InviteUser(Guid brainId, Guid userId, string message)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("\u0093¢¼£¹\u0091¦\u009E\u009Fid!ToPERQ^2(\u00134\r\u000E\u001C\u0012=äàöôÅÉÝ", "+\u008D¥bqãÊågo4,"), ApiHosts.Brains)
                .AddParameter(Decode("hcyvHdP", "8iÊ\u009DylmPXLß"), brainId)
                .AddParameter(Decode("=\u0018\u0015\u0013\u0006G=öþù÷íÏ×ÕÏ«¦¾\u009Eº", "íÖ®ÞN\u0091ü"), userId)
                .AddParameter(Decode("\u001Eåç÷÷ÄÆÜüØ", "j\u008E6NÙ>õ×"), message);
            return this._connection.Send<ApiResponse>(request);
        }

        /// <summary>
        /// Takes the invitation id only, not a brain id. AcceptInvitation is keyed the same way.
        /// </summary>
        public override ApiResponse RevokeInvitation(Guid invitationId)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("¨fxg}mjBSR!f\u0014>-\u0004\u001F\0\u0015âáîâøãÄÝÞ¬¢\u008D´°\u0086\u0084\u0095\u0099r", "µã\u0099È3rO\u0096"), ApiHosts.Brains)
                .AddParameter(Decode(",'=\n\u00048\u001C", "è§;\u0082(ö¾û\u0015Ü¹"), invitationId);
            return this._connection.Send<ApiResponse>(request);
        }

        /// <summary>
        /// Needs both the brain and the thought id, and is queued through SendQueuedAsync.
        /// </summary>
        public override async Task<ApiResult<DateTime>> GetLastModifiedAsync(Guid brainId, Guid thoughtId)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("sB\\CY1\u0006>?6\u0005B3\u001EöÈäãÿÆÄÞß¯¼\u0082¹¹\u008D\u008D\u009B\u009CeLnbxpB_\\", "\u0091³\u009B?x'Í\""), ApiHosts.Brains)
                .AddParameter(Decode("ðëÁÎÀüØ", ""), brainId)
                .AddParameter(Decode("MGN +';8\n\u001F;\u001D", "åz_lÎ{\u0016Ù"), thoughtId);
            return await this._connection.SendQueuedAsync<ApiResult<DateTime>>(request);
        }

        /// <summary>
        /// The clientId comes from the caller, not from _clientInfo, so the caller picks which
        /// client's sync state is reset.
        /// </summary>
        public override async Task<SyncStateResult> ResetSyncAsync(Guid brainId, Guid clientId)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("\u001F6(\u0017\r\u001D:\u0012ãâñ¶çÂÚôÈ·«²°²\u0083\u0083\u0080½jft", "\u009A¾Ã/("), ApiHosts.Sync)
                .AddParameter(Decode("\u001Föêû÷éÃ", "GR\rÖF£\u0083¶ÜØj\u0086"), brainId)
                .AddParameter(Decode("ùëÒÌ×Ó¯¬¾£\u0097\u0081", "`îZî\u0088,ñ\u0013ôp"), clientId);
            return await this._connection.SendQueuedAsync<SyncStateResult>(request);
        }

        public override ApiResponse AcceptInvitation(Guid invitationId)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", ""), ApiHosts.Brains)
                .AddParameter(Decode("Øÿ°¸»è\u00A0\u009D\u009B\u009E\u0092wei{UA@Xt ", "ÄA6{{Y\u008D¼4v\u009E"), invitationId);
            return this._connection.Send<ApiResponse>(request);
        }

        /// <summary>
        /// The caller keeps ownership of the stream. This method neither rewinds nor disposes it,
        /// and the request goes through SendLongRunning instead of Send.
        /// </summary>
        public override ApiResponse UploadBackup(Stream stream)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("ªdzysohDUP#h\u001D >\u000E\u0003\u0005<\u0016çêúôÑÝÙÔü°¢·¶\u0084", "ç\u008BºËK¼ýl"), ApiHosts.Brains)
                .AddStream(Decode("", "\n8ä^¡[´´OÍ,"), stream);
            return this._connection.SendLongRunning<ApiResponse>(request);
        }

        /// <summary>
        /// Six parameters are added in a fixed order. linkIds is passed as a List&lt;Guid&gt;, and
        /// a null list is not replaced with an empty one here.
        /// </summary>
        public override ApiResult<ThoughtState> GetThoughtState(Guid brainId, Guid thoughtId, BrainVersion version, SyncMode mode, List<Guid> linkIds, bool includeChildren)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("}PN5/#\u00140\u0001\u0004\u0017TËçùã÷ÄÀÚÀ¤\u009B¶¸¾", "JÊ_¹øA`ÕFä"))
                .AddParameter(Decode("úéùýìÈ", "s²\u008EÔa×s\\Yù"), brainId)
                .AddParameter(Decode("", ""), thoughtId)
                .AddParameter(Decode("", ""), version)
                .AddParameter(Decode("\u0082\u0081ndDz~wSA]", "¶\u0083÷¿ñ"), mode)
                .AddParameter(Decode("", "*\n\u0099Ü\u008A^"), includeChildren)
                .AddParameter(Decode("GY@Z!!=20\u0011\u001F'\u0015ÓíùóïÐ", "RI¥äÚo\u009B"), linkIds);
            return this._connection.Send<ApiResult<ThoughtState>>(request);
        }

        public override ApiResponse UploadAttachment(Guid attachmentId, byte[] data, int part, int length, long totalSize)
        {
            // data and length are handed to AddFile together, so the byte count comes from the
            // caller and not from data.Length. part and totalSize go as separate parameters.
            ApiRequest request = this._connection.CreateRequest(Decode("", ".¤Y»«\u0099<"), ApiHosts.Brains)
                .AddFile(ContentKind.Binary, data, length)
                .AddParameter(Decode("WR\\Z\t#", "LÙj\u0093þ\u0008\r»é\róò\u0006RÂÃ"), attachmentId)
                .AddParameter(Decode("", ""), part)
                .AddParameter(Decode("", "õ(à6°_\u0095"), totalSize);
            return this._connection.Send<ApiResponse>(request);
        }

        /// <summary>
        /// Sends the attachment id together with the size the caller reports.
        /// </summary>
        public override ApiResponse ConfirmUpload(Guid attachmentId, long size)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("úÕÅÈ\u00A0¾\u009Fµ\u0086\u0081\u008CÙ´kegs@DFLX\u0007';<\u000E\u0013=\u000C\u0012àÎôôëÇ", ""), ApiHosts.Brains)
                .AddParameter(Decode("\u000B\u0006èîÝÿ", "Ë§p\u0094Ös\u001Eq,\u000C\nâÓ"), attachmentId)
                .AddParameter(Decode("\u0016\u001CìóïÙùÍÍÅÐ", "\u001D³¤ü_\u008CZy"), size);
            return this._connection.Send<ApiResponse>(request);
        }

        /// <summary>
        /// code and message are sent together with the brain id, exactly as given.
        /// </summary>
        public override ApiResponse ReportError(Guid brainId, int code, string message)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("rM]@X6\u0007=>\t\u0004A3\u0015íëýñåÃîØÒ§§¤\u0084§\u008B\u008F·\u009Fn}q", "ÕÁ¼Ì½s\t\u0082Éû¬t\u000E\u00A0#\u008C"), ApiHosts.Brains)
                .AddParameter(Decode("", "\u009D¾K3êVÂ*p"), brainId)
                .AddParameter(Decode("\u0019éýáýÞËÞÜÍ", "ÜMD\u000CÔ±\u0080\u0090èQc\u0095æ"), code)
                .AddParameter(Decode("¾¾Ô", ""), message);
            return this._connection.Send<ApiResponse>(request);
        }

        /// <summary>
        /// Uses the default host, not ApiHosts.Brains, even though it asks about a brain.
        /// </summary>
        public override BrainUsersResult GetBrainUsers(Guid brainId)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("Ñìâáû×àÜÝ¨«à\u0091¸\u0090¨\u0087\u008BsmabN]EQj4&: /", "\u0003~¾BRJ"))
                .AddParameter(Decode("\tøæìßù", ""), brainId);
            return this._connection.Send<BrainUsersResult>(request);
        }

        /// <summary>
        /// Removes a device by the id passed in, which need not match _clientInfo.DeviceId.
        /// </summary>
        public override ApiResponse RemoveDevice(Guid deviceId)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", "TÝ\u001Dï~¢o\u000CÐÖ/"))
                .AddParameter(Decode("s~`vUG", "GìúÐ\u001C§/"), deviceId);
            return this._connection.Send<ApiResponse>(request);
        }

        /// <summary>
        /// includeAttachments is passed straight through as a flag. The export comes back wrapped
        /// in ApiResult.
        /// </summary>
        public override ApiResult<BrainExport> ExportBrain(Guid brainId, bool includeAttachments)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", "ç1\u009C¥/ea¼r\u0086ôJ"))
                .AddParameter(Decode("[VX^\r/", "×Hw\u0090"), brainId)
                .AddParameter(Decode("Y+.!\u001A\u000C\u000E\u000B\u001B\u0008ÍïôüÑÃÚçÂ¬ª\u0080¸·\u008B\u0098", ""), includeAttachments);
            return this._connection.Send<ApiResult<BrainExport>>(request);
        }

        /// <summary>
        /// The whole SyncRequest object is one parameter, and the request uses the plain Send path.
        /// </summary>
        public override ApiResult<SyncReport> Sync(SyncRequest syncRequest)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("ÁüÒÑËÇð¬\u00AD¸»ð¡\u0088\u0080ºv~y}qRDWZ6,4\u0002.\u0001\r\u0007\u001FÈæéù", ""))
                .AddParameter(Decode("DN]AN*($,6\t\u00037\u0013ãçþòò", "PÕÜ\u001D?r{`~\u00AD"), syncRequest);
            return this._connection.Send<ApiResult<SyncReport>>(request);
        }

        /// <summary>
        /// Same SyncRequest parameter as Sync, plus force and verify flags. It goes through
        /// SendLongRunning instead of Send.
        /// </summary>
        public override ApiResult<SyncReport> FullSync(SyncRequest syncRequest, bool force, bool verify)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", "äp\u0008éQ ¥]ù¥m\u0098úù ®¬µ"))
                .AddParameter(Decode("", "{(~ÎGéB¤"), syncRequest)
                .AddParameter(Decode("", "ÏIá>\u0001\u0087@H"), force)
                .AddParameter(Decode(";*0\u0006\u0007\u0011)óíãùûÃâÒÝ§»", ""), verify);
            return this._connection.SendLongRunning<ApiResult<SyncReport>>(request);
        }

        /// <summary>
        /// The refresh flag is sent as given, and the settings come back wrapped in ApiResult.
        /// </summary>
        public override ApiResult<SyncSettings> GetSyncSettings(bool refresh)
        {
            ApiRequest request = this._connection.CreateRequest(Decode("", "]di«3èØO³äû¾©ð"))
                .AddParameter(Decode("\u0012ñÈóã÷ÓÉ", "BS/¶+\u008Dä"), refresh);
            return this._connection.Send<ApiResult<SyncSettings>>(request);
        }

        /// <summary>
        /// Set only in the constructor. Every method except the constructor goes through it.
        /// </summary>
        private readonly ServerConnection _connection;

        /// <summary>
        /// Read only by LoginAsync, which takes DeviceId from it.
        /// </summary>
        private readonly ClientInfo _clientInfo;
    }
}
