/*
 * Command registered as Edit.CopyAsText; it takes its availability from CopyAsCommandBase and on
 * execute makes one call on the same object chain that the base checks.
 */
using CalsaVia.ManagedCode;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._xxxx__xx__x___xxxxx__;

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
	[______xx_x_xxxxx_x_x_x_("Edit.CopyAsText")]
	public class CopyAsTextCommand : CopyAsCommandBase
	{
		protected override void _xx__x__x__xx_xxxxx_x(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			__xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.___xx__xxx___x__x_xxxxx_._x_xx_x_x__x_x________xx();
		}
	}
}
