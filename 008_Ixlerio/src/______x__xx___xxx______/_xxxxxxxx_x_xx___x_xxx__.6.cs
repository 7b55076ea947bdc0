using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxx_________xx______x_x_.___x_____x___x____xx___;
using WelreLio._____x__x__x_xx___x_x_.__xx___x_____xxx_xx__xx_._x_____xx_____x__x;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._xx__x_____x_xxxxx___x_._x___x___xxxx__x____x_.WelreLioBase;
using Ixlerio._________x_xxx___xxxx_.Organizer;
using Ixlerio.______________x___xxx.OrganizerBase;
using WelreLio._xxx____x_______x.__x_xx_xxxxxxxxx.______xxx;
using WelreLio._xx__x_____x_xxxxx___x_;
using WelreLio._____x__x__x_xx___x_x_.______xx___x_____xx__.__x_______x____xx_xx_x____x;
using Ixlerio.______x_xx____xxx_xx_x_;
using Ixlerio._________x_xxx___xxxx_.____x_xx___________x_xx_x;
using WelreLio._xx__x_____x_xxxxx___x_.___xx_______x__x_xx.__x_______x____xx_xx_x____x;
using WelreLio._xx_____x___x____x___x_____x_x_xxx;
using WelreLio._xx__x_____x_xxxxx___x_.___x__x_xxxxxx_x__x;
using WelreLio._xxxx_____xx_x_xxxxxxxxxx.______x_xx_x___x_.__x_______x____xx_xx_x____x;
using WelreLio._xxx____x_______x.__x_xx_xxxxxxxxx.____xx_xx_x.__x_______x____xx_xx_x____x;
using WelreLio._xx__x_____x_xxxxx___x_.______xxxxxx__x_xx_x.__x_______x____xx_xx_x____x;
using Ixlerio.__x_xx__x_x___xxx__x__x_._______xx_x__x__xxx;
using Ixlerio.__x_xx__x_x___xxx__x__x_.__xxx_xxxx____x__x.OrganizerCommands;
using CalsaVia.Ixlerio._______x__xxx_x___;
using Ixlerio._______x__xxx_x___.__x____xxxx;
using Ixlerio._______x__xxx_x___.Debugging;
using Ixlerio.Utilities;
using System.Text.RegularExpressions;
using System.Timers;

