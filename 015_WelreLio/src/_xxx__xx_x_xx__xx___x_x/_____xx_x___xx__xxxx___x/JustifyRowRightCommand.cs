/*
 * Command "NotesTable.JustifyRowRight" passes Ixlerio.__x____x____xxxx___xxx_x.Right to a justify
 * call on a window member, and its behavior splits on whether _xx_xx__x_xxx_x_x_xxxxx_ is null.
 * When that field is set, the first string property gains a suffix, the first check negates the
 * field's flag, the second check always passes, and a context-menu run targets the field's own
 * cell. When it is null, both checks defer to the base class, and the second also needs
 * _x__xx__xxx__x___xx__x_.
 */
using Ixlerio;
using Ixlerio._x__xx__x_xxxxx_xx______;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_._x___xx_xx_xxx_____x____;
using WelreLio._xxx______xxxxx_xx__xxx_._xxx____x_x_xx_____xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.JustifyRowRight")]
	public class JustifyRowRightCommand : _x_x____x_x_xx_xx___xxx_
	{
		public override string __xx_x__x_____x___xx_
		{
			get
			{
				if (_xx_xx__x_xxx_x_x_xxxxx_ == null)
				{
					return base.__xx_x__x_____x___xx_;
				}
				return base.__xx_x__x_____x___xx_ + Decode("XHFK_S#", "4\u0097pÝzø");
			}
		}

		/// <summary>
		/// Key's first four characters are summed into c; each character i of text is XORed with (c
		/// + 7i) % 255.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}

			return new string(array);
		}

		public override string ___x_x__xxxx__x_xxx__
		{
			get
			{
				// Unlike the property above, this one appends its suffix unconditionally.
				return base.___x_x__xxxx__x_xxx__ + Decode("öÒ¬\u00AD¹¹¹", "½iM@½Cõ");
			}
		}

		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x commandArgs)
		{
			if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
			{
				// With the field set, the base check is skipped entirely and the answer is the
				// inverse of the field's flag.
				return !_xx_xx__x_xxx_x_x_xxxxx_.__x___x_x___xx_x_xx__xxx;
			}
			return base._xx_x_xxxx__x__x___x_xxx(commandArgs);
		}

		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x commandArgs)
		{
			if (_xx_xx__x_xxx_x_x_xxxxx_ == null)
			{
				return base.___x_x_x_xxx_xx_x_x__xx_(commandArgs) && _x__xx__xxx__x___xx__x_;
			}
			return true;
		}

		public override void _____x_x_x_xxxxx_x_x__(_xx__x_x__x_xxx_x___xxxx window, bool fromContextMenu)
		{
			Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x cell = window._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_;
			// Only a context-menu run with the field set overrides the cell; every other run uses
			// the window's current one.
			if (fromContextMenu && _xx_xx__x_xxx_x_x_xxxxx_ != null)
			{
				cell = _xx_xx__x_xxx_x_x_xxxxx_.__x______x_x_xxxxxx_x;
			}
			window._x__x___x___xx_xx_xx_._x___xx_xx__xx_xxxxx_xxx(cell, Ixlerio.__x____x____xxxx___xxx_x.Right);
		}
	}
}
