/*
 * Rewrites a single line by locating paired open and close markers, link spans and masked
 * regular-expression matches, then collecting position-based edits that are applied to the line in
 * two passes. It also supplies read-only helpers over the enclosing document's lines: extracting
 * text between positions, finding the word at a position, testing word boundaries, gathering a
 * block of adjacent lines, and reporting which markup definitions apply in the current mode. The
 * line rewrite works on a masked working copy to find positions, but applies the edits to the
 * unmasked line. The block helpers all build on GetBlockLines.
 */
using Ixlerio._x_x_x__x__x_x___x_xx_;
using System;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio._xxxxxx__x___xxx_xxxx_;
namespace Ixlerio._x__xx__xx__x_x___xx_x_x
{
    public partial class _xx_xx_x_x__x__xx_xx_xx
    {
        /// <summary>
        /// Makes two passes over the line. The first replaces every occurrence of five markup
        /// definitions, handled in a fixed order. The second removes every link span from that
        /// result, keeps only the first one, and re-inserts it at a position chosen by the parser.
        /// Both passes record TextEditReplacement entries rather than editing in place, so all
        /// offsets refer to one unchanged string per pass.
        /// </summary>
        private string
        _x___x_x___x_xxx_x_x__x
        (
            string source
        )
        {
            // A horizontal-rule line is returned as it stands, skipping even the initial
            // transformation below.
            if
            (
                MarkdownLineParser.IsHorizontalRule
                (
                    source
                )
            )
            {
                return source;
            }
            // The transformed string becomes the base for every offset that follows and is the
            // string the first pass finally edits.
            source = MarkdownLineParser._xxxxxx_x__xx__xxx__x_x_
            (
                source,
                __xx_xx_x__xxx_x_xxx___
                (
                    "8i`'",
                    "S×ßøOnÓ²G"
                )
            );
            // Offsets here are measured in the masked copy `text` but applied to `source`, so the
            // masking steps must leave every character position where it was in `source`.
            List<_x_x_x__x__x_x___x_xx_.TextEditReplacement> replacements = new List<_x_x_x__x__x_x___x_xx_.TextEditReplacement>();
            // Markers are processed one after another, and each match is masked out of `text`
            // before the search continues. Characters already taken by an earlier definition are
            // therefore not seen by later ones, so reordering this array can change the output.
            MarkupDefinition[] markers = new MarkupDefinition[5]
            {
                MarkdownLineParser.___x_xx_xxx__xx_____xx__,
                MarkdownLineParser.____x_xx__xx__x_x__x_x,
                MarkdownLineParser.__xx_x_x_xxx__xxxx__,
                MarkdownLineParser._x_x____xxx_______x__xx_,
                MarkdownLineParser._xx_x_xxx____x_x____x
            };
            // `item` is the column where the next search for the current marker begins. It returns
            // to `initialStart` whenever the loop moves on to the next marker.
            int markerIndex = 0;
            int initialStart = 0;
            int item = initialStart;
            string text = source;
            // Regular-expression matches are masked before any marker search, so marker characters
            // inside those matches are not treated as markup.
            text = MaskMatches(text);
            // The loop stays on one marker as long as matches are found, moving `item` forward
            // each time. It moves to the next marker only after a search fails, so it ends only
            // once no further match exists for each definition in turn.
            while (markerIndex < markers.Length)
            {
                MarkupDefinition item2 = markers[markerIndex];
                string text2 = item2.Open;
                string text3 = item2.Close;
                // On success the parser reports where the open and close strings start and whether
                // a real closing marker exists. All three results are offsets into `text`.
                if
                (
                    MarkdownLineParser._x__x_x_xxx_x_xxx__x_x_
                    (
                        text,
                        text2,
                        text3,
                        item,
                        item2.WordEdges,
                        item2.CloseAtSpace,
                        item2.IgnoreSpacing,
                        out int openStart,
                        out int closeStart,
                        out bool hasClosing
                    )
                )
                {
                    // With no closing marker, the close string becomes empty. The close
                    // replacement then turns into a zero-length insertion at `closeStart`, and the
                    // close-masking loop further down appends nothing.
                    if (!hasClosing)
                    {
                        text3 = "";
                    }
                    // Each branch swaps the open and close markers for strings specific to its
                    // definition. Only the fifth definition also looks inside the span.
                    if (item2 == MarkdownLineParser.__xx_x_x_xxx__xxxx__)
                    {
                        replacements.Add
                        (
                            new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                            (
                                openStart,
                                text2.Length,
                                __xx_xx_x__xxx_x_xxx___
                                (
                                    "m+a",
                                    "ô{¶*!Ä\u0088t½}7"
                                )
                            )
                        );
                        replacements.Add
                        (
                            new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                            (
                                closeStart,
                                text3.Length,
                                __xx_xx_x__xxx_x_xxx___
                                (
                                    "",
                                    "\u001F\u009E\tÛ"
                                )
                            )
                        );
                    }
                    else if (item2 == MarkdownLineParser.___x_xx_xxx__xx_____xx__)
                    {
                        replacements.Add
                        (
                            new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                            (
                                openStart,
                                text2.Length,
                                __xx_xx_x__xxx_x_xxx___
                                (
                                    "¹ÿæø\u009F",
                                    ""
                                )
                            )
                        );
                        replacements.Add
                        (
                            new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                            (
                                closeStart,
                                text3.Length,
                                __xx_xx_x__xxx_x_xxx___
                                (
                                    "ÒÚ\u008Fqi,",
                                    ""
                                )
                            )
                        );
                    }
                    else if (item2 == MarkdownLineParser.____x_xx__xx__x_x__x_x)
                    {
                        replacements.Add
                        (
                            new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                            (
                                openStart,
                                text2.Length,
                                __xx_xx_x__xxx_x_xxx___
                                (
                                    ":~ak\u001C",
                                    ""
                                )
                            )
                        );
                        replacements.Add
                        (
                            new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                            (
                                closeStart,
                                text3.Length,
                                __xx_xx_x__xxx_x_xxx___
                                (
                                    "õÿ¤«\u0095Ò",
                                    "_\u001Cëb"
                                )
                            )
                        );
                    }
                    else if (item2 == MarkdownLineParser._x_x____xxx_______x__xx_)
                    {
                        replacements.Add
                        (
                            new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                            (
                                openStart,
                                text2.Length,
                                __xx_xx_x__xxx_x_xxx___
                                (
                                    "ý½ñ",
                                    "æ¢\u000E*i"
                                )
                            )
                        );
                        replacements.Add
                        (
                            new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                            (
                                closeStart,
                                text3.Length,
                                __xx_xx_x__xxx_x_xxx___
                                (
                                    "\u0007m<n",
                                    "c½1è¾@\u0006²ê\u008FÀ\u000C;"
                                )
                            )
                        );
                    }
                    else if (item2 == MarkdownLineParser._xx_x_xxx____x_x____x)
                    {
                        // `num` is the first column after the open marker, so the inner span runs
                        // from `num` up to `closeStart`.
                        int num = openStart + text2.Length;
                        // Link offsets are reported relative to the inner substring, which is why
                        // `num` is added to them below.
                        string text4 = MarkdownLineParser.____x__xx__xxxx_xx_xx
                        (
                            text.Substring(num, closeStart - num),
                            out int linkOffset,
                            out int linkLength
                        );
                        if (text4 != null)
                        {
                            // Two characters are dropped from each end of the found link. For
                            // example, a 10-character result keeps indices 2 to 7, six characters.
                            // Any result shorter than 4 characters would make Substring throw.
                            text4 = __xx_xx_x__xxx_x_xxx___
                            (
                                "K",
                                "KÎ\u001C5"
                            ) + text4.Substring(2, text4.Length - 4);
                            // The link text is deleted from the output, because a rewritten form
                            // of it is carried into the open-marker replacement instead.
                            replacements.Add
                            (
                                new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                                (
                                    num + linkOffset,
                                    linkLength,
                                    ""
                                )
                            );
                            // The link characters in `text` are overwritten with `linkLength`
                            // copies of the mask's first character, so the string length stays the
                            // same and later searches skip the link.
                            string text5 = text.Substring(0, num + linkOffset);
                            string text6 = new string(MarkdownLineParser.__xx_x____xxxxxxx_xxx_xx[0], linkLength);
                            string text7 = text.Substring(num + linkOffset + linkLength);
                            text = text5 + text6 + text7;
                        }
                        // When no link was found, `text4` is null, and C# concatenation treats
                        // null as empty. In that case the open replacement holds only the two
                        // decoded pieces.
                        replacements.Add
                        (
                            new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                            (
                                openStart,
                                text2.Length,
                                __xx_xx_x__xxx_x_xxx___
                                (
                                    "Áv|rt",
                                    "ê\u0004j¤ôN1"
                                ) + text4 + __xx_xx_x__xxx_x_xxx___
                                (
                                    "ó",
                                    ""
                                )
                            )
                        );
                        replacements.Add
                        (
                            new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                            (
                                closeStart,
                                text3.Length,
                                __xx_xx_x__xxx_x_xxx___
                                (
                                    "¶¾ëïÇÃ\u008A",
                                    ""
                                )
                            )
                        );
                    }
                    // For asymmetric markers the search resumes right after the open string, for
                    // example openStart 4 with a 2-character open gives 6. For identical open and
                    // close strings it resumes past the close start, for example closeStart 10
                    // gives 11.
                    item = ((!(text2 == text3)) ? (openStart + text2.Length) : (closeStart + 1));
                    // `text` is rebuilt with the open and close marker characters overwritten by
                    // the mask value, so the same pair cannot be matched again on the next
                    // iteration.
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append(text.Substring(0, openStart));
                    for (int i = 0; i < text2.Length; i++)
                    {
                        stringBuilder.Append(MarkdownLineParser.__xx_x____xxxxxxx_xxx_xx);
                    }
                    int length = closeStart - (openStart + text2.Length);
                    stringBuilder.Append(text.Substring(openStart + text2.Length, length));
                    for (int j = 0; j < text3.Length; j++)
                    {
                        stringBuilder.Append(MarkdownLineParser.__xx_x____xxxxxxx_xxx_xx);
                    }
                    stringBuilder.Append(text.Substring(closeStart + text3.Length));
                    text = stringBuilder.ToString();
                }
                else
                {
                    // No further match for this definition was found, so the loop moves to the
                    // next one and scans it from the start of the line.
                    markerIndex++;
                    item = initialStart;
                }
            }
            // `text8` is the line with all marker edits applied. The second pass measures its
            // offsets against this string.
            string text8 = _x_x_x__x__x_x___x_xx_.TextEditReplacement.ApplyAll
            (
                source,
                replacements
            );
            // `text9` is a working copy that gets masked as links are found. `replacements` is
            // cleared so the first pass's offsets are not applied a second time.
            string text9 = text8;
            replacements.Clear();
            // `text10` records only the first link found. Later links are still removed but are
            // not kept.
            string text10 = null;
            string item3;
            while (true)
            {
                item3 = MarkdownLineParser.____x__xx__xxxx_xx_xx
                (
                    text9,
                    out int foundStart,
                    out int foundLength
                );
                if (item3 == null)
                {
                    break;
                }
                if (text10 == null)
                {
                    text10 = __xx_xx_x__xxx_x_xxx___
                    (
                        "\0",
                        ""
                    ) + item3.Substring(2, item3.Length - 4);
                }
                // Every link found is deleted from `text8` by a zero-length replacement at its
                // span.
                replacements.Add
                (
                    new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                    (
                        foundStart,
                        foundLength,
                        ""
                    )
                );
                // The found link is masked at its full length, so the next search returns the
                // following link. The loop ends when the parser returns null.
                text9 = text9.Substring(0, foundStart) + new string(MarkdownLineParser.__xx_x____xxxxxxx_xxx_xx[0], foundLength) + text9.Substring(foundStart + foundLength);
            }
            // Reinsertion happens only when at least one link existed. Otherwise `replacements` is
            // empty and `text8` comes back with no further edits.
            if (text10 != null)
            {
                // The parser picks the insertion column within `text8`. Its `kind` and `value`
                // outputs are not used here.
                int insertPosition = MarkdownLineParser._x__x_xxxx_x_xx_x_xxx__x
                (
                    text8,
                    out LineType kind,
                    out string value
                );
                replacements.Add
                (
                    new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                    (
                        insertPosition,
                        0,
                        __xx_xx_x__xxx_x_xxx___
                        (
                            "¤ìÖÌÚ",
                            ""
                        ) + text10 + __xx_xx_x__xxx_x_xxx___
                        (
                            "F",
                            "\u001C\u007F¡;Ð$"
                        )
                    )
                );
                // A fixed string is appended at the very end of `text8`, alongside the reinserted
                // link near the insertion point.
                replacements.Add
                (
                    new _x_x_x__x__x_x___x_xx_.TextEditReplacement
                    (
                        text8.Length,
                        0,
                        __xx_xx_x__xxx_x_xxx___
                        (
                            "ýç¼¦¼\u008AÕ",
                            "s\u00AD¡þã\u009E>\""
                        )
                    )
                );
            }
            return _x_x_x__x__x_x___x_xx_.TextEditReplacement.ApplyAll
            (
                text8,
                replacements
            );
        }
        /// <summary>
        /// Replaces each match of the class regular expression with decoded pieces around group 1,
        /// with group 2 rewritten as the same number of 'x' characters.
        /// </summary>
        private string
        MaskMatches
        (
            string input
        )
        {
            return _____x__x_x__x_x__xx____.Replace
            (
                input,
                (Match match) =>
                {
                    // For example, a group 2 of "abc" becomes "xxx". Only its length is kept, so
                    // the masked content cannot be matched by later searches.
                    string masked = match.Groups[2].Value;
                    masked = new string('x', masked.Length);
                    return string.Concat
                    (
                        new string[5]
                        {
                            __xx_xx_x__xxx_x_xxx___
                            (
                                ")",
                                "þ?qÂ\u0011Þt"
                            ),
                            $"{match.Groups[1]}",
                            __xx_xx_x__xxx_x_xxx___
                            (
                                "0\\",
                                ""
                            ),
                            masked,
                            __xx_xx_x__xxx_x_xxx___
                            (
                                "ô",
                                "Nì¹è¦Æø\u00172Ùþ"
                            )
                        }
                    );
                }
            );
        }
        /// <summary>
        /// True for the last line, and for any index past it. Otherwise true only when the next
        /// line has zero length.
        /// </summary>
        private bool
        IsFollowedByEmptyLine
        (
            int lineIndex
        )
        {
            if (lineIndex >= LineCount - 1)
            {
                return true;
            }
            return GetLineText(lineIndex + 1).Length == 0;
        }
        private bool
        IsPrecededByEmptyLine
        (
            int lineIndex
        )
        {
            if (lineIndex == 0)
            {
                return true;
            }
            return GetLineText(lineIndex - 1).Length == 0;
        }
        /// <summary>
        /// Clamps both ends instead of throwing. A null value gives "", and a length of -1 means
        /// "to the end". For example, "hello" with start 3 and length 10 clamps the end to 5 and
        /// returns "lo".
        /// </summary>
        private static string
        SafeSubstring
        (
            string value,
            int start,
            int length = -1
        )
        {
            if (value == null)
            {
                return "";
            }
            start = Math.Min(start, value.Length);
            int num = (length != -1) ? Math.Min(start + length, value.Length) : value.Length;
            return value.Substring(start, num - start);
        }
        /// <summary>
        /// Returns the text from `start` up to the end column of `end`, which is exclusive. When
        /// `convert` is set, CleanText runs once over the whole result.
        /// </summary>
        public string
        GetText
        (
            ____xxx_xx__x_x__xxx____ start,
            ____xxx_xx__x_x__xxx____ end,
            bool convert = false
        )
        {
            // If either position is None, the result is empty rather than an exception.
            if (start == ____xxx_xx__x_x__xxx____.None || end == ____xxx_xx__x_x__xxx____.None)
            {
                return "";
            }
            // For a single line, the span is `end.Column - start.Column` characters long, clamped
            // by SafeSubstring.
            if (start.Line == end.Line)
            {
                string text = SafeSubstring
                (
                    GetLineText(start.Line),
                    start.Column,
                    end.Column - start.Column
                );
                if (convert)
                {
                    text = CleanText(text);
                }
                return text;
            }
            // For multiple lines, the result is the tail of the first line, every full line
            // between, and the head of the last line. A decoded separator follows each line except
            // the last.
            string text2 = GetLineText(start.Line);
            text2 = SafeSubstring
            (
                text2,
                start.Column
            );
            string text3 = GetLineText(end.Line);
            text3 = SafeSubstring
            (
                text3,
                0,
                end.Column
            );
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(text2 + __xx_xx_x__xxx_x_xxx___
            (
                "|",
                "wCfUdBh\u0017`"
            ));
            for (int i = start.Line + 1; i < end.Line; i++)
            {
                stringBuilder.Append(GetLineText(i) + __xx_xx_x__xxx_x_xxx___
                (
                    "i",
                    "u\u0003J\u00A0Q)@stîà"
                ));
            }
            stringBuilder.Append(text3);
            string text4 = stringBuilder.ToString();
            if (convert)
            {
                text4 = CleanText(text4);
            }
            return text4;
        }
        /// <summary>
        /// Finds the run of word characters covering `position` and returns it, along with its
        /// start and exclusive end positions on the same line.
        /// </summary>
        public string
        GetWordAt
        (
            ____xxx_xx__x_x__xxx____ position,
            out ____xxx_xx__x_x__xxx____ wordStart,
            out ____xxx_xx__x_x__xxx____ wordEnd
        )
        {
            string text = GetLineText(position.Line);
            // Emoji and markup marker characters are replaced with spaces in a same-length copy.
            // This keeps columns aligned with the real line while stopping those characters from
            // joining a word.
            char[] chars = text.ToCharArray();
            bool changed = false;
            ____x_xx____xxxxx._xx_xxx___xx_x_x__x_____.FindEmoji
            (
                text,
                delegate(int index, int length)
                {
                    changed = true;
                    for (int k = index; k < index + length; k++)
                    {
                        chars[k] = ' ';
                    }
                }
            );
            for (int i = 0; i < chars.Length; i++)
            {
                if (MarkdownMarkerCharacters.IsMarker(chars[i]))
                {
                    chars[i] = ' ';
                    changed = true;
                }
            }
            if (changed)
            {
                text = new string(chars);
            }
            // If the column is past the end or not on a word character, both out positions equal
            // `position` and the word is empty.
            if (position.Column >= text.Length || !TextCharacterClasses.IsWordChar(text[position.Column]))
            {
                wordStart = (wordEnd = position);
                return "";
            }
            // The scan runs left and right from the column while characters are word characters.
            // For example, word characters at columns 4 to 6 with non-word neighbours give a start
            // of 4, an end of 7, and three characters.
            int num = -1;
            for (int num2 = position.Column; num2 >= 0 && TextCharacterClasses.IsWordChar(text[num2]); num2--)
            {
                num = num2;
            }
            int num3 = -1;
            for (int num4 = position.Column; num4 < text.Length && TextCharacterClasses.IsWordChar(text[num4]); num4++)
            {
                num3 = num4;
            }
            wordStart = new ____xxx_xx__x_x__xxx____(position.Line, num);
            wordEnd = new ____xxx_xx__x_x__xxx____(position.Line, num3 + 1);
            return text.Substring(num, num3 - num + 1);
        }
        /// <summary>
        /// Only the character before the column matters here. Whitespace or a separator there
        /// counts as being after a separator.
        /// </summary>
        public bool
        IsAfterSeparator
        (
            ____xxx_xx__x_x__xxx____ position
        )
        {
            TextCharacterClasses.GetCharsAround
            (
                GetLineText(position.Line),
                position.Column,
                out char before,
                out char after
            );
            return TextCharacterClasses.IsWhitespace(before) || TextCharacterClasses.IsSeparator(before);
        }
        /// <summary>
        /// True only when the characters on both sides of the column are word characters.
        /// </summary>
        public bool
        IsInsideWord
        (
            ____xxx_xx__x_x__xxx____ position
        )
        {
            TextCharacterClasses.GetCharsAround
            (
                GetLineText(position.Line),
                position.Column,
                out char before,
                out char after
            );
            return TextCharacterClasses.IsWordChar(before) && TextCharacterClasses.IsWordChar(after);
        }
        /// <summary>
        /// True when a word character follows the column and the one before it is not. IsAtWordEnd
        /// below is the mirror case.
        /// </summary>
        public bool
        IsAtWordStart
        (
            ____xxx_xx__x_x__xxx____ position
        )
        {
            TextCharacterClasses.GetCharsAround
            (
                GetLineText(position.Line),
                position.Column,
                out char before,
                out char after
            );
            return !TextCharacterClasses.IsWordChar(before) && TextCharacterClasses.IsWordChar(after);
        }
        public bool
        IsAtWordEnd
        (
            ____xxx_xx__x_x__xxx____ position
        )
        {
            TextCharacterClasses.GetCharsAround
            (
                GetLineText(position.Line),
                position.Column,
                out char before,
                out char after
            );
            return TextCharacterClasses.IsWordChar(before) && !TextCharacterClasses.IsWordChar(after);
        }
        /// <summary>
        /// Derives the last line index from GetBlockLines. For an index past the document, the list
        /// is empty, so `lastLine` becomes `lineIndex - 1`.
        /// </summary>
        private void
        GetBlockLineRange
        (
            int lineIndex,
            out int firstLine,
            out int lastLine
        )
        {
            List<string> lines = GetBlockLines(lineIndex, out firstLine);
            lastLine = firstLine + lines.Count - 1;
        }
        /// <summary>
        /// Collects the lines around `lineIndex` that belong to the same block, stopping at lines
        /// the parser treats as boundaries. `firstLine` reports the index of the first returned
        /// line.
        /// </summary>
        public List<string>
        GetBlockLines
        (
            int lineIndex,
            out int firstLine
        )
        {
            List<string> lines = new List<string>();
            LinkedList<string> previousLines = new LinkedList<string>();
            firstLine = lineIndex;
            if (lineIndex >= LineCount)
            {
                return lines;
            }
            string text = GetLineText(lineIndex);
            // Only the requested line goes through ResolveLineText. Neighbouring lines are used as
            // read.
            if (IsContentsLine(text))
            {
                text = ResolveLineText(text, lineIndex);
            }
            // When the class flag is off, or the line itself is a boundary, the block is just this
            // one line.
            if (!__x_____xxxxxxx__x__x__ || MarkdownLineParser.__xxxx___x______xxxxxx(text))
            {
                lines.Add(text);
                return lines;
            }
            // Walks upward until a boundary line or the top of the document. Each earlier line
            // gets a decoded suffix and is prepended so the original order is kept.
            int num = firstLine = lineIndex - 1;
            bool flag = true;
            while (num >= 0)
            {
                string text2 = GetLineText(num);
                if (MarkdownLineParser.__xxxx___x______xxxxxx(text2))
                {
                    break;
                }
                // `flag` stays true only if every earlier line starts with a decoded prefix,
                // compared case-insensitively. With no earlier lines it also stays true.
                if (!text2.StartsWith(__xx_xx_x__xxx_x_xxx___
                (
                    "Þ&-4",
                    ""
                ), StringComparison.OrdinalIgnoreCase))
                {
                    flag = false;
                }
                firstLine = num;
                previousLines.AddFirst(text2 + __xx_xx_x__xxx_x_xxx___
                (
                    "»",
                    "\u007FIàñøøS´\u0089"
                ));
                num--;
            }
            // When every earlier line carries that prefix, they are dropped and the block starts
            // at `lineIndex` itself.
            if (flag)
            {
                firstLine = lineIndex;
            }
            else
            {
                lines.AddRange(previousLines);
            }
            lines.Add(text);
            // Lines below are added without the suffix, up to the next boundary line. This
            // downward walk is skipped only when `flag` is true and the current line starts with a
            // second decoded prefix.
            if (!flag || !text.StartsWith(__xx_xx_x__xxx_x_xxx___
            (
                "èïöý",
                "\t&Ù¿&Ý\u0089\u0091¶æ"
            ), StringComparison.OrdinalIgnoreCase))
            {
                for (num = lineIndex + 1; num < LineCount; num++)
                {
                    string text3 = GetLineText(num);
                    if (MarkdownLineParser.__xxxx___x______xxxxxx(text3))
                    {
                        break;
                    }
                    lines.Add(text3);
                }
            }
            return lines;
        }
        /// <summary>
        /// Splits the block around `lineIndex` into the line itself, the joined text before it, and
        /// the joined text after it. All three stay empty when the block is empty.
        /// </summary>
        public void
        __xxx___xx_xx_x_xx_
        (
            int lineIndex,
            out string line,
            out string before,
            out string after
        )
        {
            line = (before = (after = ""));
            List<string> list = GetBlockLines(lineIndex, out int start);
            if (list.Count == 0)
            {
                return;
            }
            StringBuilder stringBuilder = new StringBuilder();
            StringBuilder stringBuilder2 = new StringBuilder();
            // Block indices are converted to list indices by subtracting `start`. Each earlier
            // line gets another decoded string on top of the suffix GetBlockLines already added.
            for (int i = start; i < lineIndex; i++)
            {
                stringBuilder2.Append(list[i - start] + __xx_xx_x__xxx_x_xxx___
                (
                    "[",
                    "\u00AD\n\u008E5\u0081"
                ));
            }
            line = list[lineIndex - start];
            // Each later line is preceded by a decoded string, so `after` begins with it whenever
            // it is not empty.
            for (int j = lineIndex + 1; j - start < list.Count; j++)
            {
                stringBuilder.Append(__xx_xx_x__xxx_x_xxx___
                (
                    "\u0092",
                    ""
                ) + list[j - start]);
            }
            before = stringBuilder2.ToString();
            after = stringBuilder.ToString();
        }
        /// <summary>
        /// Picks the markup set for the current Mode. The alternate set is chosen only in one mode
        /// and only when the settings ask for it. Modes other than the two checked return null.
        /// </summary>
        public MarkupDefinition[] ActiveMarkups
        {
            get
            {
                TextEditingMode result = Mode;
                if (result != TextEditingMode.__xx_xxxxx_x_xxx___xxxx)
                {
                    if (result == TextEditingMode._xx__xxx__x__xx_x_xx_xx_)
                    {
                        if (MarkdownParserSettings.UseAlternateMarkups)
                        {
                            return MarkdownLineParser._x_x___xx__xxxx_____x_xx;
                        }
                        return MarkdownLineParser.___xxx_x_x______xxx___xx;
                    }
                }
                else
                {
                    return MarkdownLineParser.___xxxx_x_xxx_x____x_x_x;
                }
                return null;
            }
        }
        /// <summary>
        /// Always returns the same markup array, whatever the mode.
        /// </summary>
        public MarkupDefinition[] _xx_x_xx_xxxxx_x_x__xxx_
        {
            get
            {
                return MarkdownLineParser.___x__xx_____xxx_x_x_xx_;
            }
        }
        private ____xxx_xx__x_x__xxx____ DocumentStart
        {
            get
            {
                return new ____xxx_xx__x_x__xxx____(0, 0);
            }
        }
        /// <summary>
        /// Points just past the last character of the last line. An empty document gives (0, 0),
        /// the same as DocumentStart.
        /// </summary>
        private ____xxx_xx__x_x__xxx____ DocumentEnd
        {
            get
            {
                if (LineCount == 0)
                {
                    return new ____xxx_xx__x_x__xxx____(0, 0);
                }
                return new ____xxx_xx__x_x__xxx____(LineCount - 1, GetLineText(LineCount - 1).Length);
            }
        }
        /// <summary>
        /// The line kind is ignored, so every kind gets the Default alignment.
        /// </summary>
        private _xx_xxxx__x___x_xx_x_x_x GetDefaultAlignment(LineType kind)
        {
            return _xx_xxxx__x___x_xx_x_x_x.Default;
        }
    }
}
