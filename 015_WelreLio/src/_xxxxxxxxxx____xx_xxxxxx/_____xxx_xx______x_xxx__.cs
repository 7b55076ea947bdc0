/*
 * A dialog that shows a wrapped label and hands ReportSize to an inherited method as a callback.
 * When the callback runs, it reads a render width and height from the target, closes the dialog
 * and passes both numbers, formatted into a localized message, to a static method. Every visible
 * string goes through Decode and then the localized-text lookup.
 */
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public class _____xxx_xx______x_xxx__ : __xx__xx___x____x_______
	{
		/// <summary>
		/// Set once by the constructor and read only in ReportSize.
		/// </summary>
		private WelreLio._x_x___x_xx_xx_xx______x.__x_xxx_x_xx_xx__x__x_x_ _target;

		public _____xxx_xx______x_xxx__(WelreLio._x_x___x_xx_xx_xx______x.__x_xxx_x_xx_xx__x__x_x_ target)
		{
			_target = target;
			// Runs after _target is assigned, so the callback registered inside can use it.
			BuildUi();
		}

		private void BuildUi()
		{
			Title = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("¬\u0090\u009FMee}ldby\u007F+(<89K8\u001A\u000Eíí", "\u0088vÏ\u001FP~"), 0, false);
			Width = 600;

			var label = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("Üçðÿßá×ÈüÚÜùáÖ²òäùöø", "\u009D\u009C¢£¢°\u00B3¿¬\u00BFª"), 0, false)) { Wrap = WrapMode.Word };
			var list = new VBox();
			Content = list;
			list.PackStart(label);
			_x__xxx___xx_x____x__xxx(() =>
			{
				ReportSize();
			});
			_xxxxx___x_____x__x_x___();
		}

		private void ReportSize()
		{
			_target._xxx____x_____xx_xxxxxx(out var render_w, out var render_h);
			// The dimensions are already in locals, so closing first loses nothing.
			Close();
			__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("oQX\r%%=,$\"9?ëèüøù\u008BøÚÎ\u00AD\u00AD", "õ&;Ö\u0004\u0090¶¬\nºâ"), 0, false), WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("çÉÐõ\u00AD½µ¤\u009Cª¡·\u0093ce\u007Fp0j\\VH <&93'\u0004\u001F\tìâúð", "jD× "), new string[] { render_w.ToString(Decode("y\u000E", "þ³\u0010tø']Çõ%â")), render_h.ToString(Decode("î\u0097", "")) }));
		}

		private static string Decode(string text, string seed)
		{
			// The key is the sum of the first four seed characters, so the seed needs at least
			// four characters and any further ones are ignored. For example, the seed "abcd" gives
			// 97+98+99+100 = 394.
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] enc = text.ToCharArray();
			for (int by = 0; by < enc.Length; by++)
			{
				// Each character is XORed with a mask that steps by 7 per index and stays below
				// 255. With key 394, index 0 gets 139 and index 1 gets 146. Because XOR undoes
				// itself, the same call both encodes and decodes.
				enc[by] = (char)(enc[by] ^ ((key + by * 7) % 255));
			}
			return new string(enc);
		}

		static readonly WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger Log = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(Decode("pCW{2&';r'\u000F\u0002\u0013\u000BéýºÚÆÍþØÊ\u00A0¿\u0091\u0095¬¬\u0086\u0097\u0091jk", "*;ý÷ðèïïèýù¯Úº¸Ã¤Ø¸·ä£Ô¨«í~~_^"));
	}
}
