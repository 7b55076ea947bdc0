/*
 * Application command registered as "Application.Upgrade". It overrides a string property: while a
 * static flag is true it returns a decoded string, otherwise it returns the base value. Running
 * the command calls a single static method with no arguments.
 */
using WelreLio;
using WelreLio.___x_____xx_x_x_xx__x_.___xx__x___x___xx_x_x_xxx;
using WelreLio.__xx__x___xx____xx_xx____.______xxxx_x______xxx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("Application.Upgrade")]
	public class UpgradeCommand : _xx_xxxx_xxxxxxxx__xxx_
	{
		public override string __xxxx__xxxxxx_xxx_xx
		{
			get
			{
				// The flag is read on every get, so the returned text follows the flag's current
				// value.
				if (_x__x_x_xx____x____xx_xx._xxxx___x_x_xxx___xxx)
				{
					return DecodeString("ôÑ¨¡²´\u0085Æ®\u0086\u008Diep{UA@X\u0013\u0011;5+\u0001\u0003\u000B&\u0019ñüøûúÕ", "e\u0096§\u0014");
				}
				return base.__xxxx__xxxxxx_xxx_xx;
			}
		}

		protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
		{
			__x__x__xx_xx_xx__xx.__xxx__x__x__xx_x_x__x__();
		}
		/// <summary>
		/// This uses the same XOR scheme as the attachment commands, so the key needs at least four
		/// characters.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] arr = value.ToCharArray();
			for (int i = 0; i < arr.Length; i++)
			{
				arr[i] = (char)(arr[i] ^ ((c + i * 7) % 255));
			}
			return new string(arr);
		}
	}
}
