/*
 * Supports a line-based text pane by choosing markup definition sets, converting inline markup
 * into output text, and reading text, words and blocks at line/column positions. Every position
 * helper reads lines through the shared line count and per-line getter. ConvertInlineMarkup works
 * in two passes. First it finds delimiters in a masked working copy that always keeps the same
 * length as the input, and records positioned edits against the input. It then applies those edits
 * and scans the result for links. GetBlockLines supplies the line range used by GetBlockRange and
 * SplitBlockAtLine.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{
    public partial class _x_x__x____xxxx_x_xx___
    {
        /// <summary>
        /// Picks one of three definition arrays from the mode field, and the second mode also
        /// depends on a flag. Any other mode yields null, so callers must cope with a null array.
        /// </summary>
        public __xx__xx__x___xxxxx_xx_[] MarkupDefinitions
        {
            get
            {
                switch (_x_x___xx____xxxxx_xx__)
                {
                    case _xx_xx____xx___x____xx__._x________xxxxx_____xxx_:
                        return _xx_x__xx_x_xxxxx__x_xx._xxx_xx_xxxx__x_x____xx;
                    case _xx_xx____xx___x____xx__.____x__x_xxxx__xx_xx_xx:
                        if (_x_xxx_xxx_x_x_x__x____.__xx_xx_xx_x_xxxx_x_xx)
                        {
                            return _xx_x__xx_x_xxxxx__x_xx._xxx_xxxxx_xxxx_xx__x_x_;
                        }
                        return _xx_x__xx_x_xxxxx__x_xx._xxx_______xx__xxx_x___;
                    default:
                        return null;
                }
            }
        }

        public __xx__xx__x___xxxxx_xx_[] AllMarkupDefinitions => _xx_x__xx_x_xxxxx__x_xx.__x_xxx___x__x_xx__x_xx;

        private __x_xx_x_xx___x__x____xx DocumentStart => new __x_xx_x_xx___x__x____xx(0, 0);

        /// <summary>
        /// Returns the position just past the last character of the last line, so 3 lines ending in
        /// "abc" give (2, 3). With no lines it returns (0, 0), the same as DocumentStart, which
        /// avoids reading line -1.
        /// </summary>
        private __x_xx_x_xx___x__x____xx DocumentEnd
        {
            get
            {
                if (_xx_xx__x_x_xx_x___x_xx == 0)
                {
                    return new __x_xx_x_xx___x__x____xx(0, 0);
                }

                return new __x_xx_x_xx___x__x____xx(_xx_xx__x_x_xx_x___x_xx - 1, _xx_xxx__x_xx_x_x___x_(_xx_xx__x_x_xx_x___x_xx - 1).Length);
            }
        }

        private string ConvertInlineMarkup(string text)
        {
            // Text the predicate accepts is returned unchanged, with no edits applied.
            if (_xx_x__xx_x_xxxxx__x_xx._xxx_xx_x__x__xxx_x__xx(text))
            {
                return text;
            }

            // Every offset recorded below refers to this rewritten text, so this call must stay
            // ahead of the masking and the search.
            text = _xx_x__xx_x_xxxxx__x_xx._x_x_x__x_xxxx_xx__x__x_(text, _xx_xx_xxxx____x__xxx__x("a\u0006\u0019L", ""));

            List<Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____> list = new List<Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____>();

            // The definitions are tried in this order, and each one is exhausted before the next.
            // Delimiters matched by an earlier definition are masked, so a later definition cannot
            // match them again.
            __xx__xx__x___xxxxx_xx_[] definitions = new __xx__xx__x___xxxxx_xx_[5]
            {
                _xx_x__xx_x_xxxxx__x_xx.__xxxxx_x__xx_x_x___xx__,
                _xx_x__xx_x_xxxxx__x_xx.____x__xxx_x_____xx_,
                _xx_x__xx_x_xxxxx__x_xx.__x_x____x_xx_x__xx_x_xx,
                _xx_x__xx_x_xxxxx__x_xx._xxxxx_x_x___x__xx__x,
                _xx_x__xx_x_xxxxx__x_xx.__x_xxxxxx_xx__xxxx_x___
            };

            int definitionIndex = 0;
            // searchStart is reset to this value each time the loop moves to the next definition.
            int initialSearchStart = 0;
            int searchStart = initialSearchStart;
            string masked = text;
            // Masking pattern content here keeps delimiters inside those matches from being found
            // by the search below.
            masked = MaskPatternContent(masked);
            string converted;
            string scan;
            string firstLink;
            while (definitionIndex < definitions.Length)
            {
                __xx__xx__x___xxxxx_xx_ definition = definitions[definitionIndex];
                string opening = definition._x_x__xx____xx_x_xxxxxx_;
                string closing = definition._x_xx____x_____xx___xxx;
                // The search reports the opening and closing offsets within masked and whether a
                // closing delimiter was found, starting no earlier than searchStart.
                if (_xx_x__xx_x_xxxxx__x_xx.__x_x__xxx_x___xx_x_xxxx(masked, opening, closing, searchStart, definition.____xx_x__xxxx__x____x_x, definition.___xx__xxxxxxxx__x_____, definition.___xxxxxx__x___x___xxxx, out var openIndex, out var closeIndex, out var closed))
                {
                    if (!closed)
                    {
                        // With no closing delimiter, the closing edit becomes zero-length and
                        // nothing is masked at closeIndex. The replacement is then inserted there
                        // rather than replacing anything.
                        closing = "";
                    }

                    // Each definition records two edits: one replacing the opening delimiter at
                    // openIndex and one replacing the closing delimiter at closeIndex.
                    if (definition == _xx_x__xx_x_xxxxx__x_xx.__x_x____x_xx_x__xx_x_xx)
                    {
                        list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(openIndex, opening.Length, _xx_xx_xxxx____x__xxx__x("Bö²", "")));
                        list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(closeIndex, closing.Length, _xx_xx_xxxx____x__xxx__x("ìø\u00ADÛ", "")));
                    }
                    else if (definition == _xx_x__xx_x_xxxxx__x_xx.__xxxxx_x__xx_x_x___xx__)
                    {
                        list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(openIndex, opening.Length, _xx_xx_xxxx____x__xxx__x("|4;7b", "")));
                        list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(closeIndex, closing.Length, _xx_xx_xxxx____x__xxx__x("RZ\u000Föè¯", "\\P\u0011°ÜäLÚ\u001FÉ")));
                    }
                    else if (definition == _xx_x__xx_x_xxxxx__x_xx.____x__xxx_x_____xx_)
                    {
                        list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(openIndex, opening.Length, _xx_xx_xxxx____x__xxx__x("m+*\u0016S", "íþ®µ\u0092r")));
                        list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(closeIndex, closing.Length, _xx_xx_xxxx____x__xxx__x("ßÅ\u0082\u008Dp9", "úì¶E¦êYf«")));
                    }
                    else if (definition == _xx_x__xx_x_xxxxx__x_xx._xxxxx_x_x___x__xx__x)
                    {
                        list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(openIndex, opening.Length, _xx_xx_xxxx____x__xxx__x("y9m", "\u009F_\u009F¦ì8")));
                        list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(closeIndex, closing.Length, _xx_xx_xxxx____x__xxx__x("ZB\u0001E", "]MGt :\u009Cü^ëå¼")));
                    }
                    else if (definition == _xx_x__xx_x_xxxxx__x_xx.__x_xxxxxx_xx__xxxx_x___)
                    {
                        int contentStart = openIndex + opening.Length;
                        // The link is parsed from the content between the delimiters. linkOffset
                        // is relative to contentStart, so it is added back to get absolute
                        // offsets.
                        string link = _xx_x__xx_x_xxxxx__x_xx._xxxxxxxx___x___x_xxx___(masked.Substring(contentStart, closeIndex - contentStart), out var linkOffset, out var linkLength);
                        if (link != null)
                        {
                            // Drops the first two and last two characters of the parsed link, so
                            // the link must be at least four characters long.
                            link = _xx_xx_xxxx____x__xxx__x("ñ", "~7ó(Y÷\u0081~þ1Ç") + link.Substring(2, link.Length - 4);
                            // An edit with an empty replacement deletes the link text from the
                            // output, because the link is carried in the opening replacement
                            // instead.
                            list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(contentStart + linkOffset, linkLength, ""));
                            string head = masked.Substring(0, contentStart + linkOffset);
                            string filler = new string(_xx_x__xx_x_xxxxx__x_xx.__xx___x_xx___x___x____x[0], linkLength);
                            string tail = masked.Substring(contentStart + linkOffset + linkLength);
                            // Overwriting the link with filler of equal length keeps masked
                            // aligned with text, and stops the second pass from finding this link
                            // again.
                            masked = head + filler + tail;
                        }

                        list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(openIndex, opening.Length, _xx_xx_xxxx____x__xxx__x("\u00035=55", "ü2¯`") + link + _xx_xx_xxxx____x__xxx__x("³", "\u000F¼b_¤8uþa\\")));
                        list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(closeIndex, closing.Length, _xx_xx_xxxx____x__xxx__x("", "ê\u0086dõ\u0091¸ü")));
                    }

                    // Sets where the next search for the same definition begins. With open at 4, a
                    // two-character opening and close at 10: identical delimiters give 11, and
                    // different ones give 6, which lets an inner opening still be found.
                    if (opening == closing)
                    {
                        searchStart = closeIndex + 1;
                    }
                    else
                    {
                        searchStart = openIndex + opening.Length;
                    }

                    // Rebuilds masked with the matched delimiters overwritten by mask characters
                    // while keeping its length. Without this, the same definition would match the
                    // same pair forever.
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append(masked.Substring(0, openIndex));
                    for (int j = 0; j < opening.Length; j++)
                    {
                        stringBuilder.Append(_xx_x__xx_x_xxxxx__x_xx.__xx___x_xx___x___x____x);
                    }

                    int innerLength = closeIndex - (openIndex + opening.Length);
                    stringBuilder.Append(masked.Substring(openIndex + opening.Length, innerLength));
                    for (int k = 0; k < closing.Length; k++)
                    {
                        stringBuilder.Append(_xx_x__xx_x_xxxxx__x_xx.__xx___x_xx___x___x____x);
                    }

                    stringBuilder.Append(masked.Substring(closeIndex + closing.Length));
                    masked = stringBuilder.ToString();
                }
                else
                {
                    // The definition index advances only when the search fails. The loop therefore
                    // ends only after each definition has found no further match.
                    definitionIndex++;
                    searchStart = initialSearchStart;
                }
            }

            // Edits are applied to the original text rather than masked, since masked existed only
            // to locate delimiters.
            converted = Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____._xxxx___x__x___xx__x__x(text, list);
            scan = converted;
            list.Clear();
            firstLink = null;
            // Second pass: each link found in scan is masked with filler so the next call finds
            // the following one. The first link is kept with two characters stripped from each
            // end.
            while (true)
            {
                string link = _xx_x__xx_x_xxxxx__x_xx._xxxxxxxx___x___x_xxx___(scan, out var linkIndex, out var linkLength);
                if (link == null)
                {
                    break;
                }

                if (firstLink == null)
                {
                    firstLink = _xx_xx_xxxx____x__xxx__x("ä", "") + link.Substring(2, link.Length - 4);
                }

                // Each link found is removed from the output by a zero-length replacement.
                list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(linkIndex, linkLength, ""));
                scan = scan.Substring(0, linkIndex) + new string(_xx_x__xx_x_xxxxx__x_xx.__xx___x_xx___x___x____x[0], linkLength) + scan.Substring(linkIndex + linkLength);
            }

            if (firstLink != null)
            {
                // When at least one link exists, one insertion goes at the offset the helper
                // returns and another at the very end of converted.
                int insertIndex = _xx_x__xx_x_xxxxx__x_xx.____xx____x_xxxx__xxxxx(converted, out _, out _);
                list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(insertIndex, 0, _xx_xx_xxxx____x__xxx__x("t<&<\n", "\u0098_C\rbKâ\u001C") + firstLink + _xx_xx_xxxx____x__xxx__x("!", "\u0099øµÖ~\r\u009EÛ^1\\")));
                list.Add(new Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____(converted.Length, 0, _xx_xx_xxxx____x__xxx__x("sy.\u0014\n\u001CG", "")));
            }

            return Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x____x_x_x_xxx__xx____._xxxx___x__x___xx__x__x(converted, list);
        }

        /// <summary>
        /// The regex replacement rebuilds each match around group 1 and replaces group 2 with as
        /// many 'x' characters as it had. Delimiters inside group 2 can then no longer be matched.
        /// </summary>
        private string MaskPatternContent(string text)
        {
            return ___x___xxxxxxx____x_x_x.Replace(text, (Match match) => _xx_xx_xxxx____x__xxx__x("³", "") + match.Groups[1] + _xx_xx_xxxx____x__xxx__x("\u0010|", "\u0015ßÉ\u008E\u000C»!") + new string('x', match.Groups[2].Value.Length) + _xx_xx_xxxx____x__xxx__x("e", "Üj\u0019ëpqëwM"));
        }

        private bool IsFollowedByEmptyLine(int lineIndex)
        {
            // The last line, or any index past it, counts as followed by an empty line. With 5
            // lines, index 4 gives true.
            if (lineIndex >= _xx_xx__x_x_xx_x___x_xx - 1)
            {
                return true;
            }

            return _xx_xxx__x_xx_x_x___x_(lineIndex + 1).Length == 0;
        }

        private bool IsPrecededByEmptyLine(int lineIndex)
        {
            if (lineIndex == 0)
            {
                return true;
            }

            return _xx_xxx__x_xx_x_x___x_(lineIndex - 1).Length == 0;
        }

        /// <summary>
        /// Clamps start and end to the text length instead of throwing, and a length of -1 means
        /// "to the end". For "hello", start 3 with length 10 gives "lo", and start 9 gives "". A
        /// negative start is not clamped.
        /// </summary>
        private static string SafeSubstring(string text, int start, int length = -1)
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
            }
            else
            {
                end = Math.Min(start + length, text.Length);
            }

            return text.Substring(start, end - start);
        }

        public string GetTextBetween(__x_xx_x_xx___x__x____xx start, __x_xx_x_xx___x__x____xx end, bool transform = false)
        {
            // If either position equals the sentinel value, the result is empty.
            if (start == __x_xx_x_xx___x__x____xx._x__xxx____x___x___xxx_x || end == __x_xx_x_xx___x__x____xx._x__xxx____x___x___xxx_x)
            {
                return "";
            }

            if (start.____xx_x_x_x_x__x_xxx___ == end.____xx_x_x_x_x__x_xxx___)
            {
                // When both positions are on one line, the result is the columns from start up to
                // end, clamped by SafeSubstring.
                string text = SafeSubstring(_xx_xxx__x_xx_x_x___x_(start.____xx_x_x_x_x__x_xxx___), start._xxxxx_x___x____x____xxx, end._xxxxx_x___x____x____xxx - start._xxxxx_x___x____x____xxx);
                if (transform)
                {
                    text = ___xx_x__xxxxx_xxx__xxxx(text);
                }

                return text;
            }

            string text2 = _xx_xxx__x_xx_x_x___x_(start.____xx_x_x_x_x__x_xxx___);
            text2 = SafeSubstring(text2, start._xxxxx_x___x____x____xxx);
            string text3 = _xx_xxx__x_xx_x_x___x_(end.____xx_x_x_x_x__x_xxx___);
            text3 = SafeSubstring(text3, 0, end._xxxxx_x___x____x____xxx);
            StringBuilder stringBuilder = new StringBuilder();
            // Across several lines, the result is the start line's tail plus a separator, each
            // whole middle line plus a separator, and then the end line's head. Transformation, if
            // requested, runs once on the joined result.
            stringBuilder.Append(text2 + _xx_xx_xxxx____x__xxx__x("«", "*á\u009Eö½mý"));
            for (int i = start.____xx_x_x_x_x__x_xxx___ + 1; i < end.____xx_x_x_x_x__x_xxx___; i++)
            {
                stringBuilder.Append(_xx_xxx__x_xx_x_x___x_(i) + _xx_xx_xxxx____x__xxx__x("\u0016", "§.mØ@"));
            }

            stringBuilder.Append(text3);
            string text4 = stringBuilder.ToString();
            if (transform)
            {
                text4 = ___xx_x__xxxxx_xxx__xxxx(text4);
            }

            return text4;
        }

        public string GetWordAt(__x_xx_x_xx___x__x____xx position, out __x_xx_x_xx___x__x____xx wordStart, out __x_xx_x_xx___x__x____xx wordEnd)
        {
            string text = _xx_xxx__x_xx_x_x___x_(position.____xx_x_x_x_x__x_xxx___);
            // Works on a copy of the line's characters. Ranges reported by the callback and
            // characters matched by the predicate are blanked to spaces so they split words, and
            // the length stays the same so columns still line up.
            char[] array = text.ToCharArray();
            bool flag = false;
            WelreLio.______x__xxx_x__x__xx_x.__xx_x_xxx__x__x__x__x.__x___x__x__x__x_x__xxx_._xxxx____xxxxx_____x__x(text, new WelreLio.______x__xxx_x__x__xx_x.__xx_x_xxx__x__x__x__x.TargetCharacterTypeFound(delegate (int index, int length)
            {
                flag = true;
                for (int l = index; l < index + length; l++)
                {
                    array[l] = ' ';
                }
            }));
            for (int i = 0; i < array.Length; i++)
            {
                if (_x_x_xx__xx___xx______xx.___xxx___xx____xxxxxxx_x(array[i]))
                {
                    array[i] = ' ';
                    flag = true;
                }
            }

            if (flag)
            {
                text = new string(array);
            }

            // A column at or past the line end, or on a non-word character, returns an empty word
            // with both outputs equal to position.
            if (position._xxxxx_x___x____x____xxx >= text.Length || !WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._x___xx______xxxx__xx_(text[position._xxxxx_x___x____x____xxx]))
            {
                wordStart = wordEnd = position;
                return "";
            }

            int first = -1;
            // Expands left and then right while characters are word characters. For "foo bar" at
            // column 5, first is 4 and last is 6, giving "bar" with end column 7.
            for (int index = position._xxxxx_x___x____x____xxx; index >= 0; index--)
            {
                if (!WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._x___xx______xxxx__xx_(text[index]))
                {
                    break;
                }

                first = index;
            }

            int last = -1;
            for (int j = position._xxxxx_x___x____x____xxx; j < text.Length; j++)
            {
                if (!WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._x___xx______xxxx__xx_(text[j]))
                {
                    break;
                }

                last = j;
            }

            wordStart = new __x_xx_x_xx___x__x____xx(position.____xx_x_x_x_x__x_xxx___, first);
            wordEnd = new __x_xx_x_xx___x__x____xx(position.____xx_x_x_x_x__x_xxx___, last + 1);
            return text.Substring(first, last - first + 1);
        }

        public bool IsAfterSeparator(__x_xx_x_xx___x__x____xx position)
        {
            // The helper yields the characters before and after the column. The result is true if
            // the character before meets either classification; the character after is unused
            // here.
            WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_.__xx_xx__x_____xxxxx_x_x(_xx_xxx__x_xx_x_x___x_(position.____xx_x_x_x_x__x_xxx___), position._xxxxx_x___x____x____xxx, out var before, out var after);
            return WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._____xxx____x______xx_x(before) || WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_.__xxxxx_____xxx__x(before);
        }

        public bool IsInsideWord(__x_xx_x_xx___x__x____xx position)
        {
            WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_.__xx_xx__x_____xxxxx_x_x(_xx_xxx__x_xx_x_x___x_(position.____xx_x_x_x_x__x_xxx___), position._xxxxx_x___x____x____xxx, out var before, out var after);
            // IsInsideWord needs word characters on both sides. IsAtWordStart and IsAtWordEnd
            // below each need a word character on one side only.
            return WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._x___xx______xxxx__xx_(before) && WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._x___xx______xxxx__xx_(after);
        }

        public bool IsAtWordStart(__x_xx_x_xx___x__x____xx position)
        {
            WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_.__xx_xx__x_____xxxxx_x_x(_xx_xxx__x_xx_x_x___x_(position.____xx_x_x_x_x__x_xxx___), position._xxxxx_x___x____x____xxx, out var before, out var after);
            return !WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._x___xx______xxxx__xx_(before) && WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._x___xx______xxxx__xx_(after);
        }

        public bool IsAtWordEnd(__x_xx_x_xx___x__x____xx position)
        {
            WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_.__xx_xx__x_____xxxxx_x_x(_xx_xxx__x_xx_x_x___x_(position.____xx_x_x_x_x__x_xxx___), position._xxxxx_x___x____x____xxx, out var before, out var after);
            return WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._x___xx______xxxx__xx_(before) && !WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_._x___xx______xxxx__xx_(after);
        }

        private void GetBlockRange(int lineIndex, out int firstLine, out int lastLine)
        {
            // If GetBlockLines returns no lines, which happens when lineIndex is past the last
            // line, lastLine ends up as firstLine - 1.
            List<string> lines = GetBlockLines(lineIndex, out firstLine);
            lastLine = firstLine + lines.Count - 1;
        }

        public List<string> GetBlockLines(int lineIndex, out int firstLine)
        {
            List<string> lines = new List<string>();
            LinkedList<string> preceding = new LinkedList<string>();
            firstLine = lineIndex;
            // An index past the last line yields an empty list, and firstLine stays equal to
            // lineIndex.
            if (lineIndex < _xx_xx__x_x_xx_x___x_xx)
            {
                string line = _xx_xxx__x_xx_x_x___x_(lineIndex);
                // The line may be rewritten before it is classified, so the stored entry can
                // differ from the raw line.
                if (_x__xx_xxxx__xxxx__x__x(line))
                {
                    line = _xxx__xx_x____x_xxx_xxx(line, lineIndex);
                }

                // When the flag is off or the line is itself a boundary line, the block is that
                // line alone.
                if (!__xx_xx__xx__xx_____x_xx || _xx_x__xx_x_xxxxx__x_xx._x__xx__xx__xx___x_xx_x_(line))
                {
                    lines.Add(line);
                }
                else
                {
                    int index = lineIndex - 1;
                    bool allPrefixed = true;
                    for (; index >= 0; index--)
                    {
                        string previous = _xx_xxx__x_xx_x_x___x_(index);
                        if (_xx_x__xx_x_xxxxx__x_xx._x__xx__xx__xx___x_xx_x_(previous))
                        {
                            break;
                        }

                        if (!previous.StartsWith(_xx_xx_xxxx____x__xxx__x("{BIP", ""), StringComparison.OrdinalIgnoreCase))
                        {
                            allPrefixed = false;
                        }

                        firstLine = index;
                        preceding.AddFirst(previous + _xx_xx_xxxx____x__xxx__x("J", ""));
                    }

                    // If every preceding line carried the prefix, including when there were none,
                    // the preceding lines are discarded and the block starts at lineIndex.
                    if (allPrefixed)
                    {
                        firstLine = lineIndex;
                    }
                    else
                    {
                        lines.AddRange(preceding);
                    }

                    lines.Add(line);
                    if (!allPrefixed || !line.StartsWith(_xx_xx_xxxx____x__xxx__x("", ""), StringComparison.OrdinalIgnoreCase))
                    {
                        // Extends downward to the next boundary line or the end. These lines are
                        // added unmodified, unlike the preceding ones.
                        index = lineIndex + 1;
                        for (; index < _xx_xx__x_x_xx_x___x_xx; index++)
                        {
                            string next = _xx_xxx__x_xx_x_x___x_(index);
                            if (_xx_x__xx_x_xxxxx__x_xx._x__xx__xx__xx___x_xx_x_(next))
                            {
                                break;
                            }

                            lines.Add(next);
                        }
                    }
                }
            }

            return lines;
        }

        public void SplitBlockAtLine(int lineIndex, out string currentLine, out string linesBefore, out string linesAfter)
        {
            List<string> lines = GetBlockLines(lineIndex, out var firstLine);
            if (lines.Count == 0)
            {
                currentLine = "";
                linesBefore = linesAfter = "";
                return;
            }

            StringBuilder stringBuilder = new StringBuilder();
            StringBuilder stringBuilder2 = new StringBuilder();
            // Indexes into the block by subtracting firstLine. For firstLine 3, lineIndex 5 and 7
            // lines, entries 0–1 become the "before" text, entry 2 is the current line, and
            // entries 3–6 become the "after" text.
            for (int i = firstLine; i < lineIndex; i++)
            {
                // Each earlier line is followed by a separator, while each later line is preceded
                // by one. The earlier entries already carry the suffix that GetBlockLines
                // appended.
                stringBuilder2.Append(lines[i - firstLine] + _xx_xx_xxxx____x__xxx__x("¿", "©´\u0005<hMMàïx"));
            }

            currentLine = lines[lineIndex - firstLine];
            for (int j = lineIndex + 1; j - firstLine < lines.Count; j++)
            {
                stringBuilder.Append(_xx_xx_xxxx____x__xxx__x("Õ", "") + lines[j - firstLine]);
            }

            linesBefore = stringBuilder2.ToString();
            linesAfter = stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the default style for every item; the item is ignored.
        /// </summary>
        private _x____xx__x__xx_xxx_xxx GetDefaultStyle(____xx_x_xxxx_x_xxx__x_ item)
        {
            return _x____xx__x__xx_xxx_xxx.Default;
        }
    }
}
