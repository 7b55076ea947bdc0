/*
 * Holds the data of one pointer drag and defines three canvas regions that draw a circle, a
 * four-point polyline and an image. DragInfo records where and when a drag started and ended,
 * derives its offset and duration from those fields, and can be cloned with only the start side or
 * in full. Each region's Init clears state with ResetState, checks coordinates with ValidateValue,
 * computes bounds and captures line width and colours from the RenderContext. Draw later renders
 * through Context.Graphics with those captured values. ReturnToPool hands each instance to its
 * matching RegionPool collection.
 */
namespace WelreLio.CanvasModel
{
    public class DragInfo
    {
        public DragSource Source;
        public DragKind Kind;
        public CoreFx.System.Drawing.PointF StartPoint;
        public CoreFx.System.Drawing.PointF EndPoint;
        public System.DateTime StartTime;
        public System.DateTime EndTime;
        public object StartTarget;
        public object EndTarget;
        public object Payload;
        public bool IsComplete;
        public bool IsPrimary;

        public DragInfo() { }

        /// <summary>
        /// Builds a one-line summary from fixed labels, Kind, the runtime type names of both
        /// targets, the duration, IsComplete and the end and start coordinates; a null target is
        /// replaced by fixed text instead of throwing.
        /// </summary>
        public override string ToString()
        {
            return "Gpct+\u0003\u0017\u0019+1\\\0\a-\u0014" + Kind.ToString()
                + DecodeString("Ï", "ö;9\u0084\u008DJYD/Õa\u0081ð")
                + (StartTarget != null ? StartTarget.GetType().ToString() : "&@\u0010\0\u0003\f\bK(L\r")
                + DecodeString("ö", "%À\u0086mv76µr")
                + (EndTarget != null ? EndTarget.GetType().ToString() : DecodeString("9+\t\0", "Ï.Ú~Þ\u009F>lw"))
                + "53\017" + DurationMilliseconds.ToString()
                + DecodeString("îû", "£,à$¿") + IsComplete.ToString()
                + DecodeString("Ù,%/", "\u0018ªCóç\u001E") + EndPoint.X.ToString()
                + DecodeString("ã", "Ùøk\u0091×ý\u0017ð«ø") + EndPoint.Y.ToString()
                + DecodeString("\u009Aîçï", "ÐX?R\u008DMÇ") + StartPoint.X.ToString()
                + DecodeString("û", ">\u0010ÁÇ$Õ>\u0011%¯õ \u000E÷ô") + StartPoint.Y.ToString()
                + "uenai\u0002";
        }

        /// <summary>
        /// The key must hold at least four characters or indexing throws. The seed is the sum of
        /// the first four character codes, wrapped to 16 bits by the char cast. Character i is
        /// XORed with (seed + 7 * i) % 255, so the result has the same length as value; for
        /// example, index 2 uses (seed + 14) % 255. Each class in this file carries its own copy of
        /// this helper.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Reads EndPoint directly, so any assignment to EndPoint shows up here at once.
        /// </summary>
        public CoreFx.System.Drawing.PointF CurrentPoint
        {
            get { return EndPoint; }
        }

        /// <summary>
        /// Worked example: a start of (10, 20) and an end of (15, 12) give (5, -8); nothing is
        /// normalised or clamped.
        /// </summary>
        public CoreFx.System.Drawing.PointF Delta
        {
            get
            {
                return new CoreFx.System.Drawing.PointF(EndPoint.X - StartPoint.X, EndPoint.Y - StartPoint.Y);
            }
        }

        /// <summary>
        /// If EndTime still holds its default while StartTime is set, the result is a large
        /// negative number.
        /// </summary>
        public double DurationMilliseconds
        {
            get { return EndTime.Subtract(StartTime).TotalMilliseconds; }
        }

        /// <summary>
        /// Copies only StartPoint, StartTarget, StartTime, Kind, IsPrimary and Source; the end
        /// fields, Payload and IsComplete keep their defaults. A null argument leaves every field
        /// at its default.
        /// </summary>
        public DragInfo(DragInfo other)
        {
            if (other == null)
            {
                return;
            }
            StartPoint = other.StartPoint;
            StartTarget = other.StartTarget;
            StartTime = other.StartTime;
            Kind = other.Kind;
            IsPrimary = other.IsPrimary;
            Source = other.Source;
        }

