using Ixlerio;
using WelreLio._xxxxxx_x_x_____x___x___x;
using WelreLio.Data.Notes.Blocks.Contents;
using WelreLio.__xx__x_xxx_x_x___x;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;

/// <summary>
/// An MVC action with the intent to split the active table into two smaller tables at the selection position.
/// </summary>
[__x__x________x_x__x__x("NotesTable.SplitTable")]
public class SplitTableAction : ___x_x_xxxx_xx_x_x_
{
	/// <inheritdoc />
	public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context)
	{
		return base.___x_xxxx_xxx_xxxxxxx___(context) && _xx_x_x__xx_xxx_x_x_;
	}

	/// <inheritdoc />
	public override void _x__xx_x_x__xx__xxx_x__(_xx__x_x__xxx___x_xxxxxx controller, bool useTarget)
	{
		controller.__x____x_____x_xx__x_x._x___xx_xx__x_____x__x_(controller.__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_);
	}
}
