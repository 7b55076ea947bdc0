using Ixlerio;
using WelreLio._xxxxxx_x_x_____x___x___x;
using WelreLio.__xx__x_xxx_x_x___x;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;

/// <summary>
/// An action that copies the table theme.
/// </summary>
[__x__x________x_x__x__x("TableTheme.Copy")]
public class CopyTableThemeAction : TableThemeAction
{
	/// <inheritdoc />
	public override void PerformAction()
	{
		TableTheme.__x_x______x___x_x____xx();
	}
}
