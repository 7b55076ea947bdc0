using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	public class CustomListBox : ListBox
	{
		public CustomListBox()
		{
			Initialize();
		}

		private void Initialize()
		{
			if (WelreLio.Common.PlatformInfo.SupportsAccessibleText && PlatformServices.UiPlatform.IsAccessibilityActive)
			{
				PlatformServices.UiPlatform.Instance.SetAccessibleText(this, null, DecodeString("", "\u00900ñý¹Ì \u001Cú"));
			}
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
