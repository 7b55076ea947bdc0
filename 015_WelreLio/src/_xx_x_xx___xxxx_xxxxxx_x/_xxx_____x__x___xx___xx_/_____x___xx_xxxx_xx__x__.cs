/*
 * Defines the action tagged "NotesTable.SplitTable". It is enabled only while the base class
 * allows it and the inherited flag _x__x__xxxx_x_x__xxxx___ is true. Running it hands the current
 * element's _x___x__xx__x_x_x_____xx to a method of the view's _x_xxxxxxxx_xxx_xx_.
 */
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
	[______x_x__xxx___xxx__x_("NotesTable.SplitTable")]
	public class _____x___xx_xxxx_xx__x__ : __x_x____xxxx____xx__x_
	{
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
		{
			return base._x_x_xxxx__xxxxx_____x(context) &&
				_x__x__xxxx_x_x__xxxx___;
		}

		/// <summary>
		/// The useCurrentRow argument is ignored, so the target is always the row taken from the
		/// view's current element.
		/// </summary>
		public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx view, bool useCurrentRow)
		{
			view._x_xxxxxxxx_xxx_xx_._x_xx_x_xxx__xxx_xx___x_(
				view._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.
				_x___x__xx__x_x_x_____xx);
		}
	}
}
