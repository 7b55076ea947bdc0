/*
 * Turns two versions of a text into marked-up diffs with DiffPlex. BuildMarkedDiff first passes
 * the old text through AlignOldText. It then walks a side-by-side line and word diff and wraps
 * deleted and inserted runs in caller-supplied markers, giving one merged string. BuildInlineDiff
 * and BuildSideBySideDiff emit whole lines instead, prefixing inserted and deleted lines and
 * returning each line's change type by index through out dictionaries. The fixed text around those
 * lines, and one marker compared in BuildMarkedDiff, come from DecodeString.
 */
using System;
using System.Collections.Generic;
using System.Text;

using DiffPlex;
using DiffPlex.Chunkers;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;

namespace Ixlerio.Editor;

public class TextDiffer
{
    /// <summary>
    /// Both sides of the side-by-side model are read with the same line and sub-piece index, so
    /// this relies on DiffPlex padding both sides to equal counts. Whitespace and case are not
    /// ignored, and the word chunker splits changed lines into sub-pieces.
    /// </summary>
    public static string BuildMarkedDiff(string oldText, string newText, string insertStart, string insertEnd, string deleteStart, string deleteEnd)
    {
        oldText = AlignOldText(oldText, newText);
        var result = new StringBuilder();
        SideBySideDiffModel diff = SideBySideDiffBuilder.Diff(new Differ(), oldText, newText, false, false, new LineChunker(), new WordChunker());
        for (int lineIndex = 0; lineIndex < diff.OldText.Lines.Count; lineIndex++)
        {
            DiffPiece oldLine = diff.OldText.Lines[lineIndex];
            // A line without sub-pieces is written whole: a deleted old line is wrapped in delete
            // markers, and where the old side is an Imaginary placeholder the new line's text is
            // written, wrapped in insert markers if it is Inserted.
            if (oldLine.SubPieces.Count == 0)
            {
                if (string.IsNullOrEmpty(oldLine.Text) == false)
                {
                    result.Append(oldLine.Type == ChangeType.Deleted ? deleteStart : "");
                    result.Append(oldLine.Text);
                    result.Append(oldLine.Type == ChangeType.Deleted ? deleteEnd : "");
                }

                DiffPiece newLine = diff.NewText.Lines[lineIndex];
                if (oldLine.Type == ChangeType.Imaginary && string.IsNullOrEmpty(newLine.Text) == false)
                {
                    result.Append(newLine.Type == ChangeType.Inserted ? insertStart : "");
                    result.Append(newLine.Text);
                    result.Append(newLine.Type == ChangeType.Inserted ? insertEnd : "");
                }

                // add new line
                if (lineIndex < diff.OldText.Lines.Count - 1)
                    result.Append('\n');
            }
            else
            {
                // inDeletion means an opening delete marker is pending in result, and
                // deletionStart is the sub-piece index where that run began.
                bool inDeletion = false;
                int deletionStart = -1;
                for (int pieceIndex = 0; pieceIndex < oldLine.SubPieces.Count; pieceIndex++)
                {
                    DiffPiece piece = oldLine.SubPieces[pieceIndex];
                    if (inDeletion)
                    {
                        string insertedText = "";
                        if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
                        {
                            // Further deleted or Imaginary pieces extend an open run. Only the
                            // line's last piece closes the run here, because no later piece would.
                            if (pieceIndex != oldLine.SubPieces.Count - 1)
                            {
                                result.Append(piece.Text);
                                continue;
                            }

                            inDeletion = false;

                            result.Append(piece.Text);
                            // If the run added no text, result still ends with the opening marker,
                            // so that marker is removed instead of closing an empty deletion.
                            if (result.ToString().EndsWith(deleteStart))
                            {
                                result.Remove(result.ToString().LastIndexOf(deleteStart, StringComparison.InvariantCulture), deleteStart.Length);
                            }
                            else
                            {
                                result.Append(deleteEnd);
                            }

                            // At line end, the new-side pieces from deletionStart through the
                            // current index, inclusive, become the inserted text. If they are all
                            // empty, nothing is inserted.
                            for (int k = deletionStart; k <= pieceIndex; k++)
                                insertedText += diff.NewText.Lines[lineIndex].SubPieces[k].Text;

                            if (string.IsNullOrEmpty(insertedText))
                                continue;

                            result.Append(insertStart);
                            result.Append(insertedText);
                            result.Append(insertEnd);
                            continue;
                        }

                        // A piece equal to this marker that is followed by a deleted piece leaves
                        // the run open, so the marker is absorbed into the deletion. Any other
                        // piece closes the run.
                        if (piece.Text == DecodeString("î", "") && pieceIndex + 1 < oldLine.SubPieces.Count && oldLine.SubPieces[pieceIndex + 1].Type == ChangeType.Deleted)
                        {

                        }
                        else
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

                            // The current piece lies outside the run, so the range stops before
                            // it. For example, old pieces [a, ' ', b(Deleted), ' ', c] with new
                            // piece 2 being x give "a " + deleteStart + b + deleteEnd +
                            // insertStart + x + insertEnd + " c".
                            for (int k = deletionStart; k < pieceIndex; k++)
                                insertedText += diff.NewText.Lines[lineIndex].SubPieces[k].Text;
                        }

                        if (string.IsNullOrEmpty(insertedText) == false)
                        {
                            result.Append(insertStart);
                            result.Append(insertedText);
                            result.Append(insertEnd);
                        }

                        result.Append(piece.Text);
                    }
                    else
                    {
                        // Outside a run, a deleted or Imaginary piece opens one, and any other
                        // piece is copied as it is.
                        if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
                        {
                            inDeletion = true;
                            deletionStart = pieceIndex;
                            result.Append(deleteStart);
                        }

                        result.Append(piece.Text);
                    }
                }

                if (lineIndex < diff.OldText.Lines.Count - 1)
                    result.Append('\n'); // add new line
            }
        }

