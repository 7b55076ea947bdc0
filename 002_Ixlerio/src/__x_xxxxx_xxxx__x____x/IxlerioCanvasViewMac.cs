using AppKit;
using Foundation;
using Ixlerio._x_________x_xx_x___x____x;
using Ixlerio._x___x_x___x_x__x___x;
using Ixlerio.__x_x__x__x_____xx_____;
using SkiaSharp;
using SkiaSharp.Views.Mac;
using System;
using System.ComponentModel;
using System.Diagnostics;
using WelreLio;
using CoreGraphics;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;

namespace Ixlerio.__x_xxxxx_xxxx__x____x
{
	[Register("IxlerioSKCanvasView")]
    [DesignTimeVisible(true)]
    public class IxlerioCanvasViewMac : SKCanvasView, IMacIxlerioCanvasView
    {
		private static readonly ILogger logger = _xx___x_xx__x___x_x_x_x.GetLogger(DecodeString("÷¦°°ö\u0092\u0087\u008EÚ°fppKTeLZM#:\u0006>;\u0012", ""));

		_xx___x_x___x__xxxx__x displayContext;
		SKPaint backgroundPaint;
		SKPaint debugTextPaint = new SKPaint { Color = new SKColor(0x40, 0, 0, 0x40) };
		readonly bool useFrameRect;
		Stopwatch frameStopwatch = new Stopwatch ();

        public IxlerioCanvasViewMac(CGRect frame, _xx___x_x___x__xxxx__x context) : base(frame)
        {
            __xxx_x_x_xxxx__x__xxx__(context);

            PaintSurface += OnPaintSurface;

            backgroundPaint = new SKPaint()
            {
                Color = new SKColor(255, 255, 255)
            };
		}

		static string DecodeString (string encoded, string key) {
			var seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char [] chars = encoded.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}

		public void __xxx_x_x_xxxx__x__xxx__(_xx___x_x___x__xxxx__x context)
        {
            displayContext = context;
        }

        public void _xx_x___x__x_xxxxx_xxx_x()
        {
            Dispose(true);
        }

        //   ////////////////////////////////////////////////////////////////////   //
        //   //                                                                //   //
        //   //                           Métodos públicos                     //   //
        //   //                                                                //   //
        //   ////////////////////////////////////////////////////////////////////   //

        public IIxlerioSheet __x_x__xxxxxx__x_xxxxxxx { private get; set; }

		void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
		{
			if (__x_x__xxxxxx__x_xxxxxxx == null)
				return;

			if (displayContext._______x_xxxx___x__xxx != 1f)
				e.Surface.Canvas.Scale((float)displayContext._______x_xxxx___x__xxx);

			e.Surface.Canvas.Save();
			e.Surface.Canvas.Scale(__x_x__xxxxxx__x_xxxxxxx._xxxxx_x__xxxx___xx_xxx);
			var verticalOffset = (float)Frame.Top / __x_x__xxxxxx__x_xxxxxxx._xxxxx_x__xxxx___xx_xxx - __x_x__xxxxxx__x_xxxxxxx.__x__x_xx__x_xxxxx___;

			if (verticalOffset != 0.0f)
				e.Surface.Canvas.Translate(0, -verticalOffset);

			var visibleRect = __xx___xx_x____xx_xxx__;

			visibleRect.Top += verticalOffset;
			visibleRect.Bottom += verticalOffset;
			visibleRect.Right = visibleRect.Left + visibleRect.Width / __x_x__xxxxxx__x_xxxxxxx._xxxxx_x__xxxx___xx_xxx;
			visibleRect.Bottom = visibleRect.Top + visibleRect.Height / __x_x__xxxxxx__x_xxxxxxx._xxxxx_x__xxxx___xx_xxx;

			e.Surface.Canvas.DrawRect(visibleRect, backgroundPaint);

			bool? isAnyMHC;
			__x_x__xxxxxx__x_xxxxxxx.__x_x__xx_xxxx_x_x_x__(e.Surface.Canvas, visibleRect, false, false, false, out isAnyMHC, false);

			e.Surface.Canvas.Restore();

			e.Surface.Canvas.Flush();
		}

		void DrawDebugText(SKCanvas canvas, string text)
		{
			canvas.DrawText(text, 4, 10, debugTextPaint);
			canvas.RotateDegrees(90, 4, 0);
			var info = __x_xxx_x_x_x__xxxxxxx_x;
			float framesPerSecond = 0;
			if (frameStopwatch.ElapsedMilliseconds != 0)
				framesPerSecond = 1000 / frameStopwatch.ElapsedMilliseconds;

			info += DecodeString ("Å", "") + $"{framesPerSecond}" + DecodeString("\tvgm", "\u00A0ºÖöýt\u000B\u0011");
			if (!string.IsNullOrEmpty(info))
				canvas.DrawText(info, 4, 0, debugTextPaint);

			frameStopwatch.Restart();
		}

		public string __x_xxx_x_x_x__xxxxxxx_x { get; set; }

		float FlipY(float y)
		{
			return (float)Bounds.Height - y;
		}

		SKRect FlipY(SKRect rect)
		{
			var top = FlipY(rect.Bottom);
			var bottom = FlipY(rect.Top);

			rect.Top = top;
			rect.Bottom = bottom;
			return rect;
		}

		public SKRect __xx___xx_x____xx_xxx__ { get; private set; }
		public SKRect ___xx__xxx__xx____xxxx__ { get; private set; }

		public SKRect ___xx_x_x__xx_xx_xx_xxx_
		{
			get
			{
				return _x_xx__x_xxxx________xx.GetSKRect(Frame);
			}
			set
			{
				___xx__xxx__xx____xxxx__ = value;
				Frame = _x_xx__x_xxxx________xx.GetCGRect(value);
			}
		}

		public override void DrawRect(CGRect dirtyRect)
		{
            try
            {
				__xx___xx_x____xx_xxx__ = new SKRect((float)dirtyRect.X, (float)dirtyRect.Y, (float)dirtyRect.Right, (float)dirtyRect.Bottom);
				__xx___xx_x____xx_xxx__ = FlipY(__xx___xx_x____xx_xxx__);
				base.DrawRect(dirtyRect);
			}
			catch (Exception e)
			{
				logger.___x_____xx_x__x____xx__(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(DecodeString("", "}½Ø¡U3Ji\u009C") + $"{e}"));
			}
		}

        public void ___xx_xxx_x_x__x_x_xx_x(SKRect rect)
        {
            BeginInvokeOnMainThread(() => {
				rect = FlipY(rect);

				SetNeedsDisplayInRect(new CGRect(rect.Left, rect.Top,
											rect.Width, rect.Height));
			});

		}

		public override bool AcceptsFirstMouse(NSEvent theEvent = null)
		{
			return true;
		}
	}
}
