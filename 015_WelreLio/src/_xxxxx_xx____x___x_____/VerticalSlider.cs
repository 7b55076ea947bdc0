/*
 * Vertical slider that, when accessible text is supported and accessibility is active, sets
 * accessible text with a decoded string as the third argument.
 */
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____ 
{
	public class VerticalSlider : VSlider
	{
		#region VerticalSlider()
		public VerticalSlider()
		{
			
			Initialize();
		}

		#endregion VerticalSlider()

		#region Initialize()
		private void Initialize()
		{
			// Both checks must pass; otherwise construction adds nothing to the base slider.
			if(global::WelreLio.Common.PlatformInfo.SupportsAccessibleText)
			{
				if(PlatformServices.UiPlatform.IsAccessibilityActive)
				{
					PlatformServices.UiPlatform.Instance.SetAccessibleText(this, null, Decode("", "ÑI\u00138G¡SØ"));
				}
			}
		}

		#endregion Initialize()

		#region Decode(encoded, key)
		private static string Decode(string encoded, string key)
		{
			// The key needs at least four chars; each char is XORed with (their sum + 7·index) %
			// 255.
			char chkey = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] arrClear = encoded.ToCharArray();
			for(int ix = 0; ix < arrClear.Length; ix++)
			{
				arrClear[ix] = (char)(arrClear[ix] ^ (chkey + ix * 7) % 255);
			}

			return new string(arrClear);
		}
		#endregion Decode(encoded, key)
	}
}