        // Trim strips whitespace from both ends of the whole result, including blank first or last
        // lines.
        return result.ToString().Trim();
    }

    /// <summary>
    /// Returns oldText as it is, with one exception: if the first character of oldText that differs
    /// from newText is a newline, that newline is dropped. For example, "ab\ncd" against "abXcd"
    /// differs at index 2 and gives "abcd". In contrast, "abc" against "ab" never differs, and the
    /// tail "c" is appended to give "abc".
    /// </summary>
    private static string AlignOldText(string oldText, string newText)
    {
        var sb = new StringBuilder();
        for (int i = 0; i < Math.Min(oldText.Length, newText.Length); i++)
        {
            if (oldText[i] == newText[i])
            {
                sb.Append(oldText[i]);
            }
            else
            {
                if (oldText[i] == '\n') i += 1;
                sb.Append(oldText.Substring(i));
                break;
            }
        }

        // This branch only has effect when the loop found no difference, since any difference
        // makes StartsWith false. When newText is the longer text, the copied prefix is already
        // all of oldText.
        if (oldText.Length > newText.Length && oldText.StartsWith(newText, StringComparison.Ordinal))
        {
            sb.Append(oldText.Substring(newText.Length));
        }

        return sb.ToString();
    }

    /// <summary>
    /// Whitespace is ignored. Each line is added to lineTypes under its zero-based index, so keys
    /// never repeat, and lines that are neither inserted nor deleted get no prefix, only the fixed
    /// surrounding text.
    /// </summary>
    public static string BuildInlineDiff(string oldText, string newText, string insertedPrefix, string deletedPrefix, out Dictionary<int, ChangeType> lineTypes)
    {
        lineTypes = new Dictionary<int, ChangeType>();
        DiffPaneModel diff = InlineDiffBuilder.Diff(oldText, newText, true);
        var result = new StringBuilder();
        for (int lineIndex = 0; lineIndex < diff.Lines.Count; lineIndex++)
        {
            DiffPiece line = diff.Lines[lineIndex];
            lineTypes.Add(lineIndex, line.Type);
            switch (line.Type)
            {
                case ChangeType.Inserted:
                    result.Append(insertedPrefix + DecodeString("´", "¾5æ¹ýØäÈÉ\u0091") + line.Text + DecodeString("G", ""));
                    break;
                case ChangeType.Deleted:
                    result.Append(deletedPrefix + DecodeString("\u009F", "ù\u0081ç\\«Î\\") + line.Text + DecodeString("¡", "§ý*Û0:vjJó"));
                    break;
                default:
                    result.Append(DecodeString("Ñ", "") + line.Text + DecodeString("á", "\u0088Of\u00AD¿ä;\u00ADß\u008B+"));
                    break;
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// Renders the two sides of a whitespace-ignoring side-by-side diff separately and returns old
    /// then new. Each dictionary maps that side's line index to its type, and other types, such as
    /// Imaginary padding, get no prefix.
    /// </summary>
    public static Tuple<string, string> BuildSideBySideDiff(string oldText, string newText, string insertedPrefix, string deletedPrefix, out Dictionary<int, ChangeType> oldLineTypes, out Dictionary<int, ChangeType> newLineTypes)
    {
        oldLineTypes = new Dictionary<int, ChangeType>();
        newLineTypes = new Dictionary<int, ChangeType>();
        SideBySideDiffModel diff = SideBySideDiffBuilder.Diff(oldText, newText, true);
        var oldResult = new StringBuilder();
        for (int lineIndex = 0; lineIndex < diff.OldText.Lines.Count; lineIndex++)
        {
            DiffPiece line = diff.OldText.Lines[lineIndex];
            oldLineTypes.Add(lineIndex, line.Type);
            switch (line.Type)
            {
                case ChangeType.Inserted:
                    oldResult.Append(insertedPrefix + DecodeString("R", "") + line.Text + DecodeString("á", "®(Ö>G\u0088\u0081ÉY¬¢"));
                    break;
                case ChangeType.Deleted:
                    oldResult.Append(deletedPrefix + DecodeString("î", "\u0095«_.a/Þ\u0086Ð¯Û<.Ú2ü\u0090") + line.Text + DecodeString("Â", ""));
                    break;
                default:
                    oldResult.Append(DecodeString("#", "¶Ä¹ÍëÆ\u008E7") + line.Text + DecodeString("Â", ""));
                    break;
            }
        }

        var newResult = new StringBuilder();
        for (int lineIndex = 0; lineIndex < diff.NewText.Lines.Count; lineIndex++)
        {
            DiffPiece line = diff.NewText.Lines[lineIndex];
            newLineTypes.Add(lineIndex, line.Type);
            switch (line.Type)
            {
                case ChangeType.Inserted:
                    newResult.Append(insertedPrefix + DecodeString("}", "IÊ\u001F*Ê\u0096") + line.Text + DecodeString("2", "|ßõå"));
                    break;
                case ChangeType.Deleted:
                    newResult.Append(deletedPrefix + DecodeString("ð", "sá\u0010kzù\u0099çì²\u0016!à\u009D¯ hôÈ") + line.Text + DecodeString("Ê", "W´ñÂ H\r\t£@%\u0013"));
                    break;
                default:
                    newResult.Append(DecodeString("F", "nàZ¼\u0089-î¥") + line.Text + DecodeString("@", "\u0097Gqùêþ"));
                    break;
            }
        }

        return new Tuple<string, string>(oldResult.ToString(), newResult.ToString());
    }

    /// <summary>
    /// The seed is the char sum of the key's first four characters. Each character is XORed with
    /// (seed + 7 * i) % 255, so applying this again with the same key restores the input.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        char seed =(char) (key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }

        return new string(chars);
    }
}
