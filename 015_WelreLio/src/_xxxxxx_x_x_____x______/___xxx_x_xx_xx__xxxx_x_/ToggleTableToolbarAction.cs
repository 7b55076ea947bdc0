using Ixlerio;
using WelreLio._xxxxxx_x_x_____x___x___x;
using WelreLio.Data.Notes.Blocks.Contents;
using WelreLio.__xx__x_xxx_x_x___x;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;

/// <summary>
/// An MVC action with the intent to toggle the table toolbar.
/// </summary>
[__x__x________x_x__x__x("NotesTable.ToggleTableToolbar")]
public class ToggleTableToolbarAction : ___x_x_xxxx_xx_x_x_
{
	/// <inheritdoc />
	public override void _x__xx_x_x__xx__xxx_x__(_xx__x_x__xxx___x_xxxxxx controller, bool useTarget)
	{
		controller._x_x__x__x__x_xxxx_xx___.___xxx__x_x_x_xx_xx___ = !controller._x_x__x__x__x_xxxx_xx___.___xxx__x_x_x_xx_xx___;
	}
}
