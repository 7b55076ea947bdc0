/*
 * Keeps a list of per-line markers in step with line edits to a Markdown text model, and renumbers
 * ordered-list runs after edits. The constructor seeds the model through Reset and then subscribes
 * handlers for model reset, full line updates, removals and insertions. Insert and remove events
 * shift marker line numbers, and removals also drop markers on deleted lines. Full updates clear
 * markers across the edited block, classify the block's first line again, and may renumber ordered
 * runs in whole lines or inside table cells. Edits made while renumbering go back through
 * DeleteText and ReplaceText with a different EditSource.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

#pragma warning disable IDE0052 // Remove unread private members

namespace Ixlerio._x__xx__xx__x_x___xx_x_x
{
    public partial class _xx_xx_x_x__x__xx_xx_xx
    {
        #region Fields

        public _xx_xxxx__x___x_xx_x_x_x _x_xx_xxxxx___xx_x___x__ = MarkdownParserSettings.DefaultAlignment;

        #endregion

        #region Constructor

        public _xx_xx_x_x__x__xx_xx_xx(TextEditingMode mode, bool flag)
        {
            // Each instance gets a fresh GUID string as its identifier.
            _xxx___xx__x___xx_x_ = System.Guid.NewGuid().ToString();
            Mode = mode;
            __xxxx_xxxx__xxxxx__xx_x = flag;

            changeTracker = new ChangeTracker(this);
            // Reset runs before the handlers below are attached, so the ModelReset it raises
            // during construction does not reach OnModelReset.
            Reset();

            ModelReset += OnModelReset;
            _____x_x__x_xxx_x__xx_ += _xx__x_x_xxx____xxxx_;
            LinesRemoved += OnLinesRemoved;
            LinesInserted += OnLinesInserted;
        }
        #endregion

        #region Collections

        /// <summary>
        /// Holds a single zero-width space character (U+200B).
        /// </summary>
        public readonly string _x_x___xxxxx_x___x_ = $"{'\u200B'}";
        public readonly object SyncRoot = new object();

        private List<string> _xxx__x__xxx__xxxxxx_xxx = new List<string>();
        private List<_xx_xx_x_x__x__xx_xx_xx.UpdateItem> blockMarkers = new List<_xx_xx_x_x__x__xx_xx_xx.UpdateItem>();
        private List<_xx_xx_x_x__x__xx_xx_xx.LineRecord> _xx_x_x_x__xxx____x__xx_ = new List<_xx_xx_x_x__x__xx_xx_xx.LineRecord>();
        private Queue<TextRangeChangeEventArgs> pendingChanges = new Queue<TextRangeChangeEventArgs>();
        private Dictionary<Guid, _xx_xx_x_x__x__xx_xx_xx.LineBlock> _xx__x_xxxx_____xx_x_xx = new Dictionary<Guid, _xx_xx_x_x__x__xx_xx_xx.LineBlock>();

        private Regex ___x____xxx__xxx_x_x__ = new Regex(string.Concat(new string[] { __xx_xx_x__xxx_x_xxx___("Î\u008AqiaJJ\u000FXF@,\"s", ""), _x________x_x__x_x_x__x_, __xx_xx_x__xxx_x_xxx___("íäµµ\u008F\u009C³Û\u009BdazvXt\u0015jjnc\t\u0007", ""), _x________x_x__x_x_x__x_, __xx_xx_x__xxx_x_xxx___("^!81c\u000EK[U6\u0015}$7\u001F\t/@Ýß¥¾Æú", "Èh0¡«\u0090òÝ`"), _x________x_x__x_x_x__x_, __xx_xx_x__xxx_x_xxx___("Ù\u00A0»°Ü\u008FÍÚÐ¬¸\u008Dâ\u0083±ÇÜ\u00A0]", "1õ>\u001FR@1êÈM"), _x________x_x__x_x_x__x_, __xx_xx_x__xxx_x_xxx___("", "ø.é\u0011\u000E"), _x________x_x__x_x_x__x_, __xx_xx_x__xxx_x_xxx___("", ""), _x________x_x__x_x_x__x_, __xx_xx_x__xxx_x_xxx___("\u0082Û", "") }));

        private readonly object timerLock = new object();
        private List<int> _x____x_____x_x_x_xxx_x = new List<int>();

        private readonly string _xxx_xx____x_xx_xx____x_ = string.Concat(new string[] { __xx_xx_x__xxx_x_xxx___("\u000E", ",~\u0087ý\u0001d\"%\u0018·°¿ãõÊ"), _x___x_xxxx_x____x__x__x, __xx_xx_x__xxx_x_xxx___("", "L'c·¢S¶É"), _x___x_xxxx_x____x__x__x, __xx_xx_x__xxx_x_xxx___("\u0094", "") });
        private readonly string __xx____x_x_xx__xx_x_x_x = __xx_xx_x__xxx_x_xxx___("", "êØYWàk");
        private readonly string _xx_xxxxx__xx________x = string.Concat(__xx_xx_x__xxx_x_xxx___("ãÉ\u009DÊ", ""), _x___x_xxxx_x____x__x__x, __xx_xx_x__xxx_x_xxx___("^\u0019N", "ÜÂg[\u0007'J~\u008CáåS"));
        private readonly string __xx__xxx_x_x_xx_x_xx_ = string.Concat(__xx_xx_x__xxx_x_xxx___("L", "Âº¤P´nq{í\""), _x___x_xxxx_x____x__x__x, __xx_xx_x__xxx_x_xxx___("Ô", "\u0098¡¥\t"));
        private readonly string _x_x_x_x_x__xx__x__x_x__ = string.Concat(__xx_xx_x__xxx_x_xxx___("\u0008Y0fn", ""), _x___x_xxxx_x____x__x__x);

        private MarkupType[] ____xxx_x___x_x_xx_x_x_x = new MarkupType[]
        {
            MarkupType.__x_x__xx_xxxx____x_x___,
            MarkupType._xxxx__xxxxxxxx____x_x,
            MarkupType.____x__x_xxx__x_xx__x_x_,
            MarkupType._x__xxx_x__xx__x_xx_xx_,
            MarkupType._x_xx_x_x_x________xx__x,
            MarkupType.______x_____x____xx_x__,
            MarkupType._x____x_x_x___x_x____x,
            MarkupType.____xxxx_xx_x_x__xx_xxx_
        };

        private Dictionary<__x__xxxx_x_xx_x_xx_x, HashSet<____xxx_xx__x_x__xxx____>> _____xxx_xxx_x_x_x___x_ = new Dictionary<__x__xxxx_x_xx_x_xx_x, HashSet<____xxx_xx__x_x__xxx____>>();

        #endregion

        #region Properties

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException when no block has this id.
        /// </summary>
        public bool IsBlockChanged(System.Guid id) => _xx__x_xxxx_____xx_x_xx[id].IsChanged;

        #endregion

        #region Events and Handlers

        /// <summary>
        /// Resets the tracker and start over
        /// </summary>
        public void Reset()
        {
            _xxx__x__xxx__xxxxxx_xxx.Clear();
            _xx_x_x_x__xxx____x__xx_.Clear();
            _xx__x_xxxx_____xx_x_xx.Clear();
            // Seeds one line at index 0 with no block id, so the model is not left empty after a
            // reset.
            InsertBlockLine(0, default(Guid?));
            // The range runs from the start of the first block to DocumentEnd, so it covers the
            // whole document.
            TextChanged?.Invoke(this, TextRangeChangeEventArgs.CreateRange(_x_x__xxxx_xx_xx__xx_x_x(FirstBlock), DocumentEnd));
            changeTracker.Clear();
            pendingChanges.Clear();
            blockMarkers.Clear();
            ModelReset?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when this editor instance detects an update from the view model.
        /// </summary>
        private void OnLinesInserted(object sender, LineEventArgs e)
        {
            if (Mode == TextEditingMode.__xx_xxxxx_x_xxx___xxxx)
                return;
            ShiftMarkers(e.Index, e.Count);
        }

        /// <summary>
        /// Called when this editor instance detects an update from the view model.
        /// Deletions
        /// </summary>
        private void OnLinesRemoved(object sender, LineEventArgs e)
        {
            if (Mode == TextEditingMode.__xx_xxxxx_x_xxx___xxxx)
                return;

            for (int i = e.Index; i < e.Index + e.Count; i++)
                markersChanged |= RemoveMarkerAt(i);

            ShiftMarkers(e.Index, -e.Count);
            _x_x_____x__xx_xx__x__x_();
        }

        private void _x_x_____x__xx_xx__x__x_()
        {
            // Sorting comes before notification, so listeners see markers in ascending line order.
            if (markersNeedSort)
                SortMarkers();
            if (markersChanged)
                _______xx_xxxx__xx___();
        }

        /// <summary>
        /// Called when this editor instance detects an update from the view model.
        /// Full updates
        /// </summary>
        private void _xx__x_x_xxx____xxxx_(object sender, LineEventArgs e)
        {
            if (Mode == TextEditingMode.__xx_xxxxx_x_xxx___xxxx)
                return;

            bool renumber = false;
            int renumberStart = -1;

            int index = e.Index;
            // Read before any marker or text changes, so it reflects the state the edit left
            // behind.
            bool nextFollows = IsNextLineOrdered(index);
            // The block can start before e.Index. Markers are cleared on every line of the block,
            // but only the block's first line is classified again.
            List<string> lines = GetBlockLines(index, out int blockStart);

            for (int i = blockStart; i < blockStart + lines.Count; i++)
                markersChanged |= RemoveMarkerAt(i);

            index = blockStart;

            bool isNumbered = false;
            bool isBlock = false;

            _xx_xx_x_x__x__xx_xx_xx.UpdateItem update = __xxxxxx_xxxx__x_x__x(index);
            if (update != null)
            {
                blockMarkers.Add(update);
                markersNeedSort = true;
                markersChanged = true;
                // The ordered-bullet kind counts as numbered, and the table-row kind counts as a
                // block. Both are used below.
                isNumbered = update.Kind == _xx_xx_x_x__x__xx_xx_xx.UpdateItemKind._x________x_x_xx_x__x_xx;
                isBlock = update.Kind == _xx_xx_x_x__x__xx_xx_xx.UpdateItemKind._x_xx_x__xxx__xx____xxx;
                if (e.Source == EditSource.__x__x_______x__x____xx)
                {
                    if (isNumbered)
                    {
                        renumber = true;
                        renumberStart = index;
                    }
                }
            }
            // If this line is no longer numbered but the line after it is, renumbering starts at
            // the next line so that the following run is recounted.
            if (!isNumbered && nextFollows)
            {
                renumber = true;
                renumberStart = index + 1;
            }

            // Sorting, notification and renumbering wait for the last event of a batch.
            if (e.IsLast)
            {
                _x_x_____x__xx_xx__x__x_();
                if (renumber)
                {
                    // The renumbering edits carry a different EditSource from the one the numbered
                    // and table branches check for.
                    RenumberList(renumberStart, GetLineText, LineCount,
                        (range, length) => DeleteText(range, length, EditSource.__xxx__x_x__xxxx_xxxxxx, e.Context, out _),
                        (range, text) => ReplaceText(range, text, EditSource.__xxx__x_x__xxxx_xxxxxx, e.Context, out _, out _, false, false));
                }
            }

            if (isBlock && e.Source == EditSource.__x__x_______x__x____xx)
            {
                // The row is split into cells. lineOffsets gives each cell's starting column
                // within the row, which is used to map edits inside a cell back to row columns.
                string[] blockLines = MarkdownLineParser.SplitCells(lines[0], false);
                int[] lineOffsets = MarkdownLineParser.GetCellOffsets(lines[0], false);
                int lineIndex = 0;
                while (lineIndex < blockLines.Length)
                {
                    // Each cell is split into parts, and RenumberList treats these parts as
                    // separate lines.
                    string[] parts = MarkdownRegexHelper.Split(MarkdownLineParser._xx________xx_x_xx___x, blockLines[lineIndex], 1, -1);
                    bool inRun = false;
                    for (int partIndex = 0; partIndex < parts.Length; partIndex++)
                    {
                        if (MarkdownLineParser.IsOrderedBullet(parts[partIndex]))
                        {
                            // RenumberList is called only at the start of each run of ordered
                            // parts. It walks the whole run itself, and inRun stops it from being
                            // called again for later parts of the same run.
                            if (!inRun)
                            {
                                RenumberList(partIndex, k => parts[k], parts.Length,
                                    (range, length) =>
                                    {
                                        int[] starts = GetLineOffsets(parts);
                                        // Maps a part-relative position to a column on row index.
                                        // For example, with a cell offset of 10, part starts [0,
                                        // 6] and range (1, 2), the edit lands at column 18.
                                        ____xxx_xx__x_x__xxx____ target = new ____xxx_xx__x_x__xxx____(index, range.Column + lineOffsets[lineIndex] + starts[range.Line]);
                                        DeleteText(target, length, EditSource.__xxx__x_x__xxxx_xxxxxx, e.Context, out _);
                                        // The parts are kept in step with the real edit, so
                                        // offsets computed for later edits in the same run include
                                        // this change.
                                        parts[range.Line] = parts[range.Line].Remove(range.Column, length);
                                    },
                                    (range, text) =>
                                    {
                                        int[] starts = GetLineOffsets(parts);
                                        ____xxx_xx__x_x__xxx____ target = new ____xxx_xx__x_x__xxx____(index, range.Column + lineOffsets[lineIndex] + starts[range.Line]);
                                        ReplaceText(target, text, EditSource.__xxx__x_x__xxxx_xxxxxx, e.Context, out _, out _, false, false);
                                        parts[range.Line] = parts[range.Line].Insert(range.Column, text);
                                    });
                            }
                            inRun = true;
                        }
                        else
                        {
                            inRun = false;
                        }
                    }
                    lineIndex++;
                }
            }
        }

        /// <summary>
        /// Calculates the start offset of each of the given lines, counting the separator after each line.
        /// </summary>
        private int[] GetLineOffsets(string[] lines)
        {
            // Each start adds the separator length after the previous line. For example, lines
            // "ab" and "cde" with a one-character separator give starts [0, 3].
            int[] starts = new int[lines.Length];
            int offset = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                starts[i] = offset;
                offset += lines[i].Length + MarkdownLineParser.__x__x_x___xxxx__x___x_.Length;
            }
            return starts;
        }

        private static void RenumberList(int startIndex, Func<int, string> getLine, int lineCount, Action<____xxx_xx__x_x__xxx____, int> removeText, Action<____xxx_xx__x_x__xxx____, string> insertText)
        {
            // Iterate backwards to find the first line of the run
            int line = startIndex - 1;
            // Scans backwards from the line before startIndex while lines remain ordered bullets,
            // so renumbering begins at the true start of the run.
            for (; line >= 0; line--)
            {
                if (!MarkdownLineParser.IsOrderedBullet(getLine.Invoke(line)))
                    break;
            }
            // Moves forward to the first ordered line of the run, or to 0 when the scan ran past
            // the top.
            line++;

            int firstLine = line;
            int maxDepth = 99;
            // One counter per nesting depth, indexed directly by the depth the parser reports.
            int[] counters = new int[maxDepth];

            for (; line < lineCount; line++)
            {
                // The run ends at the first line that is not an ordered bullet.
                if (!MarkdownLineParser.IsOrderedBullet(getLine.Invoke(line), out int depth, out int number, out int numberEnd, out _))
                    break;
                if (line == firstLine)
                {
                    // The first line keeps its own number, and later lines at that depth count on
                    // from it.
                    counters[depth] = number;
                }
                else
                {
                    int expected = counters[depth] + 1;
                    // A line at a given depth resets every deeper counter, so a nested run that
                    // comes after it starts again at 1.
                    for (int deeper = depth + 1; deeper < maxDepth; deeper++)
                    {
                        counters[deeper] = 0;
                    }

                    counters[depth] = expected;
                    // For example, a run numbered 1, 1, 4 at depth 0 sets the counter to 1, then
                    // rewrites the second line to 2 and the third to 3.
                    if (number != expected)
                    {
                        // The removal starts depth columns before numberEnd and covers the old
                        // number's digits plus depth characters. The insert then writes depth
                        // copies of a fixed prefix followed by the expected number at the same
                        // position.
                        ____xxx_xx__x_x__xxx____ position = new ____xxx_xx__x_x__xxx____(line, numberEnd - depth);
                        removeText(position, $"{number}".Length + depth);
                        StringBuilder replacement = new StringBuilder();
                        for (int k = 0; k < depth; k++)
                        {
                            replacement.Append(__xx_xx_x__xxx_x_xxx___("S", "=Ö:\u000Cá"));
                        }

                        replacement.Append($"{expected}");
                        insertText(position, replacement.ToString());
                    }
                }
            }
        }
        #endregion

        #region Update Handling and CoRoutines

        private void SortMarkers()
        {
            // Orders markers by ascending line. RemoveMarkerAt's early exit relies on this order.
            blockMarkers.Sort((_xx_xx_x_x__x__xx_xx_xx.UpdateItem first, _xx_xx_x_x__x__xx_xx_xx.UpdateItem second) => { return first.Line - second.Line; });
            markersNeedSort = false;
        }

        /// <summary>
        /// Cleans a string by replacing markers with empty strings.
        /// </summary>
        internal string StripMarkers(string text)
        {
            // Both marker strings are removed before classification, so they cannot stop a line
            // from matching a pattern.
            text = text.Replace(___x_x_______xxxx_x_x_x, "");
            text = text.Replace(_xxxxxxxxxxx_xx_xx____xx, "");
            return text;
        }

        private _xx_xx_x_x__x__xx_xx_xx.UpdateItem __xxxxxx_xxxx__x_x__x(int index)
        {
            // While this flag is set, no line gets a marker.
            if (_x_x_xxx_x_____xx____xx)
                return null;

            string text = StripMarkers(GetLineText(index));
            // The checks run in a fixed order and the first match wins. The heading kind carries
            // the heading level, the table-row kind carries the value from IsTableRow, and all
            // other kinds carry 0.
            if (MarkdownLineParser._x_xxx_xx_xx__x__x_xxxx(text))
                return new _xx_xx_x_x__x__xx_xx_xx.UpdateItem(_xx_xx_x_x__x__xx_xx_xx.UpdateItemKind._xx_xxxxx__x___xxxx__x_x, 0, index);
            if (MarkdownLineParser.IsOrderedBullet(text))
                return new _xx_xx_x_x__x__xx_xx_xx.UpdateItem(_xx_xx_x_x__x__xx_xx_xx.UpdateItemKind._x________x_x_xx_x__x_xx, 0, index);

            int level = MarkdownLineParser.GetHeadingLevel(text);
            if (level != 0)
                return new _xx_xx_x_x__x__xx_xx_xx.UpdateItem(_xx_xx_x_x__x__xx_xx_xx.UpdateItemKind.____xx_____x____xx_xx__, level, index);

            if (MarkdownLineParser.IsTableRow(text, out int blockValue))
                return new _xx_xx_x_x__x__xx_xx_xx.UpdateItem(_xx_xx_x_x__x__xx_xx_xx.UpdateItemKind._x_xx_x__xxx__xx____xxx, blockValue, index);

            if (IsContentsLine(text))
                return new _xx_xx_x_x__x__xx_xx_xx.UpdateItem(_xx_xx_x_x__x__xx_xx_xx.UpdateItemKind.__x_xx_x____xxx_xx____x, 0, index);

            return null;
        }

        private void _x_x__xx_xxxx_x__xx_xx(object sender, EventArgs e)
            => UpdateItemsChanged?.Invoke(sender, e);

        private void OnModelReset(object sender, EventArgs e)
        {
            changeTracker.Clear();
            blockMarkers.Clear();
            if (Mode == TextEditingMode._xx__xxx__x__xx_x_xx_xx_)
            {
                // Walks the model one block at a time and classifies only the first line of each
                // block.
                for (int index = 0; index < LineCount;)
                {
                    List<string> lines = GetBlockLines(index, out int blockStart);
                    // Each block must start exactly at the index reached by adding up the earlier
                    // block lengths. Otherwise an exception stops the rebuild.
                    if (blockStart != index)
                        throw new Exception(__xx_xx_x__xxx_x_xxx___("xT% 362E\t\u0001\u0008îú¯æüÖØÛ×§ç¢¼²\u0086\u0099", ""));
                    _xx_xx_x_x__x__xx_xx_xx.UpdateItem update = __xxxxxx_xxxx__x_x__x(index);
                    if (update != null)
                        blockMarkers.Add(update);
                    index += lines.Count;
                }
                _______xx_xxxx__xx___();
            }
        }

        /// <summary>
        /// Removes at most one marker on the given line and reports whether one was found.
        /// </summary>
        private bool RemoveMarkerAt(int index)
        {
            bool removed = false;
            // Because markers are sorted by line, the scan stops at the first marker past index.
            for (int i = 0; i < blockMarkers.Count; i++)
            {
                if (blockMarkers[i].Line == index)
                {
                    bool isLevel = blockMarkers[i].Kind == _xx_xx_x_x__x__xx_xx_xx.UpdateItemKind.____xx_____x____xx_xx__;
                    blockMarkers.Remove(blockMarkers[i]);
                    removed = true;
                    // Only removing a marker of the heading kind calls EnsureTimerStarted.
                    if (!isLevel)
                        break;
                    EnsureTimerStarted();
                    break;
                }
                if (blockMarkers[i].Line > index)
                    break;
            }
            return removed;
        }

        #endregion

        #region Update metadata

        public void SetBlockChanged(Guid id, bool value)
        {
            // Throws KeyNotFoundException when the id is not a known block.
            _xx__x_xxxx_____xx_x_xx[id].IsChanged = value;
        }

        #endregion

        #region Update

        private void ShiftMarkers(int startIndex, int delta)
        {
            // Shift everything after/equal to the index
            for (int i = 0; i < blockMarkers.Count; i++)
            {
                // Markers before startIndex stay where they are. A negative delta moves later
                // markers up after a removal.
                if (blockMarkers[i].Line >= startIndex)
                {
                    blockMarkers[i].Line += delta;
                }
            }
            // The integer line list is rebuilt with the same rule and then replaces the old list.
            List<int> shiftedItems = new List<int>();
            foreach (int item in _x____x_____x_x_x_xxx_x)
            {
                int shifted;
                if ((shifted = item) >= startIndex)
                {
                    shifted += delta;
                }
                shiftedItems.Add(shifted);
            }
            _x____x_____x_x_x_xxx_x = shiftedItems;
        }

        #endregion
    }
}
