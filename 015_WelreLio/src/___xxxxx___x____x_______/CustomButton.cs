/*
 * A button that, after its label or image is set, applies accessible text when the platform
 * supports it, choosing between two strings by whether accessibility is active; PerformClick runs
 * the click handling without user input.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xxxxx___x____x_______
{
	public partial class CustomButton : Button
	{
		public CustomButton()
		{
			Initialize();
		}

		public CustomButton(String label)
		{
			Label = label;

			Initialize();
		}

		public CustomButton(Image image)
		{
			Image = image;

			Initialize();
		}

		private void Initialize()
		{
			if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
			{
				PlatformServices.UiPlatform.Instance.SetAccessibleText(this,
					PlatformServices.UiPlatform.IsAccessibilityActive ? DecodeString("ÌîäöéÄÖÜ\u0082²º¡³\u008D", "\u0002\u0006>BSÇêH") : DecodeString("ª\u0084\u0093\u0093wG~|zdX@O-'", "LAÈ\u0090mß"), null);
			}
		}

		public void PerformClick()
		{
			OnClicked(EventArgs.Empty);
		}

		static String DecodeString(String text, String key)
		{
			// Each character is XORed with (seed + 7·i) mod 255, seed being the sum of the key's
			// first four characters, so the key must have at least four.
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
