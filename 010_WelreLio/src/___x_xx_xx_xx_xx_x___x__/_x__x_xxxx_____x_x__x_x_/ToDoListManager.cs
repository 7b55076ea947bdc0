/*
 * Builds and maintains a parsed text list of attachment and link sources taken from the observer's
 * Brain. Refresh runs a query on a background task and registers each returned id. Registration
 * goes through RegisterNode, UpdateNode and SetNodeInfos, which write per-source text (built by
 * ComputeText and MarkLastLine) into SourceParser under _lock, record line counts and schedule the
 * header timer. That timer's callback, UpdateHeader, then rewrites the header entry from
 * LineCount, the loading flag, the filters and the ids left pending. Edits reach OnLineChanged,
 * are keyed by source id and line index and handed to _lineTimer; its callback ProcessLineChange
 * writes the edited link back into the stored content through UpdateSourceLine. While the manager
 * writes into the parser itself, _isUpdating makes OnLineChanged drop incoming line changes.
 */
using System.Text;
using System.Text.RegularExpressions;
using Ixlerio;
using Ixlerio._____xx__xx_xxxxxx__x_xx;
using Ixlerio._x_xxxx___x____x__xx_x__;
using SkiaSharp;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.______xx_____xx_______xx;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__._x__x_xxxx_____x_x__x_x_;


/// <summary>
/// Manages the attachment list. Thread safe.
/// </summary>
public class ToDoListManager
{
    /// <summary>
    /// Delay given to _lineTimer in Initialize, whose callback is ProcessLineChange.
    /// </summary>
    private const int LineTimerDelay = 500;

    /// <summary>
    /// Delay given to _headerTimer in Initialize, whose callback is UpdateHeader.
    /// </summary>
    private const int HeaderTimerDelay = 250;

    /// <summary>
    /// OnLinkHover stops right after cancelling the tooltip when the event's first coordinate, the
    /// one passed as the SKPoint x, is below this value.
    /// </summary>
    public const int LinkAreaMinX = 15;

    /// <summary>
    /// Set by the constructor and SetObserver; Brain, Settings, IxlerioWrapperView and everything
    /// derived from them are read through it on every access.
    /// </summary>
    private IToDoListControl _observer;

    /// <summary>
    /// Timer whose argument is the line-change event; OnLineChanged passes it a string key built
    /// from source id and line index.
    /// </summary>
    private __x__x_xx_xx_x______xxx_<_xx__x___x_x___xxxxxx_xx> _lineTimer;

    /// <summary>
    /// Every call site passes HeaderTimerKey and HeaderTimerArg; UpdateHeader ignores the string it
    /// receives.
    /// </summary>
    private __x__x_xx_xx_x______xxx_<string> _headerTimer;

    /// <summary>
    /// True only while Refresh's background task runs; UpdateHeader appends extra text while it is
    /// set.
    /// </summary>
    private bool _isLoading;

    /// <summary>
    /// Created in Initialize; its source collection drives UpdateNode, ReorderNodes, RegisterLinks
    /// and GetLinkIds.
    /// </summary>
    public _x__x_x___xx_xxx_x__x__ SourceOrganizer;

    /// <summary>
    /// Loaded from Settings in Initialize and written back by the ViewKind setter.
    /// </summary>
    private _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xxxx_____xxxxx_x_x _viewKind;

    /// <summary>
    /// Set while ReorderNodes, ClearNode and SetNodeInfos write into SourceParser, so OnLineChanged
    /// ignores any line change arriving during those writes.
    /// </summary>
    private bool _isUpdating;

    /// <summary>
    /// When set, IsLinkInMinds rejects links whose TypeId differs; UpdateHeader also picks its
    /// empty-list text by whether this or RequiredParentIds is in use.
    /// </summary>
    public Guid? FilterTypeId;

    /// <summary>
    /// Keys built from a source id and a line index, added by OnLineChanged and removed by
    /// ProcessLineChange; while any key starts with a source's id, SetNodeInfos leaves that source
    /// untouched so a queued edit is not overwritten.
    /// </summary>
    private HashSet<string> _pendingNodeIds = new HashSet<string>();

    /// <summary>
    /// UTC time of the last write per source, set by SetNodeInfos and by a successful
    /// ProcessLineChange; UpdateSourceLine refuses to write when Brain reports a later
    /// modification. ProcessLineChange reads it with the indexer, so the source must already have
    /// passed through SetNodeInfos.
    /// </summary>
    private Dictionary<Guid, DateTime> _lastUpdateTimes = new Dictionary<Guid, DateTime>();

    /// <summary>
    /// Last IsLinkInMinds result per source, stored by SetNodeInfos; RegisterLinks compares fresh
    /// results against it and expects every link to have an entry.
    /// </summary>
    private Dictionary<Guid, bool> _linkInMinds = new Dictionary<Guid, bool>();

    /// <summary>
    /// Link count from ComputeText per source, summed by LineCount; sources written as empty text
    /// store 0.
    /// </summary>
    private Dictionary<Guid, int> _lineCounts = new Dictionary<Guid, int>();

