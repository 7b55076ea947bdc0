/*
 * Draws a toolbar button that shows one of two images, picked by whether the owner is in portrait
 * orientation and centred in the button's bounds. Clicking it clears the owner's marked state and
 * then navigates back. The image paths and the tooltip key are kept as scrambled literals and
 * unscrambled by Decode in the constructor, before ImageStore and Localization see them.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Translations;

namespace WelreLio.Toolbar
{
	internal class BacklButton : WelreLio._x_xx_xxxxxxx__xxxx__x__.PanelButton
	{
		Image FloatImage, OverImage;

		public BacklButton (MainTabWindow tab) : base (tab)
		{
			// The handler runs on release, so the action happens when the press ends.
			ButtonReleased += HamburgerClicked;
			FloatImage = ImageStore.GetImage (Decode ("¥\u0090eE|tuM\u0004u]L-9;+L \u001D\u0016\u0019àÿ½ÉÑÄÆÂÉ¡¹ü\u008A\u0090\u008B\u0087\u0081\u0088ay@vTFZP\u00123$6", ""), true);
			OverImage = ImageStore.GetImage (Decode ("!ê÷¾½°\u0098ºå³â¡t©gJ]VaO[ ,8q\034\035\031û¾¬ÜÐÔÞÆ¼¹¤¨®|{w~\u008Alj¦q|axt_ÚY<æ¼¹¼§¸CYTZt<cm}jnrdo~¥~1:,) 20$#!¨é\u0000±éÄÄÍÇÅ\u0088ÁÊê»\u009BÓ°«\u008E\u0086¬n^/6zès©\rýßÚæÊÒÕÇÃ¿ÖÇ¢\u0080zw\u007FÎ¶Ã\u0093£AUÏâçrv^¤n/*Æ×ò¾¹½¿=¦SRPy7¦~fs|nvÀ\u0010~\u0091¨\u007F\r`\u0005ÒóÛÏ·cc=ú³ÖÌßàÓñ\u008Cß¤\u0081rusuB^bmr%·ðþùïê°×\u00809038\u0099xijhmînv±àê\u0019- ,fu", ""), true);
			TooltipText = Localization.GetText (Decode ("²\u0097mjo{x\r}XV[):z\u0008\u0012\u0005\u0019\u0003\nàþÁõÕÉÛÓ", ""), 0, false);
		}

		/// <summary>
		/// XORs each char with ((seed + i * 7) % 255), because % binds tighter than ^. Only the
		/// first four key chars form the seed, so the mask stays in 0–254 and XOR makes the
		/// function its own inverse. For example, a seed of 300 gives masks 45, 52, 59 for
		/// positions 0, 1, 2.
		/// </summary>
		static string Decode (string text, string key)
		{
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++)
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			return new string (chars);
		}

		protected override void OnDraw (Context ctx, Rectangle dirtyRect)
		{
			base.OnDraw (ctx, dirtyRect);
			Image image = owner.DeviceOrientation == _DeviceOrientation.PORTRAIT ? FloatImage : OverImage;
			// Centres the image and rounds it onto whole units. Left 10, width 41, image 24 gives
			// 18.5, which Math.Round's default to-even rule turns into 18.
			ctx.DrawImage (image, Math.Round (Bounds.Left + (Bounds.Width - image.Width) / 2), Math.Round (Bounds.Top + (Bounds.Height - image.Height) / 2));
		}

		void HamburgerClicked (object o, ButtonEventArgs args)
		{
			// Unmark runs before GoBack, so the marked state is cleared while the current view is
			// still shown.
			owner.Unmark ();
			owner.GoBack ();
		}
	}
}
