/*
 * Command "Edit.TogglePasteDefault" that flips the boolean ___xxx___xxxx_x____x_x__ on
 * _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx. It reports the new state through a notice
 * built by __x___xx___xx_xxx_xx___._xxx_xxx_x_x__xx___xx_xx and passed to
 * ___xxxx__x_xxxxxx_x_x___. The same flag decides which of two decoded labels
 * __xxxx__xxxxxx_xxx_xx returns, so after each run the label follows the new state. Visibility
 * depends on the current document, and enabling depends on visibility plus a further flag.
 */
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.__xx_x_xx_xx_x_xxx_x_;
using WelreLio.__xx_x_xx_xx_x_xxx_x_.__xx_x_x_x__xx___x_xx__x_;
using Xwt.Drawing;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("Edit.TogglePasteDefault")]
	public class TogglePasteDefaultAction : _xx_xxxx_xxxxxxxx__xxx_
	{
		/// <summary>
		/// Visible only while there is a current document and its _x____x__xxx____xx___x__ is set;
		/// with no document it is hidden.
		/// </summary>
		public override bool __x_x_xxx___x_x____x__xx(_xxx_x___x_x_x_x_x____ parameter)
		{
			if (__x_x___x__x__x_xxx_x_x == null)
			{
				return false;
			}
			else
			{
				return __x_x___x__x__x_xxx_x_x._x____x__xxx____xx___x__;
			}
		}

		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ parameter)
		{
			// Enabling needs the visibility test to pass as well as __x__xxx_xxx_xxxx_______, so a
			// hidden command is never enabled.
			return __x_x_xxx___x_x____x__xx(parameter) && __x__xxx_xxx_xxxx_______;
		}

		public override string _xx_____xx__xxx_xxxx_x
		{
			get
			{
				return Decode("\u0080¥¼µ¾\u0088\u0089Ú¾gce6KIJSW'\u00191$*\0(\u0016\u001Càýãâ", "\"ÎL\u0086ýÀ");
			}
		}

		public override string __xxxx__xxxxxx_xxx_xx
		{
			get
			{
				// A true flag selects the first label and a false flag selects the second.
				if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___xxx___xxxx_x____x_x__)
				{
					return Decode("y.%\"73\0E7\u001Déó\u00A0ÅýÐÞÔïÖ²¥\u0092´\u0090\u0084\u0091\u0083\u008Aocs", "uî\u0018½*&xQ{T\u0088¸");
				}
				return Decode("÷Ô¯¤±¹ºË©\u0097\u0093v'@vmQIdS5  #)\"\u0004\0\u0014áóúüòÄ", "Ô½ÐQ-\u0087»\u001D");
			}
		}

		/// <summary>
		/// Uses the same transform as in SearchThisAction: sum of key[0..3], then each character is
		/// XORed with (sum + 7 * i) % 255. The key must have at least four characters.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)num + i * 7) % 255);
			}
			return new string(array);
		}

		protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ parameter)
		{
			// The flag is flipped before the branch, so the notice describes the value now in
			// effect. For example, false becomes true, and the first message is shown.
			_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___xxx___xxxx_x____x_x__ = !_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___xxx___xxxx_x____x_x__;
			if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___xxx___xxxx_x____x_x__)
			{
				// Both branches pass the same two extra arguments and differ only in the localized
				// text.
				_x___xx___x__xx__xxx__xx.__x__x_x__x_xxxxx_x__x._x_xxxxx_x_x__x_x__x___x.___xxxx__x_xxxxxx_x_x___(__x___xx___xx_xxx_xx___._xxx_xxx_x_x__xx___xx_xx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "H&k{\u0098kåç;03Asn"), 0, false), __x___xx___xx_xxx_xx___.____x_x__x___x______x_x.__xx_x____x__x_x_xx_x_x, _x___x_xxx_x__xx_x_x____.__x_x_x_x_xxx_xxx_xxxx));
			}
			else
			{
				_x___xx___x__xx__xxx__xx.__x__x_x__x_xxxxx_x__x._x_xxxxx_x_x__x_x__x___x.___xxxx__x_xxxxxx_x_x___(__x___xx___xx_xxx_xx___._xxx_xxx_x_x__xx___xx_xx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0087´«¬\u0087\u008A\u0091ÕFnxl1vLGO'\u001E9#6#\u0003\u0001\u0017àüûÿóÃï×ß¡²¢¡", "ó\u00918\r(VÌF"), 0, false), __x___xx___xx_xxx_xx___.____x_x__x___x______x_x.__xx_x____x__x_x_xx_x_x, _x___x_xxx_x__xx_x_x____.__x_x_x_x_xxx_xxx_xxxx));
			}
		}
	}
}
