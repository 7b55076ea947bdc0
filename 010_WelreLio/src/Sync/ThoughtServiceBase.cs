/*
 * Shared base for a sync service that works on tabs of thought brains. It builds web links to
 * thoughts, wraps command dispatch with error logging, and reconciles client app versions with the
 * server. Subclasses supply the abstract tab, path and dispatch operations, while this base keeps
 * the state they share: the active tab, its request context and the connection registration made
 * at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using WelreLio.Data;
using WelreLio.Data.BrainModels;
using WelreLio.Data.Layout;
using WelreLio.Data.Paths;
using WelreLio.Data.Result;
using WelreLio.Data.Storage;
using WelreLio.Search;
using WelreLio.Sync.Brains;
using WelreLio.Sync.Selection;
using WelreLio.Sync.Tabs;
using WelreLio.Utilities;
using WelreLio.Utilities.Logging;

namespace WelreLio.Sync;

public abstract partial class ThoughtServiceBase {
    protected static readonly ILogger Logger;
    public static readonly string PluginFolder;
    public const string EmptyToken = null;
    private static readonly string cacheRootPath;
    private static readonly string tempFolderName;
    public static readonly string AppDataFolder;
    public static readonly string ContentType;
    private const int maxPendingItems = 100;
    private const int maxQueueLength = 100;
    private static readonly string invalidCharPattern;
    private static readonly string whitespacePattern;
    public static readonly Dictionary<string, string[]> FilterKeywords;
    /// <summary>
    /// Invoked with the current context's title whenever the tab name change is raised.
    /// </summary>
    public UpdateTabNameHandler TabNameChanged;
    public UpdateTabBrainStatusHandler BrainStatusChanged;
    protected static readonly EventType[] AllowedEventTypes;
    private const int maxSyncItems = 75;
    protected const bool AutoSaveEnabled = true;
    protected readonly NoteStore DataAccess;
    protected readonly ConnectionInfo Connection;
    protected readonly IClientLogic ClientLogic;
    private readonly ISyncDataStore dataStore;
    protected readonly ChangeNotifier Notifier;
    private readonly BrainFilePaths pathBuilder;
    private readonly AppSettings brainLookup;
    private readonly TabLayoutState treeWatcher;
    protected readonly StatusTracker StatusTracker;
    protected readonly IFileSystemEventProcessor fileEventProcessor;
    protected readonly IBrainFilePathResolverFactory FilePathResolverFactory;
    protected readonly ISearcher Searcher;
    protected readonly IActivationPreventer ActivationGuard;
    protected string CurrentTabName;
    /// <summary>
    /// When set, ActiveNode passes the tab journal through this function instead of returning it
    /// directly.
    /// </summary>
    public Func<ChangeJournal, ChangeJournal> NodeTransform;
    private static readonly Regex unsafeCharRegex;
    private const int cacheDepth = 8;
    public static EventHandler<TabChangedEventArgs> ItemsChanged;
    protected abstract void DispatchCommand(ClientRequest request, string tabName = null, bool silent = false);
    public abstract ThoughtResult OpenTab(Guid brainId, Attachment.CalendarQuery query, string tabName, bool activate, NodeResult node);
    protected abstract void ResolvePaths(Guid brainId, string fileName, out string localPath, out string remotePath);
    protected abstract string GetBrainName(Guid brainId);
    protected abstract HashSet<string> GetBrainTags(Guid brainId);
    public abstract void ApplyChanges(Guid brainId, Attachment.CalendarQuery query);
    public abstract string GetCurrentTabName(bool refresh = false);
    protected abstract void NavigateTo(string target);
    protected abstract string NormalizeName(string name);
    protected abstract void ApplyTabChange(ChangeSet changes, string tabName, Attachment.CalendarQuery query);
    public abstract BrainRecord BuildTabTree(string tabName, BrainTreeNode root, Dictionary<string, LinkInfo> links, TreeBuildOptions options, bool includeHidden, params string[] filters);
    protected abstract BrainRecord CreateSaveTask(TabChangedEventArgs args);
    public abstract ThoughtResult LoadTab(Guid tabId);
    public abstract ThoughtResult LoadTabs(List<Guid> tabIds);
    protected abstract void SetBusy(bool busy);
    protected abstract string GetTabTitle(Guid tabId);
    /// <summary>
    /// Each access builds a new compiled Regex from the stored pattern, so callers that reuse a
    /// regex should keep the returned instance.
    /// </summary>
    public static Regex DateRegex => new(invalidCharPattern, RegexOptions.Compiled);
    public static Regex TokenRegex => new(whitespacePattern, RegexOptions.Compiled);
    public event EventHandler<StatusChangedEventArgs> StatusChanged;
    protected void OnStatusChanged(StatusChangedEventArgs args) => StatusChanged?.Invoke(this, args);
    public event EventHandler<TabSelectedEventArgs> TabSelected;
    private void OnTabSelected(TabSelectedEventArgs args) => TabSelected?.Invoke(this, args);
    public event EventHandler Refreshed;
    private void OnRefreshed(EventArgs args) => Refreshed?.Invoke(this, args);

    private void RaiseTabNameChanged() =>
        TabNameChanged?.Invoke(Context.Title);
    public void NotifyBrainStatus() => BrainStatusChanged?.Invoke(Context);

    /// <summary>
    /// Derives a seed from the sum of the key's first four characters, then XORs each character
    /// with (seed + i * 7) % 255, so each position uses a different mask.
    /// </summary>
    private static string DecodeText(string text, string key) {
        var seed = (char) (key[0] + key[1] + key[2] +
            key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++) chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }

    /// <summary>
    /// Leaves the empty string as is, uppercases a single character, and turns an all-caps word
    /// into title case ("WORLD" gives "World"). Otherwise only the first letter is raised and the
    /// rest is kept ("iPhone" gives "IPhone").
    /// </summary>
    private static string CapitalizeWord(string word) {
        if (word.Length < 1)
            return word;
        if (word.Length == 1)
            return word.ToUpper();
        if (word.ToUpper().Equals(word))
            return word.Substring(0, 1).ToUpper() +
                word.Substring(1, word.Length - 1).ToLower();
        return word.Substring(0, 1).ToUpper() +
            word.Substring(1, word.Length - 1);
    }

    /// <summary>
    /// Cuts the text to at most maxSyncItems (75) characters before filtering, so the limit counts
    /// characters that are later removed.
    /// </summary>
    public static string SanitizeForUrl(string text) {
        text =
            text.Substring(0, Math.Min(text.Length, maxSyncItems));
        // Keeps only letters, digits and spaces, which drops punctuation such as "!" or "-" before
        // the words are split.
        text = new string(text.Where(c =>
                char.IsLetterOrDigit(c) ||
                c == ' ')
            .ToArray());
        string[] words = text.Split(DecodeText("i", "").ToCharArray());
        for (int i = 0; i < words.Length; i++)
            words[i] = CapitalizeWord(words[i]);
        // Words are joined with no separator after capitalizing, giving a CamelCase-style slug
        // that is then URL-encoded.
        text = string.Join("", words);
        return WebUtility.UrlEncode(text);
    }

    /// <summary>
    /// Casts the item to both BrainReference and Thought, so an item that is not both throws
    /// InvalidCastException. The owner id comes from the current tab.
    /// </summary>
    public string BuildUrl(Item item, string brainAlias, bool forceFull = false) => BuildUrl(OwnerId,
        ((BrainReference)item).BrainId, ((Thought)item).Id, item.Name,
        brainAlias, forceFull);

    /// <summary>
    /// Passes an empty owner and forceFull as true, so the short owner-relative form is skipped and
    /// a brain alias is always required.
    /// </summary>
    public static string BuildUrl(Guid brainId, Guid thoughtId,
        string brainAlias) => BuildUrl(Guid.Empty, brainId, thoughtId, null, brainAlias, true);

    private static string BuildUrl(Guid ownerId, Guid brainId,
        Guid thoughtId, string thoughtName, string brainAlias,
        bool forceFull = false) {
        // The short form applies only when the thought belongs to the owner's own brain and
        // forceFull is false. It then omits alias and brain id and appends "/" plus the sanitized
        // name when a name is given.
        if (!forceFull && brainId == ownerId)
            return ServiceUrls.ApiBaseUrl +
                GuidFormat.ToShort(thoughtId) + (thoughtName != null ? "/" + SanitizeForUrl(thoughtName) : "");
        // Without an alias the long form cannot be built, so the failure is logged and an empty
        // string is returned instead of a partial link.
        if (brainAlias == null) {
            Logger.Log(LogMessage.Format(
                DecodeText("gPSZ\u0004?52\u000C=\u0018\u0018\u000BâäçÖÈÆÄãï\u0088ë·¡\u0090\u0082\u008D\u0081\u0099`+s9RBCZH&\u0002>++F\u000B\u001B\t¢ùñäêÀ\u008CÇÒ®½¨¾©Ä\u0087\u009B\u0097j(idrI\u000B]M(\"<u>\u0011\u000B\u0018\u0016", "\u001AhÑÕk")), 153);
            return "";
        }

        // The long form is base URL, alias, a separator, the short brain id, another separator,
        // the short thought id, then the optional sanitized name.
        return ServiceUrls.ApiBaseUrl +
            brainAlias + DecodeText("¯", "ì.\u008BÙÛJO\u0013BYjïò") +
            GuidFormat.ToShort(brainId) +
            DecodeText("\u001B", "ó¾ì\u0094\u000ED") +
            GuidFormat.ToShort(thoughtId) + (thoughtName != null ? "/" + SanitizeForUrl(thoughtName) : "");
    }

    public bool IsConnected2 { get; private set; }
    public bool IsSyncing { get; private set; }
    public double ProgressPercent { get; set; }
    public Guid SessionId { get; private set; }
    public BrainSession CurrentBrain { get; private set; }
    public BrainSelection SelectedBrain { get; private set; }
    public TabModel Tab { get; protected set; }
    /// <summary>
    /// Both Context and OwnerId read through Tab, so they are null and Guid.Empty respectively
    /// until a tab is assigned.
    /// </summary>
    public ClientRequest Context => Tab?.Request;
    public Guid OwnerId => Tab?.Request.RootId ?? Guid.Empty;
    /// <summary>
    /// Unlike Context, this dereferences Tab without a null check, so it throws if no tab is set.
    /// </summary>
    protected CalendarRepository.NoteRepository Repository => Tab.Request
        .Notes;
    public string TabName { get; protected set; }
    public TabStatusInfo TabStatus { get; protected set; }
    public TabLayoutInfo TabMode { get; protected set; }

    protected Attachment CachedRootThought { get; set; }
    public Cache.Entry ActiveBrainRef { get; private set; }
    public Item ActiveBrainLabel =>
        ActiveBrainRef?.Item;

    /// <summary>
    /// Returns null when there is no tab. Otherwise the journal, optionally passed through
    /// NodeTransform.
    /// </summary>
    public ChangeJournal ActiveNode => Tab == null
        ? null
        : NodeTransform != null
            ? NodeTransform(Tab.Journal)
            : Tab.Journal;

    private readonly object stateLock = new();
    private readonly object cacheLock = new();
    private readonly object pagesLock = new();
    private readonly Dictionary<Guid, DateTime> lastAccess = new();

    protected ThoughtServiceBase(
        NoteStore dataAccess, ConnectionInfo connection,
        IClientLogic clientLogic,
        ISyncDataStore syncDataStore,
        ChangeNotifier notifier,
        BrainFilePaths filePaths,
        BrainSession currentBrain,
        BrainSelection selectedBrain,
        AppSettings settings,
        TabLayoutState layoutState,
        StatusTracker statusTracker,
        IFileSystemEventProcessor eventProcessor,
        IBrainFilePathResolverFactory resolverFactory,
        ISearcher searcher,
        IActivationPreventer activationGuard
    ) {
        // Each service instance gets a fresh session id at construction.
        SessionId = Guid.NewGuid();
        DataAccess = dataAccess;
        Connection = connection;
        ClientLogic = clientLogic;
        dataStore = syncDataStore;
        Notifier = notifier;
        pathBuilder = filePaths;
        CurrentBrain = currentBrain;
        SelectedBrain = selectedBrain;
        brainLookup = settings;
        treeWatcher = layoutState;
        StatusTracker = statusTracker;
        fileEventProcessor = eventProcessor;
        FilePathResolverFactory = resolverFactory;
        Searcher = searcher;
        ActivationGuard = activationGuard;

        // Registration is the last step, so the connection receives a service whose dependencies
        // are all assigned.
        connection.Register(this);
    }

    public void ExecuteWithLogging(ClientRequest request,
        string tabName = null, bool silent = false) {
        // Exceptions from the subclass dispatch are logged with the request's root id, the tab
        // name and the full exception text.
        try {
            DispatchCommand(request, tabName, silent);
        } catch (Exception ex) {
            Logger.Log(LogMessage.Format(DecodeText("ÚøïÁÌÛÊ´¢¼¼²\u0084Ê³\u008Aan`5xVO\u0011LPf(,8\u0007\u0019\u0004\u001E\u0011ë¬÷ïÓÁÁÑ\u009D\u008D¥»\u00ADÀ\u0081\u0081\u0087Ü", "") +
                $"{request.RootId}" + DecodeText("MJ$\u000B\u001Eáè×ôÌÝÕÏÊÿì", "\u0090&ñºX¢\u0092¸e®K") +
                TabName +
                DecodeText("", "dÞ\u009AÚ«\u00833uqÑ\u0087Ïæ") + $"{ex}"), 263);
            // The service is marked inactive on its connection before the bare throw rethrows the
            // original exception with its stack trace intact.
            Connection.SetActive(this, false);
            throw;
        }
    }

    protected void InitializeState() {
        TabName = RandomText.Create(3, 7);
    }

    public void UpdateVersionSettings(string windowsAppVersion, string androidAppVersion) {
        // Does nothing when the account is not signed in, so no server call or save happens.
        if (!Context.Account.IsSignedIn) return;
        ClientLogic.GetLatestAppVersions(
            Context.AccountId, Context.RootId,
            out string latestWindows, out string latestAndroid);
        // Each of the four versions falls back to a fixed default when it cannot be parsed, so the
        // comparisons below always have values.
        if (!Version.TryParse(latestWindows, out Version serverWindows))
            serverWindows = new Version(DecodeText("\u001B\u001C\tnw`e", "93\u009F\u001F]."));
        if (!Version.TryParse(latestAndroid, out Version serverAndroid))
            serverAndroid = new Version(DecodeText("", "¶\u0003\u0002ÚÅù"));
        if (!Version.TryParse(windowsAppVersion, out Version currentWindows))
            currentWindows = new Version(DecodeText("J¯¸¡¦³\u0094", ""));
        if (!Version.TryParse(androidAppVersion, out Version currentAndroid))
            currentAndroid = new Version(DecodeText("vcduRG@", ""));

        // An older local version is replaced by the server's string. For example, local "1.2" and
        // server "1.3" make windowsAppVersion "1.3" before saving.
        if (currentWindows < serverWindows)
            windowsAppVersion = latestWindows;

        if (currentAndroid < serverAndroid)
            androidAppVersion = latestAndroid;

        // Settings are saved whenever a version differs in either direction. A local "1.4" against
        // server "1.3" is not replaced, so "1.4" itself is stored.
        if (currentWindows != serverWindows || currentAndroid != serverAndroid) {
            if (currentWindows != serverWindows)
                SaveSetting(BrainSettingKey.VersionLatestWindowsApp,
                    windowsAppVersion);
            if (currentAndroid != serverAndroid)
                SaveSetting(BrainSettingKey.VersionLatestAndroidApp,
                    androidAppVersion);

            // The layout state is saved for the account only once, after one or both settings
            // changed, and not when both versions already match.
            treeWatcher.Save(Context.Account);
        }
    }
}
