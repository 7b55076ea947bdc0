/*
 * Represents a rectangular area that is configured in one call and drawn later through the stored
 * context. The build method checks the mode and reports each rectangle component to a base-class
 * method. It then caches the context, the rectangle, three values read from the context, the mode
 * and the flag. The draw override reads only that cache, so build must run before draw. A static
 * counter records how many instances have been constructed.
 */
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using System;
using WelreLio._x__x__xxx__xxxx_____xxx;
using WelreLio._x__x__xxx__xxxx_____xxx._xxxxxxx_x_xxxx___x_x_x_;


namespace WelreLio._x__x__xxx__xxxx_____xxx._xx_x_xx_xxxx___x__x____
{
    /// <summary>
    /// logArea
    /// </summary>
    public class LogArea : _x__xx_x__xx__xxxxxx__xx
    {
        #region Param
        /// <summary>
        /// Both are set by the build method and passed unchanged to the draw call.
        /// </summary>
        private __xxx_____x_x__xx___x_x areaMode;
        private bool areaFlag;
        #endregion
        #region Clone Info
        /// <summary>
        /// Written by the build method; the bounds override below returns it as-is.
        /// </summary>
        public CoreFx.System.Drawing.RectangleF _x_x___xx_x__xxx_xx_x_xx { get; set; }
        #endregion
        /// <summary>
        /// Get The Area
        /// </summary>
        public override CoreFx.System.Drawing.RectangleF _x_x_x_x_x__xx__x___x_x => _x_x___xx_x__xxx_xx_x_xx;
        public override void _xxx__x_x__xx_x__xxx__()
        {
            __x_________xxxx_xx___x_.__x__x__x_x_x___x__x.___x__xx__xx_xxx_x___xx_(this);
        }

        #region Static Type
        /// <summary>
        /// Shared by all instances and incremented in every constructor call; nothing here
        /// decrements it.
        /// </summary>
        public static int _xx_xxx_xxxxxxx___x_xxx_;
        #endregion
        #region Constructor
        public LogArea()
        {
            _xx_xxx_xxxxxxx___x_xxx_++;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Build Area
        /// </summary>
        /// <param name="context"></param>
        /// <param name="mode"></param>
        /// <param name="area"></param>
        /// <param name="flag"></param>
        public void _x__x__xx_x_xx_xxxxxx_xx(___xx__x__xx___x__x___ context, WelreLio._x__x__xxx__xxxx_____xxx._xxxxxxx_x_xxxx___x_x_x_.__xxx_____x_x__xx___x_x mode, CoreFx.System.Drawing.RectangleF area, bool flag)
        {
            // This mode value is rejected before any field is written, so a rejected call leaves
            // the earlier configuration in place.
            if (mode == __xxx_____x_x__xx___x_x._x_x_xxx___xxxx__xx_x__) {
                throw new System.ArgumentException(Unscramble("miS]jrnzr}ytn|ro", "Ä²á\u0081®ë¿l"));
            }
            // Each component goes to the base method with its own label, in the order X, Y, Width,
            // Height, before any state is stored.
            _xx_x____xx_x_x_x__x_xx(Unscramble("WA\\R7d\t©\u007F¨B¡z¥¹)åK\u0019ÝÀ~+²\u0004\u0094é¯Ôä", "æµ\u0088\u0097®-[9Äì´`¨"), area.X);

            _xx_x____xx_x_x_x__x_xx(Unscramble("THWO#'7;;K5", "\u0088\rQ?E\u00943\u009B¶~\t¿'"), area.Y);

            _xx_x____xx_x_x_x__x_xx(Unscramble("UKVH\"$64:H:\u001D\u001Föá", "Ïè_\u000FG\u0088@{\u001441Ïm"), area.Width);

            _xx_x____xx_x_x_x__x_xx(Unscramble("ÿÐðâìÉØ.Ýf«Ô²Æð¨Ó¦i¸\u001FíßûÈê¨àU\u0088q¼Y\u009B\u009EçÎ\u0098¿h<s·ö\u0093gâú$æ", "ÖÇ˘¼¬Ë÷"), area.Height);
            #region Info
            // The context and the three values taken from it are what the draw override below
            // reads.
            _xx_x___x_____x_x__xxx_ = context;
            _x_x___xx_x__xxx_xx_x_xx = area;
            _xx_x___xxxxx_xxx_____xx = context.___xxxxx_x__xxxx_x_____;
            __x___x__xx_____x_x____x = context.__x_x__xx_x_x___x___xxxx;
            _____x___x___xx_xxxx___x = context._xx____xxxxx_____xxxx_xx;
            areaMode = mode;
            areaFlag = flag;
            #endregion
        }
        /// <summary>
        /// Draw Area
        /// </summary>
        public override void _x___xx___xxx_xx__x____x()
        {
            // The base value is scaled by 1/255, so 255 gives 1.0 and 128 gives about 0.502. The
            // mode, rectangle and flag are passed exactly as stored.
            _xx_x___x_____x_x__xxx_.____x_x_x_xx_x___x_xx_xx.___xx_x_xxxx_xx_xxx_xx_x(areaMode, _x_x___xx_x__xxx_xx_x_xx, __x___x__xx_____x_x____x._x___x_xxx____x_x___xxxx / 255f, areaFlag);
        }

        #endregion

        /// <summary>
        /// Same helper as in the log record: XOR with a mask that depends on the key and steps by
        /// seven per position, modulo 255.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            var s = text.ToCharArray();
            for (int t = 0; t < s.Length; t++)
            {
                s[t] = (char)(s[t] ^ (e + t * 7) % 255);
            }
            return new string(s);
        }
    }
}