namespace Ixlerio.______x__xx___xxx______
{
    public partial class _xxxxxxxx_x_xx___x_xxx__
    {
        /// <summary>
        /// Returns one state for the lines from start to end and reports their shared style through
        /// the out parameter; if two lines disagree on style, the style becomes Unknown. With
        /// fromOrganizer set, it reads the text at start and lets the organizer callback call this
        /// same method on that organizer's own stored range.
        /// </summary>
        public __x__x_xxx____x___xxxx_ _xxxxx_x_x___xxxxx_x_xx_(_xxx_________x_x____xxx_ start, _xxx_________x_x____xxx_ end, out _xxx_____x_xxxxx___xxx_x style, bool fromOrganizer = false)
        {
            __x__x_xxx____x___xxxx_ organizerState;
            _xxx_____x_xxxxx___xxx_x organizerStyle = _xxx_____x_xxxxx___xxx_x.Unknown;
            int ignoredIndex;
            int ignoredEnd;
            string ignoredText;

            // If the callback never runs, the method returns Unknown for both state and style,
            // because those are the values set before the call.
            if (fromOrganizer)
            {
                string selectedLine = _______xx_x_xx__x_x__xxx(start, true, out ignoredIndex, out ignoredText);

                organizerState = __x__x_xxx____x___xxxx_.Unknown;
                // The callback forwards fromOrganizer as true, so the nested call also goes
                // through this branch rather than scanning lines.
                _xx_x_xxx__x___x_xxxx_x.____xxxx___x_x__x__xx__x(selectedLine, false, organizer =>
                {
                    organizerState = organizer._x___x____x_xx__xx_xxx_x._xxxxx_x_x___xxxxx_x_xx_(organizer.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, organizer.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x, out organizerStyle, fromOrganizer);
                });
                style = organizerStyle;
                return organizerState;
            }

            // From here fromOrganizer is always false, so the !fromOrganizer tests in the loop
            // below always pass.
            int lineIndex = start.__xxx_x_xxx_xxx_x_____xx;
            __x__x_xxx____x___xxxx_ state = __x__x_xxx____x___xxxx_.Normal;
            bool hasState = false;
            bool hasStyle = false;
            style = _xxx_____x_xxxxx___xxx_x.Unknown;

            // The scan includes the end line. If start's line is after end's line, the loop never
            // runs and the result is Normal with style Default.
            while (lineIndex <= end.__xxx_x_xxx_xxx_x_____xx)
            {
                // A line that passes this predicate counts as Code with Default style. A Code line
                // after a non-Code state, or the reverse, ends the scan with Unknown.
                if (_xxx_______xx__x_x_xxxxx(lineIndex) && !fromOrganizer)
                {
                    __x__x_xxx____x___xxxx_ codeState = __x__x_xxx____x___xxxx_.Code;
                    style = _xxx_____x_xxxxx___xxx_x.Default;
                    hasStyle = true;

                    // Code and block lines reject any mismatch at once, while plain lines below
                    // only merge their states.
                    if (hasState && codeState != state)
                    {
                        return __x__x_xxx____x___xxxx_.Unknown;
                    }

                    state = codeState;
                    hasState = true;
                    lineIndex++;
                    continue;
                }

                // For a line that passes this second predicate, the style is taken from the header
                // line found by the static helper, overwriting any earlier style without
                // comparing. The state counts as Normal.
                if (___x_x_x__x_xxx_x__(lineIndex) && !fromOrganizer)
                {
                    __xx_xx__x___x_xxx_xxx__._xxx__xx___xx_xx__xx_x__(this, lineIndex, out int headerLine, out ignoredIndex, out ignoredEnd);

                    __xx__xx_xxxxx_x_x_x_x__.___xxx_xxx_xxxxxx_x_x_x_(__x_x__xx_xxxxxxx__xxx(lineIndex), false);
                    style = __xx__xx_xxxxx_x_x_x_x__._x__x___xx___xx__x_xx___(__x_x__xx_xxxxxxx__xxx(headerLine), out ignoredText);

                    __x__x_xxx____x___xxxx_ blockState = __x__x_xxx____x___xxxx_.Normal;

                    hasStyle = true;

                    if (hasState && blockState != state)
                    {
                        return __x__x_xxx____x___xxxx_.Unknown;
                    }

                    state = blockState;
                    hasState = true;
                    lineIndex++;
                    continue;
                }

                // Reads a group of lines starting at lineIndex. Only the first entry is parsed,
                // and the index moves to nextLineIndex and then on by the group's count.
                List<string> lines = _x___xxx___xx___x_____xx(lineIndex, out int nextLineIndex);
                string line = lines[0];
                lineIndex = nextLineIndex;

                if (line.Length > 0)
                {
                    _xxx_____x_xxxxx___xxx_x lineStyle = _xxx_____x_xxxxx___xxx_x.Unknown;

                    __x__x_xxx____x___xxxx_ lineState = __xx__xx_xxxxx_x_x_x_x__._xx_xx___x_x__x____xx_(line, ___x_x_x__x_xxx_x__(lineIndex), out lineStyle, out ignoredEnd, out ignoredIndex, out int ignoredLength, _xxxxx_x_x___xx__x__x_x);

                    // The first non-empty line sets the style. Any later line with a different
                    // style turns the result into Unknown for the rest of the scan.
                    if (!hasStyle)
                    {
                        style = lineStyle;
                    }
                    else if (lineStyle != style)
                    {
                        style = _xxx_____x_xxxxx___xxx_x.Unknown;
                    }

                    hasStyle = true;

                    if (hasState)
                    {
                        // priotize task states
                        if (lineState != state && (lineState == __x__x_xxx____x___xxxx_.BulletTodo || lineState == __x__x_xxx____x___xxxx_.BulletDone) && (state == __x__x_xxx____x___xxxx_.BulletTodo || state == __x__x_xxx____x___xxxx_.BulletDone))
                        {
                            state = __x__x_xxx____x___xxxx_.BulletTodo;
                        }
                    }
                    else
                    {
                        state = lineState;
                    }

                    hasState = true;
                    hasStyle = true;
                }

                lineIndex += lines.Count;
            }

            // If no line supplied a style, for example when the range holds only empty lines, the
            // style falls back to Default.
            if (!hasStyle)
            {
                style = _xxx_____x_xxxxx___xxx_x.Default;
            }

            return state;
        }

