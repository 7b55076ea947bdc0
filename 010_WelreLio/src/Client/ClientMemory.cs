/*
 * Holds the state shared by every client session: the injected services, the current brain, and an
 * active thought and app body that are read through the desktop notifier. Brain loading, thought
 * creation and command handling are left to subclasses through the abstract members. Text
 * identifiers for thoughts are built here as prefixed sub-directory paths, with any trailing path
 * text passed through RemoveBrackets before it is URL-encoded. Verify wraps the subclass check and
 * reports failure to the controller before rethrowing. CheckForUpdates compares client versions
 * from the server with those passed in, stores any that differ as brain settings and raises an
 * update notice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

using WelreLio.Client.Activation;
using WelreLio.Client.Imports;
using WelreLio.Client.Messaging;
using WelreLio.Client.Settings;
using WelreLio.Core;
using WelreLio.Core.Logging;
using WelreLio.Search;
using WelreLio.Sys;
using WelreLio.Sys.Data;
using WelreLio.Sys.Data.Brains;
using WelreLio.Sys.Files;
using WelreLio.Sys.Model;
using WelreLio.Sys.Sync;
using WelreLio.Sys.Updates;

using ILogger = WelreLio.Core.Logging.ILogger;

namespace WelreLio.Client
{
	public abstract partial class ClientMemory
	{
		protected static readonly ILogger LOG = LoggerProvider.GetLoggerForType(typeof(ClientMemory));

	    public static readonly string APP_TITLE = "WelreLio " + BrainCommon.VERSION;
		public const string VERSION_DATE = null;

		private static readonly string METHOD_NET_REGISTRY_READ_ONE = "GET";
		private static readonly string METHOD_NET_WRITE = "PUT";

		public static readonly string NUMBER_FORMAT_GENERAL = "G";
		public static readonly string NUMBER_FORMAT_INTEGER = "G";

		private const int MAX_NAME_LENGTH = 100;
		private const int MAX_LABEL_LENGTH = 100;

		private static readonly string BELLEREN_PATTERN;
		private static readonly string BRAIN_LINK_PATTERN;

		public static readonly Dictionary<string, string[]> BUILTIN_THOUGHTS = new Dictionary<string, string[]>();

	    public UpdateTabNameHandler UpdateTabNameEvent;

	    public UpdateTabBrainStatusHandler UpdateTabBrainStatusEvent;

		protected static readonly ThoughtType[] DEFAULT_THOUGHT_TYPES;

		/// <summary>
		/// Caps the text RemoveBrackets looks at, so a 200-character path keeps only its first 75
		/// characters before any filtering happens.
		/// </summary>
		private const int SanitizeForUrl_MAX_LEN = 75;

		protected const bool USE_THOUGHT_CACHE = true;

		protected readonly AppHost _appHost;
		protected readonly ClientController _controller;
		protected readonly IClientLogic _clientLogic;
		private readonly ISyncDataStore _syncDataStore;
		protected readonly BrainFileStore _brainFileStore;
		private readonly ThoughtRepository _thoughtRepository;
		private readonly PreferenceStore _preferenceStore;
		private readonly UpdateNotifier _updateNotifier;
		protected readonly AppBodyList _appBodyList;
		protected readonly IFileSystemEventProcessor _fileSystemEventProcessor;
		protected readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;
		protected readonly ISearcher _searcher;
		protected readonly IActivationPreventer _activationPreventer;

		protected string _statusMessage;

	    /// <summary>
	    /// When set, receives the notifier's active thought and returns whatever ActiveThought
	    /// should report in its place.
	    /// </summary>
	    public Func<ThoughtTreeElement, ThoughtTreeElement> ActiveThoughtOverride;

		private static readonly Regex TEXT_ID_REGEX;

		private const int MAX_RECENT_ITEMS = 8;

		public static EventHandler<ImportRequest> ImportRequested;

		protected abstract void VerifyCore(AppBody appBody_, string details_ = null, bool force_ = false);

	    public abstract Brain LoadBrain(Guid brainFileGuid_, TextIdParser.PathParsingResult pathParsingResult_, string brainName_, bool emptyIfNotExist_, SetPreserveEmptyNodes preserveEmptyNodes_);

		protected abstract void ResolveBrainNames(Guid brainGuid_, string path_, out string brainName_, out string fileName_);

		protected abstract string GetBrainName(Guid brainGuid_);

		protected abstract HashSet<string> GetThoughtNames(Guid brainGuid_);

		public abstract void OpenThought(Guid thoughtGuid_, TextIdParser.PathParsingResult pathParsingResult_);

		public abstract string GetCurrentBrainGuidText(bool ignoreLinked_ = false);

		protected abstract void ProcessCommand(string command_);

		protected abstract string TranslateText(string text_);

		protected abstract void SaveFile(FileForServer file_, string fileName_, TextIdParser.PathParsingResult pathParsingResult_);

		public abstract Thought CreateThought(string name_, ActivationRequest activation_, Dictionary<string, ThoughtProperty> properties_, ThoughtCreationOptions options_, bool select_, params string[] tags_);

		protected abstract Thought CreateThoughtFromImport(ImportRequest importRequest_);

		public abstract Brain GetBrain(Guid brainGuid_);

		public abstract Brain GetBrainForThoughts(List<Guid> thoughtGuids_);

		protected abstract void LogBrainLoading(bool silent_);

		protected abstract string GetBrainFilePath(Guid brainGuid_);

		/// <summary>
		/// Each read of either property builds a new Regex from the stored pattern, so a caller
		/// that matches repeatedly should keep the returned instance rather than read the property
		/// again.
		/// </summary>
		public static Regex BelleRenRegex => new Regex(BELLEREN_PATTERN, RegexOptions.Compiled);

		public static Regex BrainLinkRegex => new Regex(BRAIN_LINK_PATTERN, RegexOptions.Compiled);

	    #region event UserCommandMade<UserCommandEventArgs>

	    public event EventHandler<UserCommandEventArgs> UserCommandMade;

	    protected void RaiseUserCommandMade(UserCommandEventArgs args_)
	    {
	        UserCommandMade?.Invoke(this, args_);
	    }
	    #endregion

	    #region event UserCommandApplied<UserCommandAppliedEventArgs>

	    public event EventHandler<UserCommandAppliedEventArgs> UserCommandApplied;

	    private void RaiseUserCommandApplied(UserCommandAppliedEventArgs args_)
	    {
	        UserCommandApplied?.Invoke(this, args_);
	    }
	    #endregion

	    #region event RepositionClientWindows<EventArgs>

	    public event EventHandler RepositionClientWindows;

	    private void RaiseRepositionClientWindows(EventArgs args_)
	    {
	        var eventHandler = RepositionClientWindows;
	        eventHandler?.Invoke(this, args_);
	    }
	    #endregion

	    /// <summary>
	    /// Reads AppBody.Name directly, so this needs DesktopNotifier to be set.
	    /// </summary>
	    private void RaiseUpdateTabName()
		{
	        UpdateTabNameEvent?.Invoke(AppBody.Name);
        }

		public void RaiseUpdateTabBrainStatus()
		{
			UpdateTabBrainStatusEvent?.Invoke(AppBody);
		}

		/// <summary>
		/// Capitalises the first character of a piece, and lowercases the rest only when the whole
		/// piece was upper case: "HELLO" becomes "Hello", "world" becomes "World", "iPhone" becomes
		/// "IPhone", "a" becomes "A", and "" comes back unchanged.
		/// </summary>
		private static string cleanUpForUrl(string inString)	{
			if (inString.Length < 1) return inString;
			if (inString.Length == 1) return inString.ToUpper ();
			if (inString.ToUpper().Equals(inString))
				return inString.Substring (0, 1).ToUpper () + inString.Substring (1, inString.Length - 1).ToLower ();
			return inString.Substring (0, 1).ToUpper () + inString.Substring (1, inString.Length - 1);
		}

		/// <summary>
		/// Truncates the input to SanitizeForUrl_MAX_LEN characters and drops everything except
		/// letters, digits and spaces. It then splits the text, capitalises each piece, joins the
		/// pieces with no separator and URL-encodes the result. inString must be non-null because
		/// its Length is read first.
		/// </summary>
		public static string RemoveBrackets(string inString) {

			string	working = inString.Substring (0, Math.Min (inString.Length, SanitizeForUrl_MAX_LEN)) ;
			working = new string( working.Where( c => char.IsLetterOrDigit( c ) || c == ' ' ).ToArray() ) ;
			// The separator characters come from XToX at run time. Empty pieces produced by
			// adjacent separators pass through cleanUpForUrl unchanged.
			string[]	parts =  working.Split( XToX("k", "\u008A¯«eÜe §").ToCharArray() )  ;

			for (var i = 0; i < parts.Length; i++)
			    parts[i] = cleanUpForUrl(parts[i]);

			working = String.Join ("", parts);
			return WebUtility.UrlEncode(working);
		}

	    /// <summary>
	    /// Uses AppId as the brain file guid, and AppId is Guid.Empty when no notifier is attached.
	    /// So the short form is only chosen when the brain's guid matches the running app's id and
	    /// changeAbsoluteToEmpty_ is false.
	    /// </summary>
	    public string ConstructTextId(BrainId brainId_, string brainName_, bool changeAbsoluteToEmpty_ = false)
	    {
	        return ConstructTextId(AppId, ((IBrainIdentity)brainId_).BrainId, ((IIdentifiable)brainId_).Id, brainId_.Path, brainName_, changeAbsoluteToEmpty_);
	    }

	    /// <summary>
	    /// Passes Guid.Empty as the brain file and sets changeAbsoluteToEmpty to true, which skips
	    /// the short form. The result always includes the brain name, or is "" when brainName_ is
	    /// null.
	    /// </summary>
	    public static string ConstructTextId(Guid brainGuid_, Guid thoughtGuid_, string brainName_)
	    {
	        return ConstructTextId(Guid.Empty, brainGuid_, thoughtGuid_, null, brainName_, true);
	    }


	    ///<remarks>
	    /// Brainfile guid can be empty if current brain file is used
	    ///</remarks>
	    private static string ConstructTextId(Guid brainfileGuid_, Guid brainGuid_, Guid thoughtGuid_, string pathStr_, string brainName_, bool changeAbsoluteToEmpty_ = false)
	    {
	        // Short form for a thought in the brain file itself: only the thought's sub-directory
	        // path goes after the prefix, and the brain name is not needed.
	        if (!changeAbsoluteToEmpty_ && brainGuid_ == brainfileGuid_)
	        {
	            return BrainCommon.HTTP_SYS_PREFIX + FileLong.GetFileInSubDirs(thoughtGuid_) + (pathStr_ != null ? "/" + RemoveBrackets(pathStr_) : "");
	        }

	        // Without a name the long form cannot be built, so the method logs and returns an
	        // empty string instead of throwing. Callers must therefore handle "".
	        if (brainName_ == null)
	        {
	            LOG.Log(LogText.Format(XToX("\u0011\u0002\u0001\u0014:\rçäúÏÊÆÅÐÖ±\u0080º´\u008A½½ºÝ`tc\u007FB\\JR\u001D%k <\r\u0008\u001A\u00104ìùå¸ùÉß\u0094Ë£º¤²þ\u0091\u0084\u009C\u008Fead7rLBX\u001A': ;}\u000B\u001F\u001A\u001Cò§ìçýÊÄ", "95\u0011ÜÅ>þ"), Array.Empty<object>()), 143);
		        return "";
	        }
	        // Long form: the prefix, then the brain name, the brain's sub-directory path and the
	        // thought's sub-directory path, joined by separators produced by XToX. A slash and the
	        // sanitised path follow when pathStr_ is given.
	        return BrainCommon.HTTP_SYS_PREFIX + brainName_ + XToX("f", "") + FileLong.GetFileInSubDirs(brainGuid_) + XToX("£", "ø\u000BÍºøêË\u0099ÀêZõ") + FileLong.GetFileInSubDirs(thoughtGuid_) + (pathStr_ != null ? "/" + RemoveBrackets(pathStr_) : "");
	    }

		public bool IsServerWarning { get; private set; }

		public bool IsStatisticsWrong { get; private set; }

	    /// <summary>
	    /// Applying XToX twice with the same key returns the original text, because each character
	    /// is XORed with a value that depends only on the key and the character's position.
	    /// </summary>
	    private static string XToX(string data_, string key_)
	    {
	        // Only the first four characters of key_ matter. Their char codes are summed into a
	        // single key character.
	        char k = (char)(key_[0] + key_[1] + key_[2] + key_[3]);
	        var chars = data_.ToCharArray();
	        for (var i = 0; i < chars.Length; i++)
	            chars[i] = (char)(chars[i] ^ (k + i * 7) % 255);
	        return new string(chars);
	    }

	    public double RefreshTimer_ { get; set; }

        public Guid InstanceId { get; private set; }

	    public ActivationActions ActivationActions { get; private set; }

	    public RequestMessages RequestMessages { get; private set; }

	    public DesktopNotifier DesktopNotifier { get; protected set; }

	    public AppBody AppBody
	    {
	        // Null until a subclass assigns DesktopNotifier. Members that dereference AppBody
	        // depend on that assignment having happened.
	        get { return DesktopNotifier?.AppBody; }
	    }

        public Guid AppId
        {
            get
            {
                if (DesktopNotifier != null)
                    return DesktopNotifier.AppBody.AppId;
                return Guid.Empty;
            }
        }

	    /// <summary>
	    /// Unlike AppBody and AppId, this has no null check and needs DesktopNotifier to be set.
	    /// </summary>
	    protected AppSettingsAdapter AppSettings
	    {
	        get { return DesktopNotifier.AppBody.Settings; }
	    }

	    public string SessionKey { get; protected set; }

	    public BrainHost BrainHost { get; protected set; }

	    public BrainWatcher BrainWatcher { get; protected set; }

	    protected TextIdParser PathParser { get; set; }

	    public LoadedBrain CurrentBrain { get; private set; }

	    public BrainId CurrentBrainId => CurrentBrain?.BrainId;

	    public ThoughtTreeElement ActiveThought
	    {
	        get
	        {
	            if (DesktopNotifier == null)
	                return null;
	            // The override replaces the notifier's value rather than falling back to it, so
	            // returning null from the override hides the active thought.
	            if (ActiveThoughtOverride != null)
	                return ActiveThoughtOverride(DesktopNotifier.ActiveThought);
	            return DesktopNotifier.ActiveThought;
	        }
	    }


		private readonly object _lastCacheWriteTimeLock_ = new object ();

		private readonly object _cacheFilesLock_ = new object() ;

	    private readonly object _thoughtCacheLock_ = new object();

	    private readonly Dictionary<Guid, DateTime> _dateTimesModified_ = new Dictionary<Guid, DateTime>();


        /// <summary>
        /// Each instance gets a fresh InstanceId.
        /// </summary>
        protected ClientMemory(AppHost appHost_, ClientController controller_, IClientLogic clientLogic_, ISyncDataStore syncDataStore_, BrainFileStore brainFileStore_, ThoughtRepository thoughtRepository_, ActivationActions activationActions_, RequestMessages requestMessages_, PreferenceStore preferenceStore_, UpdateNotifier updateNotifier_, AppBodyList appBodyList_, IFileSystemEventProcessor fileSystemEventProcessor_, IBrainFilePathResolverFactory brainFilePathResolverFactory_, ISearcher searcher_, IActivationPreventer activationPreventer_)
        {
	        InstanceId = Guid.NewGuid();
	        _appHost = appHost_;
	        _controller = controller_;
	        _clientLogic = clientLogic_;
	        _syncDataStore = syncDataStore_;
	        _brainFileStore = brainFileStore_;
	        _thoughtRepository = thoughtRepository_;
	        ActivationActions = activationActions_;
	        RequestMessages = requestMessages_;
	        _preferenceStore = preferenceStore_;
	        _updateNotifier = updateNotifier_;
	        _appBodyList = appBodyList_;
	        _fileSystemEventProcessor = fileSystemEventProcessor_;
	        _brainFilePathResolverFactory = brainFilePathResolverFactory_;
	        _searcher = searcher_;
	        _activationPreventer = activationPreventer_;
	        // Called after every field is assigned, so the controller receives a fully populated
	        // instance through this call.
	        controller_.AttachMemory(this);
	    }

        /// <summary>
        /// Logs the app id, the session key and the exception, and tells the controller the
        /// verification failed. The exception still reaches the caller, so a failure is never
        /// swallowed.
        /// </summary>
        public void Verify(AppBody appBody_, string details_ = null, bool force_ = false)
        {
			try {
				VerifyCore(appBody_, details_, force_);
			} catch(Exception ex) {
				LOG.Log(LogText.Format(XToX("\u009E¼«\u0085\u0080\u0087\u0086\u0088ay{wG\u0007lG]*$q<*\u0003M\0\u0014¢ìèôûÕØÚÕ¯è«£¯\u008D\u0085\u0095ÙHffb=BD@\u0019", "") + appBody_.AppId + XToX("Õ#_byxCn[U6,(#dE", "8ðV|\u0006\u009A") + SessionKey + XToX("ÝÚGqsrnQE\\T{h", "") + ex, Array.Empty<object>()), 263);
				_controller.OnVerificationFailed(this, false);
				// A bare throw keeps the original stack trace from VerifyCore.
				throw ;
			}
		}

		protected void LogProgramStart()
		{
		    // SessionKey stays null until this runs, and the Verify failure log includes whatever
		    // value it holds at that point.
		    SessionKey = StringUtil.RandomString(3, 7);
		}

		/// <summary>
		/// Returns at once when update checks are disabled in AppBody's settings. Otherwise it asks
		/// the server for two version strings and parses those and both arguments. Each string that
		/// fails to parse falls back to a Version built from an XToX result.
		/// </summary>
		public void CheckForUpdates( string currentValidClientVersion_ , string latestBetaClientVersion_ )
		{
            if (!AppBody.UpdateSettings.CheckEnabled)
                return;

			string clientVersionFromServer, clientVersionInNewFile;
			_clientLogic.GetClientVersionsFromServer(AppBody.ServerUrl, AppBody.AppId, out clientVersionFromServer, out clientVersionInNewFile);

			Version serverCurrentValidClientVersion;
			if (!Version.TryParse(clientVersionFromServer, out serverCurrentValidClientVersion))
				serverCurrentValidClientVersion = new Version(XToX("", "×äÎ\u000C\u0018þ8°èC6ì«Ç¯"));

			Version latestClientVersionOnServer;
			if (!Version.TryParse(clientVersionInNewFile, out latestClientVersionOnServer))
				latestClientVersionOnServer = new Version(XToX("duRG@YN", "ë¹\u0002¬\u0011~1ê>"));

			Version versionParsedFromBody;
			if (!Version.TryParse(currentValidClientVersion_, out versionParsedFromBody))
				versionParsedFromBody = new Version(XToX("", ""));

			Version serverLatestBetaClientVersion;
			if (!Version.TryParse(latestBetaClientVersion_, out serverLatestBetaClientVersion))
				serverLatestBetaClientVersion = new Version(XToX("", "kõ_e6yñKñðB")) ;

			// Adopts the server's string only when it is newer. For example, a body version of 1.2
			// against a server version of 1.3 replaces currentValidClientVersion_ with "1.3",
			// while 1.4 against 1.3 keeps "1.4".
			if (versionParsedFromBody < serverCurrentValidClientVersion)
				currentValidClientVersion_ = clientVersionFromServer;
			if (serverLatestBetaClientVersion < latestClientVersionOnServer)
				latestBetaClientVersion_ = clientVersionInNewFile;

			// The test is inequality, not "older", so the 1.4-against-1.3 case above still stores
			// "1.4" and sends a notice. Only the version pair that differs is written as a brain
			// setting.
			if (versionParsedFromBody != serverCurrentValidClientVersion || serverLatestBetaClientVersion != latestClientVersionOnServer)
			{
				if (versionParsedFromBody != serverCurrentValidClientVersion)
					SetBrainSetting_(BrainSettingKey.ClientServerCurrentValidClientVersion, currentValidClientVersion_);
				if (serverLatestBetaClientVersion != latestClientVersionOnServer)
					SetBrainSetting_(BrainSettingKey.ClientVersionsFromServerServerLatestBetaClientVersion, latestBetaClientVersion_);

				_updateNotifier.NotifyUpdateAvailable(AppBody.UpdateSettings);
			}
		}
	}
}
