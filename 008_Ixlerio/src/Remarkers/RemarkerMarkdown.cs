/*
 * Reads and changes the Markdown formatting of a range in the remark document, and writes lines
 * back out as Markdown. GetFormatting and _ApplyFormatting both hand a range inside a nested
 * editor to RunInNestedEditor, which calls the same method on the inner organizer. Otherwise they
 * work on the RemarkInfo lines from GetLines, where chars flagged IsMarker are counted to find
 * where the affected part begins and ends. GetFormatting merges the line and char formats it
 * finds. _ApplyFormatting changes them in place and renders the lines through LinesToMarkdown, and
 * ApplyFormatting passes that text and its revert range to ReplaceRange, while _MarkupStart picks
 * the backtick fence used when inline code is turned on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio.Organizers;
using SkiaSharp;

namespace Ixlerio.Remarkers
{
    public partial class RemarkerMarkdown
    {
        /// <summary>
        /// Decodes the string constants used below through WelreLio.EncodedStringTable with the
        /// given key; here the results serve as join separators and an exception message.
        /// </summary>
        private static string Unscramble(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Reads the paragraph and character formatting at the caret, or merged over the whole selection
        /// </summary>
        public void GetFormatting(RemarkRange range, out ParagraphFormat paragraphFormat, out RemarkChar charFormat)
        {
            // A caret column below zero or past the end of its line counts as out of line; either
            // that or an invalid range returns fresh default formats without reading any lines.
            bool outOfLine = range.Start.Column < 0 || range.Start.Column > Document.LineLength(range.Start.Line);
            if (range.IsInvalid | outOfLine)
            {
                paragraphFormat = new ParagraphFormat();
                charFormat = new RemarkChar(null, false);
                return;
            }

            // GetLines gets its last flag set only for a bare caret; the caret branch below
            // expects lines[0] to hold a char with IsMarker and throws when none is found.
            List<RemarkInfo> lines = GetLines(range, false, false, !range.IsSelection);

            // A range inside a nested editor is read by running GetFormatting on the inner
            // organizer's own Selection; the results leave through captured locals because out
            // parameters cannot be assigned inside a lambda.
            if (_organizer.Document.IsInNestedEditor(range.Start, range.End))
            {
                ParagraphFormat nestedParagraph = new ParagraphFormat();
                RemarkChar nestedChar = new RemarkChar(null, false);
                RunInNestedEditor(range, out RemarkRange innerRange, (IIxlerioOrganizer inner) =>
                {
                    inner.Remarker.GetFormatting(inner.Selection, out nestedParagraph, out nestedChar);
                    // The callback returns a default NestedResult since only the captured formats
                    // are used.
                    return default(NestedResult);
                }, false);
                paragraphFormat = nestedParagraph;
                charFormat = nestedChar;
                return;
            }

            // For a table selection, the text of each cell in the selected block is collected,
            // joined with a decoded separator, loaded into a temporary organizer, and that
            // organizer's formatting becomes the result.
            if (_organizer.IsTableSelection(range))
            {
                RemarkTable table = new RemarkTable(range.Start.Line, _organizer, _organizer.GetTableInfo(range.Start.Line), false);
                _organizer.GetCellBounds(range.Start, range.End, out int firstRow, out int firstColumn, out int lastRow, out int lastColumn);
                var cellTexts = new List<string>();
                // Rows run from firstRow - 1 up to but not including lastRow, while columns run
                // inclusive from firstColumn to lastColumn; e.g. firstRow 2, lastRow 3 and columns
                // 0 to 1 read rows 1 and 2, giving four cell texts.
                for (int row = firstRow - 1; row < lastRow; row++)
                {
                    for (int column = firstColumn; column <= lastColumn; column++)
                    {
                        string cellText = RemarkText.CellToText(table.GetCell(row, column), null);
                        cellTexts.Add(cellText);
                    }
                }

                ParagraphFormat cellsParagraph = new ParagraphFormat();
                RemarkChar cellsChar = new RemarkChar(null, false);
                // The temporary organizer's own Selection decides what is read; the formats are
                // copied out through captured locals as in the nested case.
                TempOrganizer.Run(string.Join(Unscramble("H", "ñymiC^á|±\"Ù-\u001Bï"), cellTexts), false, (IIxlerioOrganizer inner) =>
                {
                    inner.Remarker.GetFormatting(inner.Selection, out cellsParagraph, out cellsChar);
                });
                paragraphFormat = cellsParagraph;
                charFormat = cellsChar;
                return;
            }

            // With only a caret, the formats come straight from the first line and its first
            // marker char, with no merging.
            if (!range.IsSelection)
            {
                RemarkChar caret = lines[0].Chars.FirstOrDefault(c => c.IsMarker);
                // A caret line with no marker char is treated as an error.
                if (caret == null)
                {
                    throw new Exception(Unscramble("\u008A±¹°\u008A\u0098Ó\u009Ckgt7}P^@U3h 47\u0001\u0008\u0006Yéé®óóÑÇÐÌË£©ô¯\u0087\u0091\u0084×\u0092ocq;UAY[[e+6.\u0015\u0001\u0001\u0011]âäàôÁÓÚÜÒ¤ê¢¬¾\u0092\u0088Ú", "TÎÔÑÀç-Æ~ÚÄ\u009C±ð¦º"));
                }

                // On a table line the alignment stored in the table info overwrites the line's own
                // alignment before the format is returned.
                if (Document.IsTableLine(lines[0].Index))
                {
                    TableInfo tableInfo = _organizer.GetTableInfo(range.Start.Line);
                    lines[0].Format.Alignment = tableInfo.Alignment;
                }

                paragraphFormat = lines[0].Format;
                charFormat = caret;
                return;
            }

            // For a selection, FilterSelectedLines narrows the lines, and every char in each kept
            // line's Chars list feeds the char merge.
            List<RemarkInfo> selectedLines = FilterSelectedLines(lines, false);
            var paragraphFormats = new List<ParagraphFormat>();
            var chars = new List<RemarkChar>();
            foreach (RemarkInfo line in selectedLines)
            {
                // Table lines take the table's alignment here too, so merged alignment reflects
                // the table rather than the line.
                if (Document.IsTableLine(line.Index))
                {
                    TableInfo tableInfo = _organizer.GetTableInfo(line.Index);
                    line.Format.Alignment = tableInfo.Alignment;
                }
                paragraphFormats.Add(line.Format);
                chars.AddRange(line.Chars);
            }
            paragraphFormat = MergeParagraphFormats(paragraphFormats);
            charFormat = MergeCharFormats(chars);
        }

        /// <summary>
        /// Writes the lines of the given range back out as Markdown
        /// </summary>
        public string MarkdownStructureToRemark(RemarkRange range, bool hasLF)
        {
            var sb = new StringBuilder();
            List<RemarkInfo> remarkInfo = GetSelectedLines(range);
            // GetSelectedLines may return null, in which case the result is an empty string.
            if (remarkInfo != null)
            {
                foreach (RemarkInfo piece in remarkInfo)
                {
                    sb.Append(piece.MarkdownStructureToRemark(false, false));
                    // A separator follows every piece, the last one included, but only when there
                    // is more than one piece; e.g. pieces "a" and "b" without hasLF give "a b ",
                    // and a single piece gets no separator.
                    if (remarkInfo.Count > 1)
                    {
                        if (hasLF)
                        {
                            sb.Append("\n");
                        }
                        else
                        {
                            sb.Append(" ");
                        }
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Applies the given paragraph and character formatting to the range and replaces it with the result
        /// </summary>
        internal void ApplyFormatting(RemarkRange r, InlineStyle? style = default,
            HtmlTag? heading = default, RemarkAlignment? alignment = default,
            int? _hbefore = default, int? _hafter = default, string markupOpen = null, string markupClose = null, SKColor? color = default,
            SKColor? bgcolor = default, bool? styleHint = default)
        {
            // _ApplyFormatting returns the new Markdown for the lines it handled and sets revert
            // to the range reported by LinesToMarkdown; ReplaceRange then puts that text into the
            // document.
            string m = _ApplyFormatting(r, out RemarkRange revert, style, heading, alignment, _hbefore, _hafter, markupOpen, markupClose, color, bgcolor, styleHint);
            ReplaceRange(m, revert, null, null, false);
        }

        /// <summary>
        /// Each nullable argument left null leaves its property untouched; markupOpen or
        /// markupClose given as an empty string clears that markup on each affected char instead.
        /// </summary>
        private string _ApplyFormatting(
            RemarkRange r,
            out RemarkRange revert,
            InlineStyle? style = default,
            HtmlTag? heading = default,
            RemarkAlignment? alignment = default,
            int? h_hbefore = default,
            int? h_hafter = default,
            string markupOpen = null, string markupClose = null,
            SKColor? color = default,
            SKColor? bgcolor = default,
            bool? styleHint = default
            )
        {
            // Nested-editor ranges are handled by the same method on the inner organizer;
            // styleHint is not passed on, so the inner call works out style states without it.
            if (Document.IsInNestedEditor(r.Start, r.End))
            {
                return RunInNestedEditor(r, out revert, (IIxlerioOrganizer inner) =>
                {
                    string nestedText = inner.Remarker._ApplyFormatting(inner.Selection, out RemarkRange nestedRange, style, heading, alignment, h_hbefore, h_hafter, markupOpen, markupClose, color, bgcolor, default(bool?));
                    return new NestedResult { Text = nestedText, Range = nestedRange };
                }, false);
            }

            List<RemarkInfo> finalListOfRemarks = GetLines(r, false, false, false);
            // Style states are computed only when a style is requested, and from the selected
            // lines before any char changes, so every char in the range is set to the same toggled
            // value.
            var styleStates = new Dictionary<InlineStyle, bool>();
            if (style.HasValue)
            {
                styleStates = GetStyleStates(FilterSelectedLines(finalListOfRemarks, !r.IsSelection), r, styleHint);
            }

            // A style missing from the dictionary counts as off, so a toggle turns it on.
            bool IsSet(InlineStyle s) => styleStates.TryGetValue(s, out bool isOn) && isOn;

            // markerCount counts marker chars across all lines in order; char formatting applies
            // from the first marker on, and the walk ends once the third marker is reached.
            int markerCount = 0;
            foreach (RemarkInfo remarkInfo in finalListOfRemarks)
            {
                // A fully selected line in a selection gets a blank ParagraphFormat on a heading
                // change instead of the header, checkbox or list setting, and its marker chars are
                // skipped rather than styled.
                bool betterConvert = r.IsSelection && remarkInfo.IsFullySelected;
                // Paragraph settings apply to a line that holds a marker, or to any line reached
                // while markerCount is 1 or 2, that is, after the first marker and before the
                // third.
                if (remarkInfo.HasMarker || (markerCount > 0 && markerCount < 3))
                {
                    if (heading.HasValue)
                    {
                        // A heading change replaces the whole paragraph format, dropping the
                        // line's earlier paragraph settings unless they are set again below.
                        remarkInfo.Format = new ParagraphFormat();
                        if (!betterConvert)
                        {
                            switch (heading.Value)
                            {
                                case HtmlTag.H1:
                                    remarkInfo.Format.Header = TriHeader.H1;
                                    break;
                                case HtmlTag.H2:
                                    remarkInfo.Format.Header = TriHeader.H2;
                                    break;
                                case HtmlTag.H3:
                                    remarkInfo.Format.Header = TriHeader.H3;
                                    break;
                                case HtmlTag.H4:
                                    remarkInfo.Format.Header = TriHeader.H4;
                                    break;
                                case HtmlTag.H5:
                                    remarkInfo.Format.Header = TriHeader.H5;
                                    break;
                                case HtmlTag.H6:
                                    remarkInfo.Format.Header = TriHeader.H6;
                                    break;
                                case HtmlTag.BulletTodoOrDone:
                                    remarkInfo.Format.Checkbox = SaveCBSign.Todo;
                                    break;
                                case HtmlTag.BulletTodo:
                                    remarkInfo.Format.Checkbox = SaveCBSign.Todo;
                                    break;
                                case HtmlTag.BulletDone:
                                    remarkInfo.Format.Checkbox = SaveCBSign.Done;
                                    break;
                                case HtmlTag.BulletUnordered:
                                    remarkInfo.Format.Bulleted = true;
                                    break;
                                case HtmlTag.BulletOrdered:
                                    remarkInfo.Format.OrderedNumber = 1;
                                    break;
                            }
                        }

                        // Normal and Code apply even to fully selected lines; Code marks the
                        // paragraph as code, which also stops the char styling below for that
                        // line.
                        switch (heading.Value)
                        {
                            case HtmlTag.Normal:
                                remarkInfo.Format.Header = TriHeader.None;
                                break;
                            case HtmlTag.Code:
                                remarkInfo.Format.IsCode = true;
                                break;
                        }
                    }
                    if (alignment.HasValue)
                    {
                        remarkInfo.Format.Alignment = alignment.Value;
                    }
                    if (h_hbefore.HasValue)
                    {
                        remarkInfo.Format.SpaceBefore = h_hbefore.Value;
                    }
                    if (h_hafter.HasValue)
                    {
                        remarkInfo.Format.SpaceAfter = h_hafter.Value;
                    }
                }

                // Only the span from the first to the last char that is not a space is visited, so
                // leading and trailing spaces keep their formatting and a line without such a char
                // is skipped.
                RemarkChar gogo = remarkInfo.Chars.FirstOrDefault(c => c.Character != ' ');
                if (gogo != null)
                {
                    RemarkChar lastr = remarkInfo.Chars.LastOrDefault(c => c.Character != ' ');
                    int firstIndex = remarkInfo.Chars.IndexOf(gogo);
                    int lastIndex = remarkInfo.Chars.IndexOf(lastr);

                    for (int i = firstIndex; i <= lastIndex; i++)
                    {
                        RemarkChar piecer = remarkInfo.Chars[i];

                        // Each marker raises markerCount; on a fully selected line the marker char
                        // itself is left as it is.
                        if (piecer.IsMarker)
                        {
                            markerCount++;
                            if (betterConvert) continue;
                        }

                        // Chars before the first marker, and every char of a code paragraph, are
                        // left unchanged.
                        if (markerCount != 0 && !remarkInfo.Format.IsCode)
                        {
                            if (style.HasValue)
                            {
                                bool isSet;
                                // Each toggle sets its flag to the opposite of the range-wide
                                // state read before the loop.
                                switch (style.Value)
                                {
                                    case InlineStyle.Bold:
                                        isSet = IsSet(InlineStyle.Bold);
                                        piecer.Bold = !isSet;
                                        break;
                                    case InlineStyle.Italic:
                                        isSet = IsSet(InlineStyle.Italic);
                                        piecer.Italic = !isSet;
                                        break;
                                    case InlineStyle.Strikethrough:
                                        isSet = IsSet(InlineStyle.Strikethrough);
                                        piecer.Strikethrough = !isSet;
                                        break;
                                    case InlineStyle.Underline:
                                        isSet = IsSet(InlineStyle.Underline);
                                        piecer.Underline = !isSet;
                                        break;
                                    // When code is off for the range it is turned on by clearing
                                    // Escaped and setting a fence from _MarkupStart; when it is
                                    // on, the fence is removed and chars that
                                    // RemarkText.NeedsEscape reports are flagged Escaped.
                                    case InlineStyle.Code:
                                        isSet = IsSet(InlineStyle.Code);
                                        if (!isSet)
                                        {
                                            piecer.Escaped = false;
                                        }
                                        else if (piecer.Character.HasValue && RemarkText.NeedsEscape(piecer.Character.Value))
                                        {
                                            piecer.Escaped = true;
                                        }
                                        piecer.CodeFence = isSet ? null : _MarkupStart(piecer, remarkInfo);
                                        break;
                                    case InlineStyle.Superscript:
                                        isSet = IsSet(InlineStyle.Superscript);
                                        piecer.Superscript = !isSet;
                                        // Turning superscript on clears subscript, and the reverse
                                        // below; turning either off leaves the other as it was.
                                        piecer.Subscript = !piecer.Superscript && piecer.Subscript;
                                        break;
                                    case InlineStyle.Subscript:
                                        isSet = IsSet(InlineStyle.Subscript);
                                        piecer.Subscript = !isSet;
                                        piecer.Superscript = !piecer.Subscript && piecer.Superscript;
                                        break;
                                    // Clear resets the inline styles and code fence but leaves
                                    // Escaped, markup, color and background color as they are.
                                    case InlineStyle.Clear:
                                        piecer.Bold = false;
                                        piecer.Italic = false;
                                        piecer.Strikethrough = false;
                                        piecer.Underline = false;
                                        piecer.Superscript = false;
                                        piecer.Subscript = false;
                                        piecer.CodeFence = null;
                                        break;
                                }
                            }

                            if (markupOpen != null)
                            {
                                piecer.MarkupOpen = markupOpen == "" ? null : markupOpen;
                            }
                            if (markupClose != null)
                            {
                                piecer.MarkupClose = markupClose == "" ? null : markupClose;
                            }
                            if (color.HasValue)
                            {
                                piecer.Color = color.Value;
                            }
                            if (bgcolor.HasValue)
                            {
                                piecer.BackColor = bgcolor.Value;
                            }
                            // On a line that is not code, reaching the third marker ends the char
                            // loop after styling that char, and the check after the loop ends the
                            // line loop, so later lines keep their formatting.
                            if (markerCount == 3)
                            {
                                break;
                            }
                        }
                    }
                    if (markerCount == 3)
                    {
                        break;
                    }
                }
            }
            // All lines, changed or not, are rendered by LinesToMarkdown, which also sets revert,
            // and joined with a decoded separator.
            return string.Join(Unscramble("¯", "]\u0085tNV?\u0088·i[7"), LinesToMarkdown(finalListOfRemarks, out revert));
        }

        /// <summary>
        /// Returns the backtick fence for inline code: the fence of the preceding character if it has one,
        /// otherwise one backtick more than the longest run of backticks in the marked part of the line
        /// </summary>
        private string _MarkupStart(RemarkChar guideline, RemarkInfo tryCloser)
        {
            List<RemarkChar> precomps = tryCloser.Chars;
            int indexOf = precomps.IndexOf(guideline);
            // If the previous char already carries a fence it is reused, so neighbouring code
            // chars share one fence.
            if (indexOf > 0 && precomps[indexOf - 1].CodeFence != null)
            {
                return precomps[indexOf - 1].CodeFence;
            }

            // Otherwise the longest backtick run is measured from the first marker up to the third
            // across the whole line, not just near guideline; e.g. "``a```" after a marker gives
            // runs of 2 and 3 and a fence of four backticks.
            int remarksBothered = 0;
            int backtickCount = 0;
            int worstBacktick = 0;
            foreach (RemarkChar prek in precomps)
            {
                // The marker char itself is counted before its own character is checked, so a
                // marker that is a backtick starts a run.
                if (prek.IsMarker)
                {
                    remarksBothered++;
                }
                if (remarksBothered != 0)
                {
                    if (prek.Character == '`')
                    {
                        backtickCount++;
                        if (backtickCount > worstBacktick)
                        {
                            worstBacktick = backtickCount;
                        }
                    }
                    else
                    {
                        backtickCount = 0;
                    }
                    // The scan stops at the third marker once that char has been checked.
                    if (remarksBothered == 3)
                    {
                        break;
                    }
                }
            }
            // With no backticks in the span the fence is a single backtick.
            return new string('`', worstBacktick + 1);
        }
    }
}