        /// <summary>
        /// Stores the note on the node entry and rewrites the node's last line right away, so the
        /// text and the stored note stay in step.
        /// </summary>
        public void _xxx_xx___x___xx_x___x_x(Guid nodeId, string note)
        {
            ___xx_xx_x____xxx__x____[nodeId].___x__x_x_xx_xx_x = note;

            ______xxxx__x__xxx_xxxx_(nodeId);
        }

        /// <summary>
        /// Reads the note straight from the node entry without touching the line text.
        /// </summary>
        public string _xx_x______x_x__x__x_x_(Guid nodeId)
        {
            return ___xx_xx_x____xxx__x____[nodeId].___x__x_x_xx_xx_x;
        }

        private void ______xxxx__x__xxx_xxxx_(Guid nodeId)
        {
            lock (__x__xx_xxxxxx_____xxx_x)
            {
                ____xx___x_x_x_____x__xx(nodeId, false, out _xxx_________x_x____xxx_ nodeStart, out _xxx_________x_x____xxx_ nodeEnd);

                string lineText = __x_x__xx_xxxxxxx__xxx(nodeEnd.__xxx_x_xxx_xxx_x_____xx);
                // Removing the old suffix first means a repeat call replaces the note instead of
                // stacking a second copy.
                lineText = ___xxx___xx__________x__(lineText);

                if (!string.IsNullOrEmpty(___xx_xx_x____xxx__x____[nodeId].___x__x_x_xx_xx_x))
                {
                    string note = ___xx_xx_x____xxx__x____[nodeId].___x__x_x_xx_xx_x.Replace(_xxx_xxxx_xx_______xxxxx("\r", "¤/!\u0012\u0002Æ5"), _xxx_xxxx_xx_______xxxxx("ö", ""));
                    note = note.Replace(_xxx_xxxx_xx_______xxxxx("Í", ""), "");
                    lineText = string.Format("{0}{1}{2}{3}", lineText, '\uf406', note, '\uf406');
                    __xx_xxxx_xx__xx_xx___x_(nodeEnd.__xxx_x_xxx_xxx_x_____xx, lineText);
                }

                // The change is reported even when the note is empty and nothing was written back.
                _xx_x___xx__x_xxx_x_xx(nodeEnd.__xxx_x_xxx_xxx_x_____xx, __x___xxx__xx_xxx____x._x_x________x_xx__x____x, new _xxxxx__x___xxx_x____x_(new __xx__x___xxx_x_x_xxx_()));
            }
        }

        private string _xx_x__x_x_____xxx_x_xx_(string text)
        {
            if (text == null)
            {
                return null;
            }
            if (text.Contains('\uf403'))
            {
                return null;
            }
            if (text.Contains('\uf405'))
            {
                return null;
            }

            text = ___xxx___xx__________x__(text);
            text = _xx__x_xx_x_xx___xxx___.___xxx_x_x_x__x_______xx(text);
            return text;
        }
        private string ___xxx___xx__________x__(string text)
        {
            int noteIndex = text.IndexOf('\uf406');
            if (noteIndex != -1)
            {
                text = text.Remove(noteIndex);
            }
            return text;
        }

        /// <summary>
        /// Maps the line to its node id and returns that node's flag. The flag starts as true in
        /// the node constructor.
        /// </summary>
        internal bool _____x_x__xxx__x_xxxx_xx(int lineIndex)
        {
            Guid nodeId = _x_x_____xxxx_____xx___x(lineIndex);
            return ___xx_xx_x____xxx__x____[nodeId]._xxxx_x___x__x____xxxx__;
        }

