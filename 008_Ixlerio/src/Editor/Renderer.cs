/*
 * Provides the text-query and reformatting helpers of the editor's renderer: it reads ranges,
 * words and paragraphs from the line store through GetLine, judges caret context from the
 * characters around a position, and rewrites a line's emphasis marks as one undoable change.
 * Paragraph lookup feeds SplitParagraph and GetParagraphRange, and ReformatLine depends on
 * StartStyles and EndStyles for its two style passes. Positions can be packed into a long and
 * unpacked again, and GetIndexedChars turns a line into the characters left visible once marked
 * spans are dropped, each tagged with its index in the source text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio;
using WelreLio.I18N;
using System.Net.Http;
using HtmlAgilityPack;
using SkiaSharp;
using System.Web;
using CSharpMath.Rendering;
using CSharpMath.Rendering.BackEnd;
using CSharpMath.SkiaSharp;

namespace Ixlerio.Editor
{
    public partial class Renderer
    {
        private string MaskHiddenText(string text)
        {
            // The callback keeps group 1 and swaps every character of group 2 for 'x', so the
            // masked text keeps its original length and indices after it stay valid; the result is
            // wrapped as 《group1|xxx》.
            return _xxxxxxxx_______x_x_x_.Replace(text, (Markdown) =>
            {
                var hidden = Markdown.Groups[2].Value;
                hidden = new string('x', hidden.Length);
                return "《" + $"{Markdown.Groups[1]}" + "|" + hidden + "》";
            });
        }
        private bool IsNextLineBlank(int lineIndex)
        {
            // A line at or past the last index counts as followed by a blank line, so callers
            // never read beyond the end.
            if (lineIndex >= __xx_xxx_xxxxx_____xx - 1)
                return true;
            return GetLine(lineIndex + 1).Length == 0;
        }
        private bool IsPreviousLineBlank(int lineIndex)
        {
            if (lineIndex == 0)
                return true;
            return GetLine(lineIndex - 1).Length == 0;
        }

        private static string SafeSubstring(string text, int start, int length = -1)
        {
            if (text == null) return "";
            // Start is clamped to the length and so is the end, so an out-of-range request gives a
            // shorter or empty result: "abc" with start 5 yields start 3, end 3 and "". A length
            // of -1 means "to the end of the line".
            start = Math.Min(start, text.Length);
            int end = (length == -1) ? text.Length : Math.Min(start + length, text.Length);
            return text.Substring(start, end - start);
        }

        public string GetText(Position start, Position end, bool adjustUnicode = false)
        {
            if (start == Position.None || end == Position.None)
                return "";

            if (start.LineIndex == end.LineIndex)
            {
                // On one line the end column is exclusive: columns 2 to 5 of "abcdefg" give "cde".
                var line = SafeSubstring(GetLine(start.LineIndex), start.XInString, end.XInString - start.XInString);
                if (adjustUnicode)
                    line = AdjustUnicode(line);
                return line;
            }

            var firstLine = GetLine(start.LineIndex);
            firstLine = SafeSubstring(firstLine, start.XInString, -1);
            var lastLine = GetLine(end.LineIndex);
            lastLine = SafeSubstring(lastLine, 0, end.XInString);

            StringBuilder builder = new StringBuilder();
            // Lines are joined with "\n": the first line from its start column, middle lines
            // whole, the last line up to its end column, which is exclusive.
            builder.Append(firstLine + "\n");
            for (int lineIndex = start.LineIndex + 1; lineIndex < end.LineIndex; lineIndex++)
            {
                builder.Append(GetLine(lineIndex) + "\n");
            }
            builder.Append(lastLine);
            string result = builder.ToString();

            if (adjustUnicode)
                result = AdjustUnicode(result);

            return result;
        }

        public string GetWordAt(Position position, out Position wordEnd, out Position wordStart)
        {
            string line = GetLine(position.LineIndex);
            char[] characters = line.ToCharArray();
            bool replaced = false;

            // Style characters are overwritten with spaces instead of removed, so the line keeps
            // its length and the columns found below still match the real line.
            CharacterTypeDetector.StyleCharacterHandler.HandleCharactersDetectedAsShouldRemoveStyleCharactersFromTarget(line, (locationIndex, count) =>
            {
                replaced = true;
                for (int i = locationIndex; i < locationIndex + count; i++)
                    characters[i] = ' ';
            });

            for (var i = 0; i < characters.Length; i++)
            {
                if (StyleCharacters.IsStyleCharacter(characters[i]))
                {
                    characters[i] = ' ';
                    replaced = true;
                }
            }

            if (replaced)
                line = new string(characters);

            // A caret past the line end or on a non-word character returns an empty word, and both
            // out positions collapse onto the caret.
            if (position.XInString >= line.Length || !CharacterClassifier.IsValidCharacterInValitator(line[position.XInString]))
            {
                wordStart = wordEnd = position;
                return "";
            }

            int first = -1;
            // Scans left and then right from the caret while characters pass the classifier; first
            // and last are inclusive bounds, so wordEnd is set one past last, making it exclusive.
            for (int i = position.XInString; i >= 0; i--)
            {
                if (!CharacterClassifier.IsValidCharacterInValitator(line[i]))
                    break;
                first = i;
            }

            int last = -1;
            for (int i = position.XInString; i < line.Length; i++)
            {
                if (!CharacterClassifier.IsValidCharacterInValitator(line[i]))
                    break;
                last = i;
            }

            wordStart = new Position(position.LineIndex, first);
            wordEnd = new Position(position.LineIndex, last + 1);
            return line.Substring(first, last - first + 1);
        }

        public bool IsAfterSpecialCharacter(Position position)
        {
            CharacterClassifier.GetSurroundingCharacters(GetLine(position.LineIndex), position.XInString, out char before, out _);
            // True when the character just before the caret is a formatting character or a math
            // character; the character after is ignored.
            return CharacterClassifier.IsFormattingCharacter(before) || CharacterClassifier.IsMath(before);
        }

        public bool IsInsideWord(Position position)
        {
            CharacterClassifier.GetSurroundingCharacters(GetLine(position.LineIndex), position.XInString, out char before, out char after);
            return CharacterClassifier.IsValidCharacterInValitator(before) && CharacterClassifier.IsValidCharacterInValitator(after);
        }

        public bool IsAtWordStart(Position position)
        {
            CharacterClassifier.GetSurroundingCharacters(GetLine(position.LineIndex), position.XInString, out char before, out char after);
            // Word start and word end are the two mixed cases of the same before/after test: a
            // non-word character followed by a word character, or the reverse.
            return !CharacterClassifier.IsValidCharacterInValitator(before) && CharacterClassifier.IsValidCharacterInValitator(after);
        }

        public bool IsAtWordEnd(Position position)
        {
            CharacterClassifier.GetSurroundingCharacters(GetLine(position.LineIndex), position.XInString, out char before, out char after);
            return CharacterClassifier.IsValidCharacterInValitator(before) && !CharacterClassifier.IsValidCharacterInValitator(after);
        }

        private void GetParagraphRange(int lineIndex, out int firstLine, out int lastLine)
        {
            List<string> lines = GetParagraphLines(lineIndex, out firstLine);
            // Derives the last line from the count of lines GetParagraphLines returns, so it
            // relies on that list holding consecutive lines from firstLine.
            lastLine = firstLine + lines.Count - 1;
        }

        public List<string> GetParagraphLines(int lineIndex, out int firstLine)
        {
            List<string> result = new List<string>();
            LinkedList<string> previousLines = new LinkedList<string>();
            firstLine = lineIndex;
            // For an index past the last line the result is empty and firstLine stays equal to
            // lineIndex.
            if (lineIndex < __xx_xxx_xxxxx_____xx)
            {
                var line = GetLine(lineIndex);
                if (TryGetTableStringArrayFromLine(line))
                {
                    line = FormatTableLine(line, lineIndex);
                }
                // When the flag is off, or the line itself is a no-children line, the paragraph is
                // just this line, after any table formatting.
                if (!_xx_x__xx__xx____xx_xxx_ || MarkdownHelper.IsNoChildrenLine(line))
                {
                    result.Add(line);
                }
                else
                {
                    int index = lineIndex - 1;
                    bool onlyQuotes = true;
                    // Walks back until a no-children line, collecting earlier lines with a
                    // trailing space added and noting whether each one starts with "> ".
                    for (; index >= 0; index--)
                    {
                        string current = GetLine(index);
                        if (MarkdownHelper.IsNoChildrenLine(current))
                            break;

                        if (!current.StartsWith("> ", StringComparison.OrdinalIgnoreCase))
                        {
                            onlyQuotes = false;
                        }

                        firstLine = index;
                        previousLines.AddFirst(current + " ");
                    }

                    // If every earlier line was a quote line, they are dropped and the paragraph
                    // starts at this line.
                    if (onlyQuotes)
                        firstLine = lineIndex;
                    else
                        result.AddRange(previousLines);

                    result.Add(line);

                    // Following lines are taken up to the next no-children line, except when the
                    // earlier lines were all quotes and this line is a quote too.
                    if (!onlyQuotes || !line.StartsWith("> ", StringComparison.OrdinalIgnoreCase))
                    {
                        index = lineIndex + 1;
                        for (; index < __xx_xxx_xxxxx_____xx; index++)
                        {
                            var current = GetLine(index);
                            if (MarkdownHelper.IsNoChildrenLine(current))
                                break;

                            result.Add(current);
                        }
                    }
                }
            }
            return result;
        }

        public void SplitParagraph(int lineIndex, out string currentLine, out string before, out string after)
        {
            var lines = GetParagraphLines(lineIndex, out int firstLine);
            if (lines.Count < 1)
            {
                currentLine = "";
                before = after = "";
                return;
            }
            StringBuilder afterBuilder = new StringBuilder();
            StringBuilder beforeBuilder = new StringBuilder();

            for (int index = firstLine; index < lineIndex; index++)
            {
                beforeBuilder.Append(lines[index - firstLine] + "\n");
            }
            currentLine = lines[lineIndex - firstLine];
            for (int index = lineIndex + 1; index - firstLine < lines.Count; index++)
            {
                afterBuilder.Append("\n" + lines[index - firstLine]);
            }
            before = beforeBuilder.ToString();
            after = afterBuilder.ToString();
        }

        public Style[] StartStyles
        {
            get
            {
                // Insert mode gets the insert styles and View mode picks compact or normal view
                // styles from the settings; any other mode yields null.
                var mode = _xxxxxxx__x__x_x_____xx;
                if (mode == ModeKind.Insert)
                    return MarkdownHelper.InsertModeStyles;
                if (mode == ModeKind.View)
                    return EditorSettings.UseCompactStyles ? MarkdownHelper.CompactViewStyles : MarkdownHelper.ViewModeStyles;
                return null;
            }
        }
        public Style[] EndStyles { get => MarkdownHelper.ClosingStyles; }

        private Position StartPosition { get => new Position(0, 0); }

        /// <summary>
        /// With no lines the end is (0, 0); otherwise it is the column just past the last character
        /// of the final line.
        /// </summary>
        private Position EndPosition { get => (__xx_xxx_xxxxx_____xx == 0) ?
            new Position(0, 0) :
            new Position(__xx_xxx_xxxxx_____xx - 1, GetLine(__xx_xxx_xxxxx_____xx - 1).Length); }
        private MarkdownKind GetDefaultMarkdownKind(BlockLevelKind blockLevel)
        {
            return MarkdownKind.Default;
        }

        public void ReformatLine(int lineIndex, EditAction editAction)
        {
            // The flag makes reformatting a no-op while it is set.
            if (_x_x_x______xxx__xx_xxx)
                return;
            string line = GetLine(lineIndex);
            string originalLine = line;

            // Lines inside a code block and fence lines are treated as code, which skips Markdown
            // block detection.
            bool isCode = IsInsideCodeBlock(lineIndex) ||
                MarkdownHelper.IsCodeFence(line);

            int start = 0, end = 0;
            BlockLevelKind blockLevel = isCode ? BlockLevelKind.Code : MarkdownHelper.GetBlockLevel(line, IsInsideList(lineIndex), out MarkdownKind markdownKind, out start, out end, out int level, GetDefaultMarkdownKind);

            // The first pass applies styles with StartStyles and EndStyles in that order, the mark
            // removals work on its output, and the second pass swaps the two style arrays.
            line = MarkdownHelper.ApplyStyles(line, "", "", blockLevel, start, end, StartStyles, EndStyles);
            // Each removal rescans the text left by the previous one, so their order decides which
            // mark ranges are found.
            RemoveMarks(MarkKind.Bold, ref line, start, end, blockLevel);
            RemoveMarks(MarkKind.Italic, ref line, start, end, blockLevel);
            RemoveMarks(MarkKind.Strikethrough, ref line, start, end, blockLevel);
            RemoveMarks(MarkKind.Underline, ref line, start, end, blockLevel);
            RemoveMarks(MarkKind.Highlight, ref line, start, end, blockLevel);
            line = MarkdownHelper.ApplyStyles(line, "", "", blockLevel, start, end, EndStyles, StartStyles);

            // The line is replaced only if the passes changed it, by removing the old line's full
            // length and inserting the new text at column 0, both inside a BeginChange and
            // EndChange pair.
            if (originalLine != line)
            {
                var lineStart = new Position(lineIndex, 0);

                BeginChange(editAction, "塱閙Û縵烠椀烠琀猀", false);
                bool removed;
                RemoveText(lineStart, originalLine.Length, editAction, out removed);
                bool inserted;
                InsertText(lineStart, line, editAction, out removed, out inserted, false);
                EndChange(editAction, "");
            }
        }
        
        private List<Tuple<int, int>> RemoveMarks(MarkKind kind, ref string text, int start, int end, BlockLevelKind blockLevel)
        {
            // Ranges are (start, length) pairs, and the loop copies the text between them in
            // order: "a**b**" with ranges (1,2) and (4,2) becomes "a" + "b" = "ab". Callers
            // receive the ranges that were removed.
            var ranges = MarkdownHelper.FindMarkRanges(kind, text, blockLevel, start, end, EndStyles);

            if (ranges.Count >= 1)
            {
                var builder = new StringBuilder();
                var position = 0;
                foreach (var range in ranges)
                {
                    var part = text.Substring(position, range.Item1 - position);
                    position = range.Item1 + range.Item2;
                    builder.Append(part);
                }
                builder.Append(text.Substring(position));
                text = builder.ToString();
            }

            return ranges;
        }

        /// <summary>
        /// Packs the line index into the high part by multiplying it with the field, then adds the
        /// column.
        /// </summary>
        public long EncodePosition(Position position) => position.LineIndex * ______xxxx_x____xxxx_xx_ + (int)position.XInString;

        public int GetCharacterIndex(Position position) => GetCharacterOffset(_xxxxx_xx__x_x_x___x_, 0, position);

        public Position DecodePosition(long encodedPosition) {
            // Unpacks with division and remainder by the same field; an offset above the threshold
            // field has 1000000 subtracted and moves to the next line, and the final position
            // comes from MovePosition, counting that offset from the start of the line.
            int lineIndex = (int)(encodedPosition / ______xxxx_x____xxxx_xx_);

            int offset = (int)(encodedPosition % ______xxxx_x____xxxx_xx_);
            if (offset > __xxx_xx_x_xx_x_xx_xx__) { offset -= 1000000; lineIndex++; }
            return MovePosition(new Position(lineIndex, 0), offset, true);
        }

        public List<IndexedChar> GetIndexedChars(string text, bool treatAsCode, bool breakLines) {
            BlockLevelKind blockLevel;
            List<MarkdownMark> marks;

            // Code text gets no mark search at all, so every one of its characters is emitted.
            blockLevel = treatAsCode ? BlockLevelKind.Code : MarkdownHelper.GetBlockLevel(text, false, out MarkdownKind markdownKind, out int start, out int end, out int level, GetDefaultMarkdownKind);

            if (!treatAsCode)
                marks = FindMarks(text, treatAsCode, false);
            else
                marks = new List<MarkdownMark>();

            return GetIndexedChars(text, blockLevel, marks, breakLines);
        }

        private List<IndexedChar> GetIndexedChars(string text, BlockLevelKind blockLevel, List<MarkdownMark> marks, bool breakLines) {
            List<IndexedChar> result = new List<IndexedChar>();
            // Only marks whose kind is in the set field take part in hiding text.
            marks = marks.Where(mark => __xxx__xx______xx_xxx___.Contains(mark.Kind)).ToList();

            List<MarkdownMark> hiddenMarks = new List<MarkdownMark>();
            foreach (var mark in marks)
            {
                // Each closing escape mark adds a hidden span covering the one character at its
                // index.
                if (mark.Kind == MarkKind.Escape && !mark.IsStart)
                {
                    hiddenMarks.Add(new MarkdownMark(MarkKind.Hidden, mark.Index, true, null, null));
                    hiddenMarks.Add(new MarkdownMark(MarkKind.Hidden, mark.Index + 1, false, null, null));
                }
            }
            // A hidden start placed past the end makes the loop flush the text after the last real
            // mark.
            hiddenMarks.Add(new MarkdownMark(MarkKind.Hidden, text.Length + 1, true, null, null));
            marks.AddRange(hiddenMarks);
            marks.Sort();

            int depth = 0;
            int lastIndex = 0;
            // Depth counts open marks; each time it rises from zero, the characters from the
            // previous mark's index up to this mark are emitted, so text inside marks is left out.
            // With "ab" and no marks, the output is 'a'@0, 'b'@1 and '\0'@2, where '\0' stands at
            // the end index.
            for (int i = 0; i < marks.Count; i++)
            {
                var mark = marks[i];
                int newDepth = depth + (mark.IsStart ? 1 : -1);
                if (newDepth > 0 && depth == 0)
                {
                    for (int index = lastIndex; index < mark.Index; index++)
                    {
                        if (index == text.Length)
                            result.Add(new IndexedChar('\0', index));
                        else
                            result.Add(new IndexedChar(text[index], index));
                    }
                    // A line-break start mark adds a '\n' at its own index when breakLines is set.
                    if (breakLines && mark.Kind == MarkKind.LineBreak && mark.IsStart)
                        result.Add(new IndexedChar('\n', mark.Index));
                }
                lastIndex = mark.Index;
                depth = newDepth;
            }

            return result;
        }
    }
}
