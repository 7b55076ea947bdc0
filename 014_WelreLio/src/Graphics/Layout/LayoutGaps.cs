// Gap: LayoutHelper scales content into bounds by a mode it names AllPixels (the content covers the bounds) or
// MaximumPixels (the content fits in them); declared nowhere, and named otherwise than its twins' Fill/Fit.
namespace WelreLio.Graphics.Layout
{
    public enum ImageScaleMode
    {
        AllPixels,
        MaximumPixels,
    }
}
