/*
 * Forms the shared base for per-brain client logic. Derived classes supply opening, item creation
 * and deletion, naming, messages and launch steps through abstract members, while the base holds
 * the injected services, the tab state and the events the UI listens to. The constructor stores
 * the services, gives each instance a fresh InstanceId and registers it with the
 * BrainLogicRegistry. OpenBrain then wraps the derived OpenBrainCore and marks the registry entry
 * as not open if it throws. Link building turns thought ids into strings through GuidEncoder, in
 * either a short same-brain form or a full host-qualified form. SyncVersions merges incoming data
 * and format versions with the stored ones and saves any change through the settings store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Navigation;
using WelreLio.Core.Settings;
using WelreLio.Core.Storage;
using WelreLio.Core.Sync;
using WelreLio.Client.Events;
using WelreLio.Client.Install;
using WelreLio.Client.Launch;
using WelreLio.Client.Sync;
using WelreLio.Search;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public abstract partial class BrainLogic
    {
        protected static readonly ILogger Logger;
        public static readonly string DefaultText;
        public const string NoName = null;
        private static readonly string _internalText;
        private static readonly string _internalTextAlt;
        public static readonly string ExtraText;
        public static readonly string ExtraTextAlt;
        private const int MaxPrimaryCount = 100;
        private const int MaxSecondaryCount = 100;
        private static readonly string _primaryPattern;
        private static readonly string _secondaryPattern;
        public static readonly Dictionary<string, string[]> KeywordGroups;
        public UpdateTabNameHandler UpdateTabName;
        public UpdateTabBrainStatusHandler UpdateTabBrainStatus;
        protected static readonly ChangeFilter[] ChangeFilters;
        /// <summary>
        /// Upper bound on how many characters of a name ToUrlName keeps before filtering and
        /// encoding.
        /// </summary>
        private const int MaxUrlNameLength = 75;
        protected const bool UseDefaults = true;
        protected readonly BrainHost Host;
        protected readonly BrainLogicRegistry Registry;
        protected readonly IClientLogic ClientLogic;
        private readonly ISyncDataStore _syncDataStore;
        protected readonly BrainFileService FileService;
        private readonly IChangeNotifier _changeNotifier;
        private readonly BrainStorageFactory _storageFactory;
        private readonly BrainSettingsStore _settingsStore;
        protected readonly WatcherService Watcher;
        protected readonly IFileSystemEventProcessor FileSystemEventProcessor;
        protected readonly IBrainFilePathResolverFactory FilePathResolverFactory;
        protected readonly ISearcher Searcher;
        protected readonly IActivationPreventer ActivationPreventer;
        protected string PendingText;
        /// <summary>
        /// Applied by CurrentContext on every read when set, so callers see the transformed context
        /// rather than TabState.Context itself.
        /// </summary>
        public Func<BrainContext, BrainContext> ContextTransform;
        private static readonly Regex _nameRegex;
        private const int SmallCount = 8;
        /// <summary>
        /// A static public field rather than an event, so one delegate is shared by every
        /// BrainLogic instance and any caller can replace or clear it.
        /// </summary>
        public static EventHandler<ClientEventArgs> ClientEventRaised;

        /// <summary>
        /// Called only through OpenBrain, which adds logging and registry cleanup around it when it
        /// throws.
        /// </summary>
        protected abstract void OpenBrainCore(BrainInfo brain, string argument = null, bool force = false);
        public abstract OperationResult CreateItem(Guid parentId, BrainSession.Batch batch, string name, bool isChild, ItemKind kind);
        protected abstract void SplitName(Guid itemId, string text, out string first, out string second);
        protected abstract string GetDisplayName(Guid itemId);
        protected abstract HashSet<string> GetTags(Guid itemId);
        public abstract void DeleteItem(Guid itemId, BrainSession.Batch batch);
        public abstract string GetTitle(bool shortForm = false);
        protected abstract void ShowMessage(string message);
        protected abstract string FormatTitle(string title);
        protected abstract void TrackAccess(StorageEntry entry, string name, BrainSession.Batch batch);
        public abstract StorageResult RunLaunchStep(string name, LaunchStep step, Dictionary<string, CredentialValue> credentials, LaunchProgress progress, bool silent, params string[] arguments);
        protected abstract StorageResult HandleClientEvent(ClientEventArgs args);
        public abstract OperationResult RestoreItem(Guid itemId);
        public abstract OperationResult RestoreItems(List<Guid> itemIds);
        protected abstract void SetBusy(bool busy);
        protected abstract string GetItemPath(Guid itemId);

        /// <summary>
        /// Each read builds a new Regex from the pattern with RegexOptions.Compiled, so a caller
        /// that matches repeatedly can keep the returned instance instead of reading the property
        /// again.
        /// </summary>
        public static Regex PrimaryRegex
        {
            get
            {
                return new Regex(_primaryPattern, RegexOptions.Compiled);
            }
        }

        public static Regex SecondaryRegex
        {
            get
            {
                return new Regex(_secondaryPattern, RegexOptions.Compiled);
            }
        }

        public event EventHandler<ItemChangedEventArgs> ItemChanged;

        /// <summary>
        /// The null-conditional invoke makes raising safe when nothing is subscribed.
        /// </summary>
        protected void OnItemChanged(ItemChangedEventArgs args)
        {
            ItemChanged?.Invoke(this, args);
        }

        public event EventHandler<ActivityStateEventArgs> ActivityStateChanged;

        private void OnActivityStateChanged(ActivityStateEventArgs args)
        {
            ActivityStateChanged?.Invoke(this, args);
        }

        public event EventHandler Closed;

        private void OnClosed(EventArgs args)
        {
            Closed?.Invoke(this, args);
        }

        /// <summary>
        /// Passes the current brain's name to whatever single delegate is assigned to
        /// UpdateTabName; nothing happens when it is unassigned.
        /// </summary>
        private void RaiseUpdateTabName()
        {
            UpdateTabName?.Invoke(Brain.Name);
        }

        public void RaiseUpdateTabBrainStatus()
        {
            UpdateTabBrainStatus?.Invoke(Brain);
        }

        /// <summary>
        /// Empty words come back unchanged and one-character words are uppercased. A word that is
        /// entirely uppercase is folded to an initial capital, so "ABC" becomes "Abc". Any other
        /// word only has its first character raised, so "hELLO" becomes "HELLO".
        /// </summary>
        private static string Capitalize(string word)
        {
            if (word.Length < 1)
            {
                return word;
            }
            if (word.Length == 1)
            {
                return word.ToUpper();
            }
            if (word.ToUpper().Equals(word))
            {
                return word.Substring(0, 1).ToUpper() + word.Substring(1, word.Length - 1).ToLower();
            }
            return word.Substring(0, 1).ToUpper() + word.Substring(1, word.Length - 1);
        }

        /// <summary>
        /// Builds the trailing name segment of a link. The name is cut to 75 characters, stripped
        /// of everything but letters, digits and spaces, split into words, and each word is
        /// capitalized. The words are then joined with no separator and URL-encoded.
        /// </summary>
        public static string ToUrlName(string name)
        {
            name = name.Substring(0, Math.Min(name.Length, MaxUrlNameLength));
            name = new string(name.Where(c => char.IsLetterOrDigit(c) || c == ' ').ToArray());
            // Splitting happens after filtering, so any separator character other than a space has
            // already been removed from the name.
            string[] words = name.Split(Decode("\u008D", "\u0094¦ RË").ToCharArray());
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = Capitalize(words[i]);
            }
            name = string.Join("", words);
            return WebUtility.UrlEncode(name);
        }

        /// <summary>
        /// Passes this brain's id as the current brain, so a thought in the same brain gets the
        /// short form unless forceFull is set.
        /// </summary>
        public string BuildLink(Thought thought, string hostName, bool forceFull = false)
        {
            return BuildLink(BrainId, thought.BrainId, thought.Id, thought.Name, hostName, forceFull);
        }

        /// <summary>
        /// Guid.Empty as the current brain together with forceFull true always selects the full
        /// host-qualified form, and a null name leaves out the name segment.
        /// </summary>
        public static string BuildLink(Guid brainId, Guid thoughtId, string hostName)
        {
            return BuildLink(Guid.Empty, brainId, thoughtId, null, hostName, true);
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters held as a char. For example, with a seed of 100 the character at index 2
        /// is XORed with 114. The remainder binds tighter than the XOR, and the key needs at least
        /// four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// The short form is the scheme, the encoded thought id and an optional name segment. Any
        /// other case needs hostName and yields the scheme, the host, the encoded brain id and the
        /// encoded thought id, plus the same optional name segment.
        /// </summary>
        private static string BuildLink(Guid currentBrainId, Guid brainId, Guid thoughtId, string name, string hostName, bool forceFull = false)
        {
            if (!forceFull && brainId == currentBrainId)
            {
                return LinkConstants.Scheme + GuidEncoder.Encode(thoughtId) + (name != null ? "/" + ToUrlName(name) : "");
            }
            // Without a host the full form cannot be built, so the method logs and returns an
            // empty string instead of a partial link.
            if (hostName == null)
            {
                Logger.Log(LogMessage.Format(Decode("ëÌßÞ\u0080»±¾°±\u0084\u009C\u008Fead[wKGfh\rh*.-\u0001\u0008\u0006\u001Cä§ïµîÆÇÞÌÚ\u008E¢§¯Â\u008F\u009F\u0085ÞvlgoG\tD_Q0+;.A\u0004\u0006\u0018\u0016¤íàöÍ\u0087ÁÁÔ¦¸ñº\u00AD\u0087\u0084\u009A", "Ô23l")), 153);
                return "";
            }
            return LinkConstants.Scheme + hostName + Decode("\r", "") + GuidEncoder.Encode(brainId) + Decode("t", "t¦pÏîë") + GuidEncoder.Encode(thoughtId) + (name != null ? "/" + ToUrlName(name) : "");
        }

        public bool IsLoaded { get; private set; }

        public bool IsClosing { get; private set; }

        public double Scale { get; set; }

        public Guid InstanceId { get; private set; }

        public LaunchManager Launcher { get; private set; }

        public Installer Installer { get; private set; }

        public BrainTabState TabState { get; protected set; }

        public BrainInfo Brain
        {
            get
            {
                return TabState?.Brain;
            }
        }

        /// <summary>
        /// Returns Guid.Empty while no tab state is assigned, instead of throwing.
        /// </summary>
        public Guid BrainId
        {
            get
            {
                if (TabState != null)
                {
                    return TabState.Brain.Id;
                }
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Unlike BrainId, this reads TabState without a null check, so it is only usable after a
        /// tab state has been assigned.
        /// </summary>
        protected SyncSettings BrainSyncSettings
        {
            get
            {
                return TabState.Brain.SyncSettings;
            }
        }

        public string SessionKey { get; protected set; }

        public IBrainForm Form { get; protected set; }

        public BrainTabStatus TabStatus { get; protected set; }

        protected BrainSession Session { get; set; }

        public ThoughtSelection Selection { get; private set; }

        public Thought ActiveThought
        {
            get
            {
                return Selection?.ActiveThought;
            }
        }

        /// <summary>
        /// Null while no tab state exists; otherwise the stored context, passed through
        /// ContextTransform when one is set.
        /// </summary>
        public BrainContext CurrentContext
        {
            get
            {
                if (TabState == null)
                {
                    return null;
                }
                if (ContextTransform != null)
                {
                    return ContextTransform(TabState.Context);
                }
                return TabState.Context;
            }
        }

        private readonly object _stateLock = new object();
        private readonly object _loadLock = new object();
        private readonly object _saveLock = new object();
        private readonly Dictionary<Guid, DateTime> _lastAccess = new Dictionary<Guid, DateTime>();

        /// <summary>
        /// Registration comes last, after every field is assigned. It still runs from the base
        /// constructor, before any derived constructor body, so the registry receives an instance
        /// whose subclass fields are not yet initialized.
        /// </summary>
        protected BrainLogic(BrainHost host, BrainLogicRegistry registry, IClientLogic clientLogic, ISyncDataStore syncDataStore, BrainFileService fileService, IChangeNotifier changeNotifier, LaunchManager launcher, Installer installer, BrainStorageFactory storageFactory, BrainSettingsStore settingsStore, WatcherService watcher, IFileSystemEventProcessor fileSystemEventProcessor, IBrainFilePathResolverFactory filePathResolverFactory, ISearcher searcher, IActivationPreventer activationPreventer)
        {
            InstanceId = Guid.NewGuid();
            Host = host;
            Registry = registry;
            ClientLogic = clientLogic;
            _syncDataStore = syncDataStore;
            FileService = fileService;
            _changeNotifier = changeNotifier;
            Launcher = launcher;
            Installer = installer;
            _storageFactory = storageFactory;
            _settingsStore = settingsStore;
            Watcher = watcher;
            FileSystemEventProcessor = fileSystemEventProcessor;
            FilePathResolverFactory = filePathResolverFactory;
            Searcher = searcher;
            ActivationPreventer = activationPreventer;
            registry.Register(this);
        }

        /// <summary>
        /// Any failure in OpenBrainCore is logged with the brain id, session key and exception. The
        /// registry entry is then marked as not open, and the rethrow keeps the original stack
        /// trace for the caller.
        /// </summary>
        public void OpenBrain(BrainInfo brain, string argument = null, bool force = false)
        {
            try
            {
                OpenBrainCore(brain, argument, force);
            }
            catch (Exception ex)
            {
                Logger.Log(LogMessage.Format(Decode("±\u0085\u0080\u009Cfa|bxVB\\^`\u0005<45\rJ\u0015\r\u001A¦ùû»ÇÑÓÒÎ±¥¼´Á\u008C\u009A\u0084\u0094kk3SOA[\u0016[+9r", "YÙ`Q¯µäK.'S\u009E\\ép") + $"{brain.Id}" + Decode("", "q\u0089¯\u0099ø\u0004¡ìÊ;ß\tÈ") + SessionKey + Decode("#4^ZJUGJ,#=`A", "") + $"{ex}"), 263);
                Registry.SetOpen(this, false);
                throw;
            }
        }

        /// <summary>
        /// Replaces the session key used in OpenBrain's failure log with a fresh value from
        /// RandomText.
        /// </summary>
        protected void NewSessionKey()
        {
            SessionKey = RandomText.Create(3, 7);
        }

        /// <summary>
        /// Only tracked brains are processed, and stored versions never move backward. For example,
        /// with stored data version 2.1 and incoming 2.0, the incoming string is replaced by "2.1"
        /// and written back. Incoming 3.0 is written as "3.0". Equal versions write nothing.
        /// </summary>
        public void SyncVersions(string dataVersion, string formatVersion)
        {
            if (!Brain.Settings.IsTracked)
            {
                return;
            }
            string storedDataVersion, storedFormatVersion;
            ClientLogic.GetStoredVersions(Brain.Folder, Brain.Id, out storedDataVersion, out storedFormatVersion);
            Version storedData;
            // Unparseable strings, whether stored or incoming, fall back to fixed default versions
            // so that the comparisons below always have values.
            if (!Version.TryParse(storedDataVersion, out storedData))
            {
                storedData = new Version(Decode("", ""));
            }
            Version storedFormat;
            if (!Version.TryParse(storedFormatVersion, out storedFormat))
            {
                storedFormat = new Version(Decode("ctQF_XM", "ñò95\u001DÐc¹"));
            }
            Version data;
            if (!Version.TryParse(dataVersion, out data))
            {
                data = new Version(Decode("RG@YN«¼", "Q1Ø\u0007Ûìq\u0007"));
            }
            Version format;
            if (!Version.TryParse(formatVersion, out format))
            {
                format = new Version(Decode("üýêÏØÁÆ", "ºÙ\u0097\u00A0ßê\u008A.¹Ï®("));
            }
            // The comparisons below keep using the parsed values, so after this replacement the
            // inequality still holds and the stored string is what gets written.
            if (data < storedData)
            {
                dataVersion = storedDataVersion;
            }
            if (format < storedFormat)
            {
                formatVersion = storedFormatVersion;
            }
            // The settings are saved once, and only when at least one version differs from its
            // stored value.
            if (data != storedData || format != storedFormat)
            {
                if (data != storedData)
                {
                    SetSetting(BrainSettingKey.DataVersion, dataVersion);
                }
                if (format != storedFormat)
                {
                    SetSetting(BrainSettingKey.FormatVersion, formatVersion);
                }
                _settingsStore.Save(Brain.Settings);
            }
        }
    }
}
