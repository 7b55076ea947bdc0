/*
 * Combines a base float with an optional list of floats whose sum is added to it; a missing list
 * counts as zero, so base 10 with values 2 and 3 gives 15.
 */
using System.Collections.Generic;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    /// <summary>
    /// The flag is fixed at construction, while the base value and the list can be replaced later.
    /// </summary>
    public class _xxx__xxxx_xx_xxx___x__
    {
        public float ___xxxx__x___x_x_x_x__x_;
        public _x_x_____x__xxxx__x__xx ____x__x___x____x_xx__xx;
        public readonly bool __x_xx_____x___xx_xx___x;

        public float _x___xx___xxxx__x___xx_;
        public float _x_____xx_x_x_xx__x_x { get { if(____x__x___x____x_xx__xx!=null) return ____x__x___x____x_xx__xx._xx_xxxx______x_x___xx; else return 0; } }
        public float __xxx_x____xx__x___x__ { get => ___xxxx__x___x_x_x_x__x_ + _x_____xx_x_x_xx__x_x; }
        public _xxx__xxxx_xx_xxx___x__(float _x___x_xxxx_xx_x_x_x_xx_, _x_x_____x__xxxx__x__xx _____x_x_xx_____xxx_xx_, bool _xxxx___xx_xx_x__xx___x_)
        {
            ___xxxx__x___x_x_x_x__x_ = _x___x_xxxx_xx_x_x_x_xx_;
            ____x__x___x____x_xx__xx = _____x_x_xx_____xxx_xx_;
            __x_xx_____x___xx_xx___x = _xxxx___xx_xx_x__xx___x_;
        }
    }
    public class _x_x_____x__xxxx__x__xx
    {
        List<float> values;
        public _x_x_____x__xxxx__x__xx() { values = new List<float>(); }
        /// <summary>
        /// Summed again on every read, so the cost grows with the count; an empty list gives 0.
        /// </summary>
        public float _xx_xxxx______x_x___xx { get { float sum = 0; foreach (float value in values) { sum += value; } return sum; } }
        public int _x_x______xx_xx_____x___ => values.Count;
        public void ___xxxxxxxxx___x____xx(float ____x__x_x_xx_____xxx_) { values.Add(____x__x_x_xx_____xxx_); }
        /// <summary>
        /// Throws for an index outside 0 to count minus 1.
        /// </summary>
        internal float _xxx_xxx__xxxxxxxxxxx_x_(int index) => values[index];
    }
}
