/*
 * Holds two points, two timestamps, three object slots, two flags and two further typed fields,
 * and derives a point offset and an elapsed time from them. The copy constructor copies six fields
 * and the static clone method fills the other five, so only the static method copies every field.
 * Neither copies the two auto-properties. ToString builds its labels by passing literals through
 * the private Unscramble helper.
 */
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace WelreLio._x__x__xxx__xxxx_____xxx
{
    public class ___xx_xx____x__xxx_xxxx
    {
        #region Log properties
        public ____xxxx_x_xx_______x__x _x_x___x__xxx___xx_xx__;
        public __x__x_x_xxxx_x_xx_xx_x_ _xx__x_x_x__x___xx_x_xxx;
        public CoreFx.System.Drawing.PointF _x__x_xx_xxxxxxxx__x_x__;
        public CoreFx.System.Drawing.PointF _x__x_x_xx_x_xxxx___xx;
        public DateTime _x_x_xxxxxxx_x_x_x_x_xxx;
        public DateTime _x__x__xxxxx____x__x___x;
        public object _xx__x___xxxxxxxx__xxxx_;
        public object ____xxxx_xx_x_xxxx_xxxx;
        public object _xxx_x___x_x_____xxx_xxx;
        public bool _xx_x____xx_xx__xxx___x_;
        public bool ____x_____x_xxx___x_x__;

        public CoreFx.System.Drawing.PointF __x_xx___xxxx___x__x_xxx => _x__x_x_xx_x_xxxx___xx;
        /// <summary>
        /// Offset from the first point to the second, taken per axis as second minus first. With
        /// the first point at (2, 3) and the second at (7, 1), the result is (5, -2).
        /// </summary>
        public CoreFx.System.Drawing.PointF ______x__x__xx______xxx => new CoreFx.System.Drawing.PointF(_x__x_x_xx_x_xxxx___xx.X - _x__x_xx_xxxxxxxx__x_x__.X, _x__x_x_xx_x_xxxx___xx.Y - _x__x_xx_xxxxxxxx__x_x__.Y);
        /// <summary>
        /// Milliseconds from the first DateTime field to the second. The result is negative when
        /// the second is earlier, and 0 when both are default.
        /// </summary>
        public double ___x_xxxx_x__x__xx_xx_xx => _x__x__xxxxx____x__x___x.Subtract(_x_x_xxxxxxx_x_x_x_x_xxx).TotalMilliseconds;
        #region Log Clone
        public ___xx_xx____x__xxx_xxxx()
        {
        }
        /// <summary>
        /// Copies six of the eleven fields. Reference-typed fields end up pointing at the same
        /// objects as the source.
        /// </summary>
        public ___xx_xx____x__xxx_xxxx(___xx_xx____x__xxx_xxxx source)
        {
            // The type test is false for a null source, so a null argument gives an instance with
            // every field at its default.
            if (source is ___xx_xx____x__xxx_xxxx)
            {
                _x__x_xx_xxxxxxxx__x_x__ = source._x__x_xx_xxxxxxxx__x_x__;
                _xx__x___xxxxxxxx__xxxx_ = source._xx__x___xxxxxxxx__xxxx_;
                _x_x_xxxxxxx_x_x_x_x_xxx = source._x_x_xxxxxxx_x_x_x_x_xxx;
                _xx__x_x_x__x___xx_x_xxx = source._xx__x_x_x__x___xx_x_xxx;
                ____x_____x_xxx___x_x__ = source.____x_____x_xxx___x_x__;
                _x_x___x__xxx___xx_xx__ = source._x_x___x__xxx___xx_xx__;
            }
        }
        /// <summary>
        /// Reads source fields directly, so the source must be non-null. The bool and Dictionary
        /// auto-properties are left at their defaults.
        /// </summary>
        public static ___xx_xx____x__xxx_xxxx __x_xx_x___x_x_x__x_xxxx(___xx_xx____x__xxx_xxxx source)
        {
            ___xx_xx____x__xxx_xxxx clone;

            clone = new ___xx_xx____x__xxx_xxxx(source);

            // These five assignments are exactly the fields the copy constructor skips, so
            // together they cover all eleven fields.
            clone.____xxxx_xx_x_xxxx_xxxx = source.____xxxx_xx_x_xxxx_xxxx;
            clone._x__x__xxxxx____x__x___x = source._x__x__xxxxx____x__x___x;
            clone._xx_x____xx_xx__xxx___x_ = source._xx_x____xx_xx__xxx___x_;
            clone._x__x_x_xx_x_xxxx___xx = source._x__x_x_xx_x_xxxx___xx;
            clone._xxx_x___x_x_____xxx_xxx = source._xxx_x___x_x_____xxx_xxx;

            return clone;
        }
        #endregion
        #region Log Others Properties
        public bool _x_xxx_x_x__xx____xxx_xx { get; set; }
        public Dictionary<string, WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x_xx_x_x_x_xxx_> _xx____x____x_x_x_x_xx__ { get; set; }
        #endregion
        /// <summary>
        /// Each character is XOR-ed with a mask built from the sum of the key's first four
        /// characters plus seven times its position, taken modulo 255. Because % binds tighter than
        /// ^, the modulo applies to the mask alone. With a key sum of 300, position 0 uses mask 45
        /// and position 2 uses mask 59.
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

        public override string ToString()
        {
            string returnValue = null;
            // Joins labels with these values, in order: the second typed field, the runtime type
            // names of the first and second object fields (a fixed literal when null), the elapsed
            // milliseconds, the first flag, and the X and Y of the second point, then of the
            // first.
            returnValue = Unscramble("b\u0013\u000E\u000Bo|", "gkpõb") + _xx__x_x_x__x___xx_x_xxx.ToString() + Unscramble("b", "T¹`ÓÊ2¯O") + (_xx__x___xxxxxxxx__xxxx_ != null ? _xx__x___xxxxxxxx__xxxx_.GetType().ToString() : Unscramble("ùëÉÀ", "UåB\u001A#~")) + Unscramble("_", "") + (____xxxx_xx_x_xxxx_xxxx != null ? ____xxxx_xx_x_xxxx_xxxx.GetType().ToString() : Unscramble("\u0017õëâ", "")) + Unscramble("37\u000C\u0008", "") + ___x_xxxx_x__x__xx_xx_xx.ToString() + Unscramble("úç", "[î)M%") + _xx_x____xx_xx__xxx___x_.ToString() + Unscramble("éýúþ", "") + _x__x_x_xx_x_xxxx___xx.X.ToString() + Unscramble("Z", "{þÅ6\u0003\u007FZ") + _x__x_x_xx_x_xxxx___xx.Y.ToString() + Unscramble(".:3\u0003", "bùêÆÙ2â\u0084æ") + _x__x_xx_xxxxxxxx__x_x__.X.ToString() + Unscramble("¶", "K\u0018Uá\u008E8à^") + _x__x_xx_xxxxxxxx__x_x__.Y.ToString() + Unscramble("0", "n¿9\u0006ñVÙ¹ EúH\\¨\u009AÛ2H");
            return returnValue;
        }
        #endregion
    }
}