        /// <summary>
        /// Adds the end fields, IsComplete and Payload on top of the start-side constructor. Other
        /// must not be null, because the initializer reads its members. The targets and Payload are
        /// assigned as references, so the copy shares those objects with the source.
        /// </summary>
        public static DragInfo Copy(DragInfo other)
        {
            return new DragInfo(other)
            {
                EndTarget = other.EndTarget,
                EndTime = other.EndTime,
                IsComplete = other.IsComplete,
                EndPoint = other.EndPoint,
                Payload = other.Payload
            };
        }

        public bool IsHandled { get; set; }

        public System.Collections.Generic.Dictionary<string, WelreLio.Data.Values.PropertyValue> Properties { get; set; }
    }
}

namespace WelreLio.CanvasModel.Regions
{
    /// <summary>
    /// CircleRegion
    /// </summary>
    public sealed class CircleRegion : Region
    {
        /// <summary>
        /// Rises on every construction and is never lowered in the code shown here, so instances
        /// taken back from the pool do not add to it.
        /// </summary>
        public static int InstanceCount;
        private CoreFx.System.Drawing.PointF center;
        private float radius;
        private CoreFx.System.Drawing.RectangleF bounds;

        public override void ReturnToPool()
        {
            RegionPool.Circles.Return(this);
        }

        public CircleRegion()
        {
            ++InstanceCount;
        }

        public override CoreFx.System.Drawing.RectangleF Bounds
        {
            get { return bounds; }
        }

        /// <summary>
        /// ResetState runs first, so values left from an earlier use are cleared before the new
        /// ones are checked and stored.
        /// </summary>
        public void Init(RenderContext context, CoreFx.System.Drawing.PointF circleCenter, float circleRadius)
        {
            ResetState();
            ValidateValue(DecodeString("ÓÒÐ±©¡ô¹", "<V#ú"), circleCenter.X);
            ValidateValue(DecodeString("juyj@^\u001Dc", "\"êºAyÈ"), circleCenter.Y);
            ValidateValue(";.?=!/", circleRadius);
            center = circleCenter;
            radius = circleRadius;
            // The bounds are the square around the circle: a center of (50, 40) and a radius of 10
            // give X 40, Y 30, width 20 and height 20.
            bounds = new CoreFx.System.Drawing.RectangleF(
                circleCenter.X - circleRadius, circleCenter.Y - circleRadius, circleRadius * 2f,
                circleRadius * 2f);
            // The colours and line width are copied at this point, so later changes to the context
            // do not reach this region until Init is called again.
            Context = context;
            LineWidth = context.LineWidth;
            StrokeColor = context.StrokeColor;
            FillColor = context.FillColor;
        }

        public sealed override void Draw()
        {
            // Passes the fill colour, stroke colour and line width captured in Init, not the
            // values the context currently holds.
            Context.Graphics.DrawCircle(FillColor, StrokeColor, LineWidth, center, radius);
        }

        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// LineRegion
    /// </summary>
    public sealed class LineRegion : Region
    {
        public static int InstanceCount;
        private CoreFx.System.Drawing.PointF[] points;
        private CoreFx.System.Drawing.RectangleF bounds;

        public override void ReturnToPool()
        {
            RegionPool.Lines.Return(this);
        }

        public LineRegion()
        {
            ++InstanceCount;
        }

        public sealed override CoreFx.System.Drawing.RectangleF Bounds
        {
            get { return bounds; }
        }

