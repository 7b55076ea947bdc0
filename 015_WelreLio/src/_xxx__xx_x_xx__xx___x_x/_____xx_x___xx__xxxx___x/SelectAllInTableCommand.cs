/*
 * Command "NotesTable.SelectAllInTable" selects a block of cells in the table found from the
 * current position. Both checks give the same answer: a member must be set, its flag must be true,
 * and _x__xx__xxx__x___xx__x_ must be true.
 */
using Ixlerio;
using Ixlerio._x______xx__xxxxxxx_xxx;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_._x___xx_xx_xxx_____x____;
using WelreLio._xxx______xxxxx_xx__xxx_._xxx____x_x_xx_____xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.SelectAllInTable")]
	public class SelectAllInTableCommand : _x_x____x_x_xx_xx___xxx_
	{
		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x commandArgs)
		{
			return _x_xx_xx_x_x__x_x______ != null && _x_xx_xx_x_x__x_x______._x__x_xxxxx_x_x__xxxxx__ && _x__xx__xxx__x___xx__x_;
		}

		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x commandArgs)
		{
			return _xx_x_xxxx__x__x___x_xxx(commandArgs);
		}

		public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx window, bool fromContextMenu)
		{
			Ixlerio._x______xx__xxxxxxx_xxx.__x__xx_xx_x__x__xxxxxxx table = _______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx._xxxxx__xx_x___xxx____(_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_);
			// Start is taken from the cell at (1, 0); because the first index begins at 1, index 0
			// is left out of the block.
			Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x start = table._x_xx_x_xxxx_x___xxx_xx_(1, 0)._xxxx_xx___x_x__x___xx__;
			// End is taken from the cell at (__xxx_x___x__x_x__xx - 2, __x____xx_xxx__xxx___xx -
			// 1). With counts 5 and 3 that cell is (3, 2), so the block spans first indices 1–3
			// and second indices 0–2. This reads a different property of its cell than start does.
			Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x end = table._x_xx_x_xxxx_x___xxx_xx_(table.__xxx_x___x__x_x__xx - 2, table.__x____xx_xxx__xxx___xx - 1).___x_xx_x_xxxx___xxxxxxx;
			// The two corners are passed together with true as the third argument.
			_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx._xx_xx__xxxxx_____x__x_(start, end, true);
		}
	}
}
