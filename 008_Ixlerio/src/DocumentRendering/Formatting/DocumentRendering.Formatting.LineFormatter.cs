/*
 * Turns a SheetBlock of per-character rows back into one line of marked-up text, and reshapes a
 * list of blocks around its marker rows. BuildLineText first writes the line-level prefixes held
 * in the block's LineState. It then walks the rows, comparing each with the one before, so a
 * formatting span is closed or opened only where the state changes. It also reports where
 * selection and caret markers fall in the resulting string. ExtractMarkedBlocks builds a new block
 * list in which later markers join the block holding the first one, and it adds a closing code
 * fence when the fences are unbalanced. FindMarkerBounds locates the first and last marker rows
 * across a block list.
 */
using System.Collections.Generic;
using System.Text;
using System.Linq;
using DocumentRendering.Sheets;
using SkiaSharp;
using WelreLio.TextTools;

namespace DocumentRendering.Formatting
{
    public partial class LineFormatter
    {
        /// <summary>
        /// Thin wrapper that hands text and key to WelreLio.EncodedStringTable.Decode and returns
        /// its result unchanged.
        /// </summary>
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Returns the line for one block. Each out parameter receives the offset into the returned
        /// string where a selection start, selection end or caret marker row sits, and stays null
        /// when the block has no marker of that kind.
        /// </summary>
        private string BuildLineText(SheetBlock block, out int? selectionStart, out int? selectionEnd, out int? caret)
        {
            // Null rather than 0 is the "absent" value, since 0 is a valid offset for a marker at
            // the very start of the line.
            selectionStart = null;
            selectionEnd = null;
            caret = null;

            var builder = new StringBuilder();

            _ = block.State.Depth;

            // One decoded prefix is written per quote level, so a QuoteLevel of 3 writes it three
            // times before anything else.
            for (var level = 0; level < block.State.QuoteLevel; level++)
            {
                builder.Append(DecryptString("òó", "\u0094®¤ä]\u0011XâÀd"));
            }

            // An alignment prefix is written only when the alignment differs from both
            // TextAlignment.Default and __x_x_x____x_x_x__x_xx_.DefaultAlignment.
            if (block.State.Alignment != TextAlignment.Default && block.State.Alignment != __x_x_x____x_x_x__x_xx_.DefaultAlignment)
            {
                builder.Append(AddressHelper.AlignmentPrefix(block.State.Alignment));
            }

            if (block.State.TabCount != 0)
            {
                builder.Append('\t', block.State.TabCount);
            }

            // None and Body write nothing. Any other kind writes '#' repeated by its integer
            // value, then a space, so a value of 2 gives "## ".
            if (block.State.Indent != IndentKind.None && block.State.Indent != IndentKind.Body)
            {
                builder.Append('#', (int)block.State.Indent);
                builder.Append(' ');
            }

            if (block.State.IsCallout)
            {
                builder.Append(DecryptString("\u008E\u008B", "[\u001FÒWÄî\u0012³"));
            }

            if (block.State.IsListItem)
            {
                // ListKind values other than Bullet and Dash add no list prefix.
                switch (block.State.ListKind)
                {
                    case ListKind.Bullet:
                        builder.Append(DecryptString("¸º", "\u00A0\u0014ìñV"));
                        break;
                    case ListKind.Dash:
                        builder.Append(DecryptString("FR", "ýÝ6Y\u0082\u0007ìø6:Mä"));
                        break;
                }
            }

            if (block.State.IsNumbered)
            {
                // The item number is written in decimal, followed by a decoded suffix.
                builder.Append($"{block.State.Number}{DecryptString(").", "")}");
            }

            // These trackers hold the previous row's values. They start as an empty link,
            // SKColor.Empty and null, so the first row closes nothing.
            string? previousLink = "";
            var previousForeground = SKColor.Empty;
            var previousBackground = SKColor.Empty;
            var previousFont = (string?)null;
            var previousStyle = (string?)null;

            // previous starts as a blank row built the same way as the end row below, so the first
            // real row only opens spans where it differs from that blank row.
            var previous = new SheetRow(null, false);
            SheetRow? next = null;

