/*
 * When run, sends the context's Selection.Start and _xxx___x_xxxx_xxxxx_._xxxx_x_x_x_x_x_x__x____
 * to _xxx_xx___xxxxx_____x on _xx_x_x_xx____xxx_x____. Both predicates are inherited unchanged.
 * Only one string gets a suffix.
 */
using WelreLio._xxxx____xxx___x_x__x_;
using WelreLio._x_xx____xxx___xx_x_x___;
using WelreLio.__x_xx_xxx____x_x__x_;
using Ixlerio;
using WelreLio.__x___x_xxx____xxx___x_;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("NotesTable.JustifyTableRight")]
    public class JustifyTableRightCommand : __x__xxx_x_x_xx_x_xx____
    {
        public override string _x____xx___x___xxxx_xxx { get { return base._x____xx___x___xxxx_xxx + Decode("ÂîàñõÍÍ", ""); } }
        public override void __xxxxx_xxxxx_xxx__x_x(__xx_xxx_____xx___xxxxxx context, bool useContextCell)
        {
            // Whatever useContextCell carries, the position passed is the current selection start.
            context._xx_x_x_xx____xxx_x____._xxx_xx___xxxxx_____x(context._xx_x_x_xx____xxx_x____.Selection.Start, _xxx___x_xxxx_xxxxx_._xxxx_x_x_x_x_x_x__x____);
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
