/*
 * Command that overrides one string property and, when executed, makes a single static call
 * without reading the context.
 */
using System.Runtime.CompilerServices;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
	[___x_________xxxx______x("Application\u002eUpgrade")]
	public class ApplicationUpgradeCommand : _x___xx_x_xx__xxx___xx_x
	{
		public override string __________xxxxx___xxxx
		{
			get
			{
				// While this static flag is set, the property yields text produced by Decode;
				// otherwise the base class value is passed through unchanged.
				if (_xx_____xx_xxxx_xx__xxx_._x_x____x______xxxx__x__)
				{
					return Decode(";\u0010ëàõõÆ\u0087ñÇÎ©¥°»\u0095\u0081\u0080\u0098ÓP|th@LJeX6=;:\u0005\u0014", "ìBxÐ&T\u001C\u0006");
				}
				return base.__________xxxxx___xxxx;
			}
		}

		protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
		{
			_xx_x__xxx__x___x_____x._xx_x_x___x_x__x_____x__();
		}

		/// <summary>
		/// Same per-character XOR transform as the other commands' Decode.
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
