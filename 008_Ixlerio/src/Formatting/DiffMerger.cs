/*
 * Turns two versions of a text into marked-up diff strings using DiffPlex. RenderMarkedDiff first
 * passes the old text through PrepareOriginal. It then runs a line-then-word side-by-side diff and
 * merges both sides into one string, wrapping removed and added runs in the markers the caller
 * supplies. RenderInlineDiff and RenderSideBySide work per line instead. They frame each line with
 * a prefix and the ChangeLine/ClearChangeLine or NormalLine/CloseLine markers, and report each
 * line's ChangeType by index through out dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DiffPlex;
using DiffPlex.DiffBuilder;
using DiffPlex.Chunkers;
using DiffPlex.DiffBuilder.Model;

namespace Ixlerio.Formatting
{
    public partial class DiffMerger
    {
        public static string RenderMarkedDiff(string original, string current, string insertStart, string insertEnd,string deleteStart, string deleteEnd)
        {

            // The old text is rewritten before diffing, so a newline at the first difference from
            // the new text is dropped.
            original = PrepareOriginal(original, current);

            StringBuilder result = new StringBuilder();
            // Lines are compared first, then words within modified lines, which produces the
            // SubPieces walked below; whitespace and case are both significant here.
            var diff = SideBySideDiffBuilder.Diff(new Differ(), original, current, false, false,new LineChunker(),new WordChunker());
            for (int i = 0; i < diff.OldText.Lines.Count; i++)
            {
                var oldLine = diff.OldText.Lines[i];
                // A line without sub-pieces is emitted whole, wrapped in delete markers only when
                // its type is Deleted.
                if (oldLine.SubPieces.Count == 0)
                {
                    if (!string.IsNullOrEmpty(oldLine.Text))
                    {
                        result.Append(oldLine.Type == ChangeType.Deleted ? deleteStart : "");
                        result.Append(oldLine.Text);
                        result.Append(oldLine.Type == ChangeType.Deleted ? deleteEnd : "");
                    }

                    var newLine = diff.NewText.Lines[i];
                    // An Imaginary old line is padding opposite a line that exists only in the new
                    // text, so the new line's text is emitted here, wrapped in insert markers when
                    // it is Inserted.
                    if (oldLine.Type == ChangeType.Imaginary && !string.IsNullOrEmpty(newLine.Text))
                    {
                        result.Append(newLine.Type == ChangeType.Inserted ? insertStart : "");
                        result.Append(newLine.Text);
                        result.Append(newLine.Type == ChangeType.Inserted ? insertEnd : "");
                    }

                    // Lines are rejoined with '\n', and none is added after the last line.
                    if (i < diff.OldText.Lines.Count - 1)
                    {
                        result.Append('\n');
                    }
                }
                else
                {
                    // In a modified line, runs of Deleted or Imaginary old pieces are wrapped in
                    // delete markers, and the new-side pieces at the same indices follow as an
                    // insertion. For example, if pieces 2 and 3 are removed and piece 4 is not,
                    // piece 4 closes the run, new pieces 2 and 3 are concatenated between the
                    // insert markers, and then piece 4's text is appended. This relies on old and
                    // new sub-pieces lining up by index.
                    bool inDeletion = false;
                    int deletionStartIndex = -1;
                    for (int j = 0; j < oldLine.SubPieces.Count; j++)
                    {
                        var piece = oldLine.SubPieces[j];
                        if (inDeletion)
                        {
                            string inserted = "";
                            bool isRemoved = piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary;
                            // A run that reaches the last piece is closed here, and its new-side
                            // pieces are taken up to and including j.
                            if (isRemoved && j == oldLine.SubPieces.Count - 1)
                            {
                                inDeletion = false;
                                result.Append(piece.Text);
                                // If nothing was written after deleteStart, because the removed
                                // pieces had empty text, the opening marker is removed instead of
                                // closing an empty deletion.
                                if (result.ToString().EndsWith(deleteStart))
                                {
                                    result.Remove(result.ToString().LastIndexOf(deleteStart, StringComparison.InvariantCulture),
                                        deleteStart.Length);
                                }
                                else
                                {
                                    result.Append(deleteEnd);
                                }
                                for (int k = deletionStartIndex; k <= j; k++)
                                {
                                    inserted += diff.NewText.Lines[i].SubPieces[k].Text;
                                }

                                if (string.IsNullOrEmpty(inserted))
                                {
                                    continue;
                                }
                                result.Append(insertStart);
                                result.Append(inserted);
                                result.Append(insertEnd);
                                continue;
                            }
                            // A ChangeLine piece directly followed by a Deleted piece does not end
                            // the run, so the deletion carries on across it.
                            if (!isRemoved && !(piece.Text == ChangeLine && j + 1 < oldLine.SubPieces.Count && oldLine.SubPieces[j + 1].Type == ChangeType.Deleted))
                            {
                                inDeletion = false;
                                if (result.ToString().EndsWith(deleteStart))
                                {
                                    result.Remove(result.ToString().LastIndexOf(deleteStart, StringComparison.InvariantCulture),
                                        deleteStart.Length);
                                }
                                else
                                {
                                    result.Append(deleteEnd);
                                }
                                // Here k stops before j because piece j is kept and belongs after
                                // the insertion.
                                for (int k = deletionStartIndex; k < j; k++)
                                {
                                    inserted += diff.NewText.Lines[i].SubPieces[k].Text;
                                }
                            }
                            // While a run continues, inserted stays empty, so only the removed
                            // piece's text is appended inside the open deletion.
                            if (!string.IsNullOrEmpty(inserted))
                            {
                                result.Append(insertStart);
                                result.Append(inserted);
                                result.Append(insertEnd);
                            }
                            result.Append(piece.Text);
                        }
                        else
                        {
                            // A removed piece outside a run opens one and records its index for
                            // the later new-side lookup.
                            if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
                            {
                                inDeletion = true;
                                deletionStartIndex = j;
                                result.Append(deleteStart);
                            }

                            result.Append(piece.Text);
                        }
                    }
                    

                    if (i < diff.OldText.Lines.Count - 1)
                    {
                        result.Append('\n');
                    }
                }
            }
            // Trim strips leading and trailing whitespace, including line breaks left around empty
            // first or last lines.
            return result.ToString().Trim();
        }
        /// <summary>
        /// Copies the old text up to the first character that differs from the new text, then
        /// appends the rest of the old text from there, skipping that character when it is '\n'.
        /// For example, original "ab\ncd" and current "abXcd" differ at index 2, a newline, so the
        /// result is "abcd". When no difference is found, the copy stops at the shorter length, and
        /// the check below restores the old tail if the old text is longer and begins with the new
        /// one.
        /// </summary>
        private static string PrepareOriginal(string original, string current)
        {
            StringBuilder result = new StringBuilder();
            // Bounding by the shorter length keeps indexing into both strings in range.
            for (int i = 0; i < Math.Min(original.Length, current.Length); i++)
            {
                if (original[i] == current[i])
                {
                    result.Append(original[i]);
                }
                else
                {
                    if (original[i] == '\n')
                    { 
                        // If the newline is the old text's last character, Substring receives the
                        // length and yields an empty string.
                        i++;
                    }
                    //we need this to support delete both to the left and the right without the next character getting confused if its similar
                    result.Append(original.Substring(i));
                    break;
                }
            }
            if (original.Length > current.Length && original.StartsWith(current, StringComparison.Ordinal))
            {
                result.Append(original.Substring(current.Length));
            }
            return result.ToString();
        }

        /// <summary>
        /// Builds one string from an inline line diff in which lines are emitted without
        /// separators, so line boundaries exist only through the framing markers. lineTypes maps
        /// each output line's index to its ChangeType.
        /// </summary>
        public static string RenderInlineDiff(string oldText, string newText, string insertedPrefix, string deletedPrefix, out Dictionary<int, ChangeType> lineTypes)
        {
            lineTypes = new Dictionary<int, ChangeType>();
            // Whitespace is ignored and case is significant when lines are compared.
            var diff = InlineDiffBuilder.Diff(oldText, newText, true, false);
            var result = new StringBuilder();
            for (int i = 0; i < diff.Lines.Count; i++)
            {
                var line = diff.Lines[i];
                lineTypes.Add(i, line.Type);
                switch (line.Type)
                {
                    case ChangeType.Inserted:
                        result.Append(insertedPrefix + ChangeLine + line.Text + ClearChangeLine);
                        break;
                    case ChangeType.Deleted:
                        result.Append(deletedPrefix + ChangeLine + line.Text + ClearChangeLine);
                        break;
                    // Every type other than Inserted or Deleted gets the normal framing.
                    default:
                        result.Append(NormalLine + line.Text + CloseLine);
                        break;
                }
            }
            return result.ToString();
        }
        /// <summary>
        /// Applies the same framing as RenderInlineDiff separately to the old and new panes of a
        /// side-by-side diff. The tuple holds the old pane first, and each out dictionary is keyed
        /// by line index within its pane.
        /// </summary>
        public static Tuple<string, string> RenderSideBySide(string oldText, string newText, string insertedPrefix, string deletedPrefix, out Dictionary<int, ChangeType> oldLineTypes, out Dictionary<int, ChangeType> newLineTypes)
        {
            oldLineTypes = new Dictionary<int, ChangeType>();
            newLineTypes = new Dictionary<int, ChangeType>();
            var diff = SideBySideDiffBuilder.Diff(oldText, newText, true, false);
            var oldResult = new StringBuilder();
            for (int i = 0; i < diff.OldText.Lines.Count; i++)
            {
                var line = diff.OldText.Lines[i];
                oldLineTypes.Add(i, line.Type);
                switch (line.Type)
                {
                    case ChangeType.Inserted:
                        oldResult.Append(insertedPrefix + ChangeLine + line.Text + ClearChangeLine);
                        break;
                    case ChangeType.Deleted:
                        oldResult.Append(deletedPrefix + ChangeLine + line.Text + ClearChangeLine);
                        break;
                    // Imaginary padding lines land here and take the normal framing, so each pane
                    // keeps one entry per diff line.
                    default:
                        oldResult.Append(NormalLine + line.Text + CloseLine);
                        break;
                }
            }
            var newResult = new StringBuilder();
            for (int i = 0; i < diff.NewText.Lines.Count; i++)
            {
                var line = diff.NewText.Lines[i];
                newLineTypes.Add(i, line.Type);
                switch (line.Type)
                {
                    case ChangeType.Inserted:
                        newResult.Append(insertedPrefix + ChangeLine + line.Text + ClearChangeLine);
                        break;
                    case ChangeType.Deleted:
                        newResult.Append(deletedPrefix + ChangeLine + line.Text + ClearChangeLine);
                        break;
                    default:
                        newResult.Append(NormalLine + line.Text + CloseLine);
                        break;
                }
            }
            return new Tuple<string, string>(oldResult.ToString(), newResult.ToString());
        }
    }
}
