using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;
using DiffPlex;
using DiffPlex.Chunkers;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
    public class TextDiff
    {
        public static string _xx_xxx__xxx___xxxxx_(string oldText, string newText, string insertStart, string insertEnd, string deleteStart, string deleteEnd)
        {
            oldText = AlignAtFirstDifference(oldText, newText);
            var result = new StringBuilder();
            var model = SideBySideDiffBuilder.Diff(new Differ(), oldText, newText, false, false, new LineChunker(), new WordChunker());
            for (var lineIndex = 0; model.OldText.Lines.Count > lineIndex; lineIndex++)
            {

                var oldLine = model.OldText.Lines[lineIndex];
                if (oldLine.SubPieces.Count == 0)
                {
                    if (!string.IsNullOrEmpty(oldLine.Text))
                    {
                        result.Append(oldLine.Type == ChangeType.Deleted ? deleteStart : "");
                        result.Append(oldLine.Text);
                        result.Append(oldLine.Type == ChangeType.Deleted ? deleteEnd : "");
                    }
                    var newLine = model.NewText.Lines[lineIndex];
                    if (oldLine.Type == ChangeType.Imaginary && !string.IsNullOrEmpty(newLine.Text))
                    {
                        result.Append(newLine.Type == ChangeType.Inserted ? insertStart : "");
                        result.Append(newLine.Text);
                        result.Append(newLine.Type == ChangeType.Inserted ? insertEnd : "");
                    }
                    if (lineIndex < model.OldText.Lines.Count - 1)
                    {
                        result.Append('\n');
                    }
                }
                else
                {
                    var inDeletion = false;
                    var deletionStart = -1;
                    for (var pieceIndex = 0; oldLine.SubPieces.Count > pieceIndex; pieceIndex++)
                    {
                        var piece = oldLine.SubPieces[pieceIndex];
                        if (inDeletion)
                        {
                            var inserted = "";
                            if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
                            {
                                if (pieceIndex == oldLine.SubPieces.Count - 1)
                                {
                                    inDeletion = false;
                                    result.Append(piece.Text);
                                    if (result.ToString().EndsWith(deleteStart))
                                    {
                                        result.Remove(result.ToString().LastIndexOf(deleteStart, StringComparison.InvariantCulture), deleteStart.Length);
                                    }
                                    else
                                    {
                                        result.Append(deleteEnd);
                                    }
                                    for (var newIndex = deletionStart; newIndex <= pieceIndex; newIndex++)
                                    {
                                        inserted += model.NewText.Lines[lineIndex].SubPieces[newIndex].Text;
                                    }

                                    if (string.IsNullOrEmpty(inserted)) { continue; }
                                    result.Append(insertStart);
                                    result.Append(inserted);
                                    result.Append(insertEnd);
                                    continue;
                                }
                            }
                            else if (!(piece.Text == Decode("r", "×£\u0088N|=\u0008<´àç\\0") && (pieceIndex + 1) < oldLine.SubPieces.Count && oldLine.SubPieces[pieceIndex + 1].Type == ChangeType.Deleted))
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

                                for (var newIndex = deletionStart; pieceIndex > newIndex; newIndex++)
                                {
                                    inserted += model.NewText.Lines[lineIndex].SubPieces[newIndex].Text;
                                }

                            }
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
                            if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
                            {
                                inDeletion = true;
                                deletionStart = pieceIndex;
                                result.Append(deleteStart);
                            }
                            result.Append(piece.Text);
                        }

                    }
                    if (lineIndex < model.OldText.Lines.Count - 1)
                    {
                        result.Append('\n');
                    }
                }
            }
            return result.ToString().Trim();
        }
        private static string AlignAtFirstDifference(string oldText, string newText)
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
                    if (oldText[index] == '\n')
                    {
                        index++;
                    }
                    result.Append(oldText.Substring(index));
                    break;
                }
            }

            if (oldText.Length > newText.Length && oldText.StartsWith(newText, StringComparison.Ordinal))
            {
                result.Append(oldText.Substring(newText.Length));
            }

            return result.ToString();
        }

        public static string _xxx_xxx_xxxxx_x_x_xxx_x(string oldText, string newText, string insertedPrefix, string deletedPrefix, out Dictionary<int, ChangeType> lineTypes)
        {
            lineTypes = new Dictionary<int, ChangeType>();
            var model = InlineDiffBuilder.Diff(oldText, newText);
            var result = new StringBuilder();
            for (var lineIndex = 0; model.Lines.Count > lineIndex; lineIndex++)
            {
                var line = model.Lines[lineIndex];
                lineTypes.Add(lineIndex, line.Type);
                switch (line.Type)
                {
                    case ChangeType.Deleted:
                        result.Append(deletedPrefix + Decode("k", "ðjxwk¯';") + line.Text + Decode("b", "KÅ\u0083ÓP"));
                        break;
                    case ChangeType.Inserted:
                        result.Append(insertedPrefix + Decode("b", "") + line.Text + Decode("3", ""));
                        break;
                    default:
                        result.Append(Decode("\u008C", "") + line.Text + Decode("&", "ã|\u008B@¶4:"));
                        break;

                }
            }
            return result.ToString();
        }
        public static Tuple<string, string> _xxx__xx___xxxx_x____(string oldText, string newText, string insertedPrefix, string deletedPrefix, out Dictionary<int, ChangeType> oldLineTypes, out Dictionary<int, ChangeType> newLineTypes)
        {
            oldLineTypes = new Dictionary<int, ChangeType> { };
            newLineTypes = new Dictionary<int, ChangeType> { };
            var model = SideBySideDiffBuilder.Diff(oldText, newText);
            var oldResult = new StringBuilder();
            for (var lineIndex = 0; lineIndex < model.OldText.Lines.Count; lineIndex++)
            {
                var line = model.OldText.Lines[lineIndex];
                oldLineTypes.Add(lineIndex, line.Type);
                switch (line.Type)
                {
                    case ChangeType.Inserted:
                        oldResult.Append(insertedPrefix + Decode("¼", "") + line.Text + Decode("È", ""));
                        break;
                    case ChangeType.Deleted:
                        oldResult.Append(deletedPrefix + Decode("z", "\u0012\u0092»ùKi×") + line.Text + Decode("Õ", ""));
                        break;
                    default:
                        oldResult.Append(Decode("±", "#ûÜ\u0095ü?Ëê©÷\u008D") + line.Text + Decode("`", "`ÝÈc"));
                        break;

                }
            }

            var newResult = new StringBuilder();
            for (var lineIndex = 0; lineIndex < model.NewText.Lines.Count; lineIndex++)
            {
                var line = model.NewText.Lines[lineIndex];
                newLineTypes.Add(lineIndex, line.Type);
                switch (line.Type)
                {
                    case ChangeType.Inserted:
                        newResult.Append(insertedPrefix + Decode("^", "O\u008BE^\u0099Mwáß") + line.Text + Decode("h", ""));
                        break;
                    case ChangeType.Deleted:
                        newResult.Append(deletedPrefix + Decode("e", "\u0096=\u0010aÓV´") + line.Text + Decode("Y", "UWF`7ù"));
                        break;
                    default:
                        newResult.Append(Decode("<", "") + line.Text + Decode("ä", ""));
                        break;
                }
            }

            return new Tuple<string, string>(oldResult.ToString(), newResult.ToString());
        }
        private static string Decode(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = value.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
