using System;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	public class CustomRadioButton : RadioButton
	{
		public CustomRadioButton()
		{
			Initialize();
		}

		public CustomRadioButton(string label)
		{
			Label = label;

			Initialize();

			if (WelreLio.Common.PlatformInfo.SupportsAccessibleText && PlatformServices.UiPlatform.IsAccessibilityActive)
			{
				PlatformServices.UiPlatform.Instance.SetAccessibleText(this, null, DecodeString("", "M5ñ.d\u000Bä®ãm"));
			}
		}

		private void Initialize()
		{
			TextColor = global::Styling.UiColors.Text;
		}

		static string DecodeString(string text, string key)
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
