/*
 * Shows a message dialog whose extra action button closes it and opens a default ticket request
 * through the service locator. The heading and body come from the language pack, and onClosed is
 * passed straight to the ActionMessageDialog base.
 */
namespace WelreLio.Desktop;

using System;
using WelreLio.Desktop.Ticket;
using Xwt;

public class PublicShareConfigureDialog : ActionMessageDialog
{
	public PublicShareConfigureDialog(Action<string> onClosed)
		: base(
			TreeConfig.SingletonLanguagePack.GetString( Unscramble("ÞÈÉÃÙÚê\u0088\u00A0¼\u0081\u0093\u008B·\u008Eeb|7tNZYY", "½4\u0003¥d\u008Eþ\rµ\u008C%·äÍF\u0010,Î"), 0, false ),
			TreeConfig.SingletonLanguagePack.GetString( Unscramble("0\u0012ãåÿð°æÞÖÛµ\u00AD\u008D¤¼\u008D\u0085Ü»sifxSEFW", ""), 0, false ),
			null, 140, onClosed, false)
	{
		AddActionButton( TreeConfig.SingletonLanguagePack.GetString( Unscramble("·\u0093ce\u007Fp0f^V[5-\r$<\r\u0005\\0í÷áçè", "Ç\u008Eã¹\u0088% Z"), 0, false ), () =>
		{
			Close();
			ServiceLocator.Resolve<TicketService>().Open(new TicketRequest(TicketKind.Default));
		});
	}

	static string Unscramble(string text, string key)
	{
		// The seed is the sum of the first four key chars. Each char is then XORed with (seed +
		// 7·i) % 255, the same transform the broadcast dialogs use.
		var seed = (char)(key[0] + key[1] + key[2] + key[3]);
		var chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
}
