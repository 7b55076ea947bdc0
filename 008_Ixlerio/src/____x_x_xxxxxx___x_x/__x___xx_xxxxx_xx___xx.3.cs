/*
 * Edits text inside a ContainerBox range and rebuilds it as line lists or strings. When a range
 * needs a nested organizer, the text around it is marked, parsed into a temporary organizer,
 * edited through a callback, and serialized back into the surrounding content. Otherwise the range
 * is expanded into line objects, changed directly, and turned back into strings by the
 * line-joining method. That method also renumbers lines as it inserts separators or drops empty
 * ones, so the positions it reports match its own output. The remaining methods replace text in an
 * organizer and rewrite relative link targets against a base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IIxlerioOrganizer = Ixlerio.IIxlerioOrganizer;

namespace Ixlerio.____x_x_xxxxxx___x_x;

public partial class __x___xx_xxxxx_xx___xx
{
    /// <summary>
    /// Runs a callback against a temporary organizer built from the text around the range, then
    /// splices the serialized result back into the full content. It returns the string given by the
    /// final rebuild call and the rebuilt range through the out parameter. When the last flag is
    /// set, the replacement span grows by one position on each side unless the check on that
    /// neighbouring position is true.
    /// </summary>
    private string _x_x___xxxxx____xxx_xx_x(ContainerBox _xx_x_x_xx____xx_xx_x___, out ContainerBox ___xxx___xxxxx__x__x___, Func<IIxlerioOrganizer, _x_xxxxxxxxxxx___x_xxx> __xx_x_xx__xxxxxxxx__xx_, bool _xx__x_xxx_x____x____x_ = false)
    {
        // The offset is where the extracted text starts inside the full content, so later indices
        // are made relative to it.
        string text = _xxx__xx__xxx__xxxxx__xx.___xx__x_x_x____x__xx_xx(_xx_x_x_xx____xx_xx_x___.__xxx_x_xxxxx_x__x___xx_, true, out int offset, out string prefix);
        // Absolute range positions minus the offset give indices into the extracted text.
        int startIndex = _xx_x_x_xx____xx_xx_x___.__xxx_x_xxxxx_x__x___xx_.__xx___xxxxxx___xx__xxx - offset;
        int endIndex = _xx_x_x_xx____xx_xx_x___.___x____x_xx__xxx__xx__.__xx___xxxxxx___xx__xxx - offset;
        // The end marker goes in before the start marker so that startIndex still points at the
        // same character. Inserting at the start first would shift endIndex by the start marker's
        // length.
        IIxlerioOrganizer organizer = ___xx_xx__xxx____xx_x_x._xxxxxx____x__xxxxxx___(text.Insert(endIndex, _xxxxxxx_______x_xx_.__x__xx_x_x_x__x__x_x___).Insert(startIndex, _xxxxxxx_______x_xx_.___xx_xxx___xx____xx__x).Replace(prefix, ""), true, _xxxxx___x_xx__xx_x_xxx_ =>
        {
            // Copies this setting from the current organizer so the temporary one behaves the same
            // way.
            _xxxxx___x_xx__xx_x_xxx_._x_xx___xx_x_x__xxxxx__x = _______x_x_xx_xxxxx__._x_xx___xx_x_x__xxxxx__x;
            // The callback can read or change the temporary organizer. Its returned record says
            // whether a replacement is needed.
            _x_xxxxxxxxxxx___x_xxx _x____xxxxxx__xx______x__x = __xx_x_xx__xxxxxxxx__xx_(_xxxxx___x_xx__xx_x_xxx_);

            // A null text means the callback only read data, as the line-listing method does, so
            // no replacement is made.
            if (_x____xxxxxx__xx______x__x._xxx__xxxx_x_xxxx_x_x_x_ != null)
            {
                int start = _xxxxx___x_xx__xx_x_xxx_._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x;
                int end = _xxxxx___x_xx__xx_x_xxx_._x__xx__x_xxx_x__x____xx.___x____x_xx__xxx__xx__.__xxx__xxxx_xx_xxxxx_x;
                if (_xx__x_xxx_x____x____x_)
                {
                    start = _xxxxx___x_xx__xx_x_xxx_.____x_xx___x____xxx_x_xx.__x_xx_xx_x_x_x__x__x_x(_xxxxx___x_xx__xx_x_xxx_._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x - 1) ? start : _xxxxx___x_xx__xx_x_xxx_._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x - 1;
                    end = _xxxxx___x_xx__xx_x_xxx_.____x_xx___x____xxx_x_xx.__x_xx_xx_x_x_x__x__x_x(_xxxxx___x_xx__xx_x_xxx_._x__xx__x_xxx_x__x____xx.___x____x_xx__xxx__xx__.__xxx__xxxx_xx_xxxxx_x + 1) ? end : _xxxxx___x_xx__xx_x_xxx_._x__xx__x_xxx_x__x____xx.___x____x_xx__xxx__xx__.__xxx__xxxx_xx_xxxxx_x + 1;
                }
                // Replaces the text and applies the returned range by passing the temporary
                // organizer to the public overload.
                ___xxx__x____xxx_x_x_x_(_xxxxx___x_xx__xx_x_xxx_, _x____xxxxxx__xx______x__x._xxx__xxxx_x_xxxx_x_x_x_, _x____xxxxxx__xx______x__x.___x_xxxx_xxx_x_x____x, start, end);
            }

            // Runs whether or not a replacement happened.
            _xxxxx___x_xx__xx_x_xxx_.____x_xx___x____xxx_x_xx.__x_x___x_xxx__x__x__(_xxxxx___x_xx__xx_x_xxx_._x__xx__x_xxx_x__x____xx);
        });

        // Serializes the temporary organizer's whole content back to a string.
        string result = organizer.____x_xx___x____xxx_x_xx._x_______xx_x___xxx__xx_(organizer.____x_xx___x____xxx_x_xx._xx___x____x__x_xx______);
        result = result.Replace(__x__xx__x___x_xx__xxx("9", "\rºç\u0083ë¡ßÃ`%~ÊÚ"), _x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__);
        // Takes the extracted span out of the full content and puts the edited result at the same
        // offset.
        string content = _xxx__xx__xxx__xxxxx__xx._x_x_xxxxx___x_____x__x(_xx_x_x_xx____xx_xx_x___.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x).Remove(offset, text.Length);
        content = content.Insert(offset, result);
        // Builds the output range from the new content. The string returned by this call is also
        // the method's return value.
        ___xxx___xxxxx__x__x___ = ___xx_xx__xxx____xx_x_x.__x______xxx_xx_x__x_x_(content, _xx_x_x_xx____xx_xx_x___.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x, out string quantum);

        return quantum;
    }

    /// <summary>
    /// Returns line objects for the range. The first two flags add the line before and the line
    /// after the range. The third flag is passed on to each line's construction.
    /// </summary>
    internal List<_x_xx__x_xx____xxxx_xx> _x__xxxxxx____xx_x_x__x_(ContainerBox __x__xx__xx__x_x_xxx___x, bool _xxx__x____x__x______xxx = false, bool _x_xxxxx_x______x___xxxx = false, bool __xxx_xx__x_xxxxx = false)
    {
        List<_x_xx__x_xx____xxxx_xx> _____xx_x_xxxxx__x__ = new List<_x_xx__x_xx____xxxx_xx>();

        // Nested ranges are read through the temporary organizer. The callback returns null text,
        // so that content is left unchanged.
        if (_xxx__xx__xxx__xxxxx__xx.___xx_____xx_x_xxx__x_(__x__xx__xx__x_x_xxx___x.__xxx_x_xxxxx_x__x___xx_, __x__xx__xx__x_x_xxx___x.___x____x_xx__xxx__xx__))
        {
            ContainerBox resultRange;
            _x_x___xxxxx____xxx_xx_x(__x__xx__xx__x_x_xxx___x, out resultRange, _xxxxx___x_xx__xx_x_xxx_ =>
            {
                _____xx_x_xxxxx__x__ = _xxxxx___x_xx__xx_x_xxx_._xx__x_x_x___xxxxxx_xx._x__xxxxxx____xx_x_x__x_(_xxxxx___x_xx__xx_x_xxx_._x__xx__x_xxx_x__x____xx, _xxx__x____x__x______xxx, _x_xxxxx_x______x___xxxx, __xxx_xx__x_xxxxx);
                return new() { _xxx__xxxx_x_xxxx_x_x_x_ = null, ___x_xxxx_xxx_x_x____x = null };
            });
            return _____xx_x_xxxxx__x__;
        }

        int first = _xxx__x____x__x______xxx ? __x__xx__xx__x_x_xxx___x.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x - 1 : __x__xx__xx__x_x_xxx___x.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x;
        int last = _x_xxxxx_x______x___xxxx ? __x__xx__xx__x_x_xxx___x.___x____x_xx__xxx__xx__.__xxx__xxxx_xx_xxxxx_x + 1 : __x__xx__xx__x_x_xxx___x.___x____x_xx__xxx__xx__.__xxx__xxxx_xx_xxxxx_x;

        for (int index = first; index <= last; index++)
        {
            _x_xx__x_xx____xxxx_xx line = ____x___xxxx___xx_x_xx(index, 0, __x__xx__xx__x_x_xxx___x, __xxx_xx__x_xxxxx);
            _____xx_x_xxxxx__x__.Add(line);
        }

        return _____xx_x_xxxxx__x__;
    }

    /// <summary>
    /// Turns line objects into output strings and reports start, end and focus positions in the
    /// output's own numbering. The list must not be empty, because the first and last lines are
    /// read before the loop. Line numbers in the passed list are changed in place.
    /// </summary>
    internal List<string> __xx____x_xxx___x__x__x_(List<_x_xx__x_xx____xxxx_xx> _xxxxxxx__xxx_xx___x_x_, out ContainerBox _xxx_x_xx__x_x__x_xxx)
    {
        List<string> lines = new List<string>();
        ___xx_____xxx___xxx? startPosition = null;
        ___xx_____xxx___xxx? endPosition = null;
        ___xx_____xxx___xxx? focusPosition = null;
        // The starting and ending states come from the helper applied to the line numbers, not
        // from each line's flag.
        bool firstState = _xxx__xx__xxx__xxxxx__xx._____x_x_x__xxx___xxxxx(_xxxxxxx__xxx_xx___x_x_[0].__xxxx____xx_xxx_x__xxx);
        bool lastState = _xxx__xx__xxx__xxxxx__xx._____x_x_x__xxx___xxxxx(_xxxxxxx__xxx_xx___x_x_[^1].__xxxx____xx_xxx_x__xxx);
        // The closing string at the end is skipped if any element of the last line has this flag,
        // or if the last line's content passes the constant's check.
        bool endsClosed = _xxxxxxx__xxx_xx___x_x_[^1].___xxxx_xx_xxx_x_x____xx.Any(_xx_xx_x_xx_xxx__xxx_xx_ => _xx_xx_x_xx_xxx__xxx_xx_._xxx_xxx__xx___x_x__xx_) || _x____xx____x_xxx_xx_x._xxxx_x____x_xx____x_xxx(_xxx__xx__xxx__xxxxx__xx._x_x_xxxxx___x_____x__x(_xxxxxxx__xxx_xx___x_x_[^1].__xxxx____xx_xxx_x__xxx));
        bool state = firstState;
        bool anyFlagged = _xxxxxxx__xxx_xx___x_x_.Any(__x_____x____xx___xx_x_x => __x_____x____xx___xx_x_x.__xxxxx_x___x__xxx_xx__x._x__xxxxxxx__xxx__x___);

        for (int i = 0; i < _xxxxxxx__xxx_xx___x_x_.Count; i++)
        {
            _x_xx__x_xx____xxxx_xx line = _xxxxxxx__xxx_xx___x_x_[i];
            // Each change of the flag starts a new block with an extra separator line. This line
            // and every line after it move down by one so recorded positions stay correct.
            if (line.__xxxxx_x___x__xxx_xx__x._x__xxxxxxx__xxx__x___ != state)
            {
                lines.Add(__x__xx__x___x_xx__xxx("ãêñ", "Òé\u00960²\u0011\u0010êZø\u000C}ñ\u001BI"));
                for (int j = i; j < _xxxxxxx__xxx_xx___x_x_.Count; j++)
                {
                    _xxxxxxx__xxx_xx___x_x_[j].__xxxx____xx_xxx_x__xxx++;
                }
                state = line.__xxxxx_x___x__xxx_xx__x._x__xxxxxxx__xxx__x___;
            }

            int? startOffset = null;
            int? endOffset = null;
            int? focusOffset = null;
            string text = _xxxxxxx____x____x_x__x_(line, out startOffset, out endOffset, out focusOffset);
            // A line counts as surrounded only if it has lines on both sides and those two
            // neighbours share the flag.
            bool surrounded = i > 0 && i < _xxxxxxx__xxx_xx___x_x_.Count - 1 && _xxxxxxx__xxx_xx___x_x_[i - 1].__xxxxx_x___x__xxx_xx__x._x__xxxxxxx__xxx__x___ == _xxxxxxx__xxx_xx___x_x_[i + 1].__xxxxx_x___x__xxx_xx__x._x__xxxxxxx__xxx__x___;
            // A text equal to that value is dropped when any line is flagged or when it sits
            // between two same-flag lines. Lines after it then move up by one.
            if (!(text == __x__xx__x___x_xx__xxx("", "|fs\u008C+®]") && (anyFlagged || surrounded)))
            {
                lines.Add(text);
            }
            else
            {
                // The dropped line is renumbered too, so offsets found on it point at the line
                // that now takes its place.
                for (int k = i; k < _xxxxxxx__xxx_xx___x_x_.Count; k++)
                {
                    _xxxxxxx__xxx_xx___x_x_[k].__xxxx____xx_xxx_x__xxx--;
                }
            }

            // Positions use the line number after both adjustments. The last line holding an
            // offset wins.
            if (startOffset != null) startPosition = new ___xx_____xxx___xxx(line.__xxxx____xx_xxx_x__xxx, startOffset.Value);
            if (endOffset != null) endPosition = new ___xx_____xxx___xxx(line.__xxxx____xx_xxx_x__xxx, endOffset.Value);
            if (focusOffset != null) focusPosition = new ___xx_____xxx___xxx(line.__xxxx____xx_xxx_x__xxx, focusOffset.Value);
        }

        // A closing string is added only if the final state differs from the last line's state and
        // the content does not already end closed.
        if (!endsClosed && lastState != state)
        {
            lines.Add(__x__xx__x___x_xx__xxx("\\#*", ""));
        }

        // Any position not found in the line texts falls back to the last line at its element
        // count minus one.
        var fallback = new ___xx_____xxx___xxx(_xxxxxxx__xxx_xx___x_x_.Last().__xxxx____xx_xxx_x__xxx, _xxxxxxx__xxx_xx___x_x_.Last().___xxxx_xx_xxx_x_x____xx.Count - 1);
        _xxx_x_xx__x_x__x_xxx = new(new ___x_xx__x_____x_xxxxx_() { _xxxx_xx_____x____xxx_x = startPosition ?? fallback, _xx_xxxxxx__x_x_xx_xx_x_ = endPosition ?? fallback, __x_xx_x__x__xx_x_xx__x = focusPosition ?? fallback });

        return lines;
    }

    /// <summary>
    /// Same as the overload below, using the current organizer.
    /// </summary>
    private void ___xxx__x____xxx_x_x_x_(string __x___xxx_xxx__xx_x_x__, ContainerBox _xxx_xxx__x_xxxx__xx_, int? _xxxxx__xxx___xxxx_xx__x = null, int? ____x___x_x__xx___x___xx = null, bool ____x_____x__x___x_____ = false) => ___xxx__x____xxx_x_x_x_(_______x_x_xx_xxxxx__, __x___xxx_xxx__xx_x_x__, _xxx_xxx__x_xxxx__xx_, _xxxxx__xxx___xxxx_xx__x, ____x___x_x__xx___x___xx, ____x_____x__x___x_____);

    /// <summary>
    /// Replaces text between two line-based positions, optionally applies a new range, then
    /// notifies the current organizer. The notice goes to the current organizer even when another
    /// organizer is passed in.
    /// </summary>
    internal void ___xxx__x____xxx_x_x_x_(IIxlerioOrganizer ______xx_x____x_x__, string __x___xxx_xxx__xx_x_x__, ContainerBox _xxx_xxx__x_xxxx__xx_, int? _xxxxx__xxx___xxxx_xx__x = null, int? ____x___x_x__xx___x___xx = null, bool ____x_____x__x___x_____ = false)
    {
        // Without explicit values, the organizer's own range rows are used.
        int start = _xxxxx__xxx___xxxx_xx__x.HasValue ? _xxxxx__xxx___xxxx_xx__x.Value : ______xx_x____x_x__._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x;
        int end = ____x___x_x__xx___x___xx.HasValue ? ____x___x_x__xx___x___xx.Value : ______xx_x____x_x__._x__xx__x_xxx_x__x____xx.___x____x_xx__xxx__xx__.__xxx__xxxx_xx_xxxxx_x;

        ___xx_____xxx___xxx startPosition = ______xx_x____x_x__.____x_xx___x____xxx_x_xx._x___x_x_xxxx_x________x(start);
        ___xx_____xxx___xxx endPosition = ______xx_x____x_x__.____x_xx___x____xxx_x_xx.__xxx_xx__xxx___xx__(end);

        ______xx_x____x_x__._____xx_xx_xxxx__xxxx(__x___xxx_xxx__xx_x_x__, startPosition, endPosition, out bool containsElements, ____x_____x__x___x_____);
        // The false argument is passed with the new range. Without a range, the organizer's range
        // is left to the replacement call.
        if (_xxx_xxx__x_xxxx__xx_ != null)
        {
            ______xx_x____x_x__._xxxx__x_xx__x_x_xx_(_xxx_xxx__x_xxxx__xx_, false);
        }
        _______x_x_xx_xxxxx__._xx__x_xxxxxxx_xx_xx____(__x_x_____xxx_xx_xxx__x_.__x__xxxx_____xxx_____x);
    }

    /// <summary>
    /// Splits the line at the range's position and returns the rebuilt text, with the resulting
    /// range through the out parameter.
    /// </summary>
    internal string __xxxx___x___x___xx_x___(string __xx_x___xxxx_____xxx__, ContainerBox _xxxxx_xx_____x_xxx_____, out ContainerBox _____xxx__x__x____x_x__)
    {
        // A nested range runs this same method inside the temporary organizer and returns the
        // result of the splice.
        if (_xxx__xx__xxx__xxxxx__xx.___xx_____xx_x_xxx__x_(_xxxxx_xx_____x_xxx_____.__xxx_x_xxxxx_x__x___xx_, _xxxxx_xx_____x_xxx_____.___x____x_xx__xxx__xx__))
        {
            return this._x_x___xxxxx____xxx_xx_x(_xxxxx_xx_____x_xxx_____, out _____xxx__x__x____x_x__, (_xxxxx___x_xx__xx_x_xxx_) =>
            {
                string text = _xxxxx___x_xx__xx_x_xxx_._xx__x_x_x___xxxxxx_xx.__xxxx___x___x___xx_x___(__x__xx__x___x_xx__xxx("=", "2EsL\u001FE\u001FÊÚÀá"), _xxxxx___x_xx__xx_x_xxx_._x__xx__x_xxx_x__x____xx, out ContainerBox range);
                return new() { _xxx__xxxx_x_xxxx_x_x_x_ = text, ___x_xxxx_xxx_x_x____x = range };
            });
        }

        List<_x_xx__x_xx____xxxx_xx> lines = _x__xxxxxx____xx_x_x__x_(_xxxxx_xx_____x_xxx_____, false, false, false);
        __x__xx__xxx__x__x______(lines,
              out _x_xx__x_xx____xxxx_xx line, out _x_xx__x_xx____xxxx_xx nextLine,
              out int column, out int nextColumn);

        // These two inputs add a single item at the column instead of splitting the line. Each
        // item flag records which input was given.
        if (__xx_x___xxxx_____xxx__ == _x____xx____x_xxx_xx_x.__x_xxxxx_xx_x_x_x_x_x_x || __xx_x___xxxx_____xxx__ == _x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__)
        {
            _xxxxxxx____xx__ item = new(default, false) { _x__xxx_xxx_xx_x_x_xxx = __xx_x___xxxx_____xxx__ == _x____xx____x_xxx_xx_x.__x_xxxxx_xx_x_x_x_x_x_x, __xxxxx___xxx__x_xx__ = __xx_x___xxxx_____xxx__ == _x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__ };
            line.__x___x__x__xx__xxx_x__x(column, new() { item });
        }
        else if (line.__xxxxx_x___x__xxx_xx__x._xxx___x_xx__x_xxx_xxx__ || line.__xxxxx_x___x__xxx_xx__x._xxxx___xx__x___x_xxxxx || line.__xxxxx_x___x__xxx_xx__x._xxxx____x___xx_xxxx_x_x)
        {
            // A line without this flag is cut at the column and its tail moves to a new line that
            // keeps a full copy of the format.
            if (!line.___xx____x_x__xx___x_xx_)
            {
                var newLine = new _x_xx__x_xx____xxxx_xx(new ___xx__x__xxx_____xx___(line.__xxxxx_x___x__xxx_xx__x), line.__xxxx____xx_xxx_x__xxx + 1);
                newLine.__x___x__x__xx__xxx_x__x(0, line.___xxxx_xx_xxx_x_x____xx.GetRange(column, line.___xxxx_xx_xxx_x_x____xx.Count() - column));

                line._xx_x__x___xxxx__x_x_x_(column, line.___xxxx_xx_xxx_x_x____xx.Count() - column);

                lines.Add(newLine);
            }
            else
            {
                // Otherwise the line stays whole and only its format is reset: the first flag is
                // cleared, the enum value is set and both counters are zeroed.
                line.__xxxxx_x___x__xxx_xx__x = new ___xx__x__xxx_____xx___(line.__xxxxx_x___x__xxx_xx__x) { _xxx___x_xx__x_xxx_xxx__ = false, ___xx__xx_x___x_x____x = __xx_____x_________x__.__x__xx___x____x__x___, _x_x_x__xx__x__x__xx_x__ = 0, _x_____x_xxxx____xx_x__x = 0 };
            }
        }
        else
        {
            ___xx__x__xxx_____xx___ format;
            // If every element after the column has this property, the new line gets a reduced
            // format with only three settings copied. Otherwise it gets a full copy.
            if (!line.___xxxx_xx_xxx_x_x____xx.GetRange(column, line.___xxxx_xx_xxx_x_x____xx.Count - column).Any(_x___x_x_x_x____x____x => !_x___x_x_x_x____x____x._xx____xxx______x_x))
            {
                format = new ___xx__x__xxx_____xx___ { _x_x___xxx__xx__x_xx_x__ = line.__xxxxx_x___x__xxx_xx__x._x_x___xxx__xx__x_xx_x__, ____xxxxx__x_xxxxx_x__xx = line.__xxxxx_x___x__xxx_xx__x.____xxxxx__x_xxxxx_x__xx, _x__xxxxxxx__xxx__x___ = line.__xxxxx_x___x__xxx_xx__x._x__xxxxxxx__xxx__x___ };
            }
            else
            {
                format = new ___xx__x__xxx_____xx___(line.__xxxxx_x___x__xxx_xx__x);
            }

            var newLine = new _x_xx__x_xx____xxxx_xx(format, line.__xxxx____xx_xxx_x__xxx + 1);
            newLine.__x___x__x__xx__xxx_x__x(0, line.___xxxx_xx_xxx_x_x____xx.GetRange(column, line.___xxxx_xx_xxx_x_x____xx.Count() - column));

            line._xx_x__x___xxxx__x_x_x_(column, line.___xxxx_xx_xxx_x_x____xx.Count() - column);

            // Example: tail elements A(property, other flag) and B(no property, no other flag)
            // lead to clear = true. If A lacked the other flag, the scan would stop at A and
            // nothing would be cleared.
            bool clear = false;

            foreach (var element in newLine.___xxxx_xx_xxx_x_x____xx)
            {
                if (!element._xx____xxx______x_x)
                {
                    if (element.__x_x__xxxxx_x__xxxxx__) break;
                    clear = true;
                    break;
                }
                else if (!element.__x_x__xxxxx_x__xxxxx__) break;
            }

            // Clears the value only on the leading run of elements that have the property.
            if (clear)
            {
                foreach (var element in newLine.___xxxx_xx_xxx_x_x____xx)
                {
                    if (!element._xx____xxx______x_x) break;
                    element._x_xxx_xxx_xxxx_xxx__xxx = null;
                }
            }

            lines.Add(newLine);
        }

        // The new line gets the original line number plus one. Joining the rebuilt lines gives the
        // returned string and the new range.
        return string.Join(__x__xx__x___x_xx__xxx("Î", "¥àF÷;3\u000F\u0089"), this.__xx____x_xxx___x__x__x_(lines, out _____xxx__x__x____x_x__));
    }

    /// <summary>
    /// Rewrites link targets that resolve only relative to the base directory so that they include
    /// that directory.
    /// </summary>
    internal void _x__x___x____x_xxxx_xx_x(List<_x_xx__x_xx____xxxx_xx> _xxxx__xxx__xx_x_x_xxxxx, string __x__x___x___xx_x__x_xx)
    {
        foreach (var _____x____x__xx____x in _xxxx__xxx__xx_x_x_xxxxx) foreach (var __xx_____xx___x_____ in _____x____x__xx____x.___xxxx_xx_xxx_x_x____xx)
        {
            if (__xx_____xx___x_____.__x_xxxx_______x_x__x)
            {
                string link = __xx_____xx___x_____._xxxxx_xx_x_____x.Value._x_xxx___xx__xx_xx;
                // Example: for "notes.md#top", the '#' is at index 8, so the path checked is
                // "notes.md" and the fragment is kept in the rewritten link.
                int hashIndex = link.IndexOf('#');
                string path = hashIndex == -1 ? link : link.Remove(hashIndex);

                // Paths that satisfy this helper are left unchanged.
                if (!___xx_xx__xxx____xx_x_x._x__x_x___x____x__xx_x__(path))
                {
                    // A link is rewritten only if the path is missing as given but exists under
                    // the base directory.
                    if (!File.Exists(path) && File.Exists(__x__x___x___xx_x__x_xx + __x__xx__x___x_xx__xxx("\0", "f\u0006wK\u0014\rº") + path))
                    {
                        // The new target joins the base directory and the full original link,
                        // fragment included, and keeps the second property of the old target.
                        _x_x__x_x__xx__x_xx_x target = new()
                        {
                            _x_xxx___xx__xx_xx = __x__x___x___xx_x__x_xx + __x__xx__x___x_xx__xxx("ò", "") + link,
                            ____x_xxxx_x__x_x____x_x = __xx_____xx___x_____._xxxxx_xx_x_____x.Value.____x_xxxx_x__x_x____x_x
                        };
                        __xx_____xx___x_____._xxxxx_xx_x_____x = target;
                    }
                }
            }
        }
    }
}
