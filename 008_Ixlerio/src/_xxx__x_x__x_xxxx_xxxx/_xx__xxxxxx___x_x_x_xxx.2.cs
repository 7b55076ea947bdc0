/*
 * Narrows a selection by moving its ends past unwanted characters, and serializes a range of
 * paragraphs into one string. The trimming method reads paragraph text through
 * ____x_xx_x____xxx__xxxx_ and moves positions with ___xxxxxx_xxx____xxx_x_x. It then snaps the
 * result and rebuilds a selection that keeps which end was the anchor. The export method walks the
 * paragraphs in order and appends each one's prefix, style wrapper, marker and body to one
 * StringBuilder, placing the separator __x___x_x_x_xxx_xx______ according to the state of
 * neighbouring paragraphs. Multi-paragraph blocks are written in one call, and the loop then jumps
 * past the block's paragraphs.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using System.Text.RegularExpressions;
using System.Text;
using SkiaSharp;

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx
{
    public partial class _xx__xxxxxx___x_x_x_xxx
    {
        /// <summary>
        /// Returns a new selection whose start is moved forward and whose end is moved backward
        /// past characters the flags ask to drop. For example, on "  hello, " with both flags, and
        /// if the predicates accept the spaces and the comma, start goes from offset 0 to 2 and end
        /// from 9 to 7, leaving "hello". When nothing would remain, the input selection is returned
        /// unchanged.
        /// </summary>
        public __x_x_xxxx___x_xx____xxx ________x___x_xx_xxx____(__x_x_xxxx___x_xx____xxx selection, bool trimWhitespace, bool trimPunctuation)
        {
            // An empty selection has nothing to trim, so it is returned as is.
            if (selection._xx_x_x_xx_xx_x___xx_ == selection._x_xxx__xx___xxxx__x__x)
            {
                return selection;
            }
            
            // Records whether the start position is the anchor, so the rebuilt selection can keep
            // the same direction.
            bool startIsAnchor = selection._xx_x_x_xx_xx_x___xx_ == selection.__x_______x__xxxx__xx_x_;
            // Tells a true range apart from a collapsed one; the two cases are rebuilt differently
            // at the end.
            bool isRange = selection._x__xxxx__xxx_xx____x_ != selection.__x__x____xxxxx___xxx;
            
            // Determine starting point while stepping forward
            __xx_x____xxxxxx_xx___x_ start = selection._xx_x_x_xx_xx_x___xx_;
            __xx_x____xxxxxx_xx___x_ end = selection._x_xxx__xx___xxxx__x__x;

            // Either position may hold the sentinel value; trimming is skipped in that case,
            // because stepping from it is not meaningful.
            if (start == __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x || end == __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x) {
                return selection;
            }
            // Stops at the first character that is kept, or when start reaches end.
            while (start < end) {
                string text = ____x_xx_x____xxx__xxxx_(start.__xx__xxx___x__x_x_____);
                // A start at or past the end of its paragraph's text has no character to test, so
                // it is stepped over as well; this is how the loop crosses paragraph boundaries.
                if (start._xx___x__x___x__x_x_____ < text.Length
                    && !(trimWhitespace && WelreLio._x__xx_________xxx___x_._x________xxx_xx_x_xx_x_.____xxxx_xxxxxxxxx_xxxx_(text[start._xx___x__x___x__x_x_____]))
                    && !(trimPunctuation && WelreLio._x__xx_________xxx___x_._x________xxx_xx_x_xx_x_._____x_____xx__x_x_x__x_(text[start._xx___x__x___x__x_x_____]))) {
                    break;
                }
                // Steps one position forward. The same helper is called with -1 for the backward
                // pass.
                start = ___xxxxxx_xxx____xxx_x_x(start, 1, true);
            }

            // The whole selection consisted of trimmed characters, so the original is kept rather
            // than returning an empty or inverted range.
            if (start >= end) {
                return selection;
            }

            // Determine ends point while stepping backward
            while (end > start) {
                // The end position points just past its character, so the backward pass tests the
                // character before the offset.
                string endText = ____x_xx_x____xxx__xxxx_(end.__xx__xxx___x__x_x_____);
                // An end at offset 0 has no preceding character in its paragraph and is stepped
                // back into the previous one.
                if (end._xx___x__x___x__x_x_____ > 0
                    && !(trimWhitespace && WelreLio._x__xx_________xxx___x_._x________xxx_xx_x_xx_x_.____xxxx_xxxxxxxxx_xxxx_(endText[end._xx___x__x___x__x_x_____ - 1]))
                    && !(trimPunctuation && WelreLio._x__xx_________xxx___x_._x________xxx_xx_x_xx_x_._____x_____xx__x_x_x__x_(endText[end._xx___x__x___x__x_x_____ - 1]))) {
                    break;
                }
                end = ___xxxxxx_xxx____xxx_x_x(end, -1, true);
            }

            // Guards the backward pass in the same way as the forward one; a selection that
            // collapsed is not returned.
            if (end <= start) {
                return selection;
            }
            // Each end is snapped in its own direction after trimming, which can move it slightly
            // outward from the trimmed character.
            start = _xx_x_xx_xx_x_x_xxxxx_x(start, SnapMode.__x____x____xx__x__x_x__, false, false, false, false);
            end = _xx_x_xx_xx_x_x_xxxxx_x(end, SnapMode.__x___xxxx_x_xxxxxxxx_, false, false, false, false);
            
            _xx___xx_xxx____x___ updated_sel_range = new _xx___xx_xxx____x___();
            // The anchor stays on the same side it was on originally, start or end.
            updated_sel_range.__x___x_x_x_x_xx____x_ = startIsAnchor ? start : end;
            // For a range, both bounds become the trimmed start and end; the two fields set below
            // are otherwise set to the non-anchor end.
            if (isRange)
            {
                updated_sel_range._x___xx_x_xx_xx__x_x____ = start;
                updated_sel_range._xxx___xxx__x___x_x____ = end;
            }
            else
            {
                // For a collapsed selection, both fields are set to the end opposite the anchor,
                // that is, end if the start was the anchor and start otherwise.
                updated_sel_range._x___xx_x_xx_xx__x_x____ = updated_sel_range._xxx___xxx__x___x_x____ = startIsAnchor 
                                                             ? end : start;
            }
            return new __x_x_xxxx___x_xx____xxx(updated_sel_range);
        }

        /// <summary>
        /// Builds an attribute fragment from a name and a formatted color; a null color yields an
        /// empty string, so the caller can concatenate the result without a check.
        /// </summary>
        private string _x_x_xx__x__x___x__x_Attribute(string name, SKColor? color)
        {
            if (color.HasValue)
                return name + __xx_x__xx___xxx__xx_x("Ð", "\u0013C7c\u0008yÙ_:ÖÆË") + WelreLio._x__xx_________xxx___x_._xxx__x_xx____x_xx_x__xx._xxx_xxx___xxx_xxx_x____(color.Value) 
                    + __xx_x__xx___xxx__xx_x("$", "\rÊ³\u0093#ï£\u000F");
            return "";
        }

        /// <summary>
        /// Serializes paragraphs firstParagraph through lastParagraph inclusive. Optional
        /// replacements are applied to each non-excluded paragraph's text in dictionary order
        /// before word patterns are matched.
        /// </summary>
        public string _____x_xxx__x_x__x___x__(int firstParagraph, int lastParagraph, Dictionary<string, string> replacements = null)
        {
            // The block finder is disposable and is shared by every paragraph in the loop, so it
            // is created once around the whole export.
            using (Ixlerio.__xxxxxx_x_xx_x___x_xxx._xx_x_x______xxx_xx_xxxx blockFinder = new Ixlerio.__xxxxxx_x_xx_x___x_xxx._xx_x_x______xxx_xx_xxxx(null, this))
            {
                StringBuilder builder = new StringBuilder();
                // Counts numbered items across the whole export; it is never reset between
                // paragraphs.
                int itemNumber = 1;

                // The loop variable is also reassigned inside the body when a block is written, so
                // the for-increment then continues after the block.
                for (int paragraph = firstParagraph; paragraph <= lastParagraph; paragraph++)
                {
                    // Paragraph text goes through two transforms; a null result from the second
                    // one drops the paragraph entirely, including its separators.
                    string line = ___xxxx__xx__xxx_x_x_x_(____x_xx_x____xxx__xxxx_(paragraph), paragraph);
                    line = ___xxx_xxxx_x__xxxx(line);
                    if (line == null) continue;
                    // A non-null block means this paragraph begins a structure that spans several
                    // paragraphs and is written by a separate routine below.
                    Ixlerio.__xxxxxx_x_xx_x___x_xxx._x_x_x_____xx_x_x_x__x block = blockFinder.__xx_xx_xxxxx___xx___xxx(paragraph);
                    if (block != null)
                    {
                        builder.Append(__x___x_x_x_xxx_xx______);
                    }
                    // Paragraphs for which this predicate holds skip replacements, word wrapping
                    // and marker parsing; only their separators are written.
                    if (!____x_xxxxxxx___x____x__(paragraph))
                    {
                        if (replacements != null)
                        {
                            foreach (var replacement in replacements)
                            {
                                line = line.Replace(replacement.Key, replacement.Value);
                            }
                        }

                        bool wordsChanged = false;

                        // The three patterns are first tested on the whole line so the
                        // word-by-word pass runs only when at least one of them can match.
                        MatchCollection firstMatches = __x___xx_x_x_xxx__x_xxx._x__x_xx_x____xxx_xxx__.Matches(line);
                        MatchCollection secondMatches = __x___xx_x_x_xxx__x_xxx.__x_____xx_x___x_xx__x_x.Matches(line);
                        MatchCollection thirdMatches = __x___xx_x_x_xxx__x_xxx.__x_x_xx__xx__x___x_xx_x.Matches(line);
                        if ((firstMatches.Count > 0 || secondMatches.Count > 0 || thirdMatches.Count > 0))
                        {
                            // Words are split on single spaces only, so other whitespace stays
                            // inside a word.
                            string[] words = line.Split(' ');
                            for (int w = 0; w < words.Length; w++)
                            {
                                // Patterns are tested on the normalized word, but the result is
                                // written by replacing that form inside the raw word, so the raw
                                // word's other characters stay in place.
                                string word = _xxxxx_x___xx___xx_____x.___x__xxx___xx_xx_xx__x_(words[w]);
                                string source = words[w];
                                // Each check rebuilds words[w] from the unmodified source, so when
                                // more than one pattern matches the same word, only the last one's
                                // wrapping is kept.
                                if (__x___xx_x_x_xxx__x_xxx.__xx______xxxxx____xxxx(__x___xx_x_x_xxx__x_xxx._x__x_xx_x____xxx_xxx__, word))
                                {
                                    words[w] = source.Replace(word, __xx_x__xx___xxx__xx_x("ú", "på\u0094¶ï\u0094é") + word + __xx_x__xx___xxx__xx_x("ñ\u009B", "xÝ\u008DÈâu") + word
                                                + __xx_x__xx___xxx__xx_x("ù", "öW\u001De\u009EÙw"));
                                    wordsChanged = true;
                                }

                                if (__x___xx_x_x_xxx__x_xxx.__xx______xxxxx____xxxx(__x___xx_x_x_xxx__x_xxx.__x_____xx_x___x_xx__x_x, word))
                                {
                                    words[w] = source.Replace(word, __xx_x__xx___xxx__xx_x("Z", "\u00A0\"Lñ\u0004\u0012IÈÎ)\u001B\u0089îO") + word 
                                                + __xx_x__xx___xxx__xx_x("Á\u008BÇÐÑÓ²¢î", "çì©\u001E´\u0081|") + word 
                                                + __xx_x__xx___xxx__xx_x("ä", "WA@ô\u0004Å\u008D³"));
                                    wordsChanged = true;
                                }

                                if (__x___xx_x_x_xxx__x_xxx.__xx______xxxxx____xxxx(__x___xx_x_x_xxx__x_xxx.__x_x_xx__xx__x___x_xx_x, word))
                                {
                                    words[w] = source.Replace(word, __xx_x__xx___xxx__xx_x(" ", "=³P:y\u001F¥É") + word + __xx_x__xx___xxx__xx_x("", "û0¾ö") + word 
                                                + __xx_x__xx___xxx__xx_x("M", "¥Á5Ç\u001Am®Äó"));
                                    wordsChanged = true;
                                }
                            }
                            // The line is rebuilt only if a word changed. Each part is followed by
                            // the suffix, including the last one, so the rebuilt line does not
                            // keep the original single spaces.
                            if (wordsChanged)
                            {
                                line = "";
                                foreach (string part in words)
                                {
                                    line += part + __xx_x__xx___xxx__xx_x("¼", "\u0013~L¾MDÖp\u0008¢HHH\u0004");
                                }
                            }
                        }
                    }

                    string rest = "";
                    // For block paragraphs, rest stays empty and the body is written later by the
                    // block routine, not here.
                    if (block == null)
                    {
                        rest = line;
                    }
                    _x__x__xxxxxx_x__xxxx___ lineStyle = _x__x__xxxxxx_x__xxxx___.Default;
                    ___xx_____x_x__x___xxxx_ markerKind = ___xx_____x_x__x___xxxx_._x__x___x___xx_xx__xxx_x;
                    // The prefix test ignores case. A tagged line gets extra separators before and
                    // after it, unless the neighbouring paragraph is excluded by the same
                    // predicate as above.
                    bool startsWithTag = line.StartsWith(__xx_x__xx___xxx__xx_x("\u001Eåì", ""), StringComparison.OrdinalIgnoreCase);
                    if (startsWithTag && !____x_xxxxxxx___x____x__(paragraph - 1))
                    {
                        builder.Append(__x___x_x_x_xxx_xx______);
                    }

                    bool styleOpened = false;
                    if (!____x_xxxxxxx___x____x__(paragraph))
                    {
                        // Splits off a leading part of the line; prefix is computed as whatever
                        // this call consumed, so it relies on rest being a suffix of line.
                        _xxxxx_x___xx___xx_____x._xxx___x_xx_xxxxx_x___x(line, out rest);

                        string prefix = line.Substring(0, line.Length - rest.Length);

                        lineStyle = _xxxxx_x___xx___xx_____x._x__xxxxxx_xxx__xx__x_x_(rest, out rest);
                        int markerLength;
                        markerKind = _xxxxx_x___xx___xx_____x._x_x__xxxx_x_x___x_xx(rest, out markerLength);
                        // The marker is removed from rest here and written back below as
                        // markerLength repeated characters.
                        rest = rest.Substring(markerLength);

                        // Unless the paragraph passes this check, an extra separator goes in front
                        // when either the remaining text or the full line passes the tests used
                        // here.
                        if (!_xx_______xx_x_xxx__x__(paragraph))
                        {
                            if (_xxxxx_x___xx___xx_____x.__xxx_xx_x_x_xx__xxx____(rest) || _xxxxx_x___xx___xx_____x._x_____xxxxx_xxx____x_(line))
                            {
                                builder.Append(__x___x_x_x_xxx_xx______);
                            }
                        }

                        // A non-default style opens a wrapper. Only the block branch sets
                        // styleOpened, so only blocks get the matching closing text after the
                        // block routine; plain lines are closed in the trailing section below.
                        if (lineStyle != _x__x__xxxxxx_x__xxxx___.Default)
                        {
                            if (block != null)
                            {
                                builder.Append(__x___x_x_x_xxx_xx______ + __xx_x__xx___xxx__xx_x("", "^gCä=\u007FKÎ") + _xxxxx_x___xx___xx_____x.___xx_x____xxx___xx_x___(lineStyle)
                                                   + __xx_x__xx___xxx__xx_x("", "uÃù\u0081õÇn¼®oÂ×") + __x___x_x_x_xxx_xx______ + __x___x_x_x_xxx_xx______);
                                styleOpened = true;
                            }
                            else
                            {
                                builder.Append(__x___x_x_x_xxx_xx______ + __xx_x__xx___xxx__xx_x("", "¹³á^\u009E½o") + _xxxxx_x___xx___xx_____x._x_xxxx_xx__x_xx__x____x(lineStyle)
                                                                                        + __xx_x__xx___xxx__xx_x("\u008AÔÖµ¹ù¨\u0096\u0090\u009C\u0092ÓvbgrV@_Y\u0004,\" 3\u0005\rTQC", "¢þ_°zß\u0084@\u0007") 
                                                                                        + __x___x_x_x_xxx_xx______ + __x___x_x_x_xxx_xx______);
                            }
                        }

                        // The prefix is written unchanged, before the marker characters and the
                        // body.
                        builder.Append(prefix);

                        for (int k = 0; k < markerLength; k++)
                        {
                            builder.Append(__xx_x__xx___xxx__xx_x("\u0018", "}êÖÑÌÇ"));
                        }

                        // For these two marker kinds, the first two characters of rest are
                        // replaced with fixed text, which assumes rest holds at least two
                        // characters.
                        if (markerKind == ___xx_____x_x__x___xxxx_._x___xxx_x_____xx__x__x)
                        {
                            rest = __xx_x__xx___xxx__xx_x("ÃÕ§$V2", "") + rest.Substring(2);
                        }
                        else if (markerKind == ___xx_____x_x__x___xxxx_
                                     ._xxx__x_x_xxx__xx__x___)
                        {
                            rest = __xx_x__xx___xxx__xx_x("\u000C\u0008tN`d", "XR'Oxd") + rest.Substring(2);
                        }
                        // The body receives one more transform after marker handling and before it
                        // is appended.
                        rest = _xx__x_x_xxx_____xxx(rest);
                    }

                    if (block == null)
                    {
                        builder.Append(rest);
                    }
                    // Trailing text is added only for ordinary lines: not excluded, not passing
                    // the second paragraph check, not tagged and not passing the line test.
                    if (!____x_xxxxxxx___x____x__(paragraph) 
                        && !_____xx____x______x__x_x(paragraph) 
                        && !startsWithTag 
                        && !_xxxxx_x___xx___xx_____x._xx__xx_xxx_xx____x_xxxx(line))
                    {
                        if (lineStyle != _x__x__xxxxxx_x__xxxx___.Default)
                        {
                            builder.Append(__x___x_x_x_xxx_xx______ + __x___x_x_x_xxx_xx______ + __xx_x__xx___xxx__xx_x("JR÷ûó÷\u009E", "F¸Æ°ÊFÈ\nÓ") 
                                                           + __x___x_x_x_xxx_xx______);
                        }
                        else
                        {
                            // A non-empty line with no marker and neither paragraph property gets
                            // either a plain separator or fixed text, depending on the same line
                            // test used for the leading separator.
                            if (line.Length > 0 && !__x__xx_x__x_x__xxx____(paragraph) && !_xx____xxx__x__x_x_x_xxx(paragraph) && markerKind == default(___xx_____x_x__x___xxxx_))
                            {
                                if (_xxxxx_x___xx___xx_____x._x_____xxxxx_xxx____x_(line))
                                {
                                    builder.Append(__x___x_x_x_xxx_xx______);
                                }
                                else
                                {
                                    builder.Append(__xx_x__xx___xxx__xx_x("\u0001&9l", "¾jx\u009BkT"));
                                }
                            }
                            // An empty line is written only as the fixed text appended here, and
                            // only when the paragraph has this property.
                            if (line.Length == 0 && __x__xx_x__x_x__xxx____(paragraph))
                            {
                                builder.Append(__xx_x__xx___xxx__xx_x("7pk\u001E", "¨Öf%\u0092i5À{¯\u0098"));
                            }
                        }

                        // Numbered paragraphs append the current count and advance it, so
                        // numbering runs across the whole export in paragraph order.
                        if (_xx____xxx__x__x_x_x_xxx(paragraph))
                        {
                            builder.Append(__xx_x__xx___xxx__xx_x("", "*T\u0015\r4\u0098") + itemNumber + __xx_x__xx___xxx__xx_x("«®«±Ä\u0092", "\u0097¸%\u0014öúÈ"));
                            itemNumber++;
                        }
                    }
                    if (block != null)
                    {
                        // The block routine writes the block's content into the same builder,
                        // using the processed line and the same replacements.
                        _____xx___xxx__xx_x___xx(builder, false, null, line, block, replacements, null, null, 
                                default(int?));
                        if (styleOpened)
                        {
                            builder.Append(__x___x_x_x_xxx_xx______ + __xx_x__xx___xxx__xx_x("4 rtR\u0015", "ü\u009Da\u000C»µ\u0004") + __x___x_x_x_xxx_xx______ + __x___x_x_x_xxx_xx______);
                        }
                        else
                        {
                            builder.Append(__x___x_x_x_xxx_xx______);
                        }
                        // Moves the loop to the block's stored paragraph index, so the paragraphs
                        // the block covered are not written a second time.
                        paragraph = block.__x_x__xxx___x___xx_xx;
                    }
                    builder.Append(__x___x_x_x_xxx_xx______);
                    // Closes a tagged line with one more separator unless the next paragraph is
                    // excluded; after a block, paragraph + 1 refers to the paragraph after the
                    // block.
                    if (startsWithTag && !____x_xxxxxxx___x____x__(paragraph + 1))
                    {
                        builder.Append(__x___x_x_x_xxx_xx______);
                    }
                }
                return builder.ToString();
            }
        }
    }
}
