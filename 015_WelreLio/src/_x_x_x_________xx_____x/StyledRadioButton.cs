/*
 * A radio button that takes a shared text colour in both constructors. Only the label constructor
 * also applies a native style string on Windows, and only when a shared flag is set.
 */
using WelreLio._xx__xx__x_x_x___x__xxx_;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
	public class StyledRadioButton : RadioButton
	{
		public StyledRadioButton()
		{
			ApplyStyle();
		}

		public StyledRadioButton(string label)
		{
			base.Label = label;
			ApplyStyle();
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows && __x_xxx_xx_x_xxxxxxxx_.__x_x__x__xxxx_xx_____xx)
			{
				__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.____x_xx_xxx_xx_xxx___(this, null, "\u008DÉÙßâÈÏä¿Ç\u008BÇÞ¤¤\u0081¡¾¸ád\u0019z zhb~<a=9c'}&8!\u0003U\u00079zSÌp¹t\u00ADÅÞ¢*¤úÉâûÕÍÒØ");
			}
		}

		private void ApplyStyle()
		{
			base.TextColor = _xxx__xx__x_xxxxxxxx_x__._xx___x__x_xx_x_x__xxx__;
		}
	}
}
