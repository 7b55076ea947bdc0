/*
 * Builds a to-do view from item notes and writes edits in that view back into the notes. The view
 * lists, per item, the note lines that match a task or reference pattern, under a header line that
 * shows the summed task count. Item text flows RefreshItem → UpdateItem → BuildItemText →
 * FormatLine into the document. Selection changes in the view go through a throttle to
 * ApplySelectionChange → TryUpdateNotes. _isWriting tells the selection handler to ignore changes
 * the class makes itself, _pendingEdits holds off refreshes of an item while its edit is queued,
 * and _syncRoot serialises writes to the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio._x_xx__xxxx_x__x__x___;
using Ixlerio._xx__xx___x___xx__x_xx_x;
using SkiaSharp;
using WelreLio;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x._x__xx______x_xxxx__x_;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using System.Diagnostics;

namespace WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx {
    public class ___xxxxxxxxx_xx_x_x_x___ {
        #region Private Fields

        /// <summary>
        /// Replaced by _xx_x_xxx__x__x______x without re-running ___xxxx___xxxxxxx___xx_x, so the
        /// throttles and the list object stay built from the first control's Model and Settings.
        /// </summary>
        private IToDoListControl _control;
        /// <summary>
        /// Queues selection events under a key made of item id and line; its callback is
        /// ApplySelectionChange, built with the 500 ms SelectionDelay.
        /// </summary>
        private ___x__x__x_xx___x_xx____<____xx_x___xx_xx___xx_x> _selectionThrottle;
        private const int SelectionDelay = 500;
        /// <summary>
        /// Every header post uses the same HeaderKey and HeaderValue, and the callback UpdateHeader
        /// rebuilds the whole header from current state rather than from the posted value.
        /// </summary>
        private ___x__x__x_xx___x_xx____<string> _headerThrottle;
        private const int HeaderDelay = 250;
        /// <summary>
        /// True only while the background load in ____x_xx_xxx_x__x__xxx_x runs; UpdateHeader adds
        /// extra text to the header while it is set.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// Read from Settings at initialisation without going through the property setter, so the
        /// control and list object are only changed when the mode is later set to a different
        /// value.
        /// </summary>
        private WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x_x_x____xxx____xx_x__x _mode;

        #endregion

        /// <summary>
        /// Its ___x_x_____xxxx___x_xx_ sequence gives the ordered sources that RefreshItem, the
        /// rebuild, the filter pass and ___xx_xx__xxxx___x_x_xx_ walk; an item's position there
        /// decides which id it is inserted after.
        /// </summary>
        public _x_x_xxxxx_x_x____xx___x _xx_x_xxx_x__xx___x_xxx_;

        public const int _x_x___x__x__xxx_xx_x_ = 15;
        /// <summary>
        /// Set around every write to the document under _syncRoot so _xxx__x_xx_xx_xx_x__xx__
        /// returns at once for changes caused by those writes.
        /// </summary>
        private bool _isWriting;

        /// <summary>
        /// Optional type filter: when it has a value, IsIncluded rejects thoughts whose TypeId
        /// differs, and UpdateHeader picks a different zero-count text.
        /// </summary>
        public Guid? _xx____x__x__x__x___x_x;
        /// <summary>
        /// Keys built from an item id and a view line, added when a selection change is queued and
        /// removed when it is applied; while any key starts with an item's id, UpdateItem leaves
        /// that item alone so the queued edit is not overwritten.
        /// </summary>
        private HashSet<string> _pendingEdits = new();

        /// <summary>
        /// UTC time of the last UpdateItem for each id; TryUpdateNotes refuses to write when the
        /// notes were modified after it. ApplySelectionChange reads it by indexer, so an id must
        /// have gone through UpdateItem first.
        /// </summary>
        private Dictionary<Guid, DateTime> _lastRefresh = new();
        /// <summary>
        /// Last include result per id, compared in _x___xxx_x_____x___x_x to find the items whose
        /// filter outcome changed.
        /// </summary>
        private Dictionary<Guid, bool> _includedItems = new();
        /// <summary>
        /// Task count per id from its latest UpdateItem (0 when hidden or removed); TotalTaskCount
        /// sums it for the header and the load cap.
        /// </summary>
        private Dictionary<Guid, int> _taskCounts = new();

        /// <summary>
        /// Multiline lets ^ and $ match at each line break; each note line is tested on its own in
        /// BuildItemText.
        /// </summary>
        private readonly Regex _taskRegex = new(
            TaskPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        /// <summary>
        /// Tested only on lines that are not already tasks, so a line is never counted as both.
        /// </summary>
        private readonly Regex _referenceRegex = new(
            ReferencePattern,
            RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        /// <summary>
        /// Ids returned by the load search but not refreshed because the task cap was reached;
        /// while any remain, the header gets an extra part naming _maxTasks.
        /// </summary>
        private List<Guid> _pendingIds = new();
        /// <summary>
        /// Load cap: the load loop stops once TotalTaskCount reaches this. The check runs after
        /// each refresh, so the last item can push the total past 1000.
        /// </summary>
        private int _maxTasks = 1000;
        private object _syncRoot = new();

        /// <summary>
        /// Written as an item's whole text when it is hidden. The same character also ends every
        /// index line and every item text built by BuildItemText, and GetNoteLineIndex looks for
        /// it.
        /// </summary>
        private readonly string _emptyItemText = "\uf403";

        /// <summary>
        /// Tag filter: when non-empty, IsIncluded accepts only thoughts related to at least one of
        /// these ids.
        /// </summary>
        public List<Guid> _x_x__xx_x____x___x_x__x = new();

        /// <summary>
        /// Accepts object and throws ArgumentException unless it implements IToDoListControl;
        /// initialisation runs afterwards because it reads Model and Settings through _control.
        /// </summary>
        public ___xxxxxxxxx_xx_x_x_x___(object control)
        {
            if (control is not IToDoListControl)
            {
                throw new ArgumentException(Decode("ÔèÊúÐÊÙÅðÚª½±©Â\u008A\u009F\u0099\u008Dr\u007FaxVFB\r\u001E*.9?\u0002\u001CO\u0005\u0015ëþþý\u0080ÅË\u0095Ó¥ê¥¡¯\u0083Í½¯lN~TvUYwT,=\"82", "GsôÐuÏ"));
            }

            _control = (IToDoListControl)control;

            ___xxxx___xxxxxxx___xx_x();
        }

        /// <summary>
        /// Guid.Empty when the control or its model member is null.
        /// </summary>
        public Guid ____x___x_xx_xxxxxx__xx_
        {
            get
            {
                return _control?.___xx__xxx__x_x___x?.______xx_x_x_x_xxxx__x ?? Guid.Empty;
            }
        }

        /// <summary>
        /// Same type check as the constructor; only the control reference changes.
        /// </summary>
        public void _xx_x_xxx__x__x______x(object control)
        {
            if (control is not IToDoListControl)
            {
                throw new ArgumentException(Decode("æÖ\u0084¨\u0082¼¯\u0097¢\u0094\u0094pb|5\u007FLDBLM3. 4\u0010SP\u0018\u001Cïéðî\u0081ÛÇÙÈ¨¯ò»\u0085Ç\u0081\u0093Üprb|\0nzZx,\u00068++%\u0002\u001A\u000Fðæü", "èæ\rÕ\u00855wuø"));
            }

            _control = (IToDoListControl)control;
        }

        /// <summary>
        /// Dereferences _control with no null check.
        /// </summary>
        private IIxlerioWrapperView WrapperView
        {
            get
            {
                return _control.__xxx_xxx_x_xxxx___x____;
            }
        }

        /// <summary>
        /// Null when the wrapper view or its organizer is null; UpdateItem checks for this before
        /// writing.
        /// </summary>
        public ____xx___xx_xx__xxxx_x__ ___xxxx___x_x_x___x_xx_x
        {
            get
            {
                return WrapperView?.___x_xx_x_x_xx_____xx__x?._xx_xxx__xx__x_x_______x;
            }
        }

        private IIxlerioOrganizer Organizer
        {
            get
            {
                return WrapperView?.___x_xx_x_x_xx_____xx__x;
            }
        }

        private __x_x___x__x_x___xx____ Model
        {
            get
            {
                return _control.___xx__xxx__x_x___x;
            }
        }

        private _x_xx_xxxxx_xx_xx____xx Settings
        {
            get
            {
                return _control.__xx__xxxx_xxx_xx__x__x;
            }
        }

        #region OnLoad

        /// <summary>
        /// Must run before any throttle post; the constructor calls it. The list object gets a
        /// source built from fixed values and TaskPattern, so list matching and the view's task
        /// test share one pattern.
        /// </summary>
        public void ___xxxx___xxxxxxx___xx_x()
        {
            _selectionThrottle = new ___x__x__x_xx___x_xx____<____xx_x___xx_xx___xx_x>(SelectionDelay, ApplySelectionChange, false);
            _headerThrottle = new ___x__x__x_xx___x_xx____<string>(HeaderDelay, UpdateHeader, false);
            var source = new ____xxx____________xx__(
                new _xx_x_x___xx__x_x_xxxx__(_x_____x__xxx_x_xxx__x__._x__x___x___x_x_xx__x_x_,
                _____xx_xx____xxx___x._x_xx___xx_xx___xxx_x_, TaskPattern));

            _xx_x_xxx_x__xx___x_xxx_ = new _x_x_xxxxx_x_x____xx___x(
            Model, source,
            _xxx___x_xxxx_x_x_x___x.__xx_xxxxxxx____xx_x_x, TaskPattern);

            _mode = Settings._x____x______xxxx_xxx__x;
        }

        /// <summary>
        /// Setting the current value does nothing. Otherwise the control receives the mode's
        /// integer value minus one, the list object switches between two member values depending on
        /// whether the mode is _xx_x__xxx_xxx_xx___, and the mode is stored back into Settings.
        /// </summary>
        public WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x_x_x____xxx____xx_x__x ___x_x___x__xx_xxx____
        {
            get
            {
                return _mode;
            }
            set
            {
                if (_mode == value)
                {
                    return;
                }

                _mode = value;

                _control._xxx____x__xx__x_xx__x_((int)_mode - 1);

                _xx_x_xxx_x__xx___x_xxx_.__x_x__x______x___xx_xx = _mode == _x_x_x____xxx____xx_x__x._xx_x__xxx_xxx_xx___ ? _xxx___x_xxxx_x_x_x___x.__xx_xxxxxxx____xx_x_x : _xxx___x_xxxx_x_x_x___x.___xxxx__x_x__xxxxx;
                Settings._x____x______xxxx_xxx__x = _mode;
            }
        }

        /// <summary>
        /// Both calls are skipped when the document or organizer is null.
        /// </summary>
        public void _x__xxx_xx____xx__xxx_x_()
        {
            if (___xxxx___x_x_x___x_xx_x != null)
            {
                ___xxxx___x_x_x___x_xx_x.__xx___xx__xxxx______x();
            }

            if (Organizer != null)
            {
                Organizer._xx____xx___xx___xxx___();
            }
        }

        #endregion OnLoad

        /// <summary>
        /// Runs on a thread-pool task that is not awaited, so the method returns before loading
        /// ends. Each found id is refreshed with the filter check and counted. For example, with
        /// five ids and the cap reached after the third, processed is 3, the first three are
        /// removed, and two stay in _pendingIds for the header message.
        /// </summary>
        public void ____x_xx_xxx_x__x__xxx_x()
        {
            Task.Run(() =>
            {
                try
                {
                    // Elapsed time goes into both the search log and the result log.
                    var stopwatch = new System.Diagnostics.Stopwatch();
                    stopwatch.Start();
                    _isLoading = true;

                    // Posted after _isLoading is set so the header can show the loading text.
                    _headerThrottle._xxx____xxxxxxxx_x_x_x__(HeaderKey, HeaderValue);

                    // Search over Notes with an empty text, the full DateTime range, a limit of
                    // 10000 and the _xx_x__xxx_xxx_xx___ mode, whatever _mode currently is.
                    var searchInformation = Model._xx_x_x_xx_xxxx_x_xx__(
                        Guid.NewGuid(),
                        __xx__x_xx_xxxxxx_x___.Notes,
                        "", 0,
                        DateTime.MinValue, DateTime.MaxValue,
                        default(____xx_x______xx_xxx_xx_),
                        10000, _x_x_x____xxx____xx_x__x._xx_x__xxx_xxx_xx___, ___x_xx___x__xxxxx__x.Default, "");

                    Log.__xx_xx_x___xxxxxx____x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("ÜçùèÃÃÆÊà°§¡´Ã\u0084\u009E\u008Cet.gyWXX]I#)t2\u000CI", "") + $"{stopwatch.ElapsedMilliseconds}"));

                    // The cast result's check decides between processing the ids and logging the
                    // other outcome.
                    if (((__xx_x_xx__x_xxx_x_x____<_x_x_xxx_xx___xx_____x_>)searchInformation).__xx_x__x____xx__x_x__xx())
                    {
                        _pendingIds = searchInformation.__x_x_x__x_xxx_xx_x;

                        var processed = 0;
                        foreach (var id in _pendingIds)
                        {
                            _x_xx__xxxxxx_xx__xxxx_(id);

                            processed++;

                            if (TotalTaskCount >= _maxTasks)
                            {
                                break;
                            }
                        }
                        // Removes from the front exactly the ids that were refreshed, so
                        // _pendingIds keeps only the rest.
                        _pendingIds.RemoveRange(0, processed);

                        Log.__xx_xx_x___xxxxxx____x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("\u0007#7:\u000B\u0002\nU", "") + $"{processed}" + Decode("â§¿£»\u0096Ì\u0095\u0095p)dx>AC@\u001A(&o", "\u001B\nt)¦J¸Ú") + $"{stopwatch.ElapsedMilliseconds}" + Decode("^W", "") + $"{_pendingIds.Count}" + Decode("", "\u00A0Rîg'!«y;")));
                    }
                    else
                    {
                        Log.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("\u0084¨¹»»\u0081Ì\u0087\u0095\"{uclLIE_a<'9(\u0003\u0003\u0006\n\u00A0ðçáô\u0083ÄÞÌÚµí²´\u0090É\u0084\u0098Þbb4wKZD\u0017W+%'3\0\u0004\u0006\u000C\u001Cðâý÷", "Þï\u0081r\u0098*°©")));
                    }
                }
                catch (Exception exception)
                {
                    // Any exception during load is logged, not rethrown.
                    Log.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("ÎêúÅ×ÚÜÓ\u00ADê¦°¶\u008A\u0088Ô\u009Flc\u007F\u007F?DLWP%;?\"0\u0001L\u0006\nåéûó½ËÍ\u0092Í¯çªºü\u008F\u0083\u0082\u008C:\r", "¼ÃT¶\u000Bq¿thîñ«") + $"{exception}"));
                }
                finally // <= завершающие действия, выполняемые в любом случае
                {
                    // Reset before the final header post so that post drops the loading text.
                    _isLoading = false;

                    _headerThrottle._xxx____xxxxxxxx_x_x_x__(HeaderKey, HeaderValue);
                }
            });
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters cast to char. For example, seed 300 gives mask 45 at position 0 and 52
        /// at position 1. XOR is its own inverse, so the same call with the same key also reverses
        /// the result.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Calls the organizer once for each id in the document's ___x___x__x___xxxx_x____
        /// collection.
        /// </summary>
        public void _x__x_x_xxx_xx_x_x__xx_x()
        {
            foreach (var id in ___xxxx___x_x_x___x_xx_x.___x___x__x___xxxx_x____)
            {
                Organizer.___x___x__x_x_x____xx__x(id);
            }
        }

        /// <summary>
        /// Same walk as the method above, with the organizer's other per-id call.
        /// </summary>
        public void _x_xxxxx_xx_xxx_xxxxx_x_()
        {
            foreach (var id in ___xxxx___x_x_x___x_xx_x.___x___x__x___xxxx_x____)
            {
                Organizer.______xxxxx___xx__x_x__x(id);
            }
        }

        /// <summary>
        /// The control call always runs first. Events with an X coordinate below 15 stop there,
        /// before any position lookup.
        /// </summary>
        public void ___xxxxx__x__x___x_xx_x_(object sender, _xx_x_xx__x_xx_xx__xx__x e)
        {
            _control.__x__xxxx_x_xxxxx_x_x_xx();

            if (e._xxxx__x_xx__x__xxxxx_x < 15) return;
            var position = Organizer._xx_xxx__x___x_xx__x__x(
                new SKPoint(e._xxxx__x_xx__x__xxxxx_x,
                e.__x_x_xx__xxx__x_xx__xx), false);

            // When the model check fails, the event can only be marked unhandled, and only when
            // either out string from the organizer lookup is empty; otherwise the flag is left as
            // it was. No toggle happens on this path.
            if (!Model.__xx_x___xx__x__xxxxxxxx())
            {
                string first, second;
                _x______x_xx____x_x_x_xx start, end;
                bool isLink;
                Organizer._x___xxx_x_x_x_x_xxx_x_x(position,
                    out first, out second,
                    out start, out end, out isLink);

                if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second))
                {
                    e.__xxx____x_______xx_xx_x = false;
                }
                return;
            }

            var line = position.__x_xxx__x____xxx_x_xxx;
            var text = ___xxxx___x_x_x___x_xx_x.___xx_x__xx_xx_xxxx_x_xx(line);
            if (text.Length > 0)
            {
                // Clamped to the last character so a click past the end of the line still counts
                // as on it.
                var column = Math.Min(text.Length - 1, position._x__x__xxx__x__xx__xx_x_);
                Ixlerio.__xx_____x____xx_x_x_xxx kind = default;
                string prefix = default;
                var contentStart = __xxx___xxx_xx___xx_x__._xxxxx___xxx_______xx__(text, ref kind, ref prefix);

                if (kind == Ixlerio.__xx_____x____xx_x_x_xxx.UncheckedTask ||
                    kind == Ixlerio.__xx_____x____xx_x_x_xxx.CheckedTask)
                {
                    // Only the two characters right before the content start count as the
                    // checkbox. For example, content starting at 6 means columns 4 and 5 hit, and
                    // the range (line, 4) to (line, 6) is replaced.
                    if (column == contentStart - 2 ||
                        column == contentStart - 1)
                    {
                        var from = new _x______x_xx____x_x_x_xx(line, contentStart - 2);
                        var to = new _x______x_xx____x_x_x_xx(line, contentStart);
                        // The replacement depends on whether the line is an unchecked or a checked
                        // task, so each click swaps the state.
                        var replacement = kind == Ixlerio.__xx_____x____xx_x_x_xxx.UncheckedTask ? Decode("ÙÙ", "(\u0097ö<Ý\u0085ãç,°") : Decode("GQ", "±Nösgç¤é}");
                        bool changed;
                        Organizer._x_x_xxxxxxx_x__x_x_xxxx(
                            replacement, from, to, out changed, true);

                        // Marked handled only when a toggle was sent to the organizer.
                        e.__xxx____x_______xx_xx_x = true;
                    }
                }
            }

        }

        /// <summary>
        /// Ignores changes made by this class's own writes and changes on the header line, whose id
        /// is the document's ______xx_x_____xx_____.
        /// </summary>
        public void _xxx__x_xx_xx_xx_x__xx__(object sender, ____xx_x___xx_xx___xx_x e)
        {
            if (_isWriting)
            {
                return;
            }

            int line = e._____xxxx_x__xxx_xxx.__x_xxx__x____xxx_x_xxx;
            Guid id = ___xxxx___x_x_x___x_xx_x._x__x__x___x___x_xx_____(line);
            if (id == ___xxxx___x_x_x___x_xx_x.______xx_x_____xx_____)
            {
                return;
            }

            string key = id.ToString() + Decode("G", "") + line.ToString();
            _selectionThrottle._xxx____xxxxxxxx_x_x_x__(key, e);
            // Recorded after posting so UpdateItem will not overwrite this item until
            // ApplySelectionChange removes the key.
            _pendingEdits.Add(key);
        }

        /// <summary>
        /// Recomputes id and note line from the event's current line. GetNoteLineIndex reads the
        /// line below, which BuildItemText wrote as the index line for this task line.
        /// </summary>
        private void ApplySelectionChange(____xx_x___xx_xx___xx_x e)
        {
            int line = e._____xxxx_x__xxx_xxx.__x_xxx__x____xxx_x_xxx;
            Guid id = ___xxxx___x_x_x___x_xx_x._x__x__x___x___x_xx_____(line);
            int noteLine = GetNoteLineIndex(line);
            string key = id.ToString() + Decode("Õ", "") + line.ToString();
            _pendingEdits.Remove(key);

            // The transform keeps the note line's own text before its checkbox pair, then appends
            // the view line's two checkbox characters and the content between its two U+F400
            // markers. For example, a note line whose content starts at 8 keeps its first 6
            // characters.
            if (TryUpdateNotes(id, _xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Thought, noteLine, _lastRefresh[id], text =>
            {
                string current = ___xxxx___x_x_x___x_xx_x.___xx_x__xx_xx_xxxx_x_xx(line);
                int start = current.IndexOf('\uf400');
                if (start == -1)
                {
                    // The view line must hold both U+F400 markers that FormatLine places; without
                    // them the transform throws out of the throttle callback.
                    throw new Exception(Decode("§\u009B¾k~|}StKVH*%?\u000C0\u0001\n\u0018\u001EÁáñåÿÆØÖÈá¥¦¥®\u008D\u0085\u0095Ù`|/eiEYF", "îÀ<\u0003Ùø"));
                }

                start++;
                int end = current.IndexOf('\uf400', start);
                if (end == -1)
                {
                    throw new Exception(Decode("QqdBAU&:\u00032=\u0011\u0005\u001C\u0014ÕçèññÁèÚØ²¦\u00AD¡¹\u0091Ê\u009C\u0091stg{{\u0003KE\u0018Z()", "u7~ì®\u0018ûÐò"));
                }

                string tail = current.Substring(start, end - start);
                // The two characters just before the first marker, which are the checkbox pair
                // that the click handler toggles.
                string marker = current.Substring(start - 3, 2);
                Ixlerio.__xx_____x____xx_x_x_xxx kind = default;
                string prefix = default;
                int contentStart = __xxx___xxx_xx___xx_x__._xxxxx___xxx_______xx__(text, ref kind, ref prefix);
                // Steps back over the note line's own checkbox pair so it is replaced, not
                // duplicated.
                contentStart -= 2;
                string head = "";
                if (contentStart > 0)
                {
                    head = text.Substring(0, contentStart);
                }

                return head + marker + tail;
            }))
            {
                // The write succeeded, so the refresh time moves forward; the item is not
                // re-rendered.
                _lastRefresh[id] = DateTime.UtcNow;
                return;
            }

            // The notes changed after the last refresh, so the edit is dropped and the item is
            // rebuilt from the current notes.
            Log._x_______xx_____x___xx(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("\u0018;?A\u0006\0\u0002\u0018¤üóê\u0080ÊÁÑÕ¥£´¼ÿ\u0087\u008B\u0080\u009Eq*epz\u0006Y[\u001B&&p>*\0\u0001S\ràû¯ãíÀÊÆÜ¤çãõ©\u0093\u008E\u0090\u008Ciii5oVG\\YM?at8\n\u0008\u001E\u0010\u001Bö¬þûÅÍ\u008FßÓä¿½ù\u0084\u0088Î\u0082\u0095hg2{E\u0007BZO7d", "ª:E\"}7")));

            _x_xx__xxxxxx_xx__xxxx_(id);
        }

        private bool TryUpdateNotes(Guid id, _xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ kind, int lineIndex, DateTime since, Func<string, string> update)
        {
            string notes = Model.__x_xx__x___xxxx_xx_x_xx(id,
                kind, out string _, out DateTime modified, false);
            if (modified > since)
            {
                return false;
            }

            var lines = notes.Split('\n');
            lines[lineIndex] = update(lines[lineIndex]);
            notes = string.Join(Decode("\u001F", "k~gÃ8\u0013.û\u0015"), lines);
            Model._xxx_________xx_x_____x(id, kind, notes, false,
                __x__xx__xx_x_xx_xxx_xx.ToDoList);

            return true;
        }

        /// <summary>
        /// Returns -1 when the next line does not end with U+F403. If the remaining text does not
        /// parse, the result is 0, because int.TryParse sets its out value to 0 on failure.
        /// </summary>
        private int GetNoteLineIndex(int line)
        {
            var text = ___xxxx___x_x_x___x_xx_x.___xx_x__xx_xx_xxxx_x_xx(line + 1);
            if (!text.EndsWith(_emptyItemText))
            {
                return -1;
            }

            text = text.Remove(text.Length - 1);
            int index = -1;
            int.TryParse(text, out index);

            return index;
        }

        /// <summary>
        /// Refresh that re-checks the list's filter, so the item can enter or leave the view.
        /// </summary>
        public void _x_xx__xxxxxx_xx__xxxx_(Guid id)
        {
            RefreshItem(id, true);
        }

        /// <summary>
        /// Refresh that keeps the item's current listed state; an item not already in the list is
        /// left out.
        /// </summary>
        public void _xxxxx____xx_x_x_x_x_x__(Guid id)
        {
            RefreshItem(id, false);
        }

        /// <summary>
        /// A missing source clears the item's text if the document still holds it. Otherwise the
        /// item is placed after the id just before it in list order; when it is first or absent
        /// from the list, previousId stays null and UpdateItem inserts it after the header id.
        /// </summary>
        private void RefreshItem(Guid id, bool checkFilter)
        {
            var source = Model._x_______x__x__x_xx(id);
            if (source == null)
            {
                if (___xxxx___x_x_x___x_xx_x.__x__xx_xxx__x_xxx_x___(id))
                {
                    ClearItem(id);
                }
                return;
            }

            var wasListed = _xx_x_xxx_x__xx___x_xxx_.___x_x_____xxxx___x_xx_.Any(item => item.Id == id);

            var isListed = checkFilter ? _xx_x_xxx_x__xx___x_xxx_.___xx_xxxxxx___xx_xx__(source) : wasListed;

            if (wasListed || isListed)
            {
                Guid? previousId = null;
                if (isListed)
                {
                    var ids = _xx_x_xxx_x__xx___x_xxx_.___x_x_____xxxx___x_xx_.Select(item => item.Id).ToList();
                    var index = ids.IndexOf(id);
                    if (index > 0)
                    {
                        previousId = ids[index - 1];
                    }
                }
                UpdateItem(source, wasListed, isListed, previousId);
            }
        }


        /// <summary>
        /// Snapshots each document item's text, clears the document, then adds back, in list order,
        /// only the sources that had text. Document items no longer in the list are dropped, and
        /// list items absent from the document stay absent.
        /// </summary>
        public void _x__x_x__x_xxxx__xxx_x__()
        {
            lock (_syncRoot)
            {
                _isWriting = true; // to skip SelectedTextChanged
                var sources = _xx_x_xxx_x__xx___x_xxx_.___x_x_____xxxx___x_xx_.ToList();
                var texts = new Dictionary<Guid, string>();
                foreach (var id in ___xxxx___x_x_x___x_xx_x.___x___x__x___xxxx_x____)
                {
                    texts[id] = ___xxxx___x_x_x___x_xx_x._xxxxxx_xx_x__xxxxx_xx__(id);
                }
                ___xxxx___x_x_x___x_xx_x.__xx___xx__xxxx______x();

                foreach (var source in sources)
                {
                    if (texts.ContainsKey(source.Id))
                    {
                        ___xxxx___x_x_x___x_xx_x._x_x_x_x_xxx_x___x_xxxx_(0, source.Id);
                        ___xxxx___x_x_x___x_xx_x.__xxxx___x_x_____x_xx(source.Id, texts[source.Id]);
                    }
                }
                _isWriting = false;

                // Posted because the clear also removed the header text.
                _headerThrottle._xxx____xxxxxxxx_x_x_x__(HeaderKey, HeaderValue);
            }
        }

        /// <summary>
        /// Re-runs IsIncluded for thought sources only and updates just those whose result differs
        /// from _includedItems. Every such thought needs an entry there, that is, it must have
        /// passed through UpdateItem before.
        /// </summary>
        public void _x___xxx_x_____x___x_x()
        {
            _control.___x_xxxx__x_____xxxx_xx();

            var sources = _xx_x_xxx_x__xx___x_xxx_.___x_x_____xxxx___x_xx_.ToList();

            for (var index = 0; index < sources.Count; index++)
            {
                var source = sources[index];
                if (source is _xx_xx_x__x_x_xx_xx_xxx_)
                {
                    var thought = (_xx_xx_x__x_x_xx_xx_xxx_)source;
                    var included = IsIncluded(((___x_xx_x__xxx__x__x___)thought).Id);
                    if (_includedItems[((___x_xx_x__xxx__x__x___)thought).Id] != included)
                    {
                        var wasListed = true;
                        var isListed = true;
                        // Uses the position in the snapshot, so the first source gets null.
                        Guid? previousId = index <= 0 ? null : sources[index - 1].Id;

                        UpdateItem(thought, wasListed, isListed, previousId);
                    }
                }
            }
        }

        /// <summary>
        /// A thought passes only if it exists, is not forgotten, matches any type filter and, when
        /// tags are set, relates to one of them. For example, tags {A, B} with related {C, B}
        /// passes at B.
        /// </summary>
        private bool IsIncluded(Guid id)
        {
            var thought = Model._xxx_x_____x_x__x_x____x(id).Thought;
            if (thought == null)
            {
                return false;
            }

            if (thought.ForgottenDateTime.HasValue)
            {
                return false; // forgotten thoughts are not listed
            }

            if (_xx____x__x__x__x___x_x.HasValue && thought.TypeId != _xx____x__x__x__x___x_x)
            {
                return false;
            }

            if (_x_x__xx_x____x___x_x__x.Count > 0)
            {
                var relatedIds = Model._xxx_xxx__x_____x_xxx_xx(((___x_xx_x__xxx__x__x___)thought).Id, false, true).Data.___x__x_xx____x_x___x.Select(related => ((___x_xx_x__xxx__x__x___)related).Id).ToList();

                foreach (var tagId in _x_x__xx_x____x___x_x__x)
                {
                    if (relatedIds.Contains(tagId))
                    {
                        return true;
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the hidden-item text under the same lock and _isWriting guard as UpdateItem.
        /// </summary>
        private void ClearItem(Guid id)
        {
            lock (_syncRoot)
            {
                try
                {
                    _isWriting = true; // to skip SelectedTextChanged
                    ___xxxx___x_x_x___x_xx_x.__xxxx___x_x_____x_xx(id, _emptyItemText);
                }
                finally
                {
                    _isWriting = false;
                }
            }
        }

        /// <summary>
        /// Records the refresh time before building the text so a later TryUpdateNotes compares
        /// against this render. The three branches cover leaving, entering and staying; the fourth,
        /// neither listed nor listing, throws, and RefreshItem never reaches it. A staying item is
        /// written only when its text changed.
        /// </summary>
        private void UpdateItem(IAttachmentSource source, bool wasListed, bool isListed, Guid? previousId)
        {
            if (_pendingEdits.Any(key => key.StartsWith(source.Id +
                Decode("Ú", "\u000B¼\u0088\u0090xõ"))))
            {
                return;
            }

            if (___xxxx___x_x_x___x_xx_x == null)
            {
                return;
            }

            lock (_syncRoot)
            {
                try
                {
                    _isWriting = true; // to skip SelectedTextChanged
                    // Set even when the text ends up unchanged.
                    _lastRefresh[source.Id] = DateTime.UtcNow;
                    // Listed but not included still occupies a slot, holding the hidden-item text.
                    var include = isListed && IsIncluded(source.Id);
                    _includedItems[source.Id] = include;
                    int taskCount = 0;
                    int referenceCount = 0;
                    if (wasListed && !isListed)
                    {
                        ___xxxx___x_x_x___x_xx_x.__xxxx___x_x_____x_xx(source.Id, _emptyItemText);
                    }
                    else if (!wasListed & isListed)
                    {
                        if (!___xxxx___x_x_x___x_xx_x.__x__xx_xxx__x_xxx_x___(source.Id))
                        {
                            // An entering item goes after its list predecessor, or after the
                            // header id when it has none.
                            if (previousId != null)
                                ___xxxx___x_x_x___x_xx_x._xx_x_x_xx__xx__xx__xxxx(previousId, 0, source.Id);
                            else
                                ___xxxx___x_x_x___x_xx_x._xx_x_x_xx__xx__xx__xxxx(___xxxx___x_x_x___x_xx_x.______xx_x_____xx_____, 0, source.Id);
                        }

                        var text = include ? BuildItemText(source, out taskCount, out referenceCount) : _emptyItemText;
                        ___xxxx___x_x_x___x_xx_x.__xxxx___x_x_____x_xx(source.Id, text);
                    }
                    else if (wasListed & isListed)
                    {
                        var text = include ? BuildItemText(source, out taskCount, out referenceCount) : _emptyItemText;
                        if (___xxxx___x_x_x___x_xx_x._xxxxxx_xx_x__xxxxx_xx__(source.Id) != text)
                        {
                            ___xxxx___x_x_x___x_xx_x.__xxxx___x_x_____x_xx(source.Id, text);
                        }
                    }
                    else
                    {
                        throw new Exception(Decode("", "4\u009C\u0002íD"));
                    }

                    // Zero when the item left or is hidden, because only BuildItemText sets the
                    // counts.
                    _taskCounts[source.Id] = taskCount;
                    _headerThrottle._xxx____xxxxxxxx_x_x_x__(HeaderKey, HeaderValue);
                }
                finally
                {
                    _isWriting = false;
                }
            }
        }

        private static readonly ILogger Log = _x__xx_xx_x_xx___x_x_x_.GetLogger(Decode("/êìÒåÿÌÂ\u009Dù\u00AD¡ª¸©Ê¥\u009D\u008Dd{!Br`D~P33\u000600\u0013\u000F\u0003", "\ri9ËZ"));
        private static readonly string HeaderKey = Decode("ÅÅÞ", "g\u00A0PKõ\nõ");
        private static readonly string HeaderValue = Decode("39-", "\u001DS³-");
        private static readonly string TaskPattern = Decode("û\u0084\u008C\u0084ÿèæüõÛÕÚÆ?%\",=\rW\u001A\u0006~}co|J\u0016YGA¼\u00A0¹»\u008B\u0080\u008FëÊïáó", "\u0098ZÃî\u0003äEÙn;ü\"${");
        private static readonly string ReferencePattern = Decode("", "Í\ns\u0091°c");

        /// <summary>
        /// Returns 0 when no item has been counted yet.
        /// </summary>
        private int TotalTaskCount
        {
            get
            {
                int total = 0;
                foreach (var count in _taskCounts.Values)
                {
                    total += count;
                }
                return total;
            }
        }

        /// <summary>
        /// Rebuilt in full on each call from TotalTaskCount, _isLoading, the filters and
        /// _pendingIds; each part ends with U+F401. Failures writing the header line are logged,
        /// not thrown.
        /// </summary>
        private void UpdateHeader(string value)
        {
            int count = TotalTaskCount;
            string prefix = Decode("pyBKO", "");
            string number = count.ToString(Decode("\u000Cy", "Ôº»ö4×Ï\u0080~K\u0092~\u009D&¤\r¡e\u0087"));
            string separator = Decode("ü", "FúÆÔLT-]T");
            string header = prefix + number + separator +
                                          (count == 1 ?
                                              _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("ÈÌîÞôÖµ¹ú\u008F\u008D\u00AD\u009F§\u009Bhi}uE", "ÄÒ\u0002\u00032B"), 0, false) :
                                              _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("\r\u000F#\u00019\u0015ðþ¿ÌðâÂÇë§§´¾°\u0082", "Ñ\u0001G?MfK´\u0017,"), 0, false));

            string text = header + '\uf401';
            if (_isLoading)
            {
                text += Decode("'", "") + _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("'\u0015ÅçÃÿîÐ\u0085çÉ¤¦º¼²\u0084", ""), 0, false);
                // While loading, an extra part is added only when nothing has been counted yet.
                if (count == 0)
                {
                    text += Decode("Û", "") + _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "Ñmâ£S~å}Øë"), 0, false) + '\uf401';
                }
            }
            else
            {
                if (count == 0)
                {
                    // With no count, the text differs by whether a type or tag filter is active.
                    if (!_xx____x__x__x__x___x_x.HasValue && _x_x__xx_x____x___x_x__x.Count == 0)
                    {
                        text += Decode("Ó", "") + _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", ""), 0, false) + '\uf401';
                    }
                    else
                    {
                        text += Decode("1", "ÜrÝ\u000E@\u008Ch") + _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "jÌo.:¿¹ã@ù§¿ª'\u0086ù"), 0, false) + '\uf401';
                    }
                }

                // Appears only after loading, when the cap stopped the load early; the message is
                // formatted with _maxTasks.
                if (_pendingIds.Count > 0)
                {
                    text = text +
                        Decode("8", "wÚ±.\u0087Þ#¯") +
                        _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode(":\u001A8ìÆøëë\u0088þÛÖ§\u0086¼³»\u0097¸\u009C¾mzQe{mEW^$&", "sý\u0014èV»r\u0018±Nà2Zo"), new[] { _maxTasks.ToString(Decode("{\u000C", "pÞÁ$\u0013\u00186Ú¹¶")) }) +
                        Decode("}f&(\u001A\u0006\u0014E]àâúï\u008FÚÙÍÛÿûãÿÃÁÕ", "") + '\uf401';
                }
            }

            try
            {
                ___xxxx___x_x_x___x_xx_x.__xxxx___x_x_____x_xx(___xxxx___x_x_x___x_xx_x.______xx_x_____xx_____, text);
            }
            catch (Exception exception)
            {
                Log.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("¯\u0089\u009Bewz|sM\nDH['9=5\u0005I$\u0018:êÀúéÕ\u0092¥", "Ô4ìôV4\u0001ýPÏ\u008E") + $"{exception}"));
            }
        }

        /// <summary>
        /// A source with no matching lines yields just U+F403, the same text as a hidden item but
        /// with zero counts. The first match adds a title line with the source name and, for
        /// thoughts only, its path. Each match adds its formatted line and then an index line
        /// holding lineIndex - 1 and U+F403, which GetNoteLineIndex later parses.
        /// </summary>
        private string BuildItemText(IAttachmentSource source, out int taskCount, out int referenceCount)
        {
            taskCount = 0;
            referenceCount = 0;

            // Thought sources read the Thought notes and every other source reads the Link notes.
            var notes = Model.__x_xx__x___xxxx_xx_x_xx(source.Id, source is _xx_xx_x__x_x_xx_xx_xxx_ ? _xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Thought : _xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Link,
                out string _, out DateTime _, false);

            var document = new ____xx___xx_xx__xxxx_x__(__x___xxxx__xxxx_x___x_.PlainText, false);
            document.__xxxx___x_x_____x_xx(document.______xx_x_____xx_____, notes);

            var found = 0;
            var plain = new System.Text.StringBuilder();
            var result = new System.Text.StringBuilder();
            for (var lineIndex = 0; lineIndex < document._xxx_xxxx__xx_xx_x___xx_; lineIndex++)
            {
                var line = document.___xx_x__xx_xx_xxxx_x_xx(lineIndex);
                // The helper test can exclude a line even when the pattern matches.
                var isTask = _taskRegex.IsMatch(line) && !__xxx___xxx_xx___xx_x__.___x__x_xx_______xx_xxx(line);
                var isReference = !isTask && _referenceRegex.IsMatch(line) && !__xxx___xxx_xx___xx_x__.___x__x_xx_______xx_xxx(line);

                if (isTask)
                {
                    taskCount++;
                }
                if (isReference)
                {
                    referenceCount++;
                }
                if (isTask || isReference)
                {
                    if (found == 0)
                    {
                        string path;
                        if (source is _xx_xx_x__x_x_xx_xx_xxx_)
                        {
                            path = Model._xxx____xxxxx___xxxxxx__((_xx_xx_x__x_x_xx_xx_xxx_)source, null, false);
                        }
                        else
                        {
                            path = "";
                        }

                        plain.Append(Decode("¥®·»ù", "") + __xxx___xxx_xx___xx_x__.___x_______x_xx___xxxx__(source._______xx______xx_______, true) + Decode("p\u001C", "ÁÖÝ¶") + path + Decode("(\u0002", ""));
                        result.Append(Decode("DMV\\Ø", "\u0012×:Ctt¹^h") + __xxx___xxx_xx___xx_x__.___x_______x_xx___xxxx__(source._______xx______xx_______, true) + Decode("ì\u0090", "") + path + Decode("|", "M§sì0,") + '\uf401' + Decode("\u0002", ""));
                    }

                    var text = document.__xx_xxx_xxxx__x_xxx___x(lineIndex, 0, false, false);
                    // The plain builder holds the text collected so far and is passed to the
                    // helper along with the line.
                    text = __xxxx__x__xx___x_x____x._x_x__xx_xx___x__xx_xxx_(text, plain);

                    plain.Append(text + Decode("¥", "\u000C±\u00ADDó\u009B¦é"));
                    text = FormatLine(text);
                    
                    result.Append(text + Decode("\u0016", ""));
                    result.Append($"{lineIndex - 1}{'\uf403'}" + Decode("h", "ù\u009B\u0010¼"));
                    
                    found++;
                }
            }
            // Ends the whole item text with the same character used as the hidden-item text.
            result.Append('\uf403');

            return result.ToString();
        }

        /// <summary>
        /// Only the last line of the text is changed: its content is wrapped in U+F400 markers
        /// after the prefix. For example, length 10 with content start 6 gives characters 0–5, a
        /// marker, characters 6–9, a marker. A line with no content gets two markers at its end, so
        /// ApplySelectionChange still finds both.
        /// </summary>
        private string FormatLine(string text)
        {
            text = text.Replace(Decode("\u009E", "yXåÜ\u0099à_ü·qQ¾~"), '\uf401' + Decode("\u009C", "[C\u001DÚÖª¶á\u0080Ð%&"));

            var lines = text.Split('\n');
            var last = lines[lines.Length - 1];
            Ixlerio.__xx_____x____xx_x_x_xxx kind = default;
            string prefix = default;
            var contentStart = __xxx___xxx_xx___xx_x__._xxxxx___xxx_______xx__(last, ref kind, ref prefix);
            if (last.Length > contentStart)
            {
                last = $"{last.Remove(contentStart)}" + '\uf400' + $"{last.Substring(contentStart)}" + '\uf400';
            }
            else
            {
                last += "\uf400\uf400";
            }
            lines[lines.Length - 1] = last;

            return string.Join(Decode("ñ", "ì\u0013R©Ö\u008Fä"), lines);
        }

        /// <summary>
        /// Only thought sources that pass IsIncluded, in list order.
        /// </summary>
        public List<Guid> ___xx_xx__xxxx___x_x_xx_()
        {
            return _xx_x_xxx_x__xx___x_xxx_.___x_x_____xxxx___x_xx_
                .Where(source => source is _xx_xx_x__x_x_xx_xx_xxx_ && IsIncluded(source.Id))
                .Select(source => source.Id)
                .ToList();
        }
    }
}
