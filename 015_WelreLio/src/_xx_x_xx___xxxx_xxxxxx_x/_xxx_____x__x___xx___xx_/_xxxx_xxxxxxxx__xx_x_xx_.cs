/*
 * Defines the action tagged "NotesTable.MergeTables". It is visible when a lookup on
 * _xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_ reports success, and enabled when a static flag
 * is also true. Running it calls one parameterless method on the view's _x_xxxxxxxx_xxx_xx_.
 */
using System.Collections.Generic;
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
	[______x_x__xxx___xxx__x_("NotesTable.MergeTables")]
	public class _xxxx_xxxxxxxx__xx_x_xx_ : __x_x____xxxx____xx__x_
	{
		public override bool __x_x_xxx___x_x____x__xx(_xxx_x___x_x_x_x_x____ context)
		{
			// The two lists only satisfy the out parameters and are then discarded; just the
			// returned bool counts, and the lookup runs again on every visibility and enabled
			// check.
			System.Collections.Generic.List<int> first, second;
			return _xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_.
				_x_x__xxxxxx_x_x__xx___(out first, out second);
		}
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
		{
			return __x_x_xxx___x_x____x__xx(context) && _xx_xxxx_xxxxxxxx__xxx_.
				__x__xxx_xxx_xxxx_______;
		}

		public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx view, bool useCurrentRow)
		{
			view._x_xxxxxxxx_xxx_xx_._____xxx_____xx____x____();
		}
	}
}
