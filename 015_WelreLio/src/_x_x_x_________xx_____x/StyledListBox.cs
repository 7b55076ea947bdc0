/*
 * A list box that passes a fixed style string to the native helper at construction, but only on
 * Windows and when a shared flag is set; otherwise it is a plain ListBox.
 */
using Xwt;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x
{
	public class StyledListBox : ListBox
	{
		public StyledListBox()
		{
			ApplyStyle();
		}

		private void ApplyStyle()
		{
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows && __x_xxx_xx_x_xxxxxxxx_.__x_x__x__xxxx_xx_____xx)
			{
				__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.____x_xx_xxx_xx_xxx___(this, null, "ÚGÈ®ªð©Æç8ÄôÏÆÀC\u007FdY-7$!G,\u001E71\u0005?üöúÙó\u0081\u00F59õ\u0089CÑÏÁè");
			}
		}
	}
}
