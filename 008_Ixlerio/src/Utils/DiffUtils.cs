/*
 * Turns two versions of a text into diff output marked with caller-supplied strings, using the
 * DiffPlex library. GetMarkedDiffText first aligns the old text to the new one through
 * NormalizeOldText, then runs a side-by-side line diff with word-level sub-pieces and rebuilds a
 * single string from the old side, wrapping removed runs in the delete markers and following each
 * with the matching new-side words wrapped in the insert markers. GetInlineDiff and
 * GetSideBySideDiff emit one wrapped entry per diff line and return each line's change type, keyed
 * by its index, through out dictionaries. DecodeString produces the literal fragments placed
 * around each line in those two methods.
 */
using System;
using System.Collections.Generic;
using DiffPlex;
using DiffPlex.Chunkers;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;
using System.Text;
namespace Ixlerio.Utils
{
    /// <summary>
    /// Holds only static methods and keeps no fields, so calls share no state and can run in any
    /// order.
    /// </summary>
    public class DiffUtils
    {
        /// <summary>
        /// The four marker strings are appended verbatim around changed runs, and the final Trim
        /// means leading or trailing whitespace from either text is not kept.
        /// </summary>
        public static string GetMarkedDiffText(string oldText, string newText, string insertPrefix, string insertSuffix, string deletePrefix, string deleteSuffix)
        {
            // The old text is swapped for its normalized form before diffing, so the diff runs
            // against that copy rather than the caller's text.
            oldText = NormalizeOldText(oldText, newText);

            var result = new StringBuilder();
            // 使用DiffPlex进行差异比较
            var diff = SideBySideDiffBuilder.Diff(new Differ(), oldText, newText, false, false, new LineChunker(), new WordChunker());

            // 构建优化后的文本
            for (int lineIndex = 0; lineIndex < diff.OldText.Lines.Count; lineIndex++)
            {
                var line = diff.OldText.Lines[lineIndex];

                // A line without sub-pieces is handled whole: it is unchanged, fully deleted, or a
                // placeholder opposite an added line.
                if (line.SubPieces.Count == 0) // Entire line
                {
                    if (!string.IsNullOrEmpty(line.Text))
                    {
                        // Only fully deleted lines get the delete markers; any other line with
                        // text is copied as is.
                        result.Append(line.Type == ChangeType.Deleted ? deletePrefix : "");
                        result.Append(line.Text);
                        result.Append(line.Type == ChangeType.Deleted ? deleteSuffix : "");
                    }

                    var newLine = diff.NewText.Lines[lineIndex];
                    // An Imaginary old line stands opposite a new line that has no counterpart, so
                    // that new line's text is emitted here, inside insert markers when its type is
                    // Inserted.
                    if (line.Type == ChangeType.Imaginary && !string.IsNullOrEmpty(newLine.Text))
                    {
                        result.Append(newLine.Type == ChangeType.Inserted ? insertPrefix : "");
                        result.Append(newLine.Text);
                        result.Append(newLine.Type == ChangeType.Inserted ? insertSuffix : "");
                    }

                    // Lines are joined with '\n' and nothing follows the last one, whatever line
                    // endings the inputs used.
                    if (lineIndex < diff.OldText.Lines.Count - 1)
                    {
                        result.Append('\n');
                    }

                }
                else
                {
                    // deletionStart records the sub-piece index where the current deleted run
                    // began, because the replacement words are read from the new side's sub-pieces
                    // at the same positions.
                    bool inDeletion = false;
                    int deletionStart = -1;
                    for (int pieceIndex = 0; pieceIndex < line.SubPieces.Count; pieceIndex++)
                    {
                        var piece = line.SubPieces[pieceIndex];

                        // Inside an open run, each piece either extends it or closes it and emits
                        // the replacement text.
                        if (inDeletion)
                        {
                            var insertedText = "";
                            if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary){
                                // A deleted or placeholder piece in the last position closes the
                                // run, with its own text kept inside the delete markers.
                                if (pieceIndex == line.SubPieces.Count - 1){
                                    inDeletion = false;
                                    result.Append(piece.Text);
                                    // If the run added no visible text, the buffer still ends with
                                    // the opening marker, and that marker is removed so no empty
                                    // marker pair is left behind.
                                    if (result.ToString().EndsWith(deletePrefix))
                                    {
                                        result.Remove(result.ToString().LastIndexOf(deletePrefix, StringComparison.InvariantCulture), deletePrefix.Length);
                                    }
                                    else
                                    {
                                        result.Append(deleteSuffix);
                                    }
                                    // The range is inclusive because the last piece belongs to the
                                    // run; for a run starting at index 2 on a line of five pieces,
                                    // new-side pieces 2, 3 and 4 are joined.
                                    for (int newPieceIndex = deletionStart; newPieceIndex <= pieceIndex; newPieceIndex++)
                                    {
                                        insertedText += diff.NewText.Lines[lineIndex].SubPieces[newPieceIndex].Text;
                                    }
                                    if (string.IsNullOrEmpty(insertedText))
                                    {
                                        // With nothing to insert the loop just moves on, and since
                                        // this was the last piece the line ends here.
                                        continue;
                                    }
                                    result.Append(insertPrefix);
                                    result.Append(insertedText);
                                    result.Append(insertSuffix);
                                    continue;
                                }
                            }
                            else if (!(piece.Text == DecodeString("6", "") && pieceIndex + 1 < line.SubPieces.Count && line.SubPieces[pieceIndex + 1].Type == ChangeType.Deleted))
                            {
                                // In this branch the run ends before the current piece, which is
                                // then written after the closing marker and any inserted text.
                                inDeletion = false;
                                if (result.ToString().EndsWith(deletePrefix))
                                {
                                    result.Remove(result.ToString().LastIndexOf(deletePrefix, StringComparison.InvariantCulture), deletePrefix.Length);
                                }
                                else
                                {
                                    result.Append(deleteSuffix);
                                }
                                // The range is exclusive because the current piece is not part of
                                // the run; a run begun at 1 and closed at piece 3 takes new-side
                                // pieces 1 and 2.
                                for (int newPieceIndex = deletionStart; newPieceIndex < pieceIndex; newPieceIndex++)
                                {
                                    insertedText += diff.NewText.Lines[lineIndex].SubPieces[newPieceIndex].Text;
                                }
                            }

                            // A deleted piece that only extends the run leaves insertedText empty,
                            // so it is appended inside the still-open markers with nothing
                            // inserted.
                            if (!string.IsNullOrEmpty(insertedText))
                            {
                                result.Append(insertPrefix);
                                result.Append(insertedText);
                                result.Append(insertSuffix);
                            }
                            result.Append(piece.Text);
                            continue;
                        }

                        // Outside a run, a deleted or placeholder piece opens one and writes the
                        // delete prefix before its text.
                        if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
                        {
                            inDeletion = true;
                            deletionStart = pieceIndex;
                            result.Append(deletePrefix);
                        }
                        result.Append(piece.Text);
                    }
                    if (lineIndex < diff.OldText.Lines.Count - 1)
                    {
                        result.Append('\n');
                    }
                }
            }

