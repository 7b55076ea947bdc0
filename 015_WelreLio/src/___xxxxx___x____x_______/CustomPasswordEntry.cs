using System;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	public class CustomPasswordEntry : PasswordEntry
	{
		public CustomPasswordEntry()
		{
			BackgroundColor = global::Styling.UiColors.ControlBackground;
			TextColor = global::Styling.UiColors.Text;

			if (WelreLio.Common.PlatformInfo.SupportsAccessibleText && PlatformServices.UiPlatform.IsAccessibilityActive)
			{
				PlatformServices.UiPlatform.Instance.SetAccessibleText(this, null, DecodeString("Ýìï×ÏÜ\u0096è¯£°´\u0095\u009AÞ´\u0091hyftNZ\u001Eg_6?$5\u0013\u000C-\u0019\u0005", "ê|ö0ë¹í©= "));
			}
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
