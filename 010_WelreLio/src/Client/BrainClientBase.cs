/*
 * Abstract base for a brain client. It holds the injected services, the current brain session and
 * its derived state, and static helpers that build thought links. The constructor stores every
 * dependency and then registers the instance with the client registry. Derived classes supply
 * opening, downloading, importing, deleting, connecting and message handling through the abstract
 * members. The public GetThoughtUrl overloads all funnel into one private builder, which uses
 * ToUrlName and ToTitleCase for the name slug and Unscramble for literal fragments. Most state
 * getters read through CurrentSession, so they yield null or Guid.Empty while no brain is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using WelreLio.Client.Configuration;
using WelreLio.Client.Events;
using WelreLio.Client.Notifications;
using WelreLio.Client.Services;
using WelreLio.Core;
using WelreLio.Core.Broadcasting;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Users;
using WelreLio.Core.Results;
using WelreLio.Core.Storage;
using WelreLio.Data.Brains;
using WelreLio.Search;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public abstract partial class BrainClientBase
    {
        /// <summary>
        /// One logger is shared by every instance and by the static helpers, such as the
        /// null-prefix branch of GetThoughtUrl.
        /// </summary>
        protected static readonly ILogger Log = Logger.GetLogger<BrainClientBase>();

        public static readonly string ServerName = Common.DefaultServerName;

        protected static readonly SyncLevel[] CloudSyncLevels = new[]
        {
            SyncLevel.MinimalForCloud,
            SyncLevel.MaximalForCloud,
        };
        private static readonly string StorageHost = "vault.example";

        public const string OverrideServer = null;
        // ReSharper disable once InconsistentNaming
        private static readonly string ApiKey = "<API_KEY>";

        public static readonly string ReleaseName = "release-5";
        /// <summary>
        /// Caps the slug before any filtering, so a 100-character name keeps only its first 75
        /// characters, and stripping punctuation can make the final slug shorter still.
        /// </summary>
        private const int MaxUrlNameLength = 75;
        public static readonly string ReleaseChannel;

        private const int CandidateLimit = 100;
        private const int CandidatePercent = 100;

        private static readonly string LinkPattern;
        private static readonly string BelleRenPattern;

        public static readonly Dictionary<string, string[]> CommandAliases;

        protected const bool SupportsCloud = true;

        protected string _lastError;

        /// <summary>
        /// Assigns a fresh InstanceId and all dependencies before calling Register, so the registry
        /// sees a fully populated base object. Because a base constructor runs before the derived
        /// constructor body, fields set by a derived class are not yet assigned at registration.
        /// </summary>
        protected BrainClientBase(IDataContextFactory dataContextFactory, ClientRegistry clientRegistry, IClientLogic clientLogic, ISyncDataStore syncDataStore, IBrainFileStore brainFileStore, IBrainDownloader brainDownloader, SyncService syncService, NotificationHub notificationHub, BrainIndex brainIndex, ISettingsBroadcaster settingsBroadcaster, IAccountManager accountManager, IFileSystemEventProcessor fileSystemEventProcessor, IBrainFilePathResolverFactory brainFilePathResolverFactory, ISearcher searcher, IActivationPreventer activationPreventer)
        {
            InstanceId = Guid.NewGuid();
            _dataContextFactory = dataContextFactory;
            _clientRegistry = clientRegistry;
            _clientLogic = clientLogic;
            _syncDataStore = syncDataStore;
            _brainFileStore = brainFileStore;
            _brainDownloader = brainDownloader;
            SyncService = syncService;
            NotificationHub = notificationHub;
            _brainIndex = brainIndex;
            _settingsBroadcaster = settingsBroadcaster;
            _accountManager = accountManager;
            _fileSystemEventProcessor = fileSystemEventProcessor;
            _brainFilePathResolverFactory = brainFilePathResolverFactory;
            _searcher = searcher;
            _activationPreventer = activationPreventer;
            _clientRegistry.Register(this);
        }

        /// <summary>
        /// Capitalises the first character of a word. An all-uppercase word has its remaining
        /// characters lowered ("HELLO" becomes "Hello"), while a mixed-case word keeps them as they
        /// are ("hELLO" becomes "HELLO"). An empty word is returned unchanged, and a one-character
        /// word is simply upper-cased.
        /// </summary>
        private static string ToTitleCase(string word)
        {
            if (word.Length < 1)
                return word;
            if (word.Length == 1)
                return word.ToUpper();
            if (word.ToUpper().Equals(word))
                return word.Substring(0, 1).ToUpper() + word.Substring(1, word.Length - 1).ToLower();
            return word.Substring(0, 1).ToUpper() + word.Substring(1, word.Length - 1);
        }

        /// <summary>
        /// Every read constructs a new compiled Regex from the static pattern, and nothing is
        /// cached between reads.
        /// </summary>
        public static Regex LinkRegex => new Regex(LinkPattern,RegexOptions.Compiled);

        public static Regex BelleRenRegex => new Regex(BelleRenPattern, RegexOptions.Compiled);

        /// <summary>
        /// Builds the name slug used at the end of thought URLs. The name must not be null, because
        /// the first step reads its Length.
        /// </summary>
        public static string ToUrlName(string name)
        {
            // Limit to 75 characters
            name = name.Substring(0, Math.Min(name.Length, MaxUrlNameLength));
            // Remove non-digit, non-letter and non-space characters
            name = new string(name.Where(character => char.IsLetterOrDigit(character) || character == ' ').ToArray());

            // Make Title Case
            string[] words = name.Split(Unscramble("n", "F,üÞ|´").ToCharArray());
            // Consecutive separators produce empty entries, which ToTitleCase returns unchanged,
            // so they add nothing to the joined result.
            for (int index = 0; index < words.Length; ++index)
                words[index] = ToTitleCase(words[index]);
            // Words are concatenated with no separator, so the spaces kept by the filter disappear
            // here.
            name = string.Join("", words);

            // url encode
            return WebUtility.UrlEncode(name);
        }

        /// <summary>
        /// Reverses a character-wise XOR. The seed is the sum of the key's first four characters,
        /// so the key needs at least four characters or indexing throws. Each character is XORed
        /// with (seed + index * 7) % 255. For example, with a seed of 4, index 0 uses mask 4 and
        /// index 1 uses mask 11. Applying the same key twice restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The unchecked block lets the cast of the key sum to char wrap modulo 65536 instead
            // of throwing.
            unchecked
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var characters = text.ToCharArray();
                for (int index = 0; index < characters.Length; ++index)
                    characters[index] = (char)(characters[index] ^ ((seed + index * 0x7) % 0xFF));
                return new string(characters);
            }
        }
        /// <summary>
        /// Chooses between two link shapes. A thought in the currently open brain, when not forced
        /// to the cloud, gets the short form of base URL plus thought id. Any other thought needs a
        /// cloud prefix and gets the long form that also carries the brain id. Both forms append
        /// "/" and the slug only when a name is given.
        /// </summary>
        private static string GetThoughtUrl(Guid currentBrainId, Guid brainId, Guid thoughtId, string thoughtName, string cloudPrefix, bool forceCloud = false)
        {
            if (!forceCloud && brainId == currentBrainId)
            {
                return LinkSettings.BaseUrl + GuidFormatter.ToUrlString(thoughtId) + (thoughtName != null ? "/" + ToUrlName(thoughtName) : "");
            }

            // Without a prefix, no cloud link can be formed, so the failure is logged and an empty
            // string is returned instead of a partial URL.
            if (cloudPrefix == null)
            {
                Log.Error(LogText.Format(Unscramble("X}HOsJ^/#\03\r\u001C\u0017\u001F\nÉåýñôúã\u0096Ø¼»·º\u0094\u0082\u008AÕ\u009D$ywtOSK}S0>q>0\u0014M\u0004\u001Añýõ·êÍÃÆÝ©¼ïº´\u008A\u0080Ò\u009Fsgb6rPCWK`%<45\r", "0h×¤¢ZÁg^Ôý"), Array.Empty<object>()), 144);
                return "";
            }

            return LinkSettings.BaseUrl + cloudPrefix + Unscramble("ú", "\u0094Ù+<") + GuidFormatter.ToUrlString(brainId) + Unscramble("Þ", "³\u0010ÍßùÔ.ãüü\u0004óô\u0013\u0085q") + GuidFormatter.ToUrlString(thoughtId) + (thoughtName != null ? "/" + ToUrlName(thoughtName) : "");
        }

        /// <summary>
        /// This is a public static delegate field rather than an event, so it is shared by all
        /// instances, and any code can invoke or replace it.
        /// </summary>
        public static EventHandler<ClientEventArgs> ClientEvent;

        public event EventHandler<BrainChangedEventArgs> BrainChanged;
        /// <summary>
        /// The null-conditional invoke makes raising the event a no-op when nothing is subscribed.
        /// </summary>
        protected void OnBrainChanged(BrainChangedEventArgs e)
        {
            BrainChanged?.Invoke(this, e);
        }

        protected abstract void OpenBrainCore(BrainInfo brainInfo, string thoughtId = null, bool forceReload = false);

        protected abstract void FetchRevisions(Guid brainId, string cloudUrl, out string windowsRevision, out string androidRevision);

        public abstract OperationResult DownloadBrain(Guid brainId, SyncServer.Endpoint endpoint, string brainName, bool overwrite, SyncOptions options);

        /// <summary>
        /// Wraps the derived OpenBrainCore. On any exception it logs the brain id, the instance
        /// name and the exception, marks this client inactive in the registry, and rethrows with
        /// the original stack trace intact.
        /// </summary>
        public void OpenBrain(BrainInfo brainInfo, string thoughtId = null, bool forceReload = false)
        {
            try
            {
                OpenBrainCore(brainInfo, thoughtId, forceReload);
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(string.Concat(new[] { Unscramble("\u000C\u000E\u0015\u000B\u0012\u0015ðþôêöÈÊ\u0094ù°¨¹¹þ\u0081\u0099\u0096Úvf0rfFICN('!v9\u0011\u0019\u001B\u0017ç§Çûõ×\u008A××Íæ", "*ê¬\u0097;'U\u0082úv(L"), $"{brainInfo.Id}", Unscramble("ËÌ¦\u0089cnuTqKXVB5ro", ".GÇ¨Õ"), InstanceName, Unscramble("¢³ßÙËÊÆÉ\u00AD¤¼ãÀ", "4Q\u001DéÉ_"), $"{ex}" }), Array.Empty<object>()), 254);
                _clientRegistry.SetActive(this, false);

                throw;
            }
        }

        protected abstract void HandleMessage(string message);

        protected abstract string TranslateMessage(string message);

        /// <summary>
        /// Passes CurrentBrainId, so thoughts from the open brain get the short local form unless
        /// forceCloud is set.
        /// </summary>
        public string GetThoughtUrl(Thought thought, string cloudPrefix, bool forceCloud = false) => GetThoughtUrl(CurrentBrainId, thought.BrainId, thought.Id, thought.Name, cloudPrefix, forceCloud);
        /// <summary>
        /// Passes Guid.Empty, forceCloud true and no name, so the result is always the long cloud
        /// form without a slug, or an empty string when cloudPrefix is null.
        /// </summary>
        public static string GetThoughtUrl(Guid brainId, Guid thoughtId, string cloudPrefix) => GetThoughtUrl(Guid.Empty, brainId, thoughtId, null, cloudPrefix, true);
        protected abstract SyncResult HandleClientEvent(ClientEventArgs clientEvent);
        public abstract OperationResult DeleteBrain(Guid brainId);
        public abstract OperationResult DeleteBrains(List<Guid> brainIds);

        public abstract void ConnectBrain(Guid brainId, SyncServer.Endpoint endpoint);

        public abstract string GetStatusText(bool detailed = false);

        protected abstract void CompleteImport(ImportResult importResult, string path, SyncServer.Endpoint endpoint);

        protected abstract string GetBrainName(Guid brainId);

        // ReSharper disable once InconsistentNaming
        private readonly object _brainLock = new object();

        // ReSharper disable once InconsistentNaming
        private readonly object _syncLock = new object();

        // ReSharper disable once InconsistentNaming
        private readonly object _urlLock = new object();
        private readonly Dictionary<Guid, DateTime> _lastSyncTimes = new Dictionary<Guid, DateTime>();

        // ReSharper disable once InconsistentNaming
        protected readonly IDataContextFactory _dataContextFactory;
        // ReSharper disable once InconsistentNaming
        protected readonly ClientRegistry _clientRegistry;
        // ReSharper disable once InconsistentNaming
        protected readonly IClientLogic _clientLogic;
        // ReSharper disable once InconsistentNaming
        private readonly ISyncDataStore _syncDataStore;
        // ReSharper disable once InconsistentNaming
        protected readonly IBrainFileStore _brainFileStore;
        // ReSharper disable once InconsistentNaming
        private readonly IBrainDownloader _brainDownloader;
        // ReSharper disable once InconsistentNaming
        private readonly BrainIndex _brainIndex;
        // ReSharper disable once InconsistentNaming
        private readonly ISettingsBroadcaster _settingsBroadcaster;
        // ReSharper disable once InconsistentNaming
        protected readonly IAccountManager _accountManager;
        // ReSharper disable once InconsistentNaming
        protected readonly IFileSystemEventProcessor _fileSystemEventProcessor;
        // ReSharper disable once InconsistentNaming
        protected readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;
        // ReSharper disable once InconsistentNaming
        protected readonly ISearcher _searcher;
        // ReSharper disable once InconsistentNaming
        protected readonly IActivationPreventer _activationPreventer;

        public bool IsStarted
        {
            get;private set;
        }

        public bool IsStopping { get; private set; }

        public double Progress { get; set; }

        /// <summary>
        /// Set only in the constructor, so it stays fixed for the lifetime of the instance.
        /// </summary>
        public Guid InstanceId
        {
            get;
            private set;
        }

        public SyncService SyncService
        {
            get;
            private set;
        }

        public NotificationHub NotificationHub
        {
            get;
            private set;
        }

        /// <summary>
        /// Null until a derived class opens a brain. The getters below either tolerate that or
        /// require an open session.
        /// </summary>
        public BrainSession CurrentSession
        {
            get;
            protected set;
        }

        /// <summary>
        /// Current Brain Info
        /// </summary>
        public BrainInfo CurrentBrainInfo
        {
            get => CurrentSession?.Info;
        }

        /// <summary>
        /// Current Brain Id
        /// </summary>
        public Guid CurrentBrainId
        {
            // Reports Guid.Empty when no session exists. GetThoughtUrl therefore treats every real
            // brain id as foreign while nothing is open.
            get => CurrentSession?.Info.Id ?? Guid.Empty;
        }

        /// <summary>
        /// Dereferences CurrentSession directly, so it throws unless a brain is open.
        /// </summary>
        protected BrainConfiguration CurrentBrainConfiguration { get => CurrentSession.Info.Configuration; }

        public string InstanceName
        {
            get;
            protected set;
        }

        public ServerConnection Connection
        {
            get;
            protected set;
        }

        public SyncState SyncState
        {
            get;
            protected set;
        }

        protected SyncServer Server
        {
            get;
            set;
        }

        public UserSession ActiveUser
        {
            get;
            private set;
        }

        /// <summary>
        /// Null when there is no active user.
        /// </summary>
        public Thought ActiveUserThought { get => ActiveUser?.UserThought; }

        /// <summary>
        /// Returns null with no session. Otherwise it returns the session status, passed through
        /// StatusFilter when one is set, so a filter can substitute or adjust what callers see
        /// without changing the session.
        /// </summary>
        public BrainStatus CurrentBrainStatus  {get {
                if (CurrentSession == null)
                    return null;
                if (StatusFilter != null)
                    return StatusFilter(CurrentSession.Status);
                else
                    return CurrentSession.Status;
            }}

        /// <summary>
        /// A public field holding a single function. Assigning it replaces any earlier filter
        /// rather than chaining with it.
        /// </summary>
        public Func<BrainStatus, BrainStatus>  StatusFilter;

        public event EventHandler<StatusChangedEventArgs> StatusChanged;
        private void OnStatusChanged(StatusChangedEventArgs e)
        {
            StatusChanged?.Invoke(this, e);
        }

        #region // Events
        public event EventHandler Stopped;
        private void OnStopped(EventArgs e)
        {
            Stopped?.Invoke(this, e);
        }
        #endregion

        #region Current Brain
        /// <summary>
        /// Requires an open brain, since it reads CurrentBrainInfo.Name even when no handler is
        /// attached.
        /// </summary>
        private void RaiseUpdateTabName()
        {
            UpdateTabName?.Invoke(CurrentBrainInfo.Name);
        }

        /// <summary>
        /// Passes the current brain info, which is null when no session exists.
        /// </summary>
        public void RaiseUpdateTabBrainStatus() => UpdateTabBrainStatus?.Invoke(CurrentBrainInfo);
        // ReSharper disable once InconsistentNaming
        public UpdateTabNameHandler  UpdateTabName;

        // ReSharper disable once InconsistentNaming
        public UpdateTabBrainStatusHandler  UpdateTabBrainStatus;
        #endregion

        // ReSharper disable once InconsistentNaming
        private static readonly Regex NameRegex;

        // ReSharper disable once InconsistentNaming
        private const int RetryCount = 8;

        protected abstract string GetBrainPath(Guid brainId);

        public abstract SyncResult ImportBrain(string path, ImportSource importSource, Dictionary<string, ImportFileInfo> files, ImportOptions options, bool overwrite, params string[] arguments);

        protected abstract HashSet<string> GetKnownFiles(Guid brainId);

        protected abstract void SetOnline(bool online);

        /// <summary>
        /// Replaces InstanceName on each call. OpenBrain includes this name in its failure log.
        /// </summary>
        protected void GenerateInstanceName()
        {
            InstanceName = RandomName.Create(0x3, 0x7);
        }

        /// <summary>
        /// Requires an open brain. It returns early when the brain does not support auto-update,
        /// and otherwise asks the client logic for the latest installer revisions. Any revision
        /// that fails Version parsing falls back to a fixed default.
        /// </summary>
        public void UpdateInstallerRevisions(string windowsRevision, string androidRevision)
        {
            if (!CurrentBrainInfo.Settings.SupportsAutoUpdate)
                return;

            _clientLogic.GetInstallerRevisions(CurrentBrainInfo.CloudUrl, CurrentBrainInfo.Id, out string latestWindowsRevision, out string latestAndroidRevision);

            if (!Version.TryParse(latestWindowsRevision, out var latestWindowsVersion))
                latestWindowsVersion = new Version(Unscramble("\u0007\u0010ubctQ", "¨\u000F\u0012m× ^Ål]Ê'\u000B"));
            if (!Version.TryParse(latestAndroidRevision, out var latestAndroidVersion))
                latestAndroidVersion = new Version(Unscramble("\u007FxmJ[\\I", "%Åîu¿ÕñÝ³&f"));
            if (!Version.TryParse(windowsRevision, out var windowsVersion))
                windowsVersion = new Version(Unscramble("QRïæüçÉ", "%\u0091Í\u0015½!=5Ï"));
            if (!Version.TryParse(androidRevision, out var androidVersion))
                androidVersion = new Version(Unscramble("Y^GPµ¢£", "\u001E£7pÅ%\u007F"));

            // A caller revision older than the latest is upgraded to it, while a newer one is
            // kept. For example, a local revision of 1.2 against a latest of 1.3 becomes 1.3, but
            // 1.4 stays 1.4.
            if (windowsVersion < latestWindowsVersion)
                windowsRevision = latestWindowsRevision;
            if (androidVersion < latestAndroidVersion)
                androidRevision = latestAndroidRevision;

            // Both tests use the versions parsed earlier, not the revision strings that may have
            // just been upgraded. Any mismatch, older or newer, writes that platform's setting,
            // and the settings are broadcast once. When both versions match, nothing is written or
            // broadcast.
            if (windowsVersion != latestWindowsVersion || androidVersion != latestAndroidVersion)
            {
                if (windowsVersion != latestWindowsVersion)
                    SetBrainSetting(BrainSettingKey.RevisionForCurrentInstallerVersionForWindows, windowsRevision);
                if (androidVersion != latestAndroidVersion)
                    SetBrainSetting(BrainSettingKey.RevisionForCurrentInstallerVersionForAndroid, androidRevision);
                _settingsBroadcaster.BroadcastSettings(CurrentBrainInfo.Settings);
            }
        }

    }
}