        /// <summary>
        /// Applies group/key/value to the range as a tag block inserted at the range end. Range
        /// text that does not cover the whole line is first wrapped in open and close markers. Any
        /// tag blocks already inside the range are merged into a single block.
        /// </summary>
        internal void __x_xxx__x_xxxxx_x___(_xxx_________x_x____xxx_ start, _xxx_________x_x____xxx_ end, string group, string key, string value, _xxxxx__x___xxx_x____x_ undoContext, bool isPartOfMultiLine = false)
        {
            // A range spanning rows is split into one call per row, each flagged as part of a
            // multi-line edit. The whole edit sits inside a single begin/end undo pair.
            if (start.__xxx_x_xxx_xxx_x_____xx < end.__xxx_x_xxx_xxx_x_____xx)
            {
                // multi-row replacement
                _____xx__xxx_x_x__x____x(undoContext, _xxx_xxxx_xx_______xxxxx("\u008F¥¬\u008F\u0093°\u008CtugwiWOeWm'#3>", ";\u0099É0K\u0095"), false);

                // first row
                __x_xxx__x_xxxxx_x___(start, new _xxx_________x_x____xxx_(start.__xxx_x_xxx_xxx_x_____xx, __x_x__xx_xxxxxxx__xxx(start.__xxx_x_xxx_xxx_x_____xx).Length), group, key, value, undoContext, true);

                // middle rows
                for (int row = start.__xxx_x_xxx_xxx_x_____xx + 1; row <= end.__xxx_x_xxx_xxx_x_____xx - 1; row++)
                {
                    // Each middle row is passed from column 0 to its full length, so in the
                    // per-row call it counts as a whole-line edit and is not wrapped.
                    __x_xxx__x_xxxxx_x___(new _xxx_________x_x____xxx_(row, 0), new _xxx_________x_x____xxx_(row, __x_x__xx_xxxxxxx__xxx(row).Length), group, key, value, undoContext, true);
                }

                // last row
                __x_xxx__x_xxxxx_x___(new _xxx_________x_x____xxx_(end.__xxx_x_xxx_xxx_x_____xx, 0), end, group, key, value, undoContext, true);

                // Closes the undo group opened before the per-row calls. The early return keeps
                // the single-line code below from running for the full range.
                _x__xx___xx____xx_xx_x(undoContext, _xxx_xxxx_xx_______xxxxx("äÜÃÖ¸\u0089»¢¯\u008D\u0089\u0087\u008Dd\\`D|JLW", "\u0006ØÃ\u0003Âî0S"));
                return;
            }

            // Inside a multi-line edit, an empty slice is skipped, such as a last row whose end
            // column is 0. Outside one, an empty range instead means the whole line.
            if (isPartOfMultiLine && start == end)
            {
                return;
            }

            string lineText = __x_x__xx_xxxxxxx__xxx(start.__xxx_x_xxx_xxx_x_____xx);

            if (lineText.Contains('\uf408'))
            {
                return;
            }

            // Every single-line edit that gets this far is paired with the end call at the bottom
            // of the method.
            _____xx__xxx_x_x__x____x(undoContext, _xxx_xxxx_xx_______xxxxx("", "XÂ9Êp.×"), false);

            // An empty range here widens to the whole line, so the wrap test below is false and no
            // markers are added.
            if (start == end)
            {
                start = new _xxx_________x_x____xxx_(start.__xxx_x_xxx_xxx_x_____xx, 0);
                end = new _xxx_________x_x____xxx_(start.__xxx_x_xxx_xxx_x_____xx, lineText.Length);
            }

            // expand replacement to open/close tags if inside a word
            bool wrap = start != end && (start.__xx____x___x___x_xx_xx != 0 || end.__xx____x___x___x_xx_xx != lineText.Length);
            // The regex matches come from the text before any edits. Start moves left over a match
            // that ends exactly at it, and end moves right over a match that begins at it. This
            // repeats until no match touches either edge.
            if (wrap)
            {
                MatchCollection matches = __xx__xx_xxxxx_x_x_x_x__.__x_____xx_xxx_xx__x_x.Matches(lineText);
                bool changed = true;
                while (changed)
                {
                    changed = false;
                    foreach (Match match in matches)
                    {
                        if (match.Index + match.Length == start.__xx____x___x___x_xx_xx)
                        {
                            start = new _xxx_________x_x____xxx_(start.__xxx_x_xxx_xxx_x_____xx, match.Index);
                            changed = true;
                        }
                        if (match.Index == end.__xx____x___x___x_xx_xx)
                        {
                            end = new _xxx_________x_x____xxx_(end.__xxx_x_xxx_xxx_x_____xx, match.Index + match.Length);
                            changed = true;
                        }
                    }
                }
                // Each side checks the position itself and up to two characters before it, so
                // markers next to the edge also count.
                bool openTagged = __xx__xx_xxxxx_x_x_x_x__.___x_x_x____xx___x___(lineText, __xx__xx_xxxxx_x_x_x_x__.___x__x__xx_x____x__x_x_, start.__xx____x___x___x_xx_xx) || __xx__xx_xxxxx_x_x_x_x__.___x_x_x____xx___x___(lineText, __xx__xx_xxxxx_x_x_x_x__.___x__x__xx_x____x__x_x_, start.__xx____x___x___x_xx_xx - 1) || __xx__xx_xxxxx_x_x_x_x__.___x_x_x____xx___x___(lineText, __xx__xx_xxxxx_x_x_x_x__.___x__x__xx_x____x__x_x_, start.__xx____x___x___x_xx_xx - 2);
                bool closeTagged = __xx__xx_xxxxx_x_x_x_x__.___x_x_x____xx___x___(lineText, __xx__xx_xxxxx_x_x_x_x__._x__x_xx_x__x____xxx_x__, end.__xx____x___x___x_xx_xx) || __xx__xx_xxxxx_x_x_x_x__.___x_x_x____xx___x___(lineText, __xx__xx_xxxxx_x_x_x_x__._x__x_xx_x__x____xxx_x__, end.__xx____x___x___x_xx_xx - 1) || __xx__xx_xxxxx_x_x_x_x__.___x_x_x____xx___x___(lineText, __xx__xx_xxxxx_x_x_x_x__._x__x_xx_x__x____xxx_x__, end.__xx____x___x___x_xx_xx - 2);
                // check if already tagged, and prevent accidental double wrap
                if (openTagged && closeTagged)
                {
                    // When both markers are already present, the range is treated as wrapped, and
                    // only the tag block is updated.
                    wrap = false;
                }
            }

            bool insertedBefore;
            bool insertedAfter;

            // The open marker goes in first. Both positions are then shifted by its length,
            // measured from the unshifted start.
            if (wrap)
            {
                ___x_x_x_xx_xx__x_xxx__(start, __xx__xx_xxxxx_x_x_x_x__.___x__x__xx_x____x__x_x_, undoContext, out insertedBefore, out insertedAfter, false);
                // End is shifted before start because both shifts use start as the anchor.
                // Shifting start first would move that anchor.
                end = end.____xx___xx____x_x____(start, __xx__xx_xxxxx_x_x_x_x__.___x__x__xx_x____x__x_x_);
                start = start.____xx___xx____x_x____(start, __xx__xx_xxxxx_x_x_x_x__.___x__x__xx_x____x__x_x_);

                // The close marker goes at the shifted end, which now lies after the inserted open
                // marker.
                ___x_x_x_xx_xx__x_xxx__(end, __xx__xx_xxxxx_x_x_x_x__._x__x_xx_x__x____xxx_x__, undoContext, out insertedAfter, out insertedBefore, false);
            }

            // Re-reads the line because the marker inserts changed its text.
            lineText = __x_x__xx_xxxxxxx__xxx(start.__xxx_x_xxx_xxx_x_____xx);

            // Searches only the text between start and end, and the offset returned is relative to
            // start.
            ____x_x___xx_x__xxxx__xx tags = __xx__xx_xxxxx_x_x_x_x__.___xx__x_xxxxx____x_xxx(lineText.Substring(start.__xx____x___x___x_xx_xx, end.__xx____x___x___x_xx_xx - start.__xx____x___x___x_xx_xx), out int tagOffset, out int tagLength);

            if (tags == null)
            {
                tags = new ____x_x___xx_x__xxxx__xx();
            }
            else
            {
                ____x_x___xx_x__xxxx__xx existing = tags;
                // The first block found is kept as the object to update. It and every later block
                // are deleted from the text, and end is pulled back by each deleted length, so the
                // merged block is the only one left.
                while (existing != null)
                {
                    _xxx_________x_x____xxx_ tagStart = _xxx_________x_x____xxx_._x__x_xxx__xx_xxxxx(start, tagOffset);
                    _x_x_______xxxxxxxx____(tagStart, tagLength, undoContext, out bool removed);
                    end = end._x_xx___x_x_x__x___xxx_x(tagStart, tagLength);
                    lineText = __x_x__xx_xxxxxxx__xxx(start.__xxx_x_xxx_xxx_x_____xx);
                    existing = __xx__xx_xxxxx_x_x_x_x__.___xx__x_xxxxx____x_xxx(lineText.Substring(start.__xx____x___x___x_xx_xx, end.__xx____x___x___x_xx_xx - start.__xx____x___x___x_xx_xx), out tagOffset, out tagLength);
                }
            }
            // Sets the entry on the kept or new block. If its text form is empty, nothing is
            // inserted, but the undo group still closes.
            tags._xxx___xx__xxxx___x_x__(group, key, value);
            string tagsText = tags.ToString();
            if (tagsText.Length != 0)
            {
                ___x_x_x_xx_xx__x_xxx__(end, tagsText, undoContext, out insertedBefore, out insertedAfter, false);
            }

            _x__xx___xx____xx_xx_x(undoContext, _xxx_xxxx_xx_______xxxxx("", ""));
        }