            // The loop runs one step past the last row. At index == Count a blank row is compared
            // with the last real row, which closes spans still open at the end of the line.
            for (var index = 0; index < block.Rows.Count + 1; index++)
            {
                var row = index == block.Rows.Count ? new SheetRow(null, false) : block.Rows[index];

                var isSpace = row.Character == ' ';

                // next is the following real row, or null for the last real row and the end row;
                // the space-bridging checks below only apply when next is non-null.
                if (index < block.Rows.Count - 1)
                {
                    next = block.Rows[index + 1];
                }
                else
                {
                    next = null;
                }

                // Closers are written first, in exactly the reverse of the order used by the
                // openers further down (delimiter, inline code, link, style, colors, font,
                // strikethrough, underline, bold, italic, highlight, mark), which keeps the markup
                // nested.
                if (!row.HasDelimiter && previous.HasDelimiter)
                {
                    builder.Append(previous.Delimiter);
                }

                if (!row.IsInlineCode && previous.IsInlineCode)
                {
                    builder.Append(____xx____x_xx_x_x__xx);
                }

                // A link closes when the URL changes away from a non-empty one. The closer carries
                // previous.LinkUrl between two decoded fragments, so the URL follows the linked
                // text.
                if (row.LinkUrl != previousLink && !string.IsNullOrEmpty(previousLink))
                {
                    builder.Append(DecryptString("÷\u0099", "") + previous.LinkUrl + DecryptString("\u008C", "°É\t\"NQß\u0087¬v\u0083K*"));
                }

                // Style, background, foreground and font close in the same pattern: when the value
                // changes from a set one, the old value is written between two decoded fragments,
                // with colors passed through ColorFormatter.ToHex.
                if (row.StyleName != previousStyle && previousStyle != null)
                {
                    builder.Append(DecryptString("ýæ¦¨\u009A\u0086\u0094Å\"aa{h\u000EYXBZ|", "\u0016\u00AD\u0008ûÁ"))
                        .Append(previousStyle)
                        .Append(DecryptString("£¡µë§", "éá#\u0092à§Nh%Í±"));
                }

                if (row.BackgroundColor != previousBackground && previousBackground != SKColor.Empty)
                {
                    builder.Append(DecryptString("\u008F\u0094°¾¨´ºÛÏ\u0096\u009A`avjpSCP\u0016!&<8,_", "\u009Fè=ï}*[â\u0095DûÛº"))
                        .Append(ColorFormatter.ToHex(previousBackground))
                        .Append(DecryptString("@@J\nD", "zÎp¨\u0005\u0011E~X"));
                }

                if (row.ForegroundColor != previousForeground && previousForeground != SKColor.Empty)
                {
                    builder.Append(DecryptString("NqTEîTVóÚãå6áðAþ-ÍhéIÝÉÇ\u0081²¿¿½C¯\u0097", "\u009Ch+(*Ì+K"))
                        .Append(ColorFormatter.ToHex(previousForeground))
                        .Append(DecryptString("ÑÓ8t*", "Aôb[³\u0089\u008D"));
                }

                if (row.FontName != previousFont && previousFont != null)
                {
                    builder.Append(DecryptString("#5<\u001FKe4ßv-:VößXvÇÆø\u0082Êá", "'w`c)\u0011-\u0007"))
                        .Append(previousFont)
                        .Append(DecryptString("£¡µë§", "×JðnÜ,§À\u0095"));
                }

                // Strikethrough and underline close only on a row that is not a space and carries
                // a character or marker, or on the end row. A space row or a row with no content
                // writes no closer at that point.
                if (!isSpace && (row.Character.HasValue || row.IsMarker || index == block.Rows.Count) && !row.IsStrikethrough && previous.IsStrikethrough)
                {
                    builder.Append(____xxx___xx_x_xx_x__x);
                }

                if (!isSpace && (row.Character.HasValue || row.IsMarker || index == block.Rows.Count) && !row.IsUnderline && previous.IsUnderline)
                {
                    builder.Append(_xx_xx______xxxxx____x_x);
                }

                // Bold, italic, highlight and mark share a bridging rule. When a space sits
                // between a formatted previous row and a next row in the same state, the space
                // takes the previous row's flag instead of closing the span. For bold rows "a", "
                // ", "b", this yields one bold span around "a b" rather than two.
                if (!row.IsBold && previous.IsBold)
                {
                    if (isSpace && next != null && previous.IsBold == next.IsBold)
                    {
                        row.IsBold = previous.IsBold;
                    }
                    else if (row.IsBold)
                    {
                        builder.Append(__xx__xxxxx_xxxx_x_xx__x);
                    }
                    else
                    {
                        builder.Append(___xxx___x_x____x_xx);
                    }
                }

                if (!row.IsItalic && previous.IsItalic)
                {
                    if (isSpace && next != null && previous.IsItalic == next.IsItalic)
                    {
                        row.IsItalic = previous.IsItalic;
                    }
                    else if (row.IsItalic)
                    {
                        builder.Append(_x__xxxx__xxx__x_x_xxx);
                    }
                    else
                    {
                        builder.Append(_xx___xxx_xxxx_x_x_xxxx_);
                    }
                }

                if (!row.IsHighlighted && previous.IsHighlighted)
                {
                    if (isSpace && next != null && previous.IsHighlighted == next.IsHighlighted)
                    {
                        row.IsHighlighted = previous.IsHighlighted;
                    }
                    else if (_xxx__x___xxx_xx.UseAlternateHighlight)
                    {
                        builder.Append(_x_xxx____xx_xx_xxxx__xx);
                    }
                    else
                    {
                        builder.Append(_x_xxxx_xx__x_x__x_xxxxx);
                    }
                }

                if (!row.IsMarked && previous.IsMarked)
                {
                    if (isSpace && next != null && previous.IsMarked == next.IsMarked)
                    {
                        row.IsMarked = previous.IsMarked;
                    }
                    else
                    {
                        builder.Append(___x____xxx__x__xxx_xx__);
                    }
                }

                // Opening a mark writes the same token that closes one.
                if (row.IsMarked && !previous.IsMarked)
                {
                    if (isSpace && next != null && previous.IsMarked == next.IsMarked)
                    {
                        row.IsMarked = previous.IsMarked;
                    }
                    else
                    {
                        builder.Append(___x____xxx__x__xxx_xx__);
                    }
                }

                if (row.IsHighlighted && !previous.IsHighlighted)
                {
                    if (isSpace && next != null && previous.IsHighlighted == next.IsHighlighted)
                    {
                        row.IsHighlighted = previous.IsHighlighted;
                    }
                    else if (_xxx__x___xxx_xx.UseAlternateHighlight)
                    {
                        builder.Append(_x_xxx____xx_xx_xxxx__xx);
                    }
                    else
                    {
                        builder.Append(_x_xxxx_xx__x_x__x_xxxxx);
                    }
                }

                // On the opening side the bridge works in reverse. A formatted space between two
                // rows that lack the format takes their unformatted state, so no span is opened
                // around just a space.
                if (row.IsItalic && !previous.IsItalic)
                {
                    if (isSpace && next != null && previous.IsItalic == next.IsItalic)
                    {
                        row.IsItalic = previous.IsItalic;
                    }
                    else if (row.IsItalic)
                    {
                        builder.Append(_x__xxxx__xxx__x_x_xxx);
                    }
                    else
                    {
                        builder.Append(_xx___xxx_xxxx_x_x_xxxx_);
                    }
                }

                if (row.IsBold && !previous.IsBold)
                {
                    if (isSpace && next != null && previous.IsBold == next.IsBold)
                    {
                        row.IsBold = previous.IsBold;
                    }
                    else if (row.IsBold)
                    {
                        builder.Append(__xx__xxxxx_xxxx_x_xx__x);
                    }
                    else
                    {
                        builder.Append(___xxx___x_x____x_xx);
                    }
                }

                // As with their closers, underline and strikethrough open only on a non-space row
                // carrying a character or marker.
                if (!isSpace && (row.Character.HasValue || row.IsMarker) && row.IsUnderline && !previous.IsUnderline)
                {
                    builder.Append(_xx_xx______xxxxx____x_x);
                }

                if (!isSpace && (row.Character.HasValue || row.IsMarker) && row.IsStrikethrough && !previous.IsStrikethrough)
                {
                    builder.Append(____xxx___xx_x_xx_x__x);
                }

                // Font, foreground, background and style openers write only a decoded fragment;
                // their values are emitted later, inside the matching closers.
                if (row.FontName != previousFont && row.FontName != null)
                {
                    builder.Append(DecryptString("a\u0019", "P\u0086|\u0008ø)"));
                }

                if (row.ForegroundColor != previousForeground && row.ForegroundColor != SKColor.Empty)
                {
                    builder.Append(DecryptString("¥Ý", ""));
                }

                if (row.BackgroundColor != previousBackground && row.BackgroundColor != SKColor.Empty)
                {
                    builder.Append(DecryptString("ù±", "ô\u0098×^h"));
                }

                if (row.StyleName != previousStyle && row.StyleName != null)
                {
                    builder.Append(DecryptString("¹ñ", "}\"Ò\u0011\u008Dsç[¡Å"));
                }

                // '[' is written whenever the URL changes to a non-empty one; the URL itself
                // appears only when the link closes.
                if (row.LinkUrl != previousLink && !string.IsNullOrEmpty(row.LinkUrl))
                {
                    builder.Append('[');
                }

                if (row.IsInlineCode && !previous.IsInlineCode)
                {
                    builder.Append(____xx____x_xx_x_x__xx);
                }

                if (row.HasDelimiter && !previous.HasDelimiter)
                {
                    builder.Append(row.Delimiter);
                }

                // A target starting with CacheEntry.FormulaPrefix is parsed with
                // SheetDirective.Parse, and its expression is written only when it is non-empty,
                // so an empty expression adds nothing. Any other reference writes its label and
                // then its target between decoded fragments.
                if (row.HasReference)
                {
                    if (row.Reference.Value.Target.StartsWith(CacheEntry.FormulaPrefix))
                    {
                        var directive = SheetDirective.Parse(row.Reference.Value.Target);

                        if (directive.Expression.Length > 0)
                        {
                            builder.Append(DecryptString("¶½", "\u0085«èxÏônÈÕú\u0097³")).Append(directive.Expression + DecryptString("\u008F\u0096", "ûÓÑ\nÚÑ²\u009B"));
                        }
                    }
                    else
                    {
                        builder.Append(DecryptString("[Ú", "")).Append(row.Reference.Value.Label).Append(DecryptString("\u0019c", "E\u0084_\u001BÃ\u0098¥}^")).Append(row.Reference.Value.Target).Append(DecryptString("t", ""));
                    }
                }

                // After the formatting tokens, a row's content is written in a fixed order: raw
                // text, checked box, line break, unchecked box, page break, code fence, escape,
                // then the character itself.
                if (row.HasRawText)
                {
                    builder.Append(row.RawText);
                }

                if (row.IsChecked)
                {
                    builder.Append(DecryptString("¼åü«", ""));
                }

                if (row.IsLineBreak)
                {
                    builder.Append(AddressHelper.LineBreak);
                }

                if (row.IsUnchecked)
                {
                    builder.Append(DecryptString("(!>", "+qC%®\u0014§"));
                }

                if (row.IsPageBreak)
                {
                    builder.Append(DecryptString("LEB[P©¦¿´\u008D", "\\ïx\u009C¯v\u0002.N"));
                }

                if (row.IsCodeFence)
                {
                    builder.Append(DecryptString("Ú¡¨", ""));
                }

                // Escaped rows get a backslash before their character only when they are not
                // inside inline code.
                if (row.IsEscaped && !row.IsInlineCode)
                {
                    builder.Append('\\');
                }

                if (row.Character.HasValue)
                {
                    builder.Append(row.Character.Value);
                }

                // A marker offset is captured after all earlier output and this row's formatting
                // tokens, so it indexes into the final string. With no line prefixes or
                // formatting, rows 'a', 'b', caret give caret = 2.
                if (row.IsMarker)
                {
                    switch (row.MarkerKind)
                    {
                        case MarkerKind.SelectionStart:
                            selectionStart = builder.Length;
                            break;
                        case MarkerKind.SelectionEnd:
                            selectionEnd = builder.Length;
                            break;
                        case MarkerKind.Caret:
                            caret = builder.Length;
                            break;
                    }
                }

                // Trackers advance only after output, so the next row compares against this row,
                // including any flag the space bridge assigned to it.
                previousLink = row.LinkUrl;
                previousStyle = row.StyleName;
                previousFont = row.FontName;
                previousBackground = row.BackgroundColor;
                previousForeground = row.ForegroundColor;
                previous = row;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Finds the first block whose HasMarkers is true and the index of its first marker row,
        /// then the last such block and the index of its last marker row. When only one block has
        /// markers, both pairs refer to that block.
        /// </summary>
        private void FindMarkerBounds(List<SheetBlock> blocks, out SheetBlock firstBlock, out SheetBlock lastBlock, out int firstIndex, out int lastIndex)
        {
            firstBlock = blocks.FirstOrDefault(block => block.HasMarkers);
            firstIndex = firstBlock.Rows.FindIndex(row => row.IsMarker);

            lastBlock = blocks.LastOrDefault(block => block.HasMarkers);
            lastIndex = lastBlock.Rows.FindLastIndex(row => row.IsMarker);
        }

        /// <summary>
        /// Returns a new block list. Blocks and rows are kept before the first marker and after the
        /// third, all markers are gathered into the block where the first one appeared, and a code
        /// fence is appended when the fences are unbalanced.
        /// </summary>
        private List<SheetBlock> ExtractMarkedBlocks(List<SheetBlock> blocks)
        {
            var result = new List<SheetBlock>();
            // markerCount counts marker rows across all blocks seen so far; ordinary content is
            // kept only while it is 0 or 3.
            var markerCount = 0;
            SheetBlock? current = null;

            foreach (var block in blocks)
            {
                if (!block.HasMarkers)
                {
                    // An unmarked block is copied, with a fresh copy of its LineState and the same
                    // LineIndex, only before the first marker or after the third. Unmarked blocks
                    // falling between those points are dropped.
                    if (markerCount is 0 or 3)
                    {
                        SheetBlock copy = new(new LineState(block.State), block.LineIndex);
                        result.Add(copy);
                        copy.InsertRows(0, block.Rows);
                    }
                }
                else
                {
                    // Each marked block gets its own part. Rows before the first marker land
                    // there, and the part becomes current when it holds that first marker.
                    SheetBlock part = new(new LineState(block.State), block.LineIndex);

                    foreach (var row in block.Rows)
                    {
                        if (row.IsMarker)
                        {
                            markerCount++;
                            // firstMarker is looked up before current changes, so for every later
                            // marker it is the first marker row of the block that took the first
                            // marker.
                            var firstMarker = current == null ? null : current.Rows.FirstOrDefault(item => item.IsMarker);
                            if (markerCount == 1)
                            {
                                current = part;
                                part.AddRow(row);
                            }
                            else
                            {
                                // Later markers copy the first marker's style and are appended to
                                // that same block, so markers from different blocks end up
                                // together.
                                row.CopyStyleFrom(firstMarker);
                                current.AddRow(row);
                            }
                        }
                        else if (markerCount is 0 or 3)
                        {
                            // Non-marker rows go to part before any marker, and to current after
                            // the third marker, skipping code fences in that case. Rows seen while
                            // one or two markers have passed, or after a fourth, are dropped.
                            if (markerCount == 0)
                            {
                                part.AddRow(row);
                            }
                            else if (!row.IsCodeFence)
                            {
                                current.AddRow(row);
                            }
                        }
                    }

                    // A part left empty is not added, for example a block whose rows all went to
                    // current.
                    if (part.Rows.Count > 0)
                    {
                        // The indent is read from the first input block, not this one. If it is
                        // neither None nor Body, and this part would be the first result, starts
                        // with a marker and has StartsSection set, its indent becomes
                        // Continuation.
                        var indent = blocks[0].State.Indent;
                        var isIndented = indent != IndentKind.None && indent != IndentKind.Body;
                        var startsWithMarker = part.Rows.First().IsMarker;

                        if (isIndented && startsWithMarker && part.StartsSection && result.Count == 0)
                        {
                            part.State.Indent = IndentKind.Continuation;
                        }

                        result.Add(part);
                    }
                }
            }

            // Counts the input blocks containing at least one code fence row. An odd count, such
            // as 3, adds a block holding only a code fence row, one line after the last result
            // block.
            if (new List<SheetBlock>(blocks.Where(block => block.Rows.Any(row => row.IsCodeFence))).Count % 2 != 0)
            {
                SheetBlock closing = new(new LineState(), result.Last().LineIndex + 1);
                closing.AddRow(new(null, false) { IsCodeFence = true });
                result.Add(closing);

                // If the source line after the last input block is blank according to
                // AddressHelper.IsBlank, an empty block is added after the closing fence.
                if (AddressHelper.IsBlank(__x_x_x____x_x_x__x_xx_.GetLineText(blocks.Last().LineIndex + 1)))
                {
                    SheetBlock trailing = new(new LineState(), result.Last().LineIndex + 1);
                    result.Add(trailing);
                }
            }

            return result;
        }
    }
}
