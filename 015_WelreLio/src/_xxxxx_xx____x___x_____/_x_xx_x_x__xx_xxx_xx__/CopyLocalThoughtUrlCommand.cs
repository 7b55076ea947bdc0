/*
 * Command that puts a string built from the selected item and its container on the clipboard
 * through Xwt, then shows a notice naming the item. If any step throws, an error dialog with the
 * exception message appears instead. Both availability checks return the same single flag.
 */
using CalsaVia.ManagedCode;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__._xxxx__xx__x___xxxxx__;

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
	[______xx_x_xxxxx_x_x_x_("Edit.CopyLocalThoughtURL")]
	public class CopyLocalThoughtUrlCommand : __xx____xx_x_xxxx__xx__x
	{
		public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			return __xx____xx_x_xxxx__xx__x._x__x____xx__xxxxxx__x_;
		}
		public override bool __x___xxx_xx_xx__xx_xx_x(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			return __xx____xx_x_xxxx__xx__x._x__x____xx__xxxxxx__x_;
		}
		protected override void _xx__x__x__xx_xxxxx_x(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			try
			{
				// Direct casts throw InvalidCastException for objects of other types; the catch
				// below turns that into the error dialog.
				var thought = (__x___x_x_xxx_x_xx_x)__xx____xx_x_xxxx__xx__x._x__xx_xxx_xx_x______xxx;
				var brain = (___x__x_x____xxxx__x_xxx)__xx____xx_x_xxxx__xx__x.___x_x___xx__xx_x__x__xx;
				// The clipboard is set before the notice is built, so a failure in the notice step
				// still leaves the text copied.
				global::Xwt.Clipboard.SetText(brain._x___x_x_x_xxx_xx_x__x__(thought, _x_xx_xx__x__x_x_xx____.____xxx___xx___xxx_xx_xx(__xx____xx_x_xxxx__xx__x.___x_x___xx__xx_x__x__xx), true));
				// thought.Name fills the placeholder in the looked-up text; the notice carries the
				// container's ids and the LocalLink kind.
				var message = Notice.___x__x_x__x__xxx_x__x_x(_x___x_xx____xxx_x_xxx__.GetText(DecodeString("\u0084µ¤\u00AD\u0084\u008B\u0096ÔGmyc0fCCC\r',710\u0003\u001D\u000CçïúÀÎï", ""), new string[] { thought.Name }), brain.BrainId, brain.Brain.UserId, Notice.NoticeKind.LocalLink, NoticeOptions.None);
				_x_xxx____x___x__x_____x.Dialogs.ShowNotification(message);
			}
			catch (global::System.Exception by)
			{
				_x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(_x___x_xx____xxx_x_xxx__.GetText(DecodeString("UzU^U\\'g\u001537\u0011B0\u0015ññÛþòÑÌÚÍ\u0085µ¼º®", "ôd´\n)"), 0, false), by.Message);
			}
		}
		/// <summary>
		/// Each char is XORed with (seed + i*7) % 255, where seed is the sum of the key's first
		/// four chars truncated to char. For example, key "abcd" gives seed 394, so index 2 is
		/// XORed with (394+14)%255 = 153. Running it twice with the same key returns the input. The
		/// key must have at least four chars, or key[n] throws IndexOutOfRangeException.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
