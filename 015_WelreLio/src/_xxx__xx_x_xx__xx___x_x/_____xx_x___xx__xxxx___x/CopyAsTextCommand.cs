/*
 * Bound to the command id "Edit.CopyAsText", this inherits its checks from CopyNoteAsCommand and,
 * when run, calls __xxxx_x__xx_x__x_xx_ on the object reached through the static chain.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("Edit.CopyAsText")]
	public class CopyAsTextCommand : CopyNoteAsCommand
	{
		#region Command

		protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x context)
		{
			_______xxxx____x_xxx____
				._x_x_x_xxxx___x_x_____x_
				._xxxxx__x____x_x_xx_x___
				.__xxxx_x__xx_x__x_xx_();
		}

		#endregion
	}
}
