/*
 * Extends the shared canvas view contract with Mac superview removal and surface assignment.
 */
using CoreGraphics;
using SkiaSharp;
using SkiaSharp.Views.Mac;


namespace Ixlerio
{
	public interface IMacIxlerioCanvasView: Views.IIxlerioCanvasView
	{
		[WelreLio.UmbraPreserve]
		void RemoveFromSuperview ();

		void SetSurface (MacEditor.IxlerioEditorView surface);
	}

}
