using CoreGraphics;
using SkiaSharp;
using SkiaSharp.Views.Mac;


namespace Ixlerio
{
	public interface IMacIxlerioCanvasView: Views.IIxlerioCanvasView
	{
		[WelreLio.UmbraPreserve]
		void RemoveFromSuperview ();

		void SetSurface (_xxx_____x___xxxxxxx____.___x__x_x_x_xx___xx____x surface);
	}

}
