/*
 * Strips formatting marks from a line and converts between document positions and the visible
 * characters of a line. ClearLineFormatting classifies the line and expands it through
 * ZenDocumentHelper. It removes ranges of several categories with RemoveMarked, then reverses the
 * expansion, and replaces the line with a delete and an insert in one edit action. NewDocs turns
 * text into its visible characters with their source indices by skipping tagged ranges.
 * FindParaStart and LocateParaStart use that list to convert between a paragraph location (line,
 * visible index, optional doc-line and segment hints) and a line/column position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio.Text;

public partial class ZenDocument
{
    private static string Unscramble(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    /// <summary>
    /// Removes the formatting marks of a line and writes the plain text back
    /// as a single edit action.
    /// </summary>
    /// <param name="Idx">Line index.</param>
    /// <param name="Context">Edit context that receives the change.</param>
    public void ClearLineFormatting(int Idx, EditContext Context)
    {
        // Read-only documents are left as they are and nothing is added to the edit context.
        if (IsReadOnly)
            return;

        string Text = LineAt(Idx);
        // The original text is kept both to detect a change and to know how many characters to
        // delete.
        string OrigLine = Text;

        // Code lines and doc lines count as code, so CatsFromString is skipped and StartLine and
        // StartCol stay 0.
        bool IsQuoted = IsCodeLine(Idx) ||
                        ZenDocumentHelper.IsDocLine(Text);

        int StartLine = 0;
        int StartCol = 0;
        TextKind Kind;
        DiffMark Mark;
        int Count;

        // For other lines CatsFromString chooses the kind and supplies the start line and column
        // used by the expansion and by the mark lookups; Mark and Count are not read afterwards.
        Kind = IsQuoted ? TextKind.Code
                        : ZenDocumentHelper.CatsFromString(Text, HasDocLines(Idx), out Mark, out StartLine,
                                                           out StartCol, out Count, DiffMarkFunc);

        // This expansion maps CatMarks to TextMarks and the call after the removals swaps the two
        // arguments, so the removals work on the TextMarks form.
        Text = ZenDocumentHelper.ExpandTabs(Text, "", "", Kind, StartLine, StartCol,
                                            CatMarks, TextMarks);

        // Each call removes one category from the current Text, so every later lookup sees text
        // already shortened by the earlier calls and the order of these calls affects the result.
        RemoveMarked(CharCategory.BlockQuote, ref Text, StartLine, StartCol, Kind);
        RemoveMarked(CharCategory.RawText, ref Text, StartLine, StartCol, Kind);
        RemoveMarked(CharCategory.Comment, ref Text, StartLine, StartCol, Kind);
        RemoveMarked(CharCategory.InlineComment, ref Text, StartLine, StartCol, Kind);
        RemoveMarked(CharCategory.CommentStar, ref Text, StartLine, StartCol, Kind);
        Text = ZenDocumentHelper.ExpandTabs(Text, "", "", Kind, StartLine, StartCol,
                                            TextMarks, CatMarks);

        // An unchanged line produces no edit action at all.
        if (OrigLine != Text)
        {
            // The whole original line is deleted from column 0 and the new text is inserted at the
            // same position.
            TextPos StartPos = new (Idx, 0);
            // Delete and insert are wrapped between StartEditAction and EndEditAction so Context
            // records them as one action.
            StartEditAction(Context, Unscramble("ë¥ª¡£¹±\u008F\u0095\u008Dnco{heECU^29=5\u0005=\u0011\u0010\r", "ç5JR"), false);

            DeleteText(StartPos, OrigLine.Length, Context, out bool Changed);
            InsertText(StartPos, Text, Context, out Changed, out bool _, false);

            EndEditAction(Context, Unscramble("", "að2Ï\u0086[\u0094¹"));
        }
    }

    /// <summary>Removes from the text the ranges that carry the given mark.</summary>
    private List<Tuple<int, int>> RemoveMarked(CharCategory Mark, ref string Cmd,
                                               int StartLine, int StartCol, TextKind Kind)
    {
        // Values holds (start, length) pairs; the loop needs them ascending and non-overlapping,
        // because each copied piece runs from the end of the previous range to the start of the
        // next.
        List<Tuple<int, int>> Values = ZenDocumentHelper.GetValsWithAttr(Mark, Cmd, Kind,
                                                  StartLine, StartCol, TextMarks);
        if (Values.Count > 0)
        {
                StringBuilder SBuilder = new StringBuilder();

                int Start = 0;
                // Example: Cmd "ab[x]cd" with Values [(2,3)] appends "ab" and sets Start to 5,
                // then the tail appends "cd", giving "abcd".
                foreach (Tuple<int, int> Val in Values)
                {
                    string Val2 = Cmd.Substring(Start, Val.Item1-Start);
                    Start = Val.Item1+Val.Item2;
                    SBuilder.Append(Val2);
                }

                SBuilder.Append(Cmd.Substring(Start));
                Cmd = SBuilder.ToString();
        }

        // The returned ranges refer to the text before removal.
        return Values;
    }

    /// <summary>
    /// Packs a position into a single number (line * Mult + column).
    /// </summary>
    /// <param name="Pos"></param>
    /// <returns></returns>
    public long PosToChar(TextPos Pos)
    {
        return (long) Pos.Line * Mult + Pos.Col;
    }

    /// <summary>
    /// Character index of a position, counting from the start of the document.
    /// </summary>
    /// <returns></returns>
    public int IndexFromPos(TextPos Pos)
    {
        // Counts every line from the first one, so the result is the offset in the text joined
        // with one break per line.
        return CharIndex(Lines, 0, Pos);
    }

    /// <summary>
    /// Turns a number packed by PosToChar back into a position.
    /// </summary>
    /// <param name="Idx"></param>
    /// <returns></returns>
    public TextPos IdxToTextPos(long Idx)
    {
        // Division and remainder undo PosToChar for any column below Mult.
        int Line = (int) (Idx/Mult);
        int Col = (int) (Idx%Mult);

        // A column above MaxLineLength is carried into the following line before conversion.
        if (Col > MaxLineLength)
        {
            Col -= 1_000_000;
            Line++;
        }

        // The column is applied as a move from column 0 of the line through ToPos, which produces
        // the final position.
        return ToPos(new TextPos(Line, 0), Col, true);
    }

    /// <summary>
    /// Visible characters of a text, with their index in the text.
    /// </summary>
    /// <param name="Text"></param>
    /// <param name="IsCode"></param>
    /// <param name="AddLineBreaks"></param>
    /// <returns></returns>
    public List<TextElem> NewDocs(string Text, bool IsCode, bool AddLineBreaks)
    {
        TextKind Kind;
        List<TextTag> Tags;
        DiffMark EndMark;

        // Code text gets kind Code and no tags, so every character is kept; otherwise kind and
        // tags are derived from the text itself.
        Kind = IsCode ? TextKind.Code
                      : ZenDocumentHelper.CatsFromString(Text, false, out EndMark, out int _,
                                                         out int _, out int _, DiffMarkFunc);

        if (!IsCode)
            Tags = GetTags(Text, IsCode, false);
        else
            Tags = new List<TextTag>();

        return NewDocs(Text, Kind, Tags, AddLineBreaks);
    }

    /// <summary>
    /// Collects the characters that lie outside the tagged ranges.
    /// </summary>
    /// <param name="Text"></param>
    /// <param name="Kind"></param>
    /// <param name="Tags"></param>
    /// <param name="AddLineBreaks"></param>
    /// <returns></returns>
    private List<TextElem> NewDocs(string Text, TextKind Kind, List<TextTag> Tags,
                                  bool AddLineBreaks)
    {
        List<TextElem> Matches = new();

        // Only tags whose category is in Categories hide text; all others are dropped here.
        Tags = Tags.Where(_Tag => Categories.Contains(_Tag.Category)).ToList();

        List<TextTag> NewTags = new List<TextTag>();
        // Each closing TagIndent adds a hidden one-character range at its index, so that character
        // is left out.
        foreach (TextTag Tag in Tags)
            if (Tag.Category == CharCategory.TagIndent && !Tag.IsStart)
            {
                NewTags.Add(new TextTag(CharCategory.Hidden, Tag.Index, true, null, null));
                NewTags.Add(new TextTag(CharCategory.Hidden, Tag.Index+1, false, null, null));
            }

        // A hidden tag past the end forces the final flush up to Text.Length, which adds a '\0'
        // element at index Text.Length.
        NewTags.Add(new TextTag(CharCategory.Hidden, Text.Length+1, true, null, null));
        Tags.AddRange(NewTags);
        Tags.Sort();

        int CurDepth = 0;
        int LastIndex = 0;

        // CurDepth counts open tags, and characters from LastIndex are emitted only when depth
        // rises from 0. Example: "abXcd" with X hidden (2 to 3) gives a, b, then at the final tag
        // (6) c, d and '\0'.
        for (int I = 0; I < Tags.Count; I++)
        {
            TextTag Tag = Tags[I];
            int NewDepth = CurDepth + (Tag.IsStart ? 1 : -1);

            if (NewDepth > 0 && CurDepth == 0)
            {
                for (int TextIdx = LastIndex; TextIdx < Tag.Index; TextIdx++)
                    if (TextIdx == Text.Length)
                        Matches.Add(new TextElem('\0', TextIdx));
                    else
                        Matches.Add(new TextElem(Text[TextIdx], TextIdx));

                // A line-break tag opening at depth zero adds a '\n' element; FindParaStart uses
                // it to tell where a visual line starts.
                if (AddLineBreaks && Tag.Category == CharCategory.LineBreak
                                  && Tag.IsStart)
                    Matches.Add(new TextElem('\n', Tag.Index));
            }

            LastIndex = Tag.Index;
            CurDepth = NewDepth;
        }

        return Matches;
    }

    /// <summary>
    /// Position in the document of a paragraph location.
    /// </summary>
    /// <param name="PM"></param>
    /// <returns></returns>
    public TextPos FindParaStart(DocLocableMv PM)
    {
        // A null location or a line past the end of the document cannot be resolved.
        if (PM == null || PM.Line >= TotalLines)
            return TextPos.OutsideText;

        int Line = PM.Line;
        int Index = PM.Index;

        if (Index < 0)
            return TextPos.OutsideText;

        // Without a hint, Index is used directly as the column.
        if (!PM.HasHint)
            return new TextPos(Line, Index);

        int Offset = 0;
        string Text = LineAt(Line);
        List<TextElem> Par;

        // With both hints, Text narrows to doc line HintId and, for HintNext above 1, to the
        // segment after match HintNext-2; Offset collects the skipped columns so results stay
        // relative to the whole line.
        if (PM.HintId.HasValue)
        {
            if (PM.HintNext.HasValue)
            {
                int[] Nl = ZenDocumentHelper.DocLineOffsets(Text, false);
                if (Nl.Length <= PM.HintId.Value)
                    return TextPos.OutsideText;

                Offset += Nl[PM.HintId.Value];
                string Para = ZenDocumentHelper.GetDocLines(Text, false)[PM.HintId.Value];

                if (PM.HintNext.Value > 1)
                {
                    MatchCollection Mn = ZenDocumentHelper.DocLinePattern.Matches(Para);
                    if (Mn.Count <= PM.HintNext.Value - 2)
                        return TextPos.OutsideText;

                    // Group 1's index plus the prefix length is where the segment starts inside
                    // Para.
                    int Indent = Mn[PM.HintNext.Value - 2].Groups[1].Index + ZenDocumentHelper.DocLinePrefix.Length;
                    Offset += Indent;
                    Text = Para.Substring(Indent);
                }
                else
                {
                    Text = Para;
                }
            }
        }

        Par = NewDocs(Text, IsCodeLine(Line), true);

        if (Index >= Par.Count)
        {
            // A visible index past the end resolves only on lines that have doc lines.
            if (!HasDocLines(Line))
                return TextPos.OutsideText;

            int[] NL = ZenDocumentHelper.DocLineOffsets(Text, false);
            return new TextPos(Line, NL[NL.Length - 2]);
        }

        // After a visible character the result sits just past it, so indices [0,1,5] and Index 2
        // give column 2, not 5; after a '\n' or at index 0 the element's own index is used.
        if (Index > 0 && Par[Index-1].TextChar != '\n')
            return new TextPos(Line, Par[Index-1].Index+1 + Offset);

        return new TextPos(Line, Par[Index].Index + Offset);
    }

    /// <summary>
    /// Paragraph location of a position in the document.
    /// </summary>
    /// <param name="Pos"></param>
    /// <param name="HasHint"></param>
    /// <returns></returns>
    public DocLocableMv LocateParaStart(TextPos Pos, bool HasHint)
    {
        if (Pos == TextPos.OutsideText)
            return null;

        int Line = Pos.Line;
        int Col = Pos.Col;

        DocLocableMv PM = new DocLocableMv() { HasHint = HasHint, Line = Line };

        // Mirrors the no-hint branch of FindParaStart: the column is stored unchanged as Index.
        if (!HasHint)
        {
            PM.Index = Col;
            return PM;
        }

        string Text = LineAt(Line);
        List<TextElem> Tmp;

        if (HasDocLines(Line))
        {
            int[] Indexes = ZenDocumentHelper.DocLineOffsets(Text, false);
            string[] Dls = ZenDocumentHelper.GetDocLines(Text, false);

            // SegmentIndex picks the doc line holding Col, and Col becomes relative to that doc
            // line.
            PM.HintId = ZenDocumentHelper.SegmentIndex(Indexes, Col);
            Col -= Indexes[PM.HintId.Value];

            string DocLine = Dls[PM.HintId.Value];
            // Each part not holding Col subtracts its length plus the prefix length. Example:
            // parts "abc","de", prefix length 2, Col 6 gives Col 1 and HintNext 2. If no part
            // fits, HintNext stays unset and Text stays the whole line.
            string[] Parts = RegexHelper.SplitOn(ZenDocumentHelper.DocLinePattern, DocLine, 1, -1);

            for (int I = 0; I < Parts.Length; I++)
            {
                string Part = Parts[I];
                if (Col <= Part.Length)
                {
                    PM.HintNext = I + 1;
                    Text = Parts[I];
                    break;
                }

                Col -= Part.Length + ZenDocumentHelper.DocLinePrefix.Length;
            }
        }

        Tmp = NewDocs(Text, IsCodeLine(Line), true);

        // Index is the first visible element at or after Col, or Tmp.Count when none is.
        for (int I = 0; I < Tmp.Count; I++)
        {
            if (Tmp[I].Index >= Col)
            {
                PM.Index = I;
                return PM;
            }
        }

        PM.Index = Tmp.Count;
        return PM;
    }

    /// <summary>
    /// Position reached by moving the given number of characters from the caret.
    /// </summary>
    /// <param name="Count"></param>
    /// <returns></returns>
    public TextPos PosFromCaret(int Count)
    {
        // The count is applied from CaretPos through ToPos.
        return ToPos(CaretPos, Count, true);
    }

    /// <summary>
    /// Character index of a position, counting line lengths plus one for each line break.
    /// </summary>
    private int CharIndex(List<string> LineList, int FirstLine, TextPos Pos)
    {
        // LineList is read from index 0 for LineCount lines; a negative count adds nothing.
        // Example: lines "ab","cde" and position (1,2) give 2+1+2 = 5.
        int LineCount = Pos.Line - FirstLine;
        int Index = Pos.Col;

        for (int I = 0; I < LineCount; I++)
            Index += LineList[I].Length + 1;

        return Index;
    }

    /// <summary>
    /// Moves a position in the document.
    /// </summary>
    public TextPos MovePos(TextPos Pos, MoveMode Mode, bool Select, bool WordWise = false,
                           bool SkipHidden = false, bool StopAtLineEnd = false)
    {
        // Every call passes two new empty sets, so nothing held in them is shared between calls.
        return MovePosCore(Pos, Mode, Select, WordWise, SkipHidden, StopAtLineEnd,
                           new HashSet<TextPos>(), new HashSet<TextPos>());
    }
}
