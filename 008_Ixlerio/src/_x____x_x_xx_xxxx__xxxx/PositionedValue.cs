/*
 * Immutable record tying a named value to a line and character position, plus a list of
 * integer-tagged splits; the constructor sets all fields.
 */
namespace Ixlerio._x____x_x_xx_xxxx__xxxx
{
    public class PositionedValue
    {
        public readonly int LineNumber;

        public readonly int CharacterNumber;

        public readonly object Value;

        public readonly string Name;

        /// <summary>
        /// Only the reference is readonly, and the constructor keeps the caller's list rather than
        /// a copy, so later changes to that list show through here.
        /// </summary>
        public readonly System.Collections.Generic.List<System.Tuple<int, __xx____x_x_xxxxxxxx>> Splits;

        public PositionedValue(int lineNumber, int characterNumber, object value, string name, System.Collections.Generic.List<System.Tuple<int, __xx____x_x_xxxxxxxx>> splits)
        {
            LineNumber = lineNumber;
            CharacterNumber = characterNumber;
            Value = value;
            Name = name;
            Splits = splits;
        }
    }
}
