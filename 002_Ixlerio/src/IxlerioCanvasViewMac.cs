/*
 * Renders a sheet onto a Skia-backed AppKit view. The DrawRect override records the dirty area,
 * flipped to top-down Skia coordinates, before the base class raises PaintSurface. The paint
 * handler then applies the surface zoom and the sheet scale, offsets by the view's top and the
 * sheet's content offset, clears that region white and has the sheet draw into it. Redraw requests
 * from other threads are sent to the main thread and flipped back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using CoreGraphics;
using SkiaSharp;
using SkiaSharp.Views.Mac;

namespace Ixlerio
{
	/// <summary>
	/// Ixlerio canvas view mac.
	/// </summary>

	[Foundation.Register ("IxlerioSKCanvasView"), DesignTimeVisible (true)]
	public class IxlerioCanvasViewMac : SKCanvasView, IMacIxlerioCanvasView
	{

		/// <summary>
		/// Supplies the zoom factor read on each paint once a sheet is set.
		/// </summary>
		IxlerioSurface surface;
		SKPaint bgPaint;
		readonly bool isMac;

		SKPaint textPaint = new SKPaint {
			Color = new SKColor(64, 0, 0, 64),
		};

		Stopwatch stopwatch = new Stopwatch();

		public IxlerioCanvasViewMac (CGRect frame, IxlerioSurface surface) : base (frame)
		{
			SetSurface (surface);

			this.PaintSurface += SkglViewOnPaintSurface;

			bgPaint = new SKPaint { Color = new SKColor (255, 255, 255) };
		}
			
		#region IMacIxlerioCanvasView

		public void SetSurface(IxlerioSurface iSurface)
		{
			surface = iSurface;
		}

		#endregion


		#region IIxlerioCanvasView

		public void RemoveFromSuperview ()
		{
			this.Dispose (true);
		}

		#endregion

		/// <summary>
		/// Painting is skipped entirely while this is null.
		/// </summary>
		public IIxlerioSheet Sheet { private get; set; }
		/// <summary>
		/// Skgl the view on invalidate surface.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		void SkglViewOnPaintSurface (object sender, SKPaintSurfaceEventArgs args)
		{
			if (Sheet == null) {
				return;
			}

			var iCanvas = args.Surface.Canvas;

			if (surface.Zoom != 1.0f) {
				args.Surface.Canvas.Scale ((float)surface.Zoom);
			}

			iCanvas.Save ();

			var scale = Sheet.ZoomOutFactor;

			iCanvas.Scale (scale);

			// Frame.Top 200, scale 2 and ContentOffset 50 give 200/2 - 50 = 50, so the canvas
			// shifts up by 50.
			float yOffset = (float)this.Frame.Top/(float)scale - Sheet.ContentOffset;
			if (yOffset != 0.0f) {
				iCanvas.Translate (0, -yOffset);
			}

			// Dirty rect (0,0,400,300) with yOffset 50 and scale 2 becomes (0,50,200,200);
			// shifting keeps the height, then width and height are divided by the scale.
			var clipRect = aoiRect;
			clipRect.Top += yOffset;
			clipRect.Bottom += yOffset;
			clipRect.Right = clipRect.Left + clipRect.Width/(float)scale;
			clipRect.Bottom = clipRect.Top + clipRect.Height/(float)scale;

			iCanvas.DrawRect (clipRect, bgPaint);

			bool? nullableF = null;

			Sheet.Invalidate (iCanvas, clipRect, computeUndocked: false, commitOnly: false, isPrint: false, fCurrentZoomMode: out nullableF, doZoom: false);

			// Undoes the sheet scale and translation; the surface zoom was applied before Save and
			// is not undone here.
			iCanvas.Restore ();

			iCanvas.Flush ();
		}

		void DrawDebugText (SKCanvas iCanvas, string label)
		{
			iCanvas.DrawText (label, 4, 10, textPaint);

			iCanvas.RotateDegrees (90, 4, 0);
			string text = FrameCountLabelText;
			float fps = 0;
			if (stopwatch.ElapsedMilliseconds != 0)
				fps = 1000 / stopwatch.ElapsedMilliseconds;
			text = text + Decode("\x95", "WRTQ") + $"{fps}" + Decode("¨ÉÆÎ", "WRTQ");
			if (!string.IsNullOrEmpty (text)) {
				iCanvas.DrawText (text, 4, 0, textPaint);
			}
			stopwatch.Restart();
		}

		static string Decode(string input, string consKey2)
		{
			// Only the first four key characters count; their code sum is the base XOR key.
			int keySum = consKey2[0]+consKey2[1]+consKey2[2]+consKey2[3];
			char key = (char)keySum;
			char[] chars = input.ToCharArray ();
			for (int i = 0; i < chars.Length; ++i)  {
				// The modulo binds before the XOR, so each character is XORed with (key + 7i) mod
				// 255.
				chars [i] = (char)(chars [i] ^ (key + i * 7) % 255);
			}
			return new string (chars);
		}

		public String FrameCountLabelText { get; set; }

		float FlipY(float y) {
			// Converts between AppKit's bottom-up and Skia's top-down y axis.
			return (float)Bounds.Height-y;
		}

		SKRect FlipY(SKRect iRect) {
			// Height 500 with Top 100 and Bottom 150 yields Top 350 and Bottom 400; the ends swap
			// so Top stays the smaller value.
			float iBottom = FlipY(iRect.Bottom);
			float iTop = FlipY(iRect.Top);
			iRect.Top = iBottom;
			iRect.Bottom = iTop;
			return iRect;
		}

		public SKRect aoiRect { get; private set; }

		public SKRect aoi { get; private set; }
		public SKRect Boundsiznt {
			get {
				return Frame.GetSKRect();

			}
			set { aoi = value;
				Frame = value.GetCGRect ();
			}
		}

		static readonly WelreLio.ILogger _logger = WelreLio.Logger.Create (Decode ("iLJV\u0010\u0008-0t*\r\u0015\u0017.ÏÈó÷ÖÆÝãÕ¦½", "âÔ\u008FÚ}\u0091M="));

		public override void DrawRect (CGRect aoi) {
			try {
				// Must be stored before base.DrawRect, which raises PaintSurface, where the
				// handler reads it.
				aoiRect = new SKRect ((float)aoi.X, (float)aoi.Y, (float)aoi.Right, (float)aoi.Bottom);
				aoiRect = FlipY (aoiRect);
				base.DrawRect (aoi);
			} catch (Exception e) {
				_logger.Error (Decode ("¨²", "ª§g°Èo\u0081¾\u0080QNµ") + $"{e}");
			}
		}

		public void SetNeedsDisplayOut (SKRect r) {
			// Marshals to the main thread, then converts back to AppKit coordinates.
			BeginInvokeOnMainThread (() => {
				r = FlipY (r);
				SetNeedsDisplayInRect (new CGRect (r.Left, r.Top, r.Width, r.Height));
			});
		}

		#region -   NSView non-responder events.?

		/// <summary>
		/// The click that activates the window also reaches this view.
		/// </summary>
		public override bool AcceptsFirstMouse (AppKit.NSEvent theEvent) {
			return true;
		}

		#endregion
	}
}
