/*
 * Renders the sources listed by SourceFilter into a shared document, one section per source id,
 * showing only the lines counted as remaining or top plus a header, and writes user edits of those
 * lines back into the source content. Display flows from AddSource or UpdateSource through
 * RefreshSource and ApplySource to BuildSourceContent, which writes into Document. Edits flow from
 * OnLineChanged through lineChangeQueue to ProcessLineChange and TryUpdateSourceLine, which falls
 * back to a full AddSource when the model changed after the last render. The footer summing
 * remainingCounts is rebuilt by UpdateFooter through footerQueue. isUpdating, syncRoot and the
 * per-id dictionaries are shared by these paths, and the constructor's Initialize call must happen
 * before any of them runs.
 */
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xx_xxx___;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__
{
    /// <summary>
    /// Holds no document of its own: every read and write goes through the IToDoListControl passed
    /// in, reached through the WrapperView, Document, Organizer, BrainModel and Settings
    /// properties, and most methods expect these to be available.
    /// </summary>
    public class ToDoListAttachmentsControl
    {
        #region 字段

        /// <summary>
        /// Initialize reads BrainModel and Settings through this field, so it must be set first,
        /// which the constructor does before calling Initialize.
        /// </summary>
        private IToDoListControl toDoListControl;//他的主要工具是todolistcontrol
        /// <summary>
        /// Built in Initialize with LineChangeDelay and ProcessLineChange as its callback;
        /// OnLineChanged submits one entry per key made of the attachment id and the document line.
        /// </summary>
        private WelreLio._x_x_xxx__xx__x_xxx_x___.__xx___xxx_x_x_xxx___x<Ixlerio._xxx__x_x__x_xxxx_xxxx.___xxx__xxx_x__xxxx_xxx_> lineChangeQueue;
        private const int LineChangeDelay = 500;
        /// <summary>
        /// Built in Initialize with FooterDelay and UpdateFooter as its callback; every caller
        /// submits the same FooterKey and FooterValue.
        /// </summary>
        private WelreLio._x_x_xxx__xx__x_xxx_x___.__xx___xxx_x_x_xxx___x<string> footerQueue;
        private const int FooterDelay = 250;
        /// <summary>
        /// True only while the LoadRecentThoughts background task runs; UpdateFooter reads it to
        /// choose the loading texts.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// The filter whose list of sources decides which attachments get a section and in what
        /// order they are inserted.
        /// </summary>
        public WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xxxxxxxx_xxx___.____x_x__xx______x______ SourceFilter;
        /// <summary>
        /// Backing field for ListMode; Initialize loads it straight from Settings, so the setter's
        /// side effects do not run then.
        /// </summary>
        private WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ listMode;
        /// <summary>
        /// OnDocumentClick notifies the control first and only then ignores clicks whose x
        /// coordinate is below this value.
        /// </summary>
        public const int MinimumClickX = 15;
        /// <summary>
        /// Set while this class writes into Document itself (ApplySource, ClearSource, Rebuild) so
        /// OnLineChanged does not treat those writes as user edits.
        /// </summary>
        private bool isUpdating;
        public System.Guid? TypeFilter;//要显示这个thought的主题列表

        //每个键是一个attachment的id和行号
        private HashSet<string> pendingLineKeys = new HashSet<string>();

        //每个键是某个attachment，值是UtcNow
        private Dictionary<Guid, DateTime> lastWriteTimes 
            = new Dictionary<Guid, DateTime>();

        //键是一个attachmentid，值是这个attachment是否符合过滤器
        private Dictionary<Guid, bool> matchStates 
            = new Dictionary<Guid, bool>();

        //每个键是一个attachmentid，值是这个attachment显示的剩余数量
        private Dictionary<Guid, int> remainingCounts 
            = new Dictionary<Guid, int>();

        /// <summary>
        /// Compiled, case-insensitive and multiline; in BuildSourceContent a line counted by this
        /// pattern is never also counted as top.
        /// </summary>
        private readonly Regex remainingRegex 
            = new Regex(RemainingPattern, 
                RegexOptions.IgnoreCase 
                | RegexOptions.Multiline | RegexOptions.Compiled);
        /// <summary>
        /// Tested only on lines that did not already count as remaining.
        /// </summary>
        private readonly Regex topRegex 
            = new Regex(TopPattern, 
                RegexOptions.IgnoreCase 
                | RegexOptions.Multiline | RegexOptions.Compiled);

        /// <summary>
        /// Ids from the last LoadRecentThoughts query that were not added because maxRemaining was
        /// reached; a non-empty list makes UpdateFooter append the notice carrying maxRemaining.
        /// </summary>
        private List<Guid> pendingThoughtIds = 
            new List<Guid>();

        /// <summary>
        /// Checked against TotalRemaining after each id is added in LoadRecentThoughts, and shown
        /// in the footer notice.
        /// </summary>
        private int maxRemaining = 1000; //最大的thought

        /// <summary>
        /// Lock shared by Rebuild, ClearSource and ApplySource so their document writes do not
        /// interleave.
        /// </summary>
        private object syncRoot = new object();
        /// <summary>
        /// Content written for a section with nothing to show; it is the same character
        /// BuildSourceContent ends every section with and the one GetLineIndex expects after an
        /// index.
        /// </summary>
        private readonly string emptyMarker 
            = "\uF403";
        /// <summary>
        /// Any-of tag filter: MatchesFilter passes a thought carrying at least one of these ids,
        /// and an empty list disables the tag test.
        /// </summary>
        public List<Guid> TagFilter = new List<Guid>();
        #endregion

        #region 构造函数

        /// <summary>
        /// Accepts any object but throws ArgumentException unless it implements IToDoListControl,
        /// then runs Initialize.
        /// </summary>
        public ToDoListAttachmentsControl(object control)
        {
            IToDoListControl toDoList 
                = control as IToDoListControl;
            if (toDoList == null)
            {
                throw new ArgumentException(DecodeString(
                    "UgKyQMXFq%+>0.C\t\u001E\u0016\u000CòÿáøÖÆÂ\u008D\u009Eª®¹¿\u0082\u009CÏ\u0085\u0095jy\u007F~\u0001JJ\u0016R\"k& \u0010\u0002N<(ìÎþÔöÕÙ÷Ô¬½¢¸²", 
                    "«WÞ\u001F}Ø"));
            }
            toDoListControl = toDoList;
            Initialize();
        }
        #endregion

        #region 公共属性
        /// <summary>
        /// Returns Guid.Empty when the control or its model is missing, so callers get a value
        /// instead of an exception.
        /// </summary>
        public Guid BrainId
        {
            get
            {
                if (toDoListControl != null)
                {
                    if (toDoListControl._________xxx__xxxx_x__x_ != null)
                    {
                        return toDoListControl._________xxx__xxxx_x__x_.__xx_xxxx__xxxx_x__xxx_;
                    }
                }
                return Guid.Empty;
            }
        }
        #endregion

        #region 公共函数
        /// <summary>
        /// Applies the same type check as the constructor but does not rerun Initialize, so the
        /// queues and SourceFilter built there keep the model they were given.
        /// </summary>
        public void SetControl(object control)
        {
            IToDoListControl toDoList
                        = control as IToDoListControl;
            if (toDoList == null)
            {
                throw new ArgumentException(
                    DecodeString(" \u0014ÆæÜþíÑäÖÖ±\u00AD½ö¾\u008B\u0085\u0081\u008Ds}lbrV\u0011\u0012V\"-+6(C\u0019\u0019\u0017\nêé´ùÇ\u0089ßÑ\u009E±µ£¿Á¡»\u0099¹j@ziUk@XI6$>", 
                    "\u001Cî°¸%(X´'\u001E"));
            }
            toDoListControl = toDoList;
        }
        #endregion

        #region 内部属性

        private IIxlerioWrapperView WrapperView
        {
            get { return toDoListControl._xxxxx_xxx__x__x___xx__x; }
        }

        /// <summary>
        /// Null when either the wrapper view or its organizer is null, which is why several methods
        /// test Document before use.
        /// </summary>
        public Ixlerio._xxx__x_x__x_xxxx_xxxx._xx__xxxxxx___x_x_x_xxx
            Document
        {
            get { return WrapperView == null 
                    ? null 
                    : WrapperView._x____xxxx_x___x_xx__xx == null 
                        ? null 
                        : WrapperView._x____xxxx_x___x_xx__xx
                        .___x_x_x_x_x_xxx__xxx_xx; }
        }

        private IIxlerioOrganizer Organizer
        {
            get
            {
                return WrapperView == null
                        ? null
                        : WrapperView._x____xxxx_x___x_xx__xx;
            }
        }

        private _xx__x_xx__xxxx_xxx___x_ 
            BrainModel
        {
            get { return toDoListControl._________xxx__xxxx_x__x_; }
        }

        private ___x__xxxx___x_xx_xxx_x_ 
            Settings
        {
            get { return toDoListControl._xxxxx_x_xx____x____x_; }
        }
        #endregion

        #region 内部函数
        /// <summary>
        /// Called by the constructor and callable again; each call replaces both queues and
        /// SourceFilter, so this class no longer refers to the old ones.
        /// </summary>
        public void Initialize()
        {
            lineChangeQueue = new WelreLio._x_x_xxx__xx__x_xxx_x___.__xx___xxx_x_x_xxx___x<Ixlerio._xxx__x_x__x_xxxx_xxxx.___xxx__xxx_x__xxxx_xxx_>(LineChangeDelay, ProcessLineChange, false);
            footerQueue = new WelreLio._x_x_xxx__xx__x_xxx_x___.__xx___xxx_x_x_xxx___x<string>(FooterDelay, UpdateFooter, false);
            WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xxxxxxxx_xxx___.
                __xx___x_xxxx____x____x timerCallback = new WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xxxxxxxx_xxx___.
                __xx___x_xxxx____x____x(new WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xxxxxxxx_xxx___._x___x____xx_x_x___x__x_(WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xxxxxxxx_xxx___._x___x_xxx_xxx_xxx___xx_.________xxx_xxx____x_xx_, WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xxxxxxxx_xxx___.__x___xxx___x_xx__xx_x_.___x_x_x___xx__xx_x__xx_, RemainingPattern));
            // The filter gets the model, the object built above, a constant and RemainingPattern,
            // the same pattern remainingRegex uses.
            SourceFilter = new WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xxxxxxxx_xxx___
                .____x_x__xx______x______(BrainModel, timerCallback, 
                WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xxxxxxxx_xxx___.
                _xx____x__xxx_xxxx__xxx.__xx__xxxxxx_x________x, RemainingPattern);
            listMode = Settings._xxx_xx____x_xx_xxxx_x__;
        }
        /// <summary>
        /// Setting a new value notifies the control with the enum value minus one, switches the
        /// filter's sort order and persists the value to Settings; assigning the current value does
        /// nothing.
        /// </summary>
        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ 
            ListMode
        {
            get { return listMode; }
            set
            {
                if (listMode == value) { return; }
                listMode = value;
                toDoListControl._x___xx_____xxx_xxxxxx__((int)listMode - 1);
                // Only the single mode tested here sorts Descending; every other mode sorts
                // Ascending.
                SourceFilter.____xxxx_xxx__x_xx____xx
                    = listMode == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_.__x_xxx_x_ 
                        ? WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xxxxxxxx_xxx___._xx____x__xxx_xxxx__xxx.Descending 
                        : WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xxxxxxxx_xxx___._xx____x__xxx_xxxx__xxx.Ascending;
                Settings._xxx_xx____x_xx_xxxx_x__ = listMode;
            }
        }

        /// <summary>
        /// Each part is skipped when null, so with no document or organizer the call does nothing.
        /// </summary>
        public void Clear()
        {
            if (Document != null)
                Document._____x_x______xx_x___xx_();
            if (Organizer != null)
                Organizer._xx_xxxxxx_xxxxx__x____x();
        }

        /// <summary>
        /// Runs on a thread-pool task and returns at once; exceptions inside are logged rather than
        /// rethrown, and the finally block always clears isLoading and requeues the footer.
        /// </summary>
        public void LoadRecentThoughts()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                    stopwatch.Start();
                    isLoading = true;
                    // Queued after isLoading is set, so the footer shows the loading texts.
                    footerQueue.
                        __xxxxxxxx_xx_x__x_x_x(FooterKey, FooterValue);
                    // Requests at most 10000 ids ordered by LastRemembered over the whole DateTime
                    // range.
                    WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx thoughts = BrainModel.__xx__x______xx_____x_xx(Guid.NewGuid(),
                        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_x_x_xxx_xx_xx_xx_x_.LastRemembered, "", 0, DateTime.MinValue, DateTime.MaxValue,
                        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_.None,
                        10000, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_.__x_xxx_x_,
                        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x.All, "");
                    Log.__xx_x_x_x_xx_xx____x__(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(string.Concat(
                        DecodeString("0\u0003\u001D\u000Cçïúæ¼ÔÃÅÐ\u009F¨¢\u00A0¾\u0091É\u0082\u0092\u008AtdqmGM\u0010^Pe", ""),
                        $"{stopwatch.ElapsedMilliseconds}"), System.Array.Empty<object>()), 125);
                    if (((WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxx_xx_xxxxx_x__xxxx>)thoughts).Succeeded())
                    {
                        // The result's id list is kept so that ids not reached stay in
                        // pendingThoughtIds for the footer.
                        pendingThoughtIds = thoughts.__xx_x_x____x__xxx_x_;
                        int removeCount = 0;
                        // The limit is tested after each AddSource, so the id that reaches
                        // maxRemaining is still added and counted; for example, if the total first
                        // reaches 1000 on the seventh id, removeCount is 7 and the remaining ids
                        // stay pending.
                        foreach (var id in pendingThoughtIds)
                        {
                            AddSource(id);
                            removeCount++;
                            if (TotalRemaining >= maxRemaining)
                            {
                                break;
                            }
                        }
                        pendingThoughtIds.RemoveRange(0, removeCount);
                        Log.__xx_x_x_x_xx_xx____x__(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
                            string.Concat(new string[]
                            {
                                DecodeString("", "\u008EyÀ\u000Fy"),
                                $"{removeCount}",
                                DecodeString("\u00ADúôÖÌÃ\u0097Øª¾ó®\u008EÈ\u008B\u0099\u008E%e}:", "²2þ©(\u00184"),
                                $"{stopwatch.ElapsedMilliseconds}",
                                DecodeString("*+", "'\u009FUç*½"),
                                $"{pendingThoughtIds.Count}",
                                DecodeString("", "")
                            }), System.Array.Empty<object>()), 137);
                    }
                    else
                    {
                        // A failed query is logged; the finally block below still resets the
                        // loading state.
                        Log._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
                            DecodeString(
                                "\u0085«¸´º\u0082Í\u0080\u0094#xtlmOHB^b=88+\u0002\u0004\u0007\t¡ÿæâõ\u0084ÅÝÍ¥´î³³\u0091Ê\u0085\u0097 ca5pJYE\u0018V($ 2\u0003\u0005\u0019\r\u001Fñåüô", 
                                "Ô\u0003ªA\u0086V"
                                ), System.Array.Empty<object>()), 139);
                    }
                }
                catch (Exception ex)
                {
                    Log._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
                        string.Concat(DecodeString(
                            "¯\u0089\u009Bewz|sM\nFPV*(t?\r\0\u001E\u0010^çíðñÆÚÀÃÓ\u00A0ë§©\u0084\u0086\u009A\u0090Ükm2mO\u0007JZ\u001C/#\",el", 
                            "RÎ\u0019°\nìGt%NãÌ§°\u0007"), 
                        $"{ex}"), System.Array.Empty<object>()), 142);
                }
                finally
                {
                    isLoading = false;
                    footerQueue.
                        __xxxxxxxx_xx_x__x_x_x(FooterKey, FooterValue);
                }
            });
        }

        /// <summary>
        /// Walks every section id in Document and expands it through Organizer; assumes both
        /// Document and Organizer exist.
        /// </summary>
        public void ExpandAll()
        {
            foreach (Guid id 
                in Document.__xxx_xx_x_________x_x_)
            {
                Organizer._xx_x_x___x____x_xxx_(id);
            }
        }
        /// <summary>
        /// Same walk as ExpandAll, collapsing each section instead.
        /// </summary>
        public void CollapseAll()
        {
            foreach (Guid id 
                in Document.__xxx_xx_x_________x_x_)
            {
                Organizer._x_xx__x____xxxxxx_____x(id);
            }
        }
        /// <summary>
        /// Either hands the click to the organizer when the model check fails, or, for the two
        /// recognised line types, replaces the two characters just before the line's marker end
        /// when the click lands on one of them and marks the event handled.
        /// </summary>
        public void OnDocumentClick(object sender, Ixlerio.__xxxxxx_x_xx_x___x_xxx._xx___xx__x__x___x_x_x__ e)
        {
            toDoListControl._xx_xxx_x_x____x__xxxx_x();
            if (e._x_xxxx___xxx_xx_x_xx_xx 
                        < MinimumClickX)
            {
                return;
            }
            // Maps the click point to a line and column address in the document.
            Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ 
                thoughtAddress = Organizer._xxx_xx_xxx_xxxxxxx_x__(
                    new SkiaSharp.SKPoint(e._x_xxxx___xxx_xx_x_xx_xx,
                    e._xx_x___x_x_x_xxx__xxx_x), false);
            int line;
            string lineText, firstText, secondText;
            Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ firstAddress, secondAddress;
            bool handled;
            // This branch always returns; the event flag is set false only when either out text is
            // empty and is otherwise left as it was.
            if (BrainModel._xxx___x_xxx__x_xx____x() == false) 
            {
                Organizer.___x___xx___xx_xxx____xx(thoughtAddress, 
                    out firstText, 
                    out secondText, 
                    out firstAddress, 
                    out secondAddress, 
                    out handled); 
                if (string.IsNullOrEmpty(firstText)
                    || string.IsNullOrEmpty(secondText)) 
                {
                    e._xx____xx___x___xx___xx = false;
                }
                return;
            }
            line =
                thoughtAddress.__xx__xxx___x__x_x_____;
            lineText =
                Document.____x_xx_x____xxx__xxxx_(line);
  
            // Empty lines are ignored, which also keeps the clamp below from producing -1.
            if (lineText.Length > 0)
            {
                // Clicks past the end of the text are treated as clicks on the last character.
                int column = Math.Min(lineText.Length - 1,
                    thoughtAddress._xx___x__x___x__x_x_____);

                int markerEnd =
                    Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._____xxx_xxx___x_xxxx_(
                        lineText, out Ixlerio._x_xxxxx__x_x__x_xx_x__x lineType,
                        out string marker);
                if (lineType == 
                        Ixlerio._x_xxxxx__x_x__x_xx_x__x._x_x_xx_x___x___x_xx_x_ || 
                    lineType ==
                        Ixlerio._x_xxxxx__x_x__x_xx_x__x._x____x_xx_x____xx__xxx)
                {
                    // Only the two columns just before markerEnd react; for example, with
                    // markerEnd 5, a click at column 3 or 4 replaces the range from (line, 3) up
                    // to (line, 5), and other columns change nothing.
                    if (column == markerEnd - 2
                        || column == markerEnd - 1)
                    {
                        var start =
                            new Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(line, markerEnd - 2);
                        var end =
                            new Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(line, markerEnd);

                        // The replacement text depends on which of the two line types was found.
                        Organizer.___x_xxx____xxx_xx_xxxxx(
                            lineType ==
                                Ixlerio._x_xxxxx__x_x__x_xx_x__x._x_x_xx_x___x___x_xx_x_ 
                                ? DecodeString("KG", "y2ÙÚ^\t?\u0087_@¹\u0084\u001D") 
                                : DecodeString("ÞÚ", "x¿øÂtÆÛ\u001Cv"),
                            start, end,
                            out handled, true);
                   
                        e._xx____xx___x___xx___xx = true;
                    }
                }
            }
        }

        /// <summary>
        /// Ignores changes made while isUpdating is set and changes on the footer id that
        /// UpdateFooter writes to; every other change is queued under an id-and-line key, so
        /// repeated edits of one line in one section produce the same key.
        /// </summary>
        public void OnLineChanged(object sender, 
            Ixlerio._xxx__x_x__x_xxxx_xxxx.___xxx__xxx_x__xxxx_xxx_ change)
        {
            if (isUpdating == true)
            {
                return;
            }
            int line = 
                change._x______x_xx_x__x_xxx__x.__xx__xxx___x__x_x_____;
            var id = 
                Document._x__xx_x__x_xx_x_xx___xx(line);
            if (id == Document._x___x_xxx_x__x_x____x__)
            {
                return;
            }

            string key =
                    id.ToString() +
                    DecodeString("_", "") +
                    line.ToString();
            lineChangeQueue.__xxxxxxxx_xx_x__x_x_x(key, change);
            // Recording the key makes ApplySource skip this source until ProcessLineChange handles
            // the change.
            pendingLineKeys.Add(key);
        }

        /// <summary>
        /// Callback of lineChangeQueue: writes the edited text back into the source line whose
        /// index GetLineIndex reads from the next document line, and if TryUpdateSourceLine
        /// refuses, logs and re-renders the whole source through AddSource.
        /// </summary>
        private void ProcessLineChange(Ixlerio._xxx__x_x__x_xxxx_xxxx.___xxx__xxx_x__xxxx_xxx_ change)
        {
            int line = change._x______x_xx_x__x_xxx__x.__xx__xxx___x__x_x_____;
            Guid id = Document._x__xx_x__x_xx_x_xx___xx(line);
            int sourceLine = GetLineIndex(line);
            string key = id.ToString() + DecodeString("\u0094", "9kP¹z®") + line.ToString();
            pendingLineKeys.Remove(key);
            if (TryUpdateSourceLine(id, 
                WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Thought, 
                sourceLine, lastWriteTimes[id], sourceText =>
            {
                // The lambda receives the current source line and returns its replacement, reading
                // the edited document line at the moment the write-back runs.
                string lineText = Document.____x_xx_x____xxx__xxxx_(line);
                int start = lineText.IndexOf('\uF400');
                if (start == -1)
                {
                    throw new Exception(DecodeString("ZtcGZXY7\u00187:\u0014\u000E\u0001\u001B(ìíöôúåÅÕÉ£ª¤²¬Å\u0081\u009A\u0089q`~p>DX\u0013I5)=\"", "àHÒ\u0017´.´Q~"));
                }
                start++;
                int end = lineText.IndexOf('\uF400', start);
                if (end == -1)
                {
                    throw new Exception(DecodeString("ÇûÞÌßßÜÌ\u0095¨·¯\u008B\u0086\u009E£\u0091ajx~aAQE_&86(A\u0005\u0006\u0005\u000Eíåõ¹ÁÓ\u008EÐÒ§", ""));
                }
                string value = lineText.Substring(start, end - start);
                string prefix = lineText.Substring(start - 3, 2);
                int position = Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._____xxx_xxx___x_xxxx_(
                    sourceText, out Ixlerio._x_xxxxx__x_x__x_xx_x__x lineType, out string marker);
                // The source line keeps everything before its own last two marker characters, then
                // gets prefix and the edited value; when the marker ends at position 2 or earlier
                // nothing of the source line is kept.
                position -= 2;
                string head = "";
                if (position > 0)
                {
                    head = sourceText.Substring(0, position);
                }
                return head + prefix + value;
            }))
            {
                // Restamping makes the next edit compare against this write rather than against
                // the original render.
                lastWriteTimes[id] = DateTime.UtcNow;
                return;
            }
            Log.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.
                __xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
                DecodeString("", "ýzÞTY"), System.Array.Empty<object>()), 253);
            // Reached when the model changed after the last write or the index was out of range;
            // the section is then rebuilt from the model.
            AddSource(id);
        }

        /// <summary>
        /// The seed is the sum of the first four key characters truncated to a char, and position i
        /// is XORed with (seed + 7 * i) % 255, because % binds tighter than ^; for example, with
        /// seed 100 the mask at i = 2 is 114. Applying it again with the same key restores the
        /// input, and key characters after the fourth have no effect.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Returns false without writing when the model's modification time is later than lastWrite
        /// or when lineIndex falls outside the split lines, which includes GetLineIndex's -1;
        /// otherwise replaces that one line through update, rejoins and saves with the Local
        /// option.
        /// </summary>
        private bool TryUpdateSourceLine(Guid sourceId, 
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ kind, 
            int lineIndex, DateTime lastWrite, Func<string, string> update)
        {
            string content = BrainModel._x___x_x____xxx_xxxxxx__(sourceId, kind, out string name, out DateTime modified, false);
            if (modified > lastWrite)
            {
                return false;
            }
            // Only one element of the split is replaced, so every other line is saved as it was
            // read.
            string[] lines = content.Split('\n');
            if (lineIndex < 0 || lineIndex >= lines.Length)
            {
                return false;
            }
            lines[lineIndex] = update(lines[lineIndex]);
            content = string.Join(DecodeString("à", "\u0091]Ó(EY\u009FJzï1wg&"), lines);
            BrainModel._x___xx__x__x___x__xx___(sourceId, kind, content, false, 
                WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.Local);
            return true;
        }

        private int GetLineIndex(int line)
        {
            string indexText = Document.____x_xx_x____xxx__xxxx_(line + 1);
            if (!indexText.EndsWith("\uF403"))
            {
                return -1;
            }
            indexText = indexText.Remove(indexText.Length - 1);
            int index = -1;
            int.TryParse(indexText, out index);
            return index;
        }

        /// <summary>
        /// Callback of footerQueue: builds the footer from TotalRemaining (the count, then singular
        /// or plural text chosen by total == 1), adds loading texts while isLoading or the
        /// empty-list and pending notices otherwise, and writes it to the footer id.
        /// </summary>
        private void UpdateFooter(string footerArgument)
        {
            int total = TotalRemaining;
            string prefix = DecodeString("", "");
            string countText = total
                .ToString(DecodeString("Ù®", "vÂ\u0018F'×T°³©¹]{"));
            string separator = DecodeString("\u0085", "");
            string footer = string.Concat(prefix,
                    countText,
                    separator,
                    $"{(total == 1
                        ? WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("vFtXr,?'t5\u0007+\u0019-áåöðÎÀ", "¨Ëû±Åìi2\t4"), 0, false)
                        : WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(DecodeString("", "\u0004°§)>ç\u0083<"), 0, false))}{'\uF401'}");
            if (isLoading == true)
            {
                footer = footer
                    + DecodeString("ª", "\u001A³^^Ó")
                    + WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                        DecodeString("'\u0015ÅçÃÿîÐ\u0085çÉ¤¦º¼²\u0084", "¥H!dóô\u0090s\n\u0089"), 0, false);
                // While loading, a zero total gets its own text, separate from the idle empty-list
                // texts.
                if (total == 0)
                {
                    footer =
                        footer
                        + DecodeString("ª", "wì²\u0089á\u0003Ö\"")
                        + WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                            DecodeString("h,\u000E>\u00146\u0015\u0019Z5íýøþðÂêÜÏ¯¬\u0096³©", "©÷\u0097\u0003/umª"), 0, false) 
                        + "\uF401";
                }
            }
            else
            {
                
                if (total == 0)
                {
                    // With nothing shown, the text differs depending on whether TypeFilter or
                    // TagFilter is active.
                    if (!TypeFilter.HasValue
                        && TagFilter.Count == 0)
                    {
                        footer =
                        footer
                        + DecodeString("\t", "")
                        + WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                            DecodeString("&\u0016ÄèÂüï×\u0084ÿ×ò§¹·³\u0087\u009A", "Æ1È±ú\u001C,Ç"), 0, false) 
                        + "\uF401";
                    }
                    else 
                    {
                        footer =
                            footer
                            + DecodeString("ü", "É½\u0005j\u0088")
                            + WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                                DecodeString("", "ô 9ió\u008D\u007F"), 0, false) 
                            + "\uF401";
                    }
                }
                // A non-empty pending list means LoadRecentThoughts stopped at maxRemaining, so
                // the notice includes that limit.
                if (pendingThoughtIds.Count > 0)
                {
                    footer = footer
                            + DecodeString("à", "") 
                            + WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                                DecodeString("©jH|VH[[\u0018n+&7\u0016\u000C\u0003\u000B\u0007(ìÎþëÞÔÈüÒ¦\u00ADµ¹", ""),
                                new string[] { maxRemaining.ToString(DecodeString("/X", "")) })
                            + DecodeString("", "") 
                            + $"{'\uF401'}";
                }
            }
            // Any failure while writing, including a missing document, is logged and not rethrown.
            try
            {
                Document
                .__x_x_xxxxx______x_xxxxxx_set(Document._x___x_xxx_x__x_x____x__, 
                        footer);
            }
            catch (Exception ex)
            {
                Log._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.
                    __xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
                    string.Concat(DecodeString("", ""), 
                    $"{ex}"), System.Array.Empty<object>()), 503);
            }
        }
        private string BuildSourceContent(IAttachmentSource source,        
            out int remaining, out int top)
        {
            // Each line adds to at most one of the two counts.
            remaining = top = 0;

            string attachmentData =
                BrainModel._x___x_x____xxx_xxxxxx__(
                    source.Id,
                    source is WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ 
                    ? WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Thought 
                    : WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Link, 
                    out string name, out DateTime modified, false);

            Ixlerio._xxx__x_x__x_xxxx_xxxx._xx__xxxxxx___x_x_x_xxx sourceDocument = 
                new Ixlerio._xxx__x_x__x_xxxx_xxxx._xx__xxxxxx___x_x_x_xxx(
                    Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x__x_xx_xxxxxx___x_.PlainText, false);
            sourceDocument._x_x_xxxxx______x_xxxxxx(
                sourceDocument._x___x_xxx_x__x_x____x__, 
                attachmentData);
            int matchCount = 0;
            // text is the running context passed to the library call for each line; result is what
            // the section shows.
            StringBuilder text = new StringBuilder();
            StringBuilder result = new StringBuilder();
            for (int j = 0; j < sourceDocument._xx___xx___xx_xx_x___xx; j++)
            {
                string line = 
                    sourceDocument.____x_xx_x____xxx__xxxx_(j);
                bool line_bookmarks_remaining = 
                    remainingRegex.IsMatch(line)
                    && !Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._x_____xxxxx_xxx____x_(line);
                bool line_bookmarks_top = 
                    !line_bookmarks_remaining 
                    && topRegex.IsMatch(line)
                    && !Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._x_____xxxxx_xxx____x_(line);
                if (line_bookmarks_remaining)
                {
                    remaining = remaining + 1;
                }
                if (line_bookmarks_top)
                {
                    top = top + 1;
                }
                if ((line_bookmarks_remaining 
                    || line_bookmarks_top) == true)
                {
                    // The header goes into both builders only before the first matched line.
                    if (matchCount == 0)
                    {
                        string title;
                        if (source is WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_)
                        {
                            title = BrainModel.___xx___x___x_x_x_xxxxx(
                                source as WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_, (string)null, false);
                        }
                        else
                        {
                            title = "";
                        }
                        text.Append(
                            DecodeString("ôýÆÌ¨", "2Ñ®%B")
                            + Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._xx___x___x___xxx__x(source._xxx___x_x___x__x_xxxx_x, true)
                            + DecodeString("äè", "*-wêð\u0097ÍåÅ")
                            + title
                            + DecodeString("Çÿ", "\u0003¸Gë\u0094,SdN3"));
                        result.Append(string.Concat(new string[]
                        {
                            DecodeString(" )28D", "&\u0014òÕ½\u009B¢?y"),
                            Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._xx___x___x___xxx__x(source._xxx___x_x___x__x_xxxx_x, true),
                            DecodeString("{\u0005", "H<c>\u0017o9f"),
                            title,
                            DecodeString("¤", "qß0\u000C\u0095Î"),
                            $"{'\uF401'}",
                            DecodeString("$", "ÎÊ_5-y")
                        }));
                    }
                    string attachmentLine = sourceDocument.__xxxxxxx_xxx____xx(j, 0, false, false);
                    attachmentLine = __x__xxx______x___xxxx_._xx__xxx_xxx___x_xx_xx_(attachmentLine, text);
                    text.Append(attachmentLine + DecodeString("Ó", "Ò\u0004Ü&\u009C²¨"));
                    // FormatLastLine affects only the shown copy; text keeps the unwrapped line.
                    attachmentLine = FormatLastLine(attachmentLine);
                    result.Append(attachmentLine + DecodeString("Å", "ïîÙ\u0017×©\u0016uÎ"));
                    result.Append(string.Concat($"{j - 1}{'\uF403'}", DecodeString("É", "&0A,SÍø]ã")));
                    matchCount++;
                }
            }
            result.Append($"{'\uF403'}");
            return result.ToString();
        }
        private string FormatLastLine(string content)
        {
            content = content.Replace(
                DecodeString("Ù", "n\u0097\u001E¯Ü"), 
                string.Concat($"{'\uF401'}", DecodeString("E", "Bq-n]`\u0010©")));
            string[] lines = content.Split('\n');
            string lastLine = lines[lines.Length - 1];
            int markerEnd = Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._____xxx_xxx___x_xxxx_(
                lastLine, out Ixlerio._x_xxxxx__x_x__x_xx_x__x lineType, out string marker);
            if (lastLine.Length > markerEnd)
            {
                lastLine = lastLine.Remove(markerEnd) + "\uF400" + lastLine.Substring(markerEnd) + "\uF400";
            }
            else
            {
                lastLine = $"{lastLine}\uF400\uF400";
            }
            lines[lines.Length - 1] = lastLine;
            return string.Join("\n", lines);
        }

        /// <summary>
        /// Keeps SourceFilter's order and returns only the thought sources that pass MatchesFilter
        /// at call time, or an empty list when none do.
        /// </summary>
        public List<Guid> GetMatchingThoughtIds()
        {
            return SourceFilter.__x_xxx_x__xx__xx_xxx_xx.
                Where(source => source 
                is WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ 
                && MatchesFilter(source.Id)).
                Select(source => source.Id).
                ToList();
        }
        private static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger
            Log = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.
            _x___x_xx___x____x_xxx__.GetLogger(DecodeString(
                    "\u0089\u008C\u008E°\u008B`aa8^HBWW4i\0:(\u0006\u0019_,\u0010ÂâØòÑÝøÒÒµ©¡", 
                    "ä!\u0003Ôb\u001DV")
                    );
        /// <summary>
        /// The key and value sent with every footerQueue submission.
        /// </summary>
        private static readonly string 
            FooterKey = DecodeString(
                "¼\u008E\u0087", 
                "÷:ÞÉbì\u0084"), FooterValue = DecodeString(
                "\u0018àú", 
                "Íû<tõ.0|");
        /// <summary>
        /// Also passed to SourceFilter in Initialize, so the filter and remainingRegex use the same
        /// pattern.
        /// </summary>
        private static readonly string RemainingPattern 
            = DecodeString("Ä\u0089\u0097\u0091\u0088\u009DíáúæÞÏÑËÑ)120\\\u000F\u0011\u000B\u0006npqq#NRJA¯¤°¾·\u009AðÇ\u0090ìè", 
                "ÞÍQ\u009CÈ+x\u0083");
        private static readonly string TopPattern 
            = DecodeString("\u0087ÈØÐËÜ-!:&\u001E\u000F\u0011\u000B\u0011npqq#NRJA¯³°¾â\u008D\u0093\u008D\u0080ìåïÿôÛ·\u0086Ó]#/", 
                "åGjBìÄ");
        #endregion



        /// <summary>
        /// Lets SourceFilter decide whether the source belongs in the list.
        /// </summary>
        public void AddSource(Guid sourceId)
        {
            RefreshSource(sourceId, true);
        }

        /// <summary>
        /// Refreshes only a source already in the filter's list; it never adds one.
        /// </summary>
        public void UpdateSource(Guid sourceId)
        {
            RefreshSource(sourceId, false);
        }

        /// <summary>
        /// A source the model no longer returns has its existing section blanked. Otherwise
        /// shouldList is the filter's verdict when added, else equal to inList, and nothing happens
        /// when both are false. previousId is the id listed just before the source, so a new
        /// section goes after its neighbour; for example, in [A, B, C], C gets B and A gets null.
        /// </summary>
        private void RefreshSource(Guid sourceId, bool added)
        {
            
            IAttachmentSource source = BrainModel._x________xx__xx___x_x__(sourceId);
            if (source == null)
            {
                if (Document._______x_xx____xxxx_x_x_(sourceId))
                {
                    ClearSource(sourceId);
                }
                return;
            }
            bool inList = SourceFilter.__x_xxx_x__xx__xx_xxx_xx.Any(
                                        item => item.Id == sourceId);
            bool shouldList = added ? SourceFilter.____xx___x_x_xxxx_xx__x_(source) : inList;
            if (inList 
                || shouldList)
            {
                Guid? previousId = default(Guid?);
                if (shouldList)
                {
                    var ids = SourceFilter.__x_xxx_x__xx__xx_xxx_xx.Select(item => item.Id).ToList();
                    int ii = ids.IndexOf(sourceId);
                    if (ii > 0) previousId = ids[ii - 1];
                }
                ApplySource(source, inList, shouldList, previousId);
            }
        }

        //所有attachment同时更新
        public void Rebuild()
        {
            // Saves each section's content by id, clears the document, then restores sections in
            // SourceFilter's order with their saved content; a listed source without a saved
            // section is not restored, nor is a saved section that is no longer listed.
            lock (syncRoot)
            {
                isUpdating = true;
                var sources = SourceFilter.__x_xxx_x__xx__xx_xxx_xx.ToList();

                Dictionary<Guid, string> contents = new Dictionary<Guid, string>();
                foreach (Guid id in Document.__xxx_xx_x_________x_x_)
                {
                    contents[id] = Document._xx_xx____xx_x_______x(id);
                }

                Document._____x_x______xx_x___xx_();

                foreach (IAttachmentSource source in sources)
                {
                   if (contents.ContainsKey(source.Id))
                    {
                        Document.___x__xxxxxxxxx__x_x_xx(0, source.Id);
                        Document._x_x_xxxxx______x_xxxxxx(source.Id, 
                            contents[source.Id]);
                    }
                }
                isUpdating = false;
                footerQueue.
                    __xxxxxxxx_xx_x__x_x_x(FooterKey, FooterValue);
            }
        }

        /// <summary>
        /// Re-renders only the thoughts whose MatchesFilter result differs from matchStates,
        /// passing the id listed before each; non-thought sources are left as they are.
        /// </summary>
        public void RefreshMatches()
        {
            toDoListControl._xxx_x_xx__x_xx_x__x_xx_();
            var sources =
                SourceFilter.__x_xxx_x__xx__xx_xxx_xx.ToList();
            for (int i = 0; i < sources.Count; i++)
            {
                var source = sources[i];
                if (source is WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_)
                {
                    var thought 
                        = source as WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_;
                    bool matches 
                        = MatchesFilter(thought.Id);
                    if (matchStates[thought.Id] 
                        != matches)
                    {
                        Guid? previousId = i <= 0 
                            ? default(Guid?) 
                            : sources[i - 1].Id;
                        ApplySource(thought, true, true, previousId);
                    }
                }
            }
        }

        /// <summary>
        /// Fails a missing or forgotten thought, then a type mismatch when TypeFilter is set; with
        /// tags, one shared tag is enough. For example, TagFilter {A, B} passes a thought tagged
        /// {B} and fails one tagged {C}, and an empty TagFilter passes every thought that got this
        /// far.
        /// </summary>
        private bool MatchesFilter(Guid thoughtId)
        {
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought 
                = BrainModel
                .____x_x_xxxxxx____xx_(thoughtId).Thought;
            if (thought == null)
            {
                return false;
            }
            if (thought.ForgottenDateTime != null)
            {
                return false;
            }
            if (TypeFilter != null)
            {
                System.Guid? typeId =
                    thought.TypeId;
                System.Guid? wantedTypeId =
                    TypeFilter;
                if (typeId != wantedTypeId)
                {
                    return false;
                }
            }
            if (TagFilter.Count > 0)
            {
                List<Guid> tagIds 
                    = BrainModel.
                    ___xx__xxx____xx_x_x___(thought.Id, false, true).Data._xx_x__x__xxxx__x__x____
                    .Select(tag 
                        => tag.Id).ToList();
                foreach (Guid tt in TagFilter)
                {
                    if (tagIds.Contains(tt))
                    {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes emptyMarker under the lock with isUpdating set, so the write is not taken as an
        /// edit; the section itself stays in the document.
        /// </summary>
        private void ClearSource(Guid sourceId)
        {
            lock (syncRoot)
            {
                try
                {
                    isUpdating = true;
                    //尝试移除之前存储的数据
                    Document._x_x_xxxxx______x_xxxxxx(
                        sourceId, emptyMarker);
                    return;
                }
                finally
                {
                    isUpdating = false;
                }
            }
        }

        /// <summary>
        /// Skips a source with a queued edit, or when there is no Document. Otherwise, under the
        /// lock with isUpdating set, it blanks a section leaving the list, inserts and fills a new
        /// section after previousId (or after the footer id when there is none), or rebuilds a
        /// listed one and writes only changed text. Both flags false throws, which RefreshSource
        /// and RefreshMatches never pass.
        /// </summary>
        private void ApplySource(
            IAttachmentSource source, bool inList,
            bool shouldList,
            Guid? previousId)
        {
            var id = source.Id;
            
            if (pendingLineKeys.Any(key 
                => key.StartsWith(id.ToString() + DecodeString("å", ""))))
            {
                return;
            }
            if (Document == null)
            {
                return;
            }
            lock (syncRoot)
            {
                try
                {
                    isUpdating = true;
                    // Stamped before writing, so TryUpdateSourceLine accepts edits made against
                    // this render.
                    lastWriteTimes[id] = DateTime.UtcNow;
                    // A source leaving the list is stored as not matching.
                    bool matches
                            = shouldList && MatchesFilter(id);
                    matchStates[id] = matches;
                    int remaining = 0;//计数
                    int top = 0;
                    if (inList 
                        && !shouldList)
                    {
                        Document
                            ._x_x_xxxxx______x_xxxxxx(id, emptyMarker);
                    }
                    else if (!inList & shouldList)
                    {
                        // An existing section with this id is reused rather than inserted twice.
                        if (!Document._______x_xx____xxxx_x_x_(id))
                        {
                            if (previousId.HasValue)
                            {
                                Document._xx__xx_xxxx___x___xx_xx(
                                    previousId.Value, 0, id);
                            }
                            else
                            {
                                Document._xx__xx_xxxx___x___xx_xx(
                                    Document._x___x_xxx_x__x_x____x__, 0, id);
                            }
                        }
                        // A listed source that fails MatchesFilter keeps its section but shows
                        // only emptyMarker, so its remaining count stays 0.
                        string content = matches 
                            ? BuildSourceContent(source, out remaining, out top)
                            : emptyMarker;
                        Document._x_x_xxxxx______x_xxxxxx(
                            id, content);
                    }
                    else if (inList & shouldList)
                    {
                        string content = matches
                            ? BuildSourceContent(source, out remaining, out top) 
                            : emptyMarker;
                        if (Document._xx_xx____xx_x_______x(id) != content)
                        {
                            Document._x_x_xxxxx______x_xxxxxx(id, content);
                        }
                    }
                    else
                    {
                        throw new Exception("出现错误");
                    }
                    remainingCounts[id] = remaining;
                    footerQueue.
                        __xxxxxxxx_xx_x__x_x_x(FooterKey, FooterValue);
                    return;
                }
                finally
                {
                    isUpdating = false;
                }
            }
        }

        /// <summary>
        /// Sum of remainingCounts, or 0 when no source has been applied yet.
        /// </summary>
        private int TotalRemaining
        {
            get
            {
                int total = 0;
                foreach (int count 
                    in remainingCounts.Values)
                {
                    total += 
                    count;
                }
                return total;
            }
        }
    }
}
