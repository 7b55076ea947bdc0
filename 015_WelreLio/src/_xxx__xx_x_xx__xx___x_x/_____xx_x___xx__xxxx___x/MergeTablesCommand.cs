/*
 * Command "NotesTable.MergeTables" bases both of its checks on one query that also yields two
 * index lists, and its run calls one method on a window member.
 */
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_._xxx____x_x_xx_____xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.MergeTables")]
	public class MergeTablesCommand : _x_x____x_x_xx_xx___xxx_
	{
		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x commandArgs)
		{
			System.Collections.Generic.List<int> firstIndices;
			System.Collections.Generic.List<int> secondIndices;
			// The two index lists from the out parameters are discarded; only the bool result
			// decides the check.
			return _______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx._xxxx__x_x_xxx_xx_x____x(out firstIndices, out secondIndices);
		}

		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x commandArgs)
		{
			// The second check reuses the first, so it passes only when the query succeeds and the
			// static flag is also set.
			if (_xx_x_xxxx__x__x___x_xxx(commandArgs))
			{
				return _______xxxx____x_xxx____._xxxx_xx__x__x__x_x__xx;
			}
			return false;
		}

		public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx window, bool fromContextMenu)
		{
			window._x__x___x___xx_xx_xx_._________xx_x___x____xx();
		}
	}
}
