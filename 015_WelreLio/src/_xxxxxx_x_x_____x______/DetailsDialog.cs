/*
 * Builds a modal dialog that shows a message and its details as one word-wrapped label, with one
 * or two localised buttons, at a fixed width of 600.
 */
using Xwt;
using WelreLio.sync;
using static WelreLio.Common.GeneralO;
using Newtonsoft.Json;
using WelreLio.Data;
using static Ixlerio.Database.GeneralO;
using static WelreLio.Data.GeneralO;
using static Ixlerio.StringO;
using WelreLio.AppSettings.Commands;

namespace WelreLio._xxxxxx_x_x_____x______
{
	public class DetailsDialog : _x_xx____x_xxx_____xxx__
	{
		public DetailsDialog(bool singleButton, string message, string details)
		{
			// All building happens here, so the dialog is complete once constructed.
			Build(singleButton, message, details);
		}

		void Build(bool singleButton, string message, string details)
		{
			Title = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("ÃÿæôÐ\u0087åÙÛ½¼¶¹\u0095\u008D\u008B³\u008Fwca", "¯äà\u0011u\tÑ1*«"), 0, false);
			// The message and details are joined with a newline and passed to the localised text
			// as one argument.
			var messageLabel = new __x_xx_x_x__xxxxxxxx___x(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", ""), 1, new string[] { string.Join('\n', message, details) }));
			messageLabel.Wrap = WrapMode.Word;
			// A single button when singleButton is true, otherwise two.
			if (singleButton)
				SetButtons(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("1\tðæâ¹ÌÀßÇÛ³¼", "\u0080>Áó|\u0081\u0089$¢ÐýR6"), 0, false));
			else
				SetButtons(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("*\u0004\u000Fëù¼ÚÏÉÚÜÒ¶¯", "\u008E¶áHì¦"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("\"\u001C\u0007\u0013ñ¤ÃýìÒÌÆÏ", "\u0093ã\u009BTÇc3³."), 0, false));
			Content = messageLabel;
			Width = 600;
		}

		#region decrypt

		/// <summary>
		/// The same XOR scheme as the other windows: a seed from the first four key characters,
		/// then (seed + 7 × position) mod 255 for each character.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		#endregion
	}
}
