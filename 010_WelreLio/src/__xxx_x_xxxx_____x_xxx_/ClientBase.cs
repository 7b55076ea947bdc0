/*
 * Holds the state and helpers shared by client front ends: the injected services, a session with
 * its current tab, events, and URL-building helpers. Derived classes supply the abstract
 * operations, such as opening tabs, loading, importing and selecting. Public wrappers like OpenTab
 * add logging and manager notification around them. Most tab-related members read through Session,
 * so a derived class must set Session before they are used. String literals go through Unscramble,
 * a keyed XOR transform, before use, and the constructor registers each instance with the manager
 * once its dependencies are stored.
 */
using CalsaVia;
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using WelreLio.BrainFileSystemEvents;
using WelreLio._x_xx___x__xx___x_;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._x_xxx_x___x__xx_xx__x__;
using WelreLio._x_xxx_____xx____x__x;
using WelreLio.Common;
using WelreLio._x_x_xx_x___xx___x_____;
using WelreLio._xx__xx___xxxx_x___x____;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_;

/// <summary>
///     Use this so that you can share code between the client tray app and
///     client command line app.
/// </summary>
public abstract partial class ClientBase
{
    #region Messages

    protected readonly IClientLogic _clientLogic;

    public UpdateTabNameHandler UpdateTabName;

    public UpdateTabBrainStatusHandler UpdateTabBrainStatus;

    public event EventHandler<__x_____xxx_x___x__xx___> Notified;

    /// <summary>
    /// Raises Notified with this client as the sender. It does nothing when no handler is attached.
    /// </summary>
    protected void OnNotified(__x_____xxx_x___x__xx___ args)
    {
        if (Notified != null)
            Notified(this, args);
    }

    public event EventHandler<_xxxx__xxx_xxx_xxx_____> StatusChanged;

    private void OnStatusChanged(_xxxx__xxx_xxx_xxx_____ args) => StatusChanged?.Invoke(this, args);

    public event EventHandler Changed;

    private void OnChanged(EventArgs args) => Changed?.Invoke(this, args);

    /// <summary>
    /// Because the call is null-conditional, CurrentTab is only read when a handler is attached. A
    /// missing Session therefore throws a NullReferenceException only when UpdateTabName is set.
    /// </summary>
    private void RaiseUpdateTabName()
    {
        UpdateTabName?.Invoke(CurrentTab.__x_xx__xx_x___x_xx_x_x);
    }

    public void RaiseUpdateTabBrainStatus()
    {
        UpdateTabBrainStatus?.Invoke(CurrentTab);
    }

    #endregion

    #region Data

    protected static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Log;

    protected static readonly WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx[] DefaultItems;
    /// <summary>
    /// Upper bound on how many characters of a name ToUrlName keeps before filtering.
    /// </summary>
    private const int MaxUrlNameLength = 75;
    protected const bool DefaultFlag = true;
    private static readonly Regex CachedRegex;
    private const int CountLimit = 8;
    public static EventHandler<WelreLio.__xxx_x_xxxx_____x_xxx_.___x_xx____xx___xx_xxx_.__x_x_x__xxx_xxx_xx____> StaticHandler;

    public bool IsActive { get; private set; }
    public bool IsPaused { get; private set; }
    public double Progress { get; set; }
    public Guid InstanceId { get; private set; }
    public WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__._x___xxxx_xxxx_xx___xxxx Options { get; private set; }
    public WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx__x__xxxx_x__xxxxxx.____x________xxx__xxx__x Context { get; private set; }

    public ____x_x_x_xx_x_x__xxx__x Session { get; protected set; }
    public __xx___x_x____x_xx_xxx__ CurrentTab => Session?.____xxxx______xx___xxx;
    /// <summary>
    /// Returns Guid.Empty without a session. With a session, it reads the session's current tab
    /// without a null check, so a session with no current tab throws.
    /// </summary>
    public Guid CurrentBrainId => Session == null ? Guid.Empty : Session.____xxxx______xx___xxx._x_xx_xxx_xx_xxx__xxxxx;

