/*
 * Keeps an editable document in step with stored attachment content and writes user edits back to
 * the store. Each source in the collection's list gets one section, built by BuildAttachmentText
 * and MarkLineText from the stored lines that match the primary or secondary pattern, and a status
 * line is written under the document's _xx_xxx__xx____x___xx__ id through the 250 ms status
 * debouncer. Refreshes go from RefreshAttachment to UpdateAttachment, which records each source's
 * refresh time, in-flight flag and item count. User edits go from the change handler through the
 * 500 ms line-edit debouncer to OnLineEdited, which rewrites the stored line only if the store is
 * unchanged since that refresh, so a source must be refreshed before its lines can be saved.
 * _isUpdating and _syncRoot keep the class's own writes from being saved as edits, and a
 * background search feeds matching sources in until 1000 items are counted.
 */
using System;
using Ixlerio;
using WelreLio;
using WelreLio._xxx___x_xxxx_xxxxxx.___xx_x_xx__x_x_xx__x___;
using SkiaSharp;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______;
using System.Text.RegularExpressions;
using WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.____x__x_xxxxxx_x_xxxx_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xx_x___x_x;
using System.Threading.Tasks;
using Ixlerio._x__xx__x_xxxxx_xx______;
using Ixlerio._x______xx__xxxxxxx_xxx;

