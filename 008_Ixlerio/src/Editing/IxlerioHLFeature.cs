/*
 * Computes text differences with DiffPlex and renders them as marked-up strings, and also holds
 * immutable editor selection and event-argument types. HighlightChanges first drops a line break
 * where the original first diverges from the modified text. It then runs a line diff with
 * word-level sub-pieces and walks the old side piece by piece, wrapping runs of deleted words in
 * delete markers and the matching new-side words in insert markers. InlineDiff and SideBySideDiff
 * instead tag whole lines and report each line's ChangeType by index through out dictionaries.
 * Selection snapshots a SelectionState and yields shifted copies after inserts and removals.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DiffPlex.DiffBuilder.Model;

namespace Ixlerio.Editing
{
    /// <summary>
    /// Immutable selection built from a <see cref="SelectionState"/>.
    /// </summary>
    public class Selection
    {
        /// <summary>
        /// Every public property below reads through this state, which is built from the source
        /// when the Selection is constructed.
        /// </summary>
        private readonly SelectionState state;

        public Selection(SelectionState source)
        {
            state = new SelectionState(source, true);
        }
        public TextPosition Anchor => state.Anchor;
        public TextPosition Caret => state.Caret;
        public TextPosition BlockAnchor => state.BlockAnchor;
        public TextPosition BlockCaret => state.BlockCaret;
        public TextPosition DesiredCaret => state.DesiredCaret;

        public bool IsBlock => state.IsBlock;
        public TextPosition Start => state.Start;
        public TextPosition End => state.End;

        public bool IsReversed => state.IsReversed;
        /// <summary>
        /// True only when the ordered start position equals TextPosition.Origin, whichever end the
        /// caret is on.
        /// </summary>
        public bool StartsAtOrigin => state.Start == TextPosition.Origin;

        /// <summary>
        /// Defers to the == operator, so null or any non-Selection object gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is Selection)) return false;
            return this == obj as Selection;
        }

        /// <summary>
        /// Combines the same five positions that == compares, so selections that compare equal also
        /// hash equal; IsBlock takes part in neither.
        /// </summary>
        public override int GetHashCode()
        {
            return ((((unchecked(1419504170 * -1521134295) + EqualityComparer<TextPosition>.Default.GetHashCode(Anchor)) * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(Caret)) * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(BlockAnchor)) * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(BlockCaret)) * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(DesiredCaret);
        }

        public static bool operator ==(Selection left, Selection right)
        {
            // The reference check comes first so two nulls compare equal; after it, a single null
            // side gives false.
            if ((object)left == (object)right) return true;
            if ((object)left == null) return false;
            if ((object)right == null) return false;

            return left.Anchor == right.Anchor &&
                   left.Caret == right.Caret &&
                   left.BlockAnchor == right.BlockAnchor &&
                   left.BlockCaret == right.BlockCaret &&
                   left.DesiredCaret == right.DesiredCaret;
        }


        public static bool operator !=(Selection left, Selection right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Copies every position into a fresh builder, shifts each of the five with
        /// TextPosition.AfterRemove, and wraps the result in a new Selection, leaving this one
        /// unchanged.
        /// </summary>
        internal Selection AfterRemove(TextPosition position, int length)
        {
            var builder = new SelectionState();
            builder.CopyFrom(this);

            builder.Anchor = builder.Anchor.AfterRemove(position, length);
            builder.Caret = builder.Caret.AfterRemove(position, length);
            builder.BlockAnchor = builder.BlockAnchor.AfterRemove(position, length);
            builder.BlockCaret = builder.BlockCaret.AfterRemove(position, length);
            builder.DesiredCaret = builder.DesiredCaret.AfterRemove(position, length);

            return new Selection(builder);
        }

        /// <summary>
        /// Mirrors AfterRemove, shifting each of the five positions with TextPosition.AfterInsert
        /// instead.
        /// </summary>
        internal Selection AfterInsert(TextPosition position, string text)
        {
            var builder = new SelectionState();
            builder.CopyFrom(this);

            builder.Anchor = builder.Anchor.AfterInsert(position, text);
            builder.Caret = builder.Caret.AfterInsert(position, text);
            builder.BlockAnchor = builder.BlockAnchor.AfterInsert(position, text);
            builder.BlockCaret = builder.BlockCaret.AfterInsert(position, text);
            builder.DesiredCaret = builder.DesiredCaret.AfterInsert(position, text);

            return new Selection(builder);
        }

        /// <summary>
        /// Treats both ranges as half-open, so merely touching counts as no overlap: a range ending
        /// exactly at Start, or beginning exactly at End, returns false.
        /// </summary>
        public bool Intersects(TextPosition start, TextPosition end)
        {
            if (end <= Start || start >= End) return false;
            return true;
        }

        public override string ToString() => state.ToString();
    }

    /// <summary>Diff and highlighting helpers</summary>
    public class DiffHighlighter
    {
        /// <summary>
        /// Marks the parts that differ between the original and the modified text,
        /// wrapping deletions and insertions in the given markers.
        /// </summary>
        public static string HighlightChanges(string original, string modified, string insertStart, string insertEnd, string deleteStart, string deleteEnd)
        {
            // Diffs against the adjusted original, so the line break dropped at the first
            // divergence never shows up as a deletion.
            original = SkipNewlineAtDivergence(original, modified);

            var result = new StringBuilder();

            // Use line-by-line diff with word-level highlighting
            var diff = DiffPlex.DiffBuilder.SideBySideDiffBuilder.Diff(new DiffPlex.Differ(), original, modified, false, false, new DiffPlex.Chunkers.LineChunker(), new DiffPlex.Chunkers.WordChunker());

            // The side-by-side builder pads both sides so the same index refers to paired old and
            // new lines, which is why the new side is read with lineIndex.
            for (var lineIndex = 0; lineIndex < diff.OldText.Lines.Count; lineIndex++)
            {
                var oldLine = diff.OldText.Lines[lineIndex];

                // Lines without word sub-pieces are emitted whole: deleted text goes between
                // delete markers, and other text goes out unmarked.
                if (oldLine.SubPieces.Count == 0)
                {
                    if (!string.IsNullOrEmpty(oldLine.Text))
                    {
                        result.Append(oldLine.Type == ChangeType.Deleted ? deleteStart : "");
                        result.Append(oldLine.Text);
                        result.Append(oldLine.Type == ChangeType.Deleted ? deleteEnd : "");
                    }

                    var newLine = diff.NewText.Lines[lineIndex];
                    // An Imaginary old line is a placeholder facing an inserted new line, so that
                    // new text is emitted between insert markers.
                    if (oldLine.Type == ChangeType.Imaginary && !string.IsNullOrEmpty(newLine.Text))
                    {
                        result.Append(newLine.Type == ChangeType.Inserted ? insertStart : "");
                        result.Append(newLine.Text);
                        result.Append(newLine.Type == ChangeType.Inserted ? insertEnd : "");
                    }

                    // Lines are joined with '\n' and no break follows the last one.
                    if (lineIndex < diff.OldText.Lines.Count - 1) result.Append('\n');
                }
                else
                {
                    // inDeletion says whether a delete marker is open; deletionStartIndex is the
                    // sub-piece index where that run began, used to read the same indexes on the
                    // new side.
                    var inDeletion = false;
                    var deletionStartIndex = -1;

                    for (var pieceIndex = 0; pieceIndex < oldLine.SubPieces.Count; pieceIndex++)
                    {
                        var piece = oldLine.SubPieces[pieceIndex];

                        if (inDeletion)
                        {
                            var inserted = "";

                            // Deleted or Imaginary pieces extend the open run; the run is only
                            // closed here when such a piece is the last one on the line.
                            if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
                            {
                                if (pieceIndex == oldLine.SubPieces.Count - 1)
                                {
                                    inDeletion = false;
                                    result.Append(piece.Text);

                                    // If the run added no visible text, the dangling open marker
                                    // is removed rather than closed, so no empty delete pair is
                                    // left.
                                    if (result.ToString().EndsWith(deleteStart))
                                    {
                                        result.Remove(result.ToString().LastIndexOf(deleteStart, StringComparison.InvariantCulture), deleteStart.Length);
                                    }
                                    else
                                    {
                                        result.Append(deleteEnd);
                                    }

                                    // Gathers new-side pieces from the run start through this last
                                    // piece inclusive; e.g. a run starting at index 1 on a
                                    // three-piece line joins new pieces 1 and 2 as the replacement
                                    // text.
                                    for (var index = deletionStartIndex; index <= pieceIndex; index++) inserted += diff.NewText.Lines[lineIndex].SubPieces[index].Text;

                                    // The piece text was already appended above, so continue also
                                    // skips the append at the end of the loop body.
                                    if (string.IsNullOrEmpty(inserted)) continue;

                                    result.Append(insertStart);
                                    result.Append(inserted);
                                    result.Append(insertEnd);
                                    continue;
                                }
                            }
                            else if (piece.Text != DecodeString("\u001A", "4ð8Ü¶hrE¶\u0090YôH\u0093") || pieceIndex + 1 >= oldLine.SubPieces.Count || oldLine.SubPieces[pieceIndex + 1].Type != ChangeType.Deleted)
                            {
                                inDeletion = false;

                                if (result.ToString().EndsWith(deleteStart))
                                {
                                    result.Remove(result.ToString().LastIndexOf(deleteStart, StringComparison.InvariantCulture), deleteStart.Length);
                                }
                                else
                                {
                                    result.Append(deleteEnd);
                                }

                                // The current piece is unchanged, so the new-side pieces are
                                // collected only up to it, not including it.
                                for (var index = deletionStartIndex; index < pieceIndex; index++) inserted += diff.NewText.Lines[lineIndex].SubPieces[index].Text;
                            }

                            // The replacement words go right after the closed deletion and before
                            // the current piece's own text.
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
                            // The first Deleted or Imaginary piece opens a run and records where
                            // it began.
                            if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
                            {
                                inDeletion = true;
                                deletionStartIndex = pieceIndex;
                                result.Append(deleteStart);
                            }
                            result.Append(piece.Text);
                        }
                    }

                    if (lineIndex < diff.OldText.Lines.Count - 1) result.Append('\n');
                }
            }

            // Trim strips leading and trailing whitespace from the whole marked-up result.
            return result.ToString().Trim();
        }

        /// <summary>
        /// Copies the original text, dropping a line break at the first character where it differs from the modified text.
        /// </summary>
        private static string SkipNewlineAtDivergence(string original, string modified)
        {
            // Example: original "a\nb" and modified "a b" share "a"; at index 1 the original has
            // '\n', so it is skipped and "b" is appended, giving "ab".
            var result = new StringBuilder();

            // Compare texts character by character to find where they diverge
            for (var index = 0; index < Math.Min(original.Length, modified.Length); index++)
            {
                // The common prefix is copied one character at a time until the first mismatch.
                if (original[index] == modified[index])
                {
                    result.Append(original[index]);
                }
                else
                {
                    // Only a '\n' in the original at the mismatch is skipped; the rest of the
                    // original is appended verbatim and the loop stops.
                    if (original[index] == '\n') index++;

                    result.Append(original.Substring(index));
                    break;
                }
            }

            // When no mismatch was found and modified is a strict prefix of the original, the loop
            // copied only modified.Length characters, so the original's tail is added here; after
            // a mismatch StartsWith is false, so nothing is appended twice.
            if (original.Length > modified.Length && original.StartsWith(modified, StringComparison.Ordinal))
            {
                result.Append(original.Substring(modified.Length));
            }

            return result.ToString();
        }

        /// <summary>
        /// Highlight differences between original and modified code using unified diff
        /// </summary>
        public static string InlineDiff(string original, string modified, string insertedPrefix, string deletedPrefix, out Dictionary<int, ChangeType> lineTypes)
        {
            // One entry per output line, keyed by its index in the interleaved diff, so deleted
            // and inserted lines both get their own keys.
            lineTypes = new Dictionary<int, ChangeType>();
            var diff = DiffPlex.DiffBuilder.InlineDiffBuilder.Diff(original, modified);

            var result = new StringBuilder();
            for (var lineIndex = 0; lineIndex < diff.Lines.Count; lineIndex++)
            {
                var line = diff.Lines[lineIndex];
                lineTypes.Add(lineIndex, line.Type);
                // Inserted and deleted lines get the caller's prefix plus decoded fragments around
                // the text; all other line types get the decoded fragments only, with no prefix.
                switch (line.Type)
                {
                    case ChangeType.Inserted:
                        result.Append(insertedPrefix + DecodeString("¯", "\u00A0E#\u0086pAë¸7") + line.Text + DecodeString("y", "Y±¬»\u0010Â"));
                        break;
                    case ChangeType.Deleted:
                        result.Append(deletedPrefix + DecodeString("È", "") + line.Text + DecodeString("\u000F", ""));
                        break;
                    default:
                        result.Append(DecodeString("\u0013", "") + line.Text + DecodeString("&", "\u0010j;v 3µ<Ô\u0086â"));
                        break;
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Highlight differences between original and modified texts using side-by-side diff
        /// </summary>
        public static Tuple<string, string> SideBySideDiff(string original, string modified, string insertedPrefix, string deletedPrefix, out Dictionary<int, ChangeType> oldLineTypes, out Dictionary<int, ChangeType> newLineTypes)
        {
            // Each side gets its own dictionary because the two padded line lists carry different
            // types at the same index.
            oldLineTypes = new Dictionary<int, ChangeType>();
            newLineTypes = new Dictionary<int, ChangeType>();
            var diff = DiffPlex.DiffBuilder.SideBySideDiffBuilder.Diff(original, modified);

            // Process old text
            var oldResult = new StringBuilder();
            // Old-side lines are rendered with the same per-type rules as InlineDiff, but with
            // their own decoded fragments.
            for (var lineIndex = 0; lineIndex < diff.OldText.Lines.Count; lineIndex++)
            {
                var line = diff.OldText.Lines[lineIndex];
                oldLineTypes.Add(lineIndex, line.Type);
                switch (line.Type)
                {
                    case ChangeType.Inserted:
                        oldResult.Append(insertedPrefix + DecodeString("\u0099", "Brk\u0099nÄ§w\u001E{^&.Õ") + line.Text + DecodeString("\u0084", "ÕEyù(\u0092l\u008A@Öºùt^\u0096¶"));
                        break;
                    case ChangeType.Deleted:
                        oldResult.Append(deletedPrefix + DecodeString("+", "IWá\u0088Y") + line.Text + DecodeString("é", "ÅÌB\u000F[µ\u009B7¸\r *s\u0008"));
                        break;
                    default:
                        oldResult.Append(DecodeString("º", "\u0093dËÖt\u0093<`B\u00A0´ø") + line.Text + DecodeString("\u0091", ""));
                        break;
                }
            }

            // Process new text
            var newResult = new StringBuilder();
            // New-side lines are rendered independently, so a placeholder line on one side still
            // yields an entry keyed by its index.
            for (var lineIndex = 0; lineIndex < diff.NewText.Lines.Count; lineIndex++)
            {
                var line = diff.NewText.Lines[lineIndex];
                newLineTypes.Add(lineIndex, line.Type);
                switch (line.Type)
                {
                    case ChangeType.Inserted:
                        newResult.Append(insertedPrefix + DecodeString("{", "vTV:\u0095¹#ô?") + line.Text + DecodeString("\n", "\u0098\u0086@\u00A0,\r´r&"));
                        break;
                    case ChangeType.Deleted:
                        newResult.Append(deletedPrefix + DecodeString("Ó", "½¢æ¬ÑÃ\u008C¢\u0002\r|À\u0095") + line.Text + DecodeString("@", ""));
                        break;
                    default:
                        newResult.Append(DecodeString("þ", "ïõ)Ï²kâKyÈø") + line.Text + DecodeString("\u0008", ""));
                        break;
                }
            }

            // Item1 holds the rendered old side and Item2 the rendered new side.
            return new Tuple<string, string>(oldResult.ToString(), newResult.ToString());
        }

        /// <summary>
        /// Decodes an embedded string with the given key.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // Only the first four key characters matter: their code sum, cast to char, is the
            // seed, and the rest of the key is ignored.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                // Each character is XORed with (seed + index*7) % 255, a mask from 0 to 254; e.g.
                // a seed of 300 gives mask (300+14)%255 = 59 at index 2, and applying the same key
                // again restores the input.
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Carries the document, offset, count, undo/redo flags, edit kind and selection of one edit;
    /// every field is readonly and set once in the constructor.
    /// </summary>
    public class EditEventArgs : EventArgs
    {
        public readonly int Offset, Count;
        public readonly bool IsUndo, IsRedo;
        public readonly Selection Selection;
        public readonly EditKind Kind;
        public readonly TextDocument Document;
        public EditEventArgs(TextDocument document, int offset, int count, bool isUndo, bool isRedo, EditKind kind, Selection selection) 
        {
            Document = document;
            Offset = offset;
            Count = count;
            IsUndo = isUndo;
            IsRedo = isRedo;
            Kind = kind;
            Selection = selection;
        }
    }

    /// <summary>
    /// The private constructor means instances come only from Unmoved or Moved.
    /// </summary>
    public class PositionChangedEventArgs : EventArgs
    {
        public readonly TextPosition OldPosition;
        public readonly int Count;
        public readonly TextPosition NewPosition;
        /// <summary>
        /// Compares the two positions, so an instance built by Unmoved always reports false.
        /// </summary>
        public bool HasMoved => NewPosition != OldPosition;

        private PositionChangedEventArgs(TextPosition oldPosition, TextPosition newPosition, int count) 
        {
            OldPosition = oldPosition;
            NewPosition = newPosition;
            Count = count;
        }

        /// <summary>
        /// Keeps the same position on both sides and records the given count.
        /// </summary>
        public static PositionChangedEventArgs Unmoved(TextPosition position, int count) => new PositionChangedEventArgs(position, position, count);
        /// <summary>
        /// Records both positions and always sets Count to zero.
        /// </summary>
        public static PositionChangedEventArgs Moved(TextPosition oldPosition, TextPosition newPosition) => new PositionChangedEventArgs(oldPosition, newPosition, 0);
    }
}
