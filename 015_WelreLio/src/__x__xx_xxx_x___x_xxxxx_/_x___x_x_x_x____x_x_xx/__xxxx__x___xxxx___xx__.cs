/*
 * Command registered as "Notes.InsertTable". It is enabled when the base check passes, the caret
 * line fails a test on the document, and a flag on the editor state is set. Running it opens a
 * popup anchored to a widget of the argument and places it just below that widget.
 */
using WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_;
using WelreLio._xx_xx_x___xxx_x_xx__;
using Xwt;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
	[____xx___xx_xx_xx_x_xxx_("Notes.InsertTable")]
	public class __xxxx__x___xxxx___xx__ : __xxxx______xxx____xx__x
	{
		public override bool _x____xxx_xx___x__xx___x( __x_xxx____xxx_xx_xx_xx_ ____xxx_x_x__x_x_xx_x )
		{
			if(!base._x____xxx_xx___x__xx___x(____xxx_x_x__x_x_xx_x))
				return false;
			// Only the line number of the caret's start is tested, so the column does not matter.
			if(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._xxxxx_x__x__xxx__x___x_._x_x_xx_xx_xxx_x_x__x_x_(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x._xx___xxx__xxxxxxxx_x___))
				return false;
			return _xxxxxx______x_x_xxxxx__._____xx_xxxxxx_xxxxxx_xx;
		}

        public override void __x_x______x_x_______xx( __xx__xx_xxx__xx__ _x__xxxxxxxxxx_x_xxx_ )
        {
			____x_x_x_x___xxxxx_x_xx tablePopup = new ____x_x_x_x___xxxxx_x_xx(_x__xxxxxxxxxx_x_xxx_._xxxx__x___xx_x_x___.______xxxxxxxx__xx_x_x_x,_x__xxxxxxxxxx_x_xxx_);
			// The widget position is converted to screen coordinates first, so the popup is placed
			// in the same coordinate space as the widget's ScreenBounds.
			Xwt.Point location = _xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_.__x__xx__x_x____xxx_x(_x__xxxxxxxxxx_x_xxx_._xxxx__x___xx_x_x___.______xxxxxxxx__xx_x_x_x);
			// Moving down by the widget's height puts the popup's top edge at the widget's bottom
			// edge. For example, a widget at Y=200 with height 24 gives Y=224.
			location.Y+=_x__xxxxxxxxxx_x_xxx_._xxxx__x___xx_x_x___.______xxxxxxxx__xx_x_x_x.ScreenBounds.Height;
			tablePopup.Location=(location);
			tablePopup.Show( );
        }
	}
}
