/*
 * Keeps a signed counter per key, which flags step up or down by one. A key counts as active while
 * its counter is above zero.
 */
using System.Collections.Generic;

namespace Ixlerio.___xxx________xx_xxx___
{
    public class _xxxx__________x_x___x
    {
        private Dictionary<_x___x_xxxxxxxx_xxx__x_, int> _counts = new Dictionary<_x___x_xxxxxxxx_xxx__x_, int>();

        public void _xxxxx___x____xx______xx(_x___x_x_xxxxx______x_ flag)
        {
            if (!_counts.ContainsKey(flag.__xx__xx__xxxxxxx_xxx_xx))
            {
                _counts[flag.__xx__xx__xxxxxxx_xxx_xx] = 0;
            }
            Dictionary<_x___x_xxxxxxxx_xxx__x_, int> dictionary = _counts;
            _x___x_xxxxxxxx_xxx__x_ key = flag.__xx__xx__xxxxxxx_xxx_xx;
            // A missing key starts at 0. A true flag adds 1 and a false flag subtracts 1, so the
            // count can go negative.
            dictionary[key] += ((!flag.__xx_xxx__xx_xxx___x_x_x) ? (-1) : 1);
        }

        /// <summary>
        /// Keys that are absent, zero or negative all read as inactive.
        /// </summary>
        public bool ___x___xxx_x_xxxxx__x_x_(_x___x_xxxxxxxx_xxx__x_ kind)
        {
            if (_counts.ContainsKey(kind))
            {
                return _counts[kind] > 0;
            }
            return false;
        }

        public void ___xxx____xxx_x_xx__x()
        {
            _counts.Clear();
        }
    }
}
