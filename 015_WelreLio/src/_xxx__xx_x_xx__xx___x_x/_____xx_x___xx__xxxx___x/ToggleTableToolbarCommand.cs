/*
 * Command "NotesTable.ToggleTableToolbar" flips one bool on a window member, so running it twice
 * restores the original value; its checks are inherited unchanged.
 */
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_._xxx____x_x_xx_____xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.ToggleTableToolbar")]
	public class ToggleTableToolbarCommand : _x_x____x_x_xx_xx___xxx_
	{
		public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx window, bool fromContextMenu)
		{
			window.__xxx_x__xxxx__x_xxx__x_.__x__xx__xx___x_x_xxxxxx = !window.__xxx_x__xxxx__x_xxx__x_.__x__xx__xx___x_x_xxxxxx;
		}
	}
}
