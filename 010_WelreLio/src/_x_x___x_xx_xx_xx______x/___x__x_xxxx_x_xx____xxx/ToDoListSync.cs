/*
 * Keeps a list of display lines in step with stored thoughts, in both directions. Refresh runs in
 * the background and sends each id through UpdateThought and UpdateSignalLine, which build a
 * line's display text with BuildSignalText and MarkLine. User edits go the other way: OnLineEdited
 * queues them, and ProcessLineEdit rebuilds the stored line through ApplyToLine and hands it to
 * Brain, unless the stored text changed after the last sync. Shared state ties the paths together:
 * _isUpdatingList hides the class's own list writes from the edit handler, _pendingEdits keeps
 * queued edits from being overwritten, and _lastSyncTimes, _qualifiedStates and _openCounts feed
 * the staleness check, filter re-checks and status line. Initialize, called by the constructor,
 * must run before the rest, because it builds the throttles and Filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace WelreLio._x_x___x_xx_xx_xx______x.___x__x_xxxx_x_xx____xxx
{
    using Util = WelreLio._xxx_x_x_xxx__xxxx__x_xx;
    using Logging = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
    using LogText = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx;
    using Model = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
    using AttachmentSource = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.IAttachmentSource;
    using Thought = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__;
    using ThoughtBase = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x;
    using ViewMode = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_x_x_xx_x____x___xx_x;
    using NoteKind = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__;
    using Translations = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x;
    using Filtering = WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.__xx__xxxx_x___x_xxx_xx_;
    using IxlerioText = Ixlerio.____x_x_xxxxxx___x_x;
    using IxlerioView = Ixlerio.__x___x_xx_x_x_xxxx_xxx_;
    using LineEdit = Ixlerio.____x_x_xxxxxx___x_x._x___x_xx_x_x_xxx_xxx_xx;
    using TextList = Ixlerio.____x_x_xxxxxx___x_x._xxxxxxx_______x_xx_;
    using TextPosition = Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx;
    using TextParser = Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x;
    using MarkerType = Ixlerio.__xx__x_x_xxxx__x__x_xx_;

    /// <summary>
    /// All list writes happen under _syncLock with _isUpdatingList set, so OnLineEdited ignores
    /// text the class itself writes.
    /// </summary>
    public class ToDoListSync
    {
        /// <summary>
        /// Source of Brain, Settings and the view; every member except BrainId dereferences it
        /// without a null check.
        /// </summary>
        private IToDoListControl _toDoListControl;

        /// <summary>
        /// Built in Initialize with LineEditDelay and ProcessLineEdit as its callback; OnLineEdited
        /// submits edits to it under a per-line key.
        /// </summary>
        private Util.__x_x__x__x__xxxxx__x___<LineEdit> _lineEditThrottle;

        private const int LineEditDelay = 500;

        /// <summary>
        /// Built with StatusDelay and UpdateStatusLine; every status refresh goes through it with
        /// the same StatusKey, so callers only request an update.
        /// </summary>
        private Util.__x_x__x__x__xxxxx__x___<string> _statusThrottle;

        private const int StatusDelay = 250;

        /// <summary>
        /// True only while the background body of Refresh runs; UpdateStatusLine reads it to pick
        /// the status text.
        /// </summary>
        private bool _isRefreshing;

        /// <summary>
        /// Built in Initialize from the Brain that exists at that moment, using PrimaryPattern;
        /// UpdateThought, RebuildList and ReevaluateFilter read its item list to decide which
        /// thoughts are shown and in what order.
        /// </summary>
        public Filtering.__xxxx__xx_xx__xx___xx__ Filter;
        /// <summary>
        /// Backing field for DisplayMode; Initialize loads it from Settings so the setter's side
        /// effects do not run at start-up.
        /// </summary>
        private ViewMode _viewMode;

        /// <summary>
        /// Holds 15, the same value OnSignalListClicked compares against with a literal.
        /// </summary>
        public const int ClickMargin = 15;
        /// <summary>
        /// Set during the class's own writes to SignalList so that OnLineEdited returns at once and
        /// does not treat them as user edits.
        /// </summary>
        private bool _isUpdatingList;
        /// <summary>
        /// When set, IsQualified rejects thoughts with any other TypeId, and UpdateStatusLine picks
        /// its filtered empty-list message.
        /// </summary>
        public System.Guid? TypeIdFilter;
        /// <summary>
        /// Keys are thought id, a separator and a line number; UpdateSignalLine matches them by id
        /// prefix and skips that thought while any of its edits is still queued.
        /// </summary>
        private System.Collections.Generic.HashSet<string> _pendingEdits = new System.Collections.Generic.HashSet<string>();

        /// <summary>
        /// Time of each thought's last list write in UTC; ApplyToLine rejects an edit if the stored
        /// text is newer. ProcessLineEdit reads this by indexer, so the thought must have passed
        /// through UpdateSignalLine first.
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Guid, System.DateTime> _lastSyncTimes = new System.Collections.Generic.Dictionary<System.Guid, System.DateTime>();
        /// <summary>
        /// Last IsQualified result per thought as written by UpdateSignalLine; ReevaluateFilter
        /// compares against it by indexer, so each listed thought needs an entry.
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Guid, bool> _qualifiedStates = new System.Collections.Generic.Dictionary<System.Guid, bool>();
        /// <summary>
        /// primaryCount from BuildSignalText per thought, or 0 when its line is cleared or
        /// unqualified; OpenItemCount sums these.
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Guid, int> _openCounts = new System.Collections.Generic.Dictionary<System.Guid, int>();
        /// <summary>
        /// Created per instance from PrimaryPattern; the static strings are set before any
        /// constructor runs, so the pattern is ready. BuildSignalText counts lines matching it.
        /// </summary>
        private readonly System.Text.RegularExpressions.Regex _primaryRegex = new System.Text.RegularExpressions.Regex(PrimaryPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);

        /// <summary>
        /// Checked in BuildSignalText only on lines that the primary pattern did not match, so a
        /// line counts toward one total at most.
        /// </summary>
        private readonly System.Text.RegularExpressions.Regex _secondaryRegex = new System.Text.RegularExpressions.Regex(SecondaryPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly Logging.ILogger Logger = Logging._xxxxxxxxxx_xx_x___xxx_x.GetLogger(Decode("", "\u0090Bµ\u0084Ë"));
        private static readonly string StatusKey = Decode("ssL", "");
        private static readonly string StatusValue = Decode("Õß·", "%\u0095F¶ù");
        private static readonly string PrimaryPattern = Decode("", "\"]ò\u001AêÈ");

        private static readonly string SecondaryPattern = Decode("\u008EÿáÛÒÓÓ(!/)6\u001A\u0012\u001E\u0017{hf*u[UHTº§§é´\u009C\u0094\u008B\u0095\u0092æäýä¾\u009DÚ«Õ&", "ª'O¯\u000B·õ\u009DT\u008BC");

        /// <summary>
        /// Ids from the last Refresh that were not synced because the open-item cap was hit;
        /// UpdateStatusLine reports when any remain.
        /// </summary>
        private System.Collections.Generic.List<System.Guid> _pendingThoughtIds = new System.Collections.Generic.List<System.Guid>();
        /// <summary>
        /// Refresh stops syncing once OpenItemCount reaches this; UpdateStatusLine also shows it in
        /// its message.
        /// </summary>
        private int _maxOpenItems = 1000;

        /// <summary>
        /// Serialises RebuildList, ClearThoughtLine and UpdateSignalLine, which can run on the
        /// Refresh worker and the caller's thread at once.
        /// </summary>
        private object _syncLock = new object();

        /// <summary>
        /// When non-empty, IsQualified accepts only thoughts with at least one of these ids among
        /// their parents.
        /// </summary>
        public System.Collections.Generic.List<System.Guid> ParentFilterIds = new System.Collections.Generic.List<System.Guid>();
        /// <summary>
        /// Text written for hidden or cleared lines; it is the same character GetStoredLineIndex
        /// looks for at the end of index lines.
        /// </summary>
        private readonly string _emptyMarker = "\uF403";


        /// <summary>
        /// Accepts any object but requires it to implement IToDoListControl, throwing
        /// ArgumentException otherwise, then runs Initialize, which reads Brain and Settings from
        /// that control.
        /// </summary>
        public ToDoListSync(object control)
        {
            if (control is not IToDoListControl to_do_list_control) {
                throw new ArgumentException(Decode("¦\u0096EgC\u007FnPcWU0\"<u?\u000C\u0004\u0002\u000C\róîàôÐ\u0093\u0090ØÜ¯©°®Á\u009B\u0087\u0099\u0088ih3xD\u0008@P\u001D02\"<@.:\u001A8ìÆøëëåÂÚÏ°¦¼", "ôËÅl\u0019|÷&<"));
            }

            _toDoListControl = to_do_list_control;
            Initialize();
        }

        /// <summary>
        /// Guid.Empty when there is no control or the control has no brain, so callers can test
        /// without catching.
        /// </summary>
        public System.Guid BrainId
        {
            get
            {
                if (_toDoListControl != null && _toDoListControl.__xxx__xxx_x_xxxx___x__x != null)
                    return _toDoListControl.__xxx__xxx_x_xxxx___x__x._x___x_xx___x_x__xx___x_;

                return System.Guid.Empty;
            }
        }
        /// <summary>
        /// Swaps the control with the same type check but does not call Initialize, so Filter and
        /// the throttles keep what was built from the earlier control.
        /// </summary>
        public void SetControl(object control)
        {
            if (control is not IToDoListControl to_do_list_control) {
                throw new ArgumentException(Decode("X|^NdFEI\u000C.>)\u0005\u0015N\u0016\u0013íùåêêÅÙÛÉøé¿µ´\u0080\u008F\u0087Úqa\u007FbrA\u000CQ_a')v)\u001D\u001B\u0017YÉÓáÑóïÃÂÌü©£\u00A0©\u008D\u0085", ""));
            }

            _toDoListControl = to_do_list_control;
        }

        /// <summary>
        /// Each of these properties reads through the current control on every access, so they
        /// follow SetControl; the null-conditional ones give null before the view exists.
        /// </summary>
        private IxlerioView.IIxlerioWrapperView WrapperView => _toDoListControl._x_x___x_xxxxx______x_x;

        public TextList SignalList => WrapperView?.__x_x______x__xxxx_x_xx?.____x_xx___x____xxx_x_xx;

        private IxlerioView.IIxlerioOrganizer Organizer => WrapperView?.__x_x______x__xxxx_x_xx;

        private __x_xxx_x_xx_xx__x__x_x_ Brain => _toDoListControl.__xxx__xxx_x_xxxx___x__x;

        private ___x___x_x__xxxxx_xxxx Settings => _toDoListControl._xxxx_x_x_xx_x_x_xxx_xxx;

        /// <summary>
        /// Creating new throttles replaces any earlier ones, so calling this again drops whatever
        /// they held; Filter is rebuilt on the current Brain.
        /// </summary>
        public void Initialize()
        {
            _lineEditThrottle = new Util.__x_x__x__x__xxxxx__x___<LineEdit>(LineEditDelay, ProcessLineEdit, false);
            _statusThrottle = new Util.__x_x__x__x__xxxxx__x___<string>(StatusDelay, UpdateStatusLine, false);

            var wrapper = new Filtering.__x_xx__xx_xxxx_xx_x_(new Filtering._x_x_xxxxx____x_xxx___(Filtering._x__x_____xxxxx__xx__x__._xxxx___xx_xxx_x__x__xx_, Filtering._____xx_xxx__xxxx____xx.__xx_xx_x_xx__xx__x__xx_, PrimaryPattern));
            Filter = new Filtering.__xxxx__xx_xx__xx___xx__(Brain, wrapper, Filtering._xx____x_x_xx_x_x__xx_xx._x__x__x_xx___x____xx___, PrimaryPattern);

            _viewMode = Settings._x_xx_xx_xx__xx____xxxxx;
        }
        /// <summary>
        /// The setter acts only on a real change: it passes the mode's integer value minus one to
        /// the control, sets a filter option by casting 4 for one mode and 1 for every other, and
        /// saves the mode to Settings.
        /// </summary>
        public ViewMode DisplayMode
        {
            get
            {
                return _viewMode;
            }
            set
            {
                if (_viewMode != value)
                {
                    _viewMode = value;
                    _toDoListControl.____x_xx___xx___x_xxx((int)_viewMode - 1);

                    Filter._xxxxx___xx_x_xxxxx_x_ = (Filtering._xx____x_x_xx_x_x__xx_xx)(_viewMode == ViewMode._____xx_xx_xx_xx__x_xx__xx_ ? 4 : 1);
                    Settings._x_xx_xx_xx__xx____xxxxx = _viewMode;
                }
            }
        }
        /// <summary>
        /// Each char is XORed with (seed + 7 * index) % 255, where seed is the sum of the first
        /// four key chars cast to char. With key codes 1, 2, 3, 4 the seed is 10, so chars 0, 1, 2
        /// are XORed with 10, 17, 24. XOR undoes itself, so the same routine maps text both ways;
        /// key must have at least four chars.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var asChar = encoded.ToCharArray();
            for (var iDx = 0; iDx < asChar.Length; iDx++)
                asChar[iDx] = (char)(asChar[iDx] ^ ((seed + iDx * 7) % 255));

            return new string(asChar);
        }
        /// <summary>
        /// Both calls are null-conditional, so this does nothing while the view is missing.
        /// </summary>
        public void ClearLists()
        {
            SignalList?._xxxx_xx__x_xxxx____x__x();
            Organizer?._x__xx_xx_x___xx_xxxx_();
        }

        /// <summary>
        /// Returns at once; the work runs on a thread-pool task, so the list updates happen off the
        /// caller's thread and rely on _syncLock.
        /// </summary>
        public void Refresh()
        {
            Task.Run(() =>
            {
                try
                {
                    var stopwatch = new System.Diagnostics.Stopwatch();
                    stopwatch.Start();
                    _isRefreshing = true;
                    // Requests a status update that shows the refreshing state; the finally block
                    // asks again once the flag is cleared.
                    _statusThrottle._x____xx_xxx_x_xx_x___(StatusKey, StatusValue);
                    // Fetches at most 10000 entries over the whole DateTime range in a fixed view
                    // mode; the elapsed time is logged right after.
                    var pDefs = Brain.__x_____xxxx____x_xxxx_(System.Guid.NewGuid(), Model._x____xxxxxxxx_xxx__.__x__xxx_xxx_, "", 0, DateTime.MinValue, DateTime.MaxValue, default(Model._x__x_____xx_xxxx_xxxx__), 10000, ViewMode._____xx_xx_xx_xx__x_xx__xx_, Model.____x_xxxxxxx________x_.____xxxxxxx________x_, "");
                    Logger._xx_xxx_xxx__x__xx____x(LogText.__xxx__xxx_xx______xx__(Decode("gR.=(>)\u0017K\u0005\u0010ôï®ûó×ÏÂ\u0098Í£¹¦²\u0087\u009F\u0095\u0093Þoc4", "\\ù\tÓÞ") + $"{stopwatch.ElapsedMilliseconds}"));

                    if (pDefs._x_xx_x__xx_xxx__xx_x())
                    {
                        // signal processing
                        _pendingThoughtIds = pDefs._xxx_x_xx__x_xx_x_xxxxx_;
                        // Counts synced ids so that RemoveRange drops exactly those from the
                        // front. With 1500 ids and the cap reached after 1000, the last 500 stay
                        // in _pendingThoughtIds for the status line.
                        var count_processed = 0;
                        foreach (var signalid in _pendingThoughtIds) {
                            SyncThought(signalid);
                            count_processed = count_processed + 1;
                            // Checked after each sync, since SyncThought can raise OpenItemCount
                            // through BuildSignalText's counts.
                            if (OpenItemCount >= _maxOpenItems) {
                                break; }
                        }
                        _pendingThoughtIds.RemoveRange(0, count_processed);
                        Logger._xx_xxx_xxx__x__xx____x(LogText.__xxx__xxx_xx______xx__(Decode("", "6fÓéË¨®Âh\u0092ä\u0007") + $"{count_processed}" + Decode("", "") + $"{stopwatch.ElapsedMilliseconds}" + Decode("\r\n", "g\u0085òC°¿¡\u008Cv°Blm") + $"{_pendingThoughtIds.Count}" + Decode("¿ÔÈÙÚ«§¹¹¹Ë", "ýínEóWêûò")));
                    } else {
                        Logger._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(Decode("¦\u0086\u0087\u0099\u0099`+fv\0UKAN*/'=\u007F\u0012\u0005\u001B\u000Eåáää¾ÒÅÇÒá¦\u00A0¢¸\u0097Ë\u0094\u0096s({y=@D\u0012U)4:u5\r\u0003\u0005\u0011\u001EêäîúÖÀßÙ", "XÙ]Qìw")));
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is logged instead of thrown, since the task is not awaited and
                    // an exception would go unseen.
                    Logger._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(Decode("þºªµ§ª\u008C\u0083\u009DÚuay{{\u0005H\\S//o4<\u0007\0\u0015\u000Bïòàñ¼ÖÚÕÙË£í»½Â\u009D\u009F×\u009Ai-xrQ]\n=", "%&k\u0005º'-Í49¼ ") + $"{ex}"));
                }
                finally
                {
                    _isRefreshing = false;
                    _statusThrottle._x____xx_xxx_x_xx_x___(StatusKey, StatusValue);
                }
            });
        }

        /// <summary>
        /// Uses the ids currently in SignalList, not Filter's list, so the status entry's id may be
        /// included too.
        /// </summary>
        public void ExpandAll()
        {
            foreach (var signalid in SignalList._xxxx____xxxx__x_xxxx_x_)
                Organizer.____x_xxx___________x___(signalid);
        }

        public void CollapseAll()
        {
            foreach (var signalid in SignalList._xxxx____xxxx__x_xxxx_x_)
                Organizer._x_xx_xxx_x_xx__(signalid);
        }

        /// <summary>
        /// Clicks whose X is under 15 return after the control call, before any location lookup.
        /// </summary>
        public void OnSignalListClicked(object sender, IxlerioView._x_x_xxx_xx__xx__x_x_xx e)
        {
            _toDoListControl._xxxx_______x_xx___x____();
            if (e.___xxxxx____________xx < 15f)
                return;

            // Turns the pointer into the nearest text position; both branches below start from it.
            var nearestLoc = Organizer._xxxxx_xxxxx_xxx_____xxx(
                new SkiaSharp.SKPoint(e.___xxxxx____________xx, e._x___x___xx_x_xx_____x_x), false);

            string after_signaltext, current_word;
            TextPosition word_start, word_end;
            bool handled;

            // no ctrl-key, just jump to clicked location
            if (!Brain.___x_x_x_x_____x__x_()) {
                // The out values are checked only for emptiness; when either is empty, the event's
                // flag is set to false.
                Organizer._xxxxx___x__x__xx__xx_x(
                    nearestLoc, out after_signaltext, out current_word, out word_start, out word_end, out handled);
                if (string.IsNullOrEmpty(after_signaltext) || string.IsNullOrEmpty(current_word)) {
                    e.___x_xxxx_____x_x___xx_x = false;
                }
                return;
            }

            // ctrl-key 

            var cline = nearestLoc.__xxx__xxxx_xx_xxxxx_x;
            // An empty line skips the marker handling, so the event's flag stays unchanged.
            var ctext = SignalList._x_x_xxxxx___x_____x__x(cline);
            int curX, secondCommaX;
            MarkerType foundType = default;
            string foundText = default;
            if (ctext.Length > 0) {
                // Clamps the column to the last char, so a click past the end of the line counts
                // as being on it.
                curX = Math.Min(ctext.Length - 1, nearestLoc.__xx___xxxxxx___xx__xxx);
                // special case: if on a marker delimiter, complete the marker
                secondCommaX = TextParser._x_x_x_x__xxx___xxx_x_x_(ctext, ref foundType, ref foundText);
                if (foundType == MarkerType.__xx_xxx____x__x__x____ || foundType == MarkerType.___xx_xx_x___x__x__x___) {
                    // Acts only when the cursor is on one of the two chars just before
                    // secondCommaX. With secondCommaX 7, columns 5 and 6 qualify, and chars 5 and
                    // 6 are replaced by the chosen sign text.
                    if ((curX == secondCommaX - 2) || (curX == secondCommaX - 1)) {
                        var naux = new TextPosition(cline, secondCommaX - 2);
                        var aux = new TextPosition(cline, secondCommaX);
                        string sign = foundType == MarkerType.__xx_xxx____x__x__x____
                            ? Decode(",.", "ák&\u0093â\u008FØú¤")
                            : Decode("V¢", "");
                        Organizer._____xx_xx_xxxx__xxxx(
                                sign, naux, aux, out handled, true);
                        e.___x_xxxx_____x_x___xx_x = true;
                    }
                }
            }
        }

        /// <summary>
        /// The key joins thought id and line number, so repeated edits on one line share a throttle
        /// entry while other lines queue on their own.
        /// </summary>
        public void OnLineEdited(object sender, LineEdit e)
        {
            if (_isUpdatingList)
                return;
            var cline = e.___xxxx____x_x_x___xxxx.__xxx__xxxx_xx_xxxxx_x;
            var sguid = SignalList.___x__xxx____xxx__xx___x(cline);
            // That id is the one UpdateStatusLine writes to, so edits there are never sent back.
            if (sguid == SignalList._xx___x____x__x_xx______)
                return;
            var temp_mark = sguid.ToString() + Decode("H", "³ñöÕwL¯%\u0086Âön") + cline.ToString();
            _lineEditThrottle._x____xx_xxx_x_xx_x___(temp_mark, e);
            _pendingEdits.Add(temp_mark);
        }
        /// <summary>
        /// Runs when the throttle releases an edit. It rebuilds the stored line from the edited
        /// display line, or resyncs the thought from storage when ApplyToLine refuses because the
        /// stored text changed after the last sync.
        /// </summary>
        private void ProcessLineEdit(LineEdit edit)
        {
            var cline = edit.___xxxx____x_x_x___xxxx.__xxx__xxxx_xx_xxxxx_x;
            var sguid = SignalList.___x__xxx____xxx__xx___x(cline);
            // Reads the stored-line index that BuildSignalText wrote on the display line below the
            // edited one.
            var ccolumn = GetStoredLineIndex(cline);
            var temp_mark = sguid.ToString() + Decode("\u0014", "") + cline.ToString();
            // Removes the queued key first, so the SyncThought call below is not blocked by
            // UpdateSignalLine's pending-edit check.
            _pendingEdits.Remove(temp_mark);

            if (ApplyToLine(sguid, NoteKind.____xx_x______xx___xx_, ccolumn, _lastSyncTimes[sguid],
                cmdtext =>
                {
                    var edited = SignalList._x_x_xxxxx___x_____x__x(cline);
                    int start = edited.IndexOf('\uF400');
                    if (start == -1)
                        throw new Exception(Decode("\u001B7\"\u0008\u001B\u001B\u0018ðÙôûëÏÂÚï\u00AD®·»»¦\u0084\u0092\u0088cjdrl\u0005AZI2!!1}\u0005\u001FR\nôæüá", "*pcT=\\b\n\n¥"));
                    start++;
                    int end = edited.IndexOf('\uF400', start);
                    if (end == -1)
                        throw new Exception(Decode("ò¬\u008B¿¢°\u0081\u009F\u00A0\u009Fa}yxpqCT]--\u000C><\u0016\n\u0011\råõ®øõÐÙØÖØæ¬\u00A0û\u0087\u0087\u0094", "Ôüøðî\u0097\u009Fet¦Ñ"));
                    var content = edited.Substring(start, end - start);
                    var marker = edited.Substring(start - 3, 2);

                    MarkerType foundType = default;
                    string foundText = default;
                    int markerEnd = TextParser._x_x_x_x__xxx___xxx_x_x_(cmdtext, ref foundType, ref foundText);
                    markerEnd -= 2;
                    var head = "";
                    if (markerEnd > 0)
                        head = cmdtext.Substring(0, markerEnd);
                    return head + marker + content;
                }))
            {
                // Records the write time, so the next edit is checked against this save rather
                // than the earlier sync.
                _lastSyncTimes[sguid] = DateTime.UtcNow;
                return;
            }

            Logger._xx_x___xx__xxx____x(LogText.__xxx__xxx_xx______xx__(Decode("\u0008\u000B\u000FQ\u0016\u0010òè´ìÃÚ\u0090ÚÑ¡¥µ³\u0084\u008CÏ\u0097\u009Bqia:U@J\u0016I+k66@\u000E\u001A\u0010\u0011£ýðë¿ÓÝÐÚ¶¬´÷óÅ\u0099\u0083\u009Ec}yyy\u0005_FW,)=/qD\u0008\u001A\u0018îàëæ¼ÎËÕÝ\u009F¯£ô¯\u008DÉ\u0094\u0098Þqdxw\u0002KU\u0017R*?'t", "")));
            SyncThought(sguid);
        }

        /// <summary>
        /// Makes one read and at most one write: when the stored time is not later than lastSync,
        /// line lineIndex of the '\n'-split text goes through transform, and the parts are rejoined
        /// and passed back to Brain. lineIndex must be a valid index into the split text.
        /// </summary>
        private bool ApplyToLine(System.Guid thoughtId, NoteKind kind, int lineIndex, System.DateTime lastSync, System.Func<string, string> transform)
        {
            string text;
            System.DateTime signal_time;
            string[] signal_parts;
            string sender_prefix;

            // skip the edit if the text changed after the last sync
            text = Brain._xxx_x_xxxxxx__xx___xx__(thoughtId,
                    kind, out sender_prefix, out signal_time, false); 
            // An equal timestamp still counts as unchanged; only a strictly newer stored text
            // rejects the edit.
            if (signal_time > lastSync)
                return false;

            // replace the edited line
            signal_parts = text.Split(new[] { '\n' });
            signal_parts[lineIndex] = transform(signal_parts[lineIndex]);
            text = string.Join(Decode("\u0081", ""), signal_parts);
            Brain.__x_xxx_xxx__xx_x__xx___(thoughtId, kind, text, false);
            return true;
        }
        private int GetStoredLineIndex(int line)
        {
            var ctext = SignalList._x_x_xxxxx___x_____x__x(line + 1);
            if (!ctext.EndsWith("\uF403"))
                return -1;
            ctext = ctext.Remove(ctext.Length - 1);
            int column = -1;
            int.TryParse(ctext, out column);
            return column;
        }
        /// <summary>
        /// SyncThought runs the filter predicate again; RefreshThought keeps the thought shown or
        /// hidden as Filter's list already has it.
        /// </summary>
        public void SyncThought(System.Guid thoughtId)
        {
            UpdateThought(thoughtId, true);
        }

        public void RefreshThought(System.Guid thoughtId)
        {
            UpdateThought(thoughtId, false);
        }

        private void UpdateThought(System.Guid thoughtId, bool evaluateFilter)
        {
            var _thought = Brain._x_xx_xx__xxx_xxx_x__x_x(thoughtId);

            // A thought that no longer exists has its line set to _emptyMarker if it still has an
            // entry, rather than being removed.
            if (_thought == null) {
                // check if signal has been deleted
                if (SignalList._xxx_xx_x_xx__xxx___xxx_(thoughtId)) {
                    ClearThoughtLine(thoughtId); }
                return;
            }

            bool is_displayed = Filter.____x___xx__x_xx_____x_.Any(item => item.Id == thoughtId);
            // The line is touched only if the thought is or should be shown; when neither holds
            // nothing is written, which keeps UpdateSignalLine's last branch from being reached.
            bool should_displayed = evaluateFilter ? Filter.___xx_xxxxxx__x_xx_x_x_(_thought) : is_displayed;
            if (is_displayed || should_displayed) {
                Guid? followGuid = null;
                if (should_displayed) {
                    // The anchor is the thought just before it in Filter's order. In [A, B, C], C
                    // follows B; A, or a thought missing from the list, gets null and is placed
                    // after the status entry's id.
                    var displayedIds = Filter.____x___xx__x_xx_____x_.Select(item => item.Id).ToList();
                    var index_of_parent = displayedIds.IndexOf(thoughtId);
                    if (index_of_parent > 0) {
                        followGuid = displayedIds[index_of_parent - 1]; }
                }
                UpdateSignalLine(_thought, is_displayed, should_displayed, followGuid);
            }
        }
        /// <summary>
        /// Snapshots every line's text by id, clears the list, then adds back only thoughts in
        /// Filter's list that already had text. Thoughts that were never listed are not added here;
        /// they need UpdateThought.
        /// </summary>
        public void RebuildList()
        {
            lock (_syncLock)
            {
                _isUpdatingList = true;

                var torrents = Filter.____x___xx__x_xx_____x_.ToList();

                var texts = new Dictionary<Guid, string>();
                foreach (var signalId in SignalList._xxxx____xxxx__x_xxxx_x_)
                    texts[signalId] = SignalList._x_______xx_x___xxx__xx_(signalId);

                SignalList._xxxx_xx__x_xxxx____x__x();

                foreach (var _thought in torrents)
                {
                    if (texts.ContainsKey(_thought.Id))
                    {
                        SignalList.__x_xxxx_xx_x_x_____xxxx(0, _thought.Id);
                        SignalList.____x__x_x_x__x__x_x___x(
                            _thought.Id, texts[_thought.Id]);
                    }
                }
                // Cleared without a finally, so an exception above would leave OnLineEdited
                // ignoring every edit.
                _isUpdatingList = false;

                _statusThrottle._x____xx_xxx_x_xx_x___(StatusKey, StatusValue);
            }
        }

        /// <summary>
        /// Runs IsQualified again for each Thought in Filter's list and redraws only those whose
        /// result differs from the value cached by UpdateSignalLine.
        /// </summary>
        public void ReevaluateFilter()
        {
            _toDoListControl._xx_xx__x_xx________x_xx();

            var items = Filter.____x___xx__x_xx_____x_.ToList();
            for (var iDx = 0; iDx < items.Count; iDx++)
            {
                var itm = items[iDx];
                if (itm is Thought)
                {
                    var torrent = (itm as Thought);
                    var qualified = IsQualified(((ThoughtBase)torrent).Id);
                    if (_qualifiedStates[((ThoughtBase)torrent).Id] != qualified)
                    {
                        var _thought = torrent;
                        var should_displayed = true;
                        var follow = true;
                        // Both flags are passed as true, so UpdateSignalLine takes its
                        // shown-and-should-show branch and rewrites the text only if it differs.
                        Guid? followGuid = iDx > 0 ? items[iDx - 1].Id : null;
                        UpdateSignalLine(_thought, should_displayed, follow, followGuid);
                    }
                }
            }
        }
        /// <summary>
        /// Checks run in order, so a forgotten thought fails before the type or parent filters.
        /// With parent filters set, a single matching parent id is enough; with no filters every
        /// live thought passes.
        /// </summary>
        private bool IsQualified(System.Guid thoughtId)
        {
            var thought = Brain.___xx__x_xx___xxx___x_x_(thoughtId).Thought;
            if (thought == null)
                return false;

            if (thought.ForgottenDateTime.HasValue)
                return false;

            if (TypeIdFilter.HasValue) {
                if (thought.TypeId != TypeIdFilter) {
                    return false; }
            }

            if (ParentFilterIds.Count > 0) {
                var parentIds = Brain._xx_xx_x_xx_xxx_x__x(
                    ((ThoughtBase)thought).Id, false, true).Data
                    ._xxxxx__xxx_x____x_xxxx_.Select(parent =>
                        ((ThoughtBase)parent).Id).ToList();
                foreach (var parentFilterId in ParentFilterIds)
                {
                    if (parentIds.Contains(parentFilterId))
                        return true;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes _emptyMarker under the lock and the update flag, the same way UpdateSignalLine
        /// hides lines, so the edit handler does not react.
        /// </summary>
        private void ClearThoughtLine(System.Guid thoughtId)
        {
            lock (_syncLock)
            {
                try
                {
                    _isUpdatingList = true;
                    SignalList.____x__x_x_x__x__x_x___x(thoughtId, _emptyMarker);
                }
                finally
                {
                    _isUpdatingList = false;
                }
            }
        }

        /// <summary>
        /// Picks one of three writes from the flag pair: shown but no longer wanted clears the
        /// line; wanted but not shown makes an entry if needed and sets its text; both set rewrites
        /// only when the text differs. Both false throws. It also records sync time, qualification
        /// and open count.
        /// </summary>
        private void UpdateSignalLine(AttachmentSource source, bool isDisplayed, bool shouldDisplay, System.Guid? previousId)
        {
            // this function is to sync the signals, please don't put anything that is not signal related maintenance that could slow it down
            //
            if (_pendingEdits.Any(key => key.StartsWith(source.Id.ToString() + Decode("Â", "|f\u008A\u008BO¯Èùo"))))
                return;

            // These two checks sit outside the lock, so a skipped call leaves sync time, qualified
            // state and open count as they were.
            if (SignalList == null) {
                // seldom called - when we start up and interface is not yet contructed
                return; }

            lock (_syncLock)
            {
                try
                {
                    _isUpdatingList = true;
                    _lastSyncTimes[source.Id] = System.DateTime.UtcNow;

                    // An unqualified thought still gets a line, but with _emptyMarker as its text
                    // and an open count of 0.
                    var qualified = shouldDisplay && IsQualified(source.Id);

                    _qualifiedStates[source.Id] = qualified;

                    int openCount = 0, secondaryCount = 0;

                    if (isDisplayed && !shouldDisplay)
                    {
                        SignalList.____x__x_x_x__x__x_x___x(source.Id, _emptyMarker);
                    } else if (!isDisplayed && shouldDisplay)
                    {
                        // verify this item has an entry in the signal list
                        // it might not have one yet because we are syncing the signal list while adding it
                        // in that case we will need to add a placeholder entry
                        if (!SignalList._xxx_xx_x_xx__xxx___xxx_(source.Id))
                        {
                            // New entries go after previousId when there is one, or after the
                            // status entry's id, so the line lands next to its neighbour in
                            // Filter's order.
                            if (previousId.HasValue)
                                SignalList.___x_x_xxx__x_x__xx__x_(
                                    previousId.Value, 0, source.Id);
                            else
                                SignalList.___x_x_xxx__x_x__xx__x_(
                                    SignalList._xx___x____x__x_xx______, 0, source.Id);
                        }

                        // change text
                        var newText = qualified
                            ? BuildSignalText(source, out openCount, out secondaryCount)
                            : _emptyMarker;
                        SignalList.____x__x_x_x__x__x_x___x(source.Id, newText);
                    } else if (isDisplayed && shouldDisplay)
                    {
                        var newText = qualified
                            ? BuildSignalText(source, out openCount, out secondaryCount)
                            : _emptyMarker;

                        if (SignalList._x_______xx_x___xxx__xx_(source.Id) != newText)
                        {
                            SignalList.____x__x_x_x__x__x_x___x(source.Id, newText);
                        }
                    } else
                    {
                        throw new Exception(Decode("", "k\u008DoäÆ\u000Bµ"));
                    }

                    // Written in every branch, so a cleared line gives 0 and OpenItemCount drops
                    // at once.
                    _openCounts[source.Id] = openCount;

                    _statusThrottle._x____xx_xxx_x_xx_x___(StatusKey, StatusValue);
                }
                finally
                {
                    _isUpdatingList = false;
                }
            }
        }

        /// <summary>
        /// Adds up the per-thought counts on every read; Refresh reads it after each sync to
        /// enforce _maxOpenItems.
        /// </summary>
        private int OpenItemCount {
            get {
                var total = 0;

                foreach (var count in _openCounts.Values)
                {
                    total = total + count;
                }

                return total;
            }
        }

        /// <summary>
        /// Builds the whole status text from OpenItemCount, _isRefreshing, the filters and
        /// _pendingThoughtIds, then writes it to the status entry's id. The key argument is not
        /// read.
        /// </summary>
        private void UpdateStatusLine(string key)
        {
            var total = OpenItemCount;

            var string_partcount = Decode("IR[\\¦", "\u001Au\nÐ®Ã");
            var string_partcount_num = total.ToString(Decode("\u0015R", "\u000CI\u008Cyê³2C-\u0096ß¤\u0002"));
            var mapping = Decode("\u000F", "_ ¾ð");

            // The translated word depends only on total == 1, so 0 and 2 share the same form.
            var string_torrentswaiting = string_partcount + string_partcount_num + mapping
                + $"{(total == 1 ? Translations.GetText(Decode("í¯\u0083¡\u0099µ\u0090\u009Eß¬oCaEyMNXVX", "r\u001F?èÓYQ4#¦\u008B3\u0014L"), 0, false)
                    : Translations.GetText(Decode("\04&\u0006<\u001E\rñ¢ÇõåÇÜæØª¯»·\u0087", "$ÆF#ËuÉ\u0097W"), 0, false))}{'\uF401'}";



            if (_isRefreshing) {
                string_torrentswaiting = string_torrentswaiting
                    + Decode("9", "\u009Es\\ª&ñDû²ñ")
    + Translations.GetText(Decode("j*\u0008<\u0016\u0008\u001B\u001BX(ôïóíÉÉÉ", "\u00A0p\r \u0084ö¬¼"), 0, false);
                if (total == 0) 
                    string_torrentswaiting = string_torrentswaiting
                        + Decode("P", "")
                        + Translations.GetText(Decode("´\u0088ª\u009A°mxf7nHZ]U--\u00177*\u0008\t-\u001Eö", ""), 0, false) + "\uF401";
            }
            else
            {
                // With no open items, the message depends on whether TypeIdFilter or
                // ParentFilterIds is active.
                if (total == 0)
                {
                    // nothing needs processing, no torrent signals waiting and no other signals waiting either
                    if (!TypeIdFilter.HasValue && ParentFilterIds.Count == 0)
                        string_torrentswaiting = string_torrentswaiting
                            + Decode("e", "")
                            + Translations.GetText(Decode("k)\t;\u0017\u000B\u001A\u0004Y0êÁòîÂÀÊÅ", "Ï¢âé\u0096\u001CÉ"), 0, false) + "\uF401";
                    else
                        string_torrentswaiting = string_torrentswaiting 
                            + Decode("\u0093", "Ð©¬rI6´")
                            + Translations.GetText(Decode("ÆöäÈâÜÏ·ä\u009F·\u0092\u0087\u0099\u0097\u0093fyFqkNk]W6,\"", ""), 0, false) + "\uF401";
                }

                // Shown only after Refresh stopped at the cap, so the text tells that more ids are
                // waiting.
                if (_pendingThoughtIds.Count > 0)
                {
                    string_torrentswaiting = string_torrentswaiting + Decode("\u0007", "")
                        + Translations.GetText(Decode("*êÈüÖÈÛÛ\u0098î«¦·\u0096\u008C\u0083\u008B\u0087¨kO}jaUK}U'.46", "xøâ*#\"ô"), new[] { _maxOpenItems.ToString(Decode("\u0019n", "")) })
                        + Decode("\u007Fd .\u0018\u0004\nK_âäüí\u008DÔÇÏÙùýáýýÏ×", "x\u0095½yå\u0097ÉÂë")
                        + $"{'\uF401'}";
                }
            }

            // A failed write is logged and dropped, since this runs from the throttle callback.
            try {
                SignalList.____x__x_x_x__x__x_x___x(SignalList._xx___x____x__x_xx______, string_torrentswaiting);
            } catch (Exception ex) {
                Logger._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(Decode("\u001B\u001D\u000F\u0016\nõáàø½ÑÛÖØ´®\u00A0²ü·\u0085µ\u0097Ln}a&)", "") + $"{ex}"));
            }
        }

        private string BuildSignalText(AttachmentSource source, out int primaryCount, out int secondaryCount)
        {
            primaryCount = secondaryCount = 0;

            var sender_prefix = Brain._xxx_x_xxxxxx__xx___xx__(source.Id,
                              source is Thought ? NoteKind.____xx_x______xx___xx_ : NoteKind.____xx_xxx_x_x__xx__x__, out var dummy_0, out var dummy_1, false);
            var after_signaltext = new TextList(IxlerioText.__x___x_x___x_______x__x.__xxxx_x_xxxxxx_x_xx__, false);

            after_signaltext.____x__x_x_x__x__x_x___x(after_signaltext._xx___x____x__x_xx______, sender_prefix);

            // locate first parent
            var count_torrents = 0;

            // plainText holds the header and all earlier kept lines; it is passed in when each new
            // line is processed.
            var plainText = new System.Text.StringBuilder();
            var sb2 = new System.Text.StringBuilder();

            // search for parents and barcodes that are written in below or after signal completion marker
            for (var iDx = 0; iDx < after_signaltext._x_x_x__x__xx_x_xxx_x___; iDx++)
            {
                var ss = after_signaltext._x_x_xxxxx___x_____x__x(iDx);
                // The secondary pattern is tried only when the primary one fails, so a line is
                // never counted in both totals.
                var regexMatch = _primaryRegex.IsMatch(ss) && !TextParser._x_xx___x__x__x__xx_x___(ss);
                var secondaryMatch = !regexMatch && _secondaryRegex.IsMatch(ss) && !TextParser._x_xx___x__x__x__xx_x___(ss);
                if (regexMatch) {
                    primaryCount = primaryCount + 1; }
                if (secondaryMatch) {
                    secondaryCount = secondaryCount + 1; }

                if (regexMatch || secondaryMatch) {

                    if (count_torrents == 0)
                    {
#pragma warning disable CS0618 // Type or member is obsolete
                        // Only Thought sources get parent text; any other source gets an empty
                        // string in the header.
                        var parentText = (source is Thought ? Brain._____x_x_xxxxx_xx_x__x(source as Thought, (string)null, false) : "");
#pragma warning restore CS0618 // Type or member is obsolete
                        plainText.Append(Decode("çèñù»", "") + TextParser._xxx__xx_x__xx_xxx__xx__(source.____xxxx____xx___x_xxx_x, true) + Decode("K5", "J1\u0006\u0094") + parentText + Decode("Zp", ""));
                        sb2.Append(Decode("", "å\u0006\u0014¯qm7åZ#ù") + TextParser._xxx__xx_x__xx_xxx__xx__(source.____xxxx____xx___x_xxx_x, true) + Decode(":F", "³óc\\,°") + parentText + Decode(":", "") + $"{'\uF401'}" + Decode("Î", "Ðð\u0095mv"));
                    }

                    var lineText = after_signaltext._x_xxxx__xx__x__xxxx_(iDx, 0, false, false);
                    lineText = __x_x_xxx______xx_x_xx_x.__x___xxx___xxxxx_x____x(lineText, plainText);
                    plainText.Append(lineText + Decode("è", "UÀÉ\u0003#+"));
                    lineText = MarkLine(lineText);
                    sb2.Append(lineText + Decode("\u001A", ""));
                    sb2.Append($"{iDx-1}{'\uF403'}"+ Decode("n", "Ìz\u0093\u0089·(Âe"));
                    count_torrents = count_torrents + 1;
                }
            }

            sb2.Append($"{'\uF403'}");
            return sb2.ToString();
        }

        private string MarkLine(string text)
        {
            // mark begin and end of line with invisble character, so we can detect the end of a text in *he_rd.MoveLineEnd
            text = text.Replace(Decode("|", "g\u0013Ô'Å{þ"), $"{'\uF401'}" + Decode("Ò", ""));
            var parts = text.Split('\n');
            var lastPart = parts[parts.Length - 1];
            MarkerType foundType = default;
            string foundText = default;
            int markerEnd = TextParser._x_x_x_x__xxx___xxx_x_x_(lastPart, ref foundType, ref foundText);
            if (lastPart.Length > markerEnd) // add terminating character if does not exist, only torrents end at their marker
                lastPart = lastPart.Remove(markerEnd) + $"{'\uF400'}" + lastPart.Substring(markerEnd) + $"{'\uF400'}";
            else
                lastPart += $"{'\uF400'}" + $"{'\uF400'}";
            parts[parts.Length - 1] = lastPart;
            return string.Join(Decode("i", "ê\u0092Ê\u001B£<Ü%"), parts);
        }

        /// <summary>
        /// Get ids of all listed thoughts that pass the filter
        /// </summary>
        /// <returns></returns>
        public List<Guid> GetQualifiedThoughtIds()
        {
            // Calls IsQualified, and so Brain, once for each Thought in Filter's list, in that
            // list's order.
            return Filter.____x___xx__x_xx_____x_.Where(item => (item is Thought) && IsQualified(item.Id)).Select(item => item.Id).ToList();
        }
    }
}
