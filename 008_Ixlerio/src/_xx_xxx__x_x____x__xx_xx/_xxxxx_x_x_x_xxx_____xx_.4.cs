/*
 * Renders a layout-described table of document lines into a StringBuilder, rewrites inline token
 * pairs in a text through a list of offset-based edits, and answers position queries on the
 * document's lines. Those queries cover the text between two positions, the word at a position and
 * tests on the characters around one. Lines are read through `_xxx_xxxxxxxxxx_xxxxxx_x`, and a
 * position pairs a line value `__xxx_x___x____x_xxxx` with an offset `_____x_x_xx____x____x___`
 * into that line. The rewriting method finds tokens in a masked copy but applies its edits to the
 * unmasked input, so offsets in the two must line up. SafeSubstring clamps offsets that run past a
 * line's end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixlerio._x_xx_x_xx_xx__x__xxxxx;
using Ixlerio.belretec;

namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{
    public partial class _xxxxx_x_x_x_xxx_____xx_
    {
        /// <summary>
        /// Writes the table: an opening built from the style attributes, one header cell per column
        /// taken from headerText, then one row per body line, with each row's cells split from that
        /// line's text.
        /// </summary>
        private void AppendGroupTable(StringBuilder output, bool addLinks, string headerText,
            Ixlerio.belretec._xxx_xxxx_xxx_xx__x_xxxx layout, Dictionary<string, string> replacements = null)
        {
            // Two fewer than the layout value; a value of 5 gives 3 columns, and cells are read
            // from split elements 1 to 3.
            int columnCount = layout.__xx____x_x__xx___xx_x - 2;
            int rowCount = layout.__x_xx__xx__x_x_x_x__xx - layout.___x_x____xxxx_x___xx_ + 1;
            __x_x___x_x_xx_x___x__x style = _____x_x__xx_x__xxx_xx__.__x___xx_x_xx__xxx___xx_(headerText, out int styleStart, out int styleLength);
            var attributes = new _______xx_xxxx_xxxxx___x();
            // A null style leaves the attributes as constructed.
            if (style != null)
            {
                attributes._____x__xxx_xxxxx_xxx_x_(style);
            }
            // Each `_x__xxx_xxx__xx__x_xxxxAttribute` call combines a fixed name piece with one
            // attribute value, and three of them go into the opening piece.
            output.Append(_xx_xxx__xxx__xxx_xx___x("", "\u0085!.h¥¸àRä") + _x__xxx_xxx__xx__x_xxxxAttribute(_xx_xxx__xxx__xxx_xx___x("", ""),
                attributes._xxx__xx_x____xxxxx___)
                + _x__xxx_xxx__xx__x_xxxxAttribute(_xx_xxx__xxx__xxx_xx___x("WT.&\"m", ""), attributes.___x_xx_xx__x_xx__x____) 
                + _x__xxx_xxx__xx__x_xxxxAttribute(_xx_xxx__xxx__xxx_xx___x("", "íÍ^=\u0094¢j4÷°rZî\u009F"), attributes._xx__xxx____xxx_xx__x__x) 
                + _xx_xxx__xxx__xxx_xx___x("(/", "9n02\u0014»9"));
            output.Append(_xx_xxx__xxx__xxx_xx___x("}<'3<\0U", "\u0018@&ÂDÛ;"));
            output.Append(_xx_xxx__xxx__xxx_xx___x("i(\u0011T", "´a6\tP\u0005f"));
            // Element 0 of the split is never rendered; header cells start at element 1.
            string[] headerCells = _____x_x__xx_x__xxx_xx__._____x_xxx_x__x___x_____(headerText, false);
            for ( int column = 0; column < columnCount; column++)
            {
                // A header with fewer cells than the column count just emits fewer cells; nothing
                // is padded in.
                if (headerCells.Length > column + 1)
                {
                    var cell = headerCells[column + 1];
                    // A lookup result of -1 adds no span text; any other value is written in
                    // decimal between two fixed pieces.
                    var spanAttribute = attributes._xx__x_x_x__xxxxxx_x_x(column + 1) == -1
                        ? "" : _xx_xxx__xxx__xxx_xx___x("èÏÉÀÓø", ".ÎÐÑ%mÔ\"Þ\u000F,¥{")
                        + string.Format("{0}", attributes._xx__x_x_x__xxxxxx_x_x(column + 1)) + _xx_xxx__xxx__xxx_xx___x("\u0018\u0017M", "");
                    var cellAttributes = _x__xxx_xxx__xx__x_xxxxAttribute(_xx_xxx__xxx__xxx_xx___x("äì÷ðÅÛßÂÐ¡á°µ\u008D\u0087\u009DÌ", "(\u0012®\u009D"), attributes.___x__xx_xx_x__xxx___xx_) 
                        + _x__xxx_xxx__xx__x_xxxxAttribute(_xx_xxx__xxx__xxx_xx___x("ÍÚÐ¬¸ë", "ï!#zMÉy«i®J("), attributes._x_xx_x____x_x__x_x___xx) 
                        + _x__xxx_xxx__xx__x_xxxxAttribute(_xx_xxx__xxx__xxx_xx___x("15\u0013\u000C\n\u0004G¤ºâá\u0080ÔÁÙÕ§", "d\u0004Ú\u0010Ï10$"), attributes.___x__xx_x_xxxxxxxx__x__) + spanAttribute;
                    // With no attribute text at all, a plain opening is used instead of one
                    // carrying attributes.
                    if (cellAttributes.Length > 0)
                    {
                        output.Append(_xx_xxx__xxx__xxx_xx___x("", "ºF\u008FÒÈÀ\tz3\u0003)") + cellAttributes + _xx_xxx__xxx__xxx_xx___x("ª±", "+³°ø\u009AäÃy\u008D"));
                    }
                    else
                    {
                        output.Append(_xx_xxx__xxx__xxx_xx___x("Õ\u0084\u009FÀ", "äu@OÍù\u0011N"));
                    }
                    // Header cell text passes through `_x_xxx_x_x_x__x_xx___x_` and then
                    // MediaHelper with no replacements; a null result appends nothing.
                    output.Append(MediaHelper.__x____xxx_xxxxx__xx__x_(_____x_x__xx_x__xxx_xx__._x_xxx_x_x_x__x_xx___x_(cell, null), null) ?? "");
                    output.Append(_xx_xxx__xxx__xxx_xx___x("ïõ\u0095\u0080Ñ", ""));
                }
            }
            output.Append(_xx_xxx__xxx__xxx_xx___x("àÌ\u009E\u0083Æ", "Ú\u000Cò\u0003Q\u0089¦À="));
            output.Append(_xx_xxx__xxx__xxx_xx___x("", ""));
            output.Append(_xx_xxx__xxx__xxx_xx___x("\u008FÎ£§«¯ã", ""));
            // Line ___x_x____xxxx_x___xx_ itself is not read here, because the header comes from
            // headerText.
            for (int row = 0; row < rowCount - 1; row++)
            {
                // Even rows get a plain opening and odd rows one carrying
                // `__x_xxxxx___xxx_x___xx__`, so rows 0, 2 and 4 match each other, as do rows 1, 3
                // and 5.
                if (row % 2 == 0)
                {
                    output.Append(_xx_xxx__xxx__xxx_xx___x("\u009DÜÝ\u0088", "vú\r#"));
                } else
                {
                    output.Append(_xx_xxx__xxx__xxx_xx___x("Åuz/ei]GW\u0004b", "")
                        + _x__xxx_xxx__xx__x_xxxxAttribute(_xx_xxx__xxx__xxx_xx___x("", "\t\u0098¶p\u0019÷"), attributes.__x_xxxxx___xxx_x___xx__) + _xx_xxx__xxx__xxx_xx___x("ïê", "£pÓåÑÑ"));
                }
                var lineIndex = layout.___x_x____xxxx_x___xx_ + row + 1;
                string[] rowCells = _____x_x__xx_x__xxx_xx__._____x_xxx_x__x___x_____(_xxx_xxxxxxxxxx_xxxxxx_x(lineIndex), false);
                for (int column = 0; column < columnCount; column++)
                {
                    if (rowCells.Length > column + 1)
                    {
                        var cell = rowCells[column + 1];
                        // The first column carries its own set of three attributes; the other
                        // columns carry only `_xx__xxx____xxx_xx__x__x`.
                        if (column == 0)
                        {
                            output.Append(_xx_xxx__xxx__xxx_xx___x("", "öÅ¾-¦î=åD")
                                + _x__xxx_xxx__xx__x_xxxxAttribute(_xx_xxx__xxx__xxx_xx___x("ÊÎÕÖ£¹½¬\u008E\u0083Ã\u0096\u0093hd`#", "-¾¶\u0006[ê=ö"), attributes.___xxxxxxx_x_xx__xx_xx_x) 
                                + _x__xxx_xxx__xx__x_xxxxAttribute(_xx_xxx__xxx__xxx_xx___x("mzpLX\u000B", "û_\u0089).=·{Ð¤¯v"), attributes.__x___xx_x___x_x___x__x) 
                                + _x__xxx_xxx__xx__x_xxxxAttribute(_xx_xxx__xxx__xxx_xx___x("BH\\QY1p`('F\u001E\u001B\u0017ëí", ""), attributes.__xxxxx_x_xx_x_xxxx_x_x) + _xx_xxx__xxx__xxx_xx___x("°§", "A\u0017sÆ\u0088"));
                        } else {
                            output.Append(_xx_xxx__xxx__xxx_xx___x("\u0010G^a;;/1\u0001VP", "vè*¢ÕcNËO\u0089÷")
                                + _x__xxx_xxx__xx__x_xxxxAttribute(_xx_xxx__xxx__xxx_xx___x("$\"&?\u0007\u001BJWOõô³éÎÄÆÒ", "AhJR+ä¢ªÌò8Nû\u008D\u000F\u000F"),
                                attributes._xx__xxx____xxx_xx__x__x) + _xx_xxx__xxx__xxx_xx___x("±¤", "×\u008CgÇù\u0018ìô"));
                        }
                        // Unlike header cells, body cells pass the caller's replacements to
                        // MediaHelper.
                        output.Append(MediaHelper.__x____xxx_xxxxx__xx__x_(_____x_x__xx_x__xxx_xx__._x_xxx_x_x_x__x_xx___x_(cell, null), replacements) ?? "");
                        // `&` evaluates both sides. When addLinks is set, the last column gets a
                        // link piece carrying the same line number this row was read from.
                        if (column == columnCount - 1 & addLinks)
                        {
                            output.Append($"{__xxx_x____x_xx__x__xx_}{layout.___x_x____xxxx_x___xx_ + row + 1}{______x_x_xx_x_x_x_xx_x}");
                        }
                        output.Append(_xx_xxx__xxx__xxx_xx___x("§\u008DÝÔ\u0089", "0Å;j°"));
                    }
                }
                output.Append(_xx_xxx__xxx__xxx_xx___x("ïõ\u0095\u009AÑ", ""));
            }
            output.Append(_xx_xxx__xxx__xxx_xx___x("IS÷èþüæ\u0098", "E\u001EÖ;H¨û"));
            output.Append(_xx_xxx__xxx__xxx_xx___x("", "smK\"}"));
        }

        /// <summary>
        /// Rewrites token pairs of five patterns. Tokens are located in a masked copy `text`, each
        /// match becomes two edits replacing its opening and closing tokens, and all edits are
        /// applied to html in one call. A second pass removes every link target from the result
        /// and, if any was found, inserts the first at a point from `________x_xx_______xxxx` and
        /// appends a piece at the end.
        /// </summary>
        private string ConvertInlineMarkup(string html)
        {
            // When this test on the input holds, the input is returned untouched and no patterns
            // are searched.
            if (_____x_x__xx_x__xxx_xx__._x_xx_x_x_x__x__xx__xxxx(html))
            {
                return html;
            }
            html = _____x_x__xx_x__xxx_xx__._x_xxx_x_x_x__x_xx___x_(
                html, _xx_xxx__xxx__xxx_xx___x("ê¿\u0096Õ", "lÞ\u0095õÔÍ\u009A´"));
            var edits = new List<_x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x>();
            _x_x____xxx__xx_xxxx_xx_[] patterns = new _x_x____xxx__xx_xxxx_xx_[]{ 
                _____x_x__xx_x__xxx_xx__.____xx__xxx____x_x_x_x_x, _____x_x__xx_x__xxx_xx__.__xxxx___x______x_x_xxx, 
                _____x_x__xx_x__xxx_xx__.____x_x_x___xxxxx_x__x_, _____x_x__xx_x__xxx_xx__._xxx_xx_xxx_x__x___xxx__, 
                _____x_x__xx_x__xxx_xx__._x___xx___xx__xxxxx_x_x };
            int patternIndex = 0;
            int initialSearchStart = 0;
            var searchStart = initialSearchStart;
            var text = html;
            // Content matched by MaskMarkedContent is hidden from the search. The edits still
            // refer to html, so offsets found in text are used as offsets into html.
            text = MaskMarkedContent(text);
            
            // Each pattern is searched repeatedly from searchStart until it no longer matches,
            // then the next pattern starts again from the beginning. Matched tokens are masked
            // out, so the array order decides which pattern claims a token first.
            while (patternIndex < patterns.Length)
            {
                var pattern = patterns[patternIndex];
                var openToken = pattern._x____xx__xx_x__xxxx_x_;
                var closeToken = pattern._x__xx__x_x___x___;
                if (_____x_x__xx_x__xxx_xx__.___x_xxxxxx_xxx_x____x__(
                    text, openToken, closeToken, searchStart, pattern._xx_x__x__x_x___xxx_xx_x, pattern.__x____xx_____x_xx___xx_,
                    pattern._xx_xxxx_x_xx_x_xxxxx__x, out var openIndex, out var closeIndex, out bool closed))
                {
                    // An unclosed match gets a zero-length close edit, so the closing replacement
                    // is inserted at closeIndex without removing anything.
                    if (!closed)
                    {
                        closeToken = "";
                    }
                    if (pattern == _____x_x__xx_x__xxx_xx__.____x_x_x___xxxxx_x__x_)
                    {
                        edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(openIndex, openToken.Length, _xx_xxx__xxx__xxx_xx___x("ì¤à", "\u008A@ê\u001B")));
                        edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(closeIndex, closeToken.Length, _xx_xxx__xxx__xxx_xx___x("ÎÖr6", "%,<eÙ]L³\u001BZõ-\u0098Æ")));
                    } else if (pattern == _____x_x__xx_x__xxx_xx__.____xx__xxx____x_x_x_x_x)
                    {
                        edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(openIndex, openToken.Length, _xx_xxx__xxx__xxx_xx___x("s%(\u0006U", "Ú^EÐv¨ÅmË\u0004")));
                        edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(closeIndex, closeToken.Length, _xx_xxx__xxx__xxx_xx___x("\u0013\u0019N1)l", "WÌä&õ«")));
                    }
                    else if (pattern == _____x_x__xx_x__xxx_xx__.__xxxx___x______x_x_xxx)
                    {
                        edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(openIndex, openToken.Length, _xx_xxx__xxx__xxx_xx___x("\u0081·¾¢ç", "\u001E\u001Bq\u0013²XT")));
                        edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(closeIndex, closeToken.Length, _xx_xxx__xxx__xxx_xx___x("\u001D\u0007\\CMz", "³è=G¼íû6e*")));
                    } else if (pattern == _____x_x__xx_x__xxx_xx__._xxx_xx_xxx_x__x___xxx__)
                    {
                        edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(openIndex, openToken.Length, _xx_xxx__xxx__xxx_xx___x("\u008FÏÿ", "")));
                        edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(closeIndex, closeToken.Length, _xx_xxx__xxx__xxx_xx___x("YC\u0006D", "")));
                    }
                    else if (pattern == _____x_x__xx_x__xxx_xx__._x___xx___xx__xxxxx_x_x)
                    {
                        // The content between the tokens is checked for a link target. A found
                        // target is removed from html by an empty edit and masked in text so later
                        // searches skip it.
                        var contentStart = openIndex + openToken.Length;
                        var linkTarget = _____x_x__xx_x__xxx_xx__._x_x_xxxx______x_xxxxxxx(text.Substring(contentStart, closeIndex - contentStart), out int targetOffset, out int targetLength);
                        if (linkTarget != null)
                        {
                            // Two characters are dropped from each end, so the target must be at
                            // least four characters long; a six-character target keeps only its
                            // middle two.
                            linkTarget = _xx_xxx__xxx__xxx_xx___x("\u0084", "MSÛ(^ð\u0011BýH") 
                                + linkTarget.Substring(2, linkTarget.Length - 4);
                            edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(contentStart + targetOffset, targetLength, ""));
                            var before = text.Substring(0, contentStart + targetOffset);
                            var mask = new string(_____x_x__xx_x__xxx_xx__._xxxxx__x_xx_x___x_xx_[0], targetLength);
                            var after = text.Substring(contentStart + targetOffset + targetLength);
                            text = before + mask + after;
                        }
                        // If no target was found, linkTarget is null and the concatenation leaves
                        // only the two fixed pieces.
                        edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(openIndex, openToken.Length, _xx_xxx__xxx__xxx_xx___x("ò¦¬\u0082\u0084", "Zíy\r\u0083©") + linkTarget + _xx_xxx__xxx__xxx_xx___x("]", "\u001C¥ó\u00AD«ÎYR´8Ïî»Q")));
                        edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(closeIndex, closeToken.Length, _xx_xxx__xxx__xxx_xx___x("", "*\u00086n\u001AO8")));
                    }
                    // With identical open and close tokens, the search resumes past closeIndex;
                    // otherwise it resumes just after the opening token, so tokens nested inside
                    // the content are still found.
                    searchStart = openToken == closeToken ? (closeIndex + 1) : (openIndex + openToken.Length);
                    // Rebuilds text with this match's tokens replaced by mask copies, one per
                    // token character, and its content kept, so the same match is not found again
                    // and the loop advances.
                    var masked = new StringBuilder();
                    masked.Append(text.Substring(0, openIndex));
                    for (int i = 0; i < openToken.Length; i++)
                    {
                        masked.Append(_____x_x__xx_x__xxx_xx__._xxxxx__x_xx_x___x_xx_);
                    }
                    var innerLength = closeIndex - (openIndex + openToken.Length);
                    masked.Append(text.Substring(openIndex + openToken.Length, innerLength));
                    for (int i = 0; i < closeToken.Length; i++)
                    {
                        masked.Append(_____x_x__xx_x__xxx_xx__._xxxxx__x_xx_x___x_xx_);
                    }
                    masked.Append(text.Substring(closeIndex + closeToken.Length));
                    text = masked.ToString();
                } else {
                    patternIndex++;
                    searchStart = initialSearchStart;
                }
            }
            // Edits from every pattern are applied to html together, since all their offsets refer
            // to html.
            var result = _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x.___x__xxx___xxx___xx____(html, edits);
            var scan = result;
            edits.Clear();
            string anchor = null;
            // Each found target is masked in scan so the next search finds a different one; the
            // loop ends when none is left.
            while (true)
            {
                var found = _____x_x__xx_x__xxx_xx__._x_x_xxxx______x_xxxxxxx(scan, out int foundStart, out int foundLength);
                if (found == null)
                {
                    break;
                }
                if (anchor == null)
                {
                    // Only the first target is kept, trimmed by two characters at each end like
                    // the link targets above.
                    anchor = _xx_xxx__xxx__xxx_xx___x("Å", "½ìc×H\u0017\nµ\u0087L") + found.Substring(2, found.Length - 4);
                }
                // Every target, the first included, gets an edit that removes it from result.
                edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(foundStart, foundLength, ""));
                scan = scan.Substring(0, foundStart) + new string(_____x_x__xx_x__xxx_xx__._xxxxx__x_xx_x___x_xx_[0], foundLength) + scan.Substring(foundStart + foundLength);
            }
            if (anchor != null)
            {
                // The insertion point is computed on result before these edits apply, the same
                // base the removal edits use.
                int insertAt = _____x_x__xx_x__xxx_xx__.________x_xx_______xxxx(result, out _xx_____xxxx____xxxxx___ insertType, out string insertText);
                edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(insertAt, 0, _xx_xxx__xxx__xxx_xx___x("", "!i^zÈ\u008F") + anchor + _xx_xxx__xxx__xxx_xx___x("y", "lÏ\u00A0jËaÆQ\u0004ü")));
                // A zero-length edit at result.Length appends at the very end.
                edits.Add(new _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x(result.Length, 0, _xx_xxx__xxx__xxx_xx___x("?%bh~H\u0013", "")));
            }
            return _x_xx_x_xx_xx__x__xxxxx.__xxx__x_xx__xxx__x_x__x.___x__xxx___xxx___xx____(result, edits);
        }

        /// <summary>
        /// Replaces each match of the `_xx____xxx_xx_x___x__xx_` regex with fixed pieces around
        /// group 1 and group 2, where group 2's characters become the same number of 'x' characters
        /// ("abc" becomes "xxx"), hiding them from the pattern search.
        /// </summary>
        private string MaskMarkedContent(string text)
        {
            return _xx____xxx_xx_x___x__xx_.Replace(text, match =>
            {
                var content = match.Groups[2].Value;
                content = new string('x', content.Length);
                return _xx_xxx__xxx__xxx_xx___x("S", "") + string.Format("{0}", match.Groups[1])
                   + _xx_xxx__xxx__xxx_xx___x("\u0082Î", "(©×6") + content + _xx_xxx__xxx__xxx_xx___x("=", "\u0015\u0094>,¼");
            });
        }

        /// <summary>
        /// True for the last line or any index past it, without reading a line; otherwise true when
        /// the following line has length zero.
        /// </summary>
        private bool IsNextLineEmpty(int lineIndex)
        {
            if (lineIndex >= _xxxx____xxxxxxx___xx - 1)
            {
                return true;
            }
            return _xxx_xxxxxxxxxx_xxxxxx_x(lineIndex + 1).Length == 0;
        }

        /// <summary>
        /// Index 0 counts as having an empty line before it.
        /// </summary>
        private bool IsPreviousLineEmpty(int lineIndex)
        {
            if (lineIndex == 0)
            {
                return true;
            }
            return _xxx_xxxxxxxxxx_xxxxxx_x(lineIndex - 1).Length == 0;
        }

        /// <summary>
        /// Clamps a substring to the text: null gives "", a start past the end gives "", and length
        /// -1 means up to the end. For "abcdef", start 4 and length 5 end at min(9, 6) = 6 and
        /// return "ef".
        /// </summary>
        private static string SafeSubstring(string text, int start,
            int length = -1)
        {
            if (text == null)
            {
                return "";
            }
            start = Math.Min(start, text.Length);
            int end;
            if (length == -1)
            {
                end = text.Length;
            } else
            {
                end = Math.Min(start + length, text.Length);
            }
            return text.Substring(start, end - start);
        }

        /// <summary>
        /// Returns the text from start up to end, with end's offset exclusive. Either position
        /// equal to `_____xx__xx_xxx_xxx_x` gives "".
        /// </summary>
        public string GetTextBetween(IxlerioDocPosition start, IxlerioDocPosition end, 
            bool upperCase = false)
        {
            if (start == IxlerioDocPosition._____xx__xx_xxx_xxx_x ||
                end == IxlerioDocPosition._____xx__xx_xxx_xxx_x)
            {
                return "";
            }
            if (start.__xxx_x___x____x_xxxx == end.__xxx_x___x____x_xxxx)
            {
                string line = _xxx_xxxxxxxxxx_xxxxxx_x(start.__xxx_x___x____x_xxxx);
                // On a single line, the case change is applied before cutting, with the same
                // offsets.
                if (upperCase)
                {
                    line = __xxx_xxxx___x___x___xx(line);
                }
                return SafeSubstring(line, start._____x_x_xx____x____x___,
                    end._____x_x_xx____x____x___ - start._____x_x_xx____x____x___);
            }
            // Across lines, the result is the rest of the first line, every full line in between
            // and the head of the last line. Each line except the last is followed by a fixed
            // separator piece.
            string firstPart = _xxx_xxxxxxxxxx_xxxxxx_x(start.__xxx_x___x____x_xxxx);
            firstPart = SafeSubstring(firstPart, start._____x_x_xx____x____x___, -1);
            string lastPart = _xxx_xxxxxxxxxx_xxxxxx_x(end.__xxx_x___x____x_xxxx);
            lastPart = SafeSubstring(lastPart, 0, end._____x_x_xx____x____x___);
            var builder = new StringBuilder();
            builder.Append(firstPart + _xx_xxx__xxx__xxx_xx___x("Ö", "\u00A0\u008EdI[\u0087æYCrqOÐ7\\"));
            for (int lineIndex = start.__xxx_x___x____x_xxxx + 1; lineIndex < end.__xxx_x___x____x_xxxx; 
                lineIndex++)
            {
                builder.Append(_xxx_xxxxxxxxxx_xxxxxx_x(lineIndex) + _xx_xxx__xxx__xxx_xx___x("ª", "ø\"Õ¯³z¯q¨¨"));
            }
            builder.Append(lastPart);
            var result = builder.ToString();
            // For the multi-line result, the case change is applied once, after joining.
            if (upperCase)
            {
                result = __xxx_xxxx___x___x___xx(result);
            }
            return result;
        }

        /// <summary>
        /// Returns the run of characters passing `_xx_xxx_xxx__xxx___xxxxx` around the position's
        /// offset and sets wordStart and wordEnd around it, with wordEnd exclusive. An offset past
        /// the line, or on a character failing the test, gives "" and both outs equal to position.
        /// </summary>
        public string FindWordAt(IxlerioDocPosition position, out IxlerioDocPosition wordStart, 
            out IxlerioDocPosition wordEnd)
        {
            string line = _xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx);
            var chars = line.ToCharArray();
            bool changed = false;
            // Ranges reported by the callback are overwritten with spaces in the char copy,
            // keeping every offset in place.
            WelreLio._______xx_x__xx____x_x__.____x_x_x_xxxxxx_xx_xxx.______xxxx_x_x_x__x___._xx_x__x_xx_x_xx__xxxxx_( 
                line, new WelreLio._______xx_x__xx____x_x__.____x_x_x_xxxxxx_xx_xxx.TargetCharacterTypeFound(
                (int start, int length) =>
                {
                    changed = true;
                    for (int i = start; i < start + length; i++)
                    {
                        chars[i] = ' ';
                    }
                }));
            // Single characters passing `_x_xx___x_x_x_xx_x__xx__` are blanked the same way.
            for (int i = 0; i < chars.Length; i++)
            {
                if (_x_x_xxxxxx_xxx____xxx_x._x_xx___x_x_x_xx_x__xx__(chars[i]))
                {
                    chars[i] = ' ';
                    changed = true;
                }
            }
            if (changed)
            {
                line = new string(chars);
            }
            if (position._____x_x_xx____x____x___ >= line.Length
                || !WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx._xx_xxx_xxx__xxx___xxxxx(
                    line[position._____x_x_xx____x____x___]))
            {
                wordStart = wordEnd = position;
                return "";
            }
            int first = -1;
            // Walks left while characters pass the word test; the start character has already
            // passed, so first ends at or below the offset and last at or above it.
            for (int i = position._____x_x_xx____x____x___; i >= 0; i--)
            {
                if (!WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx._xx_xxx_xxx__xxx___xxxxx(line[i]))
                {
                    break;
                }
                first = i;
            }
            int last = -1;
            for (int i = position._____x_x_xx____x____x___; i < line.Length; i++)
            {
                if (!WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx._xx_xxx_xxx__xxx___xxxxx(line[i]))
                {
                    break;
                }
                last = i;
            }
            // If offsets 3 and 4 pass the test but 2 and 5 do not, first is 3 and last is 4.
            // wordEnd's offset is then 5, and a two-character word is cut from the blanked copy.
            wordStart = new IxlerioDocPosition(position.__xxx_x___x____x_xxxx, first);
            wordEnd = new IxlerioDocPosition(position.__xxx_x___x____x_xxxx, last + 1);
            return line.Substring(first, last - first + 1);
        }

        /// <summary>
        /// Splits the line at the position's offset into the characters before and after it, and is
        /// true when the character before passes either of the two tests.
        /// </summary>
        public bool FollowsBoundaryChar(IxlerioDocPosition position)
        {
            WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx._x__x_____x_x_xxxx__x__x(_xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx), position._____x_x_xx____x____x___,
                out var before, out var after);
            return WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx.__xxxx_x____xx_x_x___(before) || WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx.___xxxxxxxx_xx_xx_x_x__x(before);
        }

        /// <summary>
        /// True only when the characters on both sides of the offset pass the word test, meaning
        /// the offset falls between two word characters.
        /// </summary>
        public bool IsInsideWord(IxlerioDocPosition position)
        {
            WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx._x__x_____x_x_xxxx__x__x(_xxx_xxxxxxxxxx_xxxxxx_x(position.__xxx_x___x____x_xxxx), position._____x_x_xx____x____x___,
                out var before, out var after);
            return WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx._xx_xxx_xxx__xxx___xxxxx(before) && WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx._xx_xxx_xxx__xxx___xxxxx(after);
        }
    }
}