namespace WelreLio._x_____x_xxxxxx__xx___x._xx___x___x__xxx_xx_x__
{
    public class _x_xx__x__xx__xx_xxxxxxx
    {
        /// <summary>
        /// The control that every property below reads through; _x__xxx_xx__xxxx__x__x replaces it
        /// without rebuilding the debouncers or the collection, which stays bound to the DataStore
        /// it was given.
        /// </summary>
        IToDoListControl _control;
        /// <summary>
        /// Debouncer for user edits, built during initialization with a 500 ms delay and
        /// OnLineEdited as its callback; edits are submitted under a source-id-plus-paragraph key.
        /// </summary>
        WelreLio._xxx______xxxxx_xx__xxx_.____x___xx_xx__xx__x_xx<Ixlerio._x__xx__x_xxxxx_xx______._xxxx_xxx__xxx__xxx_x__> _lineEditDebouncer;
        const int LineEditDelayMs = 500;
        /// <summary>
        /// Debouncer for the status line that calls UpdateStatus after 250 ms; every submission in
        /// this class uses the same _statusKey and _statusArgument.
        /// </summary>
        WelreLio._xxx______xxxxx_xx__xxx_.____x___xx_xx__xx__x_xx<string> _statusDebouncer;
        const int StatusDelayMs = 250;
        /// <summary>
        /// True while the background search runs; UpdateStatus reads it to choose the in-progress
        /// wording instead of the empty-list or pending-results text.
        /// </summary>
        bool _isSearching;
        /// <summary>
        /// Source collection: its ___x_xx__xxx__x_xx_xxxx_ list decides which sources have sections
        /// and in what order, and its _x_xx_xxx_x_xxxx_x_xx__ test decides whether a source should
        /// be shown.
        /// </summary>
        public WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.____x__x_xxxxxx_x_xxxx_x.__x__xx__x_x__xxxxx_xxxx ____x__x__x_x____x__xxxx;
        /// <summary>
        /// Backing field for the mode property, loaded from Settings during initialization.
        /// </summary>
        WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_ _mode;
        /// <summary>
        /// Minimum x coordinate for a tap to be processed by __xxx____xx_x_x_xx_xxxxx; a tap with x
        /// below 15 returns right after the control call.
        /// </summary>
        public const int __x__xx_x____xxx_xxxxxx = 15;
        /// <summary>
        /// Set while this class writes to the document, so _____xx_xxx__xxx__xx__xx drops the
        /// resulting change events instead of treating them as user edits.
        /// </summary>
        bool _isUpdating;
        /// <summary>
        /// Optional type filter: when set, IsInFlight rejects thoughts of any other TypeId, and
        /// UpdateStatus picks a different empty-list message.
        /// </summary>
        public Guid? _x_xxxxx_xxxxxx_xxxx____;
        /// <summary>
        /// Keys of edits submitted but not yet saved by OnLineEdited; UpdateAttachment skips any
        /// source with such a key, so a refresh cannot overwrite text still waiting to be saved.
        /// </summary>
        HashSet<string> _pendingEditKeys = new HashSet<string>();
        /// <summary>
        /// Per-source UTC time of the last UpdateAttachment; TryUpdateStoredLine refuses to write
        /// when the stored content is newer. OnLineEdited indexes this directly, so the source must
        /// have passed through UpdateAttachment first.
        /// </summary>
        Dictionary<Guid, DateTime> _lastRefreshTimes = new Dictionary<Guid, DateTime>();
        /// <summary>
        /// In-flight result recorded by the last UpdateAttachment; ____xx__xxxx_xxx__x_____
        /// compares against it to find sources whose state changed, and needs an entry for each
        /// thought it checks.
        /// </summary>
        Dictionary<Guid, bool> _inFlightStates = new Dictionary<Guid, bool>();
        /// <summary>
        /// Matching-line count per source from BuildAttachmentText, summed by TotalItemCount; a
        /// hidden or not-in-flight source records 0.
        /// </summary>
        Dictionary<Guid, int> _itemCounts = new Dictionary<Guid, int>();
        /// <summary>
        /// Both patterns are compiled, case-insensitive and multiline; the static pattern strings
        /// are initialized before any instance is constructed, so they are already set here.
        /// </summary>
        readonly Regex _primaryLineRegex = new Regex(_primaryPattern,
            RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
        readonly Regex _secondaryLineRegex = new Regex(_secondaryPattern,
            RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
        /// <summary>
        /// Search hits not yet loaded because the item cap was reached; UpdateStatus adds a notice
        /// while any remain.
        /// </summary>
        List<Guid> _pendingSearchResults = new List<Guid>();
        /// <summary>
        /// Item cap checked by the search loop and quoted in the pending-results notice.
        /// </summary>
        int _maxItems = 1000;
        /// <summary>
        /// Lock shared by the document rebuild, ClearAttachment and UpdateAttachment.
        /// </summary>
        object _syncRoot = new object();
        /// <summary>
        /// Content written for a hidden or empty section; the same character ends every line-index
        /// paragraph and closes every built section.
        /// </summary>
        readonly string _emptyContent = "\uF403";
        /// <summary>
        /// Focus ids: when non-empty, IsInFlight accepts a thought only if one of its related items
        /// is in this list.
        /// </summary>
        public List<Guid> __xx_x___xx__x_xxx_xxxxx = new List<Guid>();
        public _x_xx__x__xx__xx_xxxxxxx(object control)
        {
            // Any object not implementing IToDoListControl is rejected with ArgumentException
            // before the debouncers and collection exist.
            var toDoList = control as IToDoListControl;
            if (toDoList == null)
            {
                throw new ArgumentException(DecodeText("ÃñáÃÿÓ²¼\u0087³±\u0094\u008E\u0080ÙbgaeiV^QM/5tu3\u0001\0\u0014\u001B\u000B¦þüô×ÅÔ\u0097Ü\u00A0ì¼¼Á\u009C\u0096\u0086\u0098%EGueGc_N0\u0008=7\u0014\u0015\u0001\u0019", "ÒÑ,Æ\u0083CoùDî"));
            }
            _control = toDoList;
            // Initialization reads DataStore and Settings through _control, so it has to follow
            // the assignment above.
            __x__xx____xxx__xx_x__x_();
        }
        /// <summary>
        /// Id taken from the control's data store, or Guid.Empty when the control or the store is
        /// absent.
        /// </summary>
        public Guid ___x__xx_xx_xxxx__x
        {
            get
            {
                if (_control != null && _control._____x___x_x_xx___xxx != null)
                {
                    return _control._____x___x_x_xx___xxx.___x_x______x_x__x;
                }
                return Guid.Empty;
            }
        }
        /// <summary>
        /// Swaps the control after construction; the debouncers, collection and _mode keep what
        /// initialization gave them.
        /// </summary>
        public void _x__xxx_xx__xxxx__x__x(object control)
        {
            var toDoList = control as IToDoListControl;
            if (toDoList == null)
            {
                throw new ArgumentException(DecodeText("(ìÎþÔöÕÙüÞ®¹µ¥þ\u0086\u0083\u009D\u0089v{etjJ^\t\u001A.*%3>\u0010K\u0001\u0011ïòâñ¼ÁÏ\u0091×Ùæ¹\u00AD«\u0087É¹£\u0091BbXrQ]sXP1><6", "\u0001eOÆp"));
            }
            _control = toDoList;
        }
        Ixlerio._x______xx__xxxxxxx_xxx.IIxlerioWrapperView WrapperView
        {
            get
            {
                return _control._xxx___x__xxxxxx___xx;
            }
        }
        /// <summary>
        /// The null-conditional chain yields null when the wrapper view or organizer is missing,
        /// which UpdateAttachment checks before writing.
        /// </summary>
        public Ixlerio._x__xx__x_xxxxx_xx______.__xxxx___x____xxx_x___x_ _xx_______xx_x_xx_x__xx_
        {
            get
            {
                return WrapperView?.___xxx_xx_xx_x___x_xxxx_?._xx_xxx_x_____xx___xx__;
            }
        }
        Ixlerio._x______xx__xxxxxxx_xxx.IIxlerioOrganizer Organizer
        {
            get
            {
                return WrapperView?.___xxx_xx_xx_x___x_xxxx_;
            }
        }
        _xx__x_xx__xx_x_____xx DataStore
        {
            get
            {
                return _control._____x___x_x_xx___xxx;
            }
        }
        _xxx_xxxxx_x___x_x_xx Settings
        {
            get
            {
                return _control._x____x__x__x___x____;
            }
        }
        /// <summary>
        /// Builds the two debouncers, a filter over _primaryPattern and the source collection bound
        /// to the current DataStore, then loads _mode straight into the field, so the property
        /// setter's notifications do not run.
        /// </summary>
        public void __x__xx____xxx__xx_x__x_()
        {
            _lineEditDebouncer
               = new WelreLio._xxx______xxxxx_xx__xxx_.____x___xx_xx__xx__x_xx<Ixlerio._x__xx__x_xxxxx_xx______._xxxx_xxx__xxx__xxx_x__>(
                     LineEditDelayMs, OnLineEdited, false);
            _statusDebouncer = new WelreLio._xxx______xxxxx_xx__xxx_.____x___xx_xx__xx__x_xx<string>(
                StatusDelayMs, UpdateStatus, false);
            var filter = new WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.____x__x_xxxxxx_x_xxxx_x.__xxx___x__x__x__x_x(
                new WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.____x__x_xxxxxx_x_xxxx_x._xxx_xx___x_x_xxx__xx__(
                    WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.____x__x_xxxxxx_x_xxxx_x._xxxx_x____xxx_x__x___x_.___xx_xxxx_xxxx__x____,
                    WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.____x__x_xxxxxx_x_xxxx_x.__xx__x__x__x______x_xxx.__x____x_xxxx___x____x_,
                    _primaryPattern));
            ____x__x__x_x____x__xxxx = new WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.____x__x_xxxxxx_x_xxxx_x.__x__xx__x_x__xxxxx_xxxx(
                DataStore,
                filter,
                WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.____x__x_xxxxxx_x_xxxx_x.__xx_x__x_x_x_x_x_x_x__x.__xx_xxxxxx_x__x___xx__x,
                _primaryPattern);
            _mode = Settings._xxxxxxx___xxxxxxx_x_xx;
        }

        /// <summary>
        /// XORs each character with (seed + 7 × index) mod 255, where the seed is the sum of the
        /// key's first four characters; % binds tighter than ^, so the modulus applies to the mask
        /// only. For a seed of 300, index 0 uses 45 and index 1 uses 52. Applying it twice with the
        /// same key restores the input. The key must have at least four characters, or indexing
        /// throws IndexOutOfRangeException.
        /// </summary>
        static string DecodeText(string text,
    string key)
        {
            char seed;
            int index;
            char[] chars;
            seed =
               (char) (key[0] + key[1] + key[2] +
                       key[3]);
            chars = text.ToCharArray();
            for (index = 0; index < chars.Length; index++)
            {
                chars[index]
                   = (char) (chars[index]
                           ^ (seed + index * 7) % 0xff);
            }

            return new string(chars);
        }

        public WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_
            _xxx___xx_xxx___x_x__x_x
        {
            get
            {
                return _mode;
            }

            set
            {
                // Assigning the current value is a no-op, so the control, the collection and
                // Settings are touched only on a real change.
                if (_mode == value)
                {
                    return;
                }

                _mode = value;
                _control.__x___x_xx_xxx_x____xxx_((int) _mode - 1);
                // The collection switches between two modes depending on whether the new mode is
                // ___x_x__x_xx__x_x_x_, and the new mode is persisted to Settings last.
                ____x__x__x_x____x__xxxx._xxxx____xxx_x____xx_x__
                   = _mode
                     == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_.___x_x__x_xx__x_x_x_
                         ? WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.____x__x_xxxxxx_x_xxxx_x.__xx_x__x_x_x_x_x_x_x__x.____x_x______xx_x___
                         : WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.____x__x_xxxxxx_x_xxxx_x.__xx_x__x_x_x_x_x_x_x__x.____xx_xx_x_x___x__x_;
                Settings._xxxxxxx___xxxxxxx_x_xx = _mode;
            }
        }

        /// <summary>
        /// Calls the document's method and the organizer's method, each only when that object is
        /// present.
        /// </summary>
        public void _x_x_x_x_xx_xxx_x___xx_()
        {
            if (_xx_______xx_x_xx_x__xx_ != null)
            {
                _xx_______xx_x_xx_x__xx_._x__x__x___x__xxxxxxx();
            }

            if (Organizer != null)
            {
                Organizer.__xx__xxx___xxxx_x____xx();
            }
        }

        /// <summary>
        /// Runs the search on a thread-pool task and returns at once; the status is submitted at
        /// the start and, through finally, again at the end even when the query throws.
        /// </summary>
        public void _xx_xxx_x_x___x____xx__x()
        {
            Task.Run(delegate
            {
                try
                {
                    var stopwatch = new System.Diagnostics.Stopwatch();
                    stopwatch.Start();
                    // The flag is set before the first status submission so that status can use
                    // the searching wording.
                    _isSearching = true;
                    _statusDebouncer.__x_x_x_xx___x_xxxx___x_(
                        _statusKey,
                        _statusArgument);
                    // Queries the store under a fresh Guid across the full date range, with a
                    // result limit of 10000.
                    var result =
                        DataStore._x___xxx__xxx__________x(Guid.NewGuid(),
                            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x__xxxxxx__x___x_xx_.___x__x_x___x_x_x__,
                            string.Empty,
                            0,
                            DateTime.MinValue,
                            DateTime.MaxValue,
                            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x_xx_xx_xxx___xx_x___.______x_x_x_x___x__x___,
                            10000
                           ,
                            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xx_xx_x__x____xx__x_.___x_x__x_xx__x_x_x_
                           ,
                            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_xx___x_____x__xx_xx_.______________x_xx_x_,
                            string.Empty);
                    _logger._xxx__x__x____xxx__x__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                        DecodeText("", "") + $"{stopwatch.ElapsedMilliseconds}"));
                    // Only a result that passes this check is loaded; otherwise a log entry is
                    // written and nothing is shown.
                    if (((WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxxx_xxxxx_x_xx_xxx_xx_>)result)._x_xx__x_x__x_xx____x())
                    {
                        _pendingSearchResults = result.___xxx__x_x___xxx_x__;
                        int processed = 0;
                        // Each id is refreshed with the in-flight test, and processed counts the
                        // id that reaches the cap before the loop breaks. With 1500 hits, if the
                        // total first reaches 1000 at the 800th id, 800 ids are removed and 700
                        // stay pending.
                        foreach (var id in _pendingSearchResults)
                        {
                            _x_xx_x_x___xx_x__x_x__(id);
                            processed++;
                            if (TotalItemCount >= _maxItems)
                            {
                                break;
                            }
                        }

                        // Removing the loaded prefix leaves only unloaded ids, whose Count
                        // UpdateStatus reports.
                        _pendingSearchResults.RemoveRange(0, processed);
                        _logger._xxx__x__x____xxx__x__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                            DecodeText("", "") + $"{processed}" + DecodeText("", "QXÏ-Òr$²Þ") +
                            $"{stopwatch.ElapsedMilliseconds}" + DecodeText("\u0011f", "") + $"{_pendingSearchResults.Count}" + DecodeText(":SMBWT*\"<>N", "")));
                    }
                    else
                    {
                        _logger._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeText("", "Dx\u0004áâ4Hu'1\u0013")));
                    }
                }
                catch (Exception exception)
                {
                    // Any failure in the query or the loading loop is logged with the full
                    // exception text.
                    _logger._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                        DecodeText("\u000E*:\u0005\u0017\u001A\u001C\u0013íªæðöÊÈ\u0094ß\u00AD\u00A0¾°þ\u0087\u008D\u0090\u0091e{\u007FbpA\u000CFJ%);3}\u000B\rR\rï§êú¼ÏÃÂÌ\u0085Ì", "'¥\u008Dð© ¾³¯Là") + $"{exception}"));
                }
                finally
                {
                    _isSearching = false;
                    _statusDebouncer.__x_x_x_xx___x_xxxx___x_(
                        _statusKey,
                        _statusArgument);
                }
            });
        }

        /// <summary>
        /// Calls the organizer once for each section id in the document.
        /// </summary>
        public void _xxxx_x_xx_xxx_xx_x_____()
        {
            foreach (var guid in _xx_______xx_x_xx_x__xx_._xx_x_xxxxx__xx_xxx_x__x)
            {
                Organizer.__x__x_x__x__xx_x____(guid);
            }
        }

        /// <summary>
        /// Calls the organizer's other method once for each section id in the document.
        /// </summary>
        public void _xxxx_x_xx__x____xx_x_()
        {
            foreach (var guid in _xx_______xx_x_xx_x__xx_._xx_x_xxxxx__xx_xxx_x__x)
            {
                Organizer._____x_xx_x_xxx_xx_x_xxx(guid);
            }
        }

        /// <summary>
        /// Tap handler: ignores taps left of the threshold, otherwise either defers to the
        /// organizer or replaces the two characters ending at the tapped line's prefix length.
        /// </summary>
        public void __xxx____xx_x_x_xx_xxxxx(
            object sender,
            Ixlerio._x______xx__xxxxxxx_xxx._xxxxxxx_xx___x_xx__x___ e)
        {
            // The control call comes before the threshold test, so it runs for every tap.
            _control._xx___x_x____x__xx____x_();
            if (e._x_x_xxx_x_xx______x < __x__xx_x____xxx_xxxxxx)
            {
                return;
            }

            var location = Organizer._xx_______x__xx__(
                new SKPoint(e._x_x_xxx_x_xx______x, e._xxxx____x_xxx__xxx_xx__),
                false);
            int paragraph;
            {
                string firstText = default, secondText = default;
                Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x hitLocation = default;
                bool handled;
                // When this store check fails the organizer handles the hit; the event flag is
                // cleared if either returned text is empty, and the method stops there.
                if (!DataStore.__x___x___xx_x_xx_____x_())
                {
                    Organizer._x__xx_xxx__xxxx___xxx_x(location, out firstText,
                        out secondText, out hitLocation, out handled);

                    if (string.IsNullOrEmpty(firstText) || string.IsNullOrEmpty(secondText))
                    {
                        e._x_xx___x_x__x__xx_x_ = false;
                    }

                    return;
                }

                paragraph = location.____x_x___x__xxxxx_x_x_;

                var text = _xx_______xx_x_xx_x__xx_.__xx____x_xxxxxx_x_xx_x_(paragraph);
                if (text.Length > 0)
                {
                    // The caret is clamped to the last character, so a hit past the end of the
                    // line still addresses it.
                    var caret
                       = Math.Min(
                              text.Length
                              - 1,
                              location.______xxx___x__x__x__x_x);
                    Ixlerio.__xxxx____x_x___xx_xxx lineKind = default;
                    string lineExtra = default;
                    // The parser returns the prefix length and reports the line kind and extra
                    // text through its ref arguments.
                    var prefixLength = Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_.__x__x_x___x___xx____xxx(text, ref lineKind,
                        ref lineExtra);
                    if (lineKind ==
                        Ixlerio.__xxxx____x_x___xx_xxx.___xxx__xxxx_xx_x__x__xx_ ||
                        lineKind ==
                        Ixlerio.__xxxx____x_x___xx_xxx.__xxx__x_x__x_x___x____)
                    {
                        // Only a hit on one of the two characters just before the prefix end
                        // counts; with a prefix length of 6, caret 4 or 5 replaces the span from
                        // (paragraph, 4) to (paragraph, 6).
                        if (caret == prefixLength - 2 ||
                            caret == prefixLength - 1)
                        {
                            var start = new Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(paragraph, prefixLength - 2);
                            var end = new Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(paragraph, prefixLength);
                            // The replacement text depends on which of the two kinds matched, and
                            // the event is marked handled after the organizer call.
                            var replacement = lineKind ==
                                              Ixlerio.__xxxx____x_x___xx_xxx.___xxx__xxxx_xx_x__x__xx_
                                ? DecodeText("\\^", "\u0007\u0013öf")
                                : DecodeText("ìè", "çF1bË");
                            Organizer.___x_xxx__x___xx_xxx(replacement,
                                start, end, out handled, true);
                            e._x_xx___x_x__x__xx_x_ = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Document change handler: maps the edited paragraph to its owning source and submits the
        /// range to the line-edit debouncer.
        /// </summary>
        public void _____xx_xxx__xxx__xx__xx(object sender, Ixlerio._x__xx__x_xxxxx_xx______._xxxx_xxx__xxx__xxx_x__ range)
        {
            // Changes caused by this class's own writes are dropped here.
            if (_isUpdating)
            {
                return;
            }

            var paragraph = range._x_x___x__x__xxx___x_xx_.____x_x___x__xxxxx_x_x_;
            var id = _xx_______xx_x_xx_x__xx_._x___xx_xx___xx___x__xxx(paragraph);
            // Edits inside the document's own section, where the status text is written, are never
            // saved.
            if (id == _xx_______xx_x_xx_x__xx_._xx_xxx__xx____x___xx__)
            {
                return;
            }

            // The key joins source id and paragraph, so each line has its own key;
            // UpdateAttachment matches on the source-id prefix.
            var key = id.ToString() + DecodeText("e", "«x¤\u0096G") + paragraph.ToString();
            _lineEditDebouncer.__x_x_x_xx___x_xxxx___x_(key, range);
            // Recorded after submission; OnLineEdited removes the key when it runs.
            _pendingEditKeys.Add(key);
        }


        /// <summary>
        /// Saves one edited line: finds the stored line number in the paragraph that follows it,
        /// then rebuilds the stored line from the displayed marker and body.
        /// </summary>
        void OnLineEdited(Ixlerio._x__xx__x_xxxxx_xx______._xxxx_xxx__xxx__xxx_x__ range)
        {
            var paragraph = range._x_x___x__x__xxx___x_xx_.____x_x___x__xxxxx_x_x_;
            var guid = _xx_______xx_x_xx_x__xx_._x___xx_xx___xx___x__xxx(paragraph);
            // BuildAttachmentText puts each line's stored index in the paragraph right after it.
            var lineIndex = GetLineIndex(paragraph);
            var key = guid.ToString() + DecodeText("\u008E", "b¥¼ïMð2â\u007Fù") +
                      paragraph.ToString();
            _pendingEditKeys.Remove(key);
            // _lastRefreshTimes must already hold guid, which UpdateAttachment sets when it shows
            // a source.
            if (TryUpdateStoredLine(guid,
                WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.___xx_x__xx_x_x__x_x_
               , lineIndex,
                _lastRefreshTimes[guid]
               , line =>
                {
                    var paragraphText = _xx_______xx_x_xx_x__xx_.__xx____x_xxxxxx_x_xx_x_(paragraph);
                    var start = paragraphText.IndexOf('\uF400');
                    if (start == -1)
                    {
                        throw new Exception(DecodeText("Yy\\JY]^2\u001B*5)\r\u0004\u001C-ïàéùùàÂÐÊÞ¥¹±©Â\u0084\u0099\u0084\u008Docs;C]\u0010DJ$>'", "Ýim[É;çµ[ùß"));
                    }

                    start++;
                    var end = paragraphText.IndexOf('\uF400', start);
                    if (end == -1)
                    {
                        throw new Exception(DecodeText("4êÉýìÎÃÝæÙ\u00A0¾¸·±²\u0082\u0093\u009CooRp~TLWO';p:7\u0016\u001F\u001A\u0014æ¨îâ½ÁÅÖ", "§¡(\u000C-ÎvÓK"));
                    }

                    var suffix = paragraphText.Substring(start, end - start);
                    var marker = paragraphText.Substring(start - 3, 2);
                    Ixlerio.__xxxx____x_x___xx_xxx lineKind = default;
                    string lineExtra = default;
                    // The stored line keeps its own prefix minus the last two characters, which
                    // the displayed marker replaces; a stored prefix of 5 keeps its first 3
                    // characters, and a prefix of 2 or less keeps nothing.
                    var prefixLength = Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_.__x__x_x___x___xx____xxx(line, ref lineKind, ref lineExtra);
                    prefixLength -= 2;
                    var prefix = "";
                    if (prefixLength > 0)
                    {
                        prefix = line.Substring(0, prefixLength);
                    }

                    return prefix + marker + suffix;
                }))
            {
                // Success moves the refresh time to now.
                _lastRefreshTimes[guid] = DateTime.UtcNow;
            }
            else
            {
                // When the store changed after the last refresh, the edit is not written; the
                // rejection is logged and the section is reloaded from the store.
                _logger.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeText("\u0099¼¾Â\u0087\u009F\u0083\u009B&zuh\u0002D_SW#%6>A\t\t\u0002\u0018ö«æñÅ\u0087ÚÚ\u009C§¥ñ±«\u0083\u0080Ô\u008Cby1moBL@^&i}w+\u0015\u0008\u0012\u000Eèæè¶îÑÆßØ²¾âõ¿\u008B\u008B\u009F\u009Fet.x}GO\u0011QQf9;{\u0006\u0006P\0\u0017éà³øÄ\u0088ÃÙÎ°å", "")));
                _x_xx_x_x___xx_x__x_x__(guid);
            }
        }

        /// <summary>
        /// Rewrites one newline-separated line of stored content through transform, only when the
        /// store's modification time is not later than lastRefresh; otherwise returns false without
        /// writing.
        /// </summary>
        bool TryUpdateStoredLine(
            Guid id,
            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x
               kind,
            int lineIndex,
            DateTime lastRefresh,
            Func<string, string> transform)
        {
            string content = default(string);
            DateTime modified = default(DateTime);
            string[] lines = default(string[]);
            string format = default(string);
            // The read also yields the store's modification time used in the check below.
            content = DataStore.___x__x__x_xxxxx_xxxx_(id, kind,
                out format, out modified, false);
            if (modified > lastRefresh)
            {
                return false;
            }

            lines = content.Split('\n');
            // lineIndex indexes the split array directly, so it must lie within 0 to lines.Length
            // - 1 or IndexOutOfRangeException is thrown.
            lines[lineIndex] =
                transform(lines[lineIndex]);
            // The lines are rejoined with the separator and written back under the same kind.
            content = string.Join(DecodeText("í", "ä¬\u009E·'5P\u00999ï"), lines);
            DataStore._xxxx_x_xxx______x__x__x(id,
                kind,
                content,
                false,
                WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x_xx_x___xx_xx_x.______________xxx_x_x___x_x____);
            return true;
        }


        int GetLineIndex(int paragraph)
        {
            var text = _xx_______xx_x_xx_x__xx_.__xx____x_xxxxxx_x_xx_x_(paragraph + 1);
            if (!text.EndsWith("\uF403"))
                return -1;
            text = text.Remove(text.Length - 1);
            int index = -1;
            int.TryParse(text, out index);
            return index;
        }

        /// <summary>
        /// Refresh that re-tests whether the source belongs in the view.
        /// </summary>
        public void _x_xx_x_x___xx_x__x_x__(Guid id)
        {
            RefreshAttachment(id, true);
        }

        /// <summary>
        /// Refresh that keeps the source's current shown state and only updates its content.
        /// </summary>
        public void _xx__xxx_xx___xxx_xx____(Guid id)
        {
            RefreshAttachment(id, false);
        }

        /// <summary>
        /// A missing source clears its section if one exists. Otherwise wasShown is membership in
        /// the collection list, and isShown is either the collection's test or that same value;
        /// nothing happens when both are false.
        /// </summary>
        void RefreshAttachment(Guid id, bool checkInFlight)
        {
            var source = DataStore.____xxxx__xx_x_x_xx__xx_(id);
            if (source == null)
            {
                if (_xx_______xx_x_xx_x__xx_._xx_x_x_xx_x_x__xxx_xx(id))
                {
                    ClearAttachment(id);
                }

                return;
            }

            var wasShown = ____x__x__x_x____x__xxxx.___x_xx__xxx__x_xx_xxxx_.Any(x => x.Id == id);
            var isShown = checkInFlight ? ____x__x__x_x____x__xxxx._x_xx_xxx_x_xxxx_x_xx__(source) : wasShown;
            if (wasShown || isShown)
            {
                Guid? previousId = null;
                // The previous id is the entry just before this one in the collection list and
                // serves as insertion anchor; the first entry, or one not in the list, leaves it
                // null.
                if (isShown)
                {
                    var ids = (from x in ____x__x__x_x____x__xxxx.___x_xx__xxx__x_xx_xxxx_
                               select x.Id).ToList();
                    var position = ids.IndexOf(id);
                    if (position > 0)
                    {
                        previousId = ids[position - 1];
                    }
                }

                UpdateAttachment(source, wasShown, isShown, previousId);
            }
        }

        /// <summary>
        /// Rebuilds the document under the lock: captures each section's text, clears the document,
        /// re-adds only sections whose source is still in the collection, walking the list in
        /// order, then submits a status update.
        /// </summary>
        public void __xx_x_xxx__x___x__xx_x()
        {
            lock (_syncRoot)
            {
                // _isUpdating keeps the clear and the re-adds from reaching the edit handler.
                _isUpdating = true;

                // ToList copies the list, so the loop below walks a fixed snapshot.
                var sources = ____x__x__x_x____x__xxxx.___x_xx__xxx__x_xx_xxxx_.ToList();
                var contents = new Dictionary<Guid, string>();
                foreach (var id in _xx_______xx_x_xx_x__xx_._xx_x_xxxxx__xx_xxx_x__x)
                {
                    contents[id] = _xx_______xx_x_xx_x__xx_.__x_xx___x__x__xx_x(id);
                }

                _xx_______xx_x_xx_x__xx_._x__x__x___x__xxxxxxx();

                foreach (var source in sources)
                {
                    if (contents.ContainsKey(source.Id))
                    {
                        _xx_______xx_x_xx_x__xx_.__xxxxxxxx__x__xxx_xx_xx(0, source.Id);
                        _xx_______xx_x_xx_x__xx_._x___xx____x_xxx_x_xx__x(source.Id, contents[source.Id]);
                    }
                }

                _isUpdating = false;
                _statusDebouncer.__x_x_x_xx___x_xxxx___x_(
                    _statusKey,
                    _statusArgument);
            }
        }

        /// <summary>
        /// After the control call, revisits each thought source in the collection and calls
        /// UpdateAttachment only where the in-flight result differs from the one last recorded,
        /// passing the preceding list entry as anchor.
        /// </summary>
        public void ____xx__xxxx_xxx__x_____()
        {
            _control._xxxxxxxxxx___xx__x__();

            List<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.IAttachmentSource> sources =
               ____x__x__x_x____x__xxxx.___x_xx__xxx__x_xx_xxxx_.ToList();
            for (int index = 0; index < sources.Count; index++)
            {
                WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.IAttachmentSource source = sources[index];
                if (source is WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____)
                {
                    var thought = source as WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____;
                    var thoughtId = ((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)thought).Id;
                    var inFlight = IsInFlight(thoughtId);
                    // Indexing throws KeyNotFoundException for a thought that never passed through
                    // UpdateAttachment.
                    if (_inFlightStates[thoughtId] != inFlight)
                    {
                        var wasShown = true;
                        var isShown = true;
                        Guid? previousId;
                        if (index <= 0)
                        {
                            previousId = null;
                        }
                        else
                        {
                            previousId = sources[index - 1].Id;
                        }

                        UpdateAttachment(thought, wasShown,
                            isShown, previousId);
                    }
                }
            }
        }

        /// <summary>
        /// With focus ids [A] and related ids [B, C] the result is false; with no type filter and
        /// no focus ids, any existing, unforgotten thought is in flight.
        /// </summary>
        bool IsInFlight(Guid id)
        {
            var thought =
               DataStore._____xxx__xx_____xxx____(id).Thought;

            // if the source was deleted, it is not in flight
            if (thought == null)
            {
                return false;
            }

            // if the source was forgotten, it is not in flight
            if (thought.ForgottenDateTime != null)
            {
                return false;
            }

            if (_x_xxxxx_xxxxxx_xxxx____ != null)
            {
                // if the thought was  of the wrong type, it is not in flight 
                if (thought.TypeId != _x_xxxxx_xxxxxx_xxxx____)
                {
                    return false;
                }
            }

            if (__xx_x___xx__x_xxx_xxxxx.Count > 0)
            {
                // Related ids come from the store for this thought's id and are cast to the item
                // interface to read Id.
                var relatedIds =
                   (from x
                           in DataStore._____x____x______x____x_(
                                  ((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)thought).Id,
                                  false, true).Data.___x_____x_x___xxx_xxxx
                           select ((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)x).Id).ToList();
                foreach (var focusId in __xx_x___xx__x_xxx_xxxxx)
                {
                    if (relatedIds.Contains(focusId))
                    {
                        return true;
                    }
                }

                return false;
            }

            return true;
        }


        /// <summary>
        /// Empties a section under the lock; _isUpdating is set so the write is not saved as an
        /// edit, and finally resets it even if the write throws.
        /// </summary>
        void ClearAttachment(Guid id)
        {
            lock (_syncRoot)
            {
                try
                {
                    _isUpdating = true;
                    _xx_______xx_x_xx_x__xx_._x___xx____x_xxx_x_xx__x(id, _emptyContent);
                }
                finally
                {
                    _isUpdating = false;
                }
            }
        }

        /// <summary>
        /// Applies one shown-state transition to a source's section, then records its refresh time,
        /// in-flight flag and item count and submits a status update.
        /// </summary>
        void UpdateAttachment(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.IAttachmentSource
                source,
            bool wasShown,
            bool isShown,
            Guid? previousId)
        {
            // A source with an unsaved edit is left untouched, including its refresh time and
            // counts.
            if (_pendingEditKeys.Any(key =>
                key.StartsWith(source.Id.ToString()
                               + DecodeText("\u0091", "n\u0013¿jnâ¯"))))
            {
                return;
            }

            if (_xx_______xx_x_xx_x__xx_ == null)
            {
                return;
            }

            lock (_syncRoot)
            {
                try
                {
                    _isUpdating = true;
                    // The refresh time is taken before the content is read, so TryUpdateStoredLine
                    // rejects only store changes made after this point.
                    _lastRefreshTimes[source.Id] = DateTime.UtcNow;
                    // A source that is not to be shown is never counted as in flight.
                    var inFlight = isShown &&
                                   IsInFlight(source.Id);
                    _inFlightStates[source.Id] = inFlight;
                    int itemCount = 0;
                    int otherCount = 0;
                    if (wasShown && !isShown) //I was interested in it but it is not in flight
                    {
                        _xx_______xx_x_xx_x__xx_._x___xx____x_xxx_x_xx__x(source.Id,
                            _emptyContent);
                    }
                    else if (!wasShown
                             & isShown) //I was not previously interested but it is now in flight
                    {
                        // I want to insert it somewhere at the right place
                        if (!_xx_______xx_x_xx_x__xx_._xx_x_x_xx_x_x__xxx_xx(source.Id))
                        {
                            // A new section goes after the previous collection entry, or at the
                            // document's own id when there is none.
                            if (previousId != null)
                                _xx_______xx_x_xx_x__xx_.______________x_xxx____(previousId, 0,
                                    source.Id);
                            else
                                _xx_______xx_x_xx_x__xx_.______________x_xxx____(_xx_______xx_x_xx_x__xx_._xx_xxx__xx____x___xx__, 0,
                                    source.Id);
                        }

                        //get the file contents and add it to observable list
                        var content = inFlight
                           ? BuildAttachmentText(source, out itemCount, out otherCount)
                           : _emptyContent;
                        _xx_______xx_x_xx_x__xx_._x___xx____x_xxx_x_xx__x(source.Id, content);
                    }
                    else if (wasShown
                             & isShown) //I was previously interested and it is in flight
                    {
                        //but I want to see if the contents are different
                        var content = inFlight
                           ? BuildAttachmentText(source, out itemCount, out otherCount)
                           : _emptyContent;
                        var currentContent = _xx_______xx_x_xx_x__xx_.__x_xx___x__x__xx_x(source.Id);
                        // Writing only on a difference leaves an unchanged section alone.
                        if (currentContent != content)
                        {
                            _xx_______xx_x_xx_x__xx_._x___xx____x_xxx_x_xx__x(source.Id, content);
                        }
                    }
                    else
                    {
                        // Reached only when both flags are false, which neither RefreshAttachment
                        // nor ____xx__xxxx_xxx__x_____ passes.
                        throw new Exception(DecodeText("çÙ\u0094×§¨££þ\u008A\u0082\u0096Úmo0tqKXRS/;\r3;\u000B\u0019\u0017Yïõ®öóÍÞÐÑÑµ\u008C²¯\u0087\u009BÐ\u009A\u008Buy4yG\tDEK ", ""));
                    }
                    // Branches that build no content leave itemCount at 0, so hidden or
                    // not-in-flight sources drop out of the total.
                    _itemCounts[source.Id] = itemCount;
                    _statusDebouncer.__x_x_x_xx___x_xxxx___x_(
                        _statusKey,
                        _statusArgument);
                }
                finally
                {
                    _isUpdating = false;
                }
            }
        }

        /// <summary>
        /// Sum of the per-source item counts; counts of 3, 0 and 2 give 5.
        /// </summary>
        int TotalItemCount
        {
            get
            {
                int total = 0;
                foreach (var count in _itemCounts.Values)
                {
                    total =
                       total + count;
                }

                return total;
            }
        }

        //this is used to update information about number of things_
        void UpdateStatus(string argument)
        {
            // The total is followed by the singular text when it is exactly 1 and the plural text
            // otherwise; the result is written to the document's own section.
            int total = TotalItemCount;
            var status = DecodeText("\"+,5=", "§x%»Å\u009C\u0016") + total.ToString(DecodeText("M:", "î¬S\u0014")) +
                         DecodeText("«", "VM\u008A]") +
                         string.Format("{0}{1}",
                             total == 1
                                 ? WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("\u0014(\n:\u0010\n\u0019\u0005V+éÉûËÇÇÔÞÐ¢", ""), 0, false)
                                 : WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("ùÛÿ\u00AD\u0085¹¤ªË¸\u009C¾mz@rpAE]]", ""), 0, false),
                             '\uF401');
            // While searching, a zero total adds a further localized line instead of the
            // empty-list message.
            if (_isSearching)
            {
                status += DecodeText("[", "") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("\u00066$\u0008\"\u001C\u000F÷¤ÄèûÇÙÝÕ¥",
                              "@\u0006i¢4¿tê@\u009F"), 0, false);
                if (total == 0)
                {
                    status += DecodeText("ä", "%7¡ðVÌ§") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", ""), 0, false) + "\uF401";
                }
            }
            else
            {
                if (total == 0)
                {
                    // One empty-list message is used when neither a type filter nor focus ids
                    // narrow the list, the other when either does.
                    if (_x_xxxxx_xxxxxx_xxxx____ == null && __xx_x___xx__x_xxx_xxxxx.Count == 0)
                    {
                        status += DecodeText("\u009C", "©âá(ñ") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("·\u0085µ\u0097Ln}a2mE|YK%%1(", "\u000C\u009BbÙÁAÎ"), 0, false) + "\uF401";
                    }
                    else
                    {
                        status += DecodeText("d", "") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "÷¡l.7ô"), 0, false) + "\uF401";
                    }
                }
                // The pending-results notice, which quotes _maxItems, appears only when no search
                // is running.
                if (_pendingSearchResults.Count > 0)
                {
                    status += DecodeText("L", "!-%Ò058<") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("Y{_MeYDJk\u001F<7\u0004'\u0003\u0012\u0018ößýÝÏÔïÇÙ\u008B£µ¼º\u0088", "º5\u0015\u00086Ïz"), new string[]{
                   _maxItems.ToString(DecodeText("n\u0017", "s\u0082Fã[\u001AÁ\""))}) + DecodeText("[@\u001C\u0002\u0004èî¯»ÆÈÀÁ\u0091°£«½åÑÝÑÙ*0", "") + string.Format("{0}", '\uF401');
                }
            }

            _xx_______xx_x_xx_x__xx_._x___xx____x_xxx_x_xx__x(_xx_______xx_x_xx_x__xx_._xx_xxx__xx____x___xx__, status);
        }

        string BuildAttachmentText(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.IAttachmentSource source, out int itemCount,
            out int otherCount)
        {
            itemCount = otherCount = 0;
            string content;
            string format;
            DateTime modified;
            // Thought sources read one content kind and every other source the other.
            content = DataStore.___x__x__x_xxxxx_xxxx_(source.Id,
                source is WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____
                    ? WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.___xx_x__xx_x_x__x_x_
                    : WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.__x_x___x_x_x__, out format, out modified, false);
            var document =
                new Ixlerio._x__xx__x_xxxxx_xx______.__xxxx___x____xxx_x___x_(Ixlerio._x__xx__x_xxxxx_xx______._x_xxx_xxxx_xx__x_x_x_x.___x_x_xx__x___xxxx, false);
            document._x___xx____x_xxx_x_xx__x(document._xx_xxx__xx____x___xx__, content);
            var written = 0;
            var header = new StringBuilder();
            var result = new StringBuilder();
            for (var index = 0;
                index < document._____x___xx___x_x___xxx_;
                index++)
            {
                var line = document.__xx____x_xxxxxx_x_xx_x_(index);
                var isPrimary = _primaryLineRegex.IsMatch(line) && !Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_.____x_xxxx___x_xx__x(line);
                var isSecondary = !isPrimary && _secondaryLineRegex.IsMatch(line) &&
                                  !Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_.____x_xxxx___x_xx__x(line);
                if (isPrimary)
                {
                    itemCount = itemCount + 1;
                }

                if (isSecondary)
                {
                    otherCount = otherCount + 1;
                }

                if (isPrimary || isSecondary)
                {
                    if (written == 0)
                    {
                        var title = "";
                        // Only thought sources get a title from the store; for others it stays
                        // empty.
                        if (source is WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____)
                        {
                            title = DataStore.___x_xxx___xx_x_xx____x_(
                                source as WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____,
                                null, false);
                        }

                        // Header and result title both use the helper's rendering of the source
                        // field followed by the title.
                        header.Append(DecodeText("\u0015\u001Egk\t", "\u0003BÑ\u001FÔ1Û") + Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_.___xxxxx___x___x___x_x_x(source.___x_xxx_x_xx__x__x_x, true) + DecodeText("e\u0017", " °b\u0005\u009A²y") + title + DecodeText("\u0008\"", ""));

                        result.Append(DecodeText("", "\u009C'H \r[¯Ø\u0096}!") + Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_.___xxxxx___x___x___x_x_x(source.___x_xxx_x_xx__x__x_x, true) + DecodeText("Â\u008E", "Fdß\u0015µ#ÂÌJ\u000C") + title +
                                      DecodeText("\u0086", "") + string.Format("{0}", '\uF401') + DecodeText("¥", "J©+\u0090¥ùánê"));
                    }

                    var text = document.__xxxxx____x_x__xx__x__(index, 0, false, false);
                    // Each line is passed through the helper together with the header built so
                    // far, which holds the title and the earlier processed lines.
                    text = _xx__xx_x___xx__x___xx__.__xx__x_x________x____x_(text, header);
                    header.Append(text + DecodeText("|", "6\r^Ô\u0007Ã\u0087ºË"));

                    text = MarkLineText(text);
                    result.Append(text + DecodeText("=", ""));
                    // The paragraph after each line stores index - 1, which GetLineIndex reads
                    // back and TryUpdateStoredLine uses as the stored line number.
                    result.Append(string.Format("{0}{1}", index - 1, '\uF403') + DecodeText("Ù", "^L¢\u0086^\u00ADc\\"));
                    written++;
                }
            }

            result.Append(string.Format("{0}", '\uF403'));
            return result.ToString();
        }


        private string MarkLineText(string text)
        {
            text = text.Replace(DecodeText("¤", "Á¯®\u008E8í+ù_Ñm\u008C\u0010"), string.Format("{0}", '\uF401') + DecodeText("F", "\u000CÁ\u001Bcá"));
            var lines = text.Split('\n');
            var lastLine = lines[lines.Length - 1];
            int prefixLength;
            Ixlerio.__xxxx____x_x___xx_xxx lineKind = default;
            string lineExtra = default;
            prefixLength
               = Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_.__x__x_x___x___xx____xxx(
                     lastLine, ref lineKind, ref lineExtra);
            if (lastLine.Length > prefixLength)
            {
                lastLine = lastLine.Remove(prefixLength) + "\uF400" +
                           lastLine.Substring(prefixLength) + "\uF400";
            }
            else
            {
                lastLine += "\uF400\uF400";
            }
            lines[lines.Length - 1] = lastLine;

            // Only the last line was changed; the lines are rejoined with the separator.
            return string.Join(DecodeText("ý", "\\HÎ\u0084²68çHuX<"), lines);
        }


        /// <summary>
        /// Ids of thought sources in the collection list that are currently in flight, in list
        /// order.
        /// </summary>
        public List<Guid> _x_____x______xxx__x__xx()
        {
            return (from x
                           in ____x__x__x_x____x__xxxx.___x_xx__xxx__x_xx_xxxx_
                   where x is WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ && IsInFlight(x.Id)
                   select x.Id).ToList();
        }

        /// <summary>
        /// Static fields initialize in declaration order before first use; the instance regexes
        /// read the pattern strings below only when an instance is built.
        /// </summary>
        static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger _logger =
            WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeText("", ""));
        static readonly string _statusKey = DecodeText("\u0015\u0015î", "");
        static readonly string _statusArgument = DecodeText("üÄÞ", "j\u009FY;¥Æ\u009D\nãM");
        static readonly string _primaryPattern = DecodeText("", "YªÓq%Å\u0094^DÔ");
        static readonly string _secondaryPattern = DecodeText("Ð½£\u009D\u0094\u0091\u0091\u0095îòêóÝ×ÝÚÄ&$h3\u001D\u0017\n\u001A\u0004ee/r^VU[P¤¢»¦üÓ\u0084é\u0097ã", "¼¥¶u\u0012F");
    }
}
