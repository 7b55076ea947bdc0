/*
 * When run, hands ______x_x____xx__x_x__xx on the context's _xx_x_x_xx____xxx_x____ a position
 * along with _xxx___x_xxxx_xxxxx_._xxxx_x_x_x_x_x_x__x____. The position is Selection.Start. It is
 * replaced by __x_x_x_x___xxxx__xx___ of _xx_xxx__x_xx_xx_x_x____ when the caller sets
 * useContextCell and that field is non-null. When set, the field also decides both predicates,
 * with the first returning the inverse of its _xx_x_x______________xx_.
 */
using WelreLio._xxxx____xxx___x_x__x_;
using WelreLio._x_xx____xxx___xx_x_x___;
using WelreLio.__x_xx_xxx____x_x__x_;
using Ixlerio;
using WelreLio.__x___x_xxx____xxx___x_;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("NotesTable.JustifyRowRight")]
    public class JustifyRowRightCommand : __x__xxx_x_x_xx_x_xx____
    {
        /// <summary>
        /// Falls back to the plain base string when _xx_xxx__x_xx_xx_x_x____ is null; otherwise
        /// appends the result of Decode.
        /// </summary>
        public override string _x_xxx__x__xxx___xx_x__ { get { if (_xx_xxx__x_xx_xx_x_x____ == null) { return base._x_xxx__x__xxx___xx_x__; } return base._x_xxx__x__xxx___xx_x__ + Decode("ôÔª¯»·\u0087", ""); } }
        public override string _x____xx___x___xxxx_xxx { get { return base._x____xx___x___xxxx_xxx + Decode("fB\\])))", ""); } }
        public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx target) { if (_xx_xxx__x_xx_xx_x_x____ != null) { return !_xx_xxx__x_xx_xx_x_x____._xx_x_x______________xx_; } return base._x_xx___xx_xxxx_x_xx(target); }
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx target) { return _xx_xxx__x_xx_xx_x_x____ != null || base.__xxxx_xxx__x__xxx____x_(target) && __x__x__xx_______x_x; }

        public override void __xxxxx_xxxxx_xxx__x_x(__xx_xxx_____xx___xxxxxx context, bool useContextCell)
        {
            ___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ cell = context._xx_x_x_xx____xxx_x____.Selection.Start;
            // Only a non-null field replaces the default; its __x_x_x_x___xxxx__xx___ then becomes
            // the position passed below.
            if (useContextCell && _xx_xxx__x_xx_xx_x_x____ != null)
                cell = _xx_xxx__x_xx_xx_x_x____.__x_x_x_x___xxxx__xx___;
            context._xx_x_x_xx____xxx_x____.______x_x____xx__x_x__xx(cell, _xxx___x_xxxx_xxxxx_._xxxx_x_x_x_x_x_x__x____);
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