    /// <summary>
    /// Tested on each parsed line in ComputeText; with Multiline, ^ and $ match at each line
    /// boundary.
    /// </summary>
    private readonly Regex _linkRegex = new Regex(LinkPattern,
        RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

    /// <summary>
    /// Tested only on lines that _linkRegex did not already mark as links.
    /// </summary>
    private readonly Regex _urlRegex = new Regex(UrlPattern,
        RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

    /// <summary>
    /// Ids from Refresh's query that were not registered because LineCount reached _maxLineCount;
    /// UpdateHeader shows a notice while any remain.
    /// </summary>
    private List<Guid> _pendingThoughtIds = new List<Guid>();

    /// <summary>
    /// Refresh stops registering once LineCount reaches this value, and UpdateHeader puts the value
    /// into its notice.
    /// </summary>
    private int _maxLineCount = 1000;

    /// <summary>
    /// Serializes the parser writes in ReorderNodes, ClearNode and SetNodeInfos.
    /// </summary>
    private object _lock = new object();

    /// <summary>
    /// Single-character text written for sources that should show nothing; ComputeText ends its
    /// output with the same character, and GetSourcePosition looks for it.
    /// </summary>
    private readonly string _emptyNodeText = "\uF403";

    /// <summary>
    /// When non-empty, IsLinkInMinds accepts a link only if one of these ids appears in the list
    /// Brain returns for it.
    /// </summary>
    public List<Guid> RequiredParentIds = new List<Guid>();

    /// <summary>
    /// Key and argument passed on every _headerTimer call.
    /// </summary>
    private static readonly string HeaderTimerKey = DecodeString("âäý", "RÖ\u0096Ä\u00AD\u00A0\u0013a");

    private static readonly string HeaderTimerArg = DecodeString("\u0016\u001Að", "!xþÛà");

    /// <summary>
    /// Used for _linkRegex and also handed to the options and SourceOrganizer built in Initialize.
    /// </summary>
    private static readonly string LinkPattern = DecodeString(
        "\u009BäìäßÈÆÜÕ:2;%\u001F\u0005\u0002\u000C\u001Dm7zf^]CO\\ªö¹§¡\u009C\u0080\u0099\u009Bëàï\u008BªÏÁÓ",
        "\u0001\u0015¢\r\u0019h1ì¥ÚLQÉ");

    private static readonly string UrlPattern = DecodeString("", "uÈlá\nm");


    /// <summary>
    /// Initializes a new instance of the <see cref="ToDoListManager"/> class.
    /// </summary>
    /// <param name="observer">The observer.</param>
    /// <exception cref="ArgumentException"></exception>
    public ToDoListManager(object observer)
    {
        // The observer is taken as object and cast with as, so null or any object not implementing
        // IToDoListControl throws before any field is set.
        var ooo = observer as IToDoListControl;

        if (ooo == null)
        {
            throw new ArgumentException(
                DecodeString("æÖ\u0084¨\u0082¼¯\u0097¢\u0094\u0094pb|5\u007FLDBLM3. 4\u0010SP\u0018\u001Cïéðî\u0081ÛÇÙÈ¨¯ò»\u0085Ç\u0081\u0093Üprb|\0nzZx,\u00068++%\u0002\u001A\u000Fðæü", ""));
        }

        _observer = ooo;

        // Initialize reads Brain and Settings through the observer, so it has to run after
        // _observer is assigned.
        Initialize();
    }


    /// <summary>
    /// Gets the current thoughtId.
    /// </summary>
    public Guid CurrentThoughtId
    {
        get
        {
            // Returns Guid.Empty when there is no observer or its Brain member is null.
            if (_observer != null && _observer.__x_x___x__x__xx_xxx_xxx != null)
            {
                return _observer.__x_x___x__x__xx_xxx_xxx.__x_xxx__xxx_xx_x__x___;
            }
            return Guid.Empty;
        }
    }


    /// <summary>
    /// Sets the observer.
    /// </summary>
    /// <param name="observer">The observer.</param>
    /// <exception cref="ArgumentException"></exception>
    public void SetObserver(object observer)
    {
        // Replaces only the observer; SourceOrganizer keeps the Brain instance it received in
        // Initialize, and _viewKind keeps the value read then.
        var ooo = observer as IToDoListControl;

        if (ooo == null)
        {
            throw new ArgumentException(DecodeString("", ""));
        }
        _observer = ooo;
    }


    /// <summary>
    /// Gets the ixlerioPanel from the observer.
    /// </summary>
    private IIxlerioWrapperView IxlerioWrapperView => _observer.__xx_xx__x_x__xx___xx__x;

    /// <summary>
    /// Null whenever the wrapper view or its organizer is null; Clear and SetNodeInfos check for
    /// that.
    /// </summary>
    public Ixlerio._x_xxxx___x____x__xx_x__.__x__x_xxxxx__x_xxx_x__ SourceParser =>
        IxlerioWrapperView?._xx___x_xx____x__xxx__x?.____x_x__xxxxxx__xx_x;


    /// <summary>
    /// Gets the ixlerioOrganizer from the observer.
    /// </summary>
    private IIxlerioOrganizer IxlerioOrganizer => IxlerioWrapperView?._xx___x_xx____x__xxx__x;


    /// <summary>
    /// Gets welrelio from the observer.
    /// </summary>
    private __x_xx_xx_x_xx_x_x_x_x_ Brain =>
        _observer.__x_x___x__x__xx_xxx_xxx;


    /// <summary>
    /// Gets the settings from the observer.
    /// </summary>
    private _x__xx_xxxxx_xx_x__x_x Settings =>
        _observer.______xx___xxx__xxxxx;


    /// <summary>
    /// Initializes the manager.
    /// </summary>
    public void Initialize()
    {
        // Create the timers for deferred processing and UI updates
        _lineTimer = new __x__x_xx_xx_x______xxx_<_xx__x___x_x___xxxxxx_xx>(LineTimerDelay, ProcessLineChange, false);
        // Both timers get false as their third argument.
        _headerTimer = new __x__x_xx_xx_x______xxx_<string>(HeaderTimerDelay, UpdateHeader, false);

        // The options carry LinkPattern, which is also passed directly to SourceOrganizer below.
        var options = new __xxx__xxxxx_xx_x_x___(
            new _x_x_x_xxxx_____x___xx_(__xx_xxxxxx__xxx_xxx_.__x____x___x__x_x_x__xx,
                __x____x___xx_xx__xx_x.___x_x__xxxxxx__xxxx, LinkPattern));

        // SourceOrganizer is given the Brain instance available at this moment.
        SourceOrganizer = new _x__x_x___xx_xxx_x__x__(Brain, options, ___xx_x___xx__xxx__x_x_._xxxx__x__x_xx___x___xx_, LinkPattern);

        // Assigned to the field directly, bypassing the ViewKind setter, so neither the observer
        // nor SourceOrganizer is updated here.
        _viewKind = Settings.__xxx_xxx__xx_____x___;
    }


    /// <summary>
    /// Gets or sets the view kind.
    /// </summary>
    public WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xxxx_____xxxxx_x_x ViewKind
    {
        get => _viewKind;

        set
        {
            // An unchanged value returns early, so the observer, SourceOrganizer and Settings are
            // only touched on a real change.
            if (_viewKind == value)
            {
                return;
            }

            _viewKind = value;
            // The observer gets the enum's integer value minus one; for example, a kind whose
            // value is 2 is passed as 1.
            _observer._xxxxx_xx_x__xxx____x_x_((int)_viewKind - 1);
            // SourceOrganizer's setting takes one of two values, depending on whether the new kind
            // equals one particular member.
            SourceOrganizer._x___xxx__x___xx__xx_x_ =
                _viewKind == _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xxxx_____xxxxx_x_x._xxxxx_xx_x__xxx____x_x__x
                    ? ___xx_x___xx__xxx__x_x_._xx_xx__________xx__x
                    : ___xx_x___xx__xxx__x_x_._xx_xxx_x_xxxxxxxxxxxx__;
            // Persisted last, after the observer and SourceOrganizer have been updated.
            Settings.__xxx_xxx__xx_____x___ = _viewKind;
        }
    }

    /// <summary>
    /// XORs each character with a mask derived from the key, so applying it twice with the same key
    /// returns the input.
    /// </summary>
    private static string DecodeString(string text,
        string key)
    {
        // The key needs at least four characters, or indexing throws IndexOutOfRangeException; the
        // sum is cast to char and wraps at 65536.
        var mh = (char)(key[0] + key[1] +
            key[2] + key[3]);
        var chArray = text.ToCharArray();
        for (var i = 0; i < chArray.Length; ++i)
        {
            // % binds tighter than ^, so the mask is (mh + 7i) % 255 and stays within 0 to 254.
            // For a key whose first four characters sum to 100, the masks are 100, 107, 114 and so
            // on; index 22 gives 254, and index 23 gives 261 % 255 = 6.
            chArray[i] = (char)(chArray[i] ^ (mh + i * 7) % 255);
        }

        return new string(chArray);
    }

    /// <summary>
    /// Null-conditional calls do nothing when the parser or organizer is missing; the per-source
    /// dictionaries keep their entries, so LineCount still sums earlier counts.
    /// </summary>
    public void Clear()
    {
        SourceParser?._xxxx_xx_x_x_x_x_xx_x_x();
        IxlerioOrganizer?._xxxxx__x____x_xxxxx_x();
    }


    /// <summary>
    /// Refreshes this instance.
    /// </summary>
    public void Refresh()
    {
        // Returns at once and does the work on the thread pool; exceptions are caught and logged
        // inside the task, so callers never see them.
        Task.Run(() =>
        {
            try
            {
                // Elapsed milliseconds are logged after the query and again after registration.
                var sw = new System.Diagnostics.Stopwatch();
                sw.Start();
                // The flag is set before the header is scheduled, so the header can show its
                // loading text.
                _isLoading = true;
                _headerTimer._x____xx___x___xxx_xxx__(HeaderTimerKey, HeaderTimerArg);

                // The query gets a freshly generated Guid, the full DateTime range, the number
                // 10000 and fixed enum members.
                var descendantIdList = Brain._xxxxx_x__x_x_xx_x__x__(Guid.NewGuid(),
                    _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___xx_xxx_xxxxxxxxxxxx__._xx_xx_xxx_xxxxxxxxxxxx, "", 0,
                    DateTime.MinValue, DateTime.MaxValue,
                    _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx__x_x_x__x_______._xxxx_xx__xx____xxxxx__x, 10000,
                    _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xxxx_____xxxxx_x_x._xxxxx_xx_x__xxx____x_x__x,
                    _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xx__xx____xxxxx__x._x_____xx_x__x_________x_x,
                    "");

                Logger.__xxxx__x_x_x_xxx_x_x_x_(
                    ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                        DecodeString("®jfepvQ_\u0013M(<'v3\u000B\u001F\u0017\n\u00A0õëáîÊÏÇÝÛæ¤ºû", "") +
                        sw.ElapsedMilliseconds));

                // Ids are registered only when this boolean member of the result, reached through
                // the cast, is true; otherwise an error is logged.
                if (((_xxx___xxxx__xx_xx_x__x_<_x_____x____xxx__x____x_>)descendantIdList)._xxx___x_x__x_x__x_x__x_())
                {
                    //
                    // Add all the nodes.
                    //
                    _pendingThoughtIds = descendantIdList.__xxx_x__x____x_xx_____;
                    // Counts processed ids, including the one that brought LineCount to the cap.
                    // With a cap of 1000 and 10 links per id, the loop stops after the 100th id
                    // and RemoveRange(0, 100) leaves the rest pending.
                    var nbrIdsRegistered = 0;
                    foreach (var thoughtId in _pendingThoughtIds)
                    {
                        // RegisterNode updates _lineCounts before returning, which is why
                        // LineCount is checked right after; counts from earlier refreshes are
                        // included in that sum.
                        RegisterNode(thoughtId);
                        nbrIdsRegistered++;

                        // The cap is checked after the increment, so the id that hit the cap is
                        // removed from the pending list.
                        if (LineCount >= _maxLineCount)
                        {
                            break;
                        }
                    }

                    // Remove Ids already processed.
                    _pendingThoughtIds.RemoveRange(0, nbrIdsRegistered);

                    // The result list from the query is trimmed in place and logged with how many
                    // ids remain.
                    Logger.__xxxx__x_x_x_xxx_x_x_x_(
                        ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                            DecodeString("", "\t\u008D))¤") + nbrIdsRegistered +
                            DecodeString("Í\u009A\u0094wob8yI_\u0014O-i48-E\u0005\u001DZ", "") +
                            sw.ElapsedMilliseconds + DecodeString("P¥", "Ô¬`\u009Cb\u0019}q") +
                            _pendingThoughtIds.Count + DecodeString("", "èòJÂÔ\u0004ø,")));
                }
                else
                {
                    Logger._x_xxx_xx__x__x____x___x(
                        ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                            DecodeString(
                                "bJ[U%#n!3C\u0018\u0014\u000C\rïèâþ\u0082ÝØØË¢¤§©Á\u009F\u0086\u0082\u0095%b|nD[\u000FPR6k&6@\u0003\u0001U\u0010êùå¸öÈÄÀÒ£¥¹\u00AD¿\u0091\u0085\u009C\u0094",
                                "\u000ElÂæq\u007Föx")));
                }
            }
            catch (Exception ex)
            {
                // Any failure during query or registration ends up here, and the finally block
                // still runs.
                Logger._x_xxx_xx__x__x____x___x(
                    ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                        DecodeString(
                            "©\u008B\u0099gyd~qK\u000CDR($*v9\u000B\u0002\u001C\u001E\u00A0åïö÷ÄØÞÍÑ¢í¡«\u0086\u0088\u0084\u0092Þik4oM\tTX\u001E)% .[b",
                            "") + ex));
            }
            finally
            {
                // The flag is cleared before the header is scheduled again, so the loading text
                // disappears even after a failure.
                _isLoading = false;
                _headerTimer._x____xx___x___xxx_xxx__(HeaderTimerKey, HeaderTimerArg);
            }
        });
    }


    /// <summary>
    /// Collapses all.
    /// </summary>
    public void CollapseAll()
    {
        // Applies the organizer call to every id the parser currently lists; ExpandAll does the
        // same with the other organizer call.
        foreach (var id in SourceParser._xxxx______x___xx__x__x_)
        {
            IxlerioOrganizer.__x___x_xxxxxxxx_x__x(id);
        }
    }


    /// <summary>
    /// Expands all.
    /// </summary>
    public void ExpandAll()
    {
        foreach (var id in SourceParser._xxxx______x___xx__x__x_)
        {
            IxlerioOrganizer.__x__x_x__x____xxxx___x_(id);
        }
    }


    /// <summary>
    /// Handles the event fired when the mouse hover a link.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    public void OnLinkHover(object sender, _xx_xx_xxx_x_xx___x___xx e)
    {
        // Cancel tooltip at handler start.
        _observer._x_x_xxx_x_____xx_____x();

        // The tooltip has already been cancelled when this early return happens.
        if (e.__xx__x__xxxx_xxxxxx_x__ < LinkAreaMinX)
        {
            return;
        }

        // Compute the exact position of the link.
        var textPosition =
            IxlerioOrganizer._xxx__xxx__xxxxx_x___x_(
                new SKPoint(e.__xx__x__xxxx_xxxxxx_x__,
                    e._xxx_x__xxx____x_x__x_x), false);

        // When this Brain check is false, the handler only asks the organizer about the link at
        // the position, and clears the event flag when the kind or the URI comes back empty;
        // otherwise the flag is left as it was.
        if (!Brain._x__x__xxx_x___x__x___x())
        {
            IxlerioOrganizer.____x______xxxxx__xx___(
                textPosition, out var kind, out var linkUri, out _, out _,
                out _);

            if (string.IsNullOrEmpty(kind) || string.IsNullOrEmpty(linkUri))
            {
                e._xxxx_xxxxx_xxx_x___x_xx = false;
            }

            return;
        }

        // The position's first component selects the parser line, whose raw text is read next.
        var idx = textPosition._x_x_x___xx___xx_x__x__x;
        var data = SourceParser.__x_xxxx_xxx_xxxxxxxx__x(idx);
        if (data.Length > 0)
        {
            // The helper returns an integer position for the line and reports its kind through
            // sti; only two kinds go further.
            var type = Ixlerio._x_xxxx___x____x__xx_x__.__xx_x__x__x__xx_x_xxxx._xx_xx_xxx___xxxx_xx__xx(data, out var sti,
                out _);
            // The position's offset is capped at the last index of the line; with data of length
            // 10 and an offset of 15, the result is 9.
            var largestNumberOfCharsToDelete =
                Math.Min(data.Length - 1, textPosition._xxx_______xxxxx________);
            // For a returned position of 8, offsets 6 and 7 match, and the organizer call covers
            // columns 6 through 8 of line idx.
            if (sti is _x_xxxx_x_x__x___xx_xx._x__x_x___x_xxxx__xxxx ||
                sti is _x_xxxx_x_x__x___xx_xx._xx______x_x_x_xx___xx)
            {
                // U flag character is 2 char length and N 1
                if (
                    largestNumberOfCharsToDelete ==
                    type - 2 ||
                    largestNumberOfCharsToDelete == type - 1)
                {
                    // we are in the U or N flag
                    var prefixEnd =
                        new Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___(
                            idx, type - 2);
                    var textEnd =
                        new Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___(
                            idx, type);
                    // The search string depends on which of the two kinds sti is.
                    var searchString =
                        sti == _x_xxxx_x_x__x___xx_xx._x__x_x___x_xxxx__xxxx ? DecodeString("pB", "ø\u009DÈûV\t{TiyL\u0012") : DecodeString("\r\u0007", "ê «i");
                    IxlerioOrganizer._xx_x_____xxx_xx__x__xx_(searchString, prefixEnd, textEnd,
                        out _, true);
                    // The flag is set only when the offset fell on one of the two characters
                    // before the returned position.
                    e._xxxx_xxxxx_xxx_x___x_xx = true;
                }
            }
        }
    }


    /// <summary>
    /// Static fields initialize in declaration order, and DecodeString is a static method, so it is
    /// callable here; instance methods only use Logger after type initialization.
    /// </summary>
    private static readonly WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.ILogger Logger =
        WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(
            DecodeString("\u0096¡µ\u0095¬\u0084\u0085\u009DÔAeyrpQ\u0002}U5-<x\t\u000B/\u001D5éôúÝùÏÚÔÊ", "Íh½Î\u001FÇu¾-c"));


    /// <summary>
    /// Defers the processing of a changed line.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    public void OnLineChanged(object sender, _xx__x___x_x___xxxxxx_xx e)
    {
        // Changes raised while the manager writes into the parser itself are dropped.
        if (_isUpdating)
        {
            return;
        }

        var id = e._xxx_x_xxx_x_xx_x._x_x_x___xx___xx_x__x__x;
        // The parser maps the changed line back to the id of the source that owns it.
        var atId = SourceParser._x_x__xx__x_xxxxxxx_xx(id);

        // Lines mapping to the id that UpdateHeader and SetNodeInfos use as their anchor are
        // skipped.
        if (atId == SourceParser.__xx_xx_xx_xxxxx__x__xx)
        {
            // The thought haven't be serialized yet.
            return;
        }

        // The same source and line always produce the same key, and a repeated HashSet.Add of that
        // key has no effect.
        var nodeId = atId + DecodeString("ü", "") + id;
        // The event args are stored with the key, and ProcessLineChange receives them when the
        // timer fires.
        _lineTimer._x____xx___x___xxx_xxx__(nodeId, e);

        // While this key is pending, SetNodeInfos skips the whole source.
        _pendingNodeIds.Add(nodeId);
    }


    private void ProcessLineChange(_xx__x___x_x___xxxxxx_xx args)
    {
        // The source id is read again from the parser at processing time, not taken from
        // OnLineChanged.
        var lineIndex = args._xxx_x_xxx_x_xx_x._x_x_x___xx___xx_x__x__x;
        var atId = SourceParser._x_x__xx__x_xxxxxxx_xx(lineIndex);
        // Comes from the entry after the line: -1 when that entry lacks the marker, 0 when its
        // number does not parse.
        var position = GetSourcePosition(lineIndex);
        var clsNodeId = atId + DecodeString("m", "ÇÖ\u0092&ßH") + lineIndex;
        // The key is removed before the write, so a later SetNodeInfos for this source is no
        // longer blocked.
        _pendingNodeIds.Remove(clsNodeId);

        // UpdateSourceLine compares Brain's modification time with the time recorded for this
        // source; reading that time with the indexer needs an existing entry.
        if (UpdateSourceLine(atId, _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x._____x_xx_____, position,
                _lastUpdateTimes[atId],
                line =>
                {
                    var data = SourceParser.__x_xxxx_xxx_xxxxxxxx__x(lineIndex);
                    var idx = data.IndexOf('\uF400');
                    // this is safe because uri content is safe.
                    if (idx == -1)
                    {
                        // This should not happen
                        throw new Exception(
                            DecodeString(
                                "]u`FEYZ6\u001F69\u0015\u0001\0\u0018)ëìõõÅäÆÔÎ¢©¥½\u00ADÆ\u0080\u009D\u0088pc\u007F\u007F?GY\u0014H6(\"#",
                                "Pàîóý!\u0081"));
                    }

                    idx++;
                    var idx2 = data.IndexOf('\uF400', idx);
                    if (idx2 == -1)
                    {
                        // This should not happen
                        throw new Exception(
                            DecodeString("", "è*/ù\u0007u<\u0017"));
                    }

                    var link = data.Substring(idx, idx2 - idx);
                    // Let's combine all the prefix and flags of the new and old link
                    var prefixTextNew = data.Substring(idx - 3, 2);

                    // Let's extract the previous text
                    var posPrevFlag =
                        Ixlerio._x_xxxx___x____x__xx_x__.__xx_x__x__x__xx_x_xxxx._xx_xx_xxx___xxxx_xx__xx(
                            line, out _, out _);
                    // Keeps the stored line up to two characters before the helper's position; for
                    // a position of 7, the first 5 characters are kept, and a result of 0 or less
                    // keeps nothing.
                    posPrevFlag -= 2;
                    var textPrev = "";
                    if (posPrevFlag > 0)
                    {
                        textPrev = line.Substring(0, posPrevFlag);
                    }

                    // Old text before the flag, then the two new flag characters, then the new
                    // link text.
                    return textPrev + prefixTextNew + link;
                }))
        {
            // Later writes compare Brain's modification time against this new timestamp.
            _lastUpdateTimes[atId] = DateTime.UtcNow;
        }
        else
        {
            // When Brain's content changed after the last write, the edit is not applied, and
            // RegisterNode rebuilds the source from Brain.
            Logger.__xxxx__x__xxxxx__xxx(
                ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                    DecodeString(
                        ")ìî²÷ÏÓË\u0095Ë¢¹ñµ°\u0082\u0084\u0092\u0092fn1yyRHF\u001B6!5w*\nL\u0017\u0015¡áûóð\u0084ÜÓÊà²¾±½\u0097\u008F\u0095Ø-'{exB^XVXf>!6\u000F\u0008\u0002\u000ER¥ïûûÏÏÊÅ\u009D©ª¶¼À\u008E\u0080Õ\u0088k+vv\0PGYPc(4x3\t\u001E\0U",
                        "")));

            // Will be completly reloaded.
            RegisterNode(atId);
        }
    }

    /// <summary>
    /// Reads the stored content, replaces one line with transform's result and writes it back,
    /// unless Brain reports a modification after lastUpdate.
    /// </summary>
    private bool UpdateSourceLine(Guid sourceId,
        _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x
            kind, int lineIndex, DateTime lastUpdate,
        Func<string, string> transform)
    {
        var cnt =
            Brain._x_x_xxx______xxx_x_x__x(sourceId, kind, out _, out var modified, false);
        // A modification time equal to lastUpdate still allows the write.
        if (modified > lastUpdate)
        {
            return false;
        }

        // Splitting is on '\n' only, so any '\r' stays in the line; lineIndex has to be within the
        // resulting array.
        var splitLines = cnt.Split(new char[] { '\n' });
        splitLines[lineIndex] = transform(splitLines[lineIndex]);
        cnt = string.Join(DecodeString("D", ""), splitLines);
        // The whole content is written back, not just the changed line.
        Brain.____x_xx_xx_xx__x__xxxx(sourceId, kind, cnt, false,
            _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__._x_xx_xxx_xxxxxxxxxxx_x);
        return true;
    }


    private int GetSourcePosition(int lineIndex)
    {
        var prevData = SourceParser.__x_xxxx_xxx_xxxxxxxx__x(lineIndex + 1);
        // Without the trailing marker, the entry is not a position, and -1 is returned.
        if (!prevData.EndsWith("\uF403"))
        {
            return -1;
        }

        prevData = prevData.Remove(prevData.Length - 1);
        var res = -1;
        int.TryParse(prevData, out res);
        return res;
    }


    /// <summary>
    /// Registers the node.
    /// </summary>
    /// <param name="id">The id.</param>
    public void RegisterNode(
        Guid id)
    {
        // Registering asks SourceOrganizer whether the attachment belongs in the list, whereas
        // unregistering reuses the current registration.
        UpdateNode(id, true);
    }


    /// <summary>
    /// Unregisters the node.
    /// </summary>
    /// <param name="id">The id.</param>
    public void UnregisterNode(Guid id)
    {
        UpdateNode(id, false);
    }


    /// <summary>
    /// Computes attachment text and node infos (by calling SetNodeInfos()).
    /// </summary>
    /// <param name="id">The id.</param>
    /// <param name="register">if set to <c>true</c>, registers the source.</param>
    private void UpdateNode(Guid id, bool register)
    {
        // With no attachment in Brain, an existing parser entry is cleared and nothing else
        // changes.
        var atmt = Brain.__x__xxx_xxx___x_x__xx(id);

        if (atmt == null)
        {
            if (SourceParser.____x__x____x_xx_x_x___x(id))
            {
                // Remove node.
                ClearNode(id);
            }

            return;
        }

        // The attachment exist.
        var registered = SourceOrganizer.________xx_xx__x_xxx_xx.Any(
            source => source.Id == id);
        // When unregistering, inMinds equals registered, so a registered source is recomputed
        // rather than emptied.
        var inMinds = register ? SourceOrganizer.___xxxxx_xx__xxx_xxx_x_x(atmt) : registered;

        // SetNodeInfos throws when both flags are false, so this guard keeps that case from
        // reaching it.
        if (registered || inMinds)
        {
            Guid? prevSibling = null;
            {
                if (inMinds)
                {
                    var sources = SourceOrganizer.________xx_xx__x_xxx_xx.Select(source =>
                            source.Id)
                        .ToList();

                    // prevSibling is the source just before this one in SourceOrganizer's order;
                    // it stays null when the id is first or absent.
                    var index =
                        sources.IndexOf(id);
                    if (index > 0)
                    {
                        prevSibling = sources[index - 1];
                    }
                }

                SetNodeInfos(atmt, registered, inMinds, prevSibling);
            }
        }
    }

    /// <summary>
    /// Reorders the nodes following the order of the sources.
    /// </summary>
    public void ReorderNodes()
    {
        // Saves each listed id's text, clears the parser, then restores only ids that are still in
        // SourceOrganizer, in its order; the header entry is recreated later by the timer.
        lock (_lock)
        {
            // Set so OnLineChanged ignores the changes these writes cause.
            _isUpdating = true;
            var sources = SourceOrganizer.________xx_xx__x_xxx_xx.ToList();

            var oldAtTextDictionary = new Dictionary<Guid, string>();
            foreach (var id in SourceParser._xxxx______x___xx__x__x_)
            {
                oldAtTextDictionary[id] = SourceParser._xxxxx_x_x_x_xxx__x_x(id);
            }

            SourceParser._xxxx_xx_x_x_x_x_xx_x_x();

            foreach (var atmt in sources)
            {
                // Sources the parser did not list before are not added here, and ids no longer in
                // SourceOrganizer are dropped.
                if (oldAtTextDictionary.ContainsKey(atmt.Id))
                {
                    SourceParser._xxxx_x_x__x___xx__xxxxx(0, atmt.Id);
                    SourceParser._x___x_xx_xx___x__x_xx_(atmt.Id,
                        oldAtTextDictionary[atmt.Id]);
                }
            }

            _isUpdating = false;
            _headerTimer._x____xx___x___xxx_xxx__(HeaderTimerKey, HeaderTimerArg);
        }
    }


    /// <summary>
    /// Registers the links.
    /// </summary>
    public void RegisterLinks()
    {
        // Only links whose IsLinkInMinds result differs from the stored one are rewritten.
        _observer._x__xxxxx__xx_x____x____();
        var sources = SourceOrganizer.________xx_xx__x_xxx_xx.ToList();
        for (var i = 0; i < sources.Count; i++)
        {
            var source = sources[i];
            if (source is _x__x_xx____xx_xxxxx_)
            {
                var link = (_x__x_xx____xx_xxxxx_)source;
                var linkIsInMinds = IsLinkInMinds(((EntityBase)link).Id);
                // The stored value is read with the indexer, so every link needs an entry from an
                // earlier SetNodeInfos.
                if (_linkInMinds[((EntityBase)link).Id] != linkIsInMinds)
                {
                    //
                    // Changed.
                    //
                    var source1 = link;
                    var minded = true;
                    var isTarget = true;
                    // The previous source in the list is used as the anchor; the first source gets
                    // null.
                    Guid? previousId = i > 0 ? sources[i - 1].Id : null;
                    // SetNodeInfos recomputes IsLinkInMinds itself and stores the new value, so
                    // the next call sees no change.
                    SetNodeInfos(source1, minded, isTarget, previousId);
                }
            }
        }
    }

    private bool IsLinkInMinds(
        Guid id)
    {
        // An id without a thought counts as not in the list.
        var link = Brain.__x___xx_x_xxx_xx_x_xx(id).Thought;

        if (link == null)
        {
            return false;
        }

        // Condition 1: Link must be valid.
        if (link.ForgottenDateTime.HasValue == true)
        {
            // A link that has a ForgottenDateTime is excluded.
            return false;
        }

        // Condition 2: Link must link to a thought of the filtered type.
        if (FilterTypeId != null && link.TypeId != FilterTypeId)
        {
            // With no FilterTypeId set, links of any type pass this check.
            return false;
        }

        // Condition 3: Link must be preceded by one of the ids in RequiredParentIds.
        if (RequiredParentIds.Count > 0)
        {
            // Ids from the list Brain returns for this link; a single match with RequiredParentIds
            // is enough.
            var preceding =
                Brain._xx_x_x__x_______x__x__(((EntityBase)link).Id, false, true)
                    .Data
                    ._x_xxx_x__x_x_x_x_x___.Select(thought => ((EntityBase)thought).Id).ToList();
            foreach (var kind in RequiredParentIds)
            {
                if (preceding.Contains(kind))
                {
                    return true;
                }
            }

            return false;
        }

        // Reached only when every active condition passed.
        return true;
    }


    /// <summary>
    /// Unregisters the node.
    /// </summary>
    private void ClearNode(Guid id)
    {
        lock (_lock)
        {
            try
            {
                _isUpdating = true;
                // Writes the empty marker text but leaves _lineCounts unchanged, so LineCount
                // still includes this source's earlier count.
                SourceParser._x___x_xx_xx___x__x_xx_(id, _emptyNodeText);
            }
            finally
            {
                _isUpdating = false;
            }
        }
    }

    /// <summary>
    /// Sets the node infos.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="registered">if set to <c>true</c>, the source is registered.</param>
    /// <param name="inMinds">if set to <c>true</c>, the source is in minds.</param>
    /// <param name="previousId">The previous id.</param>
    private void SetNodeInfos(IAttachmentSource source,
        bool registered, bool inMinds, Guid? previousId)
    {
        var wrapperKey = source.Id + DecodeString("Ó", "¨å\u0096Ä");
        // A queued edit for any line of this source blocks the update.
        if (_pendingNodeIds.Any(
                nodeId => nodeId.StartsWith(wrapperKey)))
        {
            return;
        }

        if (SourceParser == null)
        {
            return;
        }

        lock (_lock)
        {
            try
            {
                _isUpdating = true;
                // Stored before the write, so ProcessLineChange compares Brain's modification time
                // against this moment.
                _lastUpdateTimes[source.Id] = DateTime.UtcNow;
                // Text is computed only when the source is wanted and also passes IsLinkInMinds;
                // otherwise the empty marker is written.
                var linkIsInMinds =
                    inMinds && IsLinkInMinds(source.Id);
                _linkInMinds[source.Id] = linkIsInMinds;
                // Both counts stay 0 whenever the empty marker text is written.
                int count = 0,
                    position1 = 0;
                if (registered && !inMinds)
                {
                    SourceParser._x___x_xx_xx___x__x_xx_(source.Id, _emptyNodeText);
                }
                else if (!registered && inMinds)
                {
                    // A missing entry is inserted after previousId, or after the anchor id when
                    // there is none.
                    if (!SourceParser.____x__x____x_xx_x_x___x(source.Id))
                    {
                        if (previousId != null)
                        {
                            SourceParser.___x____x_x_xx_xx_xxxx__(previousId.Value, 0,
                                source.Id);
                        }
                        else
                        {
                            SourceParser.___x____x_x_xx_xx_xxxx__(SourceParser.__xx_xx_xx_xxxxx__x__xx,
                                0, source.Id);
                        }
                    }

                    var cnt = linkIsInMinds
                        ? ComputeText(source, out count,
                            out position1)
                        : _emptyNodeText;
                    SourceParser._x___x_xx_xx___x__x_xx_(source.Id, cnt);
                }
                else if (registered && inMinds)
                {
                    var nt =
                        linkIsInMinds
                            ? ComputeText(source, out count, out position1)
                            : _emptyNodeText;
                    // The text is only rewritten when it differs, which avoids a parser write for
                    // unchanged content.
                    if (SourceParser._xxxxx_x_x_x_xxx__x_x(source.Id) != nt)
                    {
                        var cNt = nt;
                        SourceParser._x___x_xx_xx___x__x_xx_(source.Id, cNt);
                    }
                }
                else
                {
                    // Reached when both flags are false.
                    throw new Exception(
                        DecodeString("\t;v1\u0001\n\u0001\r\u00A0èàð¼ÌÌ\u0091ÛÐ¨¹µ²\u008C\u009A²\u0092\u0098i\u007Fq;M[\u0010TQ+823\u000F\u001B.\u0010\táù²ôÕÔÚ\u0095Þ¦ê¥ªª\u0083",
                            ""));
                }

                // Only ComputeText's link count is stored; URL lines are not added to LineCount.
                _lineCounts[source.Id] = count;

                // Each update schedules a header refresh so the count shown follows _lineCounts.
                _headerTimer._x____xx___x___xxx_xxx__(HeaderTimerKey,
                    HeaderTimerArg);
            }
            finally
            {
                _isUpdating = false;
            }
        }
    }

    /// <summary>
    /// Gets the lineCount of the display.
    /// </summary>
    /// <returns>System.Int32.</returns>
    private int LineCount
    {
        get
        {
            // Sums the stored counts of all sources; entries {3, 0, 5} give 8.
            int count = 0;
            foreach (var id in _lineCounts.Values)
            {
                count += id;
            }

            return count;
        }
    }


    /// <summary>
    /// Updates the header line.
    /// </summary>
    /// <param name="arg">The timer argument.</param>
    private void UpdateHeader(string arg)
    {
        // Read once, so every branch below uses the same count.
        var lineCount = LineCount;

        // The count is followed by the singular text when it is exactly 1, and by the plural text
        // otherwise.
        var prefixText =
            DecodeString("pyBKO", "") +
            $"{lineCount.ToString(DecodeString("c\u0004", ""))}" +
            DecodeString("h", "òX\u00A0\\\u0096¥") +
            $"{(lineCount == 1 ? _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("", "sñY5`%ÔWë"), 0, false) : _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("ÈÌîÞôÖµ¹ú\u008F\u008D\u00AD\u009F\u0084®ccprLN", "rÓèm|º\tÈÜY\u0098î\u0019xÖ"), 0, false))}{'\uF401'}";

        // While loading, a loading notice is added, plus one more line when nothing has been
        // counted yet.
        if (_isLoading)
        {
            prefixText += DecodeString("\u0083", "\u0096$Ì\u001CQ+f") +
                          _xxxxx__xxxxxxx_xx____xx.GetText(
                              DecodeString("î®\u008C\u00A0\u009A´\u0097\u009FÜ¬qlnbtJL", ""), 0, false);
            if (lineCount == 0)
            {
                prefixText += DecodeString("|", "öëÂÐßAü") + _xxxxx__xxxxxxx_xx____xx.GetText(
                    DecodeString("ðÄöÖ\u008C®½¡ò\u00AD\u0085\u0085\u0090iiiSsVDUaZ2", ""), 0, false) + '\uF401';
            }
        }
        else
        {
            if (lineCount == 0)
            {
                // With no filter active, an empty list gets one message; with FilterTypeId or
                // RequiredParentIds in use, it gets the other.
                if (!FilterTypeId.HasValue && RequiredParentIds.Count == 0)
                {
                    prefixText += DecodeString("\\", "\u009FÅX\u0098") +
                                  _xxxxx__xxxxxxx_xx____xx.GetText(
                                      DecodeString("y[\u007F-\u00059$*K\"\u001C7àüìþø×", ""), 0, false) +
                                  '\uF401';
                }
                else
                {
                    prefixText += DecodeString("¸", "\u0080\u001F¨j") +
                                  _xxxxx__xxxxxxx_xx____xx.GetText(
                                      DecodeString("", "><Þ\u0003ÖY?S§5¥+"), 0, false) + '\uF401';
                }
            }

            // Display a notice if some thoughts could not be listed.
            if (_pendingThoughtIds.Count > 0)
            {
                // _maxLineCount is passed as the argument of the text lookup.
                prefixText += DecodeString("\u001C", "ë\u0089\u000B\u0095ÝôÆ4") + _xxxxx__xxxxxxx_xx____xx.GetText(
                       DecodeString("X|^NdFEIj\u0018=4\u0005(\u0002\u0011\u0019ñÞþÜðÕìÆÞ\u008A\u00A0´³»\u008B",
                           "³8\u001E\u0002*ÆÞ"), new string[] { _maxLineCount.ToString(DecodeString("st", "<\u0008\u0091g\u00AD")) }) +
                       DecodeString("ÑÚ\u008Auqcs \u0006M]W4j=<&\u0006PFHZ¤¤®", "Ï 0Ë1\u0004f") + $"{'\uF401'}";
            }
        }

        try
        {
            // This write sets neither _lock nor _isUpdating; OnLineChanged already skips lines
            // that map to this id.
            SourceParser._x___x_xx_xx___x__x_xx_(SourceParser.__xx_xx_xx_xxxxx__x__xx, prefixText);
        }
        catch (Exception ex)
        {
            Logger._x_xxx_xx__x__x____x___x(
                ____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                    DecodeString("Þú±$æù\u0095\u001A", "Þú±$æù\u0095\u001A") + ex));
        }
    }


    /// <summary>
    /// Computes a text with the content and text of all attachments and links.
    /// </summary>
    private string ComputeText(IAttachmentSource source, out int linkCount,
        out int urlCount)
    {
        // Both counts start at 0, so a source without matching lines reports 0 links.
        linkCount = urlCount = 0;

        // Links and other attachments read different content kinds from Brain.
        var cnt =
            Brain._x_x_xxx______xxx_x_x__x(source.Id,
                source is _x__x_xx____xx_xxxxx_
                    ? _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x._____x_xx_____
                    : _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x._x____,
                out _, out _, false);

        // Let's parse
        var parser = new __x__x_xxxxx__x_xxx_x__(____x_______xx_x_xxx_xx_._xxxxx_xx_xx______xx____xx_x_, false);
        // The content goes into a separate parser under its own anchor id, and its lines are
        // scanned one by one.
        parser._x___x_xx_xx___x__x_xx_(parser.__xx_xx_xx_xxxxx__x__xx, cnt);

        // Counts emitted blocks; the heading is written only before the first one.
        var pos = 0;

        // So, we need to extract link, where we are at start and the total length of the text

        var ret = new StringBuilder();
        // dest becomes the returned text; ret is also handed to the helper below.
        var dest = new StringBuilder();
        for (var i = 0; i < parser._x__xxx___xxx__xx__xxxx_; i++)
        {
            var parse = parser.__x_xxxx_xxx_xxxxxxxx__x(i);
            // A line counts as a link when the pattern matches and the helper returns false for
            // it.
            var isLink = _linkRegex.IsMatch(parse) &&
                         !Ixlerio._x_xxxx___x____x__xx_x__.__xx_x__x__x__xx_x_xxxx._xxxx_xxx_x_xxxxx___x__x(

                             parse);
            // A line matching both patterns counts only as a link, so each line adds to at most
            // one counter.
            var isUrl = !isLink && _urlRegex.IsMatch(parse) && !Ixlerio._x_xxxx___x____x__xx_x__.__xx_x__x__x__xx_x_xxxx._xxxx_xxx_x_xxxxx___x__x(

                parse);

            if (isLink)
            {
                linkCount      = linkCount + 1;
            }

            if (isUrl)
            {
                urlCount      = urlCount + 1;
            }

            if (isLink || isUrl)
            {
                //
                // Append the line to the target.
                //
                if (pos == 0)
                {
                    // Only link sources get link text from Brain; other sources use an empty
                    // string.
                    var linkText = source is _x__x_xx____xx_xxxxx_
                        ? Brain.__xxxx__x_x_x_x_x_xxx__(
                            (source as _x__x_xx____xx_xxxxx_)!, null, false)
                        : "";
                    ret.Append(
                        DecodeString("\u0098áêð\u008C", "") + Ixlerio._x_xxxx___x____x__xx_x__.__xx_x__x__x__xx_x_xxxx.__x____xx_xxxx____(


                            source.____x_xxxxxx_x__x_xx_xxx, true) + DecodeString("¿Á", "\u009AFGº¬\u000B\u0096¤\"") +
                        linkText + DecodeString("Ýñ", "î§uè÷\u0097b¥¡Ä\u0004"));
                    dest.Append(
                        DecodeString("1:\u0003\u0007u", "=®¹l") + Ixlerio._x_xxxx___x____x__xx_x__.__xx_x__x__x__xx_x_xxxx.__x____xx_xxxx____(


                            source.____x_xxxxxx_x__x_xx_xxx, true) +
                        DecodeString("\u0098ä", "ÀC§\u001A¦ÛÌì") +
                        linkText + DecodeString("\u0098", "") + $"{'\uF401'}" +
                        DecodeString("¢", "q`Ä\u0012è"));
                }

                // cnt now holds just this parsed line, no longer the whole content.
                cnt = parser._x__xx_xx_xxxx_x_x_xx_x(i, 0, false, false);

                cnt = ____x_x_x___xxx____x_xx_._xxxxxx_xxx__x__x_x____x(cnt, ret);

                ret.Append(cnt + DecodeString("Ä", "P~×(h#\u00015óªá"));
                cnt = MarkLastLine(cnt);
                dest.Append(cnt + DecodeString("þ", "W4¨ÀäI\u009Cx"));

                //
                // Add the index of the line after the url/link content
                //
                dest.Append($"{i - 1}{'\uF403'}" + DecodeString("z", ""));
                pos++;
            }
        }

        // The output always ends with the marker character, even when no line matched.
        dest.Append($"{'\uF403'}");
        return dest.ToString();
    }


    private string MarkLastLine(string text)
    {
        text                       =
            text.Replace(
                DecodeString("Á", "\rþÚä\u009B'ße\u000CF\u0081ØUÆ\u0013w"),
                $"{'\uF401'}" + DecodeString("\u0094", "´\u008AI\u0016N Éûí"));

        //
        // Let's compute the position
        //

        // We must look at the last line
        var lines = text.Split('\n');
        // Split always returns at least one element, so lines[^1] exists even for empty text.
        var lastLine = lines[^1];

        var pos =
            Ixlerio._x_xxxx___x____x__xx_x__.__xx_x__x__x__xx_x_xxxx._xx_xx_xxx___xxxx_xx__xx(
                lastLine, out _, out _);

        if (lastLine.Length > pos)
        {
            lastLine = lastLine.Remove(pos) + '\uF400' + lastLine.Substring(pos) + '\uF400';
        }
        else
        {
            // When the position is at or past the end, the two markers are appended with nothing
            // between them.
            lastLine += "\uF400\uF400";
        }

        lines[^1] = lastLine;
        return string.Join(DecodeString("î", ""), lines);
    }


    /// <summary>
    /// Gets the ids of the links in minds.
    /// </summary>
    public List<Guid> GetLinkIds()
    {
        // Runs IsLinkInMinds afresh for each link instead of reading _linkInMinds, so each call
        // queries Brain once per link.
        return SourceOrganizer.________xx_xx__x_xxx_xx
            .Where(source =>
                source is _x__x_xx____xx_xxxxx_ &&
                IsLinkInMinds(((EntityBase)source).Id)).Select(source =>
                ((EntityBase)source).Id)
            .ToList();
    }
}
