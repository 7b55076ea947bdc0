// Gap: the drawing helper of this folder (__x__x___x_xx_x__xxx__x_, called by ~26 of its canvases and windows) stands
// nowhere under any name; written from RoundedImageCanvas, with only the two members it calls: the image's rectangle
// (the image's aspect ratio kept, centred in the canvas; the canvas clips to it) and the path of a rectangle whose four
// corners are rounded by their own radii.
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public static partial class __x__x___x_xx_x__xxx__x_
    {
        /// <summary>The largest rectangle of the given width/height ratio that fits the bounds, centred in them.</summary>
        public static Rectangle __x_x__x_____xxx_x____x(Rectangle bounds, double aspectRatio)
        {
            double width = bounds.Width;
            double height = width / aspectRatio;
            if (height > bounds.Height)
            {
                height = bounds.Height;
                width = height * aspectRatio;
            }
            return new Rectangle(bounds.X + (bounds.Width - width) / 2, bounds.Y + (bounds.Height - height) / 2, width, height);
        }

        /// <summary>Adds the path of the rectangle with its corners rounded (clockwise from the top left).</summary>
        public static void ___x______x_xxxx_xxxx_x(Context ctx, Rectangle rect, double topLeft, double topRight, double bottomRight, double bottomLeft)
        {
            ctx.MoveTo(rect.Left + topLeft, rect.Top);
            ctx.LineTo(rect.Right - topRight, rect.Top);
            ctx.Arc(rect.Right - topRight, rect.Top + topRight, topRight, 270, 360);
            ctx.LineTo(rect.Right, rect.Bottom - bottomRight);
            ctx.Arc(rect.Right - bottomRight, rect.Bottom - bottomRight, bottomRight, 0, 90);
            ctx.LineTo(rect.Left + bottomLeft, rect.Bottom);
            ctx.Arc(rect.Left + bottomLeft, rect.Bottom - bottomLeft, bottomLeft, 90, 180);
            ctx.LineTo(rect.Left, rect.Top + topLeft);
            ctx.Arc(rect.Left + topLeft, rect.Top + topLeft, topLeft, 180, 270);
            ctx.ClosePath();
        }

        /// <summary>Join: DrawCenteredText of Ui/WidgetExtensions.cs, as the canvases of this folder call it (CalendarCanvas,
        /// VideoPlayerOverlay and RoundedTextButtonImage, whose twins ___x____x_x__x_x_x__xxx_/CalendarCanvas.cs and
        /// Widgets/MediaPlayerOverlay.cs call DrawCenteredText at the same places).</summary>
        public static void DrawCenteredText(Context ctx, Canvas canvas, Rectangle bounds, string text, double fontSize) => global::WelreLio.Ui.WidgetExtensions.DrawCenteredText(ctx, canvas, bounds, text, fontSize);
    }
}
