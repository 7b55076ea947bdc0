/*
 * A canvas view's contract: set its sheet, invalidate regions, read bounds, and get or set status
 * text and viewport.
 */
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using SkiaSharp;

namespace Ixlerio.Views;

public interface IIxlerioCanvasView {
    IIxlerioSheet Sheet { set; }
    void Invalidate(SKRect rect);
    string StatusText { get; set; }
    SKRect Bounds { get; }
    SKRect Viewport { get; set; }
}