            // Trimming also drops the separators left by empty first or last lines.
            return result.ToString().Trim();
        }

        /// <summary>
        /// Copies the shared prefix of both texts, then appends the rest of oldText from the first
        /// mismatch; if the old character at that mismatch is '\n', it is skipped. So the result
        /// equals oldText except for at most one removed newline.
        /// </summary>
        private static string NormalizeOldText(string oldText, string newText)
        {
            var result = new StringBuilder();
            bool differenceFound = false;

            // Example: old "ab\ncd" and new "abXcd" first differ at index 2, where the old
            // character is '\n', so index moves to 3 and the result is "ab" plus "cd", giving
            // "abcd".
            for (int index = 0; index < Math.Min(oldText.Length, newText.Length); index++)
            {
                if (oldText[index] == newText[index])
                {
                    result.Append(oldText[index]);
                }
                else
                {
                    // The increment never goes past oldText.Length, since index is below the
                    // shorter length, and Substring at the length returns an empty string.
                    if(oldText[index]== '\n')
                    index++;
                    result.Append(oldText.Substring(index));
                    differenceFound = true;
                    break; // Once we find a difference, we append the rest and exit the loop
                }
            }

            // With no mismatch in the overlap, a longer oldText still gets its tail copied; a
            // shorter or equal one is already complete.
            if (!differenceFound && oldText.Length > newText.Length)
                result.Append(oldText.Substring(newText.Length));

            return result.ToString();
        }

