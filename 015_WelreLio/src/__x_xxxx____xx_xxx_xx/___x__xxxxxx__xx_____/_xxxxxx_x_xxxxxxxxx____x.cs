/*
 * Sets the shared operation's mode value to 0, tagged with the key Attachment.MoveFileInOutBrain.
 */
namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____;

[___xx__xxxxx_xxxx_x___xx("Attachment.MoveFileInOutBrain")]
public class _xxxxxx_x_xxxxxxxxx____x : _x_xx__x___x_x_xxx_xx__x
{
	public _xxxxxx_x_xxxxxxxxx____x()
	{
		_xx_xx_x__xxx_x_x__xxx_x = (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxxxxx____xx__x_____x_)0;
	}
}
