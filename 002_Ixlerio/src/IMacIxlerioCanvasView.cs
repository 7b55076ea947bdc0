using CoreGraphics;
using SkiaSharp;
using SkiaSharp.Views.Mac;


namespace Ixlerio
{
	public interface IMacIxlerioCanvasView: IIxlerioCanvasView
	{
		[WelreLio.UmbraPreserve]
		void RemoveFromSuperview ();

		void SetSurface (IxlerioSurface surface);
	}

}