        /// <summary>
        /// The true flag makes the inline diff ignore whitespace, and its single Lines list puts
        /// deleted and inserted lines in display order, so lineTypes maps each output entry's
        /// position to its change type.
        /// </summary>
        public static string GetInlineDiff(string oldText, string newText, string insertedPrefix, string deletedPrefix, out Dictionary<int, ChangeType> lineTypes)
        {
            lineTypes = new Dictionary<int, ChangeType>();

            // 使用DiffPlex进行差异比较
            var diff = InlineDiffBuilder.Diff(oldText, newText, true);

            var result = new StringBuilder();

            for (int lineIndex = 0; lineIndex < diff.Lines.Count; lineIndex++)
            {
                var line = diff.Lines[lineIndex];
                // Keys are consecutive indices in a fresh dictionary, so Add never meets a
                // duplicate.
                lineTypes.Add(lineIndex, line.Type);

                switch (line.Type)
                {
                    // Only deleted and inserted lines get the caller's prefix; every other type
                    // falls to the default wrapping without it.
                    case ChangeType.Deleted:
                        result.Append(deletedPrefix + DecodeString("S", "¯W\u0001k$xdp") + line.Text + DecodeString("y", ""));
                        break;
                    case ChangeType.Inserted:
                        result.Append(insertedPrefix + DecodeString("Â", ".Áà\u0012Âpî") + line.Text + DecodeString("§", "ñ}9\u0005\u0092"));
                        break;
                    default:
                        result.Append(DecodeString("è", "Aøå¨\u0017") + line.Text + DecodeString("Ü", "\u0017\u0090Ìb°K"));
                        break;
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Builds the old and new columns separately from a two-argument side-by-side diff; Item1
        /// holds the old column, Item2 the new, and each out dictionary is keyed by row index on
        /// its own side.
        /// </summary>
        public static Tuple<string, string> GetSideBySideDiff(string oldText, string newText, string insertedPrefix, string deletedPrefix, out Dictionary<int, ChangeType> oldLineTypes, out Dictionary<int, ChangeType> newLineTypes)
        {
            oldLineTypes = new Dictionary<int, ChangeType>();
            newLineTypes = new Dictionary<int, ChangeType>();

            // 使用DiffPlex进行差异比较
            var diff = SideBySideDiffBuilder.Diff(oldText, newText);
            var oldResult = new StringBuilder();
            var newResult = new StringBuilder();

            for (int lineIndex = 0; lineIndex < diff.OldText.Lines.Count; lineIndex++)
            {
                var oldLine = diff.OldText.Lines[lineIndex];
                oldLineTypes.Add(lineIndex, oldLine.Type);

                // Only Deleted and Inserted get a caller prefix here; Modified, Imaginary and
                // unchanged rows all use the default wrapping.
                switch (oldLine.Type)
                {
                    case ChangeType.Deleted:
                        oldResult.Append(deletedPrefix + DecodeString("1", "") + oldLine.Text + DecodeString("¹", "¿ëË<a£o'¡Fï\u001F\"\u0016é>Z"));
                        break;
                    case ChangeType.Inserted:
                        oldResult.Append(insertedPrefix + DecodeString("ó", "µ|ÎÒbØ^¡xÖrP") + oldLine.Text + DecodeString("¹", "\u00848\u008Fg[\u00AD/"));
                        break;
                    default:
                        oldResult.Append(DecodeString("\n", "Ò{L\u008F\t©") + oldLine.Text + DecodeString("Y", "´7Ú\u008C\u0002Siô"));
                        break;
                }
            }

            for (int lineIndex = 0; lineIndex < diff.NewText.Lines.Count; lineIndex++)
            {
                var newLine = diff.NewText.Lines[lineIndex];
                newLineTypes.Add(lineIndex, newLine.Type);

                switch (newLine.Type)
                {
                    case ChangeType.Deleted:
                        newResult.Append(deletedPrefix + DecodeString("®", "ÓU°´ý×i8") + newLine.Text + DecodeString("é", "ªùxÆ"));
                        break;
                    case ChangeType.Inserted:
                        newResult.Append(insertedPrefix + DecodeString("\u009E", "6\"T\u0012©Ö$Ð") + newLine.Text + DecodeString("\u0096", "i#ÍBéÖJ>¶½"));
                        break;
                    default:
                        newResult.Append(DecodeString("°", "H\u0010\u0015#") + newLine.Text + DecodeString("\u008A", ""));
                        break;
                }
            }

            return new Tuple<string, string>(oldResult.ToString(), newResult.ToString());
        }

        /// <summary>
        /// XORs each character of encoded with a mask derived from the key, so applying it again
        /// with the same key restores the input. The key must hold at least four characters and
        /// only those four affect the result.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The four codes are summed as an int and cast to char, which wraps the sum modulo
            // 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // The mask stays between 0 and 254 and steps by 7 per position; for a seed of 100
                // it is 100 at index 0 and 107 at index 1.
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }
    }
}
