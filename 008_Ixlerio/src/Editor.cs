/*
 * Maps between the positions an editor uses for the same spot: a stored column, a character
 * offset, a single packed `long`, and a visual index that counts only characters not hidden by
 * tags. The visible-character list built by `GetVisibleChars` is the bridge: `GetTextPosition` and
 * `GetVisualPosition` both rebuild it for the line, or for one sub-line segment of a multi-line
 * row, and translate through it. `ClearLineFormatting` strips bold, italic, underline,
 * strikethrough and highlight tag spans from one line and rewrites the line as a single undo
 * group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio
{
    public partial class Editor
    {
        /// <summary>
        /// Both undo-group labels in `ClearLineFormatting` pass through this helper, which hands
        /// the text and key to `WelreLio.EncodedStringTable.Decode`.
        /// </summary>
        private static string Unscramble(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        public void ClearLineFormatting(int lineIndex, EditTransaction transaction)
        {
            // Returning here leaves the line untouched and opens no undo group.
            if (_xx_xxx___x_x____xxxx_x_)
                return;
            string text = GetLineText(lineIndex);
            string originalText = text;
            // Code lines and synthetic keys take `ReplacementType.Code` without calling the
            // fetcher, so `replacementStart` and `replacementEnd` stay 0 for them.
            bool isCode = IsCodeLine(lineIndex) || ReplacementParameters.IsSyntheticKey(text);
            int replacementStart = 0;
            int replacementEnd = 0;
            ReplacementType replacementType;
            PlaceholdersBand placeholders;
            int placeholderStart;
            replacementType = isCode ? ReplacementType.Code : ReplacementParameters.GetReplacementFetcher(text, IsMultiLineRow(lineIndex), out placeholders, out replacementStart, out replacementEnd, out placeholderStart, new Func<ReplacementType, PlaceholdersBand>(GetPlaceholders));
            // The two fields passed here are passed again in swapped order after the tag removal,
            // and every tag search runs on the text as this first call leaves it.
            text = ReplacementParameters.ApplyReplacements(text, "", "", replacementType, replacementStart, replacementEnd, _xx______xxx__x__x_x__x, __xxx__x___x_xxx___x___x);
            // Each kind is searched afresh on text already stripped of the earlier kinds, so span
            // positions always match the current string.
            RemoveTagSpans(TagKind.Bold, ref text, replacementStart, replacementEnd, replacementType);
            RemoveTagSpans(TagKind.Italic, ref text, replacementStart, replacementEnd, replacementType);
            RemoveTagSpans(TagKind.Underline, ref text, replacementStart, replacementEnd, replacementType);
            RemoveTagSpans(TagKind.Strikethrough, ref text, replacementStart, replacementEnd, replacementType);
            RemoveTagSpans(TagKind.Highlight, ref text, replacementStart, replacementEnd, replacementType);
            text = ReplacementParameters.ApplyReplacements(text, "", "", replacementType, replacementStart, replacementEnd, __xxx__x___x_xxx___x___x, _xx______xxx__x__x_x__x);
            // An unchanged line is not rewritten, so clearing a line with no formatting adds no
            // undo entry.
            if (originalText != text)
            {
                TextPosition lineStart = new TextPosition(lineIndex, 0);
                // The whole line is replaced by deleting from column 0 and inserting the new text,
                // and both steps sit inside one undo group so a single undo restores the original.
                BeginUndoGroup(transaction, Unscramble("Wi~uWM}SY1%68\u000E\u0013(\u001A\u000EîëåìöÈÊàÚ¥º", ""), false);
                bool deleted;
                // The original length is used because `text` already holds the stripped version.
                DeleteText(lineStart, originalText.Length, transaction, out deleted);
                bool inserted;
                InsertText(lineStart, text, transaction, out deleted, out inserted, false);
                EndUndoGroup(transaction, Unscramble("ªejacyqOUMQ\",:/$\u0006\u0002\u001A\u001FñøúôÆüÎÑÎ", "Ð¢p\u0015\u001FjÏ\u0003r_èìF"));
            }
        }

        /// <summary>
        /// Each span is read as (start, length) and the copy loop needs spans in ascending,
        /// non-overlapping order; for example "a&lt;b&gt;c&lt;/b&gt;" with spans (1,3) and (5,4)
        /// keeps "a", then "c", then the empty tail, giving "ac".
        /// </summary>
        private List<Tuple<int, int>> RemoveTagSpans(TagKind kind, ref string text, int replacementStart, int replacementEnd, ReplacementType replacementType)
        {
            List<Tuple<int, int>> spans = ReplacementParameters.FindTagSpans(kind, text, replacementType, replacementStart, replacementEnd, __xxx__x___x_xxx___x___x);
            if (spans.Count > 0)
            {
                StringBuilder builder = new StringBuilder();
                int copyFrom = 0;
                foreach (Tuple<int, int> span in spans)
                {
                    string kept = text.Substring(copyFrom, span.Item1 - copyFrom);
                    copyFrom = span.Item1 + span.Item2;
                    builder.Append(kept);
                }
                // The text after the last span is appended once the loop ends.
                builder.Append(text.Substring(copyFrom));
                text = builder.ToString();
            }
            return spans;
        }

        /// <summary>
        /// Packs line and column into one number; a column at or above `__xx_x______xxx_xxxx__xx`
        /// would spill into the line part, so `DecodePosition` could not recover it.
        /// </summary>
        public long EncodePosition(TextPosition position)
        {
            return position.Line * __xx_x______xxx_xxxx__xx + position.Column;
        }

        public int GetCharOffset(TextPosition position)
        {
            return ComputeOffset(_xxxxx_x_x_x_xxx_x_x___x, 0, position);
        }

        public TextPosition DecodePosition(long encoded)
        {
            int line = (int)(encoded / __xx_x______xxx_xxxx__xx);
            int column = (int)(encoded % __xx_x______xxx_xxxx__xx);
            // A remainder above `__xx___xxxx______x___xx_` is read as a negative column on the
            // following line, and `MovePosition` then walks back from that line's start.
            if (column > __xx___xxxx______x___xx_)
            {
                column -= 1000000;
                line++;
            }
            return MovePosition(new TextPosition(line, 0), column, true);
        }

        /// <summary>
        /// Code lines get no tags, so every character of a code line is visible.
        /// </summary>
        public List<VisibleChar> GetVisibleChars(string text, bool isCode, bool includeLineBreaks)
        {
            ReplacementType replacementType;
            List<Tag> tags;
            PlaceholdersBand placeholders;
            int replacementStart, replacementEnd, placeholderStart;
            replacementType = isCode ? ReplacementType.Code : ReplacementParameters.GetReplacementFetcher(text, false, out placeholders, out replacementStart, out replacementEnd, out placeholderStart, new Func<ReplacementType, PlaceholdersBand>(GetPlaceholders));
            if (!isCode)
                tags = ParseTags(text, isCode, false);
            else
                tags = new List<Tag>();
            return GetVisibleChars(text, replacementType, tags, includeLineBreaks);
        }

        private List<VisibleChar> GetVisibleChars(string text, ReplacementType replacementType, List<Tag> tags, bool includeLineBreaks)
        {
            List<VisibleChar> visibleChars = new List<VisibleChar>();
            // Only tags whose kind is in `_x_xx___x_xxx__x_x` affect visibility.
            tags = tags.Where(tag => _x_xx___x_xxx__x_x.Contains(tag.Kind)).ToList();
            List<Tag> extraTags = new List<Tag>();
            foreach (Tag tag in tags)
            {
                // A closing Block tag at position p gets a Hidden pair at p and p+1, which hides
                // exactly the one character at p.
                if (tag.Kind == TagKind.Block && !tag.IsOpening)
                {
                    extraTags.Add(new Tag(TagKind.Hidden, tag.Position, true, null, null));
                    extraTags.Add(new Tag(TagKind.Hidden, tag.Position + 1, false, null, null));
                }
            }
            // The sentinel opening at `text.Length + 1` flushes the last visible run and includes
            // position `text.Length`, which is emitted as '\0' so a caret can sit past the last
            // character.
            extraTags.Add(new Tag(TagKind.Hidden, text.Length + 1, true, null, null));
            tags.AddRange(extraTags);
            // The loop reads the gaps between successive tags as runs, so it depends on this
            // sorted order.
            tags.Sort();
            int depth = 0;
            int lastPosition = 0;
            for (int tagIndex = 0; tagIndex < tags.Count; tagIndex++)
            {
                Tag tag = tags[tagIndex];
                int newDepth = depth + (tag.IsOpening ? 1 : -1);
                // A run is emitted only when depth rises from zero; for "abcdefg" with tags
                // opening at 3 and closing at 5, the first tag emits "abc", the close sets
                // `lastPosition` to 5, and the sentinel at 8 emits 'f', 'g' and '\0', hiding "de".
                if (newDepth > 0 && depth == 0)
                {
                    for (int position = lastPosition; position < tag.Position; position++)
                    {
                        if (position == text.Length)
                            visibleChars.Add(new VisibleChar('\0', position));
                        else
                            visibleChars.Add(new VisibleChar(text[position], position));
                    }
                    // The '\n' marker follows the run and carries the tag's own position.
                    if (includeLineBreaks && tag.Kind == TagKind.LineBreak && tag.IsOpening)
                        visibleChars.Add(new VisibleChar('\n', tag.Position));
                }
                lastPosition = tag.Position;
                depth = newDepth;
            }
            return visibleChars;
        }

        public TextPosition GetTextPosition(VisualPosition visualPosition)
        {
            // A null position or a line at or past `_xxx_xxxx__xx_xx_x___xx_` yields
            // `TextPosition.Invalid`.
            if (visualPosition == null || visualPosition.Line >= _xxx_xxxx__xx_xx_x___xx_)
                return TextPosition.Invalid;
            int line = visualPosition.Line;
            int index = visualPosition.Index;
            if (index < 0)
                return TextPosition.Invalid;
            if (!visualPosition.IsVisual)
                return new TextPosition(line, index);
            int offset = 0;
            string text = GetLineText(line);
            // `offset` gathers the sub-line start and segment start so the result is a column in
            // the whole line text.
            if (visualPosition.SubLine.HasValue && visualPosition.Segment.HasValue)
            {
                int[] lineStarts = ReplacementParameters.GetLineStarts(text, false);
                if (lineStarts.Length <= visualPosition.SubLine.Value)
                    return TextPosition.Invalid;
                offset += lineStarts[visualPosition.SubLine.Value];
                string subLine = ReplacementParameters.GetLines(text, false)[visualPosition.SubLine.Value];
                // Segment 1 uses the whole sub-line, while segment n starts just past separator
                // match n-2, so segment 3 begins after the second separator.
                if (visualPosition.Segment.Value > 1)
                {
                    MatchCollection separators = ReplacementParameters.SegmentSeparatorRegex.Matches(subLine);
                    if (separators.Count <= visualPosition.Segment.Value - 2)
                        return TextPosition.Invalid;
                    int segmentStart = separators[visualPosition.Segment.Value - 2].Groups[1].Index + ReplacementParameters.SegmentSeparator.Length;
                    offset += segmentStart;
                    text = subLine.Substring(segmentStart);
                }
                else
                    text = subLine;
            }
            List<VisibleChar> visibleChars = GetVisibleChars(text, IsCodeLine(line), true);
            // An index past the visible characters is accepted only on multi-line rows, where it
            // maps to the second-to-last sub-line start.
            if (index >= visibleChars.Count)
            {
                if (!IsMultiLineRow(line))
                    return TextPosition.Invalid;
                int[] lineStarts = ReplacementParameters.GetLineStarts(text, false);
                return new TextPosition(line, lineStarts[lineStarts.Length - 2]);
            }
            // The caret sits just after the previous visible character unless that was a line
            // break; with visible characters at columns 0, 1 and 5, index 2 gives column 2, before
            // the hidden text rather than after it.
            return index > 0 && visibleChars[index - 1].Char != '\n' ? new TextPosition(line, visibleChars[index - 1].Index + 1 + offset) : new TextPosition(line, visibleChars[index].Index + offset);
        }

        public VisualPosition GetVisualPosition(TextPosition position, bool isVisual)
        {
            if (position == TextPosition.Invalid)
                return null;
            int line = position.Line;
            int column = position.Column;
            VisualPosition visualPosition = new VisualPosition() { IsVisual = isVisual, Line = line };
            if (!isVisual)
            {
                visualPosition.Index = column;
                return visualPosition;
            }
            string text = GetLineText(line);
            // On multi-line rows the column is made relative first to its sub-line and then to its
            // segment, so the visible-character search runs on that segment alone.
            if (IsMultiLineRow(line))
            {
                int[] lineStarts = ReplacementParameters.GetLineStarts(text, false);
                string[] lines = ReplacementParameters.GetLines(text, false);
                visualPosition.SubLine = ReplacementParameters.FindLineIndex(lineStarts, column);
                column -= lineStarts[visualPosition.SubLine.Value];
                string subLine = lines[visualPosition.SubLine.Value];
                string[] segments = RegexHelper.Split(ReplacementParameters.SegmentSeparatorRegex, subLine, 1, -1);
                // With segments "ab" and "cde" and a one-character separator, column 4 exceeds 2,
                // becomes 4 - 2 - 1 = 1, and fits "cde", giving Segment 2.
                for (int segmentIndex = 0; segmentIndex < segments.Length; ++segmentIndex)
                {
                    string segment = segments[segmentIndex];
                    if (column <= segment.Length)
                    {
                        visualPosition.Segment = segmentIndex + 1;
                        text = segments[segmentIndex];
                        break;
                    }
                    column -= segment.Length + ReplacementParameters.SegmentSeparator.Length;
                }
            }
            List<VisibleChar> visibleChars = GetVisibleChars(text, IsCodeLine(line), true);
            // The index is that of the first visible character at or after the column, or the
            // count when the column lies past them all.
            for (int charIndex = 0; charIndex < visibleChars.Count; ++charIndex)
            {
                if (visibleChars[charIndex].Index >= column)
                {
                    visualPosition.Index = charIndex;
                    return visualPosition;
                }
            }
            visualPosition.Index = visibleChars.Count;
            return visualPosition;
        }

        public TextPosition GetPositionAtOffset(int offset)
        {
            // Walks `offset` characters forward from `__x___x_xx____xx_xxxxx_` through
            // `MovePosition`.
            return MovePosition(__x___x_xx____xx_xxxxx_, offset, true);
        }

        /// <summary>
        /// `lines[0]` must hold `firstLine`; for lines "ab" and "cde" with `firstLine` 0, position
        /// (1, 2) gives 2 + 1 + 2 = 5.
        /// </summary>
        private int ComputeOffset(List<string> lines, int firstLine, TextPosition position)
        {
            int lineCount = position.Line - firstLine;
            int offset = position.Column;
            for (int index = 0; index < lineCount; ++index)
                offset += lines[index].Length + 1;
            return offset;
        }

        public TextPosition Navigate(TextPosition position, CaretMovement movement, bool byWord, bool stopAtLineEnd = false, bool skipHidden = false, bool allowEndOfText = false)
        {
            // Each call passes two new empty position sets, so nothing gathered by `NavigateCore`
            // carries over to the next navigation.
            return NavigateCore(position, movement, byWord, stopAtLineEnd, skipHidden, allowEndOfText, new HashSet<TextPosition>(), new HashSet<TextPosition>());
        }
    }
}
