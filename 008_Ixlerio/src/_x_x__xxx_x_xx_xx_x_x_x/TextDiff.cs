/*
 * Produces marked-up text diffs with DiffPlex in three forms. MarkChanges first aligns the old
 * text to the new one, runs a side-by-side line diff with word-level sub-pieces, and walks the old
 * side line by line. It wraps deleted runs in the deleted tags and puts the new-side words at the
 * same indices in the inserted tags. InlineDiff and SideBySideDiff build line-level models and
 * give each line a prefix that depends on its change type, also returning maps from line index to
 * that type, with DecodeString supplying the fixed text placed around each line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DiffPlex;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;
using DiffPlex.Chunkers;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    public class TextDiff
    {

        /// <summary>
        /// Returns the text with deletions and insertions wrapped in the given open and close
        /// strings, trimmed at both ends; lines are joined with '\n' except after the last, and
        /// markup follows the old side, taking new-side text at the same line and piece indices.
        /// </summary>
        public static string MarkChanges(
            string oldText, 
            string newText, 
        
            string insertedOpen, 
            string insertedClose,
            string deletedOpen, 
            string deletedClose
        
        ) 
        {
            // The diff compares AlignToNew's output, not the caller's old text.
            oldText = AlignToNew(oldText, newText);
            var result = new StringBuilder();
            
            // Both sides of a SideBySideDiffBuilder model have the same line count, with Imaginary
            // filler lines where one side lacks a line, which is why the new line is read at the
            // same index; the two false flags keep whitespace and case significant.
            var diffModel= DiffPlex.DiffBuilder.SideBySideDiffBuilder.Diff(new Differ(), oldText, newText,false,false,new LineChunker(),new WordChunker());

            for (var lineIndex = 0; lineIndex < diffModel.OldText.Lines.Count; lineIndex++)
            {
                var oldLine = diffModel.OldText.Lines[lineIndex];

                // A line without sub-pieces is written whole, marked as deleted only when its type
                // is Deleted.
                if (oldLine.SubPieces.Count == 0)
                {
                    if (!string.IsNullOrEmpty(oldLine.Text))
                    {
                        result.Append(oldLine.Type == ChangeType.Deleted ? deletedOpen : "");
                        result.Append(oldLine.Text);
                        result.Append(oldLine.Type == ChangeType.Deleted ? deletedClose : "");
                    }

                    // The new line is written only opposite an old filler line, so an inserted
                    // line takes the place of the gap.
                    var newLine = diffModel.NewText.Lines[lineIndex];
                    
                    if (oldLine.Type == ChangeType.Imaginary && !string.IsNullOrEmpty(newLine.Text))
                    {
                        result.Append(newLine.Type == ChangeType.Inserted ? insertedOpen : "");
                        result.Append(newLine.Text);
                        result.Append(newLine.Type == ChangeType.Inserted ? insertedClose : "");
                    }

                    // A newline goes after every line but the last.
                    if (lineIndex < diffModel.OldText.Lines.Count - 1)
                    {
                        result.Append('\n');
                    }
                }
                else
                {
                    // inChange means a deleted tag is open, and changeStart is the piece index
                    // where that run began, used to copy the same span of pieces from the new
                    // line.
                    var inChange = false;
                    var changeStart = -1;

                    for (var pieceIndex = 0; pieceIndex < oldLine.SubPieces.Count; pieceIndex++)
                    {
                        var piece = oldLine.SubPieces[pieceIndex];

                        if (inChange)
                        {
                            string insertedText = "";
                            // Inside a run, a further deleted or filler piece extends it, and the
                            // run is closed here only when that piece is the line's last.
                            if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
                            {
                                if (pieceIndex != oldLine.SubPieces.Count - 1)
                                {
                                    //we do not handle this tag yet, so continue with the next one
                                    result.Append(piece.Text);
                                    continue;
                                }

                                //we are at the last one, close the tag only

                                inChange = false;
                                result.Append(piece.Text);
                                // If the open tag is still the last thing written, it is removed
                                // rather than closed, so no empty tag pair is left.
                                if (result.ToString().EndsWith(deletedOpen))
                                {
                                    result.Remove(result.ToString().LastIndexOf(deletedOpen, StringComparison.InvariantCulture), deletedOpen.Length);
                                }
                                else
                                {
                                    result.Append(deletedClose);
                                }

                                // Here the bound is inclusive: a run that starts at piece 2 and
                                // ends on the last piece, 4, joins new-side pieces 2, 3 and 4 as
                                // the inserted text.
                                for (var newPieceIndex = changeStart; newPieceIndex <= pieceIndex; newPieceIndex++)
                                {
                                    insertedText += diffModel.NewText.Lines[lineIndex].SubPieces[newPieceIndex].Text;
                                }
                                if (string.IsNullOrEmpty(insertedText))
                                {
                                    continue;
                                }
                                result.Append(insertedOpen);
                                result.Append(insertedText);
                                result.Append(insertedClose);
                                continue;

                            }


                            // An unchanged piece normally ends the run, except when it equals
                            // DecodeString's result for this literal and the next piece is
                            // Deleted; then the tag stays open and the piece is written inside it.
                            if (!( piece.Text == DecodeString("â","") && 
                                    pieceIndex+1 < oldLine.SubPieces.Count &&
                                    oldLine.SubPieces[pieceIndex+1].Type == ChangeType.Deleted))
                            {

                                inChange = false;
                                if (result.ToString().EndsWith(deletedOpen))
                                {
                                    result.Remove(result.ToString().LastIndexOf(deletedOpen, StringComparison.InvariantCulture), deletedOpen.Length);
                                }
                                else
                                {
                                    result.Append(deletedClose);
                                }
                                // Here the bound is exclusive: a run over pieces 2 and 3 ended by
                                // unchanged piece 4 copies new-side pieces 2 and 3 only.
                                for (var newPieceIndex = changeStart; newPieceIndex < pieceIndex; newPieceIndex++)
                                {
                                    insertedText += diffModel.NewText.Lines[lineIndex].SubPieces[newPieceIndex].Text;
                                }
                            }

                            
                            // Inserted text goes after the deleted run's close and before the
                            // unchanged piece that ended it.
                            if (!string.IsNullOrEmpty(insertedText))
                            {
                                result.Append(insertedOpen);
                                result.Append(insertedText);
                                result.Append(insertedClose);
                            }

                            result.Append(piece.Text);

                        }
                        else
                        {
                            // Outside a run, a deleted or filler piece opens one, and its text
                            // comes right after the open tag.
                            if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
                            {
                                inChange = true;
                                changeStart = pieceIndex;
                                result.Append(deletedOpen);
                            }

                            result.Append(piece.Text);
                        }
                    }
                        
                    if (lineIndex < diffModel.OldText.Lines.Count - 1)
                    {
                        result.Append('\n');
                    }
                }
            }

            // Trim also drops whitespace at the very start and end, including any from the first
            // or last line.
            return result.ToString().Trim();
        }





		#region Helpers 

        /// <summary>
        /// Copies the common prefix of source and target; at the first differing character it
        /// appends the rest of source, skipping that character if it is '\n', and stops. With
        /// source "ab\ncd" and target "abXcd" the result is "ab" then "cd", giving "abcd". If
        /// source is longer and starts with target, the loop copies all of target and the tail
        /// beyond target's length is added, so the result equals source.
        /// </summary>
        private static string AlignToNew(string source, string target)
		{
            var result = new StringBuilder();
            for (var index = 0; index < Math.Min(source.Length, target.Length); index++)
            {
                if (source[index] == target[index])
                {
                    result.Append(source[index]);
                }
                else
                {
                    if (source[index] == '\n')
                    {
                        index++;
                    }
                    result.Append(source.Substring(index));
                    break;
                }
            }
            if (source.Length > target.Length && source.StartsWith(target, StringComparison.Ordinal))
            {
                result.Append(source.Substring(target.Length));
            }
            return result.ToString();
        }

        /// <summary>
        /// A key shorter than four characters returns the input unchanged. Otherwise the seed is
        /// the sum of the first four key characters cast to char, and each character is XORed with
        /// (seed + index * 7) % 255, so the mask changes with position and stays between 0 and 254.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            if (key.Length < 4) return encoded;
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }



    #endregion





        /// <summary>
        /// Builds an inline DiffPlex model that ignores whitespace but not case, records each
        /// line's type under its index and appends the line with insertedPrefix if inserted,
        /// deletedPrefix if deleted, and no prefix otherwise, set between two DecodeString results.
        /// </summary>
        public static string InlineDiff(string oldText, string newText, string insertedPrefix, string deletedPrefix, out Dictionary<int, ChangeType> lineTypes)
        {
            // The out map is created fresh on every call, and the line indices are unique, so the
            // Add calls never meet a duplicate key.
            lineTypes = new Dictionary<int, ChangeType>();
            var diffModel = InlineDiffBuilder.Diff(oldText, newText, true, false);

            var result = new StringBuilder();

            for (var lineIndex = 0; lineIndex < diffModel.Lines.Count; lineIndex++)
            {
                var line = diffModel.Lines[lineIndex];

                lineTypes.Add(lineIndex, line.Type);


                switch (line.Type)
                {
                    case ChangeType.Inserted:
                        result.Append(insertedPrefix + DecodeString("6", "") + line.Text + DecodeString("\u0093", ""));
                        break;
                    case ChangeType.Deleted:
                        result.Append(deletedPrefix + DecodeString("G", "Â¿rr\u008F\u0010ó") + line.Text + DecodeString("b", ""));
                        break;
                    // Unchanged, modified and any other line type take this branch and get no
                    // prefix.
                    default:
                        result.Append(DecodeString("\u0008", "D\u001ARwÍ\"G") + line.Text + DecodeString("\u0088", "L|]\\í"));
                        break;
                }
            }

            return result.ToString();
        }





        /// <summary>
        /// Builds a side-by-side model that ignores whitespace but not case and renders each side
        /// on its own, returning the old side as Item1 and the new side as Item2, with a separate
        /// map of line index to change type for each side.
        /// </summary>
        public static Tuple<string, string> SideBySideDiff(
            string oldText,  
            string newText, 
            string insertedPrefix, 
            string deletedPrefix, 
            out Dictionary<int, ChangeType> oldLineTypes, 
            out Dictionary<int, ChangeType> newLineTypes)
        {
	        oldLineTypes = new Dictionary<int, ChangeType>();
            newLineTypes = new Dictionary<int, ChangeType>();

            var diffModel = SideBySideDiffBuilder.Diff(oldText, newText, true, false);

            var oldResult = new StringBuilder();
            var newResult = new StringBuilder();

            // The old side's lines are keyed by their own index in the model, including filler
            // lines.
            for (var lineIndex = 0; lineIndex < diffModel.OldText.Lines.Count; lineIndex++)
            {
                var line = diffModel.OldText.Lines[lineIndex];

                oldLineTypes.Add(lineIndex, line.Type);

                switch (line.Type)
                {
                    case ChangeType.Inserted:
                        oldResult.Append(insertedPrefix + DecodeString("j", "﷽﷼") + line.Text + DecodeString("b", "c¨úaÝ\u008Az\u001Dq"));
                        break;
                    case ChangeType.Deleted:
                        oldResult.Append(deletedPrefix + DecodeString("\u0016", "") + line.Text + DecodeString("÷", ""));
                        break;
                    default:
                        oldResult.Append(DecodeString("L", "¼.|\u0005Mø§") + line.Text + DecodeString("\u0002", "½º\u0013|2Ë»·+m\u00051ß\u009B"));
                        break;
                }
            }


            // The new side follows the same scheme as the old one, with its own DecodeString
            // literals for each case.
            for (var newLineIndex = 0; newLineIndex < diffModel.NewText.Lines.Count; newLineIndex++)
            {
                var newLine = diffModel.NewText.Lines[newLineIndex];

                newLineTypes.Add(newLineIndex, newLine.Type);


                switch (newLine.Type)
                {
                    case ChangeType.Inserted:
                        newResult.Append(insertedPrefix + DecodeString("ä", "qÛ\u009F×Î_") + newLine.Text + DecodeString("µ", "F3fßÊC2\u009D"));
                        break;
                    case ChangeType.Deleted:
                        newResult.Append(deletedPrefix + DecodeString("ð", "") + newLine.Text + DecodeString("G", "TØ/ðÎ©zjê´"));
                        break;
                    default:
                        newResult.Append(DecodeString("´", "vóßJ!~ì\u000B\u0017Ûv\u007F\u0083õ") + newLine.Text + DecodeString("2", "(øñ%ÝÝ·\u0090Oª²"));
                        break;
                }
            }
            return new Tuple<string, string>(oldResult.ToString(), newResult.ToString());
        }
    }
}
