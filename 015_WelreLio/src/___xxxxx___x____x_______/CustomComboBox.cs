using System;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	public class CustomComboBox : ComboBox
	{
		public CustomComboBox()
		{
			Initialize();
		}

		private void Initialize()
		{
			if (WelreLio.Common.PlatformInfo.SupportsAccessibleText && PlatformServices.UiPlatform.IsAccessibilityActive)
			{
				PlatformServices.UiPlatform.Instance.SetAccessibleText(this, null, DecodeString("", "a\u0090bV:h\u0007ÝÖ]"));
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
