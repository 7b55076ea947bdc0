/*
 * Records one undoable text edit (a removal, an insertion, a whole-text snapshot or a replacement)
 * together with the selection state saved alongside it. Each instance is built by one of the four
 * static factories, which call the private constructor. After lines are added or removed,
 * ShiftFrom moves the edit's position and saved selection points by a line offset. IsWithin tests
 * whether the edit's position lies in a range.
 */
using System.Buffers;
using System.Linq;

namespace Ixlerio.___xxx________xx_xxx___
{
    public class TextEditAction
    {
        public readonly TextEditActionKind Kind;

        public readonly string Text;

        /// <summary>
        /// Holds the character count for removals and is 0 for every other kind.
        /// </summary>
        public readonly int Length;

        /// <summary>
        /// Set only by CreateSnapshot and CreateReplace, through an object initializer after
        /// construction, and null otherwise.
        /// </summary>
        internal string Content;

        /// <summary>
        /// Null for snapshot and replace actions; only ShiftFrom changes it after construction.
        /// </summary>
        public _xx_x_____xxxx_x_____xx_ Position { get; private set; }

        public SavedSelectionState State { get; set; }

        public static TextEditAction CreateRemove(
            _xx_x_____xxxx_x_____xx_ position,
            int count,
            SavedSelectionState style)
        {
            return new TextEditAction(TextEditActionKind.__xxxxxx______x_x_x_xxx_,
                position, 
                null, 
                count,
                style);
        }

        public static TextEditAction CreateInsert(
            _xx_x_____xxxx_x_____xx_ position,
            string text,
            SavedSelectionState style)
        {
            return new TextEditAction(TextEditActionKind._x_x__x_xx____xx_x__x___, 
                position, 
                text, 
                0, 
                style);
        }

        /// <summary>
        /// The text goes into Content rather than Text, and Position stays null, so IsWithin
        /// returns false and ShiftFrom adjusts only the selection.
        /// </summary>
        public static TextEditAction CreateSnapshot(
            SavedSelectionState style,
            string text)
        {
            return new TextEditAction(
                TextEditActionKind.__x____x__x_x_x__xx___xx, null, null, 0, style)
            {
                Content = text
            };
        }

        public static TextEditAction CreateReplace(
            SavedSelectionState style,
            string text)
        {
            return new TextEditAction(
                TextEditActionKind._x__x_x_x___x__x_x_x_xx_, null, null, 0, style)
            {
                Content = text
            };
        }

        TextEditAction(TextEditActionKind kind,
                                _xx_x_____xxxx_x_____xx_ position,
                                string text,
                                int count,
                                SavedSelectionState style)
        {
            Kind = kind;
            Position = position;
            Text = text;
            Length = count;
            State = style;
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters; for example, seed 100 at index 2 gives 114. Running the result through
        /// again with the same key restores the source.
        /// </summary>
        private static string UnscrambleText(string source, string key)
        {
            char[] chars = source.ToCharArray();

            // The int sum is cast to char, so it keeps only its low 16 bits.
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);

            for (int i = 0; i <
                chars.Length; i++)
            {
                chars[i] = (char)(
                    chars[i] ^
                    (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public bool ShiftFrom(_xx_x_____xxxx_x_____xx_ from, int lineDelta)
        {
            var positionShifted = false;
            if (Position != null)
                if (Position >= from)
                {
                    Position = new _xx_x_____xxxx_x_____xx_(Position.Line + lineDelta, Position.Column);
                    positionShifted = true;
                }
            // Works on a copy so the existing State is never mutated, and builds a new one only if
            // a point moved.
            var builder = new SavedSelectionStateBuilder();
            bool styleShifted = false;
            builder.CopyFrom(State);
            if (builder.Caret >= from)
            {
                builder.Caret = new _xx_x_____xxxx_x_____xx_(builder.Caret.Line + lineDelta, builder.Caret.Column);
                styleShifted = true;
            }
            if (builder.SelectionStart >= from)
            {
                builder.SelectionStart = new _xx_x_____xxxx_x_____xx_(builder.SelectionStart.Line + lineDelta, builder.SelectionStart.Column);
                styleShifted = true;
            }
            if (builder.SelectionEnd >= from)
            {
                builder.SelectionEnd = new _xx_x_____xxxx_x_____xx_(builder.SelectionEnd.Line + lineDelta, builder.SelectionEnd.Column);
                styleShifted = true;
            }
            if (styleShifted)
            {
                State = new SavedSelectionState(builder);
            }
            return positionShifted || styleShifted;
        }

        /// <summary>
        /// Both bounds are inclusive.
        /// </summary>
        public bool IsWithin(_xx_x_____xxxx_x_____xx_ start, _xx_x_____xxxx_x_____xx_ end)
        {
            if (Position == null)
            {
                return false;
            }
            return Position >= start && Position <= end;
        }

        public override string ToString()
        {
            return $"{Kind}" + UnscrambleText("2Y\0", "\u0088Î\u000F«zþÒQ") +
                $"{Position}" + UnscrambleText("'ZpdW\u0010", "") +
                $"{Text}" + UnscrambleText("", "") +
                $"{Length}" + UnscrambleText("", "þI7±") + Content;
        }
    }
}
