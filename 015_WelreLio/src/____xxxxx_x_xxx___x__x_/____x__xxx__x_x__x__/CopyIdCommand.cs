/*
 * Defines the context command "Brain.CopyId". It copies the _xx__xx_x___xxxx_xx_xx value of the
 * selected _xx_x__x___x_xx_x___x_x_ to the clipboard as text. Availability needs at least one such
 * item.
 */
using System;
using System.Linq;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.____x__xxx__x_x__x__xx_;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[ExportCtxCommand("Brain.CopyId")]
	public class CopyIdCommand : _xx__x____xx____xxxxxx
	{
		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
		{
			return _x___xx__xx_xx____x___x.__xxx____xx__x_x__x___x_().Any((_x___xx__xx_xx____x___x item) => item is _xx_x__x___x_xx_x___x_x_);
		}

		protected override void ____x________xxxx__x__xx( _xxxx_xx_xx_xx___x_x context )
		{
			// Single expects exactly one matching item and throws InvalidOperationException when
			// there are two or more.
			Clipboard.SetText(((_xx_x__x___x_xx_x___x_x_)_x___xx__xx_xx____x___x.__xxx____xx__x_x__x___x_().Single((_x___xx__xx_xx____x___x item) => item is _xx_x__x___x_xx_x___x_x_))._xx__xx_x___xxxx_xx_xx.ToString());
		}
	}
}
