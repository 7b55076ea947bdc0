/*
 * Edits and reads a line-based text store kept by this partial class. It splices text into a
 * position, can carry a table-cell or line prefix onto a new line, converts a signed character
 * count into a new position, and builds a string of a line with its indented parents and, if
 * asked, its children. Every insertion goes through one locked core method. That method stores the
 * first piece of the text on the current line and inserts the other pieces as new lines between
 * two notification calls. It then reports the length change and returns the position just past the
 * inserted text. After an insertion, lines are handled block by block, and this can start a 500 ms
 * timer whose handler re-raises an event for pending entries.
 */
using ___xxxx_xx_xxxxx_x__x_x =  Ixlerio._x__xxxxxx__x__x_xxxx__.___x_xxxx___x_____xx__xx.___x_x__xx__x_x_xxx_x__x__x_x__x;
using __xxx_xxx_xxxxx_xx_xxx__ =  Ixlerio._x__xxxxxx__x__x_xxxx__.___x_xxxx___x_____xx__xx.___x_xx_xx__x_xxxx_x__x.__xxx_xxx_xxxxx_xx_xxx__;
using _xxxxx___xx_xxxxx_xx__xx =  Ixlerio._x__xxxxxx__x__x_xxxx__.___x_xxxx___x_____xx__xx.___x_xx_xx__x_xxxx_x__x.__xx_xx_xx__xx_xxxx_xx_x_xx._xxxxx___xx_xxxxx_xx__xx;

using static Ixlerio._x__xxxxxx__x__x_xxxx__.___x_xxxx___x_____xx__xx.___x_xx_xx__x_xxxx_x__x._xx_xx_xx__xx_xxxx_xx_x_xx;
using static Ixlerio._x__xxxxxx__x__x_xxxx__.___x_xxxx___x_____xx__xx._x_x_xx_xx__xxx__xx_xxxx;

namespace Ixlerio._x__xxxxxx__x__x_xxxx__
{
    using Kz;
    using WelreLio;
    using System;
    using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using static Kz.__x__xxxxxxxxxxxxx;

