/*
 * ImageView is a canvas that draws one image scaled into its bounds by one of five modes. After
 * the mode sizes the image, an extra Scale factor is applied, and the result is centered in the
 * bounds and drawn at the given Opacity. Setting Image, Scale or Opacity to a new value queues a
 * redraw; setting the same value does nothing.
 */
using System;
using Xwt.Drawing;
using Xwt;

namespace WelreLio.Controls
{
    public class ImageView : Canvas
    {
        /// <summary>
        /// Fit and Fill keep the aspect ratio, ShrinkToFit only ever scales down, Stretch ignores
        /// the aspect ratio, and Original keeps the pixel size.
        /// </summary>
        public enum ScaleMode
        {
            Fit,
            ShrinkToFit,
            Fill,
            Stretch,
            Original
        }

        private Image image;
        private ScaleMode scaleMode = ScaleMode.Fit;
        /// <summary>
        /// This multiplier is applied after the scale mode, so a value of 2 with Fit draws the
        /// image at twice the fitted size.
        /// </summary>
        private double scale = 1;

        public double Scale
        {
            get { return scale; }
            set
            {
                if (scale == value)
                {
                    return;
                }
                scale = value;
                QueueDraw();
            }
        }

        private double opacity = 1;

        public double Opacity
        {
            get { return opacity; }
            set
            {
                if (opacity == value)
                {
                    return;
                }
                opacity = value;
                QueueDraw();
            }
        }

        /// <summary>
        /// A non-null image sets the widget's requested size to the image's natural size. A null
        /// image keeps the previous request and draws nothing.
        /// </summary>
        public Image Image
        {
            get { return image; }
            set
            {
                if (image == value)
                {
                    return;
                }
                image = value;
                if (image != null)
                {
                    WidthRequest = image.Width;
                    HeightRequest = image.Height;
                }
                QueueDraw();
            }
        }

        public ImageView(Image image, ScaleMode mode)
        {
            Image = image;
            scaleMode = mode;
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            DrawScaledImage(ctx, Bounds);
        }

        /// <summary>
        /// Works out a width and height from the mode and the two aspect ratios, multiplies them by
        /// scale, and centers the result on the middle of the bounds.
        /// </summary>
        protected void DrawScaledImage(Context ctx, Rectangle bounds)
        {
            if (image == null)
            {
                return;
            }
            double width, height;
            double imageAspect = image.Width / image.Height;
            double boundsAspect = bounds.Width / bounds.Height;
            Rectangle target;
            switch (scaleMode)
            {
                // Fit matches the axis where the image is relatively wider. A 200x100 image
                // (aspect 2) in 100x100 bounds (aspect 1) gets width 100 and height
                // 100*(100/200)=50.
                case ScaleMode.Fit:
                    if (imageAspect > boundsAspect)
                    {
                        width = bounds.Width;
                        height = image.Height * (bounds.Width / image.Width);
                    }
                    else
                    {
                        height = bounds.Height;
                        width = image.Width * (bounds.Height / image.Height);
                    }
                    break;
                // The factor is capped at 1. A 50x50 image in 100x100 bounds gives factor min(1,
                // 2)=1 and stays 50x50.
                case ScaleMode.ShrinkToFit:
                    double factor;
                    if (imageAspect > boundsAspect)
                    {
                        factor = Math.Min(1, bounds.Width / image.Width);
                    }
                    else
                    {
                        factor = Math.Min(1, bounds.Height / image.Height);
                    }
                    width = image.Width * factor;
                    height = image.Height * factor;
                    break;
                // Fill uses the opposite comparison to Fit, so the image covers the bounds and
                // overflows on one axis. A 200x100 image in 100x100 bounds gets height 100 and
                // width 200.
                case ScaleMode.Fill:
                    if (imageAspect < boundsAspect)
                    {
                        width = bounds.Width;
                        height = image.Height * (bounds.Width / image.Width);
                    }
                    else
                    {
                        height = bounds.Height;
                        width = image.Width * (bounds.Height / image.Height);
                    }
                    break;
                case ScaleMode.Stretch:
                    width = bounds.Width;
                    height = bounds.Height;
                    break;
                case ScaleMode.Original:
                    width = image.Width;
                    height = image.Height;
                    break;
                // Reached only for a value outside the declared enum members.
                default:
                    throw new InvalidOperationException();
            }
            width *= scale;
            height *= scale;
            // The offset is negative when the scaled image is larger than the bounds, so any
            // overflow is split evenly on both sides.
            target = new Rectangle(bounds.X + bounds.Width / 2 - (width / 2), bounds.Y + bounds.Height / 2 - (height / 2), width, height);
            ctx.DrawImage(image, target, opacity);
        }
    }
}
