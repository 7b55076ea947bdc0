/*
 * Offers a choice dialog built on ChoiceDialogBase from two localized texts, plus one added choice
 * that closes the dialog and then asks the resolved command executor to run the Continue command.
 */
using System;
using Xwt;
using WelreLio.Localizations;

namespace WelreLio.ValviDex
{
	public class DualChoiceDialog : ChoiceDialogBase
	{
		public DualChoiceDialog(Action<string> onChoice)
			: base(Localizer.GetText(Decode("Uq~JBS\u0015\u0001;56*\0.\u0001\u001Bèæ¡ÂôÐÇ×", ""), 0, false), Localizer.GetText(Decode("Âäõ÷ÍÎ\u009EôÌ\u00A0\u00AD§¿£\u009A\u008E\u009F\u0093+Na{HFaWP!", "j\u001B1Ï+B\u0089Ão"), 0, false), null, 140, onChoice, false)
		{
			AddChoice(Localizer.GetText(Decode("$= QÆ¤¶§Éª²®", "§{z8\u0014("), 0, false), delegate {
				Close();
				ServiceLocator.Resolve<CommandService.ICommandExecutor>().Execute(new CommandRequest(CommandIds.Continue));
			});
		}

		static string Decode(string text, string key)
		{
			// The seed sums the first four key characters, and each text character is XORed with
			// (seed + 7·i) mod 255.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
