/*
 * Helpers for an editor class: they map paragraph block types to marker strings, trim a selection
 * range at both ends, build an attribute fragment from an optional color, and export a span of
 * lines as one string. The export walks lines from firstLine to lastLine. It cleans each line,
 * optionally applies text replacements, and rewrites tokens that match three MarkdownEditorCore
 * patterns. It then detects each line's format, style and indent, and appends content with the
 * separator field ___x_x_xxx_xxxxxxxxx___. When the scanner reports a block at a line, that
 * block's output goes to _xxxx__x_x_xx_xx____xx and the loop jumps past the block's lines.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio._x___x_xx___x__xxxxx_xx___;
using WelreLio.__xx__x____x_x___xx_;
using WelreLio.__xxxx_xxx_x_x_x___x_x;
using static WelreLio.__xxxx_xxx_x_x_x___x_x._x___x___xxx__xx__x__x_xxx_;

namespace Ixlerio._x_x_xx__x__x_xxxxx___
{
    public partial class _xx__xx__x_xx__x___x_xx_
    {
        /// <summary>
        /// Returns the marker for a paragraph format. Only BulletTodo and BulletDone also set the
        /// before and after strings; every other handled format leaves both null. Heading digits
        /// come from the enum's numeric value: a format whose value is 2 yields '1' and a value of
        /// 4 yields '3'.
        /// </summary>
        private string _xx__x___x_xx___x____xx(
            ParagraphBlockType format,
            out string before,
            out string after)
        {
            // Both out parameters must be assigned on every path, so they start as null and only
            // the two checkbox-style cases overwrite them.
            before = null;
            after = null;

            switch (format)
            {
                case ParagraphBlockType.Normal:

                    return __x_x_xxx_xxxx_xx__x__x_("Ä", "");

                case ParagraphBlockType.BulletUnordered:
                case ParagraphBlockType.BulletOrdered:

                    return __x_x_xxx_xxxx_xx__x__x_("*$", "\u0007G®IÉ±}¼·\u009D");

                case ParagraphBlockType.BulletTodo:

                    before = __x_x_xxx_xxxx_xx__x__x_("23\u0015\u0018\nWíá", "");

                    after = __x_x_xxx_xxxx_xx__x__x_("õçëù", "");

                    return __x_x_xxx_xxxx_xx__x__x_("FX", "");

                case ParagraphBlockType.BulletDone:

                    before = __x_x_xxx_xxxx_xx__x__x_("wtPSW\u0018P*", "");

                    after = __x_x_xxx_xxxx_xx__x__x_("äèàð", "");

                    return __x_x_xxx_xxxx_xx__x__x_("1\r", "8ç,\u0011<1ñJöØ");

                case ParagraphBlockType.H1:
                case ParagraphBlockType.H2:
                case ParagraphBlockType.H3:
                case ParagraphBlockType.H4:
                case ParagraphBlockType.H5:
                case ParagraphBlockType.H6:

                    // The heading digit relies on H1 through H6 having consecutive numeric values;
                    // reordering the enum changes the digit produced.
                    return __x_x_xxx_xxxx_xx__x__x_("O", "") + (char)('1' + (int)format - 2);

                case ParagraphBlockType.HR:

                    return __x_x_xxx_xxxx_xx__x__x_("ÀÝ", "P5MÕöòG\u0092-");
            }

            // Any format not listed above, including an out-of-range cast value, falls out of the
            // switch and throws.
            throw new Exception(__x_x_xxx_xxxx_xx__x__x_("", "Cxþ0RÆÝ"));
        }

        /// <summary>
        /// Collapses a format to its list kind. Ordered and unordered bullets map to themselves,
        /// and BulletTodo and BulletDone both map to BulletTodo, so a checked and an unchecked item
        /// compare equal. Every other format gives null.
        /// </summary>
        private ParagraphBlockType? __x__xxx_____x__xxxx_xx_(ParagraphBlockType format)
        {
            switch (format)
            {
                case ParagraphBlockType.BulletUnordered:
                case ParagraphBlockType.BulletOrdered:

                    return format;

                case ParagraphBlockType.BulletTodo:
                case ParagraphBlockType.BulletDone:

                    return ParagraphBlockType.BulletTodo;

                default:

                    return null;
            }
        }

        /// <summary>
        /// Returns the list marker for a bullet format; any non-bullet format throws. For an
        /// ordered bullet with a number, a suffix carrying the parsed start value is appended only
        /// when that start is not 1. For example, a start of 3 adds the suffix with "3", while a
        /// start of 1 or a null number returns the bare marker.
        /// </summary>
        public string _______xx_xxx_xxxx_x(
            ParagraphBlockType format,
            string number = null)
        {
            switch (format)
            {
                case ParagraphBlockType.BulletUnordered:
                case ParagraphBlockType.BulletTodo:
                case ParagraphBlockType.BulletDone:

                    return __x_x_xxx_xxxx_xx__x__x_("ÀÐ", ";Ül1Ý\u000E");

                case ParagraphBlockType.BulletOrdered:

                    string s = "";

                    if (number != null)
                    {
                        // Only the third out value, the start number, is used; the other three
                        // outputs are discarded.
                        ____xxx_xx_____x_x_x_x__._x__x____xxxx_xx_x__x(number,
                            out _,
                            out int start,
                            out _,
                            out _);

                        if (start != 1)
                        {
                            s = __x_x_xxx_xxxx_xx__x__x_("\u0017M1-!.\\J", "")
                                + string.Format("{0}", start)
                                + __x_x_xxx_xxxx_xx__x__x_("Ë", "\u0016Î¤`ü");
                        }
                    }

                    return __x_x_xxx_xxxx_xx__x__x_("¨¢", "\u008A»¿Á\u0015y÷pGþ") + s;
            }

            throw new Exception(
                __x_x_xxx_xxxx_xx__x__x_("íÑ£µ¤¾\u0081\u009D\u0095\u0093ÞvlfzE[QGV\u00115#?", "AÃz9\u0093¶\u0015"));
        }

        /// <summary>
        /// Shrinks a range by moving its start forward and its end backward past characters
        /// rejected by whichever of the two predicates the flags enable. The original range comes
        /// back unchanged when it is empty, when either end is None, or when trimming would consume
        /// everything. Otherwise a new selection keeps the caret on the same side it was on before.
        /// </summary>
        public __xxx_xxxxx_xxxx__xx_x_ ___x_x_x___xxxx__x__xx_x(
            __xxx_xxxxx_xxxx__xx_x_ range,
            bool trimWhitespace,
            bool trimPunctuation)
        {
            if (range._x_x_xx___xxx__x__xx__x == range._xx_x_x_x_xxx____xx_____)
            {
                return range;
            }

            // These two flags are captured before start and end are moved, because they describe
            // the incoming range and decide how the result is shaped.
            bool caretAtStart = range._x_x_xx___xxx__x__xx__x == range._x__x___x_xx____xx___x_;
            bool extended = range._xxx__x_xx__xx______x_x != range._x_x_x________xxxx_xx_x_;
            _xx___x_xx_x_x__xxxxxxx start = range._x_x_xx___xxx__x__xx__x;
            _xx___x_xx_x_x__xxxxxxx end = range._xx_x_x_x_xxx____xx_____;

            if (start == _xx___x_xx_x_x__xxxxxxx.None ||
                end == _xx___x_xx_x_x__xxxxxxx.None)
            {
                return range;
            }

            // A column at or past the line's length counts as trimmable, so the start steps across
            // line ends as well as across filtered characters.
            while (start < end)
            {
                string line = __x__x_____x_x_xx___xxx(start.__x_x_xxx_x_xxxxx__x_xx);

                if (start.__x__x___xxx_x_____xxx_ < line.Length &&
                    (!trimWhitespace || !WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x._x_____xx_x__xx__x___x_(line[start.__x__x___xxx_x_____xxx_])) &&
                    (!trimPunctuation || !WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x._xxxx_xxxxx__xx_x______x(line[start.__x__x___xxx_x_____xxx_])))
                {
                    break;
                }

                start = _xx____x_x____x_xx_xxx_x(start, 1, true);
            }

            // When the forward scan reaches the end, nothing is left to keep, so the untouched
            // input is returned rather than an empty range.
            if (start >= end)
            {
                return range;
            }

            // The backward scan tests the character before end's column. A column of 0 is always
            // stepped past, which moves end onto the previous line.
            while (end > start)
            {
                string line = __x__x_____x_x_xx___xxx(end.__x_x_xxx_x_xxxxx__x_xx);

                if (end.__x__x___xxx_x_____xxx_ > 0 &&
                    (!trimWhitespace || !WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x._x_____xx_x__xx__x___x_(line[end.__x__x___xxx_x_____xxx_ - 1])) &&
                    (!trimPunctuation || !WelreLio.__xxxx_xxx_x_x_x___x_x.___x_xxxx__x_x____x__x_x._xxxx_xxxxx__xx_x______x(line[end.__x__x___xxx_x_____xxx_ - 1])))
                {
                    break;
                }

                end = _xx____x_x____x_xx_xxx_x(end, -1, true);
            }

            if (end <= start)
            {
                return range;
            }

            // After trimming, each end is adjusted once more with a different
            // _____x__xx__x_xx_____xx_ value and all four flags false.
            start = __x__x__x_x__xxxx_x__(start, _____x__xx__x_xx_____xx_._xx___xx__xxx__xx_xx____, false, false, false, false);
            end = __x__x__x_x__xxxx_x__(end, _____x__xx__x_xx_____xx_.__x__xxx_xx_xx__x___xx_, false, false, false, false);

            var selection = new __x______x_x___xxx_xxxx_();
            // The caret goes back to whichever end it occupied. For example, if it was at the
            // start of the input, it lands on the trimmed start.
            selection._xxxxx_xxx__xx_x__x__ = caretAtStart ? start : end;

            if (extended)
            {
                selection._xxxx_x_x_x__xx_____xx = start;
                selection.__xx_____xx_x_xxx_xxx__x = end;
            }
            else
            {
                // Without an extent, both anchor fields collapse onto the end opposite the caret.
                selection._xxxx_x_x_x__xx_____xx = selection.__xx_____xx_x_xxx_xxx__x = caretAtStart ? end : start;
            }

            return new __xxx_xxxxx_xxxx__xx_x_(selection);
        }

        /// <summary>
        /// Appends a fragment built from the color's formatted value to attributes. When color is
        /// null, the result is an empty string and attributes is not included.
        /// </summary>
        private string _xxxx____xxx__x_x_x____Attribute(
            string attributes,
            SKColor? color
        )
        {
            if (color.HasValue)
            {
                return attributes +
                    __x_x_xxx_xxxx_xx__x__x_("\u007F", "e\u0003\u008BkLþ W")
                    + WelreLio.__xxxx_xxx_x_x_x___x_x._xxx_____xx_x_xxx_x___.__x_x_x__x__x___xxxx__xx(
                        color.Value
                    ) +
                    __x_x_xxx_xxxx_xx__x__x_("\u0018", "");
            }

            return "";
        }

        /// <summary>
        /// Builds one string from the lines firstLine through lastLine inclusive, with optional
        /// literal replacements applied to non-flagged lines before any other processing.
        /// </summary>
        public string _xxxxxxx_x_____xxx__(
            int firstLine,
            int lastLine,
            Dictionary<string, string> replacements = null
            )
        {
            // The scanner is created over this instance and disposed when the export finishes, so
            // block lookups are only valid inside this using.
            using (
                var scanner = new _x___x_x____x___x____x__._x__xx_x___x__x_xx____(
                    null,
                    this
                )
            )
            {
                var output = new StringBuilder();
                // listNumber starts at 1 and increases once per line that passes
                // __xx_x_x_x___x__x____x; it is not reset anywhere in this method.
                var listNumber = 1;
                // Once a formatted block sets this flag, it stays true for every later block in
                // the same call.
                var inFormattedBlock = false;

                for (int lineIndex = firstLine; lineIndex <= lastLine; lineIndex++)
                {
                    var line = ___x_x_x_x_xxx__x_x_xx(
                        __x__x_____x_x_xx___xxx(lineIndex),
                        lineIndex
                        );
                    // A null result from this cleanup skips the line entirely, and nothing at all
                    // is written for it.
                    line = _xxx___x___xxxxxxxx_x_x(line);

                    if (line != null)
                    {
                        // A non-null block means a block starts on this line. Its text is then
                        // written by _xxxx__x_x_xx_xx____xx instead of through content.
                        var block = scanner.__xxxx___x_xx_____x_x__x(lineIndex);
                        if (block != null)
                        {
                            output.Append(___x_x_xxx_xxxxxxxxx___);
                        }

                        if (!__xx_x__x___x_x___xx_x(lineIndex))
                        {
                            if (replacements != null)
                            {
                                // Replacements run in dictionary enumeration order, and each one
                                // sees the previous results. With {"a":"b","b":"c"}, an "a" can
                                // end up as "c" if "a" is enumerated first.
                                foreach (var pair in replacements)
                                {
                                    line = line.Replace(pair.Key, pair.Value);
                                }
                            }

                            var linked = false;
                            var firstMatches = MarkdownEditorCore._xx_x__x_x__x_xxx__x_.Matches(line);
                            var secondMatches = MarkdownEditorCore.__x__xx___xxxx___x__x_xx.Matches(line);
                            var thirdMatches = MarkdownEditorCore._xxxxxx___x___x_xxx____x.Matches(line);

                            // Tokens are only split and rewritten when at least one pattern
                            // matches somewhere in the line. Splitting on single spaces keeps
                            // empty tokens for runs of spaces.
                            if (firstMatches.Count > 0 || secondMatches.Count > 0 || thirdMatches.Count > 0)
                            {
                                var words = line.Split(' ');

                                for (int i = 0; i < words.Length; i++)
                                {
                                    // The cleaned word is what the patterns test, but the rewrite
                                    // substitutes it inside the raw token so surrounding
                                    // characters survive. All three rewrites start from source, so
                                    // when several patterns match a token only the last one's
                                    // result remains.
                                    var word = ____xxx_xx_____x_x_x_x__._x___x_xxx____xxxxxxx_x(words[i]);
                                    var source = words[i];

                                    if (MarkdownEditorCore._x_xx____xxx_x___xx_(MarkdownEditorCore._xx_x__x_x__x_xxx__x_, word))
                                    {
                                        words[i] = source.Replace(word, __x_x_xxx_xxxx_xx__x__x_("Ó", "")
                                            + word
                                            + __x_x_xxx_xxxx_xx__x__x_("è\u0094", "þ*\u0016vè%¸D\u0082")
                                            + word
                                            + __x_x_xxx_xxxx_xx__x__x_("\u0007", "nãB\u00996"));
                                        linked = true;
                                    }

                                    if (MarkdownEditorCore._x_xx____xxx_x___xx_(MarkdownEditorCore.__x__xx___xxxx___x__x_xx, word))
                                    {
                                        words[i] = source.Replace(word, __x_x_xxx_xxxx_xx__x__x_("·", "øw\u0092éK£ÁR")
                                            + word
                                            + __x_x_xxx_xxxx_xx__x__x_("ß¡ýö÷ÉØÜ\u0080", "¹qpæ_")
                                            + word
                                            + __x_x_xxx_xxxx_xx__x__x_("Ë", "´Ýbí$/ªÛ+\u0099"));
                                        linked = true;
                                    }

                                    if (MarkdownEditorCore._x_xx____xxx_x___xx_(MarkdownEditorCore._xxxxxx___x___x_xxx____x, word))
                                    {
                                        words[i] = source.Replace(word, __x_x_xxx_xxxx_xx__x__x_("\u008E", "EHâeíæ\u008B")
                                            + word
                                            + __x_x_xxx_xxxx_xx__x__x_("", "")
                                            + word
                                            + __x_x_xxx_xxxx_xx__x__x_("¼", ""));
                                        linked = true;
                                    }
                                }

                                // The line is rebuilt only if some token changed. Every token,
                                // including the last, is followed by the same fixed suffix.
                                if (linked)
                                {
                                    line = "";

                                    foreach (var word in words)
                                    {
                                        line = line + word + __x_x_xxx_xxxx_xx__x__x_("\u0089", "");
                                    }
                                }
                            }
                        }

                        // Content stays empty for block-start lines, so nothing is appended for
                        // them at the content step.
                        var content = "";

                        if (block == null)
                        {
                            content = line;
                        }

                        var format = __xxxx____x_xxx____x.Default;
                        var style = _x_x__xx____x_x_x_x__x__._xx_x_x_xxx_x___xxxx_x__;
                        // The quote prefix check ignores case.
                        var isQuote = line.StartsWith(
                            __x_x_xxx_xxxx_xx__x__x_("SZ!", "ø\u0097SOB\u0012¡ÂO"),
                            StringComparison.OrdinalIgnoreCase
                            );

                        // A separator precedes a quote only when the line before it is not flagged
                        // by __xx_x__x___x_x___xx_x.
                        if (isQuote && !__xx_x__x___x_x___xx_x(lineIndex - 1))
                        {
                            output.Append(___x_x_xxx_xxxxxxxxx___);
                        }

                        if (!__xx_x__x___x_x___xx_x(lineIndex))
                        {
                            ____xxx_xx_____x_x_x_x__._x__x_xxxx____x___x_x___(line, out content);

                            // Indent is whatever the helper stripped from the front. For example,
                            // a 6-character line with 4 characters of content gives the first 2
                            // characters as indent.
                            var indent = line.Substring(0, line.Length - content.Length);

                            format = ____xxx_xx_____x_x_x_x__.__x_xxx__xxx__xxxx_x_(content, out content);
                            int markerLength;
                            // The format marker is removed from content first. The style helper
                            // then reports markerLength, which is cut off here and re-emitted
                            // below as that many copies of a fixed string.
                            style = ____xxx_xx_____x_x_x_x__._x_xx_xxxx__x_xxxxx___xx(content, out markerLength);

                            content = content.Substring(markerLength);

                            if (!_xx____xx_x____xxx_xx_x_(lineIndex))
                            {
                                // An extra separator is written before lines matching either
                                // predicate, unless _xx____xx_x____xxx_xx_x_ holds for this line.
                                if (____xxx_xx_____x_x_x_x__.___xxx___xx_x__xx____x_x(content) ||
                                    ____xxx_xx_____x_x_x_x__.___xxx__x_x_xx___xxxx_(line)
                                    )
                                {
                                    output.Append(___x_x_xxx_xxxxxxxxx___);
                                }
                            }

                            // A non-default format opens with a header built from the format.
                            // Block-start lines use ___x_xxx__x_x_xxxx_x__x and mark
                            // inFormattedBlock; other lines use __xx__xx__xx_xxxxx_xx__x.
                            if (format != __xxxx____x_xxx____x.Default)
                            {
                                if (block != null)
                                {
                                    output.Append(___x_x_xxx_xxxxxxxxx___
                                        + __x_x_xxx_xxxx_xx__x__x_("\u009BÊÜÊã¹¥¡³\u0083ÐÓ", "|åëY_\rÝk¬\u008C/ä")
                                        + ____xxx_xx_____x_x_x_x__.___x_xxx__x_x_xxxx_x__x(
                                            format
                                        )
                                        + __x_x_xxx_xxxx_xx__x__x_("É\u008Ehl{~'BBF\u0014#( !9\r\u001EJ_A", "{ÒÓÐ\u0007ye÷ðÁ\u001EE") +
                                        ___x_x_xxx_xxxxxxxxx___ +
                                        ___x_x_xxx_xxxxxxxxx___);

                                    inFormattedBlock = true;
                                }
                                else
                                {
                                    output.Append(___x_x_xxx_xxxxxxxxx___
                                        + __x_x_xxx_xxxx_xx__x__x_("~: 60E\u001F\u0007\u0003íí²±", "@ÁæYZ\u008Aß\u0090j®")
                                        + ____xxx_xx_____x_x_x_x__.__xx__xx__xx_xxxxx_xx__x(
                                            format
                                            )
                                        + __x_x_xxx_xxxx_xx__x__x_("", "") +
                                        ___x_x_xxx_xxxxxxxxx___ +
                                        ___x_x_xxx_xxxxxxxxx___);
                                }
                            }

                            output.Append(indent);

                            for (int i = 0; i < markerLength; i++)
                            {
                                output.Append(__x_x_xxx_xxxx_xx__x__x_("z", "á°².X"));
                            }

                            // These two styles replace the first two characters of content with a
                            // fixed prefix, so content must still hold at least two characters
                            // after the marker or Substring throws.
                            if (style == _x_x__xx____x_x_x_x__x__._x___x_x_x_xxxx____x)
                            {
                                content = __x_x_xxx_xxxx_xx__x__x_("\u0019\u001B\u0019i\rw", "")
                                    + content.Substring(2);
                            }
                            else if (style == _x_x__xx____x_x_x_x__x__._xxx_xx___xxx___x_x____)
                            {
                                content = __x_x_xxx_xxxx_xx__x__x_("\u00AD§ÕíÁ\u0083", "")
                                    + content.Substring(2);
                            }

                            content = ___xx__x_x__xx__x___xxx(content);
                        }

                        // Only non-block lines emit their processed content here.
                        if (block == null)
                        {
                            output.Append(content);
                        }

                        // A line gets closing output only when it is not flagged, matches neither
                        // line predicate and is not a quote.
                        if (!__xx_x__x___x_x___xx_x(lineIndex)
                            && !_x__xxx___x___xx____x_x_(lineIndex)
                            && !isQuote
                            && !____xxx_xx_____x_x_x_x__._x_xx_xxxxx_x__xxxxxxx(line)
                            )
                        {
                            if (format != __xxxx____x_xxx____x.Default)
                            {
                                output.Append(___x_x_xxx_xxxxxxxxx___ + ___x_x_xxx_xxxxxxxxx___
                                    + __x_x_xxx_xxxx_xx__x__x_("", "M{£e")
                                    + ___x_x_xxx_xxxxxxxxx___);
                            }
                            else
                            {
                                // A non-empty default-style line that is not flagged by either
                                // predicate ends with a separator when ___xxx__x_x_xx___xxxx_
                                // holds, and with a fixed string otherwise.
                                if (line.Length > 0 && !__xxxx_x_xxx_xx______x__(lineIndex) && !__xx_x_x_x___x__x____x(lineIndex)
                                    && style == default(_x_x__xx____x_x_x_x__x__)
                                    )
                                {
                                    if (____xxx_xx_____x_x_x_x__.___xxx__x_x_xx___xxxx_(line))
                                    {
                                        output.Append(___x_x_xxx_xxxxxxxxx___);
                                    }
                                    else
                                    {
                                        output.Append(__x_x_xxx_xxxx_xx__x__x_("\u008EÛ²ù", "RÔ\u000B\u0080F\u0014¬\n"));
                                    }
                                }

                                if (line.Length == 0 && __xxxx_x_xxx_xx______x__(lineIndex))
                                {
                                    output.Append(__x_x_xxx_xxxx_xx__x__x_("Ð\u0091\u0088<", "YY¢\u0097õ7"));
                                }
                            }

                            // Numbered entries embed the running listNumber and then advance it.
                            // For example, the third such line in one call gets 3.
                            if (__xx_x_x_x___x__x____x(lineIndex))
                            {
                                output.Append(__x_x_xxx_xxxx_xx__x__x_("", "!q\u001Cãñ\u00124î")
                                    + string.Format("{0}", listNumber)
                                    + __x_x_xxx_xxxx_xx__x__x_("", "\u00A0x'_\u009Bä¿\u0098¥"));

                                listNumber++;
                            }
                        }

                        if (block != null)
                        {
                            // The block writer receives the same replacements, so block text is
                            // treated consistently with ordinary lines.
                            _xxxx__x_x_xx_xx____xx(
                                output,
                                false,
                                line,
                                block,
                                replacements
                                );

                            if (inFormattedBlock)
                            {
                                output.Append(___x_x_xxx_xxxxxxxxx___ +
                                    __x_x_xxx_xxxx_xx__x__x_("", "ð\u0018ñç0Ô}\u009D]¤\u001DuOñ") +
                                    ___x_x_xxx_xxxxxxxxx___ +
                                    ___x_x_xxx_xxxxxxxxx___);
                            }
                            else
                            {
                                output.Append(___x_x_xxx_xxxxxxxxx___);
                            }

                            // Jumping to the block's last line lets the loop's increment resume
                            // after the block, so its inner lines are not processed again.
                            lineIndex = block.___xx__x_x_x_xxxxx_xxxx;
                        }

                        output.Append(___x_x_xxx_xxxxxxxxx___);

                        // A quote gets a trailing separator only when the following line is not
                        // flagged.
                        if (isQuote && !__xx_x__x___x_x___xx_x(lineIndex + 1))
                        {
                            output.Append(___x_x_xxx_xxxxxxxxx___);
                        }
                    }
                }

                return output.ToString();
            }
        }
    }
}
