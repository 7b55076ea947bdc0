/*
 * Turns paragraph styles, selections and runs of paragraphs into output text. Style values map to
 * fixed marker strings, and selection ranges are shrunk past whitespace or punctuation at either
 * end. The rendering method walks the paragraphs in order and asks a block finder whether each one
 * opens a block. It splits off each line's prefix and list marker, wraps words matched by three
 * patterns, and hands whole blocks to __xxx_xx__xx____xx_xxx before skipping past them. All
 * literal output comes from __xxxxx_x__x_x__x_x_xx_, and _xxxx__xx_xxx__xx____xxx is the separator
 * appended between pieces.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using ReverseMarkdown;

namespace Ixlerio._xxxxx_____x_x_x_xx_____ {
    public partial class _x__xx_______x_x______xx {
        private string __x__x__xxxxxxx___x_xx__(__x__xxxxx___x___xxx_xx_ style, out string extraBefore, out string extraAfter) {
            extraBefore = null;
            extraAfter = null;
            switch (style) {
                case __x__xxxxx___x___xxx_xx_.Normal:
                    return __xxxxx_x__x_x__x_x_xx_("^", "'±\u0088ÌPzX\u0086ÍC'UÄ»áv");
                case __x__xxxxx___x___xxx_xx_.BulletUnordered:
                case __x__xxxxx___x___xxx_xx_.BulletOrdered:
                    return __xxxxx_x__x_x__x_x_xx_("Ñ\u00AD", "");
                case __x__xxxxx___x___xxx_xx_.BulletTodo:
                    extraBefore = __xxxxx_x__x_x__x_x_xx_("§¤\u00A0£§È\u0080\u009A", "");
                    extraAfter = __xxxxx_x__x_x__x_x_xx_("ÕÇËÙ", "w=[\u0091\u008C");
                    return __xxxxx_x__x_x__x_x_xx_("';", "");
                case __x__xxxxx___x___xxx_xx_.BulletDone:
                    extraBefore = __xxxxx_x__x_x__x_x_xx_("j{mPR\u001FU)", "ÎÃA;\u007F¦ìâÐKD¸");
                    extraAfter = __xxxxx_x__x_x__x_x_xx_("¯½·\u0085", "");
                    return __xxxxx_x__x_x__x_x_xx_("6\u0008", "");
                case __x__xxxxx___x___xxx_xx_.H1:
                case __x__xxxxx___x___xxx_xx_.H2:
                case __x__xxxxx___x___xxx_xx_.H3:
                case __x__xxxxx___x___xxx_xx_.H4:
                case __x__xxxxx___x___xxx_xx_.H5:
                case __x__xxxxx___x___xxx_xx_.H6:
                    // The heading digit comes from the style's offset from H1 added to the
                    // character '1', so a style two steps above H1 yields '3'; this depends on H1
                    // through H6 being declared in that order.
                    return __xxxxx_x__x_x__x_x_xx_("é", "") + ((Char)((Int32)style - (Int32)__x__xxxxx___x___xxx_xx_.H1 + '1')).ToString();
                case __x__xxxxx___x___xxx_xx_.HR:
                    return __xxxxx_x__x_x__x_x_xx_("(5", "Hg\t\u0087bý2§9\u0017");
                default:
                    throw new Exception(__xxxxx_x__x_x__x_x_xx_("^", ""));
            }
        }
        private __x__xxxxx___x___xxx_xx_? ____xx__x___xxxx__xx_x(__x__xxxxx___x___xxx_xx_ style) {
            switch (style) {
                case __x__xxxxx___x___xxx_xx_.BulletUnordered:
                case __x__xxxxx___x___xxx_xx_.BulletOrdered:
                    return style;
                case __x__xxxxx___x___xxx_xx_.BulletTodo:
                case __x__xxxxx___x___xxx_xx_.BulletDone:
                    return __x__xxxxx___x___xxx_xx_.BulletTodo;
                default:
                    return null;
            }
        }
        public string ___xx_xxx_______xx_xxx_(__x__xxxxx___x___xxx_xx_ listStyle, string paragraphText = null) {
            switch (listStyle) {
                case __x__xxxxx___x___xxx_xx_.BulletUnordered:
                case __x__xxxxx___x___xxx_xx_.BulletTodo:
                case __x__xxxxx___x___xxx_xx_.BulletDone:
                    return __xxxxx_x__x_x__x_x_xx_("\r\u0013", "");
                case __x__xxxxx___x___xxx_xx_.BulletOrdered:
                    String startAttribute = "";
                    if (paragraphText != null) {
                        Int32 level;
                        Int32 startNumber;
                        Int32 indent;
                        String remainder;
                        // Only startNumber is used from this parse. A paragraph parsed as starting
                        // at 4 makes startAttribute wrap the text "4" between two fixed pieces.
                        _________x_xx_xx_x____x_._x_xxxx__x_xxx__x_xx_x_(paragraphText, out level, out startNumber, out indent, out remainder);
                        if (startNumber != 1) {
                            startAttribute = __xxxxx_x__x_x__x_x_xx_("L\0\u000Eàúû«¿", "<Âi\u0004Ö%Ù") + String.Format("{0}", startNumber) + __xxxxx_x__x_x__x_x_xx_("\u009D", "\u0084·\u009AèT1ç¤¹");
                        }
                    }
                    return __xxxxx_x__x_x__x_x_xx_("+'", "¹'/4ÝOË®n") + startAttribute;
            }
            throw new Exception(__xxxxx_x__x_x__x_x_xx_("ãêáùÇ¿Ý·Ì¶¿Ðûïõ", "\u00902ô¸y"));
        }
        /// <summary>
        /// Shrinks a range inward past characters that the two flags select, then rebuilds a
        /// selection that keeps the side the caret was on and whether the range was extended. An
        /// empty range, a range with a sentinel bound, or a range that would trim to nothing comes
        /// back unchanged rather than emptied.
        /// </summary>
        public _xx__xx_x__x__xx_xx___xx ___xxxx__xxxx_xx_xxx_x__(_xx__xx_x__x__xx_xx___xx range, Boolean trimWhitespace, Boolean trimPunctuation) {
            if (range.___xxxxxx___x___xx__x_x_ == range.__x_x_xxx_x_xxx__x_x_) {
                return range;
            }
            Boolean caretAtStart = range.___xxxxxx___x___xx__x_x_ == range._x____x_xxxxx__xx_x__x_;
            Boolean isExtended = range.____xx__x_xx____xx_xx___ != range.__x__x_x_x___xxxxx____xx;
            __xxx__xx______x_____ start = range.___xxxxxx___x___xx__x_x_;
            __xxx__xx______x_____ end = range.__x_x_xxx_x_xxx__x_x_;
            if (start == __xxx__xx______x_____._x_xx_x___x__xx_x_xx__x_ || end == __xxx__xx______x_____._x_xx_x___x__xx_x_xx__x_) {
                return range;
            }
            // Start moves forward one position at a time. It stops only on a character inside the
            // paragraph text that neither enabled test rejects. An offset at or past the end of
            // its paragraph never stops the loop, so trimming can cross into the next paragraph.
            while (start < end) {
                String startText = _xx_____xxx_x_x_x_x____x(start.___xxxxxxxx__xx__xx__x__);
                if (start.___x_x___xx_x_xxxxxx__x_ < startText.Length && (!trimWhitespace || !WelreLio.__xxxxxxx_xx_x_x_xxx_x__.____xx_x_xxx_xxxxxxxx_x_._____x__x___xx__xx_xx___(startText[start.___x_x___xx_x_xxxxxx__x_])) && (!trimPunctuation || !WelreLio.__xxxxxxx_xx_x_x_xxx_x__.____xx_x_xxx_xxxxxxxx_x_._x___xx_xxx__xx_x__x_(startText[start.___x_x___xx_x_xxxxxx__x_]))) {
                    break;
                }
                start = _x___x_x__x_xxx_xx(start, 1, true);
            }
            // Everything between the bounds was trimmable, so the original range is kept instead
            // of returning a collapsed one.
            if (start >= end) {
                return range;
            }
            // Mirrors the start loop but tests the character just before end, because end is
            // exclusive. An offset of 0 keeps stepping back into the previous paragraph.
            while (end > start) {
                String endText = _xx_____xxx_x_x_x_x____x(end.___xxxxxxxx__xx__xx__x__);
                if (end.___x_x___xx_x_xxxxxx__x_ > 0 && (!trimWhitespace || !WelreLio.__xxxxxxx_xx_x_x_xxx_x__.____xx_x_xxx_xxxxxxxx_x_._____x__x___xx__xx_xx___(endText[end.___x_x___xx_x_xxxxxx__x_ - 1])) && (!trimPunctuation || !WelreLio.__xxxxxxx_xx_x_x_xxx_x__.____xx_x_xxx_xxxxxxxx_x_._x___xx_xxx__xx_x__x_(endText[end.___x_x___xx_x_xxxxxx__x_ - 1]))) {
                    break;
                }
                end = _x___x_x__x_xxx_xx(end, -1, true);
            }
            if (end <= start) {
                return range;
            }
            // After trimming, the two bounds are adjusted with different values from
            // _x________x_x__xxxxx_xxx, one for the start and one for the end, and all four flags
            // off.
            start = _x_xxx_xxxxx_x___xx_xxxx(start, _x________x_x__xxxxx_xxx._xx_xxx_______xxx___x, false, false, false, false);
            end = _x_xxx_xxxxx_x___xx_xxxx(end, _x________x_x__xxxxx_xxx._xxxx_____x__x_x_xx____, false, false, false, false);
            _____xx__xx_xx__xx_x__x_ selection = new _____xx__xx_xx__xx_x__x_();
            selection.____x__xxx_x__xx_xxxxxx_ = caretAtStart ? start : end;
            // When extended, the two anchor fields take the trimmed bounds. Otherwise both get the
            // same single position, so no extension is recorded.
            if (isExtended) {
                selection.____x__x_x___x_x___x____ = start;
                selection.___xxx__x_x__xxxxx_x_xx = end;
            } else {
                selection.____x__x_x___x_x___x____ = selection.___xxx__x_x__xxxxx_x_xx = caretAtStart ? end : start;
            }
            return new _xx__xx_x__x__xx_xx___xx(selection);
        }
        /// <summary>
        /// A null color yields an empty string, so callers can concatenate the result
        /// unconditionally. Otherwise the result is the attribute name, a fixed separator, the
        /// formatted color and a closing piece.
        /// </summary>
        private string __x_____xx_x__xxx_x___xxAttribute(string attributeName, SkiaSharp.SKColor? color) {
            return color == null ? "" : attributeName + __xxxxx_x__x_x__x_x_xx_("\u009E", "2CþJàG\u008EB") + WelreLio.__xxxxxxx_xx_x_x_xxx_x__._xxx__xx_x_x__xxx______.____x__xx_____x_x___x__x(color.Value) + __xxxxx_x__x_x__x_x_xx_("J", "");
        }
        /// <summary>
        /// Renders paragraphs firstParagraph through lastParagraph inclusive into one string.
        /// replacements, when given, are applied to each non-excluded line before pattern matching.
        /// The block finder is disposed when rendering ends.
        /// </summary>
        public string __xx___xxxxxx___x_(int firstParagraph, int lastParagraph, Dictionary<string, string> replacements = null) {
            using (Ixlerio._x_xx_x____x_x_x_xx__xx._x_xx_xxxxx_x___xxx_x___ blockFinder = new Ixlerio._x_xx_x____x_x_x_xx__xx._x_xx_xxxxx_x___xxx_x___(null, this)) {
                StringBuilder builder = new StringBuilder();
                var number = 1;
                // number counts paragraphs that take a numbered suffix, starting at 1. blockStyled
                // is set when a styled block is opened and is not cleared inside the loop.
                var blockStyled = false;
                for (Int32 paragraph = firstParagraph; paragraph <= lastParagraph; paragraph++) {
                    String line = __xxx_xx_xx___x_xx__(_xx_____xxx_x_x_x_x____x(paragraph), paragraph);
                    line = _x___xx__xx_x__xx___x_x_(line);
                    // A null line after both transformations skips the paragraph entirely, with no
                    // separator added.
                    if (line != null) {
                        Ixlerio._x_xx_x____x_x_x_xx__xx._xx___xxxx_x_xx__x__x__x block = blockFinder.__x_xxxx_x__xx_xxxxxx(paragraph);
                        if (block != null) {
                            builder.Append(_xxxx__xx_xxx__xx____xxx);
                        }
                        if (!_x____xxxx__xxx_x_x_x_(paragraph)) {
                            if (replacements != null) {
                                // Replacements run one after another in dictionary enumeration
                                // order, so a later key can match text produced by an earlier
                                // value.
                                foreach (KeyValuePair<string, string> replacement in replacements) {
                                    line = line.Replace(replacement.Key, replacement.Value);
                                }
                            }
                            Boolean linked = false;
                            MatchCollection firstMatches = __x_xx_x__x_xx____x___._x___xx_x_xxxx_xxx_x__xx.Matches(line);
                            MatchCollection secondMatches = __x_xx_x__x_xx____x___._x___xxx__x__x_xxx_xxx_.Matches(line);
                            MatchCollection thirdMatches = __x_xx_x__x_xx____x___.__x_xx____x__x_xxx_xx__x.Matches(line);
                            // The line is only split and rebuilt when at least one of the three
                            // patterns matches somewhere in it; otherwise its spacing is left
                            // exactly as is.
                            if (firstMatches.Count > 0 || secondMatches.Count > 0 || thirdMatches.Count > 0) {
                                String[] words = line.Split(' ');
                                for (Int32 i = 0; i < words.Length; i++) {
                                    String word = _________x_xx_xx_x____x_.__x_x___x__xx__xx_xx__x(words[i]);
                                    String source = words[i];
                                    // Each pattern test rewrites words[i] starting from the
                                    // original word, so when several patterns match one word, the
                                    // last matching one determines the result. The cleaned word
                                    // appears twice in the rewritten form.
                                    if (__x_xx_x__x_xx____x___.__x_x___xxxx__x_xx_x_x(__x_xx_x__x_xx____x___._x___xx_x_xxxx_xxx_x__xx, word)) {
                                        words[i] = source.Replace(word, __xxxxx_x__x_x__x_x_xx_("\u0006", "E®Ñ\u0097Úa\\D¦") + word + __xxxxx_x__x_x__x_x_xx_("\u0087É", "\u0017¶\u00AD_ª<\u0087sC¶:°\u0088") + word + __xxxxx_x__x_x__x_x_xx_("!", "à¤d\u001E\u001E"));
                                        linked = true;
                                    }
                                    if (__x_xx_x__x_xx____x___.__x_x___xxxx__x_xx_x_x(__x_xx_x__x_xx____x___._x___xxx__x__x_xxx_xxx_, word)) {
                                        words[i] = source.Replace(word, __xxxxx_x__x_x__x_x_xx_("b", "") + word + __xxxxx_x__x_x__x_x_xx_("Y#\u007FxIKZZ\u0006", "\"zÒ\u0094 Ã") + word + __xxxxx_x__x_x__x_x_xx_("%", ""));
                                        linked = true;
                                    }
                                    if (__x_xx_x__x_xx____x___.__x_x___xxxx__x_xx_x_x(__x_xx_x__x_xx____x___.__x_xx____x__x_xxx_xx__x, word)) {
                                        words[i] = source.Replace(word, __xxxxx_x__x_x__x_x_xx_("\u0005", "") + word + __xxxxx_x__x_x__x_x_xx_("Î²ÕÍÃ\u008C", "8+gÈ¿R\u0006\u001Dk") + word + __xxxxx_x__x_x__x_x_xx_("R", ",{zYB¥\u00063"));
                                        linked = true;
                                    }
                                }
                                if (linked) {
                                    line = "";
                                    // Rejoins the words with a fixed piece appended after every
                                    // word, including the last, instead of the single spaces the
                                    // split removed.
                                    foreach (String part in words) {
                                        line = line + part + __xxxxx_x__x_x__x_x_xx_("R", "ù®uTù§ïm+£Ô\u0015");
                                    }
                                }
                            }
                        }
                        var text = "";
                        if (block == null) {
                            text = line;
                        }
                        _xxx_xx_xxxx_xxx_xxxx_x blockStyle = _xxx_xx_xxxx_xxx_xxxx_x.Default;
                        ___xx_x__xxxx_x_x_x_x_x markerKind = ___xx_x__xxxx_x_x_x_x_x._____xxx____xx_x___xxx_x;
                        // Lines that start with this prefix, compared case-insensitively, are kept
                        // apart from their neighbours by a separator before and after, unless the
                        // neighbouring paragraph passes _x____xxxx__xxx_x_x_x_.
                        Boolean startsWithPrefix = line.StartsWith(__xxxxx_x__x_x__x_x_xx_("\u0095\u009Cd", "«qcusKÃ·-\u008D"), System.StringComparison.OrdinalIgnoreCase);
                        if (startsWithPrefix && !_x____xxxx__xxx_x_x_x_(paragraph - 1)) {
                            builder.Append(_xxxx__xx_xxx__xx____xxx);
                        }
                        if (!_x____xxxx__xxx_x_x_x_(paragraph)) {
                            _________x_xx_xx_x____x_.___xxxxxx__xx__x_x____xx(line, out text);
                            // The prefix is whatever the splitter removed from the front, so that
                            // helper must return a suffix of line; a longer or unrelated text
                            // would make this length negative and throw.
                            String prefix = line.Substring(0, line.Length - text.Length);
                            blockStyle = _________x_xx_xx_x____x_.__x___xxx_x___xxxx_x_x__(text, out text);
                            Int32 markerLength;
                            markerKind = _________x_xx_xx_x____x_.__xx_x_xx_x_x__x__x_x_x_(text, out markerLength);
                            // The marker is cut from the text but is written back below as
                            // markerLength copies of a fixed piece, so the output keeps the
                            // marker's width.
                            text = text.Substring(markerLength);
                            if (!_x_xx___xx_________xx_xx(paragraph)) {
                                if (_________x_xx_xx_x____x_._x_x_______x_xxx_x(text) || _________x_xx_xx_x____x_._x___x___x_x_x__xx_____(line)) {
                                    builder.Append(_xxxx__xx_xxx__xx____xxx);
                                }
                            }
                            if (blockStyle != _xxx_xx_xxxx_xxx_xxxx_x.Default) {
                                if (block != null) {
                                    // Inside a block, the style label comes from
                                    // _xx_x____x__x_x_xx_____ and blockStyled is set so the
                                    // block's closing text is written later. Outside a block, a
                                    // different label helper and a self-contained opening are
                                    // used.
                                    builder.Append(_xxxx__xx_xxx__xx____xxx + __xxxxx_x__x_x__x_x_xx_("3rtR\u000BAM9++h{", "Nö\u00945%") + _________x_xx_xx_x____x_._xx_x____x__x_x_xx_____(blockStyle) + __xxxxx_x__x_x__x_x_xx_("", "Ôðïp\u00AD") + _xxxx__xx_xxx__xx____xxx + _xxxx__xx_xxx__xx____xxx);
                                    blockStyled = true;
                                } else {
                                    builder.Append(_xxxx__xx_xxx__xx____xxx + __xxxxx_x__x_x__x_x_xx_("¤ìÖÌÚ\u009B±½©»»ØË", "#3\u0088¹yX<OhÅ") + _________x_xx_xx_x____x_.____________x_x__xx__(blockStyle) + __xxxxx_x__x_x__x_x_xx_("\u000EP*9%u,\u0012\u0014\u0018\u001E¯ùÿä÷ÑÅÜÔû¡¡¥´\u0080\u008EÉÞ?", "?¶Øf1LÌä") + _xxxx__xx_xxx__xx____xxx + _xxxx__xx_xxx__xx____xxx);
                                }
                            }
                            builder.Append(prefix);
                            for (Int32 j = 0; j < markerLength; j++) {
                                builder.Append(__xxxxx_x__x_x__x_x_xx_("R", "¹\u008E®dN,>+\u0001üã\u009A\u001B£g"));
                            }
                            if (markerKind == ___xx_x__xxxx_x_x_x_x_x.__x_x__x_xx________xx_) {
                                // These two marker kinds have their first two characters of text
                                // replaced, so text must still hold at least two characters after
                                // the marker is removed.
                                text = __xxxxx_x__x_x__x_x_xx_("ÎÊªØ]'", "»õÏbQ\u008EÐ1") + text.Substring(2);
                            } else if (markerKind == ___xx_x__xxxx_x_x_x_x_x._x_x__x____x______x_xxx) {
                                text = __xxxxx_x__x_x__x_x_xx_("7\u0001sWk\u001D", "") + text.Substring(2);
                            }
                            text = _xxx_xx_xxxx_____xx_x(text);
                        }
                        if (block == null) {
                            builder.Append(text);
                        }
                        // Trailing text is skipped for excluded paragraphs, prefixed lines, and
                        // lines that two other tests reject. A styled paragraph gets a closing
                        // piece; otherwise the ending depends on whether the line is empty and
                        // whether it carries a marker.
                        if (!_x____xxxx__xxx_x_x_x_(paragraph) && !_xxx_x__x__x______x_xx_(paragraph) && !startsWithPrefix && !_________x_xx_xx_x____x_._x_x_x___x_xx___x__xxx__(line)) {
                            if (blockStyle != _xxx_xx_xxxx_xxx_xxxx_x.Default)
                            {
                                builder.Append(_xxxx__xx_xxx__xx____xxx + _xxxx__xx_xxx__xx____xxx + __xxxxx_x__x_x__x_x_xx_("\r\u0017L6,:e", "") + _xxxx__xx_xxx__xx____xxx);
                            }
                            else
                            {
                                if (line.Length > 0 && !___x__xxx_xx__x_x(paragraph) && !__x_xx_xx_x___xxx_xxxx(paragraph) && markerKind == ___xx_x__xxxx_x_x_x_x_x._____xxx____xx_x___xxx_x)
                                {
                                    if (_________x_xx_xx_x____x_._x___x___x_x_x__xx_____(line))
                                    {
                                        builder.Append(_xxxx__xx_xxx__xx____xxx);
                                    }
                                    else
                                    {
                                        builder.Append(__xxxxx_x__x_x__x_x_xx_("e\u0002\u0015P", "Ó\u0081¼GOÔx~\u008C9"));
                                    }
                                }
                                if (line.Length == 0 && ___x__xxx_xx__x_x(paragraph))
                                {
                                    builder.Append(__xxxxx_x__x_x__x_x_xx_("c\u0004\u001FJ", ""));
                                }
                            }
                            if (__x_xx_xx_x___xxx_xxxx(paragraph))
                            {
                                // Appends the running counter between two fixed pieces, so the
                                // first such paragraph gets 1, the second 2, and so on across the
                                // whole call.
                                builder.Append(__xxxxx_x__x_x__x_x_xx_("", "") + number + __xxxxx_x__x_x__x_x_xx_("÷âßÅ\u0090Æ", ""));
                                ++number;
                            }
                        }
                        if (block != null)
                        {
                            // The block writer renders the block's content. The loop index is then
                            // set to the value the block reports, and the for-loop increment moves
                            // on from there, so the paragraphs inside the block are not rendered a
                            // second time.
                            __xxx_xx__xx____xx_xxx(builder, false, line, block, replacements);
                            if (blockStyled)
                            {
                                builder.Append(_xxxx__xx_xxx__xx____xxx + __xxxxx_x__x_x__x_x_xx_("ÓÙ\u0099lz-", "ò\u001C À)Æå") + _xxxx__xx_xxx__xx____xxx + _xxxx__xx_xxx__xx____xxx);
                            }
                            else
                            {
                                builder.Append(_xxxx__xx_xxx__xx____xxx);
                            }
                            paragraph = block._xxx_x__xxx_xxx_xxx_____;
                        }
                        builder.Append(_xxxx__xx_xxx__xx____xxx);
                        if (startsWithPrefix && !_x____xxxx__xxx_x_x_x_(paragraph + 1))
                        {
                            builder.Append(_xxxx__xx_xxx__xx____xxx);
                        }
                    }
                }
                return builder.ToString();
            }
        }
    }
}
