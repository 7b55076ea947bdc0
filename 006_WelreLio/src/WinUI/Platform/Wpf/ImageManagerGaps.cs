// Gap: what the WPF image manager (WpfImageManager.cs beside this file; 013 Imaging/BitmapImageLoader.cs is its copy) and the
// WPF graphics manager use and nobody declares under these names:
// - CoreFx.System.Windows.Media.Matrix: the project's own copy of WPF's matrix (namespace CoreFx, as its CoreFx.System.Drawing
//   types), named by a using alias of both managers and used by neither: declared with no member.
// - ColorValue is the built ARGB colour (014 Graphics/ArgbColor.2.cs WelreLio.Graphics.ArgbColor, with the A, R, G, B, Empty and
//   FromRgb the manager calls), and ImageReference the image reference of the built image manager base (007
//   ImageManagerGaps.cs), which the macOS graphics manager hands on as the core's image manager (WelreLio.Graphics.Imaging).
// - WelreLio.Rendering.Images.ImageManagerBase<T> and ImageLoadResult<T>: the base under the hooks this manager overrides, on
//   the built base (007 WelreLio.Graphics.Images.ImageManagerBase<T>, which keeps one loaded image per reference and answers
//   the core's image manager contract); its hooks hand on to the WPF manager's: a file through LoadImageFromFile, and, where
//   WPF cannot decode an existing file, through LoadImageWithGdi (the name's fallback: Windows' own GDI decoder); a stream
//   through LoadImage; resizing through ResizeImage; a background through FlattenImage. The platform's own images by name
//   (LoadNativeImage, which the Skia manager asks for a path that is no file): the WPF manager holds none, so none loads.
//   GetImage is the base's loaded image of a reference.
// - GdiBitmapLoader.Load(path) and GdiImageConverter.ToImageSource(bitmap): a file decoded by GDI (System.Drawing) and handed to
//   WPF as a frozen bitmap (through PNG in memory, keeping its alpha).
// - FormatWith: the format string filled with its arguments (string.Format), as the manager's warnings call it.
global using ColorValue = WelreLio.Graphics.ArgbColor;
global using ImageReference = WelreLio.Graphics.Images.ImageReference;

using System;
using System.IO;
using CoreFx.System.Drawing;

namespace CoreFx.System.Windows.Media
{
    public struct Matrix
    {
    }
}

namespace WelreLio.Rendering.Images
{
    public class ImageLoadResult<T>
    {
        public T Image { get; set; }
        public bool IsLoaded { get; set; }
        public SizeF Size { get; set; }
        public int BitsPerPixel { get; set; }
    }

    public abstract class ImageManagerBase<T> : WelreLio.Graphics.Images.ImageManagerBase<T>
    {
        protected abstract ImageLoadResult<T> LoadImage(Stream stream);

        protected abstract ImageLoadResult<T> LoadImageFromFile(string path);

        protected abstract ImageLoadResult<T> LoadImageWithGdi(string path);

        protected abstract T ResizeImage(T image, SizeF size);

        protected abstract T FlattenImage(T image, ColorValue background);

        protected T GetImage(ImageReference image) => GetNativeImage(image);

        protected sealed override WelreLio.Graphics.Images.ImageLoadResult<T> LoadFromFile(string path)
        {
            ImageLoadResult<T> result = LoadImageFromFile(path);
            if ((result == null || !result.IsLoaded) && File.Exists(path))
                result = LoadImageWithGdi(path);
            return ToBaseResult(result);
        }

        protected sealed override WelreLio.Graphics.Images.ImageLoadResult<T> LoadNativeImage(string name) => new WelreLio.Graphics.Images.ImageLoadResult<T>();

        protected sealed override WelreLio.Graphics.Images.ImageLoadResult<T> LoadFromStream(Stream stream) => ToBaseResult(LoadImage(stream));

        protected sealed override T Resize(T image, SizeF size) => ResizeImage(image, size);

        protected sealed override T AddBackground(T image, ColorValue color) => FlattenImage(image, color);

        static WelreLio.Graphics.Images.ImageLoadResult<T> ToBaseResult(ImageLoadResult<T> result)
        {
            if (result == null)
                return new WelreLio.Graphics.Images.ImageLoadResult<T>();
            return new WelreLio.Graphics.Images.ImageLoadResult<T>
            {
                Success = result.IsLoaded,
                Image = result.Image,
                Size = result.Size,
                BitsPerPixel = result.BitsPerPixel
            };
        }
    }
}

namespace WelreLio.WinUI.Platform.Wpf
{
    internal static class GdiBitmapLoader
    {
        public static System.Drawing.Bitmap Load(string path) => new System.Drawing.Bitmap(path);
    }

    internal static class GdiImageConverter
    {
        public static System.Windows.Media.ImageSource ToImageSource(System.Drawing.Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                var decoder = System.Windows.Media.Imaging.BitmapDecoder.Create(stream, System.Windows.Media.Imaging.BitmapCreateOptions.None, System.Windows.Media.Imaging.BitmapCacheOption.OnLoad);
                var frame = decoder.Frames[0];
                frame.Freeze();
                return frame;
            }
        }
    }

    internal static class FormatExtensions
    {
        public static string FormatWith(this string format, params object[] args) => string.Format(format, args);
    }
}
