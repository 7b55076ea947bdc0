/*
 * Command that, when executed, opens a URL produced by Decode, passing true as the second argument
 * of the open call.
 */
using System.Runtime.CompilerServices;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
	[WelreLio.Command("Application\u002eTutorials")]
	public class ApplicationTutorialsCommand : WelreLio.VB.Commands.Command
	{
		protected override void Execute(WelreLio.CommandContext context)
		{
			WelreLio.VB.Commands.Util.OpenUrl(Decode("\u0013öýà\u00AD±\u008AÛÄÍï¼§³¿\u0096\u008A\u009B\u0097/k`{2P^FV2./9/", ""), true);
		}

		/// <summary>
		/// XORs each character with (seed + index * 7) % 255, seed being the sum of the first four
		/// key characters cast to char; e.g. seed 10 at index 2 gives mask 24.
		/// </summary>
		private static string Decode(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			int index = 0;
			while (index < chars.Length)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
				index++;
			}
			return new string(chars);
		}
	}
}