        /// <summary>
        /// Needs exactly four points, otherwise ArgumentException is thrown. The array is kept by
        /// reference, so later edits to the caller's array change what Draw renders but leave the
        /// stored bounds as they are.
        /// </summary>
        public void Init(RenderContext context, CoreFx.System.Drawing.PointF[] linePoints)
        {
            ResetState();
            points = linePoints;
            if (linePoints.Length != 4)
            {
                throw new System.ArgumentException(DecodeString("d[WU \u001A#12\u000F\u0019\u001D\rç©õïîÀÏÇÉá\u00AD··¾\u0090\u0087\u008BÙ5(\u007FytJ_A", "y\r×Èmr\u0089"));
            }
            float left, top, right, bottom;
            // Every point is checked before any bounds are computed.
            for (int i = 0; i < linePoints.Length; i++)
            {
                ValidateValue(DecodeString("\u000Bíàþã°ý", "k*½(;p>\u0081½\u0094"), linePoints[i].X);
                ValidateValue(DecodeString("»½°\u008E\u0093À¬", "\u001A!%k¸ÞhP\u0011ù|O\u001E"), linePoints[i].Y);
            }
            // Worked example: the points (0,0), (10,5), (3,-2) and (8,8) give left 0, top -2,
            // right 10 and bottom 8.
            left = WelreLio.Utilities.MathUtil.Min(
                linePoints[0].X, linePoints[1].X, linePoints[2].X, linePoints[3].X);
            top = WelreLio.Utilities.MathUtil.Min(
                linePoints[0].Y, linePoints[1].Y, linePoints[2].Y, linePoints[3].Y);
            right = WelreLio.Utilities.MathUtil.Max(
                linePoints[0].X, linePoints[1].X, linePoints[2].X, linePoints[3].X);
            bottom = WelreLio.Utilities.MathUtil.Max(
                linePoints[0].Y, linePoints[1].Y, linePoints[2].Y, linePoints[3].Y);
            bounds = CoreFx.System.Drawing.RectangleF.FromLTRB(left, top, right, bottom);
            Context = context;
            FillColor = context.FillColor;
            StrokeColor = context.StrokeColor;
            LineWidth = context.LineWidth;
        }

        public override void Draw()
        {
            // The plain line is drawn first. When highlighted, a second pass draws on top with the
            // true flag and the phase from GetHighlightPhase. Its width is at least 1.25: a
            // LineWidth of 2 gives 2.6, and 0.5 gives 1.25.
            Context.Graphics.DrawPolyline(StrokeColor, LineWidth, points, false, 0f);
            if (IsHighlighted)
            {
                Context.Graphics.DrawPolyline(HighlightColor,
                    System.Math.Max(LineWidth * 1.3f, 1.25f),
                    points, true,
                    GetHighlightPhase());
            }
        }

        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    public class ImageRegion : Region
    {
        private WelreLio.CanvasModel.Imaging.ImageHandle image;
        private bool interpolate;

        /// <summary>
        /// The setter is public, so assigning it moves both Bounds and the drawn rectangle without
        /// another Init.
        /// </summary>
        public CoreFx.System.Drawing.RectangleF ImageBounds { get; set; }

        public override CoreFx.System.Drawing.RectangleF Bounds
        {
            get { return ImageBounds; }
        }

        public static int InstanceCount;

        public override void ReturnToPool()
        {
            RegionPool.Images.Return(this);
        }

        public ImageRegion()
        {
            ++InstanceCount;
        }

        public void Init(RenderContext context,
            WelreLio.CanvasModel.Imaging.ImageHandle imageHandle, CoreFx.System.Drawing.RectangleF rect, bool interpolateImage)
        {
            // An Empty handle is rejected before any rectangle value is checked.
            if (imageHandle.Equals(WelreLio.CanvasModel.Imaging.ImageHandle.Empty))
                throw new System.ArgumentException("5=\'+\u0012/\u00196\\a\"\u001Ct\u0007\u0000\u0003\u0001u=*\u0014*\u0014 !-=13\u0010ov\u0015\u0001&\u0011Ss\u0007\u0000c2\u0018\u0002\u0013\u0004M`A_]k&\u0001S\u001A");
            ValidateValue("(<6BCF8J3", rect.X);
            ValidateValue(DecodeString("F^!=199\t\t]#", "v!DXbÅb>\u0005nú"), rect.Y);
            ValidateValue("UWQ[W[cd`Qaf]c\\O<", rect.Width);
            ValidateValue(".:8h=0`?,u\'>%cp~,", rect.Height);
            Context = context;
            ImageBounds = rect;
            StrokeColor = context.StrokeColor;
            FillColor = context.FillColor;
            LineWidth = context.LineWidth;
            image = imageHandle;
            interpolate = interpolateImage;
        }

        public override void Draw()
        {
            // The fill colour's alpha is scaled to the range 0 to 1 for the third argument: an A
            // of 255 gives 1, and 128 gives about 0.502.
            Context.Graphics.DrawImage(image,
                ImageBounds, FillColor.A / 255f, interpolate);
        }

        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
