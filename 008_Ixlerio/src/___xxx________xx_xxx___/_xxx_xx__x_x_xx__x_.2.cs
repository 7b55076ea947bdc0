using Ixlerio.___x__xxxx__xx__x_x_;
using Ixlerio.___x_xx_x_______x_x;
using Ixlerio.___xx_xx_xx__x__xxx;
using Ixlerio._xx_x____x__x___x__;
using Ixlerio._xx_x______xxx__x_x;
using Ixlerio._xxx__x_______x__x_;
using Ixlerio._x_x___x_x_xxxx_xx_;
using Ixlerio._x_x_xx_x_xx____xx_;
using Ixlerio._x___x__xxx__xxx_xx;
using Ixlerio.___xx___xx__x_x_x_x;
using Ixlerio.__x__x___xx_x_xx_x_;
using Ixlerio.__xxx__x_x_x___x___;
using Ixlerio._xxx__x_xxxx_____xx;
using Ixlerio.___xx__xx_x_xxx_x__;
using Ixlerio.___xx__x_x__xx___x_;
using Ixlerio.___xx__x_x__xx__x__;
using Ixlerio.___xx__x_x__xx____x;
using Ixlerio.___xxx_x_x_xx__x___;
using Ixlerio.___xxx_xxx_x__x__x__;
using Ixlerio.__x_x___xxx_xx_x__x_;
using Ixlerio.___x_x__x_xx_x_x_x__;
using Ixlerio.___x_xx_xx_x__xxx___;
using Ixlerio.__xx_x_xx_x_xx_x__x_;
using Ixlerio.__xx_x_xx_x_xx_xx_x_;
using Ixlerio.__xx____x_xx__x_x__x_;
using Ixlerio.__x_xx______x____x_x_;
using Ixlerio.__x_xx__x__xx_x___x__;
using Ixlerio.__x_xx__x_x___x__xx__;
using Ixlerio.__x_xx__x__xx_x_x____;
using Ixlerio.__x__x___x__x______xx;
using Ixlerio.__x__x_____xxx____x__;
using Ixlerio.__x__x_xx_x_x_x__x___;
using Ixlerio.__________xxxxx_x_xx_;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ixlerio.___xxx________xx_xxx___ {
    public partial class _xxx_xx__x_x_xx__x_ {
        public _xxx___x_xxxx_xxxxx_ __xxxxx__xxxxxxxx_x_xxx_ = EditorDrawingSettings.__x__x__xxx__xx__xx_x___;
        /// <summary>
        /// Holds the single character U+200B.
        /// </summary>
        public readonly string _x__x___x_x___x_xx_x = $"{'\u200B'}";
        public readonly object _x__xx__x_xx_x__xx_xxx_ = new object();
        private readonly object syncRoot = new object();
        /// <summary>
        /// Emptied by the reset method and not otherwise touched here.
        /// </summary>
        private List<string> cachedLines = new List<string>();
        /// <summary>
        /// One marker per block that DetectMarker recognises, ordered by line while
        /// __xxxxx___xx_x_x___x_xxx is false; RemoveMarkerAt and UpdateFenceStates both rely on
        /// that order.
        /// </summary>
        private List<_xx___xx_x___x__xxxx__x_> blockMarkers = new List<_xx___xx_x___x__xxxx__x_>();
        private List<__x__x___x_x_xx__xx_xxx_> trackedItems = new List<__x__x___x_x_xx__xx_xxx_>();
        private Queue<__xxxxx_x__xx___x_xx___> pendingChanges = new Queue<__xxxxx_x__xx___x_xx___>();
        private Dictionary<Guid, _xx_xxx__x__x_xxxxxxx_x> entriesById = new Dictionary<Guid, _xx_xxx__x__x_xxxxxxx_x>();
        /// <summary>
        /// The pattern is assembled once per instance from pieces returned by
        /// _xxx_____x_xx_x_xx__x_, joined with _x____xxx__xxx_xx____xxx between each pair.
        /// </summary>
        private Regex blockPattern = new Regex(_xxx_____x_xx_x_xx__x_("ä¬\u0096\u008C\u009A§T!blfJH\t", "\u0090ß«¼\u000E? f1") + _x____xxx__xxx_xx____xxx + _xxx_____x_xx_x_xx__x_("%<}MGDk\u0013#->3\r\u00113L!Ó¡ºÂþ", "") + _x____xxx__xxx_xx____xxx + _xxx_____x_xx_x_xx__x_("", "P¥\r«Ùi\u0018§¹") + _x____xxx__xxx_xx____xxx + _xxx_____x_xx_x_xx__x_("$«®§é´ÀÅÝ×Í\u009A÷\u0088\u008CÈÁ«©", ":k\u0083Pô1\"/") + _x____xxx__xxx_xx____xxx + _xxx_____x_xx_x_xx__x_("\u0095äÿô\u0098\u0097Ú\u009B`kdqoK^\\]\u001Cj-:0\u000C\u0018-B#Ñ§¼Àü", "O8ÌtÂ@Î") + _x____xxx__xxx_xx____xxx + _xxx_____x_xx_x_xx__x_("\u0003NEZSª", "n·uÂò,\n5\u008F7") + _x____xxx__xxx_xx____xxx + _xxx_____x_xx_x_xx__x_("ø\u0095", ""));
        /// <summary>
        /// These line numbers are moved by ShiftMarkers together with the markers, so they stay
        /// attached to the same text after lines are inserted or removed.
        /// </summary>
        private List<int> markedLines = new List<int>();
        /// <summary>
        /// Each template is built from string pieces around the placeholder
        /// ___xx__x___xxxx___x_xx_x; singleTemplate has no placeholder.
        /// </summary>
        private readonly string wrapTemplate = _xxx_____x_xx_x_xx__x_("(", "PÎ\u009B[ê|>½Oh½") + ___xx__x___xxxx___x_xx_x + _xxx_____x_xx_x_xx__x_("8{,%BU\u0001\u000B\0l:o", "") + ___xx__x___xxxx___x_xx_x + _xxx_____x_xx_x_xx__x_("å", "");
        private readonly string singleTemplate = _xxx_____x_xx_x_xx__x_("", "\u000B§(Á¾ñã\u001D\u00AD1\u0005\u0012S");
        private readonly string pairTemplate = _xxx_____x_xx_x_xx__x_("`L\u001AO", "") + ___xx__x___xxxx___x_xx_x + _xxx_____x_xx_x_xx__x_("Ý\u0098Ñ", "æ¹uË\u000C\u0087\u000EÁB");
        private readonly string parenTemplate = _xxx_____x_xx_x_xx__x_("(", "") + ___xx__x___xxxx___x_xx_x + _xxx_____x_xx_x_xx__x_("\u008E", "W)ÅlR\u0005fd#Û³");
        private readonly string prefixTemplate = _xxx_____x_xx_x_xx__x_("è¹\u0090ÆÎ", "") + ___xx__x___xxxx___x_xx_x;
        /// <summary>
        /// The eight values appear in a fixed order, which any code that indexes this array depends
        /// on.
        /// </summary>
        private _x___x_xxxxxxxx_xxx__x_[] supportedKinds = new _x___x_xxxxxxxx_xxx__x_[8] {
            _x___x_xxxxxxxx_xxx__x_._xxxxx__x__xx__xx_______,
            _x___x_xxxxxxxx_xxx__x_.__x_x_x___xxx_xx_xxxxx,
            _x___x_xxxxxxxx_xxx__x_.__xxx_xxxxxx__xx_xxxx_xx,
            _x___x_xxxxxxxx_xxx__x_._xxxxxxxx__xxx____x__xxx,
            _x___x_xxxxxxxx_xxx__x_._x____x_xx__x___xxxx___,
            _x___x_xxxxxxxx_xxx__x_._x_xx_x__xxxx_x_x____xx_,
            _x___x_xxxxxxxx_xxx__x_._xx_x_xxx_xx__x____x_x_,
            _x___x_xxxxxxxx_xxx__x_._x_x_xxx____xx_xx__x__xx
        };
        private Dictionary<___xxx_x_x___xx_x___x_x, HashSet<_xx_x_____xxxx_x_____xx_>> rangesByKind = new Dictionary<___xxx_x_x___xx_x___x_x, HashSet<_xx_x_____xxxx_x_____xx_>>();
        /// <summary>
        /// The reset method is called before the handlers are attached, so its reset event does not
        /// reach OnReset during construction; the marker list simply starts empty.
        /// </summary>
        public _xxx_xx__x_x_xx__x_(___xxxxxxx_x_x___x__xx mode, bool flag) {
            _x_x__x_______xxx_xx_xxx = Guid.NewGuid().ToString();
            _xxxx_xxxx__x__x__x___xx = mode;
            __x___xx______x_x_xx_xx = flag;
            _xx__xx_x__xxxxx__x_x_x = new _xxxxx_x__xxx____x_x(this);
            __xxx___xx__x____xxx_x();
            _xxxx___x__xxx____x_x_x += new EventHandler(OnReset);
            __x_x_____x__x_x__xxxx_ += new EventHandler<_x_xxx__xxxxxxx___x_xxxx>(OnLineChanged);
            _xxx_xx_x_xx__xxxx_x____ += new EventHandler<_x_xxx__xxxxxxx___x_xxxx>(OnLinesRemoved);
            _x_xxxx_x_x_xxx____xx_xx += new EventHandler<_x_xxx__xxxxxxx___x_xxxx>(OnLinesInserted);
        }
        /// <summary>
        /// Clears every cache and queue, signals a change through ___xxx_x_x_xxx_xx__x__xx, and
        /// raises the reset event last, so handlers such as OnReset see the emptied state.
        /// </summary>
        public void __xxx___xx__x____xxx_x() {
            cachedLines.Clear();
            trackedItems.Clear();
            entriesById.Clear();
            ___x_xx_x__x___xxxx_____(0, null);
            ___xxx_x_x_xxx_xx__x__xx?.Invoke(this, __xxxxx_x__xx___x_xx___._x____xxx_x_xx___x__xx_(__x_x__x_x___xxx__xx___x(__x__xxx_x_x__x____x__), ___x__x__xx___x__xx_x_x));
            _xx__xx_x__xxxxx__x_x_x._xxxx__xxx__xx____x___();
            pendingChanges.Clear();
            blockMarkers.Clear();
            _xxxx___x__xxx____x_x_x?.Invoke(this, EventArgs.Empty);
        }
        private void OnLinesInserted(object sender, _x_xxx__xxxxxxx___x_xxxx args) {
            // In the mode __x___x_xxxx____xx_xx__x, markers are not maintained incrementally, and
            // this handler and the other edit handlers do nothing.
            if (_xxxx_xxxx__x__x__x___xx != ___xxxxxxx_x_x___x__xx.__x___x_xxxx____xx_xx__x) {
                // Markers at or after the insertion line move down by the inserted count,
                // including a marker on the insertion line itself.
                ShiftMarkers(args.___x_xxxxx_xx_xxx__x__x, args.___x_____x__xxx__x_xx__x);
            }
        }
        private void OnLinesRemoved(object sender, _x_xxx__xxxxxxx___x_xxxx args) {
            if (_xxxx_xxxx__x__x__x___xx != ___xxxxxxx_x_x___x__xx.__x___x_xxxx____xx_xx__x) {
                for (int line = args.___x_xxxxx_xx_xxx__x__x; line < args.___x_xxxxx_xx_xxx__x__x + args.___x_____x__xxx__x_xx__x; line++) {
                    // The OR keeps the dirty flag set once any removal succeeds, so fence states
                    // are recomputed even if later lines had no marker.
                    _x_x_______x___xx_xx__ |= RemoveMarkerAt(line);
                }
                ShiftMarkers(args.___x_xxxxx_xx_xxx__x__x, -args.___x_____x__xxx__x_xx__x);
                RefreshMarkers();
            }
        }
        /// <summary>
        /// Sorting runs before the fence update because UpdateFenceStates pairs fences in list
        /// order.
        /// </summary>
        private void RefreshMarkers() {
            if (__xxxxx___xx_x_x___x_xxx) {
                SortMarkers();
            }
            if (_x_x_______x___xx_xx__) {
                UpdateFenceStates();
            }
        }
        /// <summary>
        /// A changed line can alter its whole block, so every marker in that block is dropped and
        /// the block is re-detected from its first line.
        /// </summary>
        private void OnLineChanged(object sender, _x_xxx__xxxxxxx___x_xxxx args) {
            if (_xxxx_xxxx__x__x__x___xx != ___xxxxxxx_x_x___x__xx.__x___x_xxxx____xx_xx__x) {
                bool renumber = false;
                int renumberFrom = -1;
                int line = args.___x_xxxxx_xx_xxx__x__x;
                // Checked before the block's markers are rebuilt; it decides whether a following
                // list needs renumbering when this block is no longer a list item.
                bool continuesList = _xx_x__x__xx_x_xxx___x_x(line);
                List<string> block = _x_x_x_____xxx_x_x__xx_(line, out var blockStart);
                for (int i = blockStart; i < blockStart + block.Count; i++) {
                    _x_x_______x___xx_xx__ |= RemoveMarkerAt(i);
                }
                line = blockStart;
                bool isListItem = false;
                bool isContainer = false;
                _xx___xx_x___x__xxxx__x_ marker = DetectMarker(line);
                if (marker != null) {
                    blockMarkers.Add(marker);
                    // The new marker is appended at the end, so the list is flagged as unsorted
                    // until RefreshMarkers sorts it.
                    __xxxxx___xx_x_x___x_xxx = true;
                    _x_x_______x___xx_xx__ = true;
                    isListItem = marker.__xxx__xx__x_x____xxx__x == _xx_xxxxx____xxxxx_xx__x.___xx__x__xx_xx__x_;
                    isContainer = marker.__xxx__xx__x_x____xxx__x == _xx_xxxxx____xxxxx_xx__x.__x_x_xxxxx_x__xxxxx_x_;
                    if (args.__x____x__x___x__xxxxx_ == ___xx_____x_x_xx___x_xx_._xxxxx_xx_xx____x_____xx && isListItem) {
                        renumber = true;
                        renumberFrom = line;
                    }
                }
                // When a non-list block follows a list, numbering resumes from the next line;
                // RenumberList walks back from there to find where the run starts.
                if (!isListItem && continuesList) {
                    renumber = true;
                    renumberFrom = line + 1;
                }
                // Renumbering happens only when this flag is set, and only after RefreshMarkers,
                // so the edits it makes see ordered markers.
                if (args._x_____x__x_xxx_x__xx_x) {
                    RefreshMarkers();
                    if (renumber) {
                        // The callbacks turn each renumbering step into a removal and an insertion
                        // at document positions, both tagged with the same change kind and the
                        // args' value.
                        RenumberList(renumberFrom, _xxx_xx_x_xx_x_xx____x_x, ___x____xxxx__xx_xx_, delegate(_xx_x_____xxxx_x_____xx_ position, int length) {
                            _xxx_xx_x_x_x_xx__xxxx_x(position, length, ___xx_____x_x_xx___x_xx_._xxxxxx__xxx_xxx_xxxx___, args._x__xx_xxx___x_x_x____x, out var _);
                        }, delegate(_xx_x_____xxxx_x_____xx_ position, string text) {
                            _x_x_xxxxxxx____xxx____(position, text, ___xx_____x_x_xx___x_xx_._xxxxxx__xxx_xxx_xxxx___, args._x__xx_xxx___x_x_x____x, out var _, out var _, oldHasId: false, unlisting: false);
                        });
                    }
                }
                // Only container blocks are processed further, and only for the change kind
                // _xxxxx_xx_xx____x_____xx; every other case ends here.
                if (!isContainer || args.__x____x__x___x__xxxxx_ != ___xx_____x_x_xx___x_xx_._xxxxx_xx_xx____x_____xx) {
                    return;
                }
                // Cells and their starting columns come from the block's first line, so a cell
                // position plus a cell offset gives a column on that line.
                string[] cells = _xx__x____x__xxx____xxx_._xxxx_x_xxxxxxx_xx_xxx__(block[0], false);
                int[] cellOffsets = _xx__x____x__xxx____xxx_.__xx_x_x_xx__xx____xxx_(block[0], false);
                int cellIndex = 0;
                while (cellIndex < cells.Length) {
                    string[] cellLines = __x_x_xxxxx___xx__x_x__x._x_x_x____x_____x_______(_xx__x____x__xxx____xxx_._x___x_xx_x_xx_x_xx___x_, cells[cellIndex], 1, -1);
                    bool inList = false;
                    int lineIndex;
                    for (lineIndex = 0; lineIndex < cellLines.Length; lineIndex++) {
                        // Only the first line of each run of list lines starts a renumbering pass;
                        // the following lines in the run are skipped because the pass has already
                        // covered them.
                        if (_xx__x____x__xxx____xxx_._x___xxxx___xxx_x_x__x_x(cellLines[lineIndex])) {
                            if (inList) {
                                continue;
                            }
                            RenumberList(lineIndex, (int index) => cellLines[index], cellLines.Length, delegate(_xx_x_____xxxx_x_____xx_ position, int length) {
                                // Offsets are recomputed on every call because the previous
                                // callback may have changed the length of a cell line.
                                int[] lineOffsets = GetLineOffsets(cellLines);
                                _xx_x_____xxxx_x_____xx_ target = new _xx_x_____xxxx_x_____xx_(line, position.___xxx_xx_xx_____xxx___x + cellOffsets[cellIndex] + lineOffsets[position._x_x__xxx___xx____xxx_x]);
                                _xxx_xx_x_x_x_xx__xxxx_x(target, length, ___xx_____x_x_xx___x_xx_._xxxxxx__xxx_xxx_xxxx___, args._x__xx_xxx___x_x_x____x, out var _);
                                // The local copy is updated as well, so later getLine reads and
                                // offset calculations match the edited text.
                                cellLines[position._x_x__xxx___xx____xxx_x] = cellLines[position._x_x__xxx___xx____xxx_x].Remove(position.___xxx_xx_xx_____xxx___x, length);
                            }, delegate(_xx_x_____xxxx_x_____xx_ position, string text) {
                                int[] lineOffsets = GetLineOffsets(cellLines);
                                _xx_x_____xxxx_x_____xx_ target = new _xx_x_____xxxx_x_____xx_(line, position.___xxx_xx_xx_____xxx___x + cellOffsets[cellIndex] + lineOffsets[position._x_x__xxx___xx____xxx_x]);
                                _x_x_xxxxxxx____xxx____(target, text, ___xx_____x_x_xx___x_xx_._xxxxxx__xxx_xxx_xxxx___, args._x__xx_xxx___x_x_x____x, out var _, out var _, oldHasId: false, unlisting: false);
                                cellLines[position._x_x__xxx___xx____xxx_x] = cellLines[position._x_x__xxx___xx____xxx_x].Insert(position.___xxx_xx_xx_____xxx___x, text);
                            });
                            inList = true;
                        }
                        else {
                            inList = false;
                        }
                    }
                    int next = cellIndex;
                    cellIndex = next + 1;
                }
            }
        }
        /// <summary>
        /// Gives the start offset of each line as if the lines were joined with the
        /// ___x__xx________x__xx_ separator. For example, lines of length 2 and 1 with a separator
        /// of length s give offsets 0 and 2 + s.
        /// </summary>
        private int[] GetLineOffsets(string[] lines) {
            int[] offsets = new int[lines.Length];
            int offset = 0;
            for (int i = 0; i < lines.Length; i++) {
                offsets[i] = offset;
                offset += lines[i].Length + _xx__x____x__xxx____xxx_.___x__xx________x__xx_.Length;
            }
            return offsets;
        }
        /// <summary>
        /// Renumbers the whole contiguous run of list lines around startLine. The first line keeps
        /// its number as the seed, and every later line is rewritten to one more than the previous
        /// number at its level. The text is changed only through the two callbacks, so callers
        /// decide how positions map to real text.
        /// </summary>
        private static void RenumberList(int startLine, Func<int, string> getLine, int lineCount, Action<_xx_x_____xxxx_x_____xx_, int> removeText, Action<_xx_x_____xxxx_x_____xx_, string> insertText) {
            int line = startLine - 1;
            // Walks back while the earlier lines are still list items, so the pass always starts
            // at the first line of the run.
            for (; line >= 0 && _xx__x____x__xxx____xxx_._x___xxxx___xxx_x_x__x_x(getLine(line)); line--) {
            }
            line++;
            int firstLine = line;
            int maxLevels = 99;
            // Holds one running number for each level from 0 to 98.
            int[] counters = new int[maxLevels];
            for (; line < lineCount; line++) {
                if (!_xx__x____x__xxx____xxx_._x___xxxx___xxx_x_x__x_x(getLine(line), out var level, out var number, out var numberColumn, out var _)) {
                    break;
                }
                if (line == firstLine) {
                    // The first line is never rewritten; its number sets the count for its level.
                    // For example, the numbers 3, 3, 3 at level 0 become 3, 4, 5.
                    counters[level] = number;
                    continue;
                }
                int expected = counters[level] + 1;
                // Entering a level resets all deeper counters, so a nested list that starts again
                // after a shallower item counts from 1.
                for (int deeper = level + 1; deeper < maxLevels; deeper++) {
                    counters[deeper] = 0;
                }
                counters[level] = expected;
                if (number == expected) {
                    continue;
                }
                // The replaced span starts level characters before the number, so the prefix is
                // removed and rebuilt along with the digits. The new text is level copies of one
                // fixed string followed by the expected number.
                _xx_x_____xxxx_x_____xx_ position = new _xx_x_____xxxx_x_____xx_(line, numberColumn - level);
                removeText(position, $"{number}".Length + level);
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int i = 0; i < level; i++) {
                    sb.Append(_xxx_____x_xx_x_xx__x_("Ë", "|ð\u000BJ"));
                }
                sb.Append($"{expected}");
                insertText(position, sb.ToString());
            }
        }
        private void SortMarkers() {
            // Orders markers by ascending line number; the subtraction cannot overflow for line
            // indexes.
            blockMarkers.Sort((_xx___xx_x___x__xxxx__x_ first, _xx___xx_x___x__xxxx__x_ second) => first.____xx_____x_xxxxx__x_xx - second.____xx_____x_xxxxx__x_xx);
            __xxxxx___xx_x_x___x_xxx = false;
        }
        /// <summary>
        /// Removes every occurrence of the two marker strings held in _xxx___x_x___x_x__xxxx_ and
        /// _xx_x_xx__xx____xxxx__x_ before the text is classified.
        /// </summary>
        internal string StripZeroWidth(string text) {
            text = text.Replace(_xxx___x_x___x_x__xxxx_, "");
            text = text.Replace(_xx_x_xx__xx____xxxx__x_, "");
            return text;
        }
        /// <summary>
        /// The checks run in a fixed order and the first match wins. A line that passes the fence
        /// test is never treated as a list item, heading or container. The level-based kind applies
        /// only when the returned level is not zero.
        /// </summary>
        private _xx___xx_x___x__xxxx__x_ DetectMarker(int line) {
            if (_x___xx__x__x_xxxxx_____) {
                return null;
            }
            string text = StripZeroWidth(_xxx_xx_x_xx_x_xx____x_x(line));
            if (_xx__x____x__xxx____xxx_.____x_x_xxxx__xx_____x_x(text)) {
                return new _xx___xx_x___x__xxxx__x_(_xx_xxxxx____xxxxx_xx__x._xxxxx__xx_x__xxxx_x_x_x, 0, line);
            }
            if (_xx__x____x__xxx____xxx_._x___xxxx___xxx_x_x__x_x(text)) {
                return new _xx___xx_x___x__xxxx__x_(_xx_xxxxx____xxxxx_xx__x.___xx__x__xx_xx__x_, 0, line);
            }
            int level = _xx__x____x__xxx____xxx_.__x__x_x___xxxx__x_x__x_(text);
            if (level != 0) {
                return new _xx___xx_x___x__xxxx__x_(_xx_xxxxx____xxxxx_xx__x.___x_x__x_x_xx__x__x_x, level, line);
            }
            if (_xx__x____x__xxx____xxx_._x_xx__xx__x____x_xx_x_(text, out var result)) {
                return new _xx___xx_x___x__xxxx__x_(_xx_xxxxx____xxxxx_xx__x.__x_x_xxxxx_x__xxxxx_x_, result, line);
            }
            if (_xx_x_xx_xx_xx__xx_x_x_x(text)) {
                return new _xx___xx_x___x__xxxx__x_(_xx_xxxxx____xxxxx_xx__x._xx_x_x__x__x____xx_x_x, 0, line);
            }
            return null;
        }
        /// <summary>
        /// Passes on the original sender rather than this instance.
        /// </summary>
        private void RaiseForwarded(object sender, EventArgs e) {
            _x___x_xx_x_x_x_xx?.Invoke(sender, e);
        }
        private void OnReset(object sender, EventArgs e) {
            _xx__xx_x__xxxxx__x_x_x._xxxx__xxx__xx____x___();
            blockMarkers.Clear();
            // A full rebuild happens only in the mode _xxxx_________xxx_x_xxxx; in any other mode
            // the markers are just cleared.
            if (_xxxx_xxxx__x__x__x___xx != ___xxxxxxx_x_x___x__xx._xxxx_________xxx_x_xxxx) {
                return;
            }
            int line = 0;
            while (line < ___x____xxxx__xx_xx_) {
                List<string> block = _x_x_x_____xxx_x_x__xx_(line, out var blockStart);
                // Each block must begin exactly at the line reached by adding up earlier block
                // sizes; any other result throws and stops the rebuild.
                if (blockStart != line) {
                    throw new Exception(_xxx_____x_xx_x_xx__x_("}WX/.57B\u000C\u0002\u0005\u0011÷¬ãûÓÛÆØÚä§»·\u0085\u0094", ""));
                }
                _xx___xx_x___x__xxxx__x_ marker = DetectMarker(line);
                if (marker != null) {
                    // The scan moves forward through the document, so markers are added in line
                    // order and no sort is needed before UpdateFenceStates.
                    blockMarkers.Add(marker);
                }
                line += block.Count;
            }
            UpdateFenceStates();
        }
        /// <summary>
        /// Removes at most one marker on the given line and reports whether it did; because markers
        /// are ordered, the scan stops at the first marker past that line.
        /// </summary>
        private bool RemoveMarkerAt(int line) {
            bool removed = false;
            for (int i = 0; i < blockMarkers.Count; i++) {
                if (blockMarkers[i].____xx_____x_xxxxx__x_xx == line) {
                    // Removing a marker of this kind also calls __x_x__xxxx_xx__x_x__xx().
                    bool wasHeading = blockMarkers[i].__xxx__xx__x_x____xxx__x == _xx_xxxxx____xxxxx_xx__x.___x_x__x_x_xx__x__x_x;
                    blockMarkers.Remove(blockMarkers[i]);
                    removed = true;
                    if (!wasHeading) {
                        break;
                    }
                    __x_x__xxxx_xx__x_x__xx();
                    break;
                }
                if (blockMarkers[i].____xx_____x_xxxxx__x_xx > line) {
                    break;
                }
            }
            return removed;
        }
        public void _x_xx_xxx_x_xxxx___xx__x(Guid id, bool value) {
            // Uses the indexer, so an id that is not in entriesById throws KeyNotFoundException.
            entriesById[id].__xx_x_xx_xxx___xxxxxx = value;
        }
        private void ShiftMarkers(int fromLine, int delta) {
            for (int i = 0; i < blockMarkers.Count; i++) {
                if (blockMarkers[i].____xx_____x_xxxxx__x_xx >= fromLine) {
                    blockMarkers[i].____xx_____x_xxxxx__x_xx += delta;
                }
            }
            // The list is rebuilt rather than edited in place, which keeps the order of the
            // entries.
            List<int> shifted = new List<int>();
            foreach (int markedLine in markedLines) {
                if (markedLine >= fromLine) {
                    int item = markedLine + delta;
                    shifted.Add(item);
                }
                else {
                    shifted.Add(markedLine);
                }
            }
            markedLines = shifted;
        }
        /// <summary>
        /// Walks the ordered markers and toggles between opening and closing fences; markers
        /// between a pair are marked as inside, and all others as outside.
        /// </summary>
        private void UpdateFenceStates() {
            bool inFence = false;
            int lastFence = -1;
            for (int i = 0; i < blockMarkers.Count; i++) {
                _xx___xx_x___x__xxxx__x_ marker = blockMarkers[i];
                if (marker.__xxx__xx__x_x____xxx__x == _xx_xxxxx____xxxxx_xx__x._xxxxx__xx_x__xxxx_x_x_x) {
                    marker.___x______xx___xx_x__xxx = inFence ? __xxx_x___x_________x__x.FenceClose : __xxx_x___x_________x__x.FenceOpen;
                    inFence = !inFence;
                    lastFence = i;
                }
                else if (inFence) {
                    marker.___x______xx___xx_x__xxx = __xxx_x___x_________x__x.__xx_x_x___xxx___x_xxxxx;
                }
                else {
                    marker.___x______xx___xx_x__xxx = __xxx_x___x_________x__x.__xxx___xxxxxx__x____xxx;
                }
            }
            // An opening fence with no partner is downgraded to the inside state, and every marker
            // after it is set back to outside. For example, with fences at markers 0, 2 and 4,
            // marker 4 is downgraded and marker 5 becomes outside. lastFence is always set here,
            // because inFence can only be true after a fence marker has been seen.
            if (inFence) {
                blockMarkers[lastFence].___x______xx___xx_x__xxx = __xxx_x___x_________x__x.__xx_x_x___xxx___x_xxxxx;
                inFence = false;
                for (int i = lastFence + 1; i < blockMarkers.Count; i++) {
                    blockMarkers[i].___x______xx___xx_x__xxx = __xxx_x___x_________x__x.__xxx___xxxxxx__x____xxx;
                }
            }
            // Clears the dirty flag, so RefreshMarkers skips this pass until another edit sets it
            // again.
            _x_x_______x___xx_xx__ = false;
        }
    }
}
