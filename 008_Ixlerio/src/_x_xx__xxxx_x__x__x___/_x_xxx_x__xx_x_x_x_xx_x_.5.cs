/*
 * Turns selected lines of formatted characters into text, and builds and inserts text from a list
 * of lines at a selection. When the selection's start and end positions meet a helper condition,
 * both the text-extraction method and the insertion method hand the work to an organizer's nested
 * object through a callback and use what it returns. Otherwise they operate on the lines fetched
 * for the selection. The replacement method builds the insertion text first, then replaces the
 * start-to-end span with it and applies the resulting selection. The remaining methods either
 * apply one character format to lines whose characters are all plain, or combine several
 * characters or styles into one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using SkiaSharp;

using WelreLio;

using Ixlerio._xx__xx___x___xx__x_xx_x;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    public partial class _x_xxx_x__xx_x_x_x_xx_x_
    {

        /// <summary>
        /// Produces the text of the selection, one entry per line, with entries separated by a
        /// newline character. The helper branch instead joins processed parts with a separator from
        /// the string helper. The per-line path may change a per-character flag on the selected
        /// lines before each line is converted.
        /// </summary>
        internal string __x____x_xxx_xx__xxx__(_xx__xxx_xx_x___xx_xxx__ selection)
        {
            // When the start position's property passes this helper check, the text comes from
            // splitting a value derived from that property, not from the selected lines.
            if (__xxxxx_x_x_xxxx__xx_._x____x_xx___x____xxxx(selection._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx))
            {
                string[] parts = __xxx___xxx_xx___xx_x__._x______x__x__xxxxxxxx(__xxxxx_x_x_xxxx__xx_.___xx_x__xx_xx_xxxx_x_xx(selection._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx), false);
                // The loop stops one short of the end, so the last part is joined unchanged.
                for (int index = 0; index < parts.Length - 1; index++)
                {
                    string part = __xxx___xxx_xx___xx_x__.__xx_x___xx_x_xx_xx__x(parts[index], null);
                    // If the static call invokes the callback, the processed part is replaced by
                    // the organizer's nested object running this same method on the organizer's
                    // own selection.
                    ___xx_xx___xx_xx__x_xxx._xx_x___xxx_x_x_x_xx_xx_(part, false, ((_xx__xx___x___xx__x_xx_x.IIxlerioOrganizer organizer) => { part = organizer.___xxx_xx_x__xx_x___.__x____x_xxx_xx__xxx__(organizer.__x___xx__x______xxx_); }));
                    part = part.Replace(_x_xxx_x_x___x____xxxx_("\u008B", ""), __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_);
                    parts[index] = part;
                }
                // With one part, Join returns it alone and no separator is added.
                return string.Join(_x_xxx_x_x___x____xxxx_("¡", "+5j\u0013®\u009F\t))"), parts);
            }
            List<_xx___x__x_xx_xx___x__x_> lines = _x__x__x_x___x_x__x_x___(selection);
            var builder = new StringBuilder();
            foreach (var line in lines)
            {
                // Flagged lines contribute only a value derived from the line's number property,
                // not their characters.
                if (line._xxxx__x___x__x___x__x__)
                {
                    // A newline is added only before the second and later entries, so the result
                    // never starts with one.
                    if (builder.Length > 0)
                    {
                        builder.Append('\n');
                    }

                    builder.Append(__xxxxx_x_x_xxxx__xx_.___xx_x__xx_xx_xxxx_x_xx(line.__x___xx_____xx_____xxx_));
                }
                else
                {
                    string text = line._xx____xx__x_xxx_____(false, true);
                    var isFirstKind = __xxx___xxx_xx___xx_x__._x___x_xx__xxx_xx_xx(text);
                    var isSecondKind = __xxx___xxx_xx___xx_x__.___x__x_xx_______xx_xxx(text);
                    var isThirdKind = __xxx___xxx_xx___xx_x__.__xxx_xxx_xxx___xxxx_x_(text);
                    var isFourthKind = __xxx___xxx_xx___xx_x__.__xxxx____x___xxxxx(text, out int number);
                    // Only lines whose short text matches none of the four checks have their
                    // character flags recomputed. Lines matching any check keep the flags they
                    // already had.
                    if (!isFirstKind && !isSecondKind && !isThirdKind && !isFourthKind)
                    {
                        string fullText = line._xx____xx__x_xxx_____(true, true);
                        // The mark list is computed from the full text and two helper values taken
                        // from the line's number property. It then decides, position by position,
                        // whether a character is covered.
                        List<_x_xxx__x____xxxx_x> marks = __xxxxx_x_x_xxxx__xx_._x__xxx________xx__xxx_x(fullText, __xxxxx_x_x_xxxx__xx_._xxx_x_____xx_x_x_x_x_x(line.__x___xx_____xx_____xxx_), __xxxxx_x_x_xxxx__xx_._x____x_xx___x____xxxx(line.__x___xx_____xx_____xxx_));
                        // This loop indexes the character list by positions in the full text, so
                        // the list must hold at least as many entries as the text has characters.
                        for (int position = 0; position < fullText.Length; position++)
                        {
                            _xx__xx_xxxx__xxx_xxx__x character = line.___x_x____xx___xx____x_[position];
                            // A covered position always gets the flag set. An uncovered one keeps
                            // the flag only if it was already set and the character is a space or
                            // carries the other flag. Example: an uncovered, flagged letter
                            // without that other flag loses the flag.
                            character.__xx_x_xx__x_____x____ = (!_x__xx_xxx_x_xxx_x(position, marks) ? line.___x_x____xx___xx____x_[position].__xx_x_xx__x_____x____ && (line.___x_x____xx___xx____x_[position].__x____x_xx_xxxx_x__xx_x == ' ' || line.___x_x____xx___xx____x_[position]._x___xx_x__x____xxx_____) : true);
                        }
                    }
                    if (builder.Length > 0)
                    {
                        builder.Append('\n');
                    }

                    // Each line is converted on its own. The selection that comes out of the
                    // conversion is ignored.
                    List<string> rendered = _x_x_xx___xxx_xxxx_(new List<_xx___x__x_xx_xx___x__x_>() { line }, out _xx__xxx_xx_x___xx_xxx__ resultSelection);
                    builder.Append(rendered[0]);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns the flag of the last mark of the matching kind at or before the position, or
        /// false if there is none. Marks of the matching kind must therefore be ordered by
        /// position. Example: with marks at 2 (true) and 5 (false), position 4 gives true, position
        /// 6 gives false and position 1 gives false.
        /// </summary>
        private bool _x__xx_xxx_x_xxx_x(int position, List<_x_xxx__x____xxxx_x> marks)
        {
            var result = false;
            for (var index = 0; index < marks.Count; index++)
            {
                if (marks[index]._xx_x_____x__x_x___xx__ == _x_x_xxxx_xxx_x_xxx____x._xx__xx__xxx______x_x__x)
                {
                    // The first matching mark after the position ends the scan. Later marks are
                    // never examined.
                    if (marks[index]._____xx__x____x_xx__xxx_ > position)
                    {
                        return result;
                    }
                    result = marks[index]._x_x__xxxx___xxxx_xxx__x;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null when the selection's flag is unset. Otherwise it returns the selection's
        /// lines after a further transformation, possibly with one line near each end emptied.
        /// </summary>
        internal List<_xx___x__x_xx_xx___x__x_> _x_xx___x_xx_x__x_x_x__x(_xx__xxx_xx_x___xx_xxx__ selection)
        {
            if (!selection.__x_xx_xx___x_x_xx____)
            {
                return null;
            }

            List<_xx___x__x_xx_xx___x__x_> lines = _x__x__x_x___x_x__x_x___(selection);
            lines = _xx_xx_x__x__x_x_xxxx_x(lines);
            if (lines.Count > 0)
            {
                // When the first line's style flag is set, the first later line whose first
                // character is flagged has all its characters cleared. The emptied line stays in
                // the list.
                if (lines[0].___x_xx_xx___x___x__xxx.__xx__x_xx_xxxx_xx__xx)
                {
                    for (int index = 1; index < lines.Count; index++)
                    {
                        if (lines[index].___x_x____xx___xx____x_.Count > 0 && lines[index].___x_x____xx___xx____x_[0].__x_x_______x__x___x_x__)
                        {
                            lines[index].___x_x____xx___xx____x_.Clear();
                            break;
                        }
                    }
                }
                // The backward scan starts at the last line and can reach index 0. Only the first
                // line found with a flagged first character is cleared.
                if (lines.Count > 1 && lines[lines.Count - 1].___x_xx_xx___x___x__xxx.__xx__x_xx_xxxx_xx__xx)
                {
                    for (int index = lines.Count - 1; index >= 0; index--)
                    {
                        if (lines[index].___x_x____xx___xx____x_.Count > 0 && lines[index].___x_x____xx___xx____x_[0].__x_x_______x__x___x_x__)
                        {
                            lines[index].___x_x____xx___xx____x_.Clear();
                            break;
                        }
                    }
                }
            }
            return lines;
        }

        /// <summary>
        /// Merges the given lines into the anchor line of the selection and returns the converted
        /// text, with the converted result's selection reported in resultSelection. The anchor's
        /// characters before its first flagged character begin the result, and the anchor's flagged
        /// characters end it.
        /// </summary>
        internal string ___xxx_xxxx__xx_x____xxx(List<_xx___x__x_xx_xx___x__x_> lines, _xx__xxx_xx_x___xx_xxx__ selection, out _xx__xxx_xx_x___xx_xxx__ resultSelection)
        {
            // When the start and end positions meet this condition, the organizer's nested object
            // performs the same merge with the organizer's selection. Its text and selection are
            // wrapped in the result object.
            if (__xxxxx_x_x_xxxx__xx_._xx__x_xx_xxx_xx__x__(selection._x______x___x_x__x_x___x, selection.__x___x___x_x_xx_x_x____))
            {
                return _xx___xx_xx_xx____x____x(selection, out resultSelection, organizer => { var text = organizer.___xxx_xx_x__xx_x___.___xxx_xxxx__xx_x____xxx(lines, organizer.__x___xx__x______xxx_, out _xx__xxx_xx_x___xx_xxx__ innerSelection); return new() { _xx_x_____xxxxxxx_x____x = text, _xx___xx_x_x__xxx____xx = innerSelection, }; });
            }
            _xx___x__x_xx_xx___x__x_ anchor;
            List<_xx___x__x_xx_xx___x__x_> result;
            if (selection.__x_xx_xx___x_x_xx____)
            {
                // With the selection flag set, the anchor is the first line after the same
                // transformation the line-fetching method above applies.
                anchor = _xxx_x__xx_xx_x_x_____xx(_x__x__x_x___x_x__x_x___(selection)).First();
            }
            else
            {
                // In this case a call is first made on ___xxx_x_x_xxx_xxxxxxx__ with the start
                // position. The selection is then collapsed to one position, applied, and this
                // method runs again on it.
                if (__xxxxx_x_x_xxxx__xx_._x____x_xx___x____xxxx(selection._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx))
                {
                    ___xxx_x_x_xxx_xxxxxxx__._xx___xx___xx_xxxx_x_xx_(selection._x______x___x_x__x_x___x);
                    _xx__xxx_xx_x___xx_xxx__ adjusted = new(new() { _xxxx________x_x_xxx__xx = selection._x______x___x_x__x_x___x, _x__x_xxx__x_xxx___x_xx_ = selection._x______x___x_x__x_x___x, _xxx_xx_x_x_x___xx_xx_x_ = selection._x______x___x_x__x_x___x, });
                    // When the start's field is zero, the collapsed position is derived from the
                    // start with an argument of 1 instead of using the start itself.
                    if (selection._x______x___x_x__x_x___x._x__x__xxx__x__xx__xx_x_ == 0)
                    {
                        _x______x_xx____x_x_x_xx position = _x______x_xx____x_x_x_xx._x__x_x__x__x_x___xxxxxx(selection._x______x___x_x__x_x___x, 1);
                        adjusted = new(new() { _xxxx________x_x_xxx__xx = position, _x__x_xxx__x_xxx___x_xx_ = position, _xxx_xx_x_x_x___xx_xx_x_ = position, });
                    }
                    ___xxx_x_x_xxx_xxxxxxx__._x_x_____x_xx__x_x_x__x_(adjusted);
                    return ___xxx_xxxx__xx_x____xxx(lines, adjusted, out resultSelection);
                }
                anchor = _x__x__x_x___x_x__x_x___(selection).First();
            }
            result = new List<_xx___x__x_xx_xx___x__x_>();
            for (int index = 0; index < lines.Count; index++)
            {
                _xx___x__x_xx_xx___x__x_ line = lines[index];
                if (lines.Count == 1)
                {
                    // With a single line, its characters go in just before the anchor's first
                    // flagged character. If no character is flagged, FirstOrDefault yields null,
                    // IndexOf gives -1, and insertion falls back to position 0.
                    int insertAt = anchor.___x_x____xx___xx____x_.IndexOf(anchor.___x_x____xx___xx____x_.FirstOrDefault(character => character._x__xxxx__x__x_____x__xx));
                    insertAt = (insertAt == -1 ? 0 : insertAt);
                    anchor._xx__xxx___xx__x_xxx_xx_(insertAt, line.___x_x____xx___xx____x_);
                    result.Add(anchor);
                    return string.Join(_x_xxx_x_x___x____xxxx_("À", "!\u001Bí\u00A0Û\""), _x_x_xx___xxx_xxxx_(result, out resultSelection));
                }
                if (index == 0)
                {
                    // The first output line copies the line's style and takes the anchor's number.
                    // It holds the anchor characters that come before the first flagged one,
                    // followed by the line's own characters.
                    var first = new _xx___x__x_xx_xx___x__x_(new _xxxxx____xxxxx_x_x_xx_(line.___x_xx_xx___x___x__xxx), anchor.__x___xx_____xx_____xxx_ + index);
                    foreach (_xx__xx_xxxx__xxx_xxx__x character in anchor.___x_x____xx___xx____x_)
                    {
                        if (character._x__xxxx__x__x_____x__xx)
                        {
                            break;
                        }
                        first.__xxxxxxx_______x_xx(character);
                    }
                    first._xx__xxx___xx__x_xxx_xx_(first.___x_x____xx___xx____x_.Count, line.___x_x____xx___xx____x_);
                    result.Add(first);
                }
                else if (index == lines.Count - 1)
                {
                    // The last output line is numbered the anchor's number plus its index and
                    // starts with the line's characters. It then takes every flagged anchor
                    // character, plus the unflagged ones seen after the third flagged one.
                    // Example: anchor "ab|c|d|ef", with | flagged, appends "|||ef".
                    var last = new _xx___x__x_xx_xx___x__x_(new _xxxxx____xxxxx_x_x_xx_(line.___x_xx_xx___x___x__xxx), anchor.__x___xx_____xx_____xxx_ + index);
                    last._xx__xxx___xx__x_xxx_xx_(last.___x_x____xx___xx____x_.Count, line.___x_x____xx___xx____x_);
                    int markerCount = 0;
                    foreach (_xx__xx_xxxx__xxx_xxx__x character in anchor.___x_x____xx___xx____x_)
                    {
                        if (character._x__xxxx__x__x_____x__xx)
                        {
                            last.__xxxxxxx_______x_xx(character);
                            markerCount++;
                        }
                        else if (markerCount == 3)
                        {
                            last.__xxxxxxx_______x_xx(character);
                        }
                    }
                    result.Add(last);
                }
                else
                {
                    // Middle lines are reused from the input list and renumbered in place, so the
                    // caller's line objects change.
                    line.__x___xx_____xx_____xxx_ = anchor.__x___xx_____xx_____xxx_ + index;
                    result.Add(line);
                }
            }
            return string.Join(_x_xxx_x_x___x____xxxx_("?", "ØC\u001BýÄÇ@$;Wê\r-\u009C"), _x_x_xx___xxx_xxxx_(result, out resultSelection));
        }

        /// <summary>
        /// The text and new selection are built before the replacement, so they reflect the
        /// document as it stood before the change. The new selection is applied only after the span
        /// has been replaced.
        /// </summary>
        internal void ___xx_xx__x_x___xx_xx___(List<_xx___x__x_xx_xx___x__x_> lines, _xx__xxx_xx_x___xx_xxx__ selection)
        {
            _xx__xxx_xx_x___xx_xxx__ newSelection;
            string text = ___xxx_x_x_xxx_xxxxxxx__.___xxx_xx_x__xx_x___.___xxx_xxxx__xx_x____xxx(lines, selection, out newSelection);
            _x______x_xx____x_x_x_xx start = ___xxx_x_x_xxx_xxxxxxx__._xx_xxx__xx__x_x_______x._x_xx__xxxxxx___x_xxx_(selection._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx);
            _x______x_xx____x_x_x_xx end = ___xxx_x_x_xxx_xxxxxxx__._xx_xxx__xx__x_x_______x.___xx___x____x__xxx__x(selection.__x___x___x_x_xx_x_x____.__x_xxx__x____xxx_x_xxx);
            // The start and end come from two different conversion methods applied to the
            // selection's start and end properties. The out flag reporting a change is ignored.
            ___xxx_x_x_xxx_xxxxxxx__._x_x_xxxxxxx_x__x_x_xxxx(text, start, end, out bool changed, false);
            ___xxx_x_x_xxx_xxxxxxx__._x_x_____x_xx__x_x_x__x_(newSelection);
        }

        /// <summary>
        /// All-or-nothing: nothing is applied if the format is null or if any character of any line
        /// differs from a default character. Otherwise every character receives the format.
        /// </summary>
        internal void _xxxxxxxx_xx__xx_____xx(List<_xx___x__x_xx_xx___x__x_> lines, _xx__xx_xxxx__xxx_xxx__x format)
        {
            if (format == null)
            {
                return;
            }

            if (lines.Any(line => _xx_xxxx__xxxx_xxxxxxx(line)))
            {
                return;
            }

            foreach (_xx___x__x_xx_xx___x__x_ line in lines)
            {
                foreach (_xx__xx_xxxx__xxx_xxx__x character in line.___x_x____xx___xx____x_)
                {
                    character._xxx____x____xxx___x__x(format);
                }
            }
        }

        /// <summary>
        /// True when at least one character fails the comparison against a freshly constructed
        /// default character. A line with no characters yields false.
        /// </summary>
        private bool _xx_xxxx__xxxx_xxxxxxx(_xx___x__x_xx_xx___x__x_ line)
        {
            var plain = new _xx__xx_xxxx__xxx_xxx__x();
            if (line.___x_x____xx___xx____x_.Any((_xx__xx_xxxx__xxx_xxx__x character) => !character.___x__x__x____xxx_x___xx(plain)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// An empty or null list yields a default character. Otherwise boolean flags are
        /// OR-combined over all characters, starting from the first one.
        /// </summary>
        private _xx__xx_xxxx__xxx_xxx__x _xx_x_xxxx_xx___x____x_x(List<_xx__xx_xxxx__xxx_xxx__x> characters)
        {
            var merged = new _xx__xx_xxxx__xxx_xxx__x();
            if (characters != null && characters.Count > 0)
            {
                merged = characters[0];
                foreach (var character in characters)
                {
                    merged.___x_x__x_xx___xx_xx_x__ |= character.___x_x__x_xx___xx_xx_x__;
                    merged._____x_x_x_x__x_x_xx___ |= character._____x_x_x_x__x_x_xx___;
                    merged.__xx_x____x_xxx__x____x_ |= character.__xx_x____x_xxx__x____x_;
                    merged.___xx____x__xx_____x__x_ |= character.___xx____x__xx_____x__x_;
                    merged.____xxx__x_xxx__x_x____x |= character.____xxx__x_xxx__x_x____x;
                    // If either side has this flag, the string field is set from the helper,
                    // regardless of the characters' own values.
                    if (merged._x_x_xxxx_____xx__xx_ || character._x_x_xxxx_____xx__xx_)
                    {
                        merged._xx__xx__xxxxx__xx_xx = _x_xxx_x_x___x____xxxx_("«", "");
                    }
                    merged.___x_xx___x__x_x__x_xx_ |= character.___x_xx___x__x_x__x_xx_;
                    merged.__x___x__xxx___xx_xxxx__ |= character.__x___x__xxx___xx_xxxx__;
                    merged.__xx_xxxx___xxxxx___xx__ |= character.__xx_xxxx___xxxxx___xx__;
                    merged.___xx__x_xxx___xxxx_x___ |= character.___xx__x_xxx___xxxx_x___;
                    merged.__x_x_______x__x___x_x__ |= character.__x_x_______x__x___x_x__;
                    // A color that differs between the running result and any character becomes
                    // SKColor.Empty. That normally keeps it empty for the rest of the loop.
                    if (merged._x___xxxxx__x_x____x__ != character._x___xxxxx__x_x____x__)
                    {
                        merged._x___xxxxx__x_x____x__ = SkiaSharp.SKColor.Empty;
                    }
                    if (merged.____xxxxx_x__xxx_x_xx_x_ != character.____xxxxx_x__xxx_x_xx_x_)
                    {
                        merged.____xxxxx_x__xxx_x_xx_x_ = SkiaSharp.SKColor.Empty;
                    }
                }
            }
            return merged;
        }

        /// <summary>
        /// Starts from a copy of the first style. Each mismatch found while comparing with the
        /// other styles resets a property to a neutral value: an enum member, Unknown, zero or
        /// false. An empty or null list yields a default style.
        /// </summary>
        private _xxxxx____xxxxx_x_x_xx_ ____x_x___x_xxx_xxxx__x_(List<_xxxxx____xxxxx_x_x_xx_> styles)
        {
            var merged = new _xxxxx____xxxxx_x_x_xx_();
            if (styles != null && styles.Count > 0)
            {
                merged = new _xxxxx____xxxxx_x_x_xx_(styles[0]);
                foreach (var style in styles)
                {
                    if (merged._____x_______xx_____xxx != style._____x_______xx_____xxx)
                    {
                        merged._____x_______xx_____xxx = _x___xxx_xx__xxxx___x_._xx_xxxxx__x__x__xxx_x_x;
                    }
                    if (merged.___xxx_xx_x_x_x____x_x != style.___xxx_xx_x_x_x____x_x)
                    {
                        merged.___xxx_xx_x_x_x____x_x = _x__xxx_xxx_x__x_xxxxx_x.Unknown;
                    }
                    if (merged._x__x_xxxx___x__xx__x != style._x__x_xxxx___x__xx__x)
                    {
                        merged.____x_xxx__x__xxxx_x__ = __x__x___x__xx_x_xxxx_x._x___x_xx_____xx_x___x__;
                    }
                    if (merged._xx_____x_xxx_x_xx__x_xx != style._xx_____x_xxx_x_xx__x_xx)
                    {
                        merged._xx_____x_xxx_x_xx__x_xx = 0;
                    }
                    if (merged.__xxxxx_x___xxx__xxxxxx_ != style.__xxxxx_x___xxx__xxxxxx_)
                    {
                        merged.__xxxxx_x___xxx__xxxxxx_ = 0;
                    }
                    if (merged.____x___xx__xx_xx_x_xxxx != style.____x___xx__xx_xx_x_xxxx)
                    {
                        merged._xx____xx___xxx_x__x_xxx = 0;
                    }
                    if (merged.__x_xx_x___xxx__x_xx__ != style.__x_xx_x___xxx__x_xx__)
                    {
                        merged.__x_xx_x___xxx__x_xx__ = false;
                    }
                    if (merged.__xx__x_xx_xxxx_xx__xx != style.__xx__x_xx_xxxx_xx__xx)
                    {
                        merged.__xx__x_xx_xxxx_xx__xx = false;
                    }
                }
            }
            return merged;
        }

    }
}
