/*
 * Converts sheet rows to plain text or to formatted markup and writes formatted lines back into
 * the sheet. ToPlainText, GetLines and FormatLines each start from BuildSegments on a
 * CellReference, and rows that BlockRules treats as document lines are handed to a nested
 * organizer. ApplyFormatting joins FormatLines to the shared organizer field: it replaces whole
 * rows with the produced text and then restores the selection. SetChunkFlags, MergeChunks and
 * MergeStyles combine cell styles and line states, keeping flags that any input sets and dropping
 * values on which the inputs disagree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SkiaSharp;
using DocumentRendering;
using Ixlerio.Sheets;

namespace Ixlerio.Formatting
{
    public partial class DocumentExporter
    {
        internal string ToPlainText(CellReference reference)
        {
            // Document lines are converted one line at a time through a nested organizer, while
            // ordinary rows go through the segment path below.
            if (BlockRules.IsDocumentLine(reference.Start.Row))
            {
                var lines = AddressHelper.SplitLines(BlockRules.GetLineText(reference.Start.Row), false);
                for (int i = 0; i < lines.Length - 1; i++)
                {
                    var line = AddressHelper.Normalize(lines[i], null);
                    // The line is passed to WithOrganizer, and the callback replaces it with the
                    // nested exporter's plain text for that organizer's selection.
                    ColumnFormatter.WithOrganizer(line, false, new Action<IIxlerioOrganizer>(delegate (IIxlerioOrganizer org)
                    {
                        line = org.Exporter.ToPlainText(org.Selection);
                    }));
                    line = line.Replace(DecryptString("Ù", "°ñ\u000F\"ñ\u0094ç"), AddressHelper.LineSeparator);
                    lines[i] = line;
                }
                // The converted lines are joined with a separator string returned by
                // DecryptString.
                return string.Join(DecryptString("W", "óß\u0002U\u0008êä;m\n8"), lines);
            }
            else
            {
                var blocks = BuildSegments(reference, false, false, false);
                var StrBuilder = new StringBuilder();
                foreach (var item in blocks)
                {
                    if (item.IsDocument)
                    {
                        // A newline is added only between entries, so the result has no leading or
                        // trailing newline.
                        if (StrBuilder.Length != 0)
                        {
                            StrBuilder.Append('\n');
                        }

                        StrBuilder.Append(BlockRules.GetLineText(item.LineIndex));
                    }
                    else
                    {
                        var text = item.GetText(false, true);
                        var isHighlightedBold = AddressHelper.IsHighlightedBold(text);
                        var isBold = AddressHelper.IsBold(text);
                        var isHighlightedUnderline = AddressHelper.IsHighlightedUnderline(text);
                        var isHeader = AddressHelper.IsHeader(text, out int headerLevel);

                        // Cell visibility is recomputed only when the text is not a header, bold,
                        // highlighted bold or highlighted underline, so those cases keep the
                        // hidden flags they already have.
                        if (!isHighlightedBold && !isBold && !isHighlightedUnderline && !isHeader)
                        {
                            var markedText = item.GetText(true, true);
                            var runs = BlockRules.FindCandidates(markedText, BlockRules.IsCodeLine(item.LineIndex), BlockRules.IsDocumentLine(item.LineIndex));
                            // The loop indexes item.Cells by positions in markedText, so it relies
                            // on the block having at least as many cells as that text has
                            // characters.
                            for (int i = 0; i < markedText.Length; i++)
                            {
                                var cell = item.Cells[i];
                                // Outside a bold run, a cell stays hidden only if it was already
                                // hidden and is a space (32) or a spacer, and every other cell
                                // becomes visible. Inside a bold run, every cell is hidden.
                                if (!IsStyleAt(i, runs))
                                {
                                    if (item.Cells[i].IsHidden && (item.Cells[i].Character == 32 || item.Cells[i].IsSpacer))
                                    {
                                        cell.IsHidden = true;
                                    }
                                    else
                                    {
                                        cell.IsHidden = false;
                                    }
                                }
                                else
                                {
                                    cell.IsHidden = true;
                                }
                            }
                        }

                        if (StrBuilder.Length != 0)
                        {
                            StrBuilder.Append('\n');
                        }

                        var selection = default(CellReference);
                        // Only the first string that CollectTexts returns for this single block is
                        // appended, and the selection it reports is discarded.
                        StrBuilder.Append(CollectTexts(new List<SheetBlock>() { item }, out selection)[0]);
                    }
                }

                return StrBuilder.ToString();
            }
        }

        /// <summary>
        /// Walks the runs in list order and remembers the on/off state of the last Bold run at or
        /// before the position. For example, with Bold on at 2 and off at 5, position 3 gives true,
        /// while positions 5 and 1 give false. This only holds if the runs are sorted by position.
        /// </summary>
        private bool IsStyleAt(int position, List<TextRun> runs)
        {
            bool bold = false;
            for (int i = 0; i < runs.Count; i++)
            {
                if (runs[i].Kind == FlagKind.Bold)
                {
                    if (runs[i].Position > position)
                    { return bold; }
                    bold = runs[i].IsOn;
                }
            }
            return bold;
        }

        /// <summary>
        /// 獲取所有行元素（已轉換成MDOC）
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        internal List<SheetBlock> GetLines(CellReference reference)
        {
            // Only single-row references are handled, and callers get null for anything wider.
            if (!reference.IsSingleRow)
            {
                return null;
            }

            var blocks = BuildSegments(reference, false, false, false);


            blocks = MergeSegments(blocks, false);

            if (blocks.Count > 0)
            {
                // When the first block is fenced, the first later block that starts with a break
                // cell is emptied. The scan starts at index 1 and stops after that one block.
                if (blocks[0].State.IsFenced)
                {
                    for (int i = 1; i < blocks.Count; i++)
                    {
                        if (blocks[i].Cells.Count > 0 && blocks[i].Cells[0].IsBreak)
                        {
                            blocks[i].Cells.Clear(); break;
                        }
                    }
                }

                // When the last block is fenced, the scan runs backward from the last block itself
                // and empties the first block it finds that starts with a break cell.
                if (blocks.Count > 1 && blocks[blocks.Count - 1].State.IsFenced)
                {
                    for (int i = blocks.Count - 1; i >= 0; i--)
                    {
                        if (blocks[i].Cells.Count > 0 && blocks[i].Cells[0].IsBreak)
                        {
                            blocks[i].Cells.Clear(); break;
                        }
                    }
                }
            }

            return blocks;
        }

        /// <summary>
        /// MDJT (MDOC) to MD
        /// MDOC to MD
        /// </summary>
        /// <param name="lines"></param>
        /// <returns>MD 與 MDJ Object</returns>
        internal string FormatLines(List<SheetBlock> lines, CellReference reference, out CellReference selection)
        {
            // Ranges inside a document are formatted by the nested organizer's exporter through
            // ConvertWith, and its text and selection are returned unchanged.
            if (BlockRules.IsDocumentRange(reference.Start, reference.End))
            {
                return ConvertWith(reference, out selection, new Func<IIxlerioOrganizer, ConvertResult>(delegate (IIxlerioOrganizer org)
                {
                    var text = org.Exporter.FormatLines(lines, org.Selection, out CellReference innerSelection);
                    return new ConvertResult() { Text = text, Selection = innerSelection };
                }), false);
            }

            SheetBlock first;
            if (reference.IsSingleRow)
            {
                first = PrepareLines(BuildSegments(reference, false, false, false)).First();
            }
            else
            {
                // For a multi-row reference that starts on a document line, the organizer is moved
                // to a collapsed position at the start and the method calls itself on that
                // position. At column 0 the position is shifted by CellPosition.Offset(start, 1).
                if (BlockRules.IsDocumentLine(reference.Start.Row))
                {
                    organizer.MoveTo(reference.Start);
                    var md = new CellReference(new SheetApplication() { Caret = reference.Start, SelectionStart = reference.Start, SelectionEnd = reference.Start });

                    if (reference.Start.Column == 0)
                    {
                        var path = CellPosition.Offset(reference.Start, 1);
                        md = new CellReference(new SheetApplication()
                        {
                            Caret = path,
                            SelectionStart = path,
                            SelectionEnd = path
                        });
                    }
                    organizer.Select(md, false);
                    return FormatLines(lines, md, out selection);
                }
                first = BuildSegments(reference, false, false, false).First();
            }




            var blocks = new List<SheetBlock>();

            for (int i = 0; i < lines.Count; i++)
            {
                var item = lines[i];

                // With a single line, its cells are inserted before the first formatted cell of
                // the existing block, or at index 0 when no cell is formatted, and the text is
                // returned at once.
                if (lines.Count == 1)
                {
                    int insertIndex = first.Cells.IndexOf(first.Cells.FirstOrDefault(cell => cell.IsFormatted));
                    insertIndex = insertIndex == -1 ? 0 : insertIndex;

                    first.InsertCells(insertIndex, item.Cells);
                    blocks.Add(first);

                    return string.Join("", CollectTexts(blocks, out selection));
                }
                else if (i == 0)
                {
                    // The new first block takes the line's state, keeps the leading unformatted
                    // cells of the existing block up to the first formatted cell, and then appends
                    // the line's cells.
                    var firstBlock = new SheetBlock(new LineState(item.State), first.LineIndex + i);

                    foreach (var item2 in first.Cells)
                    {
                        if (!item2.IsFormatted)
                        {
                            //先加入被分割出來的MD部分
                            firstBlock.AddCell(item2);
                        }
                        else
                        {
                            break;
                        }
                    }
                    firstBlock.InsertCells(firstBlock.Cells.Count, item.Cells);

                    //加入目前元素
                    blocks.Add(firstBlock);
                }
                else if (i == lines.Count - 1)
                {
                    //加入目前元素
                    var lastBlock = new SheetBlock(new LineState(item.State), first.LineIndex + i);
                    lastBlock.InsertCells(lastBlock.Cells.Count, item.Cells);



                    // The last block gets the line's cells followed by every formatted cell of the
                    // existing block. An unformatted cell is added only while exactly three
                    // formatted cells have been seen: for cells u1,f1,f2,f3,u2,f4,u3, it adds
                    // f1,f2,f3,u2,f4, skips u1 and u3, and leaves count at 4.
                    int count = 0;
                    foreach (var item2 in first.Cells)
                    {
                        if (item2.IsFormatted)
                        {
                            //加入MD部分
                            lastBlock.AddCell(item2);
                            count++;
                        }
                        else if (!item2.IsFormatted && count == 3)
                        {
                            //加入MD部分
                            lastBlock.AddCell(item2);
                        }
                    }

                    blocks.Add(lastBlock);
                }
                else
                {
                    // Middle lines are reused as they are, and only their LineIndex is renumbered
                    // to follow the first block.
                    item.LineIndex = first.LineIndex + i;

                    blocks.Add(item);
                }
            }



            return string.Join("", CollectTexts(blocks, out selection));
        }

        internal void ApplyFormatting(List<SheetBlock> lines, CellReference reference)
        {
            // The text is produced before ReplaceRange runs, because FormatLines reads the rows
            // that are about to be replaced.
            var text = organizer.Exporter.FormatLines(lines, reference, out CellReference selection);
            var start = organizer.LineRules.StartOf(reference.Start.Row);
            var end = organizer.LineRules.EndOf(reference.End.Row);

            // The replacement covers whole rows, from the start of the first row to the end of the
            // last row, and the selection from FormatLines is applied only after the text is in
            // place.
            organizer.ReplaceRange(text, start, end, out _, false);
            organizer.Select(selection, false);
        }
        /// <summary>
        /// 對元素套用樣式
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="style"></param>
        internal void SetChunkFlags(List<SheetBlock> lines, SheetRow style)
        {
            if (style == null)
            {
                return;
            }

            // Nothing is applied if any cell in any line already has a style different from a
            // default SheetRow.
            if (lines.Any(line => HasUnmarkedChunk(line)))
            {
                return;
            }

            foreach (var item in lines)
            {
                foreach (var item2 in item.Cells)
                {
                    item2.CopyStyle(style);
                }
            }
        }
        /// <summary>
        /// 獲取內容的樣式
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private bool HasUnmarkedChunk(SheetBlock line)
        {
            // A new SheetRow(null, false) is used as the default style that each cell is compared
            // against.
            var empty = new SheetRow(null, false);


            if (line.Cells.Any(cell => !cell.HasSameStyle(empty)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 壓縮為單一元素（樣式與內容）
        /// </summary>
        /// <param name="cells"></param>
        /// <returns></returns>
        private SheetRow MergeChunks(List<SheetRow> cells)
        {
            // With null or empty input, a new SheetRow(null, false) is returned; otherwise result
            // starts as cells[0] and is changed in place.
            var result = new SheetRow(null, false);
            if (cells != null && cells.Count > 0)
            {
                result = cells[0];
                foreach (var item in cells)
                {
                    // Boolean flags are ORed, so the merged chunk has any flag that at least one
                    // cell has.
                    result.Bold |= item.Bold;
                    result.Italic |= item.Italic;
                    result.Underline |= item.Underline;
                    result.Strikethrough |= item.Strikethrough;
                    result.Superscript |= item.Superscript;
                    // If any cell is a link, Link is set to an empty string.
                    if (result.IsLink || item.IsLink)
                    {
                        result.Link = "";
                    }
                    result.Subscript |= item.Subscript;
                    result.Code |= item.Code;
                    result.Highlight |= item.Highlight;
                    result.Math |= item.Math;
                    result.IsBreak |= item.IsBreak;
                    // Colors are compared against the running result, so once they differ they
                    // stay Empty. For colors A, B, A: A then Empty then Empty.
                    if (result.ForeColor != item.ForeColor)
                    {
                        result.ForeColor = SKColor.Empty;
                    }
                    if (result.BackColor != item.BackColor)
                    {
                        result.BackColor = SKColor.Empty;
                    }
                }
            }
            return result;
        }

        private LineState MergeStyles(List<LineState> states)
        {
            // With null or empty input, a default LineState is returned; otherwise a LineState
            // copy of the first state is built and narrowed.
            var result = new LineState();
            if (states != null && states.Count > 0)
            {
                result = new LineState(states[0]);
                foreach (var item in states)
                {
                    if (result.Indent != item.Indent)
                    {
                        result.Indent = IndentKind.Mixed;
                    }
                    if (result.Alignment != item.Alignment)
                    {
                        result.Alignment = TextAlignment.Unknown;
                    }
                    if (result.ListType != item.ListType)
                    {
                        // A ListType mismatch clears Bullet, and a NumberingStart mismatch clears
                        // Number, rather than the compared fields themselves.
                        result.Bullet = Bullets.None;
                    }
                    if (result.Level != item.Level)
                    {
                        result.Level = 0;
                    }
                    if (result.Indentation != item.Indentation)
                    {
                        result.Indentation = 0;
                    }
                    if (result.NumberingStart != item.NumberingStart)
                    {
                        result.Number = 0;
                    }
                    if (result.IsQuote != item.IsQuote)
                    {
                        result.IsQuote = false;
                    }
                    // Quote and fenced flags survive only when every state agrees with the running
                    // result, and otherwise become false.
                    if (result.IsFenced != item.IsFenced)
                    {
                        result.IsFenced = false;
                    }
                }
            }
            return result;
        }

    }
}
