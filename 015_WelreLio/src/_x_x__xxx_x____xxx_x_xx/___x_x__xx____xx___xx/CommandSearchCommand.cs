/*
 * Runs a single command: on execution it calls a member of the shared base object with false, then
 * calls a static method, focuses a control and sets one of that control's properties to the result
 * of Unscramble. Its availability check returns a static flag of the base type, and one property
 * always returns false.
 */
namespace WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx
{
	/*
	 * This file contains all the menu commands for the Options menu, that are required for it to work. 
	 */

	#region Command Search
	[_x_x__xxx_x_x_x____x_xxx("Options.CommandSearch")]
	public class CommandSearchCommand : __x___xxx_xx____x_xxx__x
	{
		public override bool _xx______xx____x___xxxxx(_x_xx_x___x____x___x___ context)
		{
			return __x___xxx_xx____x_xxx__x._xxxx_x_x_xx_____xxxx_x_;
		}

		protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context)
		{
			__x___xxx_xx____x_xxx__x.___xxx__xx_x______x_xx_.____xxx_x__xxx___x._x_x_x__x_____x___xx__(false);
			_xxxx_x_xx___xxx_______x._xx___x_xxxxx__xx_x_x__();
			__x___xxx_xx____x_xxx__x.___xxx__xx_x______x_xx_.__x___x_x_x__xxxxx__xx_.SetFocus();
			__x___xxx_xx____x_xxx__x.___xxx__xx_x______x_xx_.__x___x_x_x__xxxxx__xx_._x__xxxx_x_x_xxx__x = Unscramble("b", "");
		}

		public override bool ___x__x__x_xx_xxxx_xxx => false;

		private static string Unscramble(string text, string key)
		{
			var seed = (char)(key[0] +
								key[1] +
								key[2] +
								key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				// Each character is XORed with (seed + 7·i) mod 255, so the mask stays in 0..254
				// and applying it twice with the same key restores the input; for example, with
				// seed 100, index 2 uses mask 114.
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
	#endregion
}
