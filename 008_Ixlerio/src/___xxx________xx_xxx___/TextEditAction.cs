using System.Buffers;
using System.Linq;

namespace Ixlerio.___xxx________xx_xxx___
{
    public class TextEditAction
    {
        public readonly TextEditActionKind ____xx_x__x_xxxxx___xx;

        public readonly string _xx__xxxx_xx_x_x_______;

        public readonly int _x_xxxxx_xx________x__;

        internal string _x_x___xx__x_x_xx_x_____;

        public _xx_x_____xxxx_x_____xx_ Position { get; private set; }

        public SavedSelectionState __x_x__x__xx__xxx_x_____ { get; set; }

        public static TextEditAction _xxxx_x_x______x_xxxx_xx(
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

        public static TextEditAction _x_xx__xxx______x___x_xx(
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

        public static TextEditAction __xxx__x_xx__x__xxxxxxx_(
            SavedSelectionState style,
            string text)
        {
            return new TextEditAction(
                TextEditActionKind.__x____x__x_x_x__xx___xx, null, null, 0, style)
            {
                _x_x___xx__x_x_xx_x_____ = text
            };
        }

        public static TextEditAction _x_x__xxx_____xxxxxx(
            SavedSelectionState style,
            string text)
        {
            return new TextEditAction(
                TextEditActionKind._x__x_x_x___x__x_x_x_xx_, null, null, 0, style)
            {
                _x_x___xx__x_x_xx_x_____ = text
            };
        }

        TextEditAction(TextEditActionKind kind,
                                _xx_x_____xxxx_x_____xx_ position,
                                string text,
                                int count,
                                SavedSelectionState style)
        {
            ____xx_x__x_xxxxx___xx = kind;
            Position = position;
            _xx__xxxx_xx_x_x_______ = text;
            _x_xxxxx_xx________x__ = count;
            __x_x__x__xx__xxx_x_____ = style;
        }

        private static string UnscrambleText(string source, string key)
        {
            char[] chars = source.ToCharArray();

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

        public bool ___x______x__x__xxx__x_(_xx_x_____xxxx_x_____xx_ from, int lineDelta)
        {
            var positionShifted = false;
            if (Position != null)
                if (Position >= from)
                {
                    Position = new _xx_x_____xxxx_x_____xx_(Position.Line + lineDelta, Position.Column);
                    positionShifted = true;
                }
            var builder = new SavedSelectionStateBuilder();
            bool styleShifted = false;
            builder.__x_x__xxxx__x___xx__xx_(__x_x__x__xx__xxx_x_____);
            if (builder.__x__xxxx_x_x_xxxx_x >= from)
            {
                builder.__x__xxxx_x_x_xxxx_x = new _xx_x_____xxxx_x_____xx_(builder.__x__xxxx_x_x_xxxx_x.Line + lineDelta, builder.__x__xxxx_x_x_xxxx_x.Column);
                styleShifted = true;
            }
            if (builder._x__xxxx_x_x__xxxx__x_x_ >= from)
            {
                builder._x__xxxx_x_x__xxxx__x_x_ = new _xx_x_____xxxx_x_____xx_(builder._x__xxxx_x_x__xxxx__x_x_.Line + lineDelta, builder._x__xxxx_x_x__xxxx__x_x_.Column);
                styleShifted = true;
            }
            if (builder._xxx__x__xx___x_x__x__xx >= from)
            {
                builder._xxx__x__xx___x_x__x__xx = new _xx_x_____xxxx_x_____xx_(builder._xxx__x__xx___x_x__x__xx.Line + lineDelta, builder._xxx__x__xx___x_x__x__xx.Column);
                styleShifted = true;
            }
            if (styleShifted)
            {
                __x_x__x__xx__xxx_x_____ = new SavedSelectionState(builder);
            }
            return positionShifted || styleShifted;
        }

        public bool _x_xx__x____x___xx_xx_x_(_xx_x_____xxxx_x_____xx_ start, _xx_x_____xxxx_x_____xx_ end)
        {
            if (Position == null)
            {
                return false;
            }
            return Position >= start && Position <= end;
        }

        public override string ToString()
        {
            return $"{____xx_x__x_xxxxx___xx}" + UnscrambleText("2Y\0", "\u0088Î\u000F«zþÒQ") +
                $"{Position}" + UnscrambleText("'ZpdW\u0010", "") +
                $"{_xx__xxxx_xx_x_x_______}" + UnscrambleText("", "") +
                $"{_x_xxxxx_xx________x__}" + UnscrambleText("", "þI7±") + _x_x___xx__x_x_xx_x_____;
        }
    }
}
