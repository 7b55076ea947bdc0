using WelreLio.___xx_____xxx_xx__xx__.__x___x__x___;
using Ixlerio.___x_______x_xxx_x__x____x_;
using WelreLio.__x_xx___x_x____x_____.___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_;
using WelreLio.___x_xx___x_x____x__x_.______x___x___x___x_x;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx____xx_xx____xx_x;
using static WelreLio.___xx_x_x_x_x__xx____x__._x__x_xxx_x_xxx_xx_x__;
using WelreLio.__x_xx___x_x____x_____._x__x______xx__x__x___;
using WelreLio.___xxxx_xx______xx__x__._________x___x__x___;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("NotesTable.JustifyRowLeft")]
	public class JustifyRowLeftMacro : __x_x____xxxx____xx__x_
	{
		public override string __xxxx__xxxxxx_xxx_xx
		{
			get
			{
				if (___x__xx__x___x____xx__x == null)
					return base.__xxxx__xxxxxx_xxx_xx;
				return base.__xxxx__xxxxxx_xxx_xx + Unscramble("öÒ¬\u00AD¹¹¹", "");
			}
		}

		static string Unscramble(string text, string key)
		{
			var seed = (char)(key[0] +
				key[1] +
				key[2] +
				key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		public override string _xx_____xx__xxx_xxxx_x
		{
			get
			{
				return base._xx_____xx__xxx_xxxx_x + Unscramble("", "Ä\u0085\u0014øfP½ö]");
			}
		}


		public override bool __x_x_xxx___x_x____x__xx(_xxx_x___x_x_x_x_x____ context)
		{
			if (___x__xx__x___x____xx__x != null)
				return !___x__xx__x___x____xx__x._xxxxx_x_xx_x_xx___x____;
			return base.__x_x_xxx___x_x____x__xx(context);
		}
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
		{
			return ___x__xx__x___x____xx__x != null ||
				(base._x_x_xxxx__xxxxx_____x(context) &&
					_x__x__xxxx_x_x__xxxx___);
		}

		public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx view, bool useCurrentRow)
		{
			var row = view._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.
				_x___x__xx__x_x_x_____xx;
			if (useCurrentRow && ___x__xx__x___x____xx__x != null)
				row = ___x__xx__x___x____xx__x._xx__xx_________x__x_;

			view._x_xxxxxxxx_xxx_xx_._x__x___xx__xxxx_____xx_(
				row, Ixlerio.___x__xxxxxxxx__x_x____.Left);
		}
	}
}
