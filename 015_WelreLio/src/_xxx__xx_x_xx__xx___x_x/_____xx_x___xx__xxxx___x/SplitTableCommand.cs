/*
 * Command "NotesTable.SplitTable" runs one window member method on the window's current value.
 */
using WelreLio._xxx______xxxxx_xx__xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.SplitTable")]
	public class SplitTableCommand : _x_x____x_x_xx_xx___xxx_
	{
		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x commandArgs)
		{
			// The base check and _x__xx__xxx__x___xx__x_ must both hold, and the flag is read only
			// if the base check passes.
			if (base.___x_x_x_xxx_xx_x_x__xx_(commandArgs))
			{
				return _x__xx__xxx__x___xx__x_;
			}
			return false;
		}

		public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx window, bool fromContextMenu)
		{
			window._x__x___x___xx_xx_xx_._x_xx__x___x_x___x_x_x_x(window._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_);
		}
	}
}
