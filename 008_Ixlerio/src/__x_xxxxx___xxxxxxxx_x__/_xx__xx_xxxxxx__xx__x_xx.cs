/*
 * Keeps a signed count per key, raising it by one or lowering it by one for each change, and
 * reports a key as active while its count is above zero.
 */
using System.Collections.Generic;
using _x_xxx__xx_xx_xxxx__;
using _xxxxx_xx_x__x_x__xxxx;
using _x__x__x_x___x_x____x___;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
	public class _xx__xx_xxxxxx__xx__x_xx
	{
		Dictionary<__x_xx__xx__xxxxxxx__xx, int> counts =
			new Dictionary<__x_xx__xx__xxxxxxx__xx, int>();

		public _xx__xx_xxxxxx__xx__x_xx()
		{ }

		public void _x_xxx_x_xxx_xxx__x__(_x___xx_x__xxxx_xx____x_ change)
		{
			// A key seen for the first time starts at 0. Removals can drive its count negative;
			// for example, two removals then one addition leave -1, which still reads as inactive.
			if (!counts.ContainsKey(change.__xx_xx_xx_x_x__x__x____))
			{
				counts[change.__xx_xx_xx_x_x__x__x____] = 0;
			}
			counts[change.__xx_xx_xx_x_x__x__x____] +=
				(change._x_xx__xx_xx__x_xxx_x ? 1 : -1);
		}

		public bool ___xxx___x____xx__xx_(__x_xx__xx__xxxxxxx__xx key)
		{
			return counts.ContainsKey(key) &&
				   counts[key] > 0;
		}

		public void _x_x___x_x_x_x_x___xxx_()
		{
			counts.Clear();
		}
	}
}
