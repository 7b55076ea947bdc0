/*
 * Holds a document as a list of text lines, sorts its blocks of lines into kinds and keeps the
 * results in a list. Handlers for lines being inserted, removed and changed shift stored data and
 * set two flags. The pending-work method reads those flags to sort the results and run a follow-up
 * update. When a changed block is a numbered list item, or has stopped being one, the handler
 * renumbers the surrounding run of items. It also renumbers numbered parts inside the cells of a
 * table row. Resetting clears the lines and every collection and raises events, and in one mode a
 * handler then rescans the whole document block by block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio.CoreLogic
{
    public partial class _x_x___xxx_xx_xxx_xx____
    {
        /// <summary>
        /// Every literal string in this file is built by passing its encoded text and key to
        /// WelreLio.EncodedStringTable.Decode. For instance fields this happens when the object is
        /// constructed.
        /// </summary>
        private static string _xx_xx____x_xx_x_x_x____(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        public readonly object __xxxxxx_xx__x__x__xxx_x = new object();

        private readonly object ___xx___x_x_x_xx__xxx_x = new object();

        private List<int> __x____xxxx___xxx___x___ = new List<int>();

        /// <summary>
        /// Raw text source.
        /// </summary>
        List<string> __x_x_xx_xxx_x__xxx_ = new List<string>();

        /// <summary>
        /// Classification results, one per block that matched a kind. The change handler and the
        /// full rescan append to this list, reset and rescan clear it, and the pending-work step
        /// sorts it when its flag is set.
        /// </summary>
        List<_x_x___xxx_xx_xxx_xx____.__x_x_xxx_x_xx___x_xxxx> __xxx_____xx__x___xxx_x_ = new List<_x_x___xxx_xx_xxx_xx____.__x_x_xxx_x_xx___x_xxxx>();

        List<_x_x___xxx_xx_xxx_xx____._xxx_x___x__xxx_xxxxx__> _x_x_xx_x_xx_xx___xx_xxx = new List<_x_x___xxx_xx_xxx_xx____._xxx_x___x__xxx_xxxxx__>();

        Queue<_xxx_x_x_xx__xxxxxxxx_x> _xx_x______xxx__x__x____ = new Queue<_xxx_x_x_xx__xxxxxxxx_x>();

        /// <summary>
        /// Entries keyed by Guid. The id-based accessors at the end of the class index this
        /// dictionary directly, so an id that is not present raises KeyNotFoundException.
        /// </summary>
        Dictionary<Guid, _x_x_x_xxxx_xx__xx_xxxxx> __x___x___x_x_xxxx___xx = new Dictionary<Guid, _x_x_x_xxxx_xx__xx_xxxxx>();

        /// <summary>
        /// The pattern is assembled once per instance from decoded pieces, with the same separator
        /// string placed between each pair of pieces.
        /// </summary>
        readonly Regex _xxxx_xxx__xxxxx_x = new Regex(
            _xx_xx____x_xx_x_x_x____("í«¯\u0087\u0083¨¬(yeasC\u0010", "")
            + ___x____xx_xx_x__x___x_
            + _xx_xx____x_xx_x_x_x____("CZ\u001FïéúÉ±ÅËÜÑÓ¿\u0091î\u0087µÃØ¬\u00A0", "")
            + ___x____xx_xx_x__x___x_
            + _xx_xx____x_xx_x_x_x____("\u0082ÍÄÝ\u0087+l~vkz\0GR8,\u000Cm\u00022F[!ß", "~\"®\u0090t¿")
            + ___x____xx_xx_x__x___x_
            + _xx_xx____x_xx_x_x_x____("V90\t[\u0006VS/%#\u0004e::^SÙ×", "çövµuµð\u0097")
            + ___x____xx_xx_x__x___x_
            + _xx_xx____x_xx_x_x_x____("\u0096ùðÉ\u009B\u0092Ý\u009Eehy~RH[[X\u001Fg273\t\u001F(AÞÞº¿Åû", "¸ßbÐl6Y=\u001C\u008F")
            + ___x____xx_xx_x__x___x_
            + _xx_xx____x_xx_x_x_x____("", "")
            + ___x____xx_xx_x__x___x_
            + _xx_xx____x_xx_x_x_x____("¦<", "\u0097Í&ogçA"));

        /// <summary>
        /// Each of these strings is decoded and joined at construction time. All but one of them
        /// interleave their pieces with the same shared string.
        /// </summary>
        private readonly string _xxx_xx_x___x__x_x_xxx__ = _xx_xx____x_xx_x_x_x____("&", "½\u000C\u0093ºÊß") + _x_____xx_x_x_xx_x__x_xx + _xx_xx____x_xx_x_x_x____("", "") + _x_____xx_x_x_xx_x__x_xx + _xx_xx____x_xx_x_x_x____("e", "ôÆø¤\r²+#Ûxö¶>z");
        private readonly string ___xx_x_xxx_____x_x_xx__ = _xx_xx____x_xx_x_x_x____("|GINW[¢ÔÀÜáëñåý\u0091\u008B\u0096\u008A\u009E¶¥«Ý%+099\0\u0011d\u0005", "");
        private readonly string ___x_x___x_x_x___xxx__xx = _xx_xx____x_xx_x_x_x____("¥\u008F×\u0090", "") + _x_____xx_x_x_xx_x__x_xx + _xx_xx____x_xx_x_x_x____("£Ö\u0093", "M½¦í\u00179Ì0iw&");
        private readonly string _x_x__xx_xx___xx__xx_x__ = _xx_xx____x_xx_x_x_x____("!", "") + _x_____xx_x_x_xx_x__x_xx + _xx_xx____x_xx_x_x_x____("\u0085", "");
        private readonly string __x_xx____x_x__x_x_xx_xx = _xx_xx____x_xx_x_x_x____("S\u0014\u000F«µ", "©Ú;¯öGò®\u000C") + _x_____xx_x_x_xx_x__x_xx;

        /// <summary>
        /// Eight enum values held in a fixed order. Code that walks the array sees them in exactly
        /// this sequence.
        /// </summary>
        __x_xx__xx__xxxxxxx__xx[] ____xxxxx_____x______ = new __x_xx__xx__xxxxxxx__xx[] {
            __x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
            __x_xx__xx__xxxxxxx__xx._x__xx____x_x_x_xx_____x,
            __x_xx__xx__xxxxxxx__xx._x_xx____xx__xx__xxx_x,
            __x_xx__xx__xxxxxxx__xx.____x__xx___xxx__xxx___x,
            __x_xx__xx__xxxxxxx__xx._xxxx_x_xx___x___x____x_,
            __x_xx__xx__xxxxxxx__xx.___x__x_x_x_x__xx____x_x,
            __x_xx__xx__xxxxxxx__xx.____x_x___x__x__xx_xxxx_,
            __x_xx__xx__xxxxxxx__xx._xx__xxx____x_x_x_xxx__x
        };

        /// <summary>
        /// Each key maps to a set of positions, so any position is stored at most once per key.
        /// </summary>
        Dictionary<_xxx__xx_x_x_x_x_x_xxxx_, HashSet<_x__xxx_xxx_xx____xx___>>
            _x___x_x_xxx_____x__x___ =
            new Dictionary<_xxx__xx_x_x_x_x_x_xxxx_, HashSet<_x__xxx_xxx_xx____xx___>>();

        /// <summary>
        /// The instance gets a fresh Guid string as its identity. The mode and option are stored
        /// before the helper is created with a reference to this instance. Reset runs before the
        /// four handlers are attached, so the event raised at the end of that first reset does not
        /// reach the rescan handler.
        /// </summary>
        public _x_x___xxx_xx_xxx_xx____(_xxxxx____x__x____x_xxxx mode, bool option)
        {
            _xxxxxx____x_x__xxx_x = Guid.NewGuid().ToString();
            _____xxxx__x_x_x_xxx___x = mode;
            __x_xxxx__xx__x_xxxxx_x_ = option;
            ___x_xxx_x_x____x_xx = new __x__x__x____x__xx_x_x_(this);
            _x_xxx_______x_xxx_x();
            __xx____xx__x_x_x____x_ += _xxx__x_xx_x___x____xx_;
            __x__xx___x____x__xx__x_ += __x_xx_x_x___x___xx_____;
            __xxxxxxx__xx_________xx += _xx__xxx_________x_____x;
            _xxx_xxx____xx_xxxxx_xx_ += _xx_xxxx__xx__x_xx__xx_x;
        }

        /// <summary>
        /// Clears the lines first, then the entries, the queue and the findings. It raises the
        /// first event with a value built from current state. The final event is raised last, so
        /// its subscribers see the emptied collections.
        /// </summary>
        public void _x_xxx_______x_xxx_x()
        {
            __x_x_xx_xxx_x__xxx_.Clear();
            _x_x_xx_x_xx_xx___xx_xxx.Clear();
            __x___x___x_x_xxxx___xx.Clear();
            ________x____xx_x__x_x(0, default(Guid?));
            _x__x___xx__x_xx_x_xxx__?.Invoke(this, _xxx_x_x_xx__xxxxxxxx_x.__xx___x_x__xxxx_x_____(_xx_xxx_xx__xx_xxx__x_x(__xxxxxxxx__x______xx___), ___x__x_x_x_____xxx_));
            ___x_xxx_x_x____x_xx.___xx_xx___xxxxxx_xx_();
            _xx_x______xxx__x__x____.Clear();
            __xxx_____xx__x___xxx_x_.Clear();
            __xx____xx__x_x_x____x_?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Splits one line into column ranges using two marker characters, U+F400 and U+F406. With
        /// neither marker present, the whole line is one range. With a U+F400 present, only the
        /// text between pairs of U+F400 counts. Any U+F406 ends the scan. Throws
        /// ArgumentOutOfRangeException if lineIndex is outside the line list.
        /// </summary>
        internal List<__xx_xxxxxxxxx__x_xx_> ___x_x___x__xxxx_xxxxx_x(int lineIndex)
        {
            List<_x__xxx_xxx_xx____xx___> bounds = new List<_x__xxx_xxx_xx____xx___>();
            string line = __x_x_xx_xxx_x__xxx_[lineIndex];
            int toggleIndex = line.IndexOf('\uF400');
            int stopIndex = line.IndexOf('\uF406');
            if (toggleIndex == -1 && stopIndex == -1)
            {
                bounds.Add(new _x__xxx_xxx_xx____xx___(lineIndex, 0));
                bounds.Add(new _x__xxx_xxx_xx____xx___(lineIndex, line.Length));
            }
            else
            {
                // With only U+F406 present, the scan starts inside a range at column 0. Once any
                // U+F400 exists, the text before the first one is excluded.
                bool inside = toggleIndex == -1;
                if (inside)
                {
                    bounds.Add(new _x__xxx_xxx_xx____xx___(lineIndex, 0));
                }
                for (int i = 0; i < line.Length; i++)
                {
                    if (line[i] == '\uF400')
                    {
                        bounds.Add(new _x__xxx_xxx_xx____xx___(lineIndex, i + (inside ? 0 : 1)));
                        inside = !inside;
                    }
                    else if (line[i] == '\uF406')
                    {
                        // U+F406 closes an open range at its own column. If it appears while
                        // outside a range, the scan stops without adding a bound, so a stop before
                        // the first U+F400 yields no ranges at all.
                        if (inside)
                        {
                            bounds.Add(new _x__xxx_xxx_xx____xx___(lineIndex, i));
                        }
                        inside = false;
                        break;
                    }
                }
                if (inside)
                {
                    bounds.Add(new _x__xxx_xxx_xx____xx___(lineIndex, line.Length));
                }
            }
            List<__xx_xxxxxxxxx__x_xx_> ranges = new List<__xx_xxxxxxxxx__x_xx_>();
            // Every opening bound gets a closing bound, either from a marker or from the end of
            // the line, so the count is even and the pairs can be read two at a time.
            for (int i = 0; i < bounds.Count; i += 2)
            {
                ranges.Add(new __xx_xxxxxxxxx__x_xx_(bounds[i], bounds[i + 1]));
            }
            return ranges;
        }

        /// <summary>
        /// Resolves the start and end positions for id and reports true when they compare equal,
        /// meaning the range holds nothing.
        /// </summary>
        public bool ________x__x____xx_xxx__(Guid id)
        {
            _x__xxx_xxx_xx____xx___ start, end;
            _xx_____x__xxxx___x___x(id, false, out start, out end);
            return start == end;
        }

        private void _xx_xxxx__xx__x_xx__xx_x(object sender, _xxxx_x_x___xxx__xxx___x e)
        {
            // In this mode, insertion events leave the stored data untouched.
            if (_____xxxx__x_x_x_xxx___x == _xxxxx____x__x____x_xxxx._xxxx_xx_x_x_x__xxx_x_xx)
            {
                return;
            }
            // Shifts stored data by the inserted line count, passed as a positive amount.
            ___x_xxx_x___xxx_xx_x(e.__x_x________x_xxxx_x___, e._x_xxxxxxx____xxxx__x_);
        }

        private void _xx__xxx_________x_____x(object sender, _xxxx_x_x___xxx__xxx___x e)
        {
            if (_____xxxx__x_x_x_xxx___x == _xxxxx____x__x____x_xxxx._xxxx_xx_x_x_x__xxx_x_xx)
            {
                return;
            }
            // The removed lines are checked while the event's indexes still refer to them, which
            // is why this loop comes before the negative shift below.
            for (int line = e.__x_x________x_xxxx_x___; line < e.__x_x________x_xxxx_x___ + e._x_xxxxxxx____xxxx__x_; line++)
            {
                __x__x_xxx__x_x_xxx_xxx_ |= __x_xxx_xx__xxx____x__(line);
            }
            // The same shift routine as for insertion, with the count negated.
            ___x_xxx_x___xxx_xx_x(e.__x_x________x_xxxx_x___, -e._x_xxxxxxx____xxxx__x_);
            ___xxx_xx_x__xxxxx____x_();
        }

        /// <summary>
        /// Does the deferred work flagged by the handlers. The findings are sorted before the
        /// follow-up update runs, and each flag-driven step runs only when its flag is set.
        /// </summary>
        private void ___xxx_xx_x__xxxxx____x_()
        {
            if (__x_x_____x_x_xxx_x___xx)
            {
                ___xxxx_x___xxxxxxxxxxxx();
            }
            if (__x__x_xxx__x_x_xxx_xxx_)
            {
                __xxx_x__x_xx_x_xxx_xx_();
            }
        }

        /// <summary>
        /// Reacts to a change in one line by re-examining the whole block that contains it. Only
        /// the block's first line is classified. Renumbering is requested when the block is a list
        /// item and the event carries the chosen kind, or when the block was a list item before the
        /// change and no longer is.
        /// </summary>
        private void __x_xx_x_x___x___xx_____(object sender, _xxxx_x_x___xxx__xxx___x e)
        {
            if (_____xxxx__x_x_x_xxx___x == _xxxxx____x__x____x_xxxx._xxxx_xx_x_x_x__xxx_x_xx)
            {
                return;
            }
            bool renumber = false;
            int renumberFrom = -1;
            int lineIndex = e.__x_x________x_xxxx_x___;
            // This check runs before the block is re-read, so it reflects the state before the
            // change.
            bool wasListItem = _xx______x__xxx__x____xx(lineIndex);
            int blockStart;
            List<string> blockLines = __x___xxx_x_xx__x____x_(lineIndex, out blockStart);
            for (int line = blockStart; line < blockStart + blockLines.Count; line++)
            {
                __x__x_xxx__x_x_xxx_xxx_ |= __x_xxx_xx__xxx____x__(line);
            }
            lineIndex = blockStart;
            bool isListItem = false;
            bool isTable = false;
            _x_x___xxx_xx_xxx_xx____.__x_x_xxx_x_xx___x_xxxx finding = __xxxx_xx_x_xxx____xxxxx(lineIndex);
            if (finding != null)
            {
                __xxx_____xx__x___xxx_x_.Add(finding);
                // A new finding may land out of order in the list, and the dependent data must be
                // rebuilt, so both flags are raised.
                __x_x_____x_x_xxx_x___xx = true;
                __x__x_xxx__x_x_xxx_xxx_ = true;
                isListItem = finding._xxxx_________x_xx_xxx__ == _x_x___xxx_xx_xxx_xx____._xx_x____xx_x_x_x_x_x_xx._xx_x_x___x__x_x___xx_x_;
                isTable = finding._xxxx_________x_xx_xxx__ == _x_x___xxx_xx_xxx_xx____._xx_x____xx_x_x_x_x_x_xx._x__xxx_x_xxx_x____xx;
                if (e._xx_x_xxxx_x__xx__x_xx__ == _x____xxxxxxxxxxx__x_x_x._x_____x_x_x_____x_xxx)
                {
                    if (isListItem)
                    {
                        renumber = true;
                        renumberFrom = lineIndex;
                    }
                }
            }
            // The block is no longer an item, so the run that follows it starts at the next line
            // and must be renumbered from there.
            if (!isListItem & wasListItem)
            {
                renumber = true;
                renumberFrom = lineIndex + 1;
            }
            // Pending work and renumbering happen only when the event's flag allows them.
            // Renumbering comes after the sort and update.
            if (e._xxx_xx_xxx_xx_____x_xx_)
            {
                ___xxx_xx_x__xxxxx____x_();
                if (renumber)
                {
                    // Lines are read from the document itself. Each edit callback applies the
                    // change with a fixed kind and the event's value, and ignores the out results.
                    _____x__x_x___x_x_x_x_(renumberFrom, __x___x_x___xx_x_x_x_xxx, __xx__x__x_xxx_xxx_x___x,
                        (_x__xxx_xxx_xx____xx___ position, int length) =>
                        {
                            bool changed;
                            __x_x_xxx__x___xxx__xxxx(position, length, _x____xxxxxxxxxxx__x_x_x._x_x__xx_x__x_xx__x_xxx, e.____xxxxxxx__xxx___xxxxx, out changed);
                        },
                        (_x__xxx_xxx_xx____xx___ position, string text) =>
                        {
                            bool first, second;
                            _x_xxxx____x____x_x___(position, text, _x____xxxxxxxxxxx__x_x_x._x_x__xx_x__x_xx__x_xxx, e.____xxxxxxx__xxx___xxxxx, out first, out second, false, false);
                        });
                }
            }
            // In a table row of the matching kind, each cell of the block's first line is split
            // into parts, and every run of numbered parts is renumbered as its own list.
            if (isTable && e._xx_x_xxxx_x__xx__x_xx__ == _x____xxxxxxxxxxx__x_x_x._x_____x_x_x_____x_xxx)
            {
                string[] cells = _x_xxxx_x_x__x__xx___.__xxxx__x___xxx__x_x_x_(blockLines[0], false);
                int[] cellOffsets = _x_xxxx_x_x__x__xx___._xx__x_xx_xx____xx__(blockLines[0], false);
                int cellIndex = 0;
                while (cellIndex < cells.Length)
                {
                    string[] parts = __x_x_x_xx__x_xx__xxx.__xx______x_x__xx______(_x_xxxx_x_x__x__xx___.___xxx_x_x_xxxx_xxxx__xx, cells[cellIndex], 1);
                    bool previousWasListItem = false;
                    for (int partIndex = 0; partIndex < parts.Length; partIndex++)
                    {
                        if (_x_xxxx_x_x__x__xx___._x____x____xxx___xxx_(parts[partIndex]))
                        {
                            // Renumbering starts only at the first part of each run. Later parts
                            // of the same run are covered by that single call.
                            if (!previousWasListItem)
                            {
                                _____x__x_x___x_x_x_x_(partIndex, (int index) => parts[index], parts.Length,
                                    (_x__xxx_xxx_xx____xx___ position, int length) =>
                                    {
                                        // Part offsets are recomputed on every edit, because
                                        // earlier edits in the same run change part lengths. The
                                        // document column is the column within the part, plus the
                                        // cell's offset, plus the part's offset.
                                        int[] partOffsets = ___xxx_xx____xxx_xx_xx(parts);
                                        _x__xxx_xxx_xx____xx___ target = new _x__xxx_xxx_xx____xx___(lineIndex, position.__xxxx__xx___x___xx____ + cellOffsets[cellIndex] + partOffsets[position._xxx_x__x_xx_xx_x_x_x_]);
                                        bool changed;
                                        __x_x_xxx__x___xxx__xxxx(target, length, _x____xxxxxxxxxxx__x_x_x._x_x__xx_x__x_xx__x_xxx, e.____xxxxxxx__xxx___xxxxx, out changed);
                                        // The local parts are updated to mirror the document edit,
                                        // so the renumbering loop reads the new text on its next
                                        // step.
                                        parts[position._xxx_x__x_xx_xx_x_x_x_] = parts[position._xxx_x__x_xx_xx_x_x_x_].Remove(position.__xxxx__xx___x___xx____, length);
                                    },
                                    (_x__xxx_xxx_xx____xx___ position, string text) =>
                                    {
                                        int[] partOffsets = ___xxx_xx____xxx_xx_xx(parts);
                                        _x__xxx_xxx_xx____xx___ target = new _x__xxx_xxx_xx____xx___(lineIndex, position.__xxxx__xx___x___xx____ + cellOffsets[cellIndex] + partOffsets[position._xxx_x__x_xx_xx_x_x_x_]);
                                        bool first, second;
                                        _x_xxxx____x____x_x___(target, text, _x____xxxxxxxxxxx__x_x_x._x_x__xx_x__x_xx__x_xxx, e.____xxxxxxx__xxx___xxxxx, out first, out second, false, false);
                                        parts[position._xxx_x__x_xx_xx_x_x_x_] = parts[position._xxx_x__x_xx_xx_x_x_x_].Insert(position.__xxxx__xx___x___xx____, text);
                                    });
                            }
                            previousWasListItem = true;
                        }
                        else
                        {
                            previousWasListItem = false;
                        }
                    }
                    cellIndex++;
                }
            }
        }

        /// <summary>
        /// Gives the start column of each part when the parts are joined with the separator. For
        /// parts of lengths 2 and 3 and a separator of length s, the offsets are 0 and 2 + s.
        /// </summary>
        private int[] ___xxx_xx____xxx_xx_xx(string[] parts)
        {
            int[] offsets = new int[parts.Length];
            int offset = 0;
            for (int i = 0; i < parts.Length; i++)
            {
                offsets[i] = offset;
                offset += parts[i].Length + _x_xxxx_x_x__x__xx___.______x_x_xxxx__x_x_x__.Length;
            }
            return offsets;
        }

        /// <summary>
        /// Renumbers one contiguous run of numbered list lines. It walks back from startLine to the
        /// first line of the run, then forward until a line no longer parses as an item. The first
        /// item keeps its number and seeds the count for its depth.
        /// </summary>
        private static void _____x__x_x___x_x_x_x_(int startLine, Func<int, string> getLine, int lineCount, Action<_x__xxx_xxx_xx____xx___, int> remove, Action<_x__xxx_xxx_xx____xx___, string> insert)
        {
            int line = startLine - 1;
            for (; line >= 0; line--)
            {
                if (!_x_xxxx_x_x__x__xx___._x____x____xxx___xxx_(getLine(line)))
                {
                    break;
                }
            }
            // The backward loop stops on the first line that is not an item, or at -1. Adding one
            // lands on the run's first item.
            line++;
            int firstLine = line;
            // Depths must stay below 99, because each depth indexes this counter array directly.
            int maxDepth = 99;
            int[] counters = new int[maxDepth];
            for (; line < lineCount; line++)
            {
                int depth, number, numberEnd;
                string rest;
                if (!_x_xxxx_x_x__x__xx___._x____x____xxx___xxx_(getLine(line), out depth, out number, out numberEnd, out rest))
                {
                    break;
                }
                if (line == firstLine)
                {
                    counters[depth] = number;
                }
                else
                {
                    int expected = counters[depth] + 1;
                    // Moving to a depth clears every deeper counter, so nested items restart at 1.
                    // For the numbers 3, 5, then a depth-1 item 4, then a depth-0 item 9, the
                    // results are 3, 4, 1 and 5.
                    for (int deeper = depth + 1; deeper < maxDepth; deeper++)
                    {
                        counters[deeper] = 0;
                    }
                    counters[depth] = expected;
                    if (number != expected)
                    {
                        // The replaced span covers depth characters before numberEnd plus as many
                        // characters as the old number has digits. It is rewritten as depth copies
                        // of the decoded prefix character followed by the new number, so the
                        // line's length changes when the digit count does, as in 9 becoming 10.
                        _x__xxx_xxx_xx____xx___ position = new _x__xxx_xxx_xx____xx___(line, numberEnd - depth);
                        remove(position, string.Format("{0}", number).Length + depth);
                        StringBuilder prefix = new StringBuilder();
                        for (int i = 0; i < depth; i++)
                        {
                            prefix.Append(_xx_xx____x_xx_x_x_x____("Â", ""));
                        }
                        prefix.Append(string.Format("{0}", expected));
                        insert(position, prefix.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Orders the findings ascending by one integer field, using subtraction as the comparer,
        /// and clears the flag that requested the sort.
        /// </summary>
        private void ___xxxx_x___xxxxxxxxxxxx()
        {
            __xxx_____xx__x___xxx_x_.Sort((_x_x___xxx_xx_xxx_xx____.__x_x_xxx_x_xx___x_xxxx left, _x_x___xxx_xx_xxx_xx____.__x_x_xxx_x_xx___x_xxxx right) => left.__x___xxxx__x_x__x_xx_x - right.__x___xxxx__x_x__x_xx_x);
            __x_x_____x_x_xxx_x___xx = false;
        }

        /// <summary>
        /// Removes every occurrence of the two strings before the text is classified.
        /// </summary>
        internal string __xx_xxxxxx_x_xx__x_x_xx(string text)
        {
            text = text.Replace(_xx_x_xxx____xx_xxx_x_x, "");
            text = text.Replace(___x_xx_x____x_xxxxx__, "");
            return text;
        }

        /// <summary>
        /// Classifies the first line of a block. The tests run in a fixed order and the first match
        /// wins, so a line that fits several kinds gets the earliest one. The second constructor
        /// argument carries the level or column count, and is 0 for the other kinds. Returns null
        /// when the guard flag is set or nothing matches.
        /// </summary>
        private _x_x___xxx_xx_xxx_xx____.__x_x_xxx_x_xx___x_xxxx __xxxx_xx_x_xxx____xxxxx(int lineIndex)
        {
            if (__x_x__xxxx__xx___xxxxx)
            {
                return null;
            }
            string text = __xx_xxxxxx_x_xx__x_x_xx(__x___x_x___xx_x_x_x_xxx(lineIndex));
            if (_x_xxxx_x_x__x__xx___.__x_xxx__x__x__xx___x_x_(text))
            {
                return new _x_x___xxx_xx_xxx_xx____.__x_x_xxx_x_xx___x_xxxx(_x_x___xxx_xx_xxx_xx____._xx_x____xx_x_x_x_x_x_xx._____xxxxx___xx___xxx_x, 0, lineIndex);
            }
            if (_x_xxxx_x_x__x__xx___._x____x____xxx___xxx_(text))
            {
                return new _x_x___xxx_xx_xxx_xx____.__x_x_xxx_x_xx___x_xxxx(_x_x___xxx_xx_xxx_xx____._xx_x____xx_x_x_x_x_x_xx._xx_x_x___x__x_x___xx_x_, 0, lineIndex);
            }
            int level = _x_xxxx_x_x__x__xx___._x_x_x__xxx_x_x_xx_(text);
            if (level != 0)
            {
                return new _x_x___xxx_xx_xxx_xx____.__x_x_xxx_x_xx___x_xxxx(_x_x___xxx_xx_xxx_xx____._xx_x____xx_x_x_x_x_x_xx._____xxxx_x_xx_xxx__x_xx, level, lineIndex);
            }
            int columns;
            if (_x_xxxx_x_x__x__xx___._x_xxx_x_xxx_x__x__xxx_x(text, out columns))
            {
                return new _x_x___xxx_xx_xxx_xx____.__x_x_xxx_x_xx___x_xxxx(_x_x___xxx_xx_xxx_xx____._xx_x____xx_x_x_x_x_x_xx._x__xxx_x_xxx_x____xx, columns, lineIndex);
            }
            if (_xxx__x_____xx__x_xx_x(text))
            {
                return new _x_x___xxx_xx_xxx_xx____.__x_x_xxx_x_xx___x_xxxx(_x_x___xxx_xx_xxx_xx____._xx_x____xx_x_x_x_x_x_xx._x_x_x__xxxxxxxx___x__x, 0, lineIndex);
            }
            return null;
        }

        /// <summary>
        /// Re-raises the event with the same sender and arguments.
        /// </summary>
        private void ______xx_x__xxxx_______(object sender, System.EventArgs e)
        {
            ____x__x_xx_x_xx___x?.Invoke(sender, e);
        }

        /// <summary>
        /// Runs after each reset. It clears the findings and, in one mode, rebuilds them by
        /// stepping through the document one block at a time, so they are added in ascending
        /// block-start order.
        /// </summary>
        private void _xxx__x_xx_x___x____xx_(object sender, System.EventArgs e)
        {
            ___x_xxx_x_x____x_xx.___xx_xx___xxxxxx_xx_();
            __xxx_____xx__x___xxx_x_.Clear();
            if (_____xxxx__x_x_x_xxx___x == _xxxxx____x__x____x_xxxx._xxx_____x______x_xxx)
            {
                int lineIndex = 0;
                while (lineIndex < __xx__x__x_xxx_xxx_x___x)
                {
                    int blockStart;
                    List<string> blockLines = __x___xxx_x_xx__x____x_(lineIndex, out blockStart);
                    // Each step must land on the start of a block. If the block lookup reports a
                    // different start, the scan throws instead of continuing.
                    if (blockStart != lineIndex)
                    {
                        throw new Exception(_xx_xx____x_xx_x_x_x____("", ">ªÂ)ôì8Â"));
                    }
                    _x_x___xxx_xx_xxx_xx____.__x_x_xxx_x_xx___x_xxxx finding = __xxxx_xx_x_xxx____xxxxx(lineIndex);
                    if (finding != null)
                    {
                        __xxx_____xx__x___xxx_x_.Add(finding);
                    }
                    lineIndex += blockLines.Count;
                }
                // The follow-up update runs once, after every block has been classified.
                __xxx_x__x_xx_x_xxx_xx_();
            }
        }

        public int __xx__x__x_xxx_xxx_x___x { get => __x_x_xx_xxx_x__xxx_.Count; }

        public string _xx__x__xxx_x__xx_x__(Guid id) =>
            __x___x___x_x_xxxx___xx[id].__x_xx_xxxx__x_xx_x__x_;

        /// <summary>
        /// ToList returns a new list, so later changes to the entries do not alter a list already
        /// returned.
        /// </summary>
        public List<Guid> _____x_xx_x__x____xxx_ => __x___x___x_x_xxxx___xx.Keys.ToList();

        public int __xxxxx________xxxx___x(Guid id) =>
            __x___x___x_x_xxxx___xx[id].__x_xx__xxxx__xxxx___xx_;

        public int _x___xx_xx_x_x__x_xx__xx(Guid id)
        {
            return __x___x___x_x_xxxx___xx[id].__xxx_xxxx_xxx___x_x___x;
        }

        /// <summary>
        /// Maps the position to an id first, then reads that entry's string. The same
        /// KeyNotFoundException rule applies if the id is not present.
        /// </summary>
        public string _xx__x__xxx_x__xx_x__(_x__xxx_xxx_xx____xx___ position) =>
            _xx__x__xxx_x__xx_x__(_x_x__xx__x__x__xxxxx__x(position));

        public bool _xx___x_xxx_xx_x_____x__(Guid id) =>
            __x___x___x_x_xxxx___xx[id].______xx__xx_x__x__xxx_;
    }
}
