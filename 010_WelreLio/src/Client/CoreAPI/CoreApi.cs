/*
 * Turns each abstract operation of CoreApiBase into one request sent through the injected
 * ApiClient. Each request method follows the same steps: it calls apiClient.CreateRequest with a
 * name produced by the private Decode routine, sometimes adding an ApiServer target. It then
 * chains AddParameter, AddFile or AddBody calls whose names are decoded the same way, and passes
 * the request to Execute, ExecuteAsync, Send or SendAsync with the expected result type. The only
 * shared state is the client and the settings given to the constructor, both readonly, and
 * IsOnline is the one override that builds no request.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using System.IO;
using WelreLio.Core.Web;
using WelreLio.Core.Api;
using WelreLio.Core.Model;

namespace WelreLio.Client.CoreAPI
{
	/// <summary>
	/// Concrete CoreApiBase whose overrides forward to apiClient. It keeps no caches or per-call
	/// fields beyond the two readonly references, so each call depends only on its own arguments
	/// and those two objects.
	/// </summary>
	public class CoreApi : CoreApiBase
	{
		/// <summary>
		/// Creates, fills and dispatches every request built in this class; assigned once in the
		/// constructor and never replaced.
		/// </summary>
		private readonly ApiClient apiClient;
		
		/// <summary>
		/// Read only by LoginAsync, which sends its ClientId with the credentials; no other method
		/// here touches the settings.
		/// </summary>
		private readonly WelreLio.Core.ClientSettings
		 settings;
		
		/// <summary>
		/// Stores both references as given with no null check, so a null client or settings object
		/// only fails when a method first dereferences it.
		/// </summary>
		public CoreApi(ApiClient client, WelreLio.Core.ClientSettings
		 clientSettings)
		{
			apiClient = client;
			settings = clientSettings;
		}
		
		public override WelreLio.Core.Api.ApiResult<bool> BrainExists(System.Guid brainId)
		{
			// The brain id is boxed and added as the single parameter, and the ApiResult<bool>
			// from Execute is returned unchanged.
			ApiRequest request = apiClient.CreateRequest(Decode("ªdzysohDUP#h\n:9\u0010(\u0003\u0019\u0016èÈìòÑÝ", "´D\u0011ïñþÜö'")).AddParameter(Decode("#:.?3\r\u000F", "Ó\u00AD4\u008Bë"), (object)brainId);
			return apiClient.Execute<WelreLio.Core.Api.ApiResult<bool>>(request);
		}
		
		public override bool IsOnline()
		{
			// Answers from the client's connection state alone; no request is created or sent for
			// this check.
			return apiClient.IsConnected();
		}
		
		public override async System.Threading.Tasks.Task<WelreLio.Core.Api.LoginResult>
		 LoginAsync(string userName, string password)
		{
			// Three parameters are chained: the two caller credentials and settings.ClientId, so
			// login depends on the settings supplied at construction.
			ApiRequest request = apiClient.CreateRequest(Decode("", "\u0082ÓÅÌÞ=;SWÒº")).AddParameter(Decode("QXWK.&#0\u0013\u0011/\u001C\u0019\u0016êÌðÿÐÌÃÄ", "¢X¶r]Î\u0015ÖT\u0099\u0007Ç2"), userName).AddParameter(Decode("Ë£º£\u00A0±\u0097\u0088", ""), password).AddParameter(Decode("åôÃÅÓÍµµ«", ""), settings.ClientId);
			// The awaited LoginResult is returned as is; this class stores no token or session
			// from it.
			return await apiClient.ExecuteAsync<WelreLio.Core.Api.LoginResult>(request);
		}
		
		public override async System.Threading.Tasks.Task<WelreLio.Core.Api.OperationResult>
		 RenameBrainAsync(System.Guid brainId, string name)
		{
			// The new name is forwarded exactly as passed, with no trimming, emptiness or length
			// check in this method.
			ApiRequest request = apiClient.CreateRequest(Decode("", "¸\u0089b¹")).AddParameter(Decode("³¾±©«\u008D", "{|Òû\u009A¾"), (object)brainId).AddParameter(Decode("", "¤6Ý0¬eñ"), name);
			return await apiClient.ExecuteAsync<WelreLio.Core.Api.OperationResult>(request);
		}
		
		public override WelreLio.Core.Api.OperationResult DeleteBrain(System.Guid brainId)
		{
			// Synchronous counterpart to the async brain operations: one boxed id parameter,
			// result passed back from Execute.
			ApiRequest request = apiClient.CreateRequest(Decode("\u009F¶¨\u0097\u008D\u009Dº\u0092bep5eMCSI!\t 8\t\t", "ì£Æuz0xÐøãáì¹")).AddParameter(Decode("\u0091\u0088c`~^z", "\u0010¶Eçf¬ "), (object)brainId);
			return apiClient.Execute<WelreLio.Core.Api.OperationResult>(request);
		}
		
		public override async System.Threading.Tasks.Task<WelreLio.Core.Api.AccountResult>
		 CreateAccountAsync(string email, string password, string firstName, string lastName, string country, bool acceptTerms, bool subscribe, string referrer)
		{
			// Eight parameters are chained in the same order as the method arguments; the two bool
			// flags are boxed, and string values such as referrer are added without a null check
			// here.
			ApiRequest request = apiClient.CreateRequest(Decode("", "")).AddParameter(Decode("", "!Þ;³\u0013\u0087÷Ï"), email).AddParameter(Decode("I!4=\"3\u0011\u000E", ""), password).AddParameter(Decode("CEAI5\u0006.;8", "\u001DÊÅwÌüöP2\u0097"), firstName).AddParameter(Decode("\u001E\u0018óóÀôñÆ", "³qÝo\u0003"), lastName).AddParameter(Decode("", "Xl£ë\u0096Zë}\u008Fö¸"), country).AddParameter(Decode("", ""), (object)acceptTerms).AddParameter(Decode("ðîóôéÉÚÐÎ¦¹¥", ")Åï¥\u0001]Ð"), (object)subscribe).AddParameter(Decode("", ""), referrer);
			return await apiClient.ExecuteAsync<WelreLio.Core.Api.AccountResult>(request);
		}
		
		public override WelreLio.Core.Api.UserInfoResult GetUserInfo()
		{
			// Takes no arguments, so the request carries only its decoded name and no parameters.
			ApiRequest request = apiClient.CreateRequest(Decode("", "5KõmÑØß\u0089f"));
			return apiClient.Execute<WelreLio.Core.Api.UserInfoResult>(request);
		}
		
		public override WelreLio.Core.Api.ApiResult<WelreLio.Core.Model.UserLookup.Match>
		 FindUser(string email)
		{
			// The email is the only parameter and is passed without normalizing case or
			// whitespace.
			ApiRequest request = apiClient.CreateRequest(Decode("Zueh@^\u007FU&!,y\u001A\u0001\u001F4\u000CìëÏöÿÌßßÌö¨«»", "")).AddParameter(Decode("", "º´ZY\u001B¾P§\u0001á\u0013"), email);
			return apiClient.Execute<WelreLio.Core.Api.ApiResult<WelreLio.Core.Model.UserLookup.Match>>(request);
		}
		
		/// <summary>
		/// Builds a string by XORing each character of text with a per-position mask derived from
		/// key. The seed is the sum of key's first four characters cast to char, and character i is
		/// XORed with (seed + 7*i) % 255. Only those four key characters matter. Because XOR is its
		/// own inverse, running the result through Decode again with the same key returns the input
		/// text.
		/// </summary>
		private static string Decode(string text, string key)
		{
			// The four chars add as ints and the cast wraps the sum into 0 to 65535. For example,
			// keys starting with 'a','b','c','d' give 97+98+99+100 = 394 as the seed.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// % binds tighter than ^, so the mask is ((seed + i*7) % 255). With seed 394 the
				// masks run 139, 146, 153 for i = 0, 1, 2. Since every mask lies in 0 to 254, only
				// the low eight bits of a character can change.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			
			// ToCharArray worked on a copy, so text is left untouched and a new string is
			// returned.
			return new string(chars);
		}
		
		public override WelreLio.Core.Api.ServerInfoResult GetServerInfo()
		{
			// No parameters; the decoded name alone selects what Execute returns as
			// ServerInfoResult.
			ApiRequest request = apiClient.CreateRequest(Decode("\u009C³¯\u0092\u008E\u0080µnofu2cNF{2&';//\u0003\u0002\u000C", "íK\u001A|Ð-\u0010"));
			return apiClient.Execute<WelreLio.Core.Api.ServerInfoResult>(request);
		}
		
		public override WelreLio.Core.Api.ApiResult<string> GetSessionKey()
		{
			// Returns the ApiResult<string> from Execute directly without reading or caching the
			// key in this class.
			ApiRequest request = apiClient.CreateRequest(Decode("þÑÉ´¬¢\u009B±\u0082\u0085\u0090ÕEldXn@BrS\08&\u001D8\u001D", "Zô=!ð´"));
			return apiClient.Execute<WelreLio.Core.Api.ApiResult<string>>(request);
		}
		
		public override WelreLio.Core.Api.ApiResult<string> GetAccountUrl()
		{
			// Passes ApiServer.Account as the second CreateRequest argument, the only method here
			// that targets that server. Other methods name Sync or Cloud, or give no server at
			// all.
			ApiRequest request = apiClient.CreateRequest(Decode("©g{frliCTS\"g\u00083)\"\u0019\u001D\u0017ôÂàñÞÂÙÔíÍª", "x\\GÞu=/\u001C²\\&¾"), ApiServer.Account);
			return apiClient.Execute<WelreLio.Core.Api.ApiResult<string>>(request);
		}
		
		public override WelreLio.Core.Api.ChangesResult GetChanges(System.Guid brainId, System.DateTime since)
		{
			// Besides the brain id and the since timestamp, the fixed integer 12 is sent as a
			// third parameter, so callers cannot change that value.
			ApiRequest request = apiClient.CreateRequest(Decode("", "8\u0089%v#Ü")).AddParameter(Decode("", "Tmé0øe3yW"), (object)brainId).AddParameter(Decode("ôòÌÉÝÎ\u0095¡¢³", "h\u009C\u000B\u0087b@"), (object)since).AddParameter(Decode("m\\BP|3)\"3*\u000B\u0019\u0019/åõýüóÍ", ""), (object)12);
			return apiClient.Execute<WelreLio.Core.Api.ChangesResult>(request);
		}
		
		public override WelreLio.Core.Api.ApiResult<System.Collections.Generic.List<System.Guid>> GetRecentIds(System.Guid brainId, int count)
		{
			// count is forwarded as given with no range check here, so zero or negative values are
			// sent unchanged.
			ApiRequest request = apiClient.CreateRequest(Decode("", "äkQÄ\u001C=\u001E_¦Dv")).AddParameter(Decode("÷îÂÃßñÛ", "\u0099yÄ½\u0084"), (object)brainId).AddParameter(Decode("éÕÉÝÂ", "â^Ú~M"), (object)count);
			return apiClient.Execute<WelreLio.Core.Api.ApiResult<System.Collections.Generic.List<System.Guid>>>(request);
		}
		
		public override async System.Threading.Tasks.Task<WelreLio.Core.Api.ApiResult<string>>
		 ExportAsync(System.Guid brainId, System.Nullable<System.Guid> thoughtId, WelreLio.Core.Model.ExportFormat
		 format)
		{
			// thoughtId is a nullable Guid, so boxing it yields null when it has no value. format
			// is boxed as the enum itself, unlike ChangePlan, which converts its enum to int
			// first.
			ApiRequest request = apiClient.CreateRequest(Decode("~QI4,\"\u001B1\u0002\u0005\u0010UÆíûÅõËÙÆì²«", "æ00åFq\u001Cõ9\\")).AddParameter(Decode("sj~OC}_", "ÐÈ\u008AìþT*â\u009F.6\u0016¤"), (object)brainId).AddParameter(Decode("l~TJQO\u000B-", ""), (object)thoughtId).AddParameter(Decode("PJ@^%3\u001A,,\u0006", ""), (object)format);
			// Completes through SendAsync rather than ExecuteAsync. GetBrainInfoAsync,
			// ShareBrainAsync, GetSyncStatusAsync, GetModifiedDateAsync and GetItemSyncStatusAsync
			// use SendAsync too.
			return await apiClient.SendAsync<WelreLio.Core.Api.ApiResult<string>>(request);
		}
		
		public override async System.Threading.Tasks.Task<WelreLio.Core.Api.BrainInfoResult>
		 GetBrainInfoAsync(System.Guid brainId)
		{
			ApiRequest request = apiClient.CreateRequest(Decode("©g{frliCTS\"g\u00083)&\u0019\u0013\u0010îÆíöùÐÙ", ",¬û&\u0098y\u0002¿$t")).AddParameter(Decode("ÚÍ§¤º\u0092\u0086", "Àz\u0003zþkn¶û"), (object)brainId);
			// The brain id is the single parameter; the awaited BrainInfoResult is returned
			// without inspection.
			return await apiClient.SendAsync<WelreLio.Core.Api.BrainInfoResult>(request);
		}
		
		public override async System.Threading.Tasks.Task<WelreLio.Core.Api.ApiResult<bool>>
		 ShareBrainAsync(System.Guid brainId, WelreLio.Core.Model.AccessLevel accessLevel, System.Collections.Generic.List<WelreLio.Core.Model.Sharing.Member>
		 members)
		{
			// accessLevel is boxed as its enum type, and the members list object is passed
			// directly as the third parameter rather than being copied here.
			ApiRequest request = apiClient.CreateRequest(Decode("wN@O%5\u0002:;\n\t^-\u000FâìàþàÛÑÞÐ\u0084¯°¿\u0092\u009B", "Îµç·\u0084³\u0005e")).AddParameter(Decode("g~rsOaK", "Gú\u0001Á\u000BVõ\nP¹\u0019"), (object)brainId).AddParameter(Decode("5,\u0004\u0005\u001D,èûæôôÈÂÆÀ", "ß\u0092\u007Fec¥¾c\u000FE}Á¸¡"), (object)accessLevel).AddParameter(Decode("äÿõòÌèÓÔÛ¶¿¼¨\u0092", "é©(ÊúóT"), members);
			return await apiClient.SendAsync<WelreLio.Core.Api.ApiResult<bool>>(request);
		}
		
		public override async System.Threading.Tasks.Task<WelreLio.Core.Api.OperationResult>
		 LeaveBrainAsync(System.Guid brainId)
		{
			// Same shape as DeleteBrain: one boxed brain id, with the OperationResult awaited and
			// returned.
			ApiRequest request = apiClient.CreateRequest(Decode("©g{frliCTS\"g\u001C33\0=\u0017\u000Béáçöý×ÃÞÖó¯£¿", "ðÊÓkßÝ")).AddParameter(Decode("", "áò\u008Bû"), (object)brainId);
			return await apiClient.ExecuteAsync<WelreLio.Core.Api.OperationResult>(request);
		}
		
		public override async System.Threading.Tasks.Task<WelreLio.Core.Api.OperationResult>
		 ResetPasswordAsync(string email)
		{
			// Only the email is sent; the returned OperationResult is passed back to the caller as
			// is.
			ApiRequest request = apiClient.CreateRequest(Decode("#\u0012\u000CóéáÖÎÏÆÕ\u0092\u0097®¼½°\u0086\u009D\u0086\u008BkyvKETKAy.+84", "YFvZ¯î`\u009E")).AddParameter(Decode("p\u007FvhOIBS", "u]¬\u00854Ýa:&1"), email);
			return await apiClient.ExecuteAsync<WelreLio.Core.Api.OperationResult>(request);
		}
		
		public override async System.Threading.Tasks.Task<WelreLio.Core.Api.SyncResult>
		 GetSyncStateAsync(System.Guid brainId, long revision, int count)
		{
			// Targets ApiServer.Sync and sends brain id, revision and count as three boxed
			// parameters, in that order.
			ApiRequest request = apiClient.CreateRequest(Decode("\u0011,\"!;\u0017 \u001C\u001Dèë\u00A0ÑøÐø×Ë¶¢¼\u0086¥\u008D\u0089µ\u009DlsoVtVDZ", ""), ApiServer.Sync).AddParameter(Decode("", "\u0089,{±·ÇÒ£Âß~"), (object)brainId).AddParameter(Decode("", "(GL\u0082\u0098ÕÔ.Ë×"), (object)revision).AddParameter(Decode("JXBP.\u001F: \u0004", "âX\u0088eú£_·Ø"), (object)count);
			return apiClient.Execute<WelreLio.Core.Api.SyncResult>(request);
		}
		
		public override async System.Threading.Tasks.Task<WelreLio.Core.Api.SyncResult>
		 GetSyncStatusAsync(System.Guid brainId)
		{
			// Targets ApiServer.Sync with only the brain id, and awaits a SyncResult through
			// SendAsync.
			ApiRequest request = apiClient.CreateRequest(Decode("B}mPHFw-.94q\"\t\u00078óéæøÉÌÞßÛ®¦§¹", "^V\u0017E±Í\u009A©7s"), ApiServer.Sync).AddParameter(Decode("éàøÉÉçÑ", ""), (object)brainId);
			return await apiClient.SendAsync<WelreLio.Core.Api.SyncResult>(request);
		}
		
		public override WelreLio.Core.Api.AccountResult ChangePlan(WelreLio.Core.Model.PlanType plan)
		{
			// The plan enum is cast to int before boxing, so its numeric value is sent.
			// Renumbering PlanType members would change what the request carries.
			ApiRequest request = apiClient.CreateRequest(Decode("", "û\u0091gö.}µ²ö2òÄ"), ApiServer.Cloud).AddParameter(Decode("", "Y_¿[ßaÙ"), (object)(int)plan);
			return apiClient.Execute<WelreLio.Core.Api.AccountResult>(request);
		}
		
		public override WelreLio.Core.Api.AccessResult GetAccess(System.Guid brainId)
		{
			// Sent to ApiServer.Cloud with the brain id as the only parameter.
			ApiRequest request = apiClient.CreateRequest(Decode("", "\u001Cv«jÈÊ²½"), ApiServer.Cloud).AddParameter(Decode("îáûÈÆæÒ", "c\u0090\u009FøW©z}+ý]"), (object)brainId);
			return apiClient.Execute<WelreLio.Core.Api.AccessResult>(request);
		}
		
		public override WelreLio.Core.Api.ApiResult<WelreLio.Core.Brains.CopyResult>
		 CopyBrain(System.Guid brainId, WelreLio.Core.Brains.CopyOptions
		 options, System.Collections.Generic.Dictionary<System.Guid, WelreLio.Core.Model.Brain>
		 brains)
		{
			// Targets ApiServer.Cloud and sends the source brain id, the options object and the
			// whole brains dictionary keyed by Guid as three parameters.
			ApiRequest request = apiClient.CreateRequest(Decode(";\n\u0004\u000BáùÞöÇÎÍ\u009Aû¦¾\u0081ªºµ\u0094\u009A\u0098P~pljU", "a\u001B2¹p9h"), ApiServer.Cloud).AddParameter(Decode("úíÇÄÚò¦", "¢\u0007æ\u0008Î¢e,@ý"), (object)brainId).AddParameter(Decode("\u0090\u0092pbf`qRKGE", ""), options).AddParameter(Decode("\r\u0019\u0015æäåÙüÅÈÇÈ\u00AD»£", "¤\u0015\u0088,ÁeîHvø1"), brains);
			return apiClient.Execute<WelreLio.Core.Api.ApiResult<WelreLio.Core.Brains.CopyResult>>(request);
		}
		
		public override WelreLio.Core.Api.OperationResult RenameFile(System.Guid fileId, string name)
		{
			// Targets ApiServer.Cloud; the file id is boxed and the name string is forwarded as
			// given.
			ApiRequest request = apiClient.CreateRequest(Decode("g^0?5%\u0012\n\u000B\u001A\u0019®ÛúôðÍßáÀ®¤\u008B§®\u008C\u0098£\u009Dph|a", "#Ù\u0097\u009Fv"), ApiServer.Cloud).AddParameter(Decode("", "åÒ\u0099\u000E\tyñ"), (object)fileId).AddParameter(Decode("HLX'9$>1\u000B", ""), name);
			return apiClient.Execute<WelreLio.Core.Api.OperationResult>(request);
		}
		
		public override WelreLio.Core.Api.ApiResult<System.Collections.Generic.List<WelreLio.Core.Model.StorageItem>>
		 GetStorageItems()
		{
			// Takes no arguments; the list of StorageItem entries is whatever Execute deserializes
			// into the ApiResult.
			ApiRequest request = apiClient.CreateRequest(Decode("ÛêäëÁÙþÖ§®\u00ADú\u009B\u0086\u009E¶\u0097o`bp_BFTV['?'", "<0ì/·\u0007âÀ\u0098{"), ApiServer.Cloud);
			return apiClient.Execute<WelreLio.Core.Api.ApiResult<System.Collections.Generic.List<WelreLio.Core.Model.StorageItem>>>(request);
		}
		
		public override WelreLio.Core.Api.OperationResult MoveFile(System.Guid brainId, System.Guid fileId, string path)
		{
			// Three parameters for ApiServer.Cloud: brain id, file id and the path string, with no
			// path validation done here.
			ApiRequest request = apiClient.CreateRequest(Decode(">\u0011\tôìâÛñÂÅÐ\u0095\u0080»¼¹¾\u008D\u008A\u0086\u009CFg`qqAhSU%)*4.", ""), ApiServer.Cloud).AddParameter(Decode("Ø³©¦¸\u0094\u0080", "ã2:jgzC\u008E\u008DöÊ"), (object)brainId).AddParameter(Decode("", "\u0089ÙGÜäá¦|¢"), (object)fileId).AddParameter(Decode("\u0018ãåõùúÄÞúÞ", "Õh\u007F½<+ÜB\u0092"), path);
			return apiClient.Execute<WelreLio.Core.Api.OperationResult>(request);
		}
		
		public override WelreLio.Core.Api.OperationResult DeleteFile(System.Guid fileId)
		{
			// Cloud request identified by the file id alone.
			ApiRequest request = apiClient.CreateRequest(Decode("", ""), ApiServer.Cloud).AddParameter(Decode("ofzKGyS", "Ñ\u007F\u0094'"), (object)fileId);
			return apiClient.Execute<WelreLio.Core.Api.OperationResult>(request);
		}
		
		public override async System.Threading.Tasks.Task<WelreLio.Core.Api.ApiResult<System.DateTime>>
		 GetModifiedDateAsync(System.Guid brainId, System.Guid fileId)
		{
			// Sends both brain id and file id to ApiServer.Cloud; the DateTime is wrapped in the
			// ApiResult that SendAsync returns.
			ApiRequest request = apiClient.CreateRequest(Decode("[jdkAY~V'.-z\u001B\u0006\u001E0\u000C\u000BçîüöÇÇÄúÑ¡¥µ³\u0084\u008C«\u0097\u0089`XzwD", ""), ApiServer.Cloud).AddParameter(Decode("VI# >\u001E:", ""), (object)brainId).AddParameter(Decode("", "êCÚB»w·"), (object)fileId);
			return await apiClient.SendAsync<WelreLio.Core.Api.ApiResult<System.DateTime>>(request);
		}
		
		public override async System.Threading.Tasks.Task<WelreLio.Core.Api.SyncResult>
		 GetItemSyncStatusAsync(System.Guid brainId, System.Guid itemId)
		{
			// Like GetSyncStatusAsync but narrowed to one item, adding itemId as a second
			// parameter to the Sync request.
			ApiRequest request = apiClient.CreateRequest(Decode("î¡¹¤¼\u0092«\u0081\u0092\u0095g$U|TfZA] \"<=1\u0012+\u001D\u0017ç", ""), ApiServer.Sync).AddParameter(Decode("", "ËF6\r#ø\u0096(n"), (object)brainId).AddParameter(Decode("", "ºHèñV"), (object)itemId);
			return await apiClient.SendAsync<WelreLio.Core.Api.SyncResult>(request);
		}
		
		public override WelreLio.Core.Api.OperationResult CancelUpload(System.Guid uploadId)
		{
			// Identifies the upload by uploadId rather than a file id, sent to ApiServer.Cloud.
			ApiRequest request = apiClient.CreateRequest(Decode("6\t\u0001\u000CäúÃùúÍÈ\u009Dë¥ª¡£¹¦\u0092\u0085\u009Drioy]@I^MQ2", "¥h\u0002UAà«¶"), ApiServer.Cloud).AddParameter(Decode("åÐíëÎ\u009FõÎ¶¡¿¥·\u009F\u008D\u0087\u0093mgYs", "~\nT\u00AD\u0081î"), (object)uploadId);
			return apiClient.Execute<WelreLio.Core.Api.OperationResult>(request);
		}
		
		public override WelreLio.Core.Api.OperationResult UploadFile(System.IO.Stream stream)
		{
			// Attaches the stream with AddFile instead of a parameter and dispatches through
			// synchronous Send. The stream is neither rewound nor disposed here, so its position
			// and lifetime stay with the caller.
			ApiRequest request = apiClient.CreateRequest(Decode("1\u000C\u0002\u0001\u001B÷ÀüýÈË\u0080åÈ¦¦»\u00AD¤\u008E\u008F\u0092\u0092kxfpCe[[X//", "\u0019? é\u000C"), ApiServer.Cloud).AddFile(Decode("", "\u0080:k±¹úü æº"), stream);
			return apiClient.Send<WelreLio.Core.Api.OperationResult>(request);
		}
		
		public override WelreLio.Core.Api.ApiResult<WelreLio.Core.Model.Brain> CreateBrain(System.Guid brainId, System.Guid templateId, WelreLio.Core.Brains.CopyOptions options, WelreLio.Core.Model.BrainKind kind, System.Collections.Generic.List<System.Guid> thoughtIds, bool includeAttachments)
		{
			// Parameters are chained in a different order from the signature: includeAttachments
			// is added before thoughtIds. kind is boxed as the enum itself, not as an int.
			ApiRequest request = apiClient.CreateRequest(Decode("A|RQKGp,-8;p/\u0003\u001D\u000FëèüþäÀÿÊÔ¢", "ÐèO\t(\u0015©\u0097")).AddParameter(Decode("´·»¿ª\u008E", ""), (object)brainId).AddParameter(Decode("j}wtJbV", ":\u0004\u007FJ&ü¹G¶"), (object)templateId).AddParameter(Decode("_/<&\"$5\u001E\u0017\u000Bù", "ÍÃOYånäØ"), options).AddParameter(Decode("edJHxV\"\u00137%9", "ÌÕ\u009CÖ"), (object)kind).AddParameter(Decode("", "á%\u008F!{Í\u0094¶ñ"), (object)includeAttachments).AddParameter(Decode("úÖÝÑÔÖ¨©½®\u0092¼\u0080¤\u0098sian", "32w¾v8O§C&Û"), thoughtIds);
			return apiClient.Execute<WelreLio.Core.Api.ApiResult<WelreLio.Core.Model.Brain>>(request);
		}
		
		public override WelreLio.Core.Api.OperationResult UploadChunk(System.Guid fileId, byte[] data, int chunkIndex, int length, long totalSize)
		{
			// AddBody receives the byte buffer together with length and marks it as binary
			// content, while fileId, chunkIndex and totalSize travel as parameters. Together with
			// CompleteUpload and ReportUploadError, these upload calls identify the transfer by
			// fileId.
			ApiRequest request = apiClient.CreateRequest(Decode("ÔëçêÆØý×Ø¯®û\u008C\u0090\u0080\u0084\u0092½jdquVzIY]\u0001)?.\0+\u0007\u0003\u0013ï", "Zò\t1"), ApiServer.Cloud).AddBody(WelreLio.Core.Transfer.ContentKind.Binary, data, length).AddParameter(Decode("A@.$\u00071", "ÑT1Ú\u0083M_Ôèô"), (object)fileId).AddParameter(Decode("", "\u001B¢àJv\u0084¯±p2¯\u0099Ô"), (object)chunkIndex).AddParameter(Decode("", "Û¸ÉVÏÄMBÏ"), (object)totalSize);
			return apiClient.Execute<WelreLio.Core.Api.OperationResult>(request);
		}
		
		public override WelreLio.Core.Api.OperationResult CompleteUpload(System.Guid fileId, long size)
		{
			// Sends the file id and the final size as a long, so sizes beyond int range are
			// carried.
			ApiRequest request = apiClient.CreateRequest(Decode("", "Â\u000Fû\u000E$,2Ý\u00A0=^"), ApiServer.Cloud).AddParameter(Decode("¢¡±\u0085¤\u0090", "Zå\u001AwuÚd%ß-\u0080U"), (object)fileId).AddParameter(Decode("ãëùèÂæÔÖØ²¥", "¦\u008E\u000BG,"), (object)size);
			return apiClient.Execute<WelreLio.Core.Api.OperationResult>(request);
		}
		
		public override WelreLio.Core.Api.OperationResult ReportUploadError(System.Guid fileId, int code, string message)
		{
			// Reports a numeric code and a message string for the file id; the message is
			// forwarded without a null check.
			ApiRequest request = apiClient.CreateRequest(Decode("¥\u0098wzvhmGH_^k\r;7\u0001\u000B\u0007\u000F\u0019ÀæøýñÒþÍÕ¡\u008Dµ»ª\u0084", "1)®í¿0\u0010ârwD"), ApiServer.Cloud).AddParameter(Decode("ÛÖØÞ\u008D¯", "9û>5\u001B\u0019g&,Ép\n"), (object)fileId).AddParameter(Decode("\u009Ai}a}^K^\\M", "o0Ò\u0087r¬"), (object)code).AddParameter(Decode("xx\u0016", "÷¼\u007Fà:7ñ"), message);
			return apiClient.Execute<WelreLio.Core.Api.OperationResult>(request);
		}
		
		public override WelreLio.Core.Api.ShareResult GetShareInfo(System.Guid brainId)
		{
			// The brain id is the only parameter; the result comes back as a ShareResult.
			ApiRequest request = apiClient.CreateRequest(Decode("YtjiC_xT% 3x\u0019\0\u00180\u000Fóúêøé÷ÒÜÚ\u0093³¯¡©\u0090", "")).AddParameter(Decode("ED*(\u001B=", "\u0018ÀÆ\u0096Q~Ià"), (object)brainId);
			return apiClient.Execute<WelreLio.Core.Api.ShareResult>(request);
		}
		
		public override WelreLio.Core.Api.OperationResult RemoveShare(System.Guid shareId)
		{
			// Removes by share id rather than brain id, so callers need the id of the specific
			// share.
			ApiRequest request = apiClient.CreateRequest(Decode("", ">¾´\u0082)\u00ADå\u0095M")).AddParameter(Decode("", ""), (object)shareId);
			return apiClient.Execute<WelreLio.Core.Api.OperationResult>(request);
		}
		
		public override WelreLio.Core.Api.ApiResult<WelreLio.Core.Brains.BrainStatistics>
		 GetBrainStatistics(System.Guid brainId, bool detailed)
		{
			// detailed is boxed and sent alongside the brain id.
			ApiRequest request = apiClient.CreateRequest(Decode("d[7:6(-\u0007\u0008\u001F\u001E«Íû÷ÁËÇÏÙ\u0090³¿»", "=ÞOËÖÕc\u008A\u008B\u00A0ð")).AddParameter(Decode(">-5\u0001 \u0014", ""), (object)brainId).AddParameter(Decode("", "à¯é|\u008DBÐ©$\u009Có)"), (object)detailed);
			return apiClient.Execute<WelreLio.Core.Api.ApiResult<WelreLio.Core.Brains.BrainStatistics>>(request);
		}
		
		public override WelreLio.Core.Api.ApiResult<WelreLio.Core.Model.Sharing.Invitation>
		 SendInvitation(WelreLio.Core.Model.InvitationRequest invitation)
		{
			// The whole invitation object is added as one parameter instead of being split into
			// separate fields.
			ApiRequest request = apiClient.CreateRequest(Decode("ÖéáìÄÚãÙÚ\u00AD¨ý\u009E\u0085\u0093¯\u0080\u0088ln|mIDOAY'\u001F!<>\u0012\u0008=\u0015äæ", "")).AddParameter(Decode("/;*\u0014\u0015\u0007\u0017\t÷ãþöÜÎÌÚÕ§¥", "\\Ò¢yÈ"), (object)invitation);
			return apiClient.Execute<WelreLio.Core.Api.ApiResult<WelreLio.Core.Model.Sharing.Invitation>>(request);
		}
		
		public override WelreLio.Core.Api.ApiResult<WelreLio.Core.Model.Sharing.Invitation>
		 RespondToInvitation(WelreLio.Core.Model.InvitationRequest invitation, bool accept, bool notify)
		{
			// Sends the invitation with the accept and notify flags and dispatches through
			// synchronous Send, as UploadFile does, rather than Execute.
			ApiRequest request = apiClient.CreateRequest(Decode("", "")).AddParameter(Decode("", "\u000Eèå¨ë7õõ"), (object)invitation).AddParameter(Decode("ÊÈÃçÛ·¼¶®\u0094\u0089\u0083º\u0094fi}iD", "°±\u0001?Ýø"), (object)accept).AddParameter(Decode("\u008F\u009E¤\u009AjnDhxTLP^\r/62,", "©?®OÝLrr«"), (object)notify);
			return apiClient.Send<WelreLio.Core.Api.ApiResult<WelreLio.Core.Model.Sharing.Invitation>>(request);
		}
		
		public override WelreLio.Core.Api.ApiResult<WelreLio.Core.Model.Sharing.Overview>
		 GetSharingOverview(bool includeArchived)
		{
			// includeArchived is the only parameter; the Overview is returned wrapped in the
			// ApiResult from Execute.
			ApiRequest request = apiClient.CreateRequest(Decode("öÉÁÌ¤º\u0083¹º\u008D\u0088Ý¬qlnbxeHQV5):\u0006(\u0002\u001E\u0004\u000B", "²¨²\u0097YA\u008CÍ\\")).AddParameter(Decode(":) \u000B\u001B\u001F\u000Bá", ""), (object)includeArchived);
			return apiClient.Execute<WelreLio.Core.Api.ApiResult<WelreLio.Core.Model.Sharing.Overview>>(request);
		}
	}
}
