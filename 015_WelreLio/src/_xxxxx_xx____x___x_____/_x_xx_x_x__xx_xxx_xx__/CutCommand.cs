/*
 * Cut command whose availability walks a fixed sequence of focus cases, where the first matching
 * case decides the result. Execute either lets the focused object handle the cut or falls back to
 * WindowManager. The two display-string overrides return custom texts only while
 * AppController._xxx__x___x_xx_xx___x_x is set, and base texts otherwise.
 */
using CalsaVia.ManagedCode;
using CalsaVia.ManagedCode.Patterns.Command.Prerequisite;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._xxxx__xx__x___xxxxx__;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__._xxxx__xx__x___xxxxx__.___x______x______x__x___;

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
	[______xx_x_xxxxx_x_x_x_("Edit.Cut")]
	public class CutCommand : __xx____xx_x_xxxx__xx__x
	{
		public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			// When this flag is false, every case is skipped and the command is enabled.
			if (__xx____xx_x_xxxx__xx__x._xxx_x_____xxx___x_x_xxx)
			{
				// Each branch returns, so a later case is consulted only when all earlier
				// conditions fail; reordering changes which focus wins.
				if (!__xx____xx_x_xxxx__xx__x._x_xx_xx____xxx___xxx)
				{
					return __xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.FocusTarget != null
						&& __xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.FocusTarget.__xxxx__x_xxxxxx____xx__
						&& __xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.FocusTarget.__xx_xxx__x_xx___xx_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_;
				}

				if (AppController._xxx__x___x_xx_xx___x_x)
				{
					return __xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.___xx__xxx___x__x_xxxxx_.___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_ &&
						   !__xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.___xx__xxx___x__x_xxxxx_.___xxxxx_xxxxx_xxxx_xxx_.____________xxx_xx_xx___;
				}

				// Both null checks guard the member chain read in the return.
				if (__xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.___xx_x_xxxxxx_xxx_x_xx_ != null
					&& __xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.___xx_x_xxxxxx_xxx_x_xx_._x__x____xx_____xxx____x.___xx_x_xx_x_x_xxx___x)
				{
					return __xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.___xx_x_xxxxxx_xxx_x_xx_._x__x____xx_____xxx____x._x_xxx_x_x__xxx_xx_xxx_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_;
				}

				if (__xx______x____xxx_.__x__xxxxx_xx_x___ != null && __xx______x____xxx_.__x__xxxxx_xx_x___.HasFocus)
				{
					var shell = __xx______x____xxx_.__x__xxxxx_xx_x___;
					// && binds tighter than ||, so this reads (A && B) || (C && D).
					return shell._xx____xxx____x__x__x_ && shell._xxx_x__xxx_x____xx___x_ || shell._____x_x_xxxx__x__xx_xx_ && shell.__xxxx_x______x__xxxx__x;
				}

				if (__xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.FocusTarget != null &&
				    __xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.FocusTarget.__xxxx__x_xxxxxx____xx__)
				{
					return __xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.FocusTarget.__xx_xxx__x_xx___xx_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_;
				}
			}
			// Also reached when the flag holds but no case matched, so the default is enabled.
			return true;
		}

		public override string _xx___x_x_xxx_x_______xx(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			if (AppController._xxx__x___x_xx_xx___x_x)
			{
				// This is the same flag and non-empty string test that disables CopyAsCommandBase;
				// here it selects which text to show.
				if (__xx____xx_x_xxxx__xx__x._xxx_x_____xxx___x_x_xxx && 
				    !string.IsNullOrEmpty(__xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.___xx__xxx___x__x_xxxxx_.___x__x_x__x____x_xxx))
				{
					return _x___x_xx____xxx_x_xxx__.GetText(DecodeString("", "4ß'àHuo¶N\u0084¡]ó"), 0, false);
				}
				return _x___x_xx____xxx_x_xxx__.GetText(DecodeString("XMD]VP!b\u0016>\u0008\u001CA5\u0008ðÍàöÍéÁÁÙ", "x\u0018õ\u0094?.ý¢"), 0, false);
			}

			return base._xx___x_x_xxx_x_______xx(parameter);
		}

		public override string __x_x____x__xx___xxx_xxx(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			if (AppController._xxx__x___x_xx_xx___x_x)
			{
				// Mirrors the test above, passing index 1 to GetText instead of 0.
				if (__xx____xx_x_xxxx__xx__x._xxx_x_____xxx___x_x_xxx && 
				    !string.IsNullOrEmpty(__xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.___xx__xxx___x__x_xxxxx_.___x__x_x__x____x_xxx))
				{
					return _x___x_xx____xxx_x_xxx__.GetText(DecodeString("", ""), 1, false);
				}
				return _x___x_xx____xxx_x_xxx__.GetText(DecodeString("Ïü÷ÌÉÁÒ\u0093\u0081¯»\u00ADÎ¤\u009B\u0081ºvd\u007FWOSK", "á\u0082ó4Ú\u001AÊ-h<"), 1, false);
			}

			return base.__x_x____x__xx___xxx_xxx(parameter);
		}

		protected override void _xx__x__x__xx_xxxxx_x(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			// The right-hand call runs only when the first two conditions hold. A true result ends
			// the command, and false falls through to the WindowManager call.
			if (__xx____xx_x_xxxx__xx__x._xxx_x_____xxx___x_x_xxx && __xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.HasFocus && __xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.___xx__xxx___x__x_xxxxx_._____xxxxxxxx__xxxxx_xx())
				return;

			_x_xxx____x___x__x_____x.WindowManager._x_xxxx___xx__xxx___x_xx();
		}

		public override bool _x__xxxx_xxxx___x_xxxx__ => false;

		/// <summary>
		/// Same XOR scheme as the other commands; the key needs at least four chars.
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
