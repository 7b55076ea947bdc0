/*
 * Builds and positions the laid-out box for one thought and computes the points where links attach
 * to it. Create measures the thought's label and its name, pads the text size and centres a
 * rectangle on the given point. The anchor and connector properties place points along the top and
 * bottom edges according to IsDirected, Direction and the two flags _xx______xx____x____xx_x and
 * __x_xx_xxx__x_x_x__x_xxx. Most of them then pass the point through Rotate, which pivots around
 * the Location of __x_x__x__xxx_xx__xx__xx; the two link-point properties and Center return
 * unrotated points.
 */
using CoreFx.System.Drawing;
using WelreLio.Graphics;
using WelreLio.Graphics.Paths;
using WelreLio.Model.Icons;
using WelreLio.Model.Thoughts;
using WelreLio.Visual.Layout.Rendering;

namespace WelreLio.Visual.Layout
{

    public partial class ThoughtBox
    {
        /// <summary>
        /// Font size is baseFontSize times scale, cut to 70% below depth 0: base 20 at scale 1.5
        /// gives 30, or 21 at depth 1. An icon takes a square of fontSize, and 1.3 times that comes
        /// off maxWidth, so 200 becomes 172.7 with a 21-wide icon. The label, an override from
        /// renderer unless useOriginalName is set, decides the box size. The name is measured
        /// separately, and its returned string goes to the constructor. The label's returned string
        /// is stored in ____x_x__xx_____x_xx_x_. The rectangle is centred on centerX and centerY.
        /// </summary>
        public static ThoughtBox Create(PlexRenderer renderer, float centerX, float centerY, float baseFontSize, string fontName, TextStyle style, ThoughtIcon icon, float paddingX, float paddingY, PlexRenderer context, float maxWidth, float scale, Thought thought, int depth, LayoutDirection direction, bool isActive, bool useOriginalName)
        {
            float textWidth = 0f;
            float textHeight = 0f;
            float fontSize = baseFontSize * scale;
            if (depth > 0)
            {
                fontSize *= 0.7f;
            }
            float iconWidth = 0f;
            if (thought.HasIcon())
            {
                iconWidth = fontSize;
            }
            maxWidth -= iconWidth * 1.3f;
            string name = thought.Name;
            string label = name;
            if (renderer.GetLabelOverride(((BrainEntity)thought).Id) != null && !useOriginalName)
            {
                label = renderer.GetLabelOverride(((BrainEntity)thought).Id);
            }
            // maxWidth has already had the icon allowance removed and is multiplied by scale again
            // here, even though fontSize already includes scale.
            System.Collections.Generic.KeyValuePair<SizeF, string> measured = PlexRenderer.MeasureText(style, maxWidth * scale, label, fontName, fontSize);
            textWidth = measured.Key.Width;
            textHeight = measured.Key.Height;
            System.Collections.Generic.KeyValuePair<SizeF, string> measuredName = PlexRenderer.MeasureText(style, maxWidth * scale, name, fontName, fontSize);
            string wrappedName = measuredName.Value;
            // Padding and spacing are in font-size units: textWidth 100, fontSize 20, paddingX 1
            // and Spacing 0.2 give 100 + 24 + iconWidth.
            float width = textWidth + fontSize * (paddingX + style.Spacing) + iconWidth;
            float height = textHeight + fontSize * (paddingY + style.Spacing);
            RectangleF rect = new RectangleF(centerX - width / 2f, centerY - height / 2f, width, height);
            return new ThoughtBox(thought, direction, icon, wrappedName, rect, fontSize, fontName, textWidth, textHeight, context, isActive, useOriginalName, false, false)
            {
                ____x_x__xx_____x_xx_x_ = measured.Value
            };
        }
        /// <summary>
        /// Dimmed boxes are drawn at half opacity and all others at full opacity; no other values
        /// occur.
        /// </summary>
        private float Opacity
        {
            get
            {
                float opacity = 1f;
                if (IsDimmed)
                {
                    opacity = 0.5f;
                }
                return opacity;
            }
        }
        /// <summary>
        /// Equals LineHeight times (1 + scale + Spacing): LineHeight 10, scale 1 and Spacing 0.2
        /// give 10 + 12 = 22.
        /// </summary>
        public static float GetRowHeight(TextStyle style, float scale)
        {
            return style.LineHeight + style.LineHeight * (scale + style.Spacing);
        }
        /// <summary>
        /// A size of zero or below, including the default -1, keeps the current width and height. A
        /// positive size replaces them with a size-by-size square, and the box is then centred on
        /// the given point.
        /// </summary>
        public void CenterAt(PointF center, float size = -1f)
        {
            RectangleF area = DrawBounds;
            if (size > 0f)
            {
                area = new RectangleF(0f, 0f, size, size);
            }
            DrawBounds = new RectangleF(center.X - area.Width / 2f, center.Y - area.Height / 2f, area.Width, area.Height);
        }
        /// <summary>
        /// Any side not listed falls back to the left anchor.
        /// </summary>
        public PointF GetAnchor(LinkRouter.AnchorSide side)
        {
            switch (side)
            {
                case LinkRouter.AnchorSide.Top:
                    return TopAnchor;
                case LinkRouter.AnchorSide.Bottom:
                    return BottomAnchor;
                case LinkRouter.AnchorSide.Right:
                    return RightAnchor;
                case LinkRouter.AnchorSide.Left:
                    return LeftAnchor;
                default:
                    return LeftAnchor;
            }
        }
        /// <summary>
        /// Returns the midpoint of a rotated point on the top edge of DrawBounds and one on the
        /// bottom edge. For Left or Up the ends sit 3 and 1 units of _______x_x__x__xx___ in from
        /// the right, so the midpoint lies 2 units in. Otherwise they sit 1 and 3 units in from the
        /// left. Undirected boxes use half the height either side of the horizontal middle, so the
        /// midpoint falls on the middle.
        /// </summary>
        public virtual PointF ConnectorPoint
        {
            get
            {
                PointF start;
                if (IsDirected)
                {
                    if (Direction == LayoutDirection.Left || Direction == LayoutDirection.Up)
                    {
                        start = Rotate(new PointF(DrawBounds.Right - _______x_x__x__xx___ * 3f, DrawBounds.Top));
                    }
                    else
                    {
                        start = Rotate(new PointF(DrawBounds.Left + _______x_x__x__xx___ * 1f, DrawBounds.Top));
                    }
                }
                else
                {
                    start = Rotate(new PointF(0.5f * DrawBounds.Left + 0.5f * DrawBounds.Right - DrawBounds.Height * 0.5f, DrawBounds.Top));
                }
                PointF end;
                if (IsDirected)
                {
                    if (Direction == LayoutDirection.Left || Direction == LayoutDirection.Up)
                    {
                        end = Rotate(new PointF(DrawBounds.Right - _______x_x__x__xx___ * 1f, DrawBounds.Bottom));
                    }
                    else
                    {
                        end = Rotate(new PointF(DrawBounds.Left + _______x_x__x__xx___ * 3f, DrawBounds.Bottom));
                    }
                }
                else
                {
                    end = Rotate(new PointF(0.5f * DrawBounds.Left + 0.5f * DrawBounds.Right + DrawBounds.Height * 0.5f, DrawBounds.Bottom));
                }
                // When this flag is set it overrides both branches above, putting both ends 1.5
                // heights in from the right.
                if (_xx______xx____x____xx_x)
                {
                    start = Rotate(new PointF(DrawBounds.Right - DrawBounds.Height * 1.5f, DrawBounds.Top));
                    end = Rotate(new PointF(DrawBounds.Right - DrawBounds.Height * 1.5f, DrawBounds.Bottom));
                }
                return new PointF(0.5f * start.X + 0.5f * end.X, 0.5f * start.Y + 0.5f * end.Y);
            }
        }
        /// <summary>
        /// The int casts truncate the fractional left and top coordinates.
        /// </summary>
        public Point TopLeft
        {
            get
            {
                return new Point((int)__x_x__x__xxx_xx__xx__xx.Left, (int)__x_x__x__xxx_xx__xx__xx.Top);
            }
        }
        /// <summary>
        /// Centre of __x_x__x__xxx_xx__xx__xx without rotation, unlike DrawCenter, which uses
        /// DrawBounds and rotates.
        /// </summary>
        public virtual PointF Center
        {
            get
            {
                return new PointF((__x_x__x__xxx_xx__xx__xx.Left + __x_x__x__xxx_xx__xx__xx.Right) / 2f, (__x_x__x__xxx_xx__xx__xx.Bottom + __x_x__x__xxx_xx__xx__xx.Top) / 2f);
            }
        }
        public PointF DrawCenter
        {
            get
            {
                return Rotate(new PointF((DrawBounds.Left + DrawBounds.Right) / 2f, (DrawBounds.Bottom + DrawBounds.Top) / 2f));
            }
        }
        public PointF LeftAnchor
        {
            get
            {
                return Rotate(new PointF(__x_x__x__xxx_xx__xx__xx.Left, 0.5f * (__x_x__x__xxx_xx__xx__xx.Top + __x_x__x__xxx_xx__xx__xx.Bottom)));
            }
        }
        public PointF RightAnchor
        {
            get
            {
                return Rotate(new PointF(__x_x__x__xxx_xx__xx__xx.Right, 0.5f * (__x_x__x__xxx_xx__xx__xx.Top + __x_x__x__xxx_xx__xx__xx.Bottom)));
            }
        }
        /// <summary>
        /// The flags are tested in the opposite order from BottomAnchor, so with both set the two
        /// anchors share an x of Right minus 1.5 heights. Directed boxes use 2.5 heights from the
        /// right for Left or Up and 1.5 heights from the left otherwise. Undirected boxes sit half
        /// a height left of the middle: left 0, right 200 and height 20 give x = 90.
        /// </summary>
        public PointF TopAnchor
        {
            get
            {
                if (_xx______xx____x____xx_x)
                {
                    return Rotate(new PointF(__x_x__x__xxx_xx__xx__xx.Right - __x_x__x__xxx_xx__xx__xx.Height * 1.5f, __x_x__x__xxx_xx__xx__xx.Top));
                }
                if (__x_xx_xxx__x_x_x__x_xxx)
                {
                    return Rotate(new PointF(__x_x__x__xxx_xx__xx__xx.Left + __x_x__x__xxx_xx__xx__xx.Height * 1.5f, __x_x__x__xxx_xx__xx__xx.Top));
                }
                if (IsDirected)
                {
                    if (Direction == LayoutDirection.Left || Direction == LayoutDirection.Up)
                    {
                        return Rotate(new PointF(__x_x__x__xxx_xx__xx__xx.Right - __x_x__x__xxx_xx__xx__xx.Height * 2.5f, __x_x__x__xxx_xx__xx__xx.Top));
                    }
                    return Rotate(new PointF(__x_x__x__xxx_xx__xx__xx.Left + __x_x__x__xxx_xx__xx__xx.Height * 1.5f, __x_x__x__xxx_xx__xx__xx.Top));
                }
                return Rotate(new PointF(0.5f * __x_x__x__xxx_xx__xx__xx.Left + 0.5f * __x_x__x__xxx_xx__xx__xx.Right - __x_x__x__xxx_xx__xx__xx.Height * 0.5f, __x_x__x__xxx_xx__xx__xx.Top));
            }
        }
        /// <summary>
        /// Mirrors TopAnchor on the bottom edge. Directed boxes use 1.5 heights from the right for
        /// Left or Up and 2.5 heights from the left otherwise. Undirected boxes sit half a height
        /// right of the middle, 110 in the same example, so the undirected top and bottom anchors
        /// form a slanted pair.
        /// </summary>
        public PointF BottomAnchor
        {
            get
            {
                if (__x_xx_xxx__x_x_x__x_xxx)
                {
                    return Rotate(new PointF(__x_x__x__xxx_xx__xx__xx.Right - __x_x__x__xxx_xx__xx__xx.Height * 1.5f, __x_x__x__xxx_xx__xx__xx.Bottom));
                }
                if (_xx______xx____x____xx_x)
                {
                    return Rotate(new PointF(__x_x__x__xxx_xx__xx__xx.Left + __x_x__x__xxx_xx__xx__xx.Height * 1.5f, __x_x__x__xxx_xx__xx__xx.Bottom));
                }
                if (IsDirected)
                {
                    if (Direction == LayoutDirection.Left || Direction == LayoutDirection.Up)
                    {
                        return Rotate(new PointF(__x_x__x__xxx_xx__xx__xx.Right - __x_x__x__xxx_xx__xx__xx.Height * 1.5f, __x_x__x__xxx_xx__xx__xx.Bottom));
                    }
                    return Rotate(new PointF(__x_x__x__xxx_xx__xx__xx.Left + __x_x__x__xxx_xx__xx__xx.Height * 2.5f, __x_x__x__xxx_xx__xx__xx.Bottom));
                }
                return Rotate(new PointF(0.5f * __x_x__x__xxx_xx__xx__xx.Left + 0.5f * __x_x__x__xxx_xx__xx__xx.Right + __x_x__x__xxx_xx__xx__xx.Height * 0.5f, __x_x__x__xxx_xx__xx__xx.Bottom));
            }
        }
        /// <summary>
        /// An angle of zero returns the point unchanged and skips the trigonometry. Otherwise the
        /// point keeps its distance from the Location of __x_x__x__xxx_xx__xx__xx, and
        /// _x__x_x_xxxx_x___xx__xx is subtracted from its Atan2 angle, so that field is read in
        /// radians.
        /// </summary>
        public PointF Rotate(PointF point)
        {
            if (_x__x_x_xxxx_x___xx__xx == 0f)
            {
                return point;
            }
            PointF origin = __x_x__x__xxx_xx__xx__xx.Location;
            float dx = point.X - origin.X;
            float dy = point.Y - origin.Y;
            double distance = System.Math.Sqrt((double)(dx * dx + dy * dy));
            double angle = System.Math.Atan2((double)dy, (double)dx) - _x__x_x_xxxx_x___xx__xx;
            return ToPoint(origin.X + distance * System.Math.Cos(angle), origin.Y + distance * System.Math.Sin(angle));
        }
        public static PointF ToPoint(double x, double y)
        {
            return new PointF((float)x, (float)y);
        }
        /// <summary>
        /// Not rotated. With the flag set the point sits 1 unit of _______x_x__x__xx___ from the
        /// right; directed Left or Up boxes use 3 units from the right, and other directed boxes 1
        /// unit from the left. Undirected boxes fall back to the unrotated Center.
        /// </summary>
        public PointF BottomLinkPoint
        {
            get
            {
                if (_xx______xx____x____xx_x)
                {
                    return new PointF(__x_x__x__xxx_xx__xx__xx.Right - _______x_x__x__xx___ * 1f, __x_x__x__xxx_xx__xx__xx.Bottom);
                }
                if (IsDirected)
                {
                    if (Direction == LayoutDirection.Left || Direction == LayoutDirection.Up)
                    {
                        return new PointF(__x_x__x__xxx_xx__xx__xx.Right - _______x_x__x__xx___ * 3f, __x_x__x__xxx_xx__xx__xx.Bottom);
                    }
                    return new PointF(__x_x__x__xxx_xx__xx__xx.Left + _______x_x__x__xx___ * 1f, __x_x__x__xxx_xx__xx__xx.Bottom);
                }
                return Center;
            }
        }
        /// <summary>
        /// Counterpart of BottomLinkPoint on the top edge, swapping the 1 and 3 multipliers in
        /// every branch, with the same unrotated Center fallback.
        /// </summary>
        public PointF TopLinkPoint
        {
            get
            {
                if (_xx______xx____x____xx_x)
                {
                    return new PointF(__x_x__x__xxx_xx__xx__xx.Right - _______x_x__x__xx___ * 3f, __x_x__x__xxx_xx__xx__xx.Top);
                }
                if (IsDirected)
                {
                    if (Direction == LayoutDirection.Left || Direction == LayoutDirection.Up)
                    {
                        return new PointF(__x_x__x__xxx_xx__xx__xx.Right - _______x_x__x__xx___ * 1f, __x_x__x__xxx_xx__xx__xx.Top);
                    }
                    return new PointF(__x_x__x__xxx_xx__xx__xx.Left + _______x_x__x__xx___ * 3f, __x_x__x__xxx_xx__xx__xx.Top);
                }
                return Center;
            }
        }
        protected ThoughtIcon Icon
        {
            get;
            private set;
        }
        /// <summary>
        /// Traces a tab: it starts at the left middle, curves to the top middle and then to the
        /// right middle, goes straight down and across the bottom, and ends back at the left
        /// middle. That gives a rounded top and a square bottom. Control points sit 20% of the
        /// width and height in from the corners, so 20 and 8 for a 100 by 40 rectangle.
        /// </summary>
        private TextStyle.Shape CreateTabShape(TextStyle style, RectangleF rect)
        {
            float cornerX = rect.Width * 0.2f;
            float cornerY = rect.Height * 0.2f;
            float midX = 0.5f * rect.Left + 0.5f * rect.Right;
            float midY = 0.5f * rect.Top + 0.5f * rect.Bottom;
            return style.CreateShape(PathBuilder.Create().MoveTo(rect.Left, midY).CubicTo(rect.Left, rect.Top + cornerY, rect.Left + cornerX, rect.Top, midX, rect.Top).CubicTo(rect.Right - cornerX, rect.Top, rect.Right, rect.Top + cornerY, rect.Right, midY).LineTo(rect.Right, rect.Bottom).LineTo(rect.Left, rect.Bottom).LineTo(rect.Left, midY).Build());
        }
    }
}
