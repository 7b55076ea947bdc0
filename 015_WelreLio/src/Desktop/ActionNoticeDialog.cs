/*
 * Shows an information dialog whose title and message are decoded and translated when it is built,
 * and passes the result callback on to the base dialog. It also adds one extra button that closes
 * the dialog and then runs the OpenAccount command. Texts are kept as character-masked strings and
 * recovered by DecodeText before translation.
 */
using System;
using Xwt;
using WelreLio.Localizations;

namespace WelreLio.Desktop
{
	public class ActionNoticeDialog : InfoDialog
	{
		public ActionNoticeDialog(
		            Action<string> onResult)  
		            : base(
			LANG.Translate(DecodeText("[x____xx_x__x____x___][xx_xx_xx____x_xxxx_x_x][6][130][423][136][4][02][ι]", "Ê:\u0086ÑóÆÈuQ\u0012"), 0, false), 
			LANG.Translate(DecodeText("ÕñþÊÂÓ\u0095\u0081»µ¶ª\u0080®\u0081\u009Bkg>UlDE]t %*", ""), 0, false),
			null, 
			140,
			onResult,
			false
		)            
		{
			AddButton(
			LANG.Translate(DecodeText("sW$ <=O+\u001D\u0013\u001CðîÐëÁÎÀ\u009Bõ®º¾ª«", "ì\u0083·\u000F]`Ó"), 0, false), 
				delegate
				{
					// The dialog is closed first; only then is the command service resolved and
					// asked to execute the OpenAccount request.
					Close();
					
					ServiceLocator.Resolve
					<
					Services.CommandService
					>().Execute(new CommandRequest(
						CommandKind.OpenAccount
						));
				}
			);
		}
		
		private static string DecodeText(string text, string key)
		{
			var hashsum = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Because % binds tighter than ^, each char is XORed with (hashsum + 7i) mod 255;
				// with a hashsum of 300, index 0 uses 45 and index 1 uses 52.
				chars[i] = (char)(chars[i] ^ (hashsum + (i * 7)) % 255);
			}
			return new string(chars);
		}
	}
}