    /// <summary>
    /// Unlike CurrentTab, this has no null check and throws a NullReferenceException when Session
    /// is null.
    /// </summary>
    protected WelreLio.__xxx_x_xxxx_____x_xxx_.____x__x__xx___x_xxx__x_.___xx__x____x_xx_x__xxx_ CurrentTabState => Session.____xxxx______xx___xxx._x_x_x_x_xx___x__x___xxx;

    public string UserName { get; protected set; }

    public _____x_x_x_xx_____x_xx StatusInfo { get; protected set; }

    public _xxxx_x___x_x_____x__xx_ ConnectionInfo { get; protected set; }

    protected WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x Store { get; set; }

    public WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x._xx_xx__x_xxxx_x_x_x_ HomeInfo { get; private set; }
    public WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ HomeItem => HomeInfo?._x_____xxxx___x_x__x_xxx;

    /// <summary>
    /// Returns null without a session. Otherwise it returns the session's item, or, when
    /// ActiveItemFilter is assigned, whatever the filter returns for that item.
    /// </summary>
    public WelreLio._xx__xx___xxxx_x___x____.___x_x___x____xxxx_xxxx ActiveItem => Session == null ? null : ActiveItemFilter != null ? ActiveItemFilter(Session._____x_x_x_xx__x__xx_xx_) : Session._____x_x_x_xx__x__xx_xx_;

    protected readonly _x__xx___x_____xxx_xxxx _manager;
    private readonly WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____.ISyncDataStore _syncDataStore;
    protected readonly WelreLio._xx__xx___xxxx_x___x____.GuiEvents _core;
    protected readonly WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_.__x_x_______x__x_xxxx___ _service;
    private readonly _x__x___xx_x__x__xxxx__x _helper;
    private readonly WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_ _tracker;
    private readonly WelreLio._xx__xx___xxxx_x___x____._xxxxx_x_x_x_xxx__x____.____xx__xxxx__xx_x___xx_ _settingsStore;
    protected readonly _xxxxx_xx_x____ _indexer;
    protected readonly IFileSystemEventProcessor _fileSystemEventProcessor;
    protected readonly WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_.IBrainFilePathResolverFactory _filePathResolverFactory;
    protected readonly WelreLio._x_xxx_____xx____x__x.ISearcher _searcher;
    protected readonly IActivationPreventer _activationPreventer;
    protected string StateText;
    private readonly Dictionary<Guid, DateTime> _lastTimes = new();
    private readonly object _syncLock = new();
    private readonly object _stateLock = new();
    private readonly object _updateLock = new();

    protected ClientBase(WelreLio._xx__xx___xxxx_x___x____.GuiEvents core,
        _x__xx___x_____xxx_xxxx manager,
        IClientLogic clientLogic,
        WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____.ISyncDataStore syncDataStore,
        WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_.__x_x_______x__x_xxxx___ service,
        _x__x___xx_x__x__xxxx__x helper,
        WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__._x___xxxx_xxxx_xx___xxxx options,
        WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx__x__xxxx_x__xxxxxx.____x________xxx__xxx__x context,
        WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_ tracker,
        WelreLio._xx__xx___xxxx_x___x____._xxxxx_x_x_x_xxx__x____.____xx__xxxx__xx_x___xx_ settingsStore,
        _xxxxx_xx_x____ indexer,
        IFileSystemEventProcessor fileSystemEventProcessor,
        WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_.IBrainFilePathResolverFactory filePathResolverFactory,
        WelreLio._x_xxx_____xx____x__x.ISearcher searcher,
        IActivationPreventer activationPreventer)
    {
        // Each instance gets a fresh id, so two clients built over the same services are still
        // distinguishable.
        InstanceId = Guid.NewGuid();
        _core = core;
        _manager = manager;
        _clientLogic = clientLogic;
        _syncDataStore = syncDataStore;
        _service = service;
        _helper = helper;
        Options = options;
        Context = context;
        _tracker = tracker;
        _settingsStore = settingsStore;
        _indexer = indexer;
        _fileSystemEventProcessor = fileSystemEventProcessor;
        _filePathResolverFactory = filePathResolverFactory;
        _searcher = searcher;
        _activationPreventer = activationPreventer;
        // This runs in the base constructor, which in C# completes before a derived class's
        // constructor body. The manager therefore receives this before any fields the derived
        // constructor assigns are set.
        manager._x___xx__x_x_x____x_xx(this);
    }

