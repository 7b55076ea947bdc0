/*
 * Holds a rectangle and a label id and passes them to the owner's drawing member when asked to
 * draw. The setup method rejects one specific id and passes each coordinate to an inherited
 * method. It then copies three values from the owner into inherited fields and stores the
 * rectangle, id and flag. The bounds property and the draw override only read back what setup
 * stored, so setup must run before drawing. A static counter, shared by all instances, is raised
 * once per constructed object.
 */
using CoreFx.System.Drawing;
using System;

namespace WelreLio._x__xx__xx_____x_x_xxxxx.__xx___xx_x_xxx_xxxx____
{
    public class ___xx___xx__x__x_x_x__x : _x___x_xx_xxxxxx_xxxxxxx
    {
        private WelreLio._x__xx__xx_____x_x_xxxxx._x______xxx_____x_xx_x_.__xx_x_xx_x__xxxx_xxx_x labelId;
        private bool drawFlag;
        public static int ____xxx_x_x_x_xx_x_;
        public RectangleF __x_xx_xx_xx_xxxx___x_
        {
            get;
            set;
        }

        public override RectangleF __x__x_________xxxxx_x_x
        {
            get
            {
                return __x_xx_xx_xx_xxxx___x_;
            }
        }

        public override void _xx_x______xx__x___x_x__()
        {
            _xxx__xxx_xx_x_xxxx___x_.______xx_x_x_x__xx_x_xxx.__x____x___x_____xxxx_xx(this);
        }

        public ___xx___xx__x__x_x_x__x() : base()
        {
            ____xxx_x_x_x_xx_x_ += 1;
        }

        public void _xx___x_x___xx_xx__x_xx(____xx_x_xxxx____xxxxx_x owner, WelreLio._x__xx__xx_____x_x_xxxxx._x______xxx_____x_xx_x_.__xx_x_xx_x__xxxx_xxx_x id, RectangleF rectangle, bool flag)
        {
            // Only the single id equal to this static member is rejected, and the check runs
            // before any state is touched.
            if (id.Equals((object)WelreLio._x__xx__xx_____x_x_xxxxx._x______xxx_____x_xx_x_.__xx_x_xx_x__xxxx_xxx_x.___x_x_xx_x_x___x_x_x_x))
            {
                throw new ArgumentException(Decode("", "ÜLèËöÉS"));
            }
            ____x_xxxxx_xxx_x_xxx__(Decode("", ""), rectangle.X);
            ____x_xxxxx_xxx_x_xxx__(Decode("ÂÒÝ±\u00AD½½\u008D\u008DÁ¯", ""), rectangle.Y);
            ____x_xxxxx_xxx_x_xxx__(Decode("", "¨\u008Dwé|ÄOäÂË"), rectangle.Width);
            ____x_xxxxx_xxx_x_xxx__(Decode("", ""), rectangle.Height);
            _x_xxxxx__xx_x__xxx_x__ = owner;
            __x_xx_xx_xx_xxxx___x_ = rectangle;
            _x_xx_xx_x_xx___xx__x__x = owner._x_xx__xxxx_xx_xx_____;
            __x_xx__xxxx____xxxxx_xx = owner.___x__x_x____x_xx___x__;
            __xxxxxx_xxx______x_x_x_ = owner.__x_xxx_x_xxxxx_x____;
            labelId = id;
            drawFlag = flag;
        }

        public override void __x_x__x_xxx_x___xxx__xx()
        {
            // Dividing by 255.0f turns the stored value into a fraction, so 255 becomes 1 and 51
            // becomes 0.2.
            _x_xxxxx__xx_x__xxx_x__._xx____x_xxxx____x___.__x_xx_x___x__xx_xxxx_x_(labelId, __x_xx_xx_xx_xxxx___x_, __x_xx__xxxx____xxxxx_xx.___xx_______x_x_x_xxxx_x / 255.0f, drawFlag);
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Because % binds tighter than ^, each char is XORed with (seed + 7 * index) %
                // 255; with a seed of 100, index 2 uses 114.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
