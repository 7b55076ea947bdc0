using System;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	class CustomMenu : Menu
	{
		public override void Popup(Widget parentWidget)
		{
			base.Popup(parentWidget);

			PlatformServices.UiPlatform.Instance.SetMenuAccessibleText(this,
                PlatformServices.UiPlatform.IsAccessibilityActive ? DecodeString("|^4&\u00194\u0006\u000C3\u0018\u0010ñéëîìÍÁÃ", "\u000F%P³\u001A[o") : DecodeString("", "JÆ¡\u007Fíì'"));
		}

		public override void Popup(Widget parentWidget, Double x,
			Double y)
		{
			base.Popup(parentWidget, x, y +
				(WelreLio.Common.PlatformInfo.IsGtk ? 4 : 0));

			PlatformServices.UiPlatform.Instance.SetMenuAccessibleText(this,
				PlatformServices.UiPlatform.IsAccessibilityActive ? DecodeString("êÔÎ¨\u0087¾¼º¥\u0082\u009A\u008FfreUzHX", "õ\u0019ºä?\u008Cägâ\t") : DecodeString("mAH^I\t$6<#\u0008\0\u0001\u0019ûþÜýñÓ", ":Qt!Wë!"));
		}

		static String DecodeString(String text, String key)
		{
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
