/*
 * Holds a screen position and a mouse zoom point, and hands all four values to the
 * _x__xx___x__xxxx__xx_x_x member whenever they change. The constructor sets a starting position;
 * resizing runs the base logic first.
 */
namespace Ixlerio._x______xx__xxxxxxx_xxx
{
	public class _xx_x_x_xx_xx__xxx__x___ : ___x_x__xxx_xx_x_x____
	{
		//当前屏幕x坐标
		private int screenX;
		//当前屏幕y坐标
		private int screenY;
		//鼠标缩放点x坐标
		private int zoomPointX;
		//鼠标缩放点y坐标
		private int zoomPointY;
		public _xx_x_x_xx_xx__xxx__x___(IIxlerioWrapperView view)
			: base(view)
		{
			____x_xx_x___x_xxxx_xxxx.__x__xxx_x____x____xx___ = ____x_xx_x___x_xxxx_xxxx._x_xx____x__xxxxx___x__;
			view.__x____x_xx___xx__x____();
			// Starting values: screen (5, 15), zoom point (0, 0), applied at once through
			// ApplyPosition.
			_xx_xx___x___xxx_____x_x(5, 15, 0, 0);
		}
		public override void ___x__x_xxxxxx______x_(int width, int height)
		{
			base.___x__x_xxxxxx______x_(width, height);
			_x__xx___x__xxxx__xx_x_x._x_xxx_xx_xxx___x_xx____ = true;
			_x__xx___x__xxxx__xx_x_x.________x__xxx_x______(0);
		}
		public override void _xx_xx___x___xxx_____x_x(int newScreenX, int newScreenY, int newZoomPointX, int newZoomPointY)
		{
			// All four fields are stored before ApplyPosition so it always forwards one consistent
			// set.
			screenX = newScreenX;
			screenY = newScreenY;
			zoomPointX = newZoomPointX;
			zoomPointY = newZoomPointY;
			ApplyPosition();
		}
		private void ApplyPosition()
		{
			// If the member is null, nothing is forwarded, but the stored values remain and the
			// next call still runs.
			_x__xx___x__xxxx__xx_x_x?._x_x_x__xx_x___x___x_x__(screenX, screenY, zoomPointX, zoomPointY);
			_xx__x_x_x_xxxxx_xx___();
		}
	}
}
