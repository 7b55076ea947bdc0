/*
 * Converts one line of the organizer's buffer into a flat list of display elements. A preview of
 * the line's raw text is built first: bullet kind, bullet position, order number or task state.
 * Then the text is either split character by character, when the preview marks it empty, or laid
 * out through the organizer into wrapped lines of the given width. Each wrapped line becomes
 * character elements, with some leading characters hidden by bullet rules, interleaved with
 * null-character marker elements wherever a column equals one of the three positions carried by
 * the positions argument. Every element's attributes are copied from its source line by one shared
 * routine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx
{
    public partial class ______xx____x___xxx____x
    {
        /// <summary>
        /// Supplies both the buffer read through the property below and the layout call that wraps
        /// non-empty lines; set once by the constructor.
        /// </summary>
        private readonly IIxlerioOrganizer _x_x_x___x_x_xxxxx_x__;
        /// <summary>
        /// Evaluated on each access, so it reflects whatever buffer the organizer exposes at that
        /// moment rather than one fixed when this instance was built.
        /// </summary>
        private _xx__xxxxxx___x_x_x_xxx
            __xx__xxx_x__x_x_____xxx =>
            _x_x_x___x_x_xxxxx_x__.___x_x_x_x_x_xxx__xxx_xx;

        /// <summary>
        /// Identifiers read once from static members when the instance is created; later changes to
        /// those static members do not reach these fields.
        /// </summary>
        private readonly string _x_xxxx_xx_____xx_xx__x_ = _xxxxx_x___xx___xx_____x._____x_x__x___xx_x_x_xxx.ExpressionId;
        private readonly string __xxx__xx_x_x____x___    = _xxxxx_x___xx___xx_____x.____x_xxx_x_x_xxx_x_x_.ExpressionId;
        private readonly string __xxx_x_xxx__x_x_xx___xx = _xxxxx_x___xx___xx_____x._xxx_x_xxxx___x_xx__x__.ExpressionId;
        private readonly string _xx____xx_______xx_x____ = _xxxxx_x___xx___xx_____x.__x_x_xx_xx_x_x____xxx.ExpressionId;
        private readonly string __xx__xx___xxxx__xx_xxxx = _xxxxx_x___xx___xx_____x.__x_x_xx_xx_x_x____xxx.GroupName;
        private readonly string ___x___x__x_x_x__xx_xxxx = _xxxxx_x___xx___xx_____x._xxx___x____x_x_x__xx___.ExpressionId;
        private readonly string _x_x______xxxx_xx__xxxx_ = _xxxxx_x___xx___xx_____x._xxx___x____x_x_x__xx___.GroupName;
        private readonly string __xxx_x______xx_______xx = _xxxxx_x___xx___xx_____x.__x__xx____xx___x_x_x_x.ExpressionId;
        private readonly string _x____xx_x_xx__x_xxx_xxx = _xxxxx_x___xx___xx_____x.__xx__xxxxx__xx___xxxx_x.ExpressionId;
        private readonly string ___xx__xxxxxx_x_x__x__x = _xxxxx_x___xx___xx_____x.__xx_x___xxx_x__xx___;

        /// <summary>
        /// Internal, so only code in this assembly can create it; no further setup is needed before
        /// its methods are called.
        /// </summary>
        internal ______xx____x___xxx____x(IIxlerioOrganizer organizer)
        {
            _x_x_x___x_x_xxxxx_x__ = organizer;
        }
        private _xx______x_x__xx_xx_x__ ___x_xx_x_x____xxxx___(string lineText, int lineIndex)
        {
            _xx______x_x__xx_xx_x__ result = new _xx______x_x__xx_xx_x__();

            // Decided by line index through the buffer, not by lineText, so the text passed in
            // plays no part in this check.
            bool isEmpty = __xx__xxx_x__x_x_____xxx._____xx____x______x__x_x(lineIndex);
            if (isEmpty)
            {
                result._x_x__xxx__xx_xx___x__xx = true;
                return result;
            }

            // isEmpty is always false at this point because empty lines returned above;
            // variableStart marks where the text after the bullet begins.
            _x_xxxxx__x_x__x_xx_x__x bulletType = _xxxxx_x___xx___xx_____x.__x_x__x_xxx_x_x_____xxx(lineText, isEmpty,
                out _x__x__xxxxxx_x__xxxx___ bulletAlignment, out int bulletIndex, out int variableStart, out int bulletCodePoint, null);
            result._xxx__x_xx__x___xxxx__x = bulletIndex;
            result.__x_xxxx__xx___x_x_x___ = bulletCodePoint;
            result._xxxx_xxx__xx_xxx_xx_x__ = bulletAlignment;

            // Substring throws if variableStart exceeds the text length, so the classifier's
            // offset must lie within lineText.
            var variableName = lineText.Substring(variableStart);

            // This buffer check takes priority over the bullet type: when it holds, no order
            // number, task state or unordered flag is recorded, even for a bullet line.
            if (__xx__xxx_x__x_x_____xxx.____x_xxxxxxx___x____x__(lineIndex))
            {
                result.__xx_xx_______xx_x__x = true;
            }
            else
            if (bulletType == _x_xxxxx__x_x__x_xx_x__x.BulletOrdered)
            {
                // The order number is parsed from the text after the bullet, not from the bullet
                // characters themselves.
                result.__xxxxx_xx_xx_xxxx_x_xxx = _xxxxx_x___xx___xx_____x.___xx_xxxx_x__xxx_xxxx_x(variableName);
            }
            else
            if (bulletType == _x_xxxxx__x_x__x_xx_x__x.BulletTodo)
            {
                result._x_x___x__x_x_x_xx__x = _xx___xxx_xxx_xxxxxx___.__xxxx_x_xx_x__x___;
            }
            else
            if (bulletType == _x_xxxxx__x_x__x_xx_x__x.BulletDone)
            {
                result._x_x___x__x_x_x_xx__x = _xx___xxx_xxx_xxxxxx___.__xx__xx_x_xxx__x_____x_;
            }
            else
            if (bulletType == _x_xxxxx__x_x__x_xx_x__x.BulletUnordered)
            {
                result._xxxxx_x_xx_xx_x___x__x = true;
            }
            else
                result._xx____xxx_xxx_x_xx_ = (__xxx_____x__x_x__x_x__x)_xxxxx_x___xx___xx_____x._____x__x_x_x___x_xx___x(variableName);

            return result;
        }

        /// <summary>
        /// Copies a line's attributes onto one element. The parse type is stored even when line is
        /// null, so marker elements created without a source line still get their kind. Only
        /// elements of type 0 can receive the five flags and the text-derived values set below;
        /// every other type gets false for those five flags.
        /// </summary>
        private void ___x__x_xxxxxxx_x____x_(_xxxx___x__x___xx_x_____ element,
            __xx_xxxxxx__x_________x line,
            ____xxx_xxxxxx__x_xx_x__ parseType,
            bool flag)
        {
            element.__xx_____xxx__x_____ = parseType;

            // Callers pass null for the empty-line markers, which then keep every attribute except
            // the parse type at its default.
            if (line == null)
                return;

            element.__xxxxx_xx________x__ = line._xxx__xxx_xxxx___xxx_x_x;
            element._xxx_xx____xxxxx___xxx = line._x__x___x_xxxx__x__xx_x_;

            element._xxxx_x_____xx_________ = line.__x____x_xxxx_xx__x_x___;
            element._____x__x_xxx_x__x__xxx_ = line._xx__x__xxxxxxx____x_x;

            element._xxx_xxx___x___xx__xxxx = line.__xxx__x_x_xx_xx_xx____;

            element.____xx____xx_x_x_x____ = line.____xxx_______xx____x_xx;

            element.____x_x_x__x_xx_xx_xxxxx = line.__x__xxx_____x__xx__x___;

            element.____xxx_________xxxx_x__ = line._x__xx_xx___x___x__xx___;
            // Comes from the caller, not from the line, so one line can yield elements that differ
            // in this value.
            element._x_xxx____x_xxx_xx__x_x_ = flag;

            element.__xxxx__x____x_xx_x_xx_x = line._x___x_xxx_xxxxx_x___xxx;
            element.___xxx______xx_x____xx = line.__x___x_xxxxx_x__x__xxxx;
            element.__x__xx__x_x_xxxxxx_x_x = line.__x_x___xx_xx__xxx__xx_x;
            element._x_x__x_x_xxxx__xx__x_ = line._xxxx_xx______xxxx__xx;

            // Each of these five is false unless the parse type is 0, whatever the line holds. The
            // last one also excludes lines where the previous flag holds, so at most one of the
            // two is set.
            element.___xx_xxx_xxx_xx_x___x__ = (int)parseType == 0 && line.__x__x_xx__xxxx______x__;
            element._x_xx_x___xx___xx___x_ = (int)parseType == 0 && line._______x____x__xx_x__x__ == _xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx;
            element._xx__xxxx_x_x__xx__xx__ = (int)parseType == 0 && _xxxxx_x___xx___xx_____x._xxx_xx_x_x__xxxxx__x_x_(line._______x____x__xx_x__x__);
            element.__x_xx___x_x____xx__x_xx = (int)parseType == 0 && line._xx_x_x_____xx____xxxxxx;
            element.___x_x_x__xxx_x__x_xxx_x = (int)parseType == 0 && line._x__x_x_xxx_xx_xx_xx_xx_ && !line._xx_x_x_____xx____xxxxxx;

            // At most one of the three branches runs, checked in this order.
            if ((int)parseType == 0)
            {
                if (line._xx_____xxx____x___x__x_)
                {
                    element.____xx___x_xx___x_xxxx = line._______x____x__xx_x__x__;
                }
                else if (line._xxxx__x__x_x_____xx)
                {
                    element._x_x_xx__x_x____x__xx__x = new __x_x__x_x_xx_xxxx__
                    {
                        __xx_______xx_xxxx____x = line._xxx__xx_______xx___xxx,
                        _x__x____xxxxxxx_____ = ""
                    };
                }
                else if (line.__x___x_xx__x___x__x__x_)
                {
                    // Takes the text between the first '[' and the first ']'. For "see [ref] now",
                    // '[' is at 4, so the start is 5 and the length is 8 - 5 = 3, giving "ref".
                    // The text must contain a '[' before its first ']', or Substring throws.
                    element._x_x_xx__x_x____x__xx__x = new __x_x__x_x_xx_xxxx__
                    {
                        __xx_______xx_xxxx____x = line._xxx__xx_______xx___xxx,
                        _x__x____xxxxxxx_____ = line._______x____x__xx_x__x__.Substring(
                            line._______x____x__xx_x__x__.IndexOf('[') + 1,
                            line._______x____x__xx_x__x__.IndexOf(']') - (line._______x____x__xx_x__x__.IndexOf('[') + 1))
                    };
                }
            }
            // Copied for any parse type, but only when the first flag holds and the second does
            // not.
            if (line._x___x___xxx__x__xxx__xx && !line._x_____x_______x____x__x)
            {
                element._xxxxxx___x__xx_xxxxx__x = line.___xxxxx_x_x_xx__x_____;
            }
        }
        private ___valleren_x __xxx_xx_____x___x_xxxx_(int lineIndex,
            int layoutWidth,
            __x_x_xxxx___x_xx____xxx positions,
            bool insertEmptyMarker)
        {
            var text = __xx__xxx_x__x_x_____xxx.__x_xxx__xxxxxx__xxxxxx_(lineIndex);

            var result = new ___valleren_x(___x_xx_x_x____xxxx___(text, lineIndex),
                lineIndex);

            if (insertEmptyMarker)
            {
                // Insert throws if that column exceeds the text length, so the caller must supply
                // a column within the line.
                text = text.Insert(positions._xx_x_x_xx_xx_x___xx_._xx___x__x___x__x_x_____, '\uF409'.ToString());
            }

            // Empty lines skip layout. Every character, including an inserted marker, becomes an
            // element, and the marker check runs before each character and once more at
            // text.Length, so a position just past the last character is also matched.
            if (result._xx_xx__xxxxx_x__xxx__._x_x__xxx__xx_xx___x__xx)
            {
                var elements = new List<_xxxx___x__x___xx_x_____>();
                for (int index = 0; index < text.Length; index++)
                {
                    char character = text[index];
                    _x_x_xxx____x__xxxx____x(elements,
                        new __xx_x____xxxxxx_xx___x_(lineIndex, index), positions, null);
                    var element = new _xxxx___x__x___xx_x_____(character, false);
                    // Cleared after construction, so elements of an empty line never carry this
                    // flag, whatever the constructor set.
                    element._x_xxx____x_xxx_xx__x_x_ = false;
                    elements.Add(element);
                }
                _x_x_xxx____x__xxxx____x(elements,
                    new __xx_x____xxxxxx_xx___x_(lineIndex, text.Length), positions, null);
                result.__x_x__x_xx___x_xxx_xxx(elements);
            }
            else
            {
                // The organizer wraps the text to layoutWidth; the empty strings, int.MaxValue and
                // left alignment are fixed here, and lineIndex ties the result back to the buffer
                // line.
                var paragraphs = _x_x_x___x_x_xxxxx_x__._x_x__xx_xxx____x_xxxx_x(
                            text,
                            "",
                            "",
                            int.MaxValue,
                            lineIndex,
                            default,
                            default,
                            _x__x__xxxxxx_x__xxxx___.Left,
                            true,
                            layoutWidth);

                foreach (var paragraph in paragraphs)
                {
                    var lines = paragraph._x_x_x_x_x____xx__xx_().ToList();
                    foreach (var textLine in lines)
                    {
                        var elements = _xx_xx____x_____x__xx(textLine,
                            positions,
                            lineIndex,
                            result._xx_xx__xxxxx_x__xxx__);

                        result.__x_x__x_xx___x_xxx_xxx(elements);
                    }
                    // Compared by reference with the final entry, so the trailing marker check
                    // runs once, for the last wrapped line of the last paragraph, at the position
                    // that line reports. lines.Last() throws if that paragraph yields no lines.
                    if (ReferenceEquals(paragraph, paragraphs[
                            paragraphs._x_xxxxxxx__x___x_x_x_x - 1]))
                    {
                        var trailingElements = new List<_xxxx___x__x___xx_x_____>();
                        var lastLine = lines.Last();
                        _x_x_xxx____x__xxxx____x(trailingElements,
                            lastLine._x____x__xxx_xx__x_x__x,
                            positions,
                            lastLine);
                        // Appended only when some marker matched, so no empty group is added to
                        // the result.
                        if (trailingElements.Count > 0)
                        {
                            result.__x_x__x_xx___x_xxx_xxx(trailingElements);
                        }
                    }
                }
            }
            // More than three elements with this flag across the whole line is rejected with an
            // exception whose message includes the value of result.__xx_x_x_x__xxx__x__x___.
            if (result.___x_xx_xx______x_x____.Where(
                element => element.___xxxxxxx_xxxxx_____xx
            ).Count() > 3) throw new Exception(string.Concat(
                _xx__xxxxxxx_x_x_x_x___x("âÞÅÝÒ¶¹½µ\u0085É\u0084\u0098Þgip;OFBR\u001E1$24A[O\u0015\u0008öøýë\u0080ÈÌßÙ\u00A0¾¢ø«\u0089Í\u0095Ûpc\u007F\u007FsC\rRT0$1#*\0\u0008S\u000Eäðû¶ñÍÅ×\u0099¡³î¹³\u0084\u0083\u0092\u0099l'b|rF\n_MR$(&aB", "¡gh2\u0015é\u0005¢¢\u0093L7Û"),
                $"{result.__xx_x_x_x__xxx__x__x___}",
                _xx__xxxxxxx_x_x_x_x___x("#", "")));
            return result;
        }

        /// <summary>
        /// Converts one wrapped line to elements. firstVisibleIndex starts at -1, meaning every
        /// character is emitted, and the checks below run in order, so a later match overrides an
        /// earlier one. Lines matching any of the special flags, the empty-marker text or the
        /// static predicate are reduced to marker elements plus one placeholder.
        /// </summary>
        private List<_xxxx___x__x___xx_x_____> _xx_xx____x_____x__xx(__xx_xxxxxx__x_________x line,
          __x_x_xxxx___x_xx____xxx positions,
          int lineIndex,
          _xx______x_x__xx_xx_x__ preview)
        {
            var text = line._______x____x__xx_x__x__;
            var start = line.__xx_x__x__xxx__xx_xx_x_._xx___x__x___x__x_x_____;

            var elements = new List<_xxxx___x__x___xx_x_____>();

            var firstVisibleIndex = -1;

            // A line with this flag is hidden whole when its text is one of three values, unless
            // the related line's text equals another value; a null related line counts as not
            // equal.
            if (line.__xxxxxx_x_____xx___xx__)
            {
                if (line.__x__xxxxxx_xxx_xx_xxx_?._______x____x__xx_x__x__ != _xx__xxxxxxx_x_x_x_x___x("\u009C", "\u0019]\u00155\n"))
                {
                    if (text == _xx__xxxxxxx_x_x_x_x___x("Ê", "RÌ¯\u0012\u001E\nü.") ||
                        text == _xx__xxxxxxx_x_x_x_x___x("é", "gÆ]9TÌ;") ||
                        text == _xx__xxxxxxx_x_x_x_x___x("\u0088", "EÒ\u0082\tAÕ"))
                        firstVisibleIndex = line._______x____x__xx_x__x__.Length;
                }
            }

            // Lines with any of these three flags are hidden whole unless the fourth flag holds or
            // the static predicate accepts the text.
            if (line._x_xxx_xx_x_xxx_x___xx__ || line._x_x_x__xx___x____xx____ || line._xxx_x__xxxxx___xxxx_x__)
            {
                if (!line._xxx__xx_x___xxxxxx__x_ && !_xxxxx_x___xx___xx_____x._xxx_xx_x_x__xxxxx__x_x_(line._______x____x__xx_x__x__))
                {
                    firstVisibleIndex = line._______x____x__xx_x__x__.Length;
                }
            }

            // Hides only the leading space at index 0 when the helper below matches.
            if (____x_____x_xxxx______xx(line, preview))
            {
                firstVisibleIndex = 1;
            }

            // Reached only when nothing above hid characters. The indent is the digit count of the
            // order number plus two plus the offset, minus the wrapped line's start column. For
            // order number 12, offset 0 and start column 0 that is 2 + 2 + 0 - 0 = 4, hiding four
            // characters; for a wrapped line starting at column 10 it is negative and nothing is
            // hidden.
            if (firstVisibleIndex == -1 && preview.__xxxxx____x_x_x_x___x_)
            {
                // Parses the full buffer line found through the start position's line field, not
                // this wrapped line's text.
                _xxxxx_x___xx___xx_____x._xx_____xxxx__x_____x_xx(
                        __xx__xxx_x__x_x_____xxx.____x_xx_x____xxx__xxxx_(line.__xx_x__x__xxx__xx_xx_x_.__xx__xxx___x__x_x_____),
                        out int _,
                        out int orderNumber,
                        out int orderOffset,
                        out string _);

                var indent = orderNumber.ToString().Length + 2 + orderOffset - line.__xx_x__x__xxx__xx_xx_x_._xx___x__x___x__x_x_____;
                if (indent > 0)
                    firstVisibleIndex = indent;
            }

            var isEmptyMarker =
                line._______x____x__xx_x__x__ == _xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx;

            // The early return skips the character loop, so these lines contribute no character
            // elements. Markers are checked for columns start through start + length - 1, and the
            // placeholder is given the character type so it still receives the line's flags.
            if (!string.IsNullOrEmpty(line._______x____x__xx_x__x__))
            {
                if ((line.__x___x_xx__x___x__x__x_ || line._xx_____xxx____x___x__x_ || line.__x__x_xx__xxxx______x__) ||
                    isEmptyMarker ||
                    line._x__x_x_xxx_xx_xx_xx_xx_ || line._xx_x_x_____xx____xxxxxx || _xxxxx_x___xx___xx_____x._xxx_xx_x_x__xxxxx__x_x_(line._______x____x__xx_x__x__))
                {
                    for (int index = 0; index < line._______x____x__xx_x__x__.Length; index++)
                    {
                        _x_x_xxx____x__xxxx____x(elements,
                            new __xx_x____xxxxxx_xx___x_(lineIndex,
                            start + index), positions, line);
                    }

                    var placeholder = new _xxxx___x__x___xx_x_____(default(char?), false);
                    ___x__x_xxxxxxx_x____x_(placeholder, line,
                        ____xxx_xxxxxx__x_xx_x__.___xxx_x__x_xxxx_xxx_xx_,
                        false);
                    elements.Add(placeholder);

                    return elements;
                }
            }

            for (var index = 0; index < text.Length; index++)
            {
                var sourceLine = line;
                // For lines with this flag, marker elements take their attributes from the related
                // line when one exists; the character elements below still copy from line itself.
                if (line._x_xxx_xx_x_xxx_x___xx__ && line.__x__xxxxxx_xxx_xx_xxx_ != null)
                    sourceLine = line.__x__xxxxxx_xxx_xx_xxx_;

                _x_x_xxx____x__xxxx____x(elements,
                    new __xx_x____xxxxxx_xx___x_(lineIndex,
                        start + index),
                    positions, sourceLine);

                if (index >= firstVisibleIndex && text[index] != '\uF409')
                {
                    // The element's second constructor argument records whether the organizer's
                    // own positions object differs from the one passed in.
                    var isOtherDocument = _x_x_x___x_x_xxxxx_x__.___x_xxxx__xx_xx_xxx_x != positions;
                    var element = new _xxxx___x__x___xx_x_____(text[index], isOtherDocument);

                    bool flag = false;
                    // Stays false when either buffer predicate holds for this line or the line's
                    // own flag is set. Otherwise it takes the element's constructor-set value, or
                    // true for index 0 when the related line has this flag and one specific text.
                    if (!__xx__xxx_x__x_x_____xxx.____x_xxxxxxx___x____x__(lineIndex)
                        && !_xxxxx_x___xx___xx_____x._xx__xx_xxx_xx____x_xxxx(__xx__xxx_x__x_x_____xxx.____x_xx_x____xxx__xxxx_(lineIndex))
                        && !line.___x_xxx_x__x__x_x_xx)
                    {
                        flag = element._x_xxx____x_xxx_xx__x_x_ || (index == 0 && line.__x__xxxxxx_xxx_xx_xxx_ != null && line.__x__xxxxxx_xxx_xx_xxx_._______x____x__xx_x__x__ == _xx__xxxxxxx_x_x_x_x___x("\u001A", "") && line.__x__xxxxxx_xxx_xx_xxx_._x_xxx_xx_x_xxx_x___xx__);
                    }

                    ___x__x_xxxxxxx_x____x_(element, line,
                        ____xxx_xxxxxx__x_xx_x__.___xxx_x__x_xxxx_xxx_xx_,
                        flag);

                    elements.Add(element);
                }
            }

            return elements;
        }

        /// <summary>
        /// Appends one null-character element for each of the three members of positions that
        /// equals position, in a fixed order, each with its own parse type, so one column can yield
        /// up to three markers. Returns whether any was added; the calls in this class discard the
        /// result.
        /// </summary>
        private bool _x_x_xxx____x__xxxx____x(
            List<_xxxx___x__x___xx_x_____> elements,
            __xx_x____xxxxxx_xx___x_ position,
            __x_x_xxxx___x_xx____xxx positions,
            __xx_xxxxxx__x_________x line)
        {
            bool result = false;
            if (position == positions._x__xxxx__xxx_xx____x_)
            {
                var element =
                    new _xxxx___x__x___xx_x_____(default(char?), false);
                ___x__x_xxxxxxx_x____x_(element, line,
                    ____xxx_xxxxxx__x_xx_x__.__xx_xxxxxxx___xx__xx_x_,
                    false);
                elements.Add(element);
                result = true;
            }

            if (position == positions.__x__x____xxxxx___xxx)
            {
                var element =
                  new _xxxx___x__x___xx_x_____(default(char?), false);
                ___x__x_xxxxxxx_x____x_(element, line,
                    ____xxx_xxxxxx__x_xx_x__._x_xxx__x_____xxx_x_x___,
                    false);
                elements.Add(element);
                result = true;
            }

            if (position == positions.__x_______x__xxxx__xx_x_)
            {
                var element = new _xxxx___x__x___xx_x_____(default(char?), false);
                ___x__x_xxxxxxx_x____x_(element, line,
                    ____xxx_xxxxxx__x_xx_x__._x_x_x_xx_x___x_xxxx__x,
                    false);
                elements.Add(element);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// True only for a line whose text starts with a space, in a preview with either of the two
        /// flags, whose related line exists, has its flag set and has one of three texts; the
        /// caller then starts emitting at index 1.
        /// </summary>
        private bool ____x_____x_xxxx______xx(__xx_xxxxxx__x_________x line,
            _xx______x_x__xx_xx_x__ preview)
        {
            if (!string.IsNullOrEmpty(line._______x____x__xx_x__x__) && line._______x____x__xx_x__x__[0] == ' ')
            {
                if (preview._x_xxx_______xxxxxxxx_x ||
                    preview._xxxxx_x_xx_xx_x___x__x)
                {
                    return line.__x__xxxxxx_xxx_xx_xxx_ != null &&
                           line.__x__xxxxxx_xxx_xx_xxx_.__xxxxxx_x_____xx___xx__ &&
                           (line.__x__xxxxxx_xxx_xx_xxx_._______x____x__xx_x__x__ ==
                            _xx__xxxxxxx_x_x_x_x___x("®", "") ||
                            line.__x__xxxxxx_xxx_xx_xxx_._______x____x__xx_x__x__ ==
                            _xx__xxxxxxx_x_x_x_x___x("á", "Íþv\u0089¡hï\u0010°") ||
                            line.__x__xxxxxx_xxx_xx_xxx_._______x____x__xx_x__x__ ==
                            _xx__xxxxxxx_x_x_x_x___x("À", ""));
                }
            }
            return false;
        }
    }
}
