/*
 * Manages one brain tab: it opens a brain session from a startup record, links a view model to it,
 * and passes tab name and state changes to the handlers the host has set. The session set by Load
 * is the shared state, and most properties read through it, so Load must run before code that
 * needs a session. It also builds brain-scheme URLs with readable labels for thoughts, and merges
 * the client and data versions of editable brains into the stored brain settings. The per-brain
 * view state is loaded from and saved to a JSON file, with the focus taken from the view model and
 * the history taken from the client model.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using WelreLio.Client.Messaging;
using WelreLio.Client.Processing;
using WelreLio.Client.Server;
using WelreLio.Client.ViewModels;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Data.Model;
using WelreLio.Core.Data.Model.Navigation;
using WelreLio.Core.Settings;
using WelreLio.Core.Web;
using WelreLio.Sys.Ids;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public partial class WelreLioController
    {
        private static readonly ILogger _logger;
        public static readonly string BrainLabel;
        public const string BrainIconFile = null;
        public static readonly string HelpUri;
        public static readonly string ServerReleasePageUri;
        public static readonly string ServerDownloadUri;
        public static readonly string ClientDownloadUri;
        public UpdateTabNameHandler UpdateTabName;
        public UpdateTabBrainStatusHandler UpdateTabBrainStatus;
        private static readonly EntityType[] EntityTypes;
        /// <summary>
        /// Upper bound on the characters of a thought name used to build a URL label in
        /// GetUrlLabel.
        /// </summary>
        private const int MaxHighlightLength = 75;
        private const bool _attachDatabaseOnAdd = true;
        private readonly WelreLioTabDescriptor _descriptor;
        private readonly IBrainSessionFactory _sessionFactory;
        private readonly IBrainVersionStore _versionStore;
        private readonly ILocalFileIndexer _localFileIndexer;
        private readonly IViewStatePathProvider _viewStatePathProvider;
        private readonly IPersistentFileCollectionFactory _persistentFileCollectionFactory;
        private readonly IApplicationContext _applicationContext;
        private readonly SystemEntityLocator _systemEntityLocator;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly ISettingsService _settingsService;
        private readonly IBrainTab _brainTab;
        private static readonly Regex _replaceRegex;
        private const int _maxLabelLength = 8;
        public static EventHandler<AddMessageEventArgs> MessageSent;
        public event EventHandler<RequestProcessFilesEventArgs> RequestProcessFiles;
        /// <summary>
        /// The null-conditional call is a no-op when nobody is subscribed.
        /// </summary>
        private void OnRequestProcessFiles(RequestProcessFilesEventArgs e)
        {
            RequestProcessFiles?.Invoke(this, e);
        }
        public event EventHandler<ItemUpdatedEventArgs> ItemUpdated;
        private void OnItemUpdated(ItemUpdatedEventArgs e)
        {
            this.ItemUpdated?.Invoke(this, e);
        }
        public event EventHandler UrlActivated;
        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe on another thread between the
        /// null check and the call cannot cause a null invocation.
        /// </summary>
        private void OnUrlActivated(EventArgs e)
        {
            EventHandler urlActivated = this.UrlActivated;
            if (urlActivated != null)
            {
                urlActivated(this, e);
            }
        }
        /// <summary>
        /// Tells the host's tab-name handler the brain name from the current startup record, if a
        /// handler is set.
        /// </summary>
        private void OnNameChanged()
        {
            if (this.UpdateTabName != null)
            {
                this.UpdateTabName(BrainStartupInfo.Name);
            }
        }
        /// <summary>
        /// Tells the host's tab-status handler the brain state from the current startup record, if
        /// a handler is set.
        /// </summary>
        public void OnBrainStateChanged()
        {
            if (this.UpdateTabBrainStatus != null)
            {
                this.UpdateTabBrainStatus(BrainStartupInfo.State);
            }
        }
        /// <summary>
        /// Uppercases the first character, for example "hello" gives "Hello". A word that is all
        /// uppercase also has its remaining characters lowercased, so "HELLO" gives "Hello", but
        /// "mIxed" keeps its tail and gives "MIxed". An empty string is returned unchanged.
        /// </summary>
        private static string ToProperCase(string s)
        {
            if (s.Length < 1)
                return s;
            if (s.Length == 1)
                return s.ToUpper();

            if (s.ToUpper().Equals(s))
                return s.Substring(0, 1).ToUpper() + s.Substring(1, s.Length - 1).ToLower();

            return s.Substring(0, 1).ToUpper() + s.Substring(1, s.Length - 1);
        }
        /// <summary>
        /// Builds a compact URL label from free text in four steps: cut to MaxHighlightLength
        /// characters, keep only letters, digits and spaces, split on the decoded separator
        /// characters, then proper-case each piece and join the pieces with no separator. The
        /// result is URL-encoded, so any character outside the URL-safe set in the joined label is
        /// escaped.
        /// </summary>
        public static string GetUrlLabel(string text)
        {
            text = text.Substring(0, Math.Min(text.Length, MaxHighlightLength));
            text = new string((from x in text where Char.IsLetterOrDigit(x) || x == ' ' select x).ToArray());
            string[] words = text.Split(Decode("¹", "ùvü,¯2lV\u000B").ToCharArray());
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = ToProperCase(words[i]);
            }
            text = string.Join("", words);
            return WebUtility.UrlEncode(text);
        }
        /// <summary>
        /// Returns the short form, scheme plus thought id plus label, when the thought is in this
        /// tab's brain and allowFocusLess is false. Otherwise it returns the long form, which also
        /// carries the focus item id and the thought's brain id. Passing allowFocusLess as true
        /// therefore forces the long form even for a thought in this brain.
        /// </summary>
        public string GetUrl(Thought thought, string focusItemId, bool allowFocusLess = false)
        {
            if (!allowFocusLess && thought.BrainId == BrainId)
            {
                return UriConstants.BrainScheme + IdConverter.Id2Uuid(thought.Id) + "/" + GetUrlLabel(thought.Name);
            }
            // The long form cannot be built without a focus item, so the method logs an error and
            // returns an empty string instead of a URL.
            if (focusItemId == null)
            {
                _logger.Error(LogEntryBuilder.BuildString(Decode("Â÷öÁéÀØ©©\u009A½³\u0096\u008D\u0099\u008CLn`~Iqf\u0011]G6(7/\u0007\rP\u0016^÷éþõÕÍçÙÎ°ë´¶\u0092Ç\u009E\u0094\u008Fpn2mHH[RT7j=11\rM\u0012\tíä°øêÍÉÁ\u009A£º®¿³", "")));
                return "";
            }

            return UriConstants.BrainScheme + focusItemId + Decode("\u0088", "èóÂ\u0008ÄH") + IdConverter.Id2Uuid(thought.BrainId) + Decode("Ô", "") + IdConverter.Id2Uuid(thought.Id) + "/" + GetUrlLabel(thought.Name);
        }
        public bool Ready { get; private set; }
        public bool IsLoaded { get; private set; }
        public double TabOpacity { get; set; }
        public Guid TabId { get; private set; }
        public WelreLioTabViewModel ViewModel { get; private set; }
        public WelreLioControllerTimer Timer { get; private set; }
        public BrainSession Session { get; private set; }
        /// <summary>
        /// Reverses a simple character XOR. The seed is the sum of the key's first four characters,
        /// so the key must have at least four. Character i is XORed with (seed + 7i) % 255, because
        /// % binds tighter than ^. For example, the key "abcd" sums to 394, so character 0 is XORed
        /// with 139 and character 1 with 146.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Null until Load has created a session.
        /// </summary>
        public BrainStartup BrainStartupInfo
        {
            get
            {
                if (Session != null)
                {
                    return Session.Startup;
                }
                return null;
            }
        }
        /// <summary>
        /// Guid.Empty until a session exists, so comparisons against it, as in GetUrl, do not match
        /// a real brain.
        /// </summary>
        public Guid BrainId
        {
            get
            {
                if (Session == null)
                {
                    return Guid.Empty;
                }
                return Session.Startup.BrainId;
            }
        }
        /// <summary>
        /// Reads through Session without a null check, so it is only usable after Load.
        /// </summary>
        private ServerGridViewModel ServerViewModel { get { return Session.Startup.ServerViewModel; } }
        public ClientModel Model { get; set; }
        public Processor Processor { get; set; }
        public string LogFilePath { get; set; }
        public ThoughtSelection FocusSelection { get; private set; }
        /// <summary>
        /// Null when no focus selection has been set.
        /// </summary>
        public Thought FocusedThought
        {
            get
            {
                if (FocusSelection is null)
                {
                    return null;
                }
                return FocusSelection.Thought;
            }
        }
        /// <summary>
        /// Null until Load has created a session.
        /// </summary>
        public BrainStatus Status
        {
            get
            {
                if (Session != null)
                {
                    return Session.Status;
                }
                return null;
            }
        }
        /// <summary>
        /// The three-byte UTF-8 byte order mark.
        /// </summary>
        private byte[] _byteOrderMarkUtf8 = { 0xEF, 0xBB, 0xBF };
        private object _startStopLock = new object();
        private object _stateChangeLock = new object();
        private Dictionary<Guid, DateTime> _processFileNoticeTimes = new Dictionary<Guid, DateTime>();
        /// <summary>
        /// Only stores the dependencies and gives the controller a fresh TabId. No session exists
        /// until Load is called.
        /// </summary>
        public WelreLioController(
            WelreLioTabDescriptor brainDescriptor,
            IBrainSessionFactory sessionFactory,
            IBrainVersionStore versionStore,
            ILocalFileIndexer localFileIndexer,
            IViewStatePathProvider viewStatePathProvider,
            WelreLioTabViewModel viewModel,
            WelreLioControllerTimer timer,
            IPersistentFileCollectionFactory persistentFileCollectionFactory,
            IApplicationContext applicationContext,
            SystemEntityLocator systemEntityLocator,
            IBrainFilePathResolverFactory filePathResolverFactory,
            ISettingsService settingsService,
            IBrainTab brainTab)
        {
            TabId = Guid.NewGuid();
            _descriptor = brainDescriptor;
            _sessionFactory = sessionFactory;
            _versionStore = versionStore;
            _localFileIndexer = localFileIndexer;
            _viewStatePathProvider = viewStatePathProvider;
            _persistentFileCollectionFactory = persistentFileCollectionFactory;
            _applicationContext = applicationContext;
            ViewModel = viewModel;
            Timer = timer;
            _systemEntityLocator = systemEntityLocator;
            _filePathResolverFactory = filePathResolverFactory;
            _settingsService = settingsService;
            _brainTab = brainTab;
            // Registration comes last, after every field has been assigned.
            sessionFactory.Register(this);
        }
        /// <summary>
        /// Creates a new client model and processor for each call, then opens the session. The
        /// session is created before the filter step and before attaching the view model, because
        /// BrainStartupInfo and BrainId return null or empty until Session is set.
        /// </summary>
        public void Load(BrainStartup brainStartup)
        {
            Model = new ClientModel();
            Processor = new Processor(this);
            _logger.Debug(LogEntryBuilder.BuildString(Decode("G{uWCPTV<$:<B+\u0002\u0016\u0017ëÏüôÕÍ×Â\u0095¿û¯ðÀ¥\u009C\u0094\u0095jBv1[\u0016S\u001C", ";\u0006B\u008A6í"), TabId, brainStartup.BrainId));
            Session = _sessionFactory.CreateSession(brainStartup);
            // Focus-dependent visibility filters are applied only for editable brains that name a
            // target thought.
            if (brainStartup.Brain.IsEditable && !(brainStartup.VisibilityFilterTargetThought is null))
            {
                SetFocusDependentVisibilityFilters(brainStartup.VisibilityFilterTargetThought);
            }
            if (ViewModel != null)
            {
                ViewModel.Attach(this);
            }
        }
        /// <summary>
        /// Does nothing for read-only brains. Otherwise it stores the higher of the incoming and
        /// stored versions, so the saved values never go backwards, and it saves the brain settings
        /// only when a version differs.
        /// </summary>
        public void UpdateStoredVersions(string clientVersion, string dataVersion)
        {
            if (!BrainStartupInfo.Brain.IsEditable)
            {
                return;
            }
            string storedClientVersion, storedDataVersion;
            _versionStore.GetVersions(BrainStartupInfo.FilePath, BrainStartupInfo.BrainId, out storedClientVersion, out storedDataVersion);
            Version storedClient;
            // An unparsable or missing version string falls back to a fixed decoded default
            // version, so every comparison below has a value.
            if (!Version.TryParse(storedClientVersion, out storedClient))
            {
                storedClient = new Version(Decode("\u0088\u0091öãäõÒ", "Lõ\u0010f"));
            }
            Version storedData;
            if (!Version.TryParse(storedDataVersion, out storedData))
            {
                storedData = new Version(Decode("", ";\u007Fª¾"));
            }
            Version client;
            if (!Version.TryParse(clientVersion, out client))
            {
                client = new Version(Decode("", "$St\u001E"));
            }
            Version data;
            if (!Version.TryParse(dataVersion, out data))
            {
                data = new Version(Decode("êÏØÁÆÓ5", "\u009AÊJ+\u000Ch\u00AD£û§¤Ñl"));
            }
            // For example, with a stored client version of 2.1 and an incoming 2.0, clientVersion
            // becomes "2.1". The parsed values still differ, so the setting is rewritten with the
            // stored string. An incoming 2.3 would be written as "2.3".
            if (client < storedClient)
            {
                clientVersion = storedClientVersion;
            }
            if (data < storedData)
            {
                dataVersion = storedDataVersion;
            }
            // Both the check and the two inner checks use the parsed values, so equal versions
            // cause no settings write or save.
            if (client != storedClient || data != storedData)
            {
                List<BrainSetting> settings = GetBrainSettings().Settings;
                if (client != storedClient)
                {
                    SetSetting(settings, BrainSettingKey.LastClientVersion, clientVersion);
                }
                if (data != storedData)
                {
                    SetSetting(settings, BrainSettingKey.LastDataVersion, dataVersion);
                }
                _settingsService.SaveBrainSettings(BrainStartupInfo.Brain);
            }
        }
        /// <summary>
        /// Reads the per-brain view-state JSON if the file exists, then applies it. A null state is
        /// applied when the file is missing or cannot be read or parsed.
        /// </summary>
        public void LoadViewState()
        {
            string filePath = _viewStatePathProvider.GetViewStateFilePath(BrainStartupInfo.BrainId);
            BrainViewState viewState = null;
            string json = null;
            if (File.Exists(filePath))
            {
                try
                {
                    json = File.ReadAllText(filePath);
                    viewState = JsonConvert.DeserializeObject<BrainViewState>(json);
                }
                catch (Exception ex)
                {
                    // A read or parse failure is only logged as a warning with the path. viewState
                    // stays null, but json may still hold the text if only deserialization failed.
                    _logger.Warning(LogEntryBuilder.BuildString(Decode("\u0012&\u0006\t\u0003\u000Eèçá¶þÅÞÕÑ´ç¹½µ\u008F\u008FÑ\u009CetkguBFXBV(*t\u000B\u000E\u000C\u0008'\u001B÷ÿúéÕÍÁÂè·®\u00A0\u008A\u0094\u0086\u009A\u0090Ü", "¡kQøHL3\u0081)Hßy\u009A Pús`9Ë") + filePath + Decode("Q", "ÁÏivÁú") + ex));
                }
            }
            try
            {
                ApplyViewState(viewState);
            }
            catch (Exception ex)
            {
                _logger.Error(LogEntryBuilder.BuildString(Decode("", "") + ex + Decode("", "") + json));
                // The first failure with a real state is logged and retried once with the null
                // state. A failure of that retry is not caught here and goes to the caller.
                if (viewState != null)
                {
                    _logger.Info(LogEntryBuilder.BuildString(Decode("§\u0099pykpN@\u000EBU7\"q(3\u0003\u0015'\u000Fãýõ·ÿÖ\u008CÝÏ\u00AD¤", "$.Âà]\u001D3\u0080X'V@")));
                    ApplyViewState(null);
                }
                else
                {
                    _logger.Info(LogEntryBuilder.BuildString(Decode("McjMQ\u007FZX<\u0018&8\u0014\u0002N\u0001\u0014ñïæ¸úÞÎÑË¶\u00A0¿¹þ\u0092\u0085\u0087\u0092\"y|rfvXRN$h!#1\u0008GR\rèõáâõÍÍ", "uû\u0003\u0097ó")));
                    // The null state itself failed, so there is nothing to fall back to and the
                    // exception is rethrown.
                    throw;
                }
            }
        }
        /// <summary>
        /// Skipped when there is no view model or no focused item, so the last saved file stays as
        /// it was.
        /// </summary>
        public void SaveViewState()
        {
            if (ViewModel == null || ViewModel.FocusedItem is null)
            {
                return;
            }
            string filePath = _viewStatePathProvider.GetViewStateFilePath(BrainStartupInfo.BrainId);
            // Writes the focus, active thought and history straight into the view model's own
            // ViewState object before serializing it. Model must already be set by Load, since it
            // supplies the past thought ids.
            BrainViewState viewState = ViewModel.ViewState;
            viewState.FocusedItemId = ViewModel.FocusedItem.Id;
            viewState.FocusedItemType = ViewModel.FocusedItem.ItemType;
            viewState.ActiveThoughtId = ViewModel.ActiveThoughtId;
            viewState.PastThoughtIds = Model.GetPastThoughtIds();
            // Write failures are logged as a warning and not rethrown, so closing a tab never
            // fails because of view-state persistence.
            try
            {
                string json = JsonConvert.SerializeObject(viewState);
                File.WriteAllText(filePath, json);
            }
            catch (Exception ex)
            {
                _logger.Warning(LogEntryBuilder.BuildString(Decode("{=/6*\u0015\u0001\0\u0018]çêçþÈÓ\u008EÂÔª¦´ø¬\u0083\u009F\u009D\u009AockqqA\rdW'1\02,\u0016\u0005\0\u000EäæûÃîÁÙáÍ¡³«õ", "") + filePath + Decode("\u0011", "\u008C(%W¨©\u0007Z\t½Ø") + ex));
            }
        }
    }
}
