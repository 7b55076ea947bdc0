/*
 * Keeps document text as a list of lines and keeps a list of per-line format entries, with list
 * items, nested items and numbered entries among their kinds. It also offers lookups into a
 * Guid-keyed record table. The constructor resets all state first and only then subscribes
 * handlers to the instance's own events. The change handlers drop the format entries of the
 * affected lines, detect the format of the changed block again, and can renumber list runs by
 * editing the text through remove and insert callbacks. Two flags defer the re-sort of the format
 * list and a follow-up call until the pending-work step runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixlerio.xxx_xx_xxx_x_xxx__x_xxx.xxxx_xxx_x_x_xxx__xxx;

namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
{
    public partial class _x_xxx_xxx__xxx__xx__x
    {
        /// <summary>
        /// Exposed publicly, unlike the second lock object declared below, which stays private.
        /// </summary>
        public readonly object _x_xx__xx_x_x__xxx__x__ = new object();

        /// <summary>
        /// Fixed set of eight values of the same enum, kept in the order listed.
        /// </summary>
        ______xx____x_xxx____xx_[] _x_xx_xx__x_xx__x = new[]
        {
            ______xx____x_xxx____xx_._xx_x_x_x_xxx_x_xxxx, ______xx____x_xxx____xx_.___x_xx___xx_xx_____x, ______xx____x_xxx____xx_.__x__x_x_x_xxx_______x__, ______xx____x_xxx____xx_._xxxx_xxxxxxxxx___x_xx, ______xx____x_xxx____xx_.__xxxx___xx__x_x__x___, ______xx____x_xxx____xx_._xx_xx_x___xxxxx__x__xx, ______xx____x_xxx____xx_.__x__x__x______xx_xx__, ______xx____x_xxx____xx_._xxx_xx_xxxxxx___x___x_
        };

        /// <summary>
        /// Document text, one string per line; a line number used by the methods here is an index
        /// into this list.
        /// </summary>
        private List<string> __x__x_x_xx_____xx_xx_x_ = new List<string>();

        public int __xxx_x_____xxxx_xxx___x => __x__x_x_xx_____xx_xx_x_.Count;

        /// <summary>
        /// Format entries, meant to be ordered by line; the removal scan stops at the first entry
        /// past its line, so appends must be followed by the sort step.
        /// </summary>
        private List<___xx___x___xx_x___x_> ___x_____xx_xx_xx_x__x__ = new List<___xx___x___xx_x___x_>();
        private List<_x_x__xxx_x_xxxxx__x___x> _xxx__xxxx_x_x_x_xxxxxxx = new List<_x_x__xxx_x_xxxxx__x___x>();

        private Queue<__xx_xxx___xxxxx___x_> __xxx_xxxx___x_xx__x_x = new Queue<__xx_xxx___xxxxx___x_>();

        private readonly object _____xxxx_xxxxx_xxxxx___ = new object();

        private List<int> _xx_xx____x_____x__xx__ = new List<int>();

        /// <summary>
        /// Guid-keyed records; the accessors below index this table directly, so an unknown Guid
        /// throws KeyNotFoundException.
        /// </summary>
        private Dictionary<Guid, _xx_xxxx__x_xxxx_____xx_> ____xx__xx___x__x_____ = new Dictionary<Guid, _xx_xxxx__x_xxxx_____xx_>();

        private Dictionary<_x____xxx__xxxxx_xx_xxxx, HashSet<_x__x_xxx_x_x_x_xxxxxx>> __xxx______x___xx__x_xx = new Dictionary<_x____xxx__xxxxx_xx_xxxx, HashSet<_x__x_xxx_x_x_x_xxxxxx>>();

        private readonly string ____xx__xxxx___xxx____x = __xxxxxxx____x__xx___xx_("Û", "\u009CÖ¯Â\"\u001BÕÔâkAR") + _xxx___xxx_x_x_x_xxx_x__ + __xxxxxxx____x__xx___xx_("", "\u001B\u000F\u0086º") + _xxx___xxx_x_x_x_xxx_x__ + __xxxxxxx____x__xx___xx_("°", "");
        private readonly string _xx_xxxxx_x__xx_x___xxxx = __xxxxxxx____x__xx___xx_("ELPY^\u00A0«ËÉçèüèî\u0084\u009E\u0092\u009D³©¿¾¢#*2;\0\u000E\t\nmz", " ËÇ¯d±\u0094ë");
        private readonly string _xxx__xx_xxxx_xxx______x = __xxxxxxx____x__xx___xx_("\u00AD·ï\u0098", "Ä[\u0085ëX") + _xxx___xxx_x_x_x_xxx_x__ + __xxxxxxx____x__xx___xx_("\u00A0Ó\u0094", "ÈÑ÷\nÖr\u0010ÁÒlj\u0090");
        private readonly string _xxx__xx_xxx_x_x_x_x__xx = __xxxxxxx____x__xx___xx_("î", "fì\u008Cð×á\u0080") + _xxx___xxx_x_x_x_xxx_x__ + __xxxxxxx____x__xx___xx_("2", "`ÄG¡\u0013");
        private readonly string _xxxxx__x_x__xx____xx__x = __xxxxxxx____x__xx___xx_("R\u0017\u000E¬´", "\u0098ä±?âP×") + _xxx___xxx_x_x_x_xxx_x__;

        /// <summary>
        /// Splits one line into column ranges using the U+F400 character as an on/off marker and
        /// U+F406 as a stop marker; the marker characters themselves are left out of every range.
        /// </summary>
        internal List<_xx_xx__x_xxxx___xxx___x> __xx____xxxx_xxx_xx_xx(int lineIndex)
        {
            var positions = new List<_x__x_xxx_x_x_x_xxxxxx>();
            var line = __x__x_x_xx_____xx_xx_x_[lineIndex];
            int toggleIndex = line.IndexOf('\uF400'), stopIndex = line.IndexOf('\uF406');
            // With neither marker present, the whole line is a single range from column 0 to its
            // length.
            if (toggleIndex == -1 && stopIndex == -1) { positions.Add(new _x__x_xxx_x_x_x_xxxxxx(lineIndex, 0)); positions.Add(new _x__x_xxx_x_x_x_xxxxxx(lineIndex, line.Length)); }
            else
            {
                // Text counts as included from column 0 only when there is no toggle marker, that
                // is, when only a stop marker is present.
                bool open = toggleIndex == -1;
                if (open) { positions.Add(new _x__x_xxx_x_x_x_xxxxxx(lineIndex, 0)); }
                for (int i = 0; i < line.Length; i++)
                {
                    if (line[i] == '\uF400')
                    { positions.Add(new _x__x_xxx_x_x_x_xxxxxx(lineIndex, i + (open ? 0 : 1))); open = !open; }
                    else if (line[i] == '\uF406') { if (open) { positions.Add(new _x__x_xxx_x_x_x_xxxxxx(lineIndex, i)); } open = false; break; }
                }
                // A range still open at the end of the line is closed at the line's length, so
                // positions always come in pairs.
                if (open) { positions.Add(new _x__x_xxx_x_x_x_xxxxxx(lineIndex, line.Length)); }
            }
            List<_xx_xx__x_xxxx___xxx___x> ranges = new List<_xx_xx__x_xxxx___xxx___x>();
            // Consecutive positions form start/end pairs: positions 0 and 1 make the first range,
            // 2 and 3 the second, and so on.
            for (int i = 0; i < positions.Count; i += 2) { ranges.Add(new _xx_xx__x_xxxx___xxx___x(positions[i], positions[i + 1])); }
            return ranges;
        }

        /// <summary>
        /// True when the start and end positions resolved for this Guid are equal.
        /// </summary>
        public bool __xx_x________xx__x_x__(Guid _xxx_xx__x_x___xx_xxx_x_)
        {
            _____x_x_xxx_xxx____x_(_xxx_xx__x_x___xx_xxx_x_, false, out _x__x_xxx_x_x_x_xxxxxx start, out _x__x_xxx_x_x_x_xxxxxx end);
            return start == end;
        }

        public string __xx_x__x__xxxx__xx_x_x_(Guid ____xx___x__x_xxx_xxxxx) => ____xx__xx___x__x_____[____xx___x__x_xxx_xxxxx]._x_xx__xx__x_x__xxx_____;
        /// <summary>
        /// Returns a new list of the keys, so later changes to the table do not alter a list
        /// already returned.
        /// </summary>
        public List<Guid> ___x_x_xxx_____xx___ => ____xx__xx___x__x_____.Keys.ToList();

        public int _xx____x_x_xxxxxxx_xxxx(Guid __xxxxxx____x___xx____) => ____xx__xx___x__x_____[__xxxxxx____x___xx____].___xx_____x___xxx_xx__x_;
        public int _x__xxx___xxxx_x_xxx_x(Guid __x_x__x_x_xx__x__xxx_) => ____xx__xx___x__x_____[__x_x__x_x_xx__x__xxx_]._xx_xx_xxxxxx_xxxxxx_xx_;

        /// <summary>
        /// Resolves the position to a Guid first, then reads that record's text through the Guid
        /// overload.
        /// </summary>
        public string __xx_x__x__xxxx__xx_x_x_(_x__x_xxx_x_x_x_xxxxxx ___x_xx________xxx_xxx_x) => __xx_x__x__xxxx__xx_x_x_(_x_xxx__xxx____x_x__xx__(___x_xx________xxx_xxx_x));
        public bool _xx____xx_x______x_x__x_(Guid _xx_xxxxxxx_xxx_x_xx_x__) => ____xx__xx___x__x_____[_xx_xxxxxxx_xxx_x_xx_x__]._xxxx_xx__xx_x__x__x__x;

        /// <summary>
        /// The pattern is built from several decoded pieces joined by the separator held in the
        /// field used between each piece.
        /// </summary>
        private Regex __x__x__xxxx_x_xx_xx__x = new Regex(
            __xxxxxxx____x__xx___xx_("FòøîøÁó\u0080ÁÍ¹««è", "¥ð¸+ô\u008E\\ê\u0017h") + __x______x_xxx__xx___xxx +
            __xxxxxxx____x__xx___xx_("", "\u000Cã\u001A\u009FLá¼;") + __x______x_xxx__xx___xxx +
            __xxxxxxx____x__xx___xx_("", "KGh¼íÑ\u001D\u008B") + __x______x_xxx__xx___xxx +
            __xxxxxxx____x__xx___xx_("×º±¶Ú\u0085×Ô®¦¢\u008Bä¹»ÙÒYW", "C«\u00A0ú\"ÝÅ\u0013\u0001") + __x______x_xxx__xx___xxx +
            __xxxxxxx____x__xx___xx_("áèãø¤£Î\u008F\u0095\u0098hmcwjHIh\u0016!&<8,9V/-«\u00A0ÔÈ", "å\u00854\u001D|") + __x______x_xxx__xx___xxx +
            __xxxxxxx____x__xx___xx_("s\u001E\u0015jcz", "Uojþ\u0094dóc·\u001CqiÅ") + __x______x_xxx__xx___xxx +
            __xxxxxxx____x__xx___xx_("(E", "&¢TW©²\u0086í${T\u0016"));

        /// <summary>
        /// Reset runs before the handlers are attached, so the format-rebuild handler tied to the
        /// reset event does not run during construction.
        /// </summary>
        public _x_xxx_xxx__xxx__xx__x(____xxx__x____xx___x_x_x ___xxx_xx_x____xxx_xx, bool _xxx__x_x__xxxx___xx____)
        {
            _x___x____x___x___x_____ = Guid.NewGuid().ToString();
            ____xx___xxx_xxxxx_xxxxx = ___xxx_xx_x____xxx_xx; _x__x_xxxxxxx__xxxx___x_ = _xxx__x_x__xxxx___xx____;
            __x___xx___x_x__xx_x_xxx = new _xxxx_x__xx_x__x___xx__(this);
            _xx___x___xx_x__xx_xxxx();
            ___x_xxxxx_xx_xx___x___x += ___xx_x___xxx____x__x___; ___x_____x_xx_xx_xx_____ += __x_x___xx____x_xxxx_xxx;
            __xx_xx_x_x__x_x_x_xx += _xxxx__x_x_____x_x__xxxx; _x_x___xx___x__x___xxx += _x____x__xx_x____xxx_x_;
        }

        /// <summary>
        /// Empties the lines, the Guid records, the format entries and the queue, then raises the
        /// reset events; the last event triggers the format rebuild once the constructor has
        /// attached the handlers.
        /// </summary>
        public void _xx___x___xx_x__xx_xxxx()
        {
            __x__x_x_xx_____xx_xx_x_.Clear(); _xxx__xxxx_x_x_x_xxxxxxx.Clear(); ____xx__xx___x__x_____.Clear();
            _xxx_xx_____x_x_x______(0); __xx___xxx_xxxx__xx?.Invoke(this, __xx_xxx___xxxxx___x_._____x_x_x_xxx___x_____x(_xx__xx___xxx_xxxxx__(__x_x_x_xx_xx_x____xxx), _x__xx___x__x_x____xx_));
            __x___xx___x_x__xx_x_xxx.__x__x___xxx____xx___x(); __xxx_xxxx___x_xx__x_x.Clear(); ___x_____xx_xx_xx_x__x__.Clear(); ___x_xxxxx_xx_xx___x___x?.Invoke(this, EventArgs.Empty);
        }

        private void _x____x__xx_x____xxx_x_(object sender, _x_x_xx_____xx___xxx_x e)
        {
            // In this mode the line shift is skipped entirely.
            if (____xx___xxx_xxxxx_xxxxx == ____xxx__x____xx___x_x_x._xxx_xx_xxx_xxxx_xx___x_) { return; }
            _xx_xxxx__xxxx__xxxxx___(e._xxxx__________x_xx__x, e._xx_____xxxx_xxxx_x_xx_x);
        }

        private void _xxxx__x_x_____x_x__xxxx(object sender, _x_x_xx_____xx___xxx_x e)
        {
            if (____xx___xxx_xxxxx_xxxxx == ____xxx__x____xx___x_x_x._xxx_xx_xxx_xxxx_xx___x_) { return; }
            // Drops format entries for every removed line before shifting, and records whether any
            // entry was dropped so the pending-work step knows to run its follow-up call.
            for (int line = e._xxxx__________x_xx__x; line < e._xxxx__________x_xx__x + e._xx_____xxxx_xxxx_x_xx_x; line++) { ____x__x_xxx_____xx__xx_ |= _x______x__x___xxxx_x_xx(line); }
            // A negative count shifts later lines up by the number of removed lines.
            _xx_xxxx__xxxx__xxxxx___(e._xxxx__________x_xx__x, -e._xx_____xxxx_xxxx_x_xx_x);
            __xx___xxx__x___xxxx_x_x();
        }

        private void __xx___xxx__x___xxxx_x_x()
        {
            // The sort runs first so the follow-up call sees format entries in line order.
            if (_xx_x______x__xx__x____x) { _x__xxx_xx_xx__xxx____(); }
            if (____x__x_xxx_____xx__xx_) { _xxx_xxxx_xxxxxx___x__(); }
        }

        private void __x_x___xx____x_xxxx_xxx(object sender, _x_x_xx_____xx___xxx_x e)
        {
            if (____xx___xxx_xxxxx_xxxxx == ____xxx__x____xx___x_x_x._xxx_xx_xxx_xxxx_xx___x_) { return; }
            bool renumber = false; int renumberLine = -1;
            int line = e._xxxx__________x_xx__x;
            // Taken before the format entries for the block are removed, because those entries may
            // be what shows that the line follows a list.
            bool followsList = _xx__xx_xx_xxx_x_x__x_x(line);
            List<string> lines = _____xx__x_xxxxxx_xxxx_x(line, out int firstLine);
            // Clears every stale entry in the block; after this, only the block's first line gets
            // a format again.
            for (int i = firstLine; i < firstLine + lines.Count; i++) { ____x__x_xxx_____xx__xx_ |= _x______x__x___xxxx_x_xx(i); }
            line = firstLine;
            bool isListItem = false, isNested = false; ___xx___x___xx_x___x_ format = __x_xx__xxxxxx_xxx__x__x(line);
            if (format != null)
            {
                // A freshly appended entry may be out of line order, so both the sort flag and the
                // follow-up flag are raised.
                ___x_____xx_xx_xx_x__x__.Add(format); _xx_x______x__xx__x____x = true; ____x__x_xxx_____xx__xx_ = true;
                isListItem = format._x_x_x_xxx_xxx___xxxxx == _x_xx_xx____x__xxx_x___._x_____xx__x__xxx_xx__; isNested = format._x_x_x_xxx_xxx___xxxxx == _x_xx_xx____x__xxx_x___.__xxx___xxx_x__xx_______;
                if (e._______xxx__xxx____xx__ == __xxxxx_xxx__xxxxx_x___.___xx___xxxxx________xxx)
                {
                    // For a change of this kind, a list item starts renumbering at its own line.
                    if (isListItem) { renumber = true; renumberLine = line; }
                }
            }
            // A non-list line that follows a list may have split a run, so renumbering starts at
            // the next line.
            if (!isListItem & followsList) { renumber = true; renumberLine = line + 1; }
            // Renumbering edits the document only when the event's flag is set; the pending work
            // runs first so the format entries are sorted before the text is edited.
            if (e.__xx_x_xx_x____xx___xx_) { __xx___xxx__x___xxxx_x_x(); if (renumber) { __xx____x_x_x___xx_xxx__(renumberLine, _x_xxxx__xxx_x____xxxx__, __xxx_x_____xxxx_xxx___x, (position, length) => { _xx_xxxx____x_x__xxx___(position, length, __xxxxx_xxx__xxxxx_x___.__x_xxxx_xxx___x_x_x_, e._____x_xxx__xxxx____x_x, out _); }, (position, text) => { ____xx__xxx__xx_x_x_x__(position, text, __xxxxx_xxx__xxxxx_x___.__x_xxxx_xxx___x_x_x_, e._____x_xxx__xxxx____x_x, out _, out _, false, false); } ); } }
            if (isNested && e._______xxx__xxx____xx__ == __xxxxx_xxx__xxxxx_x___.___xx___xxxxx________xxx)
            {
                // A nested line is split into segments with their starting columns, and each
                // segment into parts, so that list runs inside one line can be renumbered like
                // separate lines.
                string[] segments = _____x__xx____x_x___xxxx._x__x_______xxx___x___x_(lines[0], false);
                int[] offsets = _____x__xx____x_x___xxxx.__xxx_x_x_x_xx__xx___x_(lines[0], false);
                int segment = 0;
                while (segment < segments.Length)
                {
                    string[] parts = __x_xx_x___xxx__xx__x__.____x____x__x_x__xx_x_xx(_____x__xx____x_x___xxxx.___xx_xxx__x_xxxx____xx_, segments[segment], 1);
                    bool inList = false;
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (_____x__xx____x_x___xxxx.__xx__x__x__x_xx_xxxxx(parts[i]))
                        {
                            if (!inList)
                            {
                                // Renumbering starts only at the first part of each run; the
                                // renumber routine then walks forward through the run by itself.
                                __xx____x_x_x___xx_xxx__(i, index => parts[index], parts.Length,
                                    (position, length) =>
                                    {
                                        // Part offsets are recomputed on each edit because earlier
                                        // edits change part lengths. The document column is the
                                        // part column plus the segment offset plus the part
                                        // offset.
                                        int[] partOffsets = ____x_xxx___xx_xx_x____x(parts);
                                        _x__x_xxx_x_x_x_xxxxxx target = new _x__x_xxx_x_x_x_xxxxxx(line, position._____xxxx_x_xx_x____x_x + offsets[segment] + partOffsets[position._xxxx__x_x_____x____xx_]);
                                        _xx_xxxx____x_x__xxx___(target, length, __xxxxx_xxx__xxxxx_x___.__x_xxxx_xxx___x_x_x_, e._____x_xxx__xxxx____x_x, out _);
                                        // The local copy of the part is updated too, so later
                                        // reads through the part lookup see the edited text.
                                        parts[position._xxxx__x_x_____x____xx_] = parts[position._xxxx__x_x_____x____xx_].Remove(position._____xxxx_x_xx_x____x_x, length);
                                    },
                                    (position, text) =>
                                    {
                                        int[] partOffsets = ____x_xxx___xx_xx_x____x(parts);
                                        _x__x_xxx_x_x_x_xxxxxx target = new _x__x_xxx_x_x_x_xxxxxx(line, position._____xxxx_x_xx_x____x_x + offsets[segment] + partOffsets[position._xxxx__x_x_____x____xx_]);
                                        ____xx__xxx__xx_x_x_x__(target, text, __xxxxx_xxx__xxxxx_x___.__x_xxxx_xxx___x_x_x_, e._____x_xxx__xxxx____x_x, out _, out _, false, false);
                                        parts[position._xxxx__x_x_____x____xx_] = parts[position._xxxx__x_x_____x____xx_].Insert(position._____xxxx_x_xx_x____x_x, text);
                                    });
                            }
                            inList = true;
                        }
                        else { inList = false; }
                    }
                    segment++;
                }
            }
        }

        /// <summary>
        /// Gives the starting column of each part as if the parts were joined by the separator. For
        /// example, parts "ab" and "c" with a one-character separator give offsets 0 and 3.
        /// </summary>
        private int[] ____x_xxx___xx_xx_x____x(string[] parts)
        {
            int[] offsets = new int[parts.Length];
            int offset = 0;
            for (int i = 0; i < parts.Length; i++) { offsets[i] = offset; offset += parts[i].Length + _____x__xx____x_x___xxxx.___x__xx______x__x_x___.Length; }
            return offsets;
        }

        private static void __xx____x_x_x___xx_xxx__(int startLine, Func<int, string> getLine, int lineCount, Action<_x__x_xxx_x_x_x_xxxxxx, int> removeText, Action<_x__x_xxx_x_x_x_xxxxxx, string> insertText)
        {
            // Walks back from the line before startLine while lines are list items, then steps
            // forward one, so numbering starts at the top of the run. A startLine of 0 starts at
            // 0.
            int line = startLine - 1; for (; line >= 0; line--) { if (!_____x__xx____x_x___xxxx.__xx__x__x__x_xx_xxxxx(getLine.Invoke(line))) { break; } }
            line++;
            // One counter per nesting level; a level of 99 or more would index past the array.
            int firstLine = line, maxLevels = 99; int[] counters = new int[maxLevels];
            for (; line < lineCount; line++)
            {
                if (!_____x__xx____x_x___xxxx.__xx__x__x__x_xx_xxxxx(getLine.Invoke(line), out int level, out int number, out int offset, out string marker)) { break; }
                // The first line of the run sets the numbering base for its level rather than
                // being corrected.
                if (line == firstLine) { counters[level] = number; }
                else
                {
                    // Each later line expects one more than the last number at its level and
                    // zeroes all deeper counters. For example, a run numbered 1, 1, 1 at level 0
                    // expects 2 and then 3.
                    int expected = counters[level] + 1; for (int deeper = level + 1; deeper < maxLevels; deeper++) { counters[deeper] = 0; } counters[level] = expected;
                    if (number != expected)
                    {
                        // The edited span starts level characters before the reported offset and
                        // covers those characters plus the old number's digits. It is replaced by
                        // level copies of a fixed string followed by the expected number.
                        _x__x_xxx_x_x_x_xxxxxx position = new _x__x_xxx_x_x_x_xxxxxx(line, offset - level);
                        removeText(position, $"{number}".Length + level); StringBuilder prefix = new StringBuilder();
                        for (int i = 0; i < level; i++) { prefix.Append(__xxxxxxx____x__xx___xx_("S", "\nbr{ø©")); } prefix.Append($"{expected}");
                        insertText(position, prefix.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Strips both marker strings from the text before it is classified.
        /// </summary>
        internal string ___________x_x__x__x__xx(string text)
        { text = text.Replace(_x_______x___xx___xxx___, ""); text = text.Replace(_x__x___x__xx__xxxx, ""); return text; }

        /// <summary>
        /// Classifies one line by testing the predicates in a fixed order, where the first match
        /// wins. A non-zero number means a numbered entry, so a parsed 0 falls through to the later
        /// checks. The result is null when the flag is set or nothing matches.
        /// </summary>
        private _x_xxx_xxx__xxx__xx__x.___xx___x___xx_x___x_ __x_xx__xxxxxx_xxx__x__x(int line)
        {
            if (__x_xxx____x_xx_xxxx) { return null; }
            string text = ___________x_x__x__x__xx(_x_xxxx__xxx_x____xxxx__(line));
            if (_____x__xx____x_x___xxxx.___x_x_xx_xx_xx__x___x_(text))
            { return new _x_xxx_xxx__xxx__xx__x.___xx___x___xx_x___x_(_x_xxx_xxx__xxx__xx__x._x_xx_xx____x__xxx_x___.____xxxx_xxxxx___x___x, 0, line); }
            if (_____x__xx____x_x___xxxx.__xx__x__x__x_xx_xxxxx(text))
            { return new _x_xxx_xxx__xxx__xx__x.___xx___x___xx_x___x_(_x_xxx_xxx__xxx__xx__x._x_xx_xx____x__xxx_x___._x_____xx__x__xxx_xx__, 0, line); }
            int number = _____x__xx____x_x___xxxx.__xx_x__xx__xxxxx__xxx_(text);
            if (number != 0)
            { return new _x_xxx_xxx__xxx__xx__x.___xx___x___xx_x___x_(_x_xxx_xxx__xxx__xx__x._x_xx_xx____x__xxx_x___.__xx_xxx_xx_x_x_x_, number, line); }
            if (_____x__xx____x_x___xxxx.____xxxx__x_x_x_xx__x_x(text, out int level))
            { return new _x_xxx_xxx__xxx__xx__x.___xx___x___xx_x___x_(_x_xxx_xxx__xxx__xx__x._x_xx_xx____x__xxx_x___.__xxx___xxx_x__xx_______, level, line); }
            if (_xxxx_x__xx___x__xx___x(text))
            { return new _x_xxx_xxx__xxx__xx__x.___xx___x___xx_x___x_(_x_xxx_xxx__xxx__xx__x._x_xx_xx____x__xxx_x___._xxxx_xxxx___xx___xxxxx_, 0, line); }
            return null;
        }

        private void _x__xx_x_x_xxxx____x__x_(object sender, EventArgs e) { _xxxxxxx__x_x_xxx_xx_x?.Invoke(sender, e); }

        private void ___xx_x___xxx____x__x___(object sender, EventArgs e)
        {
            __x___xx___x_x__xx_x_xxx.__x__x___xxx____xx___x(); ___x_____xx_xx_xx_x__x__.Clear();
            if (____xx___xxx_xxxxx_xxxxx == ____xxx__x____xx___x_x_x._x_xx__xx__x_x_x__x___x_)
            {
                int line = 0;
                while (line < __xxx_x_____xxxx_xxx___x)
                {
                    List<string> lines = _____xx__x_xxxxxx_xxxx_x(line, out int firstLine);
                    // Stepping from one block's first line must land exactly on the next block's
                    // first line; any other result throws.
                    if (firstLine != line) { throw new Exception(__xxxxxxx____x__xx___xx_("©\u0083\u0094\u0093ah|7{W^\\Ha8.$.\r\u0005\u0015Yìîàðï", "Y±¨2\n\u0082p\u000C\u0016")); }
                    _x_xxx_xxx__xxx__xx__x.___xx___x___xx_x___x_ format = __x_xx__xxxxxx_xxx__x__x(line);
                    if (format != null) { ___x_____xx_xx_xx_x__x__.Add(format); }
                    line += lines.Count;
                }
                _xxx_xxxx_xxxxxx___x__();
            }
        }

        /// <summary>
        /// Sorts by ascending line; the subtraction cannot overflow for non-negative line numbers.
        /// </summary>
        private void _x__xxx_xx_xx__xxx____()
        { ___x_____xx_xx_xx_x__x__.Sort((left, right) => left.__x___xxx__x_____xx__x__ - right.__x___xxx__x_____xx__x__); _xx_x______x__xx__x____x = false; }

        private bool _x______x__x___xxxx_x_xx(int line)
        {
            // Scans the sorted entries for the first one on this line and stops early once it
            // passes the line. At most one entry is removed.
            bool removed = false; for (int i = 0; i < ___x_____xx_xx_xx_x__x__.Count; i++)
            {
                if (___x_____xx_xx_xx_x__x__[i].__x___xxx__x_____xx__x__ == line)
                {
                    bool wasNumbered = ___x_____xx_xx_xx_x__x__[i]._x_x_x_xxx_xxx___xxxxx == _x_xx_xx____x__xxx_x___.__xx_xxx_xx_x_x_x_;
                    ___x_____xx_xx_xx_x__x__.Remove(___x_____xx_xx_xx_x__x__[i]); removed = true;
                    // The extra call runs only when the removed entry was a numbered one.
                    if (!wasNumbered) break; ___xx____xx_x_x____x_x_(); break;
                }
                else if (___x_____xx_xx_xx_x__x__[i].__x___xxx__x_____xx__x__ > line) { break; }
            } return removed;
        }
    }
}
