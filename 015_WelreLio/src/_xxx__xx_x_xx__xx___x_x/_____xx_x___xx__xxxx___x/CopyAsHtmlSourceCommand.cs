/*
 * Bound to the command id "Edit.CopyAsHTMLSource", this inherits its checks from CopyNoteAsCommand
 * and, when run, calls ____x__x__xx_xx___x_x__x on the object reached through the static chain.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("Edit.CopyAsHTMLSource")]
	public class CopyAsHtmlSourceCommand : CopyNoteAsCommand
	{
		#region Command

		protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x context)
		{
			_______xxxx____x_xxx____
				._x_x_x_xxxx___x_x_____x_
				._xxxxx__x____x_x_xx_x___
				.____x__x__xx_xx___x_x__x();
		}

		#endregion
	}
}
