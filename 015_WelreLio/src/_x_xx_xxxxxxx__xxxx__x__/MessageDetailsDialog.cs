/*
 * Builds a dialog that shows a message and its details together in one word-wrapped label, with
 * either one button or two. The constructor hands its arguments straight to Build, which sets the
 * title, the label, the buttons and a fixed width. All shown text comes from the GetText lookup,
 * called with keys that Decode produces at run time.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
	using Xwt;

	public class MessageDetailsDialog : _xx___xxx_xx____xx_x_xx
	{
		public MessageDetailsDialog(bool singleButton, string message, string details)
		{
			Build(singleButton, message, details);
		}

		private void Build(bool singleButton, string message, string details)
		{
			base.Title = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("vH3'=x\u0008\n\u000E\n\tåäúðøæØÃ×Í", "äatx("), 0, false);
			// The message and the details are joined with a newline, and the joined string is
			// passed to GetText as an argument.
			Label label = new ____xx_x______x_xx__x_(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", "d\r§\u0098\u0085»¼"), 1, string.Join('\n'.ToString(), message, details)));
			label.Wrap = WrapMode.Word;
			// singleButton chooses between the base class button call with one text and the same
			// call with two texts.
			if (singleButton)
			{
				__x_x____xxx_xxx_x__xx_(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("û·¾¼¨Ïº\u008A\u0085\u0089d~g", ""), 0, false));
			}
			else
			{
				__x_x____xxx_xxx_x__xx_(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("ZT_[Il\n?9*\u000C\u0002\u0006\u001F", ":K¿Ùªn¢\u008AQ"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("N`kOU\0gY0>0*+", "DÁ\u001Eæú<ÝW\u0003ÏKBqÆ"), 0, false));
			}
			base.Content = label;
			// The width is fixed, and word wrapping makes long text grow the label's height rather
			// than the dialog's width.
			base.Width = 600.0;
		}

		/// <summary>
		/// Sums the first four characters of key into c, then XORs character i with (c + 7i) % 255.
		/// For example, with c = 300 the first character is XORed with 45 and the second with 52.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (uint)((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
