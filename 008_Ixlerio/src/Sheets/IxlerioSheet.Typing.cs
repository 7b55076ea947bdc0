/*
 * Handles text typed into the sheet. Protection and structure checks run first and can reject the
 * input before any edit opens. The method then prepares the edit, may open a new line when typing
 * at the start or end of a block line, removes any selection, inserts the text (or a preview) and
 * aligns the caret. The insertion runs between BeginEdit and EndEdit, inside an undo scope that
 * closes after alignment. Afterwards it may reject a duplicate entry by undoing and retrying with
 * shorter text, and it may apply a completion.
 */
using System;
using System.Collections.Generic;
using Ixlerio.Model;

namespace Ixlerio.Sheets
{
    public partial class IxlerioSheet
    {
        /// <summary>
        /// Early exits return the current caret position. Otherwise it returns the aligned
        /// insertion result, or the pre-edit position when a one-character duplicate is rejected.
        /// </summary>
        public TextPosition TypeText(string text, out bool changed, out bool completed, bool preview = false)
        {
            // Both out flags are set here so every early return leaves them assigned.
            changed = false;
            completed = false;

            // These checks run before BeginEdit, so rejected input leaves no edit or undo scope
            // open.
            if (Document.IsProtected)
            {
                if (IsSelectionLocked(Selection))
                {
                    return caret.Position;
                }

                // Input equal to either decoded string skips the structure guard below and is
                // treated as a deletion.
                bool isDeletion = text == DecodeString("ø", "@Ø\\\u0080°\u008E") || text == DecodeString("\u0015", "\u0011Þ³{7");

                if (GuardStructure && !isDeletion)
                {
                    bool isHeading = LineSyntax.IsHeading(Document.GetLine(caret.Position.Line));
                    bool isRule = LineSyntax.IsRule(Document.GetLine(caret.Position.Line));
                    bool isFence = LineSyntax.IsFence(Document.GetLine(caret.Position.Line));

                    // With GuardStructure set, typing on a heading, rule or fence line of a
                    // protected document is refused.
                    if (isHeading || isRule || isFence)
                    {
                        return caret.Position;
                    }
                }
            }

            BeginEdit();
            // The selection is captured before PrepareEdit so a rejected duplicate can restore the
            // caret to it.
            SelectionState snapshot = Selection;
            PrepareEdit();

            TextPosition position = caret.SelectionStart;
            int line = position.Line;

            // A delete next to an atomic element only moves the caret past it.
            if (text == DecodeString("Ä", "") || text == DecodeString("p", "V¶67ªã"))
            {
                if (Document.IsInsideElement(position))
                {
                    foreach (InlineElement element in Document.GetElements(position.Line))
                    {
                        if (element.Contains(position))
                        {
                            MoveCaret(element.Boundary);
                            RaiseChanged(ChangeKind.Caret, false, true);
                            return caret.Position;
                        }
                    }
                }
            }

            // New lines are only opened automatically with no selection, on a block line, and for
            // input other than the two excluded decoded strings.
            if (!caret.HasSelection
                && text != DecodeString("\u008D", "\u0006\u0011)@}\u0088\u00A0Víllau")
                && text != DecodeString("å", ",Ë\u0004ó\u009C/~}7g\t\u0095Ø")
                && Document.IsBlockLine(line))
            {
                string lineText = Organizer.ActiveDocument.GetLine(Selection.Start.Line);
                int lineEnd = lineText.Length;

                LineSuffix suffix = LineSyntax.ParseSuffix(lineText, out int suffixStart, out int suffixLength);

                if (suffix != null)
                {
                    // The end column excludes the parsed suffix. For example, a 20-character line
                    // whose suffix prints as 5 characters gives lineEnd 15, so a caret at column
                    // 15 counts as the end.
                    lineEnd = lineText.Length - suffix.ToString().Length;
                }

                if (position.Column == 0)
                {
                    if (!text.StartsWith(DecodeString("m", ""), StringComparison.OrdinalIgnoreCase) ||
                        text.StartsWith(DecodeString("óÊ", "ò\u0086¥\u0090¬èIF"), StringComparison.OrdinalIgnoreCase))
                    {
                        // At the start of the line: open a new line above.
                        InsertLine(position, LineInsertMode.Plain, null);
                        // The position is offset by one to follow the inserted line. The
                        // end-of-line branch needs no offset because the new line lies after the
                        // caret.
                        position = TextPosition.Offset(position, 1);
                        changed = true;
                    }
                }
                else if (position.Column == lineEnd)
                {
                    if (!text.EndsWith(DecodeString("b", "\u00A0z'Û\u0088üõ_\u0012"), StringComparison.OrdinalIgnoreCase) ||
                        text.EndsWith(DecodeString("jA", "¸vS³r\u0018\u0080"), StringComparison.OrdinalIgnoreCase))
                    {
                        // At the end of the line: open a new line below.
                        InsertLine(position, LineInsertMode.Plain, null);
                        changed = true;
                    }
                }
            }

            // If the selected range is read-only, nothing is inserted and the caret position is
            // returned.
            if (Document.IsRangeReadOnly(caret.SelectionStart, caret.SelectionEnd, true, false))
            {
                return caret.Position;
            }

            BeginUndoScope(DecodeString("]uQLBCj 4'\u0008\u0004\u0018\u0003\u0017\u001EíåõÊÅËËÖÈª¥¿", "6)ËèÍD\"Ó"), false);

            TextPosition deleteStart;
            TextPosition deleteEnd;

            // A block selection takes precedence over a normal selection. Null bounds mean there
            // is nothing to delete.
            if (caret.HasBlockSelection)
            {
                deleteStart = caret.BlockStart;
                deleteEnd = caret.BlockEnd;
            }
            else if (caret.HasSelection)
            {
                deleteStart = caret.SelectionStart;
                deleteEnd = caret.SelectionEnd;
            }
            else
            {
                deleteStart = null;
                deleteEnd = null;
            }

            TextPosition result;
            bool moved = false;

            // The organizer path handles typing into a cell: not a preview, no block selection, an
            // active organizer, the selection starting in a cell and not spanning exactly one
            // inline element.
            if (!preview
                && !caret.HasBlockSelection
                && Organizer.IsActive
                && Document.IsCellPosition(Organizer.ActiveSelection.Start)
                && !Document.SpansSingleElement(Organizer.ActiveSelection.Start, Organizer.ActiveSelection.End, out InlineElement _))
            {
                if (deleteStart != null)
                {
                    // The selected content is extracted as a change and applied back through the
                    // organizer, clearing it before the insert.
                    string removed = Organizer.Changes.Extract(Organizer.ActiveSelection, out SelectionState removedSelection, false, false, false);
                    Organizer.Changes.Apply(Organizer, removed, removedSelection, null, null, false);
                }

                if (text == DecodeString("Z", "ÀRñK") || text == DecodeString("*", "Ä%\u0084¸\u009103¶ª") ||
                    text == LineSyntax.CellSeparator || text == LineSyntax.RowSeparator)
                {
                    // Separator-like input whose selection crosses cells on a block line goes in
                    // as plain text. Otherwise it is substituted over the selection, and the caret
                    // result comes from the substituted selection.
                    if (Document.IsBlockLine(Organizer.ActiveSelection.Start.Line) &&
                        !Document.IsSameCell(Organizer.ActiveSelection.Start, Organizer.ActiveSelection.End))
                    {
                        result = Document.Insert(position, text, Selection, out _, out moved, false);
                    }
                    else
                    {
                        string replaced = Organizer.Changes.Substitute(text, Organizer.ActiveSelection, out SelectionState replacedSelection);
                        Organizer.Changes.Apply(Organizer, replaced, (SelectionState)null, null, null, false);
                        result = replacedSelection.Position;
                    }
                }
                else
                {
                    result = Document.Insert(position, text, Selection, out _, out moved, false);
                }
            }
            else
            {
                if (deleteStart != null)
                {
                    SelectionState beforeDelete = Selection;
                    MoveCaret(deleteStart);
                    Document.Delete(deleteStart, deleteEnd, beforeDelete, out _, false);
                    // Insertion happens after deletion, so the position is shifted to account for
                    // the removed range.
                    position = position.Adjust(deleteStart, deleteEnd);
                }

                if (!preview)
                {
                    result = Document.Insert(position, text, Selection, out _, out moved, false);
                }
                else
                {
                    // A preview inserts through InsertPreview and also skips completion further
                    // down.
                    result = Document.InsertPreview(position, text, Selection, out _, out moved, false);
                }
            }

            // changed accumulates so an earlier new-line insertion is not lost.
            changed |= moved;

            result = Organizer.Align(result, AlignMode.Typing, GuardStructure, false, false, false);
            MoveCaret(result);
            // The caret is marked as edited only after it has moved to the aligned result.
            caret.WasEdited = true;

            EndUndoScope(DecodeString("4êø÷ëÔóËÍÈ\u0091¯¡´¾\u0085\u0084\u009A\u009CPo}}|RD[U", ""));

            viewState.NeedsRedraw = true;
            Invalidate();

            // With uniqueness enforced, any entry group of more than one member means the typed
            // text created a duplicate.
            if (Organizer.EnforcesUniqueness)
            {
                foreach (EntryGroup<Entry> group in FindGroups(0, false, -1))
                {
                    if (group.Count > 1)
                    {
                        // The typed text produced a duplicate: undo it and try again with one character less.
                        changed = true;
                        Document.ForEachSelection(Selection, new Action<SelectionState>(RevertSelection));
                        caret.Restore(snapshot);
                        Document.Undo();

                        // For example, if "abc" duplicates, "ab" is tried, then "a". If "a" still
                        // duplicates, the pre-edit position is returned. The retry always runs
                        // without preview, and its out flags are discarded, so this call reports
                        // changed as true and completed as false.
                        if (text.Length > 1)
                        {
                            return TypeText(text.Substring(0, text.Length - 1), out _, out _, false);
                        }

                        return position;
                    }
                }
            }

            if (EditorSettings.TrackSelections)
            {
                RecordSelection(Selection, false, true);
            }

            if (!preview)
            {
                // GetCompletion sets completed itself. A non-null completion forces both flags to
                // true.
                string completion = GetCompletion(text, Selection, out _, out completed);

                if (completion != null)
                {
                    changed = true;
                    completed = true;

                    Stack<string> scopes = new Stack<string>();

                    // All open undo scopes are closed and stacked so the completion is recorded
                    // outside them. They are reopened afterwards in reverse closing order.
                    while (Document.HasOpenScope)
                    {
                        string scope = Document.CurrentScope;
                        EndUndoScope(scope);
                        scopes.Push(scope);
                    }

                    if (completion == DecodeString("zA", "") + Markers.Placeholder + DecodeString("µ¼", "Ü¡LÆ\u00A0\u0086»3;\u009A"))
                    {
                        string prefix = DecodeString("B\u0001p\u0017", "");

                        // With the caret at column 10, a prefix of length 4 and a completion of
                        // length 9, insertAt is 6 and the placeholder selection runs from column 8
                        // to 13. Two characters are trimmed from each end of the completion.
                        TextPosition insertAt = new TextPosition(caret.SelectionStart.Line, caret.SelectionStart.Column - prefix.Length);
                        TextPosition placeholderStart = new TextPosition(caret.SelectionStart.Line, insertAt.Column + 2);
                        TextPosition placeholderEnd = new TextPosition(caret.SelectionStart.Line, insertAt.Column + completion.Length - 2);

                        InsertCompletion(completion, insertAt, caret.SelectionStart, out _, false);
                        Organizer.Select(placeholderStart, placeholderEnd, true);
                    }
                    else
                    {
                        // Other completions replace the text from the start of the line up to the
                        // caret.
                        InsertCompletion(completion, new TextPosition(caret.SelectionStart.Line, 0), caret.SelectionStart, out _, false);
                    }

                    while (scopes.Count > 0)
                    {
                        BeginUndoScope(scopes.Pop(), false);
                    }
                }
            }

            // This closes the edit opened by BeginEdit on the normal path.
            EndEdit(false, true);
            return result;
        }
    }
}
