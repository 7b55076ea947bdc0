/*
 * Produces text views of the difference between an old and a new string using DiffPlex.
 * GetMergedDiff first passes the old text through AlignOldText, then builds one merged string in
 * which deleted and inserted spans are wrapped in caller-supplied start and end markers.
 * InlineDiff and SideBySideDiff instead flatten each line into one space-separated string, put a
 * prefix and brackets around changed lines, and return each line's change type through an out
 * dictionary. All methods are static and share no state.
 */
using System.Text;
using DiffPlex;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;
using System;
using System.Collections.Generic;

#pragma warning disable




namespace Ixlerio._xxx_x__xxx___x___x_xxx
{
    public class TextDiffer
    {
        /// <summary>
        /// metodo que retorna a diferença entre o texto em sua ordem de versão
        /// </summary>
        public static string GetMergedDiff(string oldText, string newText, string insertedStart, string insertedEnd, string deletedStart, string deletedEnd)
        {
            // The diff runs against the aligned old text, not the string the caller passed in.
            oldText = AlignOldText(oldText, newText);
            var result = new StringBuilder();

            // The line chunker splits the text into lines and the word chunker into sub-pieces, so
            // changes inside a line are found word by word. Whitespace and case differences both
            // count as changes.
            var diff = SideBySideDiffBuilder.Diff(new Differ(), oldText, newText, false, false, new DiffPlex.Chunkers.LineChunker(), new DiffPlex.Chunkers.WordChunker());

            // The new side is read with the same lineIndex and sub-piece index as the old side, so
            // the code needs both sides to line up index for index.
            for (var lineIndex = 0; lineIndex < diff.OldText.Lines.Count; lineIndex++)
            {
                var oldLine = diff.OldText.Lines[lineIndex];
                // A line with no sub-pieces is written whole: the old text, with deletion markers
                // if it was deleted, or the new text if the old line is only a padding line.
                if (oldLine.SubPieces.Count == 0)
                {
                    if (!string.IsNullOrEmpty(oldLine.Text))
                    {
                        result.Append(oldLine.Type == ChangeType.Deleted ? deletedStart : "");
                        result.Append(oldLine.Text);
                        result.Append(oldLine.Type == ChangeType.Deleted ? deletedEnd : "");
                    }

                    var newLine = diff.NewText.Lines[lineIndex];
                    // An Imaginary old line is padding that stands opposite a line that exists
                    // only in the new text.
                    if (oldLine.Type == ChangeType.Imaginary && !string.IsNullOrEmpty(newLine.Text))
                    {
                        result.Append(newLine.Type == ChangeType.Inserted ? insertedStart : "");
                        result.Append(newLine.Text);
                        result.Append(newLine.Type == ChangeType.Inserted ? insertedEnd : "");
                    }

                    // Lines are joined with '\n' and no break follows the last line.
                    if (lineIndex < diff.OldText.Lines.Count - 1)
                    {
                        result.Append('\n');
                    }

                    continue;
                }

                // deletionStartIndex records where the open deletion run began, so the new-side
                // pieces at the same indices can be written afterwards as inserted text.
                var inDeletion = false;
                var deletionStartIndex = -1;
                for (var pieceIndex = 0; pieceIndex < oldLine.SubPieces.Count; pieceIndex++)
                {
                    var piece = oldLine.SubPieces[pieceIndex];

                    if (inDeletion)
                    {
                        var insertedText = "";
                        if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
                        {
                            // Deleted pieces in the middle of a run are copied inside the open
                            // deletion markers.
                            if (pieceIndex != oldLine.SubPieces.Count - 1)
                            {
                                result.Append(piece.Text);
                                continue;
                            }

                            inDeletion = false;
                            result.Append(piece.Text);
                            // If nothing was appended since deletedStart, the empty marker is
                            // removed rather than closed.
                            if (result.ToString().EndsWith(deletedStart))
                                result.Remove(result.ToString().LastIndexOf(deletedStart, StringComparison.InvariantCulture), deletedStart.Length);
                            else
                                result.Append(deletedEnd);

                            // The upper bound is inclusive here because the last piece belongs to
                            // the deletion. For example, with a run from piece 2 to piece 4,
                            // new-side pieces 2, 3 and 4 become the inserted text.
                            for (var newPieceIndex = deletionStartIndex; newPieceIndex <= pieceIndex; newPieceIndex++)
                                insertedText += diff.NewText.Lines[lineIndex].SubPieces[newPieceIndex].Text;

                            if (string.IsNullOrEmpty(insertedText)) continue;

                            result.Append(insertedStart);
                            result.Append(insertedText);
                            result.Append(insertedEnd);

                            continue;
                        }

                        // An unchanged piece ends the run. One exception applies: a piece whose
                        // text is "≠" and which is followed by a deleted piece keeps the run open,
                        // and its text is written inside the deletion.
                        if (piece.Text != "≠" || pieceIndex + 1 >= oldLine.SubPieces.Count || oldLine.SubPieces[pieceIndex + 1].Type != ChangeType.Deleted)
                        {
                            inDeletion = false;
                            if (result.ToString().EndsWith(deletedStart))
                                result.Remove(result.ToString().LastIndexOf(deletedStart, StringComparison.InvariantCulture), deletedStart.Length);
                            else
                                result.Append(deletedEnd);
                            // The bound is exclusive because the current piece is unchanged and is
                            // written after the insertion.
                            for (var newPieceIndex = deletionStartIndex; newPieceIndex < pieceIndex; newPieceIndex++)
                                insertedText += diff.NewText.Lines[lineIndex].SubPieces[newPieceIndex].Text;
                        }

                        // When the run stays open, insertedText is still empty, so no insertion
                        // markers are written.
                        if (!string.IsNullOrEmpty(insertedText))
                        {
                            result.Append(insertedStart);
                            result.Append(insertedText);
                            result.Append(insertedEnd);
                        }
                        result.Append(piece.Text);

                        continue;
                    }

                    // A deleted or padding piece opens a run and writes deletedStart before its
                    // text.
                    if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
                    {
                        inDeletion = true;
                        deletionStartIndex = pieceIndex;
                        result.Append(deletedStart);
                    }

                    result.Append(piece.Text);
                }

                if (lineIndex < diff.OldText.Lines.Count - 1)
                {
                    result.Append('\n');
                }
            }

            // Trim removes surrounding whitespace, including the breaks left by empty leading or
            // trailing lines.
            return result.ToString().Trim();
        }

