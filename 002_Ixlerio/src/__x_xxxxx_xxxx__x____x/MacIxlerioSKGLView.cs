using AppKit;
using Foundation;
using Ixlerio._x_________x_xx_x___x____x;
using Ixlerio._x___x_x___x_x__x___x;
using Ixlerio.__x_x__x__x_____xx_____;
using Ixlerio._x____xx_x______xx_x;
using OpenGL;
using SkiaSharp;
using SkiaSharp.Views.Mac;
using System.ComponentModel;
using WelreLio;
using CoreGraphics;

namespace Ixlerio.__x_xxxxx_xxxx__x____x
{
	[Register("IxlerioSKGLView")]
    [DesignTimeVisible(true)]
    public class MacIxlerioSKGLView : _x__xxx_x_x___xx__x__x_, IMacIxlerioCanvasView
    {
        _xx___x_x___x__xxxx__x displayContext;
        SKPaint backgroundPaint;

        public MacIxlerioSKGLView(CGRect frame, _xx___x_x___x__xxxx__x context) : 
            base(frame)
        {
            __xxx_x_x_xxxx__x__xxx__(context);

            PaintSurface += OnPaintSurface;

            backgroundPaint = new SKPaint()
            {
                Color = new SKColor(255, 255, 255)
            };
        }

        public void __xxx_x_x_xxxx__x__xxx__(_xx___x_x___x__xxxx__x context)
        {
            displayContext = context;
        }

        public void __x_x_x_x____xxx_xxxx__()
        {
            Dispose(true);
        }

        //   ////////////////////////////////////////////////////////////////////   //
        //   //                                                                //   //
        //   //                           Métodos públicos                     //   //
        //   //                                                                //   //
        //   ////////////////////////////////////////////////////////////////////   //

        public IIxlerioSheet __x_x__xxxxxx__x_xxxxxxx { private get; set; }

        void OnPaintSurface(object sender, SKPaintGLSurfaceEventArgs e)
        {
            if (__x_x__xxxxxx__x_xxxxxxx == null)
                return;

            if (displayContext._______x_xxxx___x__xxx != 1)
                e.Surface.Canvas.Scale((float)displayContext._______x_xxxx___x__xxx);

            e.Surface.Canvas.Save();
            e.Surface.Canvas.Scale(__x_x__xxxxxx__x_xxxxxxx._xxxxx_x__xxxx___xx_xxx);
            var verticalOffset = (float)Frame.Top / __x_x__xxxxxx__x_xxxxxxx._xxxxx_x__xxxx___xx_xxx - __x_x__xxxxxx__x_xxxxxxx.__x__x_xx__x_xxxxx___;
            if (verticalOffset != 0.0f)
                e.Surface.Canvas.Translate(0, -verticalOffset);

            var visibleRect = _x_xx__x_xxxx________xx.GetSKRect(Bounds);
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

        public string __x_xxx_x_x_x__xxxxxxx_x { set; get; }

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

        public SKRect __xxxxx______xx__x__x { get; private set; }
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

        public void ___xx_xxx_x_x__x_x_xx_x(SKRect rect)
        {
            BeginInvokeOnMainThread(() =>
            {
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