    #endregion

    #region Abstracts/Virtuals

    /// <summary>
    /// OpenTab wraps this call, adding failure logging and a manager call and then rethrowing.
    /// </summary>
    protected abstract void OpenTabCore(__xx___x_x____x_xx_xxx__ tab, string target = null, bool reload = false);
    public abstract WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___x_xxx____x_x_____x_xx CreateItem(Guid brainId, WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x parent, string name, bool select, WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx__xx_x___xx__ kind);
    protected abstract void ResolveNames(Guid brainId, string path, out string first, out string second);
    protected abstract string GetPath(Guid brainId);
    protected abstract HashSet<string> GetNames(Guid brainId);
    public abstract void Select(Guid brainId, WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x item);
    public abstract string Describe(bool detailed = false);
    protected abstract void Navigate(string target);
    protected abstract string Transform(string text);
    protected abstract void Apply(WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._xxx__x_xx_xx_xxx_____xx action, string text, WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x item);

    public abstract WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.__x_xxx_xx__x_xxx___x Import(string path, WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__._x_x__xxxxxx___x_x___x mode, Dictionary<string, WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x> items, _x_xx_xxxxxxx_x_x_x___ target, bool overwrite, params string[] names);
    protected abstract WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.__x_xxx_xx__x_xxx___x ImportCore(WelreLio.__xxx_x_xxxx_____x_xxx_.___x_xx____xx___xx_xxx_.__x_x_x__xxx_xxx_xx____ request);

    public abstract WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___x_xxx____x_x_____x_xx Load(Guid id);
    public abstract WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___x_xxx____x_x_____x_xx LoadMany(List<Guid> ids);

    protected abstract void Refresh(bool full);
    protected abstract string GetName(Guid id);

    #endregion

