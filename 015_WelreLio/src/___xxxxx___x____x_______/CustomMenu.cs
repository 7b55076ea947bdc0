/*
 * A menu whose two Popup overrides open it through the base class and then pass the menu and one
 * of two strings, chosen by a flag, to a helper.
 */
using System;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	class CustomMenu : Menu
	{
		public override void Popup(Widget parentWidget)
		{
			base.Popup(parentWidget);

			_xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._x___________x_xx__x___x(this,
                _xx__xx__x_x_xxx_xx_x_x_._x_xxxxxx____x_x__xx ? DecodeString("|^4&\u00194\u0006\u000C3\u0018\u0010ñéëîìÍÁÃ", "\u000F%P³\u001A[o") : DecodeString("", "JÆ¡\u007Fíì'"));
		}

		public override void Popup(Widget parentWidget, Double x,
			Double y)
		{
			// When a flag holds the menu opens 4 units lower, so a request at y = 100 lands at
			// 104.
			base.Popup(parentWidget, x, y +
				(_x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___ ? 4 : 0));

			_xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._x___________x_xx__x___x(this,
				_xx__xx__x_x_xxx_xx_x_x_._x_xxxxxx____x_x__xx ? DecodeString("êÔÎ¨\u0087¾¼º¥\u0082\u009A\u008FfreUzHX", "õ\u0019ºä?\u008Cägâ\t") : DecodeString("mAH^I\t$6<#\u0008\0\u0001\u0019ûþÜýñÓ", ":Qt!Wë!"));
		}

		static String DecodeString(String text, String key)
		{
			// Needs a key of four or more characters.
			Char seed = (Char)(key[0] + key[1]
			+ key[2] + key[3]);

			Char[] chars = text.ToCharArray();

			for (Int32 i = 0; i < chars.Length; i++)
			{
				chars[i] = (Char)(chars[i]^((seed + i * 7) % 255));
			}

			return new String(chars);
		}
	}
}
