using System.Runtime.CompilerServices;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
	[___x_________xxxx______x("Application\u002eTutorials")]
	public class ApplicationTutorialsCommand : _x___xx_x_xx__xxx___xx_x
	{
		protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
		{
			___x_xx_xx_x__xx______xx._xxx_xxx_xx____xx_____x(Decode("\u0013öýà\u00AD±\u008AÛÄÍï¼§³¿\u0096\u008A\u009B\u0097/k`{2P^FV2./9/", ""), true);
		}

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
