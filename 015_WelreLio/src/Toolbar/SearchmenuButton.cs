/*
 * Toolbar button with two modes fixed at construction by inDoneDisplay. The mode picks which image
 * pair and tooltip key are decoded, and which view a click opens. Drawing shows SearchImage in
 * portrait and DoneImage otherwise, centred and rounded to whole units. Each click first calls
 * Unmark on the owner and then switches view.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Translations;

namespace WelreLio.Toolbar
{
	internal class SearchMenuButton : WelreLio._x_xx_xxxxxxx__xxxx__x__.PanelButton
	{
		Image SearchImage, DoneImage;
		/// <summary>
		/// Set once in the constructor; it decides both the images and the click action for the
		/// button's lifetime.
		/// </summary>
		bool InDoneDisplay;

		public SearchMenuButton (MainTabWindow tab, bool inDoneDisplay) : base (tab)
		{
			ButtonReleased += SearchClicked;
			InDoneDisplay = inDoneDisplay;
			// Each mode decodes its own pair of path literals with its own key.
			if (inDoneDisplay)
			{
				SearchImage = ImageStore.GetImage (Decode ("ÒÑ¤\u008A½·´\u008AÅ¶\u009Crc{ym\nb_X'\"={\u000F\u0013\u0006\u0018\u000C\u000BãÿºÈÒÅÙÃÊ\u00A0¾\u0092¨\u0093\u0087\u0098º\u0098cx=jOO", "îö\u0087J\u0080"), true);
				DoneImage = ImageStore.GetImage (Decode ("çÒ¤\u008A½·´\u008AÅ¶\u009Crc{ym\nb_X'\"={\u000F\u0013\u0006\u0018\u000C\u000BãÿºÈÒÅÙÃÊ\u00A0¾\u0092¨\u0093\u0087\u0098º\u0098cx=jOO", "gt³$O;\u0096£ \u0019"), true);
			}
			else
			{
				SearchImage = ImageStore.GetImage (Decode ("", ""), true);
				DoneImage = ImageStore.GetImage (Decode ("/êìÒåÿÌÂ\u009Dþ¤»¤¢²\u0094Å»\u0094`oje3w[^P43+'r0\u001A\u001D\u0011\u000BòèæÚÐÛßÀì¬«»®Ï\u0098\u0081\u0091", "ÚbÂ{É\u0086NwÒ"), true);
			}
			// The tooltip key follows the same mode, so the text matches the action a click
			// performs.
			TooltipText = Localization.GetText (inDoneDisplay ? Decode ("ëÀÛÐ¥¥¶÷·\u008E\u0080\u0091\u0093s%AiLNZAY1\u00064+,", "°,º\u0011ùuÜ1ßÜ") : Decode ("\u0002'\";<\n\u000F\\.ééêúë\u008DùÁÔÖ²¹±©¯\u0086\u0082\u0092", ""), 0, false);
		}

		protected override void OnDraw (Context ctx, Rectangle dirtyRect)
		{
			base.OnDraw (ctx, dirtyRect);						
			Image image = owner.DeviceOrientation == _DeviceOrientation.PORTRAIT ? SearchImage : DoneImage;
			ctx.DrawImage (image, Math.Round (Bounds.Left + (Bounds.Width - image.Width) / 2), Math.Round (Bounds.Top + (Bounds.Height - image.Height) / 2));
		}

		void SearchClicked (object o, ButtonEventArgs args)
		{
			owner.Unmark ();
			// In done mode a click opens the edit view; otherwise it opens the done view.
			if (InDoneDisplay)
				owner.ShowEditView ();
			else
				owner.ShowDoneView ();
		}

		/// <summary>
		/// Mask at position i is (seed + 7i) % 255, where seed sums key's first four chars;
		/// applying it twice restores the text.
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
