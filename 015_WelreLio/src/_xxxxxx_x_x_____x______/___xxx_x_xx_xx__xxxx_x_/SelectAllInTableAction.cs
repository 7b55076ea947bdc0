/*
 * Selects a range of cells in a table. It looks up the table at the current position, takes a
 * start position from one cell and an end position from another, and passes both to a selection
 * call. The action is available and executable under the same condition.
 */
using Ixlerio;
using WelreLio.__x_x_x_x____x__xx_xx;
using WelreLio._xxxxxx_x_x_____x___x___x;
using WelreLio.Data;
using WelreLio.Data.Notes.Blocks;
using WelreLio.Data.Notes.Blocks.Contents;
using WelreLio.__xx__x_xxx_x_x___x;
using WelreLio.__xx_xxx__x____xxxx_x_x__x;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;

/// <summary>
/// An <see cref="___x_x_xxxx_xx_x_x_"/> to select all cells in the active table.
/// </summary>
[__x__x________x_x__x__x("NotesTable.SelectAllInTable")]
public class SelectAllInTableAction : ___x_x_xxxx_xx_x_x_
{
	/// <inheritdoc />
	public override bool ___x__x_x___xxx__xxx_x__(____x__x_xx_x____xxx___x context)
	{
		// All three must hold: _xx_x_xx_____xxx___xx__x is non-null, its _xx__x_xx__x_x_x_xxxx_
		// flag is true, and _xx_x_x__xx_xxx_x_x_ is true.
		return _xx_x_xx_____xxx___xx__x != null && _xx_x_xx_____xxx___xx__x._xx__x_xx__x_x_x_xxxx_ && _xx_x_x__xx_xxx_x_x_;
	}

	/// <inheritdoc />
	public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context)
	{
		return ___x__x_x___xxx__xxx_x__(context);
	}

	/// <inheritdoc />
	public override void _x__xx_x_x__xx__xxx_x__(_xx__x_x__xxx___x_xxxxxx controller, bool useTarget)
	{
		Ixlerio._xxxxxx_xxxxx_xx_xx.___x_______x__x_x_xxxx__ table = __xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx.____xxx_xx_xx___xxx____x(__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx);
		Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ start = table._x__x__xx_____xx_x__x_x_(1, 0).__xx_x_____xxxx__xx_xxx_;
		// The end cell sits at count minus 2 on the first index and count minus 1 on the second;
		// with counts 5 and 3, the range runs from cell (1, 0) to cell (3, 2).
		Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ end = table._x__x__xx_____xx_x__x_x_(table._xx_xx_xxx_x____x__xxxx - 2, table._x_x_xxxx__x__xxx______x - 1)._xxxx_x____xxxx___xx_xx;
		__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx.____xxx__xx__xx___x__xxx(start, end, true);
	}
}
