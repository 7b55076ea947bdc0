// Gap: names only the macOS editor view (IxlerioEditorView.cs) calls and no file declares, with only what it uses:
// the titles of its edit and spelling menus (the editor's text, which no file holds: declared with no value), the rect
// scaling by the organizer's zoom, and the image loader that the view hands the pasteboard's images to.
using System;
using System.IO;
using SkiaSharp;

namespace Ixlerio._xx__xxx__xx___x_xx___xx
{
    /// <summary>The menu titles: cut, copy, paste, no suggestions, ignore and learn a word.</summary>
    public static class EditorMenuTitles
    {
        public static readonly string _____x_x_xxxxx___x_x__x;
        public static readonly string ___xx__x__xxx_xxx_xxxxx_;
        public static readonly string _xxx____x_x___xx_____xx_;
        public static readonly string _x____x____x___xxxx___x_;
        public static readonly string __xx__x_xxx__xxxx__x_x__;
        public static readonly string _x___x___x___xx___x_xx;
    }
}

namespace WelreLio._x___x__xxx_x_x_x____x_x
{
    /// <summary>A rectangle in the organizer's units scaled to the view's by the zoom factor.</summary>
    public static class _____x____xx__xx_x_x___
    {
        public static SKRect Scale(SKRect rect, float factor) =>
            new SKRect(rect.Left * factor, rect.Top * factor, rect.Right * factor, rect.Bottom * factor);
    }

    /// <summary>The loader of images that SkiaSharp cannot decode (the view sets one on AppKit).</summary>
    public static class ImageLoaderFallback
    {
        public static Func<Stream, SKBitmap> FallbackImageLoader { get; set; }
    }
}
