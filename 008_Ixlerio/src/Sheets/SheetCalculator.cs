/*
 * Inserts text at the caret of the current sheet and returns where the caret ends up, reporting
 * through out flags whether content changed and whether a parameter replacement happened. When
 * editing is locked, it first returns the current position unchanged for a locked sheet or for a
 * header, footer or separator line of a protected sheet. It then handles range jumps, line breaks
 * around formula lines, selection deletion or history recording, and the insertion itself, then
 * normalizes the caret. Afterwards it may roll back and retry with shorter text when duplicates
 * appear, compress the sheet, and apply parameter updates while replaying pending events.
 */
using System;
using System.Collections.Generic;
using DocumentRendering;
using Ixlerio.Formatting;

namespace Ixlerio.Sheets
{
    public partial class SheetCalculator : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// When raw is true, InsertRawText is used instead of InsertText, and both the
        /// tracked-change path and the parameter update are skipped.
        /// </summary>
        public CellPosition ResolveReference(string text, out bool modified, out bool replaced, bool raw = false)
        {
            // Both flags start false, so every early return reports that nothing changed.
            modified = false;
            replaced = false;
            if (FormulaHelper.IsEditLocked)
            {
                if (IsLocked(CurrentSheet))
                {
                    return ParseContext.CurrentPosition;
                }
                // These two texts are exempt from the header, footer and separator check below.
                var isBracket = text == DecodeString("³", "öG0Pàc\u0093ú+") || text == DecodeString("J", "Ô7¥\u008E¹\u0014k§");
                if (IsProtected && !isBracket)
                {
                    // The non-short-circuit | evaluates all three line tests before rejecting
                    // input on a protected sheet.
                    var isHeader = AddressHelper.IsHeaderLine(FormulaHelper.GetLineText(ParseContext.CurrentPosition.Line));
                    var isFooter = AddressHelper.IsFooterLine(FormulaHelper.GetLineText(ParseContext.CurrentPosition.Line));
                    var isSeparator = AddressHelper.IsSeparatorLine(FormulaHelper.GetLineText(ParseContext.CurrentPosition.Line));
                    if (isHeader | isFooter | isSeparator)
                    {
                        return ParseContext.CurrentPosition;
                    }
                }
            }

            BeginUpdate();
            // Kept so the duplicate rollback further down can restore the sheet as it was before
            // this insertion.
            var previousSheet = CurrentSheet;
            CommitPending();
            var caret = ParseContext.Caret;
            var line = caret.Line;
            // For these two texts, if the caret is inside a range, the caret jumps to that range's
            // target and the sheet is reparsed, and nothing is inserted.
            if (text == DecodeString("é", "ëËÓYì") || text == DecodeString("Ù", "S\u000B*Kd\u009DW\u0088y"))
            {
                if (FormulaHelper.IsInsideRange(caret))
                {
                    foreach (var toSheetRef in FormulaHelper.GetRangesOnLine(caret.Line))
                    {
                        if (toSheetRef.Contains(caret))
                        {
                            MoveCaret(toSheetRef.JumpTarget);
                            Reparse(ParseMode.Jump, false, true);
                            return ParseContext.CurrentPosition;
                        }
                    }
                }
            }

            // Applies only with no selection, on a formula line, and for text other than the two
            // excluded values. A line break may then be added at the start or at the end of the
            // content.
            if (!ParseContext.HasSelection && text != DecodeString("Ü", "")
                && text != DecodeString("=", "ÄnÐ3\u0086Sg\u008B/V") && FormulaHelper.IsFormulaLine(line))
            {
                var lineText = Organizer.Document.GetLineText(CurrentSheet.Start.Line);
                var contentLength = lineText.Length;
                // When ParseAddress returns text, its length is excluded from the content length.
                // For example, a 20-character line with a 5-character parsed part ends its content
                // at column 15.
                var newText = AddressHelper.ParseAddress(lineText, out _, out _);
                if (newText != null)
                {
                    contentLength = lineText.Length - newText.ToString().Length;
                }
                if (caret.Column == 0)
                {
                    if (!text.StartsWith(DecodeString("e", "`Z£º\u000F0"), StringComparison.OrdinalIgnoreCase) ||
                        text.StartsWith(DecodeString("\u001A1", "²]cÒeÀ\u008E?"), StringComparison.OrdinalIgnoreCase))
                    {
                        InsertBreak(caret, BreakKind.Line, null);
                        // The break pushes the insertion point down, so the caret is moved one
                        // position with it.
                        caret = CellPosition.Offset(caret, 1);
                        modified = true;
                    }
                }
                else if (caret.Column == contentLength)
                {
                    if (!text.EndsWith(DecodeString("¡", ""), StringComparison.OrdinalIgnoreCase) ||
                        text.EndsWith(DecodeString("â¹", ""), StringComparison.OrdinalIgnoreCase))
                    {
                        InsertBreak(caret, BreakKind.Line, null);
                        modified = true;
                    }
                }
            }

            // If the selection is removed here, the method returns at once without inserting the
            // text.
            if (FormulaHelper.TryDeleteSelection(ParseContext.Caret, ParseContext.SelectionEnd, true, false))
            {
                return ParseContext.CurrentPosition;
            }

            RaiseEvent(DecodeString("", "ÀHE\u008933\u0013ú"), false);
            CellPosition blockStart;
            CellPosition blockEnd;
            // A block selection wins over an ordinary selection. With neither, both ends stay
            // null, which skips deletion and history capture later.
            if (ParseContext.HasBlockSelection)
            {
                blockStart = ParseContext.BlockStart;
                blockEnd = ParseContext.BlockEnd;
            }
            else if (ParseContext.HasSelection)
            {
                blockStart = ParseContext.Caret;
                blockEnd = ParseContext.SelectionEnd;
            }
            else
            {
                blockStart = null;
                blockEnd = null;
            }

            CellPosition result = null;
            var inserted = false;
            // The tracked path requires all of these: text that is not raw, no block selection,
            // change tracking on, a valid selection start, and no range found between the
            // selection ends.
            if (!raw && !ParseContext.HasBlockSelection && Organizer.TrackChanges &&
                FormulaHelper.IsValidPosition(Organizer.Selection.Start) &&
                !FormulaHelper.TryGetRange(Organizer.Selection.Start, Organizer.Selection.End, out _))
            {
                if (blockStart != null)
                {
                    // The selected text is captured and recorded in history before it is
                    // overwritten.
                    var capturedText = Organizer.History.CaptureText(Organizer.Selection, out CellReference capturedSheet, false, false, false);
                    Organizer.History.Record(Organizer, capturedText, capturedSheet, null, null, false);
                }
                // These four texts wrap the selection through history, except on a formula line
                // whose selection stays on one line, where they are inserted normally.
                if (text == DecodeString("v", "s¿Õs\u0094\"\u0087") || text == DecodeString(">", "") ||
                    text == AddressHelper.OpenMarker || text == AddressHelper.CloseMarker)
                {
                    if (FormulaHelper.IsFormulaLine(Organizer.Selection.Start.Line) &&
                        !FormulaHelper.SpansLines(Organizer.Selection.Start, Organizer.Selection.End))
                    {
                        result = FormulaHelper.InsertText(caret, text, CurrentSheet, out _, out inserted, false);
                    }
                    else
                    {
                        var wrappedText = Organizer.History.Wrap(text, Organizer.Selection, out CellReference wrappedRange);
                        Organizer.History.Record(Organizer, wrappedText, null, null, null, false);
                        // The caret goes to the end of the wrapped range.
                        result = wrappedRange.EndPosition;
                    }
                }
                else
                {
                    result = FormulaHelper.InsertText(caret, text, CurrentSheet, out _, out inserted, false);
                }
            }
            else
            {
                if (blockStart != null)
                {
                    var sheet = CurrentSheet;
                    MoveCaret(blockStart);
                    FormulaHelper.DeleteRange(blockStart, blockEnd, sheet, out _, false);
                    // The caret is shifted to account for the deleted block so it still points at
                    // the same place.
                    caret = caret.AdjustForDeletion(blockStart, blockEnd);
                }
                if (!raw)
                {
                    result = FormulaHelper.InsertText(caret, text, CurrentSheet, out _, out inserted, false);
                }
                else
                {
                    result = FormulaHelper.InsertRawText(caret, text, CurrentSheet, out _, out inserted, false);
                }
            }

            // Keeps true if a line break was already inserted, even when the insertion itself
            // added nothing.
            modified = modified || inserted;
            // Normalization takes IsProtected into account before the caret is moved.
            result = Organizer.NormalizePosition(result, NormalizeMode.Default, IsProtected, false, false, false);
            MoveCaret(result);
            ParseContext.NeedsRedraw = true;
            post_OnRedrawEvent(DecodeString("", "-\u0014-f5#:%ä}"));
            calcState.Dirty = true;
            UpdateView();

            if (Organizer.CheckDuplicates)
            {
                // If any group has more than one entry, the insertion is undone and retried with
                // the last character removed. For example, "abc" retries as "ab" and then "a". A
                // single-character text returns the caret as it was before insertion.
                foreach (var duplicate in CountDuplicates(0, false, -1))
                {
                    if (duplicate.Count > 1)
                    {
                        modified = true;
                        FormulaHelper.ForEachCell(CurrentSheet, ClearCell);
                        ParseContext.RestoreSheet(previousSheet);
                        FormulaHelper.RebuildLayout();
                        if (text.Length > 1)
                        {
                            return ResolveReference(text.Substring(0, text.Length - 1), out _, out _, false);
                        }
                        return caret;
                    }
                }
            }

            if (RenderSettings.EnableCompression)
            {
                Compress(CurrentSheet, false, true);
            }
            if (!raw)
            {
                // A non-null result means the typed text triggered a replacement. Pending events
                // are drained first, posted, and stacked for replay.
                var UpdateParmResult = UpdateParameters(text, CurrentSheet, out _, out replaced);
                if (UpdateParmResult != null)
                {
                    modified = true;
                    replaced = true;
                    var stack = new Stack<string>();
                    while (FormulaHelper.HasPendingEvents)
                    {
                        var item = FormulaHelper.NextPendingEvent;
                        post_OnRedrawEvent(item);
                        stack.Push(item);
                    }

                    // For this one result, the text just before the caret, as long as the suffix,
                    // is replaced. The selection then leaves two characters at each end: with
                    // replaceStart at column 10 and a result of length 8, columns 12 to 16 are
                    // selected.
                    if (UpdateParmResult == DecodeString("Z¡", "\nÈðº\u009EÊê÷Òx÷Ã\u009Ee´") + Hyphenator.Separator + DecodeString("ëò", ""))
                    {
                        string suffix = DecodeString("¾Í¬Ó", "");
                        var replaceStart = new CellPosition(ParseContext.Caret.Line, ParseContext.Caret.Column - suffix.Length);
                        var selectStart = new CellPosition(ParseContext.Caret.Line, replaceStart.Column + 2);
                        var selectEnd = new CellPosition(ParseContext.Caret.Line, replaceStart.Column + UpdateParmResult.Length - 2);
                        ReplaceText(UpdateParmResult, replaceStart, ParseContext.Caret, out _, false);
                        Organizer.Select(selectStart, selectEnd, true);
                    }
                    else
                    {
                        // Otherwise the result replaces everything from the start of the line up
                        // to the caret.
                        ReplaceText(UpdateParmResult, new CellPosition(
                          ParseContext.Caret.Line, 0), ParseContext.Caret, out _, false);
                    }

                    // Popping the stack raises the events in the reverse of the order in which
                    // they were posted.
                    while (stack.Count > 0)
                    {
                        var item = stack.Pop();
                        RaiseEvent(item, false);
                    }
                }
            }

            // Closes the BeginUpdate started before the insertion.
            EndUpdate(false, true);
            return result;
        }
    }
}
