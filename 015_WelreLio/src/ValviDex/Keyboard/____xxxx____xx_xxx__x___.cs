/*
 * Keyboard condition, tagged CursorInTable, that passes when the cursor's column or either
 * neighbouring column satisfies the _x___xxxxxx_xx_xxx_x_x predicate.
 */
using Xwt;
using WelreLio.Core.Models;
using Ixlerio.Helpers;
using WelreLio.ValviDex.Windows;

namespace WelreLio.ValviDex.Keyboard
{
	[___xx_xx__xx_xx_xx_x___x("CursorInTable")]
	public class ____xxxx____xx_xxx__x___ : __x_x_x_x_x_x__x___xx__x
	{
		public override bool ______xxxx_xx_xx____xx_x
		{
			get
			{
				return true;
			}
		}

		public override bool _xxxx_xx___x___xxxx___x_(_x__x__x___x_x__xxxx_x context)
		{
			// The null-conditional chain returns false for a missing context, member or cursor
			// position before any column is read.
			if (context?._x__xxx___x__x_____xxxx_?.___xxxx_xxxxx__xx_xxx_x?._x____xx_xxx__x_x_____?.____x__xxxxxx__x__x__xx_ == null)
			{
				return false;
			}
			int column = context._x__xxx___x__x_____xxxx_.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._xx___xx_x__x__x_x_x__x._xxx_x__x_xx_xx_x_x_x_;
			bool current = context._x__xxx___x__x_____xxxx_.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____._x___xxxxxx_xx_xxx_x_x.________x__xx___xxxxx___(column);
			// Neighbours are asked only when the current column fails: for column 3 the predicate
			// checks 3, then 4 and 2, and any true result passes.
			bool next = !current && context._x__xxx___x__x_____xxxx_.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____._x___xxxxxx_xx_xxx_x_x.________x__xx___xxxxx___(column + 1);
			bool previous = !current && context._x__xxx___x__x_____xxxx_.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____._x___xxxxxx_xx_xxx_x_x.________x__xx___xxxxx___(column - 1);
			return current || previous || next;
		}
	}
}
