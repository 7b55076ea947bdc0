/*
 * A 400 by 170 panel that shows a centered, wrapped label above a centered link. Clicking the link
 * calls a generic method on the AccountWindow passed to the constructor, giving it a type argument
 * and a static value. Both strings come through Decode and the localized-text lookup.
 */
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public class _xx_x__xx__x___x___xxxx_ : VBox
	{
		public _xx_x__xx__x___x___xxxx_(AccountWindow owner)
		{
			HeightRequest = 170;
			WidthRequest = 400;

			var label = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("À³¹ìÉÓÍÜêÈÝÏÇÓÛîáêãé", "£² ¿¯¸¬¿©´¤×Ï×"), 0, false)) { Wrap = WrapMode.Word, TextAlignment = Alignment.Center };
			var link = new LinkLabel(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("Ó÷ÄÀÜÝï\u0084\u00A0±´\u008AÅ¾\u0096faa", "bÊÏ\u009AtK\u0082×"), 0, false)) { HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10 };
			// The lambda captures owner, so every click goes to the window supplied at
			// construction.
			link.NavigateToUrl += (_, __) =>
			{
				owner.____x___x__x_x_____x__x<__xxxx_x__x_xx_x_xxxx>(_xxx_x__x_____x____x_xx._xx_x_xx_x_xx_x__x_x____);
			};

			PackStart(label, false);
			// Only the link is packed with expand set to true, so any spare height goes to its
			// row.
			PackStart(link, true);
		}

		/// <summary>
		/// This is the same algorithm as Decode in the dialog class, so a given seed decodes the
		/// same text in both.
		/// </summary>
		private static string Decode(string text, string seed)
		{
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] enc = text.ToCharArray();
			for (int by = 0; by < enc.Length; by++)
			{
				enc[by] = (char)(enc[by] ^ ((key + by * 7) % 255));
			}
			return new string(enc);
		}
	}
}
