/*
 * Implements word-boundary tests, line-group gathering, position encoding and decoding, and
 * per-line visible-character and rewrite logic for IxlerioDocument, all reading lines through
 * get_line. VerctorMoveForward gathers a line with its neighbouring lines up to separator lines,
 * and InformVectorMoveState splits that group into text before, at and after a given line.
 * GetHighlightOn runs a line through MarkdownConvert translation and tag removal and writes the
 * result back inside one undo group. Encode/Decode methods pack a line and column into one long,
 * and GetVisibleChars works out which characters stay visible once hidden tag spans are dropped,
 * which DecodeVisiblePosition maps back to columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio.Editing
{
    public partial class IxlerioDocument
    {
        /// <summary>
        /// True when the first character GetCharsAround returns for this column is not space-like
        /// and the second is, so a column between "a" and " " counts as a word end.
        /// </summary>
        public bool IsWordEnd(IxlerioDocPosition dp)
        {
            WelreLio.Text.CharHelper.GetCharsAround(get_line(dp.lineNumber), dp.column, out char character1, out char character2);

            return !WelreLio.Text.CharHelper.IsSpaceLike(character1) && WelreLio.Text.CharHelper.IsSpaceLike(character2);
        }

        /// <summary>
        /// Mirror of IsWordEnd: the first returned character must be space-like and the second must
        /// not.
        /// </summary>
        public bool IsWordStart(IxlerioDocPosition dp)
        {
            WelreLio.Text.CharHelper.GetCharsAround(get_line(dp.lineNumber), dp.column, out char character1, out char character2);

            return WelreLio.Text.CharHelper.IsSpaceLike(character1) && !WelreLio.Text.CharHelper.IsSpaceLike(character2);
        }

        private void VectorMove(int step, out int s0, out int possibleShiftLineNumber)
        {
            var r1 = VerctorMoveForward(step, out s0);
            possibleShiftLineNumber = s0 + r1.Count - 1;
        }

        /// <summary>
        /// Returns an empty list when s is not below _xxx__x_x__xxx__x_xx_x;
        /// possibleShiftLineNumber then stays s and always holds the index of the first returned
        /// line.
        /// </summary>
        public List<string> VerctorMoveForward(int s, out int possibleShiftLineNumber)
        {
            var result = new List<string>();
            LinkedList<string> vertical_pass = new LinkedList<string>();

            possibleShiftLineNumber = s;
            if (s < _xxx__x_x__xxx__x_xx_x)
            {
                string text = get_line(s);
                // Breaking lines are swapped back to their original text before any separator or
                // prefix test runs on them.
                if (IsBreakingLine(text))
                {
                    text = ReplaceKeyWithOriginalText(text, s);
                }
                // When the flag is false or the line itself is a separator, the group is just this
                // one line.
                if (_xxxxx__xxx_x____xx_xx_x == false || MarkdownConvert.InlikeSeparateLine(text))
                {
                    result.Add(text);
                }
                else
                {
                    var x = s - 1;
                    // Stays true only if every line gathered above starts with
                    // source_code_indicator, and also when none is gathered.
                    bool limitToA = true;

                    // aggregate A
                    for (; x >= 0; x--)
                    {
                        var t = get_line(x);
                        if (MarkdownConvert.InlikeSeparateLine(t)) break;

                        if (!t.StartsWith(DocumentConstant.source_code_indicator, StringComparison.OrdinalIgnoreCase))
                        {
                            limitToA = false;
                        }
                        possibleShiftLineNumber = x;
                        // AddFirst keeps the gathered lines in document order while walking
                        // upward; each gets paragraph_indicator appended.
                        vertical_pass.AddFirst(t + DocumentConstant.paragraph_indicator);
                    }

                    // If every preceding line was source-code prefixed, they are dropped and the
                    // group is reset to start at s.
                    if (limitToA) possibleShiftLineNumber = s;
                    else result.AddRange(vertical_pass);

                    result.Add(text);

                    // Following lines are skipped only when the preceding lines were dropped and
                    // the current line also starts with source_code_indicator.
                    if (!limitToA || !text.StartsWith(DocumentConstant.source_code_indicator, StringComparison.OrdinalIgnoreCase))
                    {
                        // aggregate B
                        for (x = s + 1; x < _xxx__x_x__xxx__x_xx_x; x++)
                        {
                            var t = get_line(x);
                            if (MarkdownConvert.InlikeSeparateLine(t)) break;
                            result.Add(t);
                        }
                    }
                }
            }
            return result;
        }

        public void InformVectorMoveState(int s, out string current, out string prevState, out string nextState)
        {
            var collection = VerctorMoveForward(s, out var possibleShiftLineNumber);
            // An out-of-range s yields an empty group, so all three outputs become empty strings.
            if (collection.Count == 0)
            {
                current = "";
                prevState = nextState = "";
                return;
            }

            StringBuilder prevString = new StringBuilder();
            StringBuilder nextString = new StringBuilder();

            // build prev
            for (int i = possibleShiftLineNumber; i < s; i++)
            {
                // Each earlier line is followed by paragraph_indicator, while later lines below
                // are preceded by it.
                prevString.Append(collection[i - possibleShiftLineNumber] + DocumentConstant.paragraph_indicator);
            }
            
            // current
            current = collection[s - possibleShiftLineNumber];

            // next
            for (int i = s + 1; (i - possibleShiftLineNumber) < collection.Count; i++)
            {
                nextString.Append(DocumentConstant.paragraph_indicator + collection[i - possibleShiftLineNumber]);
            }

            // directly assigned rather than aggregating
            prevState = prevString.ToString();
            nextState = nextString.ToString();
        }

        /// <summary>
        /// Chooses the rule set from ___x_xx__xxxxxxx__xx_xx_; Block further depends on
        /// IxlerioPref.codepad_use_width, and any other value gives null.
        /// </summary>
        public MarkdownRule[] BlockGet
        {
            get
            {
                switch (___x_xx__xxxxxxx__xx_xx_)
                {
                    case IxlerioSourceCodeRender.Line:
                        return MarkdownConvert.CodeInline;

                    case IxlerioSourceCodeRender.Block:
                        if (IxlerioPref.codepad_use_width)
                        {
                            return MarkdownConvert.CodePad_WIDTH;
                        }
                        return MarkdownConvert.CodePad_Auto;
                }
                return null;
            }
        }

        public MarkdownRule[] BoundaryGet
        {
            get
            {
                return MarkdownConvert.Boundary_KLE;
            }
        }

        private IxlerioDocPosition OriginalDocPosition
        {
            get
            {
                return new IxlerioDocPosition(0, 0);
            }
        }

        private IxlerioDocPosition EndDocPosition
        {
            get
            {
                // With _xxx__x_x__xxx__x_xx_x at zero there is no line to read, so the start
                // position is returned.
                if (_xxx__x_x__xxx__x_xx_x == 0) return new IxlerioDocPosition(0, 0);

                return new IxlerioDocPosition(_xxx__x_x__xxx__x_xx_x - 1, get_line(_xxx__x_x__xxx__x_xx_x - 1).Length);
            }
        }

        private IxlerioDocumentHighlight DefaultHighlight(MarkdownSyntax syntax)
        {
            return IxlerioDocumentHighlight.Default;
        }

        /// <summary>
        /// Rewrites one line in place: translate, strip five tag kinds, translate again with the
        /// two rule sets swapped, and replace the line only if the text changed. Returns at once
        /// while __xxxxxx____x___x____x_ is true.
        /// </summary>
        public void GetHighlightOn(int lineNumber, IxlerioDocumentHighlightProvider provider)
        {
            if (__xxxxxx____x___x____x_)
            {
                return;
            }

            string current = get_line(lineNumber);
            string result = current;

            // For code-block lines GetInformation is skipped, so codeApplyStartPos and
            // changeCounter stay 0.
            bool isCodeBlock = IsInCodeBlock(lineNumber) || MarkdownConvert.IsCodeFence(current);

            int codeApplyStartPos = 0;
            int changeCounter = 0;

            // get corresponding texts
            MarkdownSyntax markdownSyntax;
            markdownSyntax = isCodeBlock ? MarkdownSyntax.Code : MarkdownConvert.GetInformation(current, PeekCharacterCount(lineNumber), out IxlerioDocumentHighlight _, out codeApplyStartPos, out changeCounter, out int _, DefaultHighlight);

            // begin to translate
            result = MarkdownConvert.TranslateImmediately(result, "", "", markdownSyntax, codeApplyStartPos, changeCounter, BlockGet, BoundaryGet);
            this.RemoveTags(MarkdownTagType.Others, ref result, codeApplyStartPos, changeCounter, markdownSyntax);
            this.RemoveTags(MarkdownTagType.Comment, ref result, codeApplyStartPos, changeCounter, markdownSyntax);
            this.RemoveTags(MarkdownTagType.Latex, ref result, codeApplyStartPos, changeCounter, markdownSyntax);
            this.RemoveTags(MarkdownTagType.Equation, ref result, codeApplyStartPos, changeCounter, markdownSyntax);
            this.RemoveTags(MarkdownTagType.Pictures, ref result, codeApplyStartPos, changeCounter, markdownSyntax);
            result = MarkdownConvert.TranslateImmediately(result, "", "", markdownSyntax, codeApplyStartPos, changeCounter, BoundaryGet, BlockGet);

            // set corresponding translated text
            if (current != result)
            {
                IxlerioDocPosition lineStart = new IxlerioDocPosition(lineNumber, 0);

                // Delete and insert sit in one undo group so the rewrite undoes as a single step.
                BeginUndoGroup(provider, "", false);

                DeleteText(lineStart, current.Length, provider, out bool changed);

                InsertText(lineStart, result, provider, out changed, out bool _, false);

                EndUndoGroup(provider, "");
            }
        }

        /// <summary>
        /// Cuts every range (start, length) from text in list order; "ab&lt;x&gt;cd" with range
        /// (2,3) becomes "ab" + "cd". Each start must not precede the end of the previous range, or
        /// Substring throws. Returns the ranges found.
        /// </summary>
        private List<Tuple<int, int>> RemoveTags(MarkdownTagType tagType, ref string text, int codeApplyStartPos, int changeCounter, MarkdownSyntax syntax)
        {
            List<Tuple<int, int>> ranges = MarkdownConvert.FindTags(tagType, text, syntax, codeApplyStartPos, changeCounter, BoundaryGet);
            if (ranges.Count > 0)
            {
                StringBuilder builder = new StringBuilder();
                int z = 0;
                foreach (var item1 in ranges)
                {
                    string part = text.Substring(z, item1.Item1 - z);
                    z = item1.Item1 + item1.Item2;
                    builder.Append(part);
                }
                builder.Append(text.Substring(z));
                text = builder.ToString();
            }
            return ranges;
        }


        /// <summary>
        /// Packs line and column as lineNumber * _x_xxxx_xxxx_xx_____x_xx + column, so columns are
        /// only recoverable while below that multiplier.
        /// </summary>
        public long EncodePosition(IxlerioDocPosition position)
        {
            return position.lineNumber * _x_xxxx_xxxx_xx_____x_xx + position.column;
        }

        public int GetOffset(IxlerioDocPosition position)
        {
            return CountOffset(_x__x_xx____x_x_xxx____x, 0, position);
        }

        public IxlerioDocPosition DecodePosition(long key)
        {
            int lineNumber = (int)(key / _x_xxxx_xxxx_xx_____x_xx);
            int offset = (int)(key % _x_xxxx_xxxx_xx_____x_xx);
            // Remainders above ___x__xx_x_x___x__xxxxx are shifted down by 1000000 and carried to
            // the next line; MoveByCharacters then walks the resulting offset from that line's
            // start.
            if (offset > ___x__xx_x_x___x__xxxxx)
            {
                offset -= 1000000;
                lineNumber++;
            }
            return MoveByCharacters(new IxlerioDocPosition(lineNumber, 0), offset, true);
        }

        public List<VisibleChar> GetVisibleChars(int lineNumber)
        {
            var str = get_line(lineNumber);

            // Code-block lines get no tags, so every character stays visible.
            bool isCodeBlock = IsInCodeBlock(lineNumber);

            // get corresponding texts
            MarkdownSyntax syntax;
            List<MarkdownTag> tags;

            {
                syntax = isCodeBlock ? MarkdownSyntax.Code : MarkdownConvert.GetInformation(str, PeekCharacterCount(lineNumber), out IxlerioDocumentHighlight _, out int _, out int _, out int _, DefaultHighlight);
                if (isCodeBlock == false)
                {
                    tags = ParseTags(lineNumber, str);
                }
                else
                {
                    tags = new List<MarkdownTag>();
                }
            }

            return GetVisibleChars(str, syntax, tags);
        }

        /// <summary>
        /// Filters tags to types in _xx___x_x_xxxxxxxxx__x__, turns each closing Escape tag into a
        /// Hidden span over the single character at its position, and adds an opening Hidden tag at
        /// text.Length + 1 so the tail of the line is flushed. After Sort, z tracks nesting depth;
        /// whenever depth rises from 0, characters from the previous tag position up to this tag
        /// are emitted.
        /// </summary>
        private List<VisibleChar> GetVisibleChars(string text, MarkdownSyntax syntax, List<MarkdownTag> tags)
        {
            var highlightData = new List<VisibleChar>();

            tags = tags.Where(dz => _xx___x_x_xxxxxxxxx__x__.Contains(dz.StyleType)).ToList();
            List<MarkdownTag> hiddenTags = new List<MarkdownTag>();
            foreach (var item in tags)
            {
                if (item.StyleType == MarkdownTagType.Escape && item.open == false)
                {
                    hiddenTags.Add(new MarkdownTag(MarkdownTagType.Hidden, item.StartPos, true, null, null));
                    hiddenTags.Add(new MarkdownTag(MarkdownTagType.Hidden, item.StartPos + 1, false, null, null));
                }
            }

            hiddenTags.Add(new MarkdownTag(MarkdownTagType.Hidden, text.Length + 1, true, null, null));
            tags.AddRange(hiddenTags);
            tags.Sort();

            int z = 0;
            int y1 = 0;
            for (int i = 0; i < tags.Count; i++)
            {
                var item = tags[i];
                int y = z + (item.open ? 1 : -1);
                if (y > 0 && z == 0)
                {
                    for (int x = y1; x < item.StartPos; x++)
                    {
                        // Position text.Length has no character, so '\0' marks the line end; for
                        // "abc" with no tags the result is a, b, c, '\0' at 0..3.
                        if (x == text.Length) highlightData.Add(new VisibleChar('\0', x));
                        else highlightData.Add(new VisibleChar(text[x], x));
                    }
                }
                // y1 moves to every tag position, so text between an opening and its closing tag
                // is never emitted.
                y1 = item.StartPos;
                z = y;
            }

            return highlightData;
        }

        /// <summary>
        /// Maps a visible-character index back to a column; remainders above
        /// ___x__xx_x_x___x__xxxxx are shifted down by 1000000 and assigned to the previous line.
        /// </summary>
        public IxlerioDocPosition DecodeVisiblePosition(long key)
        {
            int lineNumber = (int)(key / _x_xxxx_xxxx_xx_____x_xx);
            int index = (int)(key % _x_xxxx_xxxx_xx_____x_xx);
            if (index > ___x__xx_x_x___x__xxxxx)
            {
                index -= 1000000;
                lineNumber--;
            }

            if (lineNumber >= _xxx__x_x__xxx__x_xx_x)
            {
                return IxlerioDocPosition.Invalid;
            }
            var tags = GetVisibleChars(lineNumber);
            if (index < 0)
            {
                // Negative indexes count from the end; for "abc" the list has four entries, so -1
                // becomes 3.
                index = tags.Count + index;
            }
            if (index >= tags.Count)
            {
                return IxlerioDocPosition.Invalid;
            }

            if (index > 0)
            {
                // Index k > 0 points just after the (k-1)th visible character: index 3 of "abc"
                // gives column 2 + 1 = 3, the line end.
                return new IxlerioDocPosition(lineNumber, tags[index - 1].Index + 1);
            }
            else
            {
                return new IxlerioDocPosition(lineNumber, tags[index].Index);
            }
        }

        public IxlerioDocPosition PositionFromOffset(int offset)
        {
            return MoveByCharacters(OriginalDocPosition, offset, true);
        }

        private int CountOffset(List<string> lines, int firstLine, IxlerioDocPosition position)
        {
            // Reads lines from index 0 for every line before position.lineNumber - firstLine, each
            // adding its length plus one.
            int lineCount = position.lineNumber - firstLine;
            int offset = position.column;
            for (int i = 0; i < lineCount; i++)
            {
                offset += lines[i].Length + 1;
            }
            return offset;
        }

        /// <summary>
        /// Each call gets fresh empty position sets, so nothing recorded in them carries over
        /// between calls.
        /// </summary>
        public IxlerioDocPosition FindNeighbour(IxlerioDocPosition position, NeighbourKind kind, bool forward, bool strict = false, bool inclusive = false, bool wrap = false)
        {
            return FindNeighbourCore(position, kind, forward, strict, inclusive, wrap, new HashSet<IxlerioDocPosition>(), new HashSet<IxlerioDocPosition>());
        }
    }
}
