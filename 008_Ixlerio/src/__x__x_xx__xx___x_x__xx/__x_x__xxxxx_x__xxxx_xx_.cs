/*
 * Keeps a running tally for each key taken from the items it is given. Each item adds one or
 * subtracts one, depending on its flag. A key counts as present only while its tally is above
 * zero.
 */
using System.Collections.Generic;

namespace Ixlerio.__x__x_xx__xx___x_x__xx
{
    public class __x_x__xxxxx_x__xxxx_xx_
    {
        private Dictionary<_x_x___xx_xx___xx___x, int> counts = new Dictionary<_x_x___xx_xx___xx___x, int>();

        public void ___x___xxxxxxxxx__xxxx__(_xx__xxx_x_x__xx__x___xx item)
        {
            if (!counts.ContainsKey(item._x_x_xx_xxxx_x_xxx_xx_xx))
            {
                counts[item._x_x_xx_xxxx_x_xxx_xx_xx] = 0;
            }

            _x_x___xx_xx___xx___x key = item._x_x_xx_xxxx_x_xxx_xx_xx;
            // The tally can go below zero. For example, two subtractions on a new key leave it at
            // -2, so three additions are then needed before the key reads as present.
            counts[key] = counts[key] + (item._x_x_x__x__x___x_x_xxx__ ? 1 : -1);
        }

        public bool _xxx_x__xx____xx_x__x__(_x_x___xx_xx___xx___x key)
        {
            return counts.ContainsKey(key) && counts[key] > 0;
        }

        public void ____xx_____xx___xx_x__x()
        {
            counts.Clear();
        }
    }
}