        /// <summary>
        /// A reversible XOR transform: running it twice with the same key returns the input. The
        /// key needs at least four characters.
        /// </summary>
        private static string _xxx_xxxx_xx_______xxxxx(string text, string key)
        {
            // The seed is the sum of the first four key characters, and the cast to char wraps it
            // at 65536. Example: for key "abcd", 97+98+99+100 = 394.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // With seed 394, index 0 is XORed with 394 % 255 = 139 and index 1 with 401 % 255
                // = 146. The mask steps by 7 per index and stays in 0–254.
                chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// An immutable record: a kind, two integers, two flags, a change kind and an undo context.
        /// All are set once in the constructor.
        /// </summary>
        private class ____xx_xxx___xx_____xxxx
        {
            public readonly _xxxxxxxx_x_xx___x_xxx__.__x____xx_x__x___x__x__x _x_______xxxx_xxx___x__x;
            public readonly int _xx__x_____xxxxx_x_xxx__;
            public readonly int _x__x__xx_x____x__x_x_;
            public readonly bool _xx_x___xx___xxxxxx_x__;
            public readonly bool ___xx_xxx_x_x__x____xxx;
            public readonly __x___xxx__xx_xxx____x _xxx____x____x_x_x_xxx__;
            public readonly _xxxxx__x___xxx_x____x_ _x__xxx__x__x_xx__x_x___;
            public ____xx_xxx___xx_____xxxx(_xxxxxxxx_x_xx___x_xxx__.__x____xx_x__x___x__x__x kind, int first, int second, bool firstFlag, bool secondFlag, __x___xxx__xx_xxx____x changeKind, _xxxxx__x___xxx_x____x_ undoContext)
            {
                _x_______xxxx_xxx___x__x = kind;
                _xx__x_____xxxxx_x_xxx__ = first;
                _x__x__xx_x____x__x_x_ = second;
                _xx_x___xx___xxxxxx_x__ = firstFlag;
                ___xx_xxx_x_x__x____xxx = secondFlag;
                _xxx____x____x_x_x_xxx__ = changeKind;
                _x__xxx__x__x_xx__x_x___ = undoContext;
            }
        }

        /// <summary>
        /// Pairs one character with an integer position. The constructor is internal, so code
        /// outside the assembly cannot create it with values.
        /// </summary>
        public struct _____x_xxxx___xx__x_x__
        {
            public readonly int ________xxxx_x_x_xxxxx_;
            public readonly char _xxx_x__x_xxxxxxxxxxx___;
            internal _____x_xxxx___xx__x_x__(char character, int position)
            {
                _xxx_x__x_xxxxxxxxxxx___ = character;
                ________xxxx_x_x_xxxxx_ = position;
            }
        }

        /// <summary>
        /// Per-node record. It stores the note read and written by the note methods above and the
        /// flag returned by _____x_x__xxx__x_xxxx_xx.
        /// </summary>
        private class __xx_x____xx_xxx_xxx__
        {
            public readonly Guid _xx_xxx___x__xx_xxx_xx_;
            public bool _x_xx___xxxxx_xx__xxx_;
            public string _x_x_xxx_x__xxx__xx_x___;
            public int ___xxxx___x____x____xx__;
            public int ___xx__xx__x_x______xxx;
            public string ___x__x_x_xx_xx_x;
            public int _x__xxx_x_x_x___xxxxxx_;
            public double __xxx_x__xx__x_xx_xx;
            public bool _xxxx_x___x__x____xxxx__;
            public bool _____xxx____xx_x_xxxx___;
            public bool ____xx___xx__xx_xx_x____;

            public __xx_x____xx_xxx_xxx__(int level, Guid? id)
            {
                // Uses the given id when there is one, so an existing node keeps its identity.
                // Otherwise it creates a fresh Guid.
                _xx_xxx___x__xx_xxx_xx_ = id.HasValue ? id.Value : Guid.NewGuid();
                _x_xx___xxxxx_xx__xxx_ = false;
                _x_x_xxx_x__xxx__xx_x___ = "";
                ___xx__xx__x_x______xxx = 0;
                ___xxxx___x____x____xx__ = 0;
                ___x__x_x_xx_xx_x = "";
                _x__xxx_x_x_x___xxxxxx_ = level;
                __xxx_x__xx__x_xx_xx = 0;
                // All three boolean flags start as true, while the other numbers and strings start
                // at zero or empty, except the level.
                _xxxx_x___x__x____xxxx__ = true;
                _____xxx____xx_x_xxxx___ = true;
                ____xx___xx__xx_xx_x____ = true;
            }
        }

        /// <summary>
        /// Holds a kind with a start and a length. The fourth field always starts at the same fixed
        /// enum member, whatever the arguments.
        /// </summary>
        private class ____x_x______xx_x_xxx_x
        {
            public _xxxxxxxx_x_xx___x_xxx__._xx_x_xxx_x_x__xx_xxx _x_x__x__xxxxxxx_x____;
            public int _xxxx____x_xxxxx__xx__x;
            public int ____x_____x_xxx____x_xx_;
            public _xxxxxxxx_x_xx___x_xxx__._xx_x____xx_x_x__x_x__ ___x_xxx_xxxxx_______x__;
            public ____x_x______xx_x_xxx_x(_xxxxxxxx_x_xx___x_xxx__._xx_x_xxx_x_x__xx_xxx kind, int start, int length)
            {
                _x_x__x__xxxxxxx_x____ = kind;
                _xxxx____x_xxxxx__xx__x = start;
                ____x_____x_xxx____x_xx_ = length;
                ___x_xxx_xxxxx_______x__ = _xxxxxxxx_x_xx___x_xxx__._xx_x____xx_x_x__x_x__._x____x__x_x_xx__xxxx___;
            }
        }

        private partial class __xxx__xxx_____xxx_x_x_
        {
            /// <summary>
            /// These three public fields are plain mutable values with no constructor setting them,
            /// so they start at their defaults.
            /// </summary>
            public _xxxxxxxx_x_xx___x_xxx__._xxxx_____x_xx_xxxx__x __xx_xx_xxxx_xx____xx___;
            public int ____xx_xx_xx_xx_xxx;
            public int __xxx___xxxx_xx____xx_x_;
        }
    }
}
