/*
 * Defines an abstract drawable element that fixes its context, style and three rectangles at
 * construction, leaving drawing and the content check to subclasses.
 */
namespace Ixlerio.Rendering {
    using SkiaSharp;

    public abstract class RenderElement {
        public readonly RenderContext Context;
        public readonly RenderStyle Style;
        public readonly SKRect InnerBounds;
        public readonly SKRect Bounds;
        public readonly SKRect OuterBounds;

        public abstract void Draw(SKCanvas canvas);

        public abstract bool HasContent { get; }

        /// <summary>
        /// Rectangles arrive as bounds, inner, then outer, unlike the field order, so callers must
        /// pass them in this sequence.
        /// </summary>
        public RenderElement(RenderContext context,
                             RenderStyle style,
                             SKRect bounds,
                             SKRect innerBounds,
                             SKRect outerBounds) {
            Context = context;
            Style = style;
            Bounds = bounds;
            InnerBounds = innerBounds;
            OuterBounds = outerBounds;
        }
    }
}
