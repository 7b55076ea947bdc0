/*
 * Hosts an Ixlerio sheet in a Skia OpenGL view and paints it on each surface callback. The
 * painting applies the screen scale, then the zoom, then a vertical shift so that the visible part
 * of the sheet lands at the top of the view. Two sheet references are held: the attached sheet
 * supplies only the screen scale, and the settable Sheet property is what gets drawn. Invalidation
 * requests are flipped vertically and passed to AppKit on the main thread.
 */
using AppKit;
using CoreAnimation;
using CoreGraphics;
using CoreVideo;
using Foundation;
using Ixlerio.Interfaces;
using ObjCRuntime;
using SkiaSharp;
using SkiaSharp.Views.Mac;
using OpenGL;
using SkiaCommon;
using CalsaVia;
using IIxlerioCommon;
using System.ComponentModel;
using IxlerioKeyboardDevice;
using Sys;

namespace Ixlerio.MacCommon
{
	/// <summary>
	/// <para>Wraps a SKGlView to provide our IIxlerioCanvasView.  It offers these benefits:</para>
	/// <para>- Resolution Handling (Retina)</para>
	/// </summary>
	[Register("IxlerioSKGLView")]
	[DesignTimeVisible(true)]
	public class MacIxlerioSKGLView : KKSkiaGLView, IMacIxlerioCanvasView, IIxlerioCanvasView
	{		
		MacIxlerioSheet _useIt;
		SKPaint _backgroundPaint;
		public MacIxlerioSKGLView(CGRect frame, MacIxlerioSheet sheet) : base(frame)
		{  
			AttachSheet(sheet);
			PaintSurface += KKSkiaGLView_PaintSurface;
			_backgroundPaint = new SKPaint() { Color = new SKColor(255, 255, 255) };
		}

		public void AttachSheet(MacIxlerioSheet sheet)
		{
			_useIt = sheet;
		}

		public void Free()
		{
			Dispose(true);
		}

		public IIxlerioSheet Sheet {private get;set;}

		void KKSkiaGLView_PaintSurface(object sender,SKPaintGLSurfaceEventArgs e)
		{
            if (Sheet==null)
            {
                return;
            }

			// Painting stops early while Sheet is unset, but the attached sheet is read from here
			// on, so AttachSheet must have run. The screen scale is applied outside Save/Restore,
			// so Restore keeps it and undoes only the zoom and the shift.
			if (_useIt.ScreenScale != 1)
			{
				e.Surface.Canvas.Scale((float)_useIt.ScreenScale);
			}
			e.Surface.Canvas.Save();
			e.Surface.Canvas.Scale(Sheet.Zoom);
			// With Frame.Top 200, Zoom 2 and ScrollOffset 40, offset is 60: the canvas moves up 60
			// units and the drawn rect moves down 60.
			float offset = (float)Frame.Top / Sheet.Zoom - Sheet.ScrollOffset;
			if (offset != 0)
			{
				e.Surface.Canvas.Translate(0, -offset);
			}
			SKRect rect = this.Bounds.GetSKRect();
			rect.Top += offset;
			rect.Bottom += offset;
			// Dividing by zoom gives sheet units, so an 800-wide view at zoom 2 covers 400 units.
			// The Bottom set here replaces the one from the offset step, keeping the shifted Top
			// plus the scaled height.
			rect.Right = rect.Left + rect.Width / Sheet.Zoom;
			rect.Bottom = rect.Top + rect.Height / Sheet.Zoom;

			e.Surface.Canvas.DrawRect(rect, _backgroundPaint);
			bool? handled;
			Sheet.Draw(e.Surface.Canvas, rect,false,false,false,out handled, false);
			e.Surface.Canvas.Restore();
			e.Surface.Canvas.Flush();
		}

		public string ViewName{get;set;}

		/// <summary>
		/// Mirrors y against the view height: with a height of 500, y 100 becomes 400.
		/// </summary>
		private float FlipY(float y)
		{		
			return (float)Bounds.Height - y;
		}
		/// <summary>
		/// Swaps the flipped edges so Top stays above Bottom.
		/// </summary>
		private SKRect FlipY(SKRect rect)
		{
			float top = FlipY(rect.Bottom);
			float bottom = FlipY(rect.Top);
			rect.Top = top; 
			rect.Bottom = bottom;
			return rect;
		}

		public SKRect ScreenshotRect{get;private set;}
		public SKRect RequestedFrame{get;private set;}
		public SKRect ViewFrame
		{
			get
			{
				SKRect x = this.Frame.GetSKRect();
				return x;
			}
			set
			{
				RequestedFrame = value;
				this.Frame = value.GetCGRect();
			}
		}

		public void InvalidateRect(SKRect rect)
		{
			BeginInvokeOnMainThread(()=>{						

				// The flip and the display request run on the main thread, which lets callers on
				// any thread invalidate.
				rect = FlipY(rect);
				SetNeedsDisplayInRect(new CGRect(rect.Left, rect.Top, rect.Width, rect.Height));
			});
		}

		public override bool AcceptsFirstMouse(NSEvent theEvent)
		{
			return true;
		}
	}
}
