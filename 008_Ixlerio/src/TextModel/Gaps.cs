// Types that the TextModel files name and no file declares.
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixlerio.TextModel
{
    /// <summary>The kind of an edit (TextEdit.Kind); the members its callers name.</summary>
    public enum EditKind
    {
        None,
        Backspace,
        Delete,
        JoinLines
    }

    /// <summary>
    /// The lines of a text (TextPosition.AdjustForInsert reads it): a position moved on by a number of
    /// characters, and the text between two positions; a line break counts as one character '\n'.
    /// With clamp, positions beyond the text stop at its end.
    /// </summary>
    public class TextDocument
    {
        private readonly List<string> _lines;

        public TextDocument(string text)
        {
            _lines = new List<string>((text ?? "").Replace("\r\n", "\n").Split('\n'));
        }

        public string GetLine(int line) => _lines[line];

        public TextPosition GetPositionAfter(TextPosition start, int length, bool clamp)
        {
            int line = start.Line, column = start.Column;
            while (length > 0)
            {
                int rest = _lines[line].Length - column;
                if (length <= rest || line == _lines.Count - 1)
                {
                    column += clamp ? Math.Min(length, rest) : length;
                    break;
                }

                length -= rest + 1;
                line++;
                column = 0;
            }

            return new TextPosition(line, column);
        }

        public string GetText(TextPosition start, TextPosition end, bool clamp)
        {
            if (clamp)
            {
                start = Clamp(start);
                end = Clamp(end);
            }

            if (start.Line == end.Line)
            {
                return _lines[start.Line].Substring(start.Column, end.Column - start.Column);
            }

            var text = new StringBuilder(_lines[start.Line].Substring(start.Column));
            for (int line = start.Line + 1; line < end.Line; line++)
            {
                text.Append('\n').Append(_lines[line]);
            }

            return text.Append('\n').Append(_lines[end.Line], 0, end.Column).ToString();
        }

        private TextPosition Clamp(TextPosition position)
        {
            int line = Math.Max(0, Math.Min(position.Line, _lines.Count - 1));
            int column = Math.Max(0, Math.Min(position.Column, _lines[line].Length));
            return line == position.Line && column == position.Column ? position : new TextPosition(line, column);
        }
    }
}