        /// <summary>
        /// Keeps the old text but drops one line break found at the first position where the two
        /// texts differ. For example, old "ab\ncd" and new "abXcd" first differ at index 2, which
        /// is '\n', so the result is "abcd".
        /// </summary>
        private static string AlignOldText(string oldText, string newText)
        {
            var result = new StringBuilder();

            for (var index = 0; index < Math.Min(oldText.Length, newText.Length); index++)
            {
                if (oldText[index] == newText[index])
                {
                    result.Append(oldText[index]);
                }
                else
                {
                    // The index is advanced only for a '\n', so any other differing character is
                    // kept in the copied remainder.
                    if (oldText[index] == '\n')
                    {
                        index++;
                    }

                    result.Append(oldText.Substring(index));
                    break;
                }
            }

            // This applies when the loop ended with no mismatch and the old text is longer, so the
            // tail past the new text's length would otherwise be lost. If the old text is shorter
            // and is a prefix of the new text, it comes back unchanged.
            if (oldText.Length > newText.Length && oldText.StartsWith(newText, StringComparison.Ordinal))
            {
                result.Append(oldText.Substring(newText.Length));
            }

            return result.ToString();
        }


        /// <summary>
        /// metodo que retorna a diferença entre 2 textos em inline
        /// </summary>
        public static string InlineDiff(string oldText, string newText, string insertedPrefix, string deletedPrefix, out Dictionary<int, ChangeType> lineTypes)
        {
            // Each key is the zero-based index of a line in the diff output, mapped to that line's
            // change type.
            lineTypes = new Dictionary<int, ChangeType>();

            var diff = InlineDiffBuilder.Diff(oldText, newText);

            var result = new StringBuilder();
            for (var lineIndex = 0; lineIndex < diff.Lines.Count; lineIndex++)
            {
                var line = diff.Lines[lineIndex];
                
                lineTypes.Add(lineIndex, line.Type);
                
                switch (line.Type)
                {
                    case ChangeType.Inserted:
                        // Lines are joined with trailing spaces, not line breaks, so the result
                        // always ends with a space unless there are no lines. Changed lines are
                        // shown as prefix plus the bracketed text.
                        result.Append(insertedPrefix + "[" + line.Text + "] ");
                        break;
                    case ChangeType.Deleted:
                        result.Append(deletedPrefix + "[" + line.Text + "] ");
                        break;
                    // Types other than Inserted and Deleted, such as Unchanged, Modified and
                    // Imaginary, are written without a prefix or brackets.
                    default:
                        result.Append("" + line.Text + " ");
                        break;
                }
            }

            return result.ToString();
        }
        
        
        /// <summary>
        /// metodo que retorna a diferença entre 2 textos em side-by-side
        /// </summary>
        public static Tuple<string, string> SideBySideDiff(string oldText, string newText, string insertedPrefix, string deletedPrefix, out Dictionary<int, ChangeType> oldLineTypes, out Dictionary<int, ChangeType> newLineTypes)
        {
            // Each side is formatted independently with the same rules as InlineDiff, and the two
            // dictionaries index the lines of their own side.
            oldLineTypes = new Dictionary<int, ChangeType>();
            newLineTypes = new Dictionary<int, ChangeType>();

            var diff = SideBySideDiffBuilder.Diff(oldText, newText);

            var oldResult = new StringBuilder();
            for (var lineIndex = 0; lineIndex < diff.OldText.Lines.Count; lineIndex++)
            {
                var line = diff.OldText.Lines[lineIndex];
                oldLineTypes.Add(lineIndex, line.Type);
                switch (line.Type)
                {
                    case ChangeType.Inserted:
                        oldResult.Append(insertedPrefix + "[" + line.Text + "] ");
                        break;
                    case ChangeType.Deleted:
                        oldResult.Append(deletedPrefix + "[" + line.Text + "] ");
                        break;
                    default:
                        oldResult.Append("" + line.Text + " ");
                        break;
                }
            }

            // The new side is built in the same way as the old side and is returned as the second
            // tuple item.
            var newResult = new StringBuilder();
            for (var lineIndex = 0; lineIndex < diff.NewText.Lines.Count; lineIndex++)
            {
                var line = diff.NewText.Lines[lineIndex];
                newLineTypes.Add(lineIndex, line.Type);
                switch (line.Type)
                {
                    case ChangeType.Inserted:
                        newResult.Append(insertedPrefix + "[" + line.Text + "] ");
                        break;
                    case ChangeType.Deleted:
                        newResult.Append(deletedPrefix + "[" + line.Text + "] ");
                        break;
                    default:
                        newResult.Append("" + line.Text + " ");
                        break;
                }
            }

            return new Tuple<string, string>(oldResult.ToString(), newResult.ToString());
        }
    }
}
