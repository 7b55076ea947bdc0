/*
 * Defines the action tagged "NotesTable.ToggleTableToolbar". Each run flips a boolean on the
 * view's ____xx_xx_xxx__xxx___xx_, and the useCurrentRow argument is ignored.
 */
using WelreLio.___xx_____xxx_xx__xx__.__x___x__x___;
using Ixlerio.___x_______x_xxx_x__x____x_;
using WelreLio.__x_xx___x_x____x_____.___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_;
using WelreLio.___x_xx___x_x____x__x_.______x___x___x___x_x;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx____xx_xx____xx_x;
using static WelreLio.___xx_x_x_x_x__xx____x__._x__x_xxx_x_xxx_xx_x__;
using WelreLio.__x_xx___x_x____x_____._x__x______xx__x__x___;
using WelreLio.___xxxx_xx______xx__x__._________x___x__x___;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("NotesTable.ToggleTableToolbar")]
	public class _xxx_x_______x_xx_____ : __x_x____xxxx____xx__x_
	{
		public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx view, bool useCurrentRow)
		{
			// The value is read and written back inverted, so two runs restore the starting value.
			view.____xx_xx_xxx__xxx___xx_._xx__x__x___x_xx_x__x_x_ =
				!view.____xx_xx_xxx__xxx___xx_._xx__x__x___x_xx_x__x_x_;
		}
	}
}
