/*
 * Abstract base for strokes, holding the document, preferences and three rects fixed at
 * construction. Subclasses supply Draw and EmptyFillPath.
 */
using SkiaSharp;

namespace CalsaVia
{
    public abstract class StrokeType
    {
        public readonly SkiaDrawingDataDoc Document;
        public readonly SkiaDrawingData Preferences;

        public readonly SKRect HitRect;
        public readonly SKRect Bounds;
        public readonly SKRect TextRect;

        public abstract void Draw(SKCanvas canvas);
        public abstract bool EmptyFillPath { get; }

        /// <summary>
        /// The parameters come in bounds, hitRect, textRect order, so subclasses must pass the
        /// rects in that order.
        /// </summary>
        public StrokeType(SkiaDrawingDataDoc document, SkiaDrawingData preferences, SKRect bounds,
                      SKRect hitRect, SKRect textRect)
        {
            Document = document;
            Preferences = preferences;
            Bounds = bounds;
            HitRect = hitRect;
            TextRect = textRect;
        }
    }
}
