/*
 * Line/column pair with value equality, line-then-column ordering and comparison operators. It
 * also has helpers that compute where a position ends up after text is deleted or inserted. The
 * Adjust methods return this same instance when the edit lies after the position, and a new
 * instance otherwise. The document overload of AdjustForInsert reads the inserted span back from
 * the TextDocument and passes it to the string overload, which counts '\n' characters to shift
 * lines and columns.
 */
using System;

namespace Ixlerio.TextModel
{
    public class TextPosition : IComparable, IEquatable<TextPosition>
    {
        public readonly int Line;
        public readonly int Column;

        public TextPosition(int line, int column)
        {
            Line = line;
            Column = column;
        }

        /// <summary>
        /// Line -1 makes None sort before every position with a non-negative line.
        /// </summary>
        public static readonly TextPosition None = new TextPosition(-1, 0);


        public static TextPosition AddColumns(TextPosition position, int delta)
        {
            return new TextPosition(position.Line, position.Column + delta);
        }

        public override string ToString()
        {
            return $"{Line}" + Decode("/", "") + $"{Column}";
        }

        public override bool Equals(object obj)
        {
            var other = obj as TextPosition;
            if (other == null)
            {
                return false;
            }

            return Line == other.Line && Column == other.Column;
        }

        public override int GetHashCode()
        {
            // Equal positions always hash alike. Distinct positions can still collide, for example
            // when a column is 65536 or larger.
            return Line * 65536 + Column;
        }

        /// <summary>
        /// obj must be a non-null TextPosition; otherwise the as-cast leaves other null and the
        /// next line throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as TextPosition;
            
            if (Line != other.Line)
            {
                return Line - other.Line;
            }

            return Column - other.Column;
        }

        /// <summary>
        /// other is dereferenced without a check, so it must not be null.
        /// </summary>
        public bool Equals(TextPosition other)
        {
            return Line == other.Line && Column == other.Column;
        }

        /// <summary>
        /// The relational operators call left.CompareTo, so left must be non-null.
        /// </summary>
        public static bool operator >(TextPosition left, TextPosition right)
        {
            return left.CompareTo(right) > 0;
        }

        public static bool operator <(TextPosition left, TextPosition right)
        {
            return left.CompareTo(right) < 0;
        }

        public static bool operator >=(TextPosition left, TextPosition right)
        {
            return left.CompareTo(right) >= 0;
        }

        public static bool operator <=(TextPosition left, TextPosition right)
        {
            return left.CompareTo(right) <= 0;
        }

        public static bool operator ==(TextPosition left, TextPosition right)
        {
            // The reference check comes first, so two nulls compare equal before the null tests
            // run.
            if ((object)left == right)
            {
                return true;
            }

            if ((object)left == null)
            {
                return false;
            }

            if ((object)right == null)
            {
                return false;
            }

            return (left.Line == right.Line && left.Column == right.Column);
        }

        public static bool operator !=(TextPosition left, TextPosition right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Deletes length characters from start within a single line. For example, position (2,10)
        /// with start (2,4) and length 3 gives (2,7), while length 8 reaches past column 10 and
        /// gives (2,4).
        /// </summary>
        internal TextPosition AdjustForDelete(TextPosition start, int length)
        {
            if (start.Line != Line || start.Column >= Column)
            {
                return this;
            }

            if (start.Column + length >= Column)
            {
                return new TextPosition(Line, start.Column);
            }

            return new TextPosition(Line, Column - length);
        }

        /// <summary>
        /// Positions at or before start are unchanged, and positions inside the range up to end
        /// collapse onto start. Positions after end move up by the number of lines removed. For
        /// example, start (2,3) and end (2,7) move position (2,10) to (2,6).
        /// </summary>
        internal TextPosition AdjustForDelete(TextPosition start, TextPosition end)
        {
            if (start >= this)
            {
                return this;
            }

            if (this <= end)
            {
                return start;
            }

            int column, lineDelta;
            if (Line == end.Line)
            {
                int removed;
                if (start.Line != end.Line)
                {
                    removed = end.Column;
                }
                else
                {
                    removed = end.Column - start.Column;
                }
                column = Column - removed;
            }
            else
            {
                column = Column;
            }

            lineDelta = end.Line - start.Line;
            return new TextPosition(Line - lineDelta, column);
        }

        /// <summary>
        /// Recovers the inserted text by reading from start over the span GetPositionAfter gives
        /// for length, then applies the string overload.
        /// </summary>
        internal TextPosition AdjustForInsert(TextPosition start, int length, TextDocument document)
        {
            if (start > this)
            {
                return this;
            }

            var end = document.GetPositionAfter(start, length, false);
            var text = document.GetText(start, end, false);

            return AdjustForInsert(start, text);
        }

        internal TextPosition AdjustForInsert(TextPosition start, string text)
        {
            // A position equal to start is not skipped, so it is pushed to after the inserted
            // text.
            if (start > this)
            {
                return this;
            }

            // Counts newlines and remembers where the last one is, which determines both the line
            // shift and the length of the final inserted line.
            var searchFrom = 0;
            int lineCount = 0, lastNewline = -1;

            while (true)
            {
                var index = text.IndexOf('\n', searchFrom);
                if (index == -1)
                {
                    break;
                }
                searchFrom = index + 1;
                lineCount++;
                lastNewline = index;
            }

            // A position on a later line keeps its column and only moves down by the newline
            // count.
            if (start.Line != Line)
            {
                if (lineCount == 0)
                {
                    return this;
                }

                return new TextPosition(Line + lineCount, Column);
            }

            // For a single-line insert on the same line, the column grows by the text length. For
            // example, inserting "ab" at (1,2) moves (1,5) to (1,7).
            if (lineCount == 0)
            {
                return new TextPosition(Line, Column + text.Length);
            }

            {
                // The new column is the length of the text after the last newline plus the old
                // distance from start. For example, inserting "x\nyz" at (1,2) moves (1,5) to
                // (2,2+3) = (2,5).
                var tailLength = text.Length - lastNewline - 1;
                var columnOffset = Column - start.Column;

                return new TextPosition(Line + lineCount, tailLength + columnOffset);
            }
        }

        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