    #region Helper Functions
    /// <summary>
    /// Builds a seed from the sum of key[0] through key[3], cast to char, so the key needs at least
    /// four characters. Each character is then XORed with (seed + 7 * index) % 255, because % binds
    /// tighter than ^. Example: seed 100 and index 3 give (100 + 21) % 255 = 121, so that character
    /// is XORed with 121. Applying the same key twice restores the input.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        var seed = (char)(key[0] + key[1]
                                            + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ ((int)seed + (i * 7)) % 255);
        return new string(chars);
    }

    /// <summary>
    /// Empty input is returned as is, and a single character is upper-cased. An all-uppercase word
    /// like "ABC" becomes "Abc". Any other word gets only its first letter raised, so "iPhone"
    /// becomes "IPhone". Digits count as unchanged by ToUpper, so "123" stays "123".
    /// </summary>
    private static string Capitalize(string word)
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
    /// Use up to the first 75 chars
    /// </summary>
    public static string ToUrlName(string name)
    {
        // A null name throws here. Longer names are cut to MaxUrlNameLength characters before
        // filtering, so the result can be shorter than 75 characters.
        name = name[..Math.Min(name.Length, MaxUrlNameLength)];
        // strip out illegal chars...
        name = new string(name.Where(c => char.IsLetterOrDigit(c) || c == ' ').ToArray());
        // Splits on the characters returned by Unscramble and capitalizes each piece. The pieces
        // are then joined with no separator, so they run together in the result.
        var idata = name.Split(Unscramble("k", "").ToCharArray());
        for (var i = 0; i < idata.Length; i++)
            idata[i] = Capitalize(idata[i]);
        name = string.Join("", idata);
        // Letters kept by IsLetterOrDigit include non-ASCII ones, which WebUtility.UrlEncode
        // percent-encodes as UTF-8 bytes.
        return WebUtility.UrlEncode(name);
    }

    public static string BuildUrl(Guid brainId, Guid thoughtId, string brainName)
    {
        // Passing Guid.Empty as the current brain and forceFull as true always produces the full
        // form. The null thought name means no trailing name segment is added.
        return BuildUrl(Guid.Empty, brainId, thoughtId, null, brainName, true);
    }

    public string BuildUrl(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ item, string brainName, bool forceFull = false)
    {
        // The item must implement both cast types, or an InvalidCastException is thrown.
        // CurrentBrainId is passed as the current brain, so items in the open brain get the short
        // form unless forceFull is set. With no session, CurrentBrainId is Guid.Empty, so items
        // whose BrainId is not empty get the full form.
        return BuildUrl(CurrentBrainId, ((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xxx___xxxx_xx__xx_xxx)item).BrainId,
            ((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)item).Id, item.__xxx_xxxx_x_xxx___x__x_,
            brainName, forceFull);
    }

    private static string BuildUrl(Guid currentBrainId, Guid brainId, Guid thoughtId, string thoughtName, string brainName, bool forceFull = false)
    {
        // Short form: the shared prefix plus the formatted thought id, then "/" and
        // ToUrlName(thoughtName) when a name is given. For example, a thought name "my idea" gets
        // a "/" segment built by ToUrlName.
        if (!forceFull && brainId == currentBrainId)
            return WelreLio._xx__xx___xxxx_x___x____._x_xx_x__x_xxx_x__x_xx._______x__x__x__xx__xxx_ + WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___x_xx___x__x_.__x_xx_x__xx_xx_______x(thoughtId) + (thoughtName != null ? "/" + ToUrlName(thoughtName) : "");
        else
        {
            // The full form needs the brain name. Without it, the failure is logged and an empty
            // string is returned, so callers receive "" rather than null.
            if (brainName == null)
            {
                Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Unscramble(",\t\u0004\u0013?öêû÷ôÏÁÀÛ«¾\u009D±±\u008D¸¦·#oihzEYQ_b(p%;\u0008\u0003\u0007\u001FÉçüâ½ÂÄÀ\u0099°¦½¡¹Ã\u009E\u0099\u0097u`fa<OC_S\u001F ?;6B\u0006\u0004\u001F\u001B÷¬ñèÀÁÁ", "")));
                return "";
            }
            // Full form: prefix, brain name, an unscrambled separator, the formatted brain id, a
            // second separator, the formatted thought id and the optional name segment.
            return WelreLio._xx__xx___xxxx_x___x____._x_xx_x__x_xxx_x__x_xx._______x__x__x__xx__xxx_ + brainName + Unscramble("`", "´Á\u0098@:\u009C") + 
                   WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___x_xx___x__x_.__x_xx_x__xx_xx_______x(brainId) + Unscramble("F", "\u00A0M>=ÝCþï") + WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___x_xx___x__x_.__x_xx_x__xx_xx_______x(thoughtId) + (thoughtName != null ? "/" + ToUrlName(thoughtName) : "");
        }
    }
    #endregion

    #region Tabs

    public void OpenTab(__xx___x_x____x_xx_xxx__ tab, string target = null, bool reload = false)
    {
        try
        {
            // Any exception from the derived implementation is logged together with the tab's id
            // and UserName.
            OpenTabCore(tab, target, reload);
        }
        catch (Exception ex)
        {
            Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                Unscramble("ÆôÓÍÈßÎ°®\u00A0°\u008E\u0080Î·\u008Eeb|9DRK\u0015H,j4 <\u0003\u001D\0\u0012íç°óë×ÅÝÝá\u0081¡¿©Ä\u008D\u009D\u008B!", "Ìg1.\\§#|ÔbÄ\u00A0")
                + $"{tab._x_xx_xxx_xx_xxx__xxxxx}" + Unscramble("", "!4`]Ú«'") + UserName + Unscramble("", "") + $"{ex}"));
            // Tells the manager about this client with false before rethrowing. The bare throw
            // keeps the original stack trace for callers.
            _manager.__x_xxxx__xx__xxxxx_xxxx(this, false);
            throw;
        }
    }

    protected void InitUserName()
    {
        UserName = WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_.__x___x______x__x_xxx(3, 7);
    }

    public void UpdateVersions(string clientVersion, string dataVersion)
    {
        // CurrentTab is dereferenced without a check, so this needs a session. It returns early
        // when the tab's flag is false, and nothing is read or written in that case.
        if (!CurrentTab._xx_x_xx_x_x____xx__x___.____xxxxx__x___x_______x)
            return;

        // Reads the stored client and data version strings for the current tab through the client
        // logic.
        _clientLogic.__xx_xx_x_xx_xx___xx__(CurrentTab._x____xx__xx_x__x_x___, CurrentTab._x_xx_xxx_xx_xxx__xxxxx, out var storedClient, out var storedData);
        // Any of the four strings that fails to parse is replaced by a fixed fallback Version, so
        // the comparisons below always have values.
        if (!Version.TryParse(storedClient, out var storedClientVersion))
            storedClientVersion = new Version(Unscramble("Ì*;<)\u000E\u0017", ") ú¸+So"));
        if (!Version.TryParse(storedData, out var storedDataVersion))
            storedDataVersion = new Version(Unscramble("óäáöïÈÝ", ""));
        if (!Version.TryParse(clientVersion, out var newClientVersion))
            newClientVersion = new Version(Unscramble("bwPI^[L", "\u0001$Ák\u000Fzý©"));
        if (!Version.TryParse(dataVersion, out var newDataVersion))
            newDataVersion = new Version(Unscramble("VCDU²§\u00A0", "=[\u000BÂ\u0092\u00ADá4[ø"));

        // The value written never drops below the stored one. Example: with stored "2.0" and new
        // "1.5", clientVersion becomes "2.0", and since 1.5 differs from 2.0 that stored string is
        // the one written back below.
        if (newClientVersion < storedClientVersion)
            clientVersion = storedClient;
        if (newDataVersion < storedDataVersion)
            dataVersion = storedData;

        // Only the setting whose version differs is passed on. The settings store call follows
        // once, after both keys, rather than once per key.
        if (newClientVersion != storedClientVersion || newDataVersion != storedDataVersion)
        {
            if (newClientVersion != storedClientVersion)
                __xxx_x_x_xx__xxxxx_xx(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.BrainSettingKey.MinClientVersion, clientVersion);
            if (newDataVersion != storedDataVersion)
                __xxx_x_x_xx__xxxxx_xx(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.BrainSettingKey.MinDataVersion, dataVersion);
            _settingsStore._xx_____xx_x_x__x___(CurrentTab._xx_x_xx_x_x____xx__x___);
        }
    }

    #endregion

    #region Data Interface

    /// <summary>
    /// Each read constructs and compiles a new Regex from LinkPattern, so callers that match
    /// repeatedly can keep the returned instance. FileGroupRegex below behaves the same way with
    /// FileGroupPattern.
    /// </summary>
    public static Regex LinkRegex =>
        new(LinkPattern, RegexOptions.Compiled);

    public static Regex FileGroupRegex =>   
        new(FileGroupPattern, RegexOptions.Compiled);

    /// <summary>
    /// Read by ActiveItem: when assigned, its return value replaces the session's item.
    /// </summary>
    public Func<WelreLio._xx__xx___xxxx_x___x____.___x_x___x____xxxx_xxxx, WelreLio._xx__xx___xxxx_x___x____.___x_x___x____xxxx_xxxx> ActiveItemFilter;
    public static readonly string PublicTextA;
    public const string NullText = null;
    private static readonly string PrivateTextA;
    private static readonly string PrivateTextB;
    public static readonly string PublicTextB;
    public static readonly string PublicTextC;
    private const int LimitA = 100;
    private const int LimitB = 100;
    private static readonly string LinkPattern;
    private static readonly string FileGroupPattern;

    /// <summary>
    /// Built during type initialization, with the key and each array entry passed through
    /// Unscramble. An exception thrown while building it surfaces as a TypeInitializationException
    /// on first use of ClientBase's static members.
    /// </summary>
    public static readonly Dictionary<string, string[]> StringLists = new()
                                            {
                                                { Unscramble("=ÉÿþÈÉùùéÿø¶", "I\u00AD\u008DÐ´\u0095K"), new[] { Unscramble("Ë\u00ADì\u00ADá\u00ADì\u00ADÊ\u00ADÁ\u00ADÊ\u00ADÀ\u00ADÍ\u00ADý\u00ADý\u00ADø\u00AD®\u00AD¡\u00AD¨\u00AD¯\u00AD½\u00AD¢\u00ADÇ\u00AD¥\u00AD\u00AD \u00AD¿\u00ADá\u00ADÅ\u00ADÒ\u00ADÊ\u00AD±\u00ADÉ\u00AD½\u00AD©\u00ADÌ\u00ADÕ\u00AD©\u00AD€+R}3WÉ²¼³ÃÆÆÍÅÑÅ±Ð¿¸Éª·¦°¦°®º½¨ÚäèÙÍ×ÞÞÙÉ", "ÆÎÍÉÈº¬©©ÓÕ"), Unscramble("µ×ø", "Z¿"), Unscramble("·ÙÞ½ûÿò÷ÿçú", "½ÑüñÜ"), Unscramble("ù\u008Fì¿÷½ù§²âÌåÁþÑ×ÌÚ\u009E¬±æ¿«ïÎâ¥çÖÓÌäìÈâÎÄ½ÂÛÚ¯÷¤æÿ¯º½Â¦¼°®´±ÖÛ±³ÏÓè¾·¬¥£°¹®ÖÖ±®¤¬²²âê÷ê³íÉ³ÓÔÉÊ²ÐÚÆ²¦¸§ú\u0094!\\6?(!.Z<3f5<98:m2\u00001:- \u0089&ÆÍØÅìâÚÌ·®¬´þ¬®®Ç\u008D¦¡¹¦±©£õ÷¸ÏÁý£¸«·ü¶\u009A¡«¼Ò¡³º´¶¡µÿÞà²¨ÌÌü¸ÃÔ×Ýù¡ÄÿñÙ¡¥Àìÿ¶¦Ùùñ\u0086±³²Æå+=A8<>\u0009\u001E0*\u0002\u001C*4!rxrÖÐÙÚÖòïõç·¯²ý¹³³Ìòñ¥´®ÐÉÚ¸°¼Á¸§ú\u008E", "ðÃÖ´³\u0085¦"), Unscramble("©\u0092çî£§³¹¤¡°¡©¨¦â\u0086ÖÇ©Ø¿¨Ç®º¸¡ùó¯ü©­½±¿¦£«§¬ÞÐÖ²ÉØ«¨ªê\u0094ÂËïÑÛÜÆçáÏÆ§ø\u0099Üß²º½¨¼¢ú\u0084\u0098\u0088\u008B©¾\u0080å", "\u0081Ø¿\u008A"), Unscramble("ï", "") }

                                                }
                                            };
    
    #endregion
}
