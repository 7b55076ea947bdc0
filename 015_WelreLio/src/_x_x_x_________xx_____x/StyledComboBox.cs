/*
 * A combo box that passes a fixed style string to the native helper at construction, but only on
 * Windows and when a shared flag is set; otherwise it is a plain ComboBox.
 */
using WelreLio._xx__xx__x_x_x___x__xxx_;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
	public class StyledComboBox : ComboBox
	{
		public StyledComboBox()
		{
			ApplyStyle();
		}

		private void ApplyStyle()
		{
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows && __x_xxx_xx_x_xxxxxxxx_.__x_x__x__xxxx_xx_____xx)
			{
				__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.____x_xx_xxx_xx_xxx___(this, null, "D¾:=úY\u00858¯hûÏ¼$Ùr$>ª\u001Fq$\u007F§l%$3§:%>ªp0;ñ.0#\u00873#=Æ~ ù$ ");
			}
		}
	}
}