    public partial class ___x_xxxx___x_____xx__xx
    {
        /// <summary>
        /// Passes text and key to WelreLio.EncodedStringTable.Decode and returns the result; the
        /// string literals in this class are obtained through this helper.
        /// </summary>
        private static string _x_xx_x_x_x_xxxxxx__xx_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        public string ____xx__x__x_x_xx_x_xx_(int _xx____x_x_xxx_xxxxx__x_, int __xxxx___xx_x____x_xxxx_, bool _xxxxx_x_xx_xxxxxxxxx_x, bool __xxx___xx_xx_x_xxx____x)
        {
            var tupItem = __x_xxxxxx_____xx_xxx(_xx____x_x_xxx_xxxxx__x_);
            List<string> parentLines = new List<string>();
            var lineIndex = _xx____x_x_xxx_xxxxx__x_;
            // The walk stops once it reaches an indent at or below this base indent, which comes
            // from the lookup entry that holds the start line.
            var baseIndent = __x_x_x_xx_xxxx____xx_x[tupItem]._xxx___xx_xxx___xx_xxx__;
            var currentIndent = ____x_xxxx____xxxxx_xx__(lineIndex);
            StringBuilder result = null;

            while (lineIndex >= 0)
            {
                var currentLine = __x_xx_xx_xxxxxxxxxxx(lineIndex);
                // The start line is always kept; an ancestor is kept only when the classifier does
                // not report it as Normal or HR.
                if (lineIndex == _xx____x_x_xxx_xxxxx__x_ || _x_x_xx_xx__xxx__xx_xxxx._x__x_x_x_x__xxx_x_x___x(currentLine, _x_x_xx_xx_xxx_x_x__x_x_(lineIndex), out _xxxxxx__xx__x_x_x_xxx_ _, out int _, out int _, out int _, null) is not ____xx__x__xx__xx_xxx_x_.Normal and not ____xx__x__xx__xx_xxx_x_.HR)
                {
                    parentLines.Add(currentLine);
                }
                lineIndex--;
                // Steps back to the nearest earlier line with a smaller indent; that line becomes
                // the next candidate. If no such line exists, lineIndex ends at -1 and the outer
                // loop ends.
                for (; lineIndex >= 0; lineIndex--)
                {
                    var indent = ____x_xxxx____xxxxx_xx__(lineIndex);
                    if (indent < currentIndent)
                    {
                        currentIndent = indent;
                        break;
                    }
                }
                // The ancestor found here is not added when its indent is at or below the base
                // indent, so the chain ends just inside the base level. If the start line is
                // already at that level, only the start line is kept.
                if (currentIndent <= baseIndent) break;
            }

            result = new StringBuilder();
            // parentLines was filled from the start line upward, so it is read backwards to emit
            // the outermost ancestor first and the start line last.
            for (int index = parentLines.Count - 1; index >= 0; index--)
            {
                string prefix;
                // Splits the line into its text and its format; a marker comes out as well, and
                // for three formats that marker becomes the prefix in place of the default.
                var lineText = _x_x_xx_xx__xxx__xx_xxxx.____x____xxx_xxx______x_(parentLines[index], out ____xx__x__xx__xx_xxx_x_ format, out string marker);

                switch (format) {
                    case ____xx__x__xx__xx_xxx_x_._xx_______xx_x_xx_____: case ____xx__x__xx__xx_xxx_x_._x_x__x_x_x__xx______xx: case ____xx__x__xx__xx_xxx_x_._xxxxxx_x_x___x_xxxx_x_x_x:
                        prefix = marker;
                        break;
                    default:
                        prefix = _x_xx_x_x_x_xxxxxx__xx_("~{", "\u0088øùØ\u0017\u0089è0£¨þjS\tV");
                    break;
                }

                result.Append(new String('\t', __xxxx___xx_x____x_xxxx_++) + prefix);
                // Code-format lines, or any line when the predicate holds for the start line, are
                // trimmed and wrapped between two fixed strings; other lines keep their text as it
                // is.
                if (format == ____xx__x__xx__xx_xxx_x_.Code || ____xx_x_x__xx____xxx__(_xx____x_x_xxx_xxxxx__x_)) 
                    result.Append(_x_xx_x_x_x_xxxxxx__xx_("\u0097", "\nÕ¢u§ÕY\u00184QúW\u0082¯") + lineText.Trim() + _x_xx_x_x_x_xxxxxx__xx_("X", "V¼\u0019\u000Cµx"));
                else
                    result.Append(lineText);

                if (__xxx___xx_xx_x_xxx____x) result.Append('\uF402');
                // The separator goes between entries only, so nothing follows the start line,
                // which is written last at index 0.
                if (index > 0) result.Append(_x_xx_x_x_x_xxxxxx__xx_("ÿ", "6ÕïùÖ\u001B-Y\n\u007Fö!"));
            }

            if (_xxxxx_x_xx_xxxxxxxxx_x)
            {
                int parentIndent = ____x_xxxx____xxxxx_xx__(_xx____x_x_xxx_xxxxx__x_);
                // Children are the lines after the start line, up to the first line that is not
                // indented deeper than it.
                lineIndex = _xx____x_x_xxx_xxxxx__x_ + 1;

                // previousBlank starts as true, so blank lines right after the start line are
                // dropped; later runs of blank lines are cut down to one.
                bool previousBlank = true;
                bool needsBreak = true;
                bool hasChildren = false;

                for (; lineIndex < _____xx__xx_____xx_x; lineIndex++)
                {
                    // The scan also stops when this line's entry has the given value, even if that
                    // line is indented deeper.
                    if (_xx__x__x_____x___xx____[lineIndex].__xx__xxxx_x_xx_x_x == ___x_xxxx___x_____xx__xx.___x_xx_xx__x_xxxx_x__x.__x_x_x__xxxx_xx_x__) break;

                    var childIndent = ____x_xxxx____xxxxx_xx__(lineIndex);
                    if (childIndent <= parentIndent) break;

                    var childLine = __x_xx_xx_xxxxxxxxxxx(lineIndex);
                    var isBlank = childLine.Trim().Length == 0;

                    if (isBlank && previousBlank)
                    {
                        continue;
                    }

                    result.Append(_x_xx_x_x_x_xxxxxx__xx_("ô", "x-\u0006Sä1\u0080ÍùE\rH´"));

                    // The first child that is written adds the shared break string, an optional
                    // marker and a fixed string before it; this happens only once.
                    if (needsBreak)
                    {
                        needsBreak = false;

                        result.Append(__x_x_x_x__xxx_x__xx_xx);
                        if (__xxx___xx_xx_x_xxx____x) result.Append('\uF402');

                        result.Append(_x_xx_x_x_x_xxxxxx__xx_("3", ""));
                    }

                    // Each child is indented by the tab count the parent loop left behind, which
                    // is one deeper than the start line.
                    for (int tab = 0; tab < __xxxx___xx_x____x_xxxx_; tab++)
                    {
                        result.Append(_x_xx_x_x_x_xxxxxx__xx_("Ã%", "\u0087¸4\u0089Âô1\u00A0Õ"));
                    }

                    result.Append(childLine);

                    // A blank child also gets the break string, and it sets previousBlank so that
                    // the next blank line is skipped.
                    if (isBlank)
                    {
                        result.Append(__x_x_x_x__xxx_x__xx_xx);
                        previousBlank = true;
                    }
                    else
                    {
                        previousBlank = false;
                    }
                    if (__xxx___xx_xx_x_xxx____x) result.Append('\uF402');
                    hasChildren = true;
                }

                // Closes the child block with a fixed string and the break string, unless the last
                // child written was blank and already ended with the break.
                if (hasChildren && !previousBlank)
                {
                    result.Append(_x_xx_x_x_x_xxxxxx__xx_("¤", "·.Òõªªúñp"));
                    result.Append(__x_x_x_x__xxx_x__xx_xx);
                    if (__xxx___xx_xx_x_xxx____x) result.Append('\uF402');
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Marks the entry that holds the line and raises one event for each line in the range that
        /// _xx_xxx_xxx___x_xxx_x_xx returns. The first flag is true only for the given line, and
        /// the last flag only for the range end. It returns the last line of the range, so a caller
        /// can go on from the next line.
        /// </summary>
        private int __xx_xx_x__x_xx___x_xxx(int _x__x____x_x_xxxxxxxx_x, _xxxx_xx_xx__x_x_x_x_xxx _x___x_x_x_____xxxx, __x_x____x__x___xx_x__ _____xx________x_______)
        {
            var tupItem = __x_xxxxxx_____xx_xxx(_x__x____x_x_xxxxxxxx_x);
            __x_x_x_xx_xxxx____xx_x[tupItem].__x_x__x_x__x__xxx__x_x_ = true;
            _xx_xxx_xxx___x_xxx_x_xx(_x__x____x_x_xxxxxxxx_x, out var firstLine, out var lastLine);

            for (int lineNo = firstLine; lineNo <= lastLine; lineNo++)
            {
                _xx_x_x_xxx___x_xx_?.Invoke(this, new __xxx_xxx_xxxxx_xx_xxx__(__xx_xxxx___xx____xx__x_.__xx___xx___xx_xx, lineNo, 1, lineNo == _x__x____x_x_xxxxxxxx_x, lineNo == lastLine, _x___x_x_x_____xxxx, _____xx________x_______));
            }

            // When the predicate holds for the given line's text, the deferred timer pass is set
            // up.
            if (_x_x_xx_xx__xxx__xx_xxxx.______x_x_xx_x_xxxx_x_x_(__x_xx_xx_xxxxxxxxxxx(_x__x____x_x_xxxxxxxx_x)))
            {
                ___x___x_x_____x_x____();
            }
            return lastLine;
        }

        /// <summary>
        /// Sets up a deferred pass under the shared lock. The 500 ms timer is created and started
        /// only once. The handler is attached only while the flag is clear, so repeated requests
        /// inside one interval attach it just once.
        /// </summary>
        private void ___x___x_x_____x_x____()
        {
            lock (__x__x_x___xxxx_x_x_x_xx)
            {
                if (_x__xxx_xx__x_x_x_xx_xx_ == null)
                {
                    _x__xxx_xx__x_x_x_xx_xx_ = new System.Timers.Timer(500);
                    _x__xxx_xx__x_x_x_xx_xx_.Start();
                }
                if (!___xx_x____x__xx_______x)
                {
                    _x__xxx_xx__x_x_x_xx_xx_.Elapsed += _xx_xxx_xxx_xxxxxx_xx__x;
                    ___xx_x____x__xx_______x = true;
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread under the same lock as the setup method. If a pass is pending, it
        /// raises the change event for each pending entry in one state and then clears the flag.
        /// The handler always detaches itself, so the running timer does nothing until the next
        /// request attaches it again.
        /// </summary>
        private void _xx_xxx_xxx_xxxxxx_xx__x(object _x__xxx__x____x_xx_x_xx, System.Timers.ElapsedEventArgs _x_x__x_x____xxx__x)
        {
            lock (__x__x_x___xxxx_x_x_x_xx)
            {
                if (___xx_x____x__xx_______x)
                {
                    // Loops over a ToList copy, so the collection can change during the calls in
                    // the loop without breaking the enumeration.
                    foreach (var pending in ____x_x_xxxx_x_xxxx_x_.ToList())
                    {
                        if (pending.___x____x__xxxxx______x_ == ___x_xxxx___x_____xx__xx._xxxx_x__x_____xxx__x__x._x___xxx__xx_xx_xxxx_x_x) 
                            _x_xxx_x__x_x_x_xx_x__x(pending._xxxx_xx___x_x__x___, _xxxx_xx_xx__x_x_x_x_xxx._x_xxxxx_x_xxx______x_x_, null);
                    }

                    ___xx_x____x__xx_______x = false;
                }

                _x__xxx_xx__x_x_x_xx_xx_.Elapsed -= _xx_xxx_xxx_xxxxxx_xx__x;
            }
        }

        /// <summary>
        /// Raises the event only for indexes below _____xx__xx_____xx_x, with a count of 1, the
        /// first flag false and the last flag true.
        /// </summary>
        public void _x_xxx_x__x_x_x_xx_x__x(int __________xxxx_xxxx__, _xxxx_xx_xx__x_x_x_x_xxx ______x_xx__x__xxx_xx_x, __x_x____x__x___xx_x__ _xxx_xx__xx__xx__x__xx_x)
        {
            if (__________xxxx_xxxx__ < _____xx__xx_____xx_x) _x____x__xxx____x_____x?.Invoke(this, new __xxx_xxx_xxxxx_xx_xxx__(__xx_xxxx___xx____xx__x_._xxx_xx___xx_xx_xx_x_x_x, __________xxxx_xxxx__, 1, false, true, ______x_xx__x__xxx_xx_x, _xxx_xx__xx__xx__x__xx_x));
        }


        /// <summary>
        /// Raises ___xxx_xx_x_xxx_xxxx___x for a block of lines, given as a start and a count.
        /// Insertion calls it before the new lines are stored.
        /// </summary>
        private void __x_xx_____xxx_xx______(int _x__x__x_xxx_x_x_xxx__x_, int ____x__x_x_xxxx___x_x_, _xxxx_xx_xx__x_x_x_x_xxx _xx__xx__x_xxx___xxxx_x_, __x_x____x__x___xx_x__ __xxx_x_x_____xx___x_xx) => ___xxx_xx_x_xxx_xxxx___x?.Invoke(this, new __xxx_xxx_xxxxx_xx_xxx__(__xx_xxxx___xx____xx__x_.___xxxxx_x_x_x__x_x____x, _x__x__x_xxx_x_x_xxx__x_, ____x__x_x_xxxx___x_x_, true, true, _xx__xx__x_xxx___xxxx_x_, __xxx_x_x_____xx___x_xx));

        /// <summary>
        /// Marks the entry for the first line and raises ____xx__xx___xxxxxxxx___ with the same
        /// kind, start and count. Insertion calls it after the new lines are stored.
        /// </summary>
        private void _x__x_x_____x__xx__x__x_(int __x__x___xx_x_xxx_xx__x_, int __x_x__xxx_x___xxx_x_xx_, _xxxx_xx_xx__x_x_x_x_xxx __x__xxx___xxx_____x__xx, __x_x____x__x___xx_x__ ____xx_x_x_xxx_x_x_xxx)
        {
            var tupItem = __x_xxxxxx_____xx_xxx(__x__x___xx_x_xxx_xx__x_);
            __x_x_x_xx_xxxx____xx_x[tupItem].__x_x__x_x__x__xxx__x_x_ = true;
            ____xx__xx___xxxxxxxx___?.Invoke(this, new __xxx_xxx_xxxxx_xx_xxx__(__xx_xxxx___xx____xx__x_.___xxxxx_x_x_x__x_x____x, __x__x___xx_x_xxx_xx__x_, __x_x__xxx_x___xxx_x_xx_, true, true, __x__xxx___xxx_____x__xx, ____xx_x_x_xxx_x_x_xxx));
        }

        /// <summary>
        /// Inserts in the __xxxx_____xx_xx_x_xx_ mode. This is the only mode in which the cell and
        /// prefix carry-over in the core method can run.
        /// </summary>
        public __x_xxxxx__x_xx__xxx _xx_xxx____xxxxxx_xx_xxx(__x_xxxxx__x_xx__xxx _x_x__x_xx_xxxx_x______x, string _x___xxx_xx_xx___xx__x__, __x_x____x__x___xx_x__ _xx_xx___xx__x__x_xx__, out bool __x_xxxxx_x_x__x_x__xxxx, out bool _xxxx__xxx_x___x_xxxxx__, bool _x_x_xxx_____xx_x__x_xxx = false) => _xx_xxx____xxxxxx_xx_xxx(_x_x__x_xx_xxxx_x______x, _x___xxx_xx_xx___xx__x__, _xxxx_xx_xx__x_x_x_x_xxx.__xxxx_____xx_xx_x_xx_, _xx_xx___xx__x__x_xx__, out __x_xxxxx_x_x__x_x__xxxx, out _xxxx__xxx_x___x_xxxxx__, false, _x_x_xxx_____xx_x__x_xxx);

        public __x_xxxxx__x_xx__xxx __x_x__xx__x__x___x_xxx_(__x_xxxxx__x_xx__xxx _x__x__xx_x_x_x_x__x__, string _x__xxxx___x_x__xx_____x, __x_x____x__x___xx_x__ _x____xxx_xx__xxx_x_x, out bool __x__xx__xxx_x___xx_x, out bool _x____xxx__x___xx_xx__x, bool __x_xx_xxxx___x____x__x = false) => _xx_xxx____xxxxxx_xx_xxx(_x__x__xx_x_x_x_x__x__, _x__xxxx___x_x__xx_____x, _xxxx_xx_xx__x_x_x_x_xxx.__x_x_xxx_x__xx_xxxx____, _x____xxx_xx__xxx_x_x, out __x__xx__xxx_x___xx_x, out _x____xxx__x___xx_xx__x, false, __x_xx_xxxx___x____x__x);

        /// <summary>
        /// Calls the core method directly with its two skip flags set. The text is therefore not
        /// passed through ___x_____xx_xx_xx_xxxxxx, and the position check that returns the
        /// position unchanged is skipped.
        /// </summary>
        public __x_xxxxx__x_xx__xxx _x__x__x____x_xxx_____(__x_xxxxx__x_xx__xxx __x_x__xxx_xx___x_x___,
                                                string _xxxxx_x____xx_x_x_x_x_x,
                                                __x_x____x__x___xx_x__ ____x__xxx__xx_x__xxxx_,
                                                out bool _x_x_xx_xxxx___xx__xx__x,
                                                out bool ____x______xx_xx_x___) => __xx___xxxx_x__xx___xxx_(__x_x__xxx_xx___x_x___, _xxxxx_x____xx_x_x_x_x_x, true, true, _xxxx_xx_xx__x_x_x_x_xxx._xx_x__xxx___x___xx_x__x, ____x__xxx__xx_x__xxxx_, out _x_x_xx_xxxx___xx__xx__x, out ____x______xx_xx_x___, false);

        /// <summary>
        /// Sets the two skip flags to false and passes the caller's last flag as the fourth
        /// argument of the core method. The recursion flag goes through unchanged.
        /// </summary>
        internal __x_xxxxx__x_xx__xxx _xx_xxx____xxxxxx_xx_xxx(__x_xxxxx__x_xx__xxx _x_x__x_xx_xxxx_x______x,
                                                        string _x___xxx_xx_xx___xx__x__,
                                                        _xxxx_xx_xx__x_x_x_x_xxx _xx_x_xx_x____x_x____,
                                                        __x_x____x__x___xx_x__ _xx_xx___xx__x__x_xx__,
                                                        out bool __x_xxxxx_x_x__x_x__xxxx,
                                                        out bool _xxxx__xxx_x___x_xxxxx__,
                                                        bool _xx______________x_____x = false,
                                                        bool _x_x_xxx_____xx_x__x_xxx = false) => __xx___xxxx_x__xx___xxx_(_x_x__x_xx_xxxx_x______x, _x___xxx_xx_xx___xx__x__, false, _x_x_xxx_____xx_x__x_xxx, _xx_x_xx_x____x_x____, _xx_xx___xx__x__x_xx__, out __x_xxxxx_x_x__x_x__xxxx, out _xxxx__xxx_x___x_xxxxx__, _xx______________x_____x);

        /// <summary>
        /// Core insertion, run under ___x_x__xxxxx_xxx_xxx___. The first out flag says whether any
        /// text went in. The second says whether a prefix was found for carry-over. The last
        /// argument is set only on the method's own recursive calls, and it keeps those calls out
        /// of the carry-over block.
        /// </summary>
        private __x_xxxxx__x_xx__xxx __xx___xxxx_x__xx___xxx_(__x_xxxxx__x_xx__xxx _xxx_xx_x_xx_xx_x__xx_x_, 
                                                      string _xxxx_x_x_xx__x__xx___xx, 
                                                      bool ____xxxx__x_x_x_x_xxx_x,
                                                      bool _x_xx_x_xxxx_____x_xxxxx,
                                                      _xxxx_xx_xx__x_x_x_x_xxx _xx_xx_x_xx_x__xx_x__x__,
                                                      __x_x____x__x___xx_x__ _x_x_xxx____x___xx__x,
                                                      out bool __xx___xx___x________xx, 
                                                      out bool _xxx_xxxx_xxxx___x__xx__,
                                                      bool _xx_x_xxx_x_xxxx___xx_ = false)
        {
            lock (___x_x__xxxxx_xxx_xxx___)
            {
                _xxx_xxxx_xxxx___x__xx__ = false;
                // Empty text, or a position that the check rejects when the skip flag is clear,
                // gives back the position with the first out flag false.
                if (_xxxx_x_x_xx__x__xx___xx.Length == 0 || (!_x_xx_x_xxxx_____x_xxxxx && _____xx__x_x_x_xx_x___x(_xxx_xx_x_xx_xx_x__xx_x_, true, false)))
                {
                    __xx___xx___x________xx = false;
                    return _xxx_xx_x_xx_xx_x__xx_x_; // Return unchanged.
                }

                // CRLF and lone CR both become LF, so the split below sees one kind of line break.
                _xxxx_x_x_xx__x__xx___xx = _xxxx_x_x_xx__x__xx___xx.Replace("\r\n", "\n").Replace('\r', '\n');

                // At positions where this predicate holds, the text is kept on one line: one fixed
                // text is refused, and any other text has its breaks turned into spaces.
                if (__x__x__xx_xxx_x_x_x__(_xxx_xx_x_xx_xx_x__xx_x_))
                {
                    if (_xxxx_x_x_xx__x__xx___xx == _x_xx_x_x_x_xxxxxx__xx_("ÿ", "ÃtYd\u0098¹\u0097"))
                    {
                        __xx___xx___x________xx = false;
                        return _xxx_xx_x_xx_xx_x__xx_x_; // Return unchanged.
                    }
                    _xxxx_x_x_xx__x__xx___xx = _xxxx_x_x_xx__x__xx___xx.Replace('\n', ' ');
                }

                __xx___xx___x________xx = true;
                if (!____xxxx__x_x_x_x_xxx_x) _xxxx_x_x_xx__x__xx___xx = __x_xx___x__x_xxx_xxx_x_.___x_____xx_xx_xx_xxxxxx(_xxxx_x_x_xx__x__xx___xx);

                string originalLine = __x_xx_xx_xxxxxxxxxxx(_xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___);

                // The text is put into the current line at the position's column. For a line "ab"
                // at column 1 with text "\n", mergedText is "a\nb" and lines is { "a", "b" }. An
                // empty or null current line gives just the text.
                string mergedText = string.IsNullOrEmpty(originalLine) ? _xxxx_x_x_xx__x__xx___xx :
                (originalLine.Substring(0, _xxx_xx_x_xx_xx_x__xx_x_.__x__x_xxxxxx__xx_x__xx) + _xxxx_x_x_xx__x__xx___xx +
                originalLine.Substring(_xxx_xx_x_xx_xx_x__xx_x_.__x__x_xxxxxx__xx_x__xx));

                string[] lines = mergedText.Split('\n');

                // Carry-over runs only in this mode, for one fixed text or the break token, when
                // the flag field is set, and never inside its own recursive call.
                if (_xx_xx_x_xx_x__xx_x__x__ == _xxxx_xx_xx__x_x_x_x_xxx.__xxxx_____xx_xx_x_xx_ &&
                    (_xxxx_x_x_xx__x__xx___xx == _x_xx_x_x_x_xxxxxx__xx_("P", "SÍ~º Üm¥") || _xxxx_x_x_xx__x__xx___xx == _x_x_xx_xx__xxx__xx_xxxx.__xxxxx__x__xx_xxx____x_) && _x_x_xx______xxxxx_____ && !_xx_x_xxx_x_xxxx___xx_)
                {
                    string before = null;
                    string after = null;
                    __x_xxxxx__x_xx__xxx cellStart = __x_xxxxx__x_xx__xxx._x__x_x_xx__x_xx__xxx__;

                    // columnCount always comes from the original line, even when only the merged
                    // text is recognised as a row.
                    if (_x_x_xx_xx__xxx__xx_xxxx.________x_x__x_xxxx__x_(originalLine, out int columnCount) || _x_x_xx_xx__xxx__xx_xxxx.________x_x__x_xxxx__x_(mergedText, out int otherCount))
                    {
                        int cellEnd = originalLine.Length;

                        var trailing = _x_x_xx_xx__xxx__xx_xxxx.____x_x__xx_____xxxxx__x(originalLine, out otherCount, out int _);
                        if (null != trailing)
                        {
                            // cellEnd is cut back to the start of the last place where the
                            // trailing part occurs, so a caret just before that part counts as the
                            // end of the row.
                            cellEnd = originalLine.Remove(originalLine.LastIndexOf(trailing.ToString())).Length;
                        }

                        // At the end of the row, a new empty row is added after the trailing part,
                        // or the current empty row is removed again.
                        if (_xxx_xx_x_xx_xx_x__xx_x_.__x__x_xxxxxx__xx_x__xx == cellEnd)
                        {
                            __x_xxxxx__x_xx__xxx target = _xxx_xx_x_xx_xx_x__xx_x_;
                            if (null != trailing)
                            {
                                target = new __x_xxxxx__x_xx__xxx(
                                                                _xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___,
                                                                _xxx_xx_x_xx_xx_x__xx_x_.__x__x_xxxxxx__xx_x__xx + trailing.ToString().Length);
                            }

                            // An empty row is columnCount - 1 pipes; for 3 columns it is "||".
                            string emptyRow = new String('|', columnCount - 1);

                            // The empty row is added by inserting the text plus the row through a
                            // recursive call, unless this line is itself an empty row and the
                            // predicate holds for the line above. In that case the row is deleted
                            // and the caret goes to column 0.
                            if (originalLine != emptyRow || !_x_x_xx_xx_xxx_x_x__x_x_(_xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___ - 1))
                            {
                                return _xx_xxx____xxxxxx_xx_xxx(target, _xxxx_x_x_xx__x__xx___xx + emptyRow, _xx_xx_x_xx_x__xx_x__x__, _x_x_xxx____x___xx__x, out bool _, out bool _, true, false);
                            }
                            else
                            {
                                var rowStart = new __x_xxxxx__x_xx__xxx(_xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___, 0);
                                ___x___xx__x___x_x___xxx(rowStart, emptyRow.Length, _x_x_xxx____x___xx__x, out bool _);
                                return rowStart;
                            }
                        }
                        else
                        {
                            if (_xxx_xx_x_xx_xx_x__xx_x_.__x__x_xxxxxx__xx_x__xx == 0)
                            {
                                before = null;
                                after = null;
                                cellStart = __x_xxxxx__x_xx__xxx._x__x_x_xx__x_xx__xxx__;
                            }
                            else {
                                // The pipe and break positions are searched in the masked line and
                                // then applied to originalLine.
                                string maskedLine =
                                    _x_x_xx_xx__xxx__xx_xxxx.__x__xx__x____xxxxxx__x_(originalLine);

                                int cellFrom = maskedLine.LastIndexOf(
                                    '|',
                                    _xxx_xx_x_xx_xx_x__xx_x_.__x__x_xxxxxx__xx_x__xx - 1);
                                int cellTo = maskedLine.IndexOf(
                                    '|', 
                                    _xxx_xx_x_xx_xx_x__xx_x_.__x__x_xxxxxx__xx_x__xx);

                                // Finds the cell around the caret. For "a|bc|d" with the caret at
                                // column 3, with no characters masked, cellFrom becomes 2 and
                                // cellTo becomes 4. That gives before "b" and after "c", with the
                                // cell starting at column 2.
                                if (cellFrom != -1 && cellTo != -1 && cellFrom < _xxx_xx_x_xx_xx_x__xx_x_.__x__x_xxxxxx__xx_x__xx)
                                {
                                    cellFrom++;
                                    int breakEnd = maskedLine.LastIndexOf(
                                        _x_x_xx_xx__xxx__xx_xxxx.__xxxxx__x__xx_xxx____x_, 
                                        _xxx_xx_x_xx_xx_x__xx_x_.__x__x_xxxxxx__xx_x__xx);

                                    if (breakEnd != -1)
                                    {
                                        breakEnd += _x_x_xx_xx__xxx__xx_xxxx.__xxxxx__x__xx_xxx____x_.Length;
                                    }

                                    // A break token after the cell's opening pipe moves the start
                                    // past that token, so only the text after it counts as the
                                    // cell.
                                    if (breakEnd > cellFrom)
                                    {
                                        cellFrom = breakEnd;
                                    }

                                    int breakStart = maskedLine.IndexOf(
                                        _x_x_xx_xx__xxx__xx_xxxx.__xxxxx__x__xx_xxx____x_, 
                                        _xxx_xx_x_xx_xx_x__xx_x_.__x__x_xxxxxx__xx_x__xx);

                                    if (breakStart != -1 && breakStart < cellTo)
                                    {
                                        cellTo = breakStart;
                                    }

                                    before = originalLine.Substring(
                                        cellFrom, 
                                        _xxx_xx_x_xx_xx_x__xx_x_.__x__x_xxxxxx__xx_x__xx - cellFrom);

                                    after = originalLine.Substring(
                                        _xxx_xx_x_xx_xx_x__xx_x_.__x__x_xxxxxx__xx_x__xx, 
                                        cellTo - _xxx_xx_x_xx_xx_x__xx_x_.__x__x_xxxxxx__xx_x__xx);

                                    cellStart = new __x_xxxxx__x_xx__xxx(
                                        _xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___, 
                                        cellFrom);
                                }
                                else
                                {
                                    before = null;
                                    after = null;
                                    cellStart = __x_xxxxx__x_xx__xxx._x__x_x_xx__x_xx__xxx__;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Outside a table, before and after are the pieces around the inserted
                        // break. cellStart stays the sentinel unless there is a second piece, so
                        // before and after are both set whenever it is not the sentinel.
                        before = lines[0];
                        after = lines.Length > 1 ? lines[1] : null;
                        cellStart = lines.Length > 1 ? new __x_xxxxx__x_xx__xxx(_xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___, 0) : __x_xxxxx__x_xx__xxx._x__x_x_xx__x_xx__xxx__;
                    }

                    if (cellStart != __x_xxxxx__x_xx__xxx._x__x_x_xx__x_xx__xxx__)
                    {
                        string prefix = _x_x_xx_xx__xxx__xx_xxxx._xx_______x_xx__x__xx_x (before);

                        if (prefix.Length > 0)
                        {
                            _xxx_xxxx_xxxx___x__xx__ = true;
                            // If the piece before the caret is only the prefix, nothing follows
                            // it, and the predicate does not hold for the prefix, the prefix is
                            // deleted in place of being carried to a new line.
                            if (before.Length == prefix.Length && after.Length == 0 && !_x_x_xx_xx__xxx__xx_xxxx.____xx_x__x___x_x_x___(prefix))
                            {
                                ___x___xx__x___x_x___xxx(cellStart, prefix.Length, _xx_xx_x_xx_x__xx_x__x__, _x_x_xxx____x___xx__x, out bool _);
                                return cellStart;
                            }

                            // Otherwise the text is inserted again with the prefix added to it.
                            // The recursion flag is set so that this block does not run a second
                            // time.
                            return _xx_xxx____xxxxxx_xx_xxx(_xxx_xx_x_xx_xx_x__xx_x_, _xxxx_x_x_xx__x__xx___xx + prefix, _xx_xx_x_xx_x__xx_x__x__, _x_x_xxx____x___xx__x, out bool _, out bool _, true, false);
                        }
                    }
                }

                // This start call is paired with the closing call near the end of the method, for
                // the same two modes.
                if (_xx_xx_x_xx_x__xx_x__x__ == _xxxx_xx_xx__x_x_x_x_xxx.__xxxx_____xx_xx_x_xx_ || _xx_xx_x_xx_x__xx_x__x__ == _xxxx_xx_xx__x_x_x_x_xxx.__x_x_xxx_x__xx_xxxx____) 
                    _x_____xxxx_______x__x__(_x_x_xxx____x___xx__x, _x_xx_x_x_x_xxxxxx__xx_("", "á\u001F¯ÒQz¿ËG"), false);


                __xxx_xxx__x__x_x_xx_x_x();


                _x____x_x_____xx_xxx_x_x(_xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___, lines[0]);
                // The first piece replaces the current line before any new lines are inserted. The
                // position, the text length, the caller's argument and the mode are then passed
                // on.
                _x__________xxxx__xx___x._x__xxx_x_xxxxxxx__xxx_(_x_x_x_x_xx_xx_______x__.__xxxxx_x_xxxxxx_x___xxx(_xxx_xx_x_xx_xx_x__xx_x_, _xxxx_x_x_xx__x__xx___xx.Length, _x_x_xxx____x___xx__x), _xx_xx_x_xx_x__xx_x__x__);

                // The new lines are inserted between the two notification methods, which both
                // receive the same start line (just below the edited line) and count.
                if (lines.Length > 1)
                {
                    __x_xx_____xxx_xx______(
                        _xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___ + 1, 
                        lines.Length - 1, 
                        _xx_xx_x_xx_x__xx_x__x__, 
                        _x_x_xxx____x___xx__x);

                    for (int lineOffset = 1; lineOffset < lines.Length; lineOffset++)
                        _x___xxx_xx__x_x_x__xx_x(
                            _xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___ + lineOffset, 
                            lines[lineOffset]);

                    _x__x_x_____x__xx__x__x_(
                        _xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___ + 1, 
                        lines.Length - 1, 
                        _xx_xx_x_xx_x__xx_x__x__, 
                        _x_x_xxx____x___xx__x);
                }

                int newLength = 0;
                // The length change is measured from the lines as stored, with one character added
                // for each line break. Inserting "\n" into "ab" gives 1 + 1 + 1 - 2 = 1.
                for (int lineOffset = 0; lineOffset < lines.Length; lineOffset++)
                {
                    newLength += __x_xx_xx_xxxxxxxxxxx(_xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___ + lineOffset).Length;
                }
                newLength += lines.Length - 1;
                int lengthChange = newLength - originalLine.Length;
                _xxx_x_xx____xxx_____xxx?.Invoke(this, _xxxxx___xx_xxxxx_xx__xx.___xx_xx____xx_x___xxx_x(_xxx_xx_x_xx_xx_x__xx_x_, lengthChange));

                // Goes through the edited lines block by block. Each call handles the block at
                // lineNo and returns its last line, and the loop continues from the line after it
                // until it passes the last inserted line. The work is done by the call in the loop
                // header.
                for (int lineNo = __xx_xx_x__x_xx___x_xxx(_xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___, _xx_xx_x_xx_x__xx_x__x__, _x_x_xxx____x___xx__x) + 1; lineNo < _xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___ + lines.Length; lineNo = __xx_xx_x__x_xx___x_xxx(lineNo, _xx_xx_x_xx_x__xx_x__x__, _x_x_xxx____x___xx__x), lineNo++)
                {
                }

                _x_xxx___xxxx_x_xxxx__xx(_xx_xx_x_xx_x__xx_x__x__, _x_x_xxx____x___xx__x);

                if (_xx_xx_x_xx_x__xx_x__x__ == _xxxx_xx_xx__x_x_x_x_xxx.__xxxx_____xx_xx_x_xx_ || _xx_xx_x_xx_x__xx_x__x__ == _xxxx_xx_xx__x_x_x_x_xxx.__x_x_xxx_x__xx_xxxx____) 
                    _xxxxx_______x___x_(_x_x_xxx____x___xx__x, _x_xx_x_x_x_xxxxxx__xx_("·h~qiV}UOJ\u000C\"'?\u0013\u0006\u000E\u001A", ""));

                // The lines are measured again after the calls above, and the returned position
                // uses this second figure.
                newLength = 0;
                for (int lineOffset = 0; lineOffset < lines.Length; lineOffset++)
                {
                    newLength += __x_xx_xx_xxxxxxxxxxx(_xxx_xx_x_xx_xx_x__xx_x_._xx___xxx__xxxxxxxx_x___ + lineOffset).Length;
                }
                newLength += lines.Length - 1;
                lengthChange = newLength - originalLine.Length;
                ___x_x__xx_x__xxx__xx__x(_xxxxx___xx_xxxxx_xx__xx.___xx_xx____xx_x___xxx_x(_xxx_xx_x_xx_xx_x__xx_x_, lengthChange));
                // The returned position is the original position moved forward by the net length
                // change.
                return __x__x__xxxxx__x_x_x__x(_xxx_xx_x_xx_xx_x__xx_x_, lengthChange);
            }
        }

        /// <summary>
        /// Moves a position by a signed character count, counting each line break as one character.
        /// When the flag is true, each line's text is first passed through _x_xx_xxx_x__x__x_xxx__.
        /// A count of zero gives back the same position.
        /// </summary>
        public __x_xxxxx__x_xx__xxx __x__x__xxxxx__x_x_x__x(__x_xxxxx__x_xx__xxx __x_x____xxxx_xx_xx___x, int _x__xxx_xxxxxxx__xxxxxx_, bool __xx_x__x_x___xx__xxxx = true)
        {
            if (_x__xxx_xxxxxxx__xxxxxx_ == 0) return __x_x____xxxx_xx_xx___x;

            int line = __x_x____xxxx_xx_xx___x._xx___xxx__xxxxxxxx_x___;
            int column = __x_x____xxxx_xx_xx___x.__x__x_xxxxxx__xx_x__xx;
            int remaining = _x__xxx_xxxxxxx__xxxxxx_;

            if (_x__xxx_xxxxxxx__xxxxxx_ > 0)
            {
                string currentLine;
                do
                {
                    currentLine = __xx_x__x_x___xx__xxxx ? _x_xx_xxx_x__x__x_xxx__(__x_xx_xx_xxxxxxxxxxx(line), line) : __x_xx_xx_xxxxxxxxxxx(line);
                    var available = (currentLine.Length - column);

                    // For lines "abc" and "de", starting at (0,1) with a count of 4, the first
                    // line has 2 characters left. That leaves 4 - 3 = 1, which lands at (1,1).
                    if (available >= remaining) return new __x_xxxxx__x_xx__xxx(line, column + remaining);

                    remaining -= available + 1;

                    line++;
                    column = 0;
                } while (line < _____xx__xx_____xx_x);

                // A count that goes past the last line stops at the end of the last line read.
                return new __x_xxxxx__x_xx__xxx(line - 1, currentLine.Length);
            }

            remaining = -remaining;

            while (true)
            {
                // Going backwards, the column is the number of characters available on the current
                // line. Each step to the line above uses up the column plus one for the break, and
                // the new column is the end of that line.
                int available = column;
                if (available >= remaining)
                {
                    return new __x_xxxxx__x_xx__xxx(line, column - remaining);
                }

                remaining -= available + 1;

                line--;

                // Going back before the first line returns the sentinel _xx_______xxx______xxxxx
                // and not a clamped position.
                if (line < 0) return _xx_______xxx______xxxxx;

                column = (__xx_x__x_x___xx__xxxx ? _x_xx_xxx_x__x__x_xxx__(__x_xx_xx_xxxxxxxxxxx(line), line) : __x_xx_xx_xxxxxxxxxxx(line)).Length;
            }
        }

        /// <summary>
        /// Gives the text unchanged, except when it equals the value in ____x_________xxxx___x_x.
        /// In that case it returns what __xx__x_x___xxxxxx____xx builds from the line's lookup
        /// entry and the line number.
        /// </summary>
        public string _x_xx_xxx_x__x__x_xxx__(string ___xxxx_x__x__x__xx___x_, int __x__x_xxxxxxx__xx___xx)
        {
            if (___xxxx_x__x__x__xx___x_ == ____x_________xxxx___x_x) return __xx__x_x___xxxxxx____xx(__x_xxxxxx_____xx_xxx(__x__x_xxxxxxx__xx___xx), __x__x_xxxxxxx__xx___xx);

            return ___xxxx_x__x__x__xx___x_;
        }
    }
}
