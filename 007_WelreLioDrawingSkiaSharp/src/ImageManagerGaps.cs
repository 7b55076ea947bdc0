// Gaps of SkiaImageManager.cs: the base it derives from (WelreLio.Graphics.Images.ImageManagerBase<T>), the result its
// loaders return (ImageLoadResult<T>) and the reference an image is asked for by (ImageReference): declared nowhere
// under these names (014's WelreLio.Rendering.Images.ImageManagerBase is another version, with other hooks).
// The base keeps one loaded image per reference: GetNativeImage loads it through the platform's LoadFromFile hook
// (which falls back to the platform's own images for a path that is no file) the first time it is asked for.
// The graphics manager (SkiaGraphicsManager.cs) hands this manager on as the built contract's image manager
// (WelreLio.Graphics.Imaging.IImageManager of 014 GraphicsContracts.cs, the same contract on ImageHandle, declared empty):
// the reference is that handle, and the contract's members answer from the same loaded images.
using System;
using System.Collections.Generic;
using System.IO;
using CoreFx.System.Drawing;

namespace WelreLio.Graphics.Images
{
    using ArgbColor = WelreLio.Graphics.ArgbColor;

    public sealed class ImageReference : WelreLio.Graphics.Imaging.ImageHandle, IEquatable<ImageReference>
    {
        public ImageReference(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public bool Equals(ImageReference other)
        {
            return other != null && string.Equals(Path, other.Path, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ImageReference);
        }

        public override int GetHashCode()
        {
            return Path == null ? 0 : StringComparer.Ordinal.GetHashCode(Path);
        }
    }

    public class ImageLoadResult<T>
    {
        public bool Success { get; set; }
        public T Image { get; set; }
        public SizeF Size { get; set; }
        public int BitsPerPixel { get; set; }
    }

    public abstract class ImageManagerBase<T> : WelreLio.Graphics.Imaging.IImageManager
    {
        private readonly Dictionary<ImageReference, ImageLoadResult<T>> loaded = new Dictionary<ImageReference, ImageLoadResult<T>>();

        public event EventHandler<WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x.ImageLoadedEventArgs> ImageLoaded;

        public bool IsLoaded(WelreLio.Graphics.Imaging.ImageHandle image)
        {
            lock (loaded)
                return image is ImageReference reference && loaded.TryGetValue(reference, out ImageLoadResult<T> result) && result != null && result.Success;
        }

        public SizeF GetSize(WelreLio.Graphics.Imaging.ImageHandle image)
        {
            lock (loaded)
                return image is ImageReference reference && loaded.TryGetValue(reference, out ImageLoadResult<T> result) && result != null && result.Success ? result.Size : SizeF.Empty;
        }

        public void Load(WelreLio.Graphics.Imaging.ImageHandle image)
        {
            GetNativeImage(image as ImageReference);
            ImageLoaded?.Invoke(this, new WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x.ImageLoadedEventArgs());
        }

        public void Unload(WelreLio.Graphics.Imaging.ImageHandle image)
        {
            lock (loaded)
                if (image is ImageReference reference)
                    loaded.Remove(reference);
        }

        public void Invalidate(string key)
        {
            lock (loaded)
                loaded.Remove(new ImageReference(key));
        }

        public abstract ArgbColor GetAverageColor(T image);

        public abstract ArgbColor GetAverageColor(ImageReference image);

        protected abstract T AddBackground(T image, ArgbColor color);

        protected abstract ImageLoadResult<T> LoadNativeImage(string name);

        protected abstract ImageLoadResult<T> LoadFromFile(string path);

        protected abstract ImageLoadResult<T> LoadFromStream(Stream stream);

        protected abstract T Resize(T image, SizeF size);

        /// <summary>
        /// The loaded image of the reference, or default(T) when it cannot be loaded.
        /// </summary>
        protected T GetNativeImage(ImageReference image)
        {
            if (image == null)
                return default(T);
            lock (loaded)
            {
                if (!loaded.TryGetValue(image, out ImageLoadResult<T> result))
                {
                    result = LoadFromFile(image.Path);
                    loaded[image] = result;
                }
                return result != null && result.Success ? result.Image : default(T);
            }
        }
    }
}
