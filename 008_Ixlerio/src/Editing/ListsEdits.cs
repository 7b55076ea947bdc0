/*
 * Edits list-formatted paragraphs by splitting them into per-line ListLineInfo records, changing
 * those records (InsertBreak), then turning them back into text lines and a new selection
 * (NormalizeList). When ListInfo reports that a selection needs isolation, Modify copies the
 * paragraph into a cloned organizer with selection markers, reruns the same operation there
 * through its _listsEdits, and splices the clone's text back into the original line. ApplyEdit
 * replaces a range of whole lines in an organizer and notifies _app. ResolveImagePaths rewrites
 * image paths that only exist relative to a base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixlerio.Organizer;

namespace Ixlerio.Editing
{
    public partial class ListsEdits
    {
        /// <summary>
        /// Every string literal passed in this class is only meaningful after this call, so the
        /// literals' raw form says nothing about the value used.
        /// </summary>
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        private string Modify(TextSelection selection, out TextSelection newSelection, Func<IIxlerioOrganizer, ListsEditResult> editor, bool useNextLine = false)
        {
            // The paragraph holding the selection start is the only text copied into the clone,
            // and listIndex is where that paragraph begins within its line.
            string origLine = ListInfo.GetParagraph(selection.Start, true, out int listIndex, out string lineEnd);

            // Offsets become relative to the paragraph; for example, a paragraph at offset 10 with
            // the selection at 14 to 16 gives 4 and 6.
            int startImportant = selection.Start.Offset - listIndex;
            int endImportant = selection.End.Offset - listIndex;

            // The end marker is inserted before the start marker so endImportant stays valid: in
            // "abcdef" with offsets 1 and 3, the text becomes "a", start marker, "bc", end marker,
            // "def". Inserting the start marker first would push the end marker past its place by
            // the marker's length.
            var owner = Helpers.CloneEditNoUpdate(origLine.Insert(endImportant, ListDocument.SelectionEndMarker).Insert(startImportant, ListDocument.SelectionStartMarker).Replace(lineEnd, ""), true, (newOwner) =>
            {
                newOwner.Editor = _app.Editor;

                // Apply the passed in editor
                var editResult = editor(newOwner);

                // Apply the change to our current notes app
                if (editResult.Text != null)
                {
                    int forAdjust = newOwner.Selection.Start.Line;
                    int nextLineForAdjust = newOwner.Selection.End.Line;
                    // With useNextLine, the replaced range grows by one line above and one below,
                    // unless that neighbouring line is a boundary of the segment.
                    if (useNextLine)
                    {
                        forAdjust = newOwner.Segment.IsBoundaryLine(newOwner.Selection.Start.Line - 1, false) ?
                            forAdjust : newOwner.Selection.Start.Line - 1;
                        nextLineForAdjust = newOwner.Segment.IsBoundaryLine(newOwner.Selection.End.Line + 1, false) ?
                            nextLineForAdjust : newOwner.Selection.End.Line + 1;
                    }

                    ApplyEdit(newOwner, editResult.Text, editResult.Selection, forAdjust, nextLineForAdjust, false);
                }

                // This runs even when the editor returned null Text, so the clone's segment
                // selection always matches its Selection.
                newOwner.Segment.UpdateSelection(newOwner.Selection);
            });
            string newText = owner.Segment.GetText(owner.Segment.EntireRange);
            // A decoded token in the clone's text is turned into ParagraphBreak before the text
            // goes back into the original line.
            newText = newText.Replace(DecodeString("\u0085", "\u009Füøù\u001Fví¨ø["), TextConstants.ParagraphBreak);
            // The original paragraph is cut from its line at listIndex and the clone's text is put
            // in the same place, so the text around it on the line is kept.
            string resultText = ListInfo.GetLine(selection.Start.Line).Remove(listIndex, origLine.Length);
            resultText = resultText.Insert(listIndex, newText);

            // The selection is rebuilt from resultText relative to the original start line, and
            // the text ExtractSelection outputs is what Modify returns.
            newSelection = Helpers.ExtractSelection(resultText, selection.Start.Line, out string result);

            return result;
        }

        internal List<ListLineInfo> CreateListLineInfo(TextSelection selection, bool noNormalize = false, bool listsOnly = false, bool noAdjust = false)
        {
            List<ListLineInfo> lineInfo = new List<ListLineInfo>();

            if (ListInfo.NeedsIsolation(selection.Start, selection.End))
            {
                // The callback fills lineInfo through the closure and returns null Text, so Modify
                // applies no edit to the clone.
                Modify(selection, out _, (newOwner) =>
                {
                    lineInfo = newOwner._listsEdits.CreateListLineInfo(newOwner.Selection, noNormalize, listsOnly, noAdjust);

                    return new ListsEditResult() { Text = null, Selection = null };
                }, false);
                return lineInfo;
            }

            int start = noNormalize ? selection.Start.Line - 1 : selection.Start.Line;
            int end = listsOnly ? selection.End.Line + 1 : selection.End.Line;
            for (int i = start; i <= end; i++)
            {
                ListLineInfo tempInfo = GetLineInfo(i, 0, selection, noAdjust);
                lineInfo.Add(tempInfo);
            }

            return lineInfo;
        }

        /// <summary>
        /// Needs at least one record, because lineInfo[0] and lineInfo[^1] are read before the
        /// loop. Returns one string per output line and reports the selection through listInfo.
        /// </summary>
        internal List<string> NormalizeList(List<ListLineInfo> lineInfo, out TextSelection listInfo)
        {
            List<string> result = new List<string>();

            TextPosition startPosition = null;
            TextPosition endPosition = null;
            TextPosition caretPosition = null;
            bool useBullets = ListInfo.IsListLine(lineInfo[0].LineIndex);
            bool isLastLineInfo = ListInfo.IsListLine(lineInfo[^1].LineIndex);

            // If the last record or its source line holds a break, no closing separator line is
            // added after the loop.
            bool doesLastStayLast = lineInfo[^1].Parts.Any(p => p.IsBreak) ||
                                    TextConstants.ContainsBreak(ListInfo.GetLine(lineInfo[^1].LineIndex));

            bool lastType = useBullets;
            // True as soon as any single record is a list line.
            bool isAllNumbers = lineInfo.Any(l => l.Format.IsList);
            for (int i = 0; i < lineInfo.Count; i++)
            {
                var value = lineInfo[i];

                // When IsList changes from one record to the next, a decoded separator line is
                // added. This record and all later ones move down one LineIndex, so the positions
                // made below point at their output rows.
                if (value.Format.IsList != lastType)
                {
                    result.Add(DecodeString("BIP", "`&\u0087\u0014"));

                    for (int k = i; k < lineInfo.Count; k++)
                        lineInfo[k].LineIndex++;

                    lastType = value.Format.IsList;
                }

                string text = ReplaceSpecific(value, out int? startOffset, out int? endOffset, out int? caretOffset);
                // Only interior records can qualify; it is true when the records before and after
                // agree on IsList. For example, a plain line between two list lines qualifies.
                bool doBecauseBullet = i > 0 && i < lineInfo.Count - 1 && lineInfo[i - 1].Format.IsList == lineInfo[i + 1].Format.IsList;

                // A line whose text equals the decoded literal is dropped under either condition.
                // The later records then move back up one index to close the gap.
                if (!(text == DecodeString("", "Ü(\u000EÖ·6^7") && (isAllNumbers || doBecauseBullet)))
                {
                    result.Add(text);
                }
                else
                {
                    for (int k = i; k < lineInfo.Count; k++)
                        lineInfo[k].LineIndex--;
                }

                if (startOffset.HasValue)
                    startPosition = new TextPosition(value.LineIndex, startOffset.Value);
                if (endOffset.HasValue)
                    endPosition = new TextPosition(value.LineIndex, endOffset.Value);
                if (caretOffset.HasValue)
                    caretPosition = new TextPosition(value.LineIndex, caretOffset.Value);
            }

            // Adds a closing separator when the last line's list state differs from the final
            // lastType and no break keeps it last.
            if (!doesLastStayLast && isLastLineInfo != lastType)
            {
                result.Add(DecodeString("\u001Aáè", "ÈU\u0012JPFAß\u0098"));
            }

            // Any position that ReplaceSpecific never reported falls back to the last record's
            // line, at column Parts.Count - 1.
            var endOfList = new TextPosition(lineInfo.Last().LineIndex, lineInfo.Last().Parts.Count - 1);
            var aroundItInfo = new ListStats()
            {
                Start = startPosition != null ? startPosition : endOfList,
                End = endPosition != null ? endPosition : endOfList,
                Caret = caretPosition != null ? caretPosition : endOfList,
            };

            listInfo = new TextSelection(aroundItInfo);
            return result;
        }

        private void ApplyEdit(string text, TextSelection selection, int? startLine = default, int? endLine = default, bool silent = false)
        {
            ApplyEdit(_app, text, selection, startLine, endLine, silent);
        }

        /// <summary>
        /// Replaces everything from the start of startLine to the end of endLine, which default to
        /// the organizer's selection lines. The selection is set only when one is given. _app is
        /// notified even when organizer is a clone.
        /// </summary>
        internal void ApplyEdit(IIxlerioOrganizer organizer, string text, TextSelection selection, int? startLine = default, int? endLine = default, bool silent = false)
        {
            int startLineIndex = startLine.HasValue ? startLine.Value : organizer.Selection.Start.Line;
            int endLineIndex = endLine.HasValue ? endLine.Value : organizer.Selection.End.Line;
            TextPosition start = organizer.Segment.GetLineStart(startLineIndex);
            TextPosition end = organizer.Segment.GetLineEnd(endLineIndex);

            organizer.Replace(text, start, end, out bool _, silent);
            if (selection != null)
            {
                organizer.SetSelection(selection, false);
            }

            _app.NotifyChanged(ChangeKind.Content);
        }

        internal string InsertBreak(string breakText, TextSelection selection, out TextSelection newSelection)
        {
            if (ListInfo.NeedsIsolation(selection.Start, selection.End))
            {
                return Modify(selection, out newSelection, (newOwner) =>
                {
                    // The clone's InsertBreak gets its own decoded text instead of breakText.
                    string text = newOwner._listsEdits.InsertBreak(DecodeString("\u0092", "ÞjÜr\u00A0éNU|úi"), newOwner.Selection, out TextSelection innerSelection);

                    return new ListsEditResult() { Text = text, Selection = innerSelection };
                }, false);
            }

            List<ListLineInfo> lines = CreateListLineInfo(selection, false, false, false);
            FindSelectionParts(lines, out ListLineInfo line, out ListLineInfo endLine, out int partIndex, out int endPartIndex);

            // A line or paragraph break becomes a single part at the caret's part index, and no
            // new line record is made.
            if (breakText == TextConstants.LineBreak || breakText == TextConstants.ParagraphBreak)
            {
                LinePart breakPart = new LinePart(null, false)
                {
                    IsLineBreak = breakText == TextConstants.LineBreak,
                    IsParagraphBreak = breakText == TextConstants.ParagraphBreak
                };
                line.InsertParts(partIndex, new List<LinePart>() { breakPart });
            }
            else if (line.Format.IsNumbered || line.Format.IsBulleted || line.Format.IsTask)
            {
                // A non-empty list line is split at the caret, and the remainder becomes a new
                // line with the same format. An empty list line is not split; its numbering,
                // marker and indent are cleared, which ends the list there.
                if (!line.IsEmpty)
                {
                    ListLineInfo newLine = new ListLineInfo(new ListFormat(line.Format), line.LineIndex + 1);
                    newLine.InsertParts(0, line.Parts.GetRange(partIndex, line.Parts.Count - partIndex));
                    line.RemoveParts(partIndex, line.Parts.Count - partIndex);
                    lines.Add(newLine);
                }
                else
                {
                    line.Format = new ListFormat(line.Format)
                    {
                        IsNumbered = false,
                        Marker = ListMarker.None,
                        Indent = 0,
                        StartNumber = 0
                    };
                }
            }
            else
            {
                ListFormat format;
                // If only whitespace follows the caret, the new line keeps only alignment, spacing
                // and IsList.
                bool hasContent = line.Parts.GetRange(partIndex, line.Parts.Count - partIndex).Any(p => !p.IsWhitespace);
                if (!hasContent)
                {
                    format = new ListFormat()
                    {
                        Alignment = line.Format.Alignment,
                        Spacing = line.Format.Spacing,
                        IsList = line.Format.IsList
                    };
                }
                else
                {
                    format = new ListFormat(line.Format);
                }

                ListLineInfo newLine = new ListLineInfo(format, line.LineIndex + 1);
                newLine.InsertParts(0, line.Parts.GetRange(partIndex, line.Parts.Count - partIndex));
                line.RemoveParts(partIndex, line.Parts.Count - partIndex);

                bool clearFormatting = false;
                // Leading parts are scanned. An unformatted whitespace part stops the scan with
                // false. The first non-whitespace part sets the flag to true when it is
                // unformatted.
                foreach (LinePart part in newLine.Parts)
                {
                    if (!part.IsWhitespace)
                    {
                        clearFormatting = !part.IsFormatted;
                        break;
                    }

                    if (!part.IsFormatted)
                        break;
                }

                if (clearFormatting)
                {
                    // Only the leading whitespace loses its formatting. For example, [formatted
                    // space, unformatted "x"] leaves the space with null Formatting.
                    foreach (LinePart part in newLine.Parts)
                    {
                        if (!part.IsWhitespace)
                            break;

                        part.Formatting = null;
                    }
                }

                lines.Add(newLine);
            }

            return string.Join(DecodeString("\u001D", "An²´D"), NormalizeList(lines, out newSelection));
        }

        internal void ResolveImagePaths(List<ListLineInfo> lines, string baseDirectory)
        {
            foreach (ListLineInfo line in lines)
            {
                foreach (LinePart part in line.Parts)
                {
                    if (!part.IsImage)
                        continue;

                    string path = part.Image.Value.Path;
                    // The '#' suffix is ignored in the existence checks but kept in the rewritten
                    // path.
                    int hashIndex = path.IndexOf('#');
                    string filePath = hashIndex == -1 ? path : path.Remove(hashIndex);

                    // A path is rewritten only when it is not a URL, does not exist as given, and
                    // does exist under baseDirectory.
                    if (!Helpers.IsUrl(filePath) && !File.Exists(filePath) && File.Exists(baseDirectory + DecodeString("»", "[¿¿¹¡\u007F") + filePath))
                    {
                        ImageInfo image = default;
                        image.Path = baseDirectory + DecodeString("á", "Lfü\u001F4â°") + path;
                        // The size is copied so only the path changes.
                        image.Size = part.Image.Value.Size;
                        part.Image = image;
                    }
                }
            }
        }
    }
}
