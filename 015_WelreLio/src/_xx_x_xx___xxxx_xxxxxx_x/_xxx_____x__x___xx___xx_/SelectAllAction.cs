/*
 * Command "Edit.SelectAll", always available, that lets the current document handle the request
 * when it can and otherwise uses the shared handler on
 * _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.
 */
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio._x__x_x_x_x___x_xx__x____.__x____x__xx___xxxx_____x;
using WelreLio.__xx_x_xx_xx_x_xxx_x_.__xx_x_x_x__xx___x_xx__x_;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("Edit.SelectAll")]
	public class SelectAllAction : _xx_xxxx_xxxxxxxx__xxx_
	{
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ parameter)
		{
			return true;
		}

		protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ parameter)
		{
			var doc = __x_x___x__x__x_xxx_x_x;
			// The document's own call runs only if the document exists and
			// _x____x__xxx____xx___x__ is set. A true result means the request was handled, so the
			// fallback is skipped.
			if (doc != null && doc._x____x__xxx____xx___x__ && doc.__x___xx____xxxxxxxxxxxx.__xx_xx__xxx_x_xxxxxx__())
			{
				return;
			}
			_x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._xx_xx_xxxxxxx___x____xx();

		}

	}
}
