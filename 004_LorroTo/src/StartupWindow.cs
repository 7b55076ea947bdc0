/*
 * A window class exposed to Objective-C under the name StartupWindow that closes itself as soon as
 * it is built from its native handle. It also holds a static logger fetched under a scrambled
 * name.
 */
using System;
using Foundation;
using AppKit;
using CoreGraphics;

using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;

namespace LorroTo
{
	[Register ("StartupWindow")]
	public class StartupWindow : NSWindow
	{
		public StartupWindow (IntPtr handle) : base (handle)
		{
            Close ();
		}

        private static readonly ILogger Log =
				_x____xxxx_xxxx__x___.GetLogger (
                    Unscramble(
						"\x00" +
						"",
						"\"ã÷eq\u00150`\u0094G"));

		/// <summary>
		/// This follows the same scheme as elsewhere: each character is XORed with (seed + 7*i) %
		/// 255, with seed taken from the first four key characters.
		/// </summary>
		private static string Unscramble (string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray ();
			for (var i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
			}
			return new string (chars);
		}

		private void Initialize ()
		{
            ;
		}
	}
}
