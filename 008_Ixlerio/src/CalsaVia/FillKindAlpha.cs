/*
 * Describes a stroke that fills its path, carrying an alpha value and a dotted-line flag. Its
 * instances come from CreateStarStroke, which places a square text rect near the left of the given
 * bounds and, with large markers, a wider hit rect. Two triangle pictures are recorded on first
 * access, cached in fields and reused afterwards.
 */
using SkiaSharp;

namespace CalsaVia
{
    internal partial class FillKindAlpha : StrokeType
    {
        public readonly int FillAlpha;
        public readonly bool DottedLine;

        private SKPicture _blackStar;
        private SKPicture _whiteStar;

        /// <summary>
        /// A stroke of this type always reports a fill path.
        /// </summary>
        public override bool EmptyFillPath { get { return false; } }

        private FillKindAlpha(SkiaDrawingDataDoc document,
                       SkiaDrawingData preferences, SKRect bounds, SKRect hitRect,
                       SKRect textRect, int fillAlpha, bool dotted) :
                       base(document, preferences, bounds, hitRect,
                       textRect)
        {
            FillAlpha = fillAlpha;
            DottedLine = dotted;
        }

        private SKPicture BlackStar
        {
            get
            {
                // The picture is recorded only once; later reads return the cached instance.
                if (_blackStar != null)
                    return _blackStar;

                using (SKPictureRecorder blackCanvas = new SKPictureRecorder())
                using (SKCanvas canvas = blackCanvas.BeginRecording(new SKRect(-50, -50, 50, 50)))
                {
                    SKPath circlePath = new SKPath { FillType = SKPathFillType.EvenOdd };
                    using (SKPath circle = circlePath)
                    {
                        // Open three-point path (-16,-30), (14,0), (-16,30), a wedge whose tip
                        // points toward +x.
                        circle.MoveTo(-16, -30);
                        circle.LineTo(14, 0);
                        circle.LineTo(-16, 30);
                        // A scale of (1,1) is the identity, so this transform leaves the points
                        // unchanged.
                        SKMatrix matrix = SKMatrix.CreateScale(1, 1);
                        circle.Transform(matrix);
                        // Rotating 90 degrees maps (x,y) to (-y,x), and TransX then adds 15 to x:
                        // (-16,-30) becomes (45,-16), (14,0) becomes (15,14) and (-16,30) becomes
                        // (-15,-16), so the tip points down (+y) and stays inside the -50..50
                        // recording rect.
                        matrix = SKMatrix.CreateRotationDegrees(90);
                        matrix.TransX = 15;
                        circle.Transform(matrix);
                        canvas.DrawPath(circle, FloatingDiamond.Paint);
                        _blackStar = blackCanvas.EndRecording();
                    }
                }
                return _blackStar;
            }
        }

        private SKPicture WhiteStar
        {
            get
            {
                if (_whiteStar != null)
                    return _whiteStar;

                using (SKPictureRecorder whiteCanvas = new SKPictureRecorder())
                using (SKCanvas canvas = whiteCanvas.BeginRecording(new SKRect(-50, -50, 50, 50)))
                {
                    SKPath circlePath = new SKPath { FillType = SKPathFillType.EvenOdd };
                    using (SKPath circle = circlePath)
                    {
                        circle.MoveTo(-16, -30);
                        circle.LineTo(14, 0);
                        circle.LineTo(-16, 30);
                        // With only TransX set, the wedge is shifted right to (-1,-30), (29,0),
                        // (-1,30) and still points toward +x.
                        SKMatrix matrix = SKMatrix.CreateScale(1, 1);
                        matrix.TransX = 15;
                        circle.Transform(matrix);
                        canvas.DrawPath(circle, FloatingDiamond.Paint);
                        _whiteStar = whiteCanvas.EndRecording();
                    }
                }
                return _whiteStar;
            }
        }

        internal static FillKindAlpha CreateStarStroke(SkiaDrawingDataDoc document,
                                   int fillAlpha, SKRect bounds, bool dotted)
        {
            var d = GuiState.MarkerSize;

            // Example with d = 4, bounds.Left = 0 and MidY = 10: small markers give left = 2 and
            // textRect (-2,6,6,14); large markers give left = 6 and textRect (2,6,10,14).
            var left = bounds.Left + d * (DisplaySettings.LargeMarkers ? 1.5f : .5f);

            SKRect textRect = new SKRect(left - d, bounds.MidY - d, left + d, bounds.MidY + d);

            SKRect star = textRect;

            // With large markers the hit rect grows to 6d by 6d. For the example above it is
            // (-2,-2,22,22), extending 2d left of left and 4d right of it.
            if (DisplaySettings.LargeMarkers)
                star = new SKRect(left - 2 * d, bounds.MidY - 3 * d, left + 4 * d, bounds.MidY + 3 * d);

            // The square textRect is passed as Bounds as well as TextRect, and Preferences is null
            // for every instance built here.
            return new FillKindAlpha(document, null, textRect, star, textRect, fillAlpha, dotted); 
        }
    }
}
