/*
 * Works out the text left after deleting a range from a paragraph-based document model, writes it
 * back, and extracts a range as plain text. BuildTextAfterDelete turns the range into
 * ParagraphModel objects and then does one of three things: removes the selection, removes one
 * character, or (at a paragraph boundary) strips one level of paragraph formatting or merges with
 * a neighbouring paragraph. It then recomposes and joins the lines. DeleteText decides whether the
 * lines around the range may join a merge, calls BuildTextAfterDelete, and replaces the affected
 * line span. GetPlainText works cell by cell on table lines; elsewhere it first evens out the
 * formatting of whitespace runs, with help from InheritCommonFormatting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio.Organizers;

namespace Ixlerio.Cognition
{
    public partial class IxlerioCommander
    {
        /// <summary>
        /// Passes text and key to WelreLio.EncodedStringTable.Decode; every string literal in these
        /// methods goes through this wrapper.
        /// </summary>
        private static string Unscramble(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// The merge flags allow the paragraph before or after the range to be folded in, and
        /// backward picks character removal before the caret instead of after it. The flags also go
        /// to GetParagraphs, and the merge branches index the list entry next to current, so they
        /// must only be true when such a neighbour is present. resultRange comes from ComposeLines.
        /// </summary>
        internal string BuildTextAfterDelete(TextRange range, out TextRange resultRange, bool mergeWithPrevious, bool mergeWithNext, bool backward)
        {
            if (____x___x_xxxx__x_xxx_x_.IsWithinTable(range.Start, range.End))
            {
                // Inside a table the delete runs again on the cell content through RunInTableCell,
                // and the merge flags are recomputed from the cell's own lines, overwriting the
                // captured parameters.
                return RunInTableCell(range, out resultRange, organizer =>
                {
                    mergeWithPrevious = !organizer.Document.IsSpecialLine(organizer.Selection.Start.Line - 1, false);
                    mergeWithNext = !organizer.Document.IsSpecialLine(organizer.Selection.End.Line + 1, false);
                    TextRange cellRange;
                    string cellText = organizer.Commander.BuildTextAfterDelete(organizer.Selection, out cellRange, mergeWithPrevious, mergeWithNext, backward);
                    return new EditResult { Text = cellText, Range = cellRange };
                }, true);
            }

            List<ParagraphModel> paragraphs = GetParagraphs(range, mergeWithPrevious, mergeWithNext, false);
            ParagraphModel current;
            ParagraphModel lastParagraph;
            int startIndex;
            int endIndex;
            // LocateCaret finds the paragraph holding the caret and the caret's indices within it;
            // startIndex 0 means the caret is at the paragraph start.
            LocateCaret(paragraphs, out current, out lastParagraph, out startIndex, out endIndex);

            if (range.HasSelection)
            {
                // With a selection that starts at column 0, current's format is reset to Body
                // before RemoveSelection unless KeepParagraphFormat is set.
                if (_xx____xxxxx_xxx_x_xxx.Selection.Start.Column == 0 && !_xx____xxxxx_xxx_x_xxx.KeepParagraphFormat)
                {
                    current.Format = new ParagraphFormat { Kind = ParagraphKind.Body };
                }
                paragraphs = RemoveSelection(paragraphs);
            }
            else
            {
                bool removeCharacter = true;
                // Backspace at a paragraph start removes no character. Each press strips one
                // feature in this order: bullet, number, checklist, heading, one indent level, one
                // quote level. Only a paragraph with none of these merges with the previous one.
                // For example, IndentLevel 2 with QuoteLevel 1 takes three presses to strip and
                // merges on the fourth.
                if (startIndex == 0 && backward)
                {
                    removeCharacter = false;
                    if (current.Format.IsBulleted)
                    {
                        current.Format.BulletStyle = BulletStyle.None;
                    }
                    else if (current.Format.IsNumbered)
                    {
                        current.Format.Number = 0;
                    }
                    else if (current.Format.IsChecklist)
                    {
                        current.Format.IsChecklist = false;
                    }
                    else if (current.Format.Heading != HeadingLevel.Default)
                    {
                        current.Format.Heading = HeadingLevel.Default;
                    }
                    else if (current.Format.IndentLevel != 0)
                    {
                        current.Format.IndentLevel--;
                    }
                    else if (current.Format.QuoteLevel != 0)
                    {
                        current.Format.QuoteLevel--;
                    }
                    else if (mergeWithPrevious)
                    {
                        ParagraphModel previous = paragraphs[paragraphs.IndexOf(current) - 1];
                        bool previousHasObject = previous.Characters.Any(c => c.IsInlineObject);
                        bool previousIsEmpty = previous.Characters.Count == 0;
                        bool currentHasObject = current.Characters.Any(c => c.IsInlineObject);
                        bool previousStartsSpan = previous.Characters.Any(c => c.StartsSpan);
                        bool previousEndsSpan = previous.Characters.Any(c => c.EndsSpan);
                        // No merge happens when a code block would be joined onto a paragraph
                        // holding an inline object. A paragraph with its own inline object only
                        // merges into an empty, non-code previous paragraph.
                        if (!(current.Format.IsCodeBlock && previousHasObject))
                        {
                            if (!currentHasObject || !previous.Format.IsCodeBlock && previousIsEmpty)
                            {
                                bool currentStartsSpan = current.Characters.Any(c => c.StartsSpan);
                                bool currentEndsSpan = current.Characters.Any(c => c.EndsSpan);
                                // Before joining onto non-empty text, current loses its first
                                // span-start marker or, if it has none, its first span-end marker.
                                if ((currentStartsSpan || currentEndsSpan) && !previousIsEmpty)
                                {
                                    if (currentStartsSpan)
                                    {
                                        current.Characters.Remove(current.Characters.First(c => c.StartsSpan));
                                    }
                                    else
                                    {
                                        current.Characters.Remove(current.Characters.First(c => c.EndsSpan));
                                    }
                                }
                                // The join needs a previous paragraph without inline objects. An
                                // empty previous paragraph first takes a copy of current's format,
                                // so the merged paragraph keeps the lower paragraph's formatting.
                                if (!previousHasObject)
                                {
                                    if (previous.Characters.Count == 0)
                                    {
                                        previous.Format = new ParagraphFormat(current.Format);
                                    }
                                    previous.InsertCharacters(previous.Characters.Count, current.Characters);
                                    paragraphs.Remove(current);
                                }
                            }
                        }
                        // If the previous paragraph carried span markers and the merge went ahead,
                        // a character is still removed, at the caret position found again in the
                        // changed list.
                        if ((previousStartsSpan || previousEndsSpan) && !paragraphs.Contains(current))
                        {
                            removeCharacter = true;
                            LocateCaret(paragraphs, out current, out lastParagraph, out startIndex, out endIndex);
                        }
                    }
                }

                if (!backward)
                {
                    bool currentHasObject = current.Characters.Any(c => c.IsInlineObject);
                    // endIndex + 1 is the character after the caret, so endIndex equal to Count -
                    // 1 means nothing follows it; in a five-character paragraph that is endIndex
                    // 4. An inline object in the paragraph also stops plain character removal.
                    if (current.Characters.Count - 1 == endIndex || currentHasObject)
                    {
                        removeCharacter = false;
                        if (mergeWithNext)
                        {
                            ParagraphModel next = paragraphs[paragraphs.IndexOf(current) + 1];
                            bool nextHasObject = next.Characters.Any(c => c.IsInlineObject);
                            // The merge is skipped when the next paragraph holds an inline object
                            // and current is a code block or not a raw line. A current paragraph
                            // with an object only takes in an empty, non-code next paragraph.
                            if (!((current.Format.IsCodeBlock || !current.IsRawLine) && nextHasObject))
                            {
                                if (!currentHasObject || !next.Format.IsCodeBlock && next.Characters.Count <= 0)
                                {
                                    // A raw-line paragraph adopts a copy of the next paragraph's
                                    // format, because it is the one that survives the merge.
                                    if (current.IsRawLine)
                                    {
                                        current.Format = new ParagraphFormat(next.Format);
                                    }
                                    current.InsertCharacters(current.Characters.Count, next.Characters);
                                    paragraphs.Remove(next);
                                }
                            }
                            // The marker check reads next whether or not it was merged. Span
                            // markers there turn character removal back on at the relocated caret.
                            bool nextStartsSpan = next.Characters.Any(c => c.StartsSpan);
                            bool nextEndsSpan = next.Characters.Any(c => c.EndsSpan);
                            if (nextStartsSpan || nextEndsSpan)
                            {
                                removeCharacter = true;
                                LocateCaret(paragraphs, out current, out lastParagraph, out startIndex, out endIndex);
                            }
                        }
                    }
                }

                if (removeCharacter)
                {
                    // Backspace removes the character just before the caret and Delete the one
                    // just after it. With startIndex 3, backward removes index 2; with endIndex 3,
                    // forward removes index 4.
                    if (backward)
                    {
                        current.Characters.RemoveAt(startIndex - 1);
                    }
                    else
                    {
                        current.Characters.RemoveAt(endIndex + 1);
                    }
                }
            }
            // ComposeLines turns the paragraphs back into lines and sets resultRange; the lines
            // are joined with a decoded separator.
            return string.Join(Unscramble("\u0010", ",}\u0092ÝU\u0089ã¬¥ó"), ComposeLines(paragraphs, out resultRange));
        }

        internal void DeleteText(TextRange range, bool backward = true, bool suppressUndo = false)
        {
            bool mergeWithPrevious = !____x___x_xxxx__x_xxx_x_.IsSpecialLine(range.Start.Line - 1, false) && !____x___x_xxxx__x_xxx_x_.IsTableLine(range.Start.Line - 1);
            bool mergeWithNext = !____x___x_xxxx__x_xxx_x_.IsSpecialLine(range.End.Line + 1, false) && !____x___x_xxxx__x_xxx_x_.IsTableLine(range.End.Line + 1);
            TextRange newRange;
            string text = BuildTextAfterDelete(range, out newRange, mergeWithPrevious, mergeWithNext, backward);
            int firstLine;
            int lastLine;
            if (____x___x_xxxx__x_xxx_x_.IsWithinTable(range.Start, range.End))
            {
                firstLine = lastLine = range.Start.Line;
            }
            else
            {
                firstLine = mergeWithPrevious ? range.Start.Line - 1 : range.Start.Line;
                lastLine = mergeWithNext ? range.End.Line + 1 : range.End.Line;
            }
            ReplaceLines(text, newRange, firstLine, lastLine, suppressUndo);
        }

        internal string GetPlainText(TextRange range)
        {
            // On a table line only the start line's cells are processed, and the final element of
            // the split is left as it is. Each other cell is unescaped and reduced to plain text
            // by a pooled organizer. A decoded substring is then swapped for
            // TableSyntax.EscapedSeparator before the cells are rejoined.
            if (____x___x_xxxx__x_xxx_x_.IsTableLine(range.Start.Line))
            {
                string[] cells = TableSyntax.SplitCells(____x___x_xxxx__x_xxx_x_.GetLineText(range.Start.Line), false);
                for (int i = 0; i < cells.Length - 1; i++)
                {
                    string cellText = TableSyntax.UnescapeCell(cells[i], null);
                    OrganizerPool.RunOnText(cellText, false, organizer =>
                    {
                        cellText = organizer.Commander.GetPlainText(organizer.Selection);
                    });
                    cellText = cellText.Replace(Unscramble("\u0006", "\u0080+}â£\u000BN"), TableSyntax.EscapedSeparator);
                    cells[i] = cellText;
                }
                return string.Join(Unscramble("Ó", ""), cells);
            }

            List<ParagraphModel> paragraphs = GetParagraphs(range, false, false, false);
            StringBuilder builder = new StringBuilder();
            foreach (ParagraphModel paragraph in paragraphs)
            {
                // Raw lines are copied word for word from the document, with a newline before
                // every paragraph after the first.
                if (paragraph.IsRawLine)
                {
                    if (builder.Length > 0)
                    {
                        builder.Append('\n');
                    }
                    builder.Append(____x___x_xxxx__x_xxx_x_.GetLineText(paragraph.LineIndex));
                    continue;
                }

                // before holds the character just ahead of the current whitespace run. A run that
                // starts the paragraph has no before and loses all formatting. A run whose format
                // differs from its neighbours, or whose two ends differ, takes only the formatting
                // both neighbours share. Runs whose first character is code are left as they are.
                StyledChar before = null;
                StyledChar previous = null;
                List<StyledChar> whitespaceRun = new List<StyledChar>();
                foreach (StyledChar character in paragraph.Characters)
                {
                    if (character.Character.HasValue && WelreLio.Text.CharacterInfo.IsWhiteSpace(character.Character.Value))
                    {
                        if (whitespaceRun.Count == 0)
                        {
                            before = previous;
                        }
                        whitespaceRun.Add(character);
                    }
                    else if (whitespaceRun.Count > 0 && !whitespaceRun[0].IsCode)
                    {
                        StyledChar after = character;
                        if (before == null || after == null)
                        {
                            foreach (StyledChar space in whitespaceRun)
                            {
                                space.ClearFormatting();
                            }
                        }
                        else if (!before.HasSameFormat(whitespaceRun[0]) || !after.HasSameFormat(whitespaceRun[whitespaceRun.Count - 1]) || !whitespaceRun[0].HasSameFormat(whitespaceRun[whitespaceRun.Count - 1]))
                        {
                            foreach (StyledChar space in whitespaceRun)
                            {
                                InheritCommonFormatting(space, before, after);
                            }
                        }
                        whitespaceRun.Clear();
                    }
                    previous = character;
                }
                // A trailing whitespace run at the end of a paragraph is cleared of formatting
                // unless it begins with code.
                if (whitespaceRun.Count > 0 && !whitespaceRun[0].IsCode)
                {
                    foreach (StyledChar space in whitespaceRun)
                    {
                        space.ClearFormatting();
                    }
                }

                if (builder.Length > 0)
                {
                    builder.Append('\n');
                }
                TextRange lineRange;
                // Each paragraph is composed on its own, and only the first composed line is
                // appended.
                List<string> lines = ComposeLines(new List<ParagraphModel> { paragraph }, out lineRange);
                builder.Append(lines[0]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// All three arguments are required. The target is cleared, and then each flag is set only
        /// if both neighbours have it: bold+italic before and bold after gives bold alone. Font,
        /// size, colours, link and language are copied only when they are equal on both sides.
        /// Colour also needs a value on both sides and is compared by Argb. CodeTag gets a decoded
        /// tag only when both neighbours are code.
        /// </summary>
        private void InheritCommonFormatting(StyledChar target, StyledChar before, StyledChar after)
        {
            if (target == null || before == null || after == null)
            {
                throw new System.Exception(Unscramble("ÀòÆÒÁÝÜ²¨°û\u008C\u009C\u009C\u009BÞ`bfvC]DRZe#10\u0004\u000B\u001BX", ")\u0017(-\u00AD"));
            }
            target.ClearFormatting();
            target.Bold = before.Bold && after.Bold;
            target.Italic = before.Italic && after.Italic;
            target.Underline = before.Underline && after.Underline;
            target.Strikethrough = before.Strikethrough && after.Strikethrough;
            target.Superscript = before.Superscript && after.Superscript;
            target.CodeTag = before.IsCode && after.IsCode ? Unscramble("_", "æÈ×·\n9\u0012\u0080") : null;
            target.Subscript = before.Subscript && after.Subscript;
            target.Highlighted = before.Highlighted && after.Highlighted;
            target.StartsSpan = before.StartsSpan && after.StartsSpan;
            target.EndsSpan = before.EndsSpan && after.EndsSpan;
            target.IsInlineObject = before.IsInlineObject && after.IsInlineObject;
            if (before.FontName == after.FontName)
            {
                target.FontName = before.FontName;
            }
            if (before.Color.HasValue && after.Color.HasValue && before.Color.Value.Argb == after.Color.Value.Argb)
            {
                target.Color = before.Color;
            }
            if (before.FontSize == after.FontSize)
            {
                target.FontSize = before.FontSize;
            }
            if (before.BackgroundColor == after.BackgroundColor)
            {
                target.BackgroundColor = before.BackgroundColor;
            }
            if (before.LinkUrl == after.LinkUrl)
            {
                target.LinkUrl = before.LinkUrl;
            }
            if (before.LinkTitle == after.LinkTitle)
            {
                target.LinkTitle = before.LinkTitle;
            }
            if (before.Language == after.Language)
            {
                target.Language = before.Language;
            }
        }
    }
}
