using Ixlerio;
using WelreLio._xxxxxx_x_x_____x___x___x;
using WelreLio.__xx__x_xxx_x_x___x;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;

/// <summary>
/// An action that pastes the table theme.
/// </summary>
[__x__x________x_x__x__x("TableTheme.Paste")]
public class PasteTableThemeAction : TableThemeAction
{
	/// <inheritdoc />
	public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context)
	{
		return TableTheme?._xxx____xxx_x__xxxxx___x() != null;
	}

	/// <inheritdoc />
	public override void PerformAction()
	{
		TableTheme.__xxx__x__x___xxxxx____();
	}
}
