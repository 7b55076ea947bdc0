using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	public class CustomCheckBox : CheckBox
	{
		public CustomCheckBox()
		{
			Initialize();
		}

		public CustomCheckBox(string label)
		{
			Label = label;

			Initialize();
		}

		private void Initialize()
		{
			if (WelreLio.Common.PlatformInfo.IsGtk)
			{
				BackgroundColor = global::Styling.UiColors.ControlBackground;
			}

			if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
			{
				PlatformServices.UiPlatform.Instance.SetAccessibleText(this,
					PlatformServices.UiPlatform.IsAccessibilityActive ?
						DecodeString("", "yô¬·\u001D4&\u001CA") :
						DecodeString("\u0082¼»\u008B\u009E¼\u0097dbM}y@AsWG", "YËñ·\u000B2ÆÛ³vB\u0017"), null);
			}

			TextColor = global::Styling.UiColors.Text;
		}

		static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1]
			+ key[2] + key[3]);

			char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i]^((seed + i * 7) % 255));
			}

			return new string(chars);
		}
	}
}
