/*
 * Draws an image clipped to a rectangle whose four corners each have their own radius, with a
 * helper fitting the image's aspect ratio into Bounds. The Image setter queues a redraw only when
 * the image changes, and OnDraw draws nothing while it is null.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class RoundedImageCanvas : Canvas
    {
        private Image image;
        private double topLeftRadius;
        private double topRightRadius;
        private double bottomLeftRadius;
        private double bottomRightRadius;
        public Widget AsWidget => this;
        public Image Image
        {
            get => image;
            set
            {
                if (image == value)
                    return;
                image = value;
                QueueDraw();
            }
        }
        /// <summary>
        /// Uses one radius for all corners and, when an image is given, requests its size for the
        /// widget; the four-radius constructor sets no size request.
        /// </summary>
        public RoundedImageCanvas(Image image, double radius)
        {
            Image = image;
            topLeftRadius = radius;
            topRightRadius = radius;
            bottomRightRadius = radius;
            bottomLeftRadius = radius;
            if (image != null)
            {
                WidthRequest = image.Width;
                HeightRequest = image.Height;
            }
        }
        public RoundedImageCanvas(Image image,double topLeftRadius,double topRightRadius,double bottomRightRadius,double bottomLeftRadius)
        {
            Image = image;
            this.topLeftRadius = topLeftRadius;
            this.topRightRadius = topRightRadius;
            this.bottomRightRadius = bottomRightRadius;
            this.bottomLeftRadius = bottomLeftRadius;
        }
        protected override void OnDraw(Xwt.Drawing.Context ctx, Rectangle dirtyRect)
        {
            if (image == null)
                return;
            // The aspect ratio is width over height, e.g. 2 for a 200x100 image.
            Rectangle imageRect = __x__x___x_xx_x__xxx__x_.__x_x__x_____xxx_x____x(Bounds, image.Width / image.Height);
            // Save and Restore keep the rounded clip from lasting beyond this image.
            ctx.Save();
            __x__x___x_xx_x__xxx__x_.___x______x_xxxx_xxxx_x(ctx, imageRect, topLeftRadius, topRightRadius, bottomRightRadius, bottomLeftRadius);
            ctx.Clip();
            ctx.DrawImage(image, imageRect, 1);
            ctx.Restore();
        }
    }
}
