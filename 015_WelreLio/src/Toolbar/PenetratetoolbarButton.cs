/*
 * Toolbar button that draws OnXImage in portrait and OffXImage otherwise, centred and rounded to
 * whole units like the other panel buttons. Releasing it calls Unmark and then Highlight on the
 * owner. Its image paths and tooltip key pass through the same XOR Decode before they are used.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Translations;

namespace WelreLio.Toolbar
{
	internal class PenetrateToolbarButton : WelreLio._x_xx_xxxxxxx__xxxx__x__.PanelButton
	{
		Image OnXImage, OffXImage;
		public PenetrateToolbarButton(MainTabWindow tab) : base (tab)
		{
			ButtonReleased += XClicked;
			// Both images are loaded once here and only selected at draw time, so a change of
			// orientation needs no reload.
			OffXImage = ImageStore.GetImage (Decode ("U`jToEB\\\u0017\u0004\"=>(\u000C\u001A_1\u0012çêñè\u008CúÀÛ×±¸¶¨Ï»\u009F\u009A\u0094qxvhr_NFu+9|)\u000E\0", "[bhÚo]û"), true);
			OnXImage = ImageStore.GetImage (Decode ("UhlVuFE_*!' )* 'tag ¤×öë¥ÇÁÎÑË«¬£ÔâÌâ¢ª©\u0086pbpfd`\u000F0_WO_SrW2>|'\u000F\u001F\u0005\u001A", "U\\\u0099\u0084LWqö"), true);
			TooltipText = Localization.GetText (Decode ("", ""), 0, false);
		}
		protected override void OnDraw (Context ctx, Rectangle dirtyRect)
		{
			base.OnDraw (ctx, dirtyRect);

			// Note that the names are swapped against the usual reading: portrait shows OnXImage,
			// and any other orientation shows OffXImage.
			Image image = owner.DeviceOrientation == _DeviceOrientation.PORTRAIT ? OnXImage : OffXImage;
			ctx.DrawImage (image, Math.Round (Bounds.Left + (Bounds.Width - image.Width) / 2), Math.Round (Bounds.Top + (Bounds.Height - image.Height) / 2));
		}

		void XClicked (object o, ButtonEventArgs args)
		{
			// The marked state is cleared first, so Highlight starts from an unmarked owner.
			owner.Unmark ();
			owner.Highlight ();
		}

		/// <summary>
		/// Same XOR scheme as the other buttons: the mask at position i is (seed + 7i) % 255, and
		/// the seed is the sum of key's first four chars.
		/// </summary>
		static string Decode (string text, string key)
		{
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++)
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			return new string (chars);
		}
	}
}
