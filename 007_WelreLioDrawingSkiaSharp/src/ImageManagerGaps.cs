// Gaps of SkiaImageManager.cs: the base it derives from (WelreLio.Graphics.Images.ImageManagerBase<T>), the result its
// loaders return (ImageLoadResult<T>) and the reference an image is asked for by (ImageReference): declared nowhere
// under these names (014's WelreLio.Rendering.Images.ImageManagerBase is another version, with other hooks).
// The base keeps one loaded image per reference: GetNativeImage loads it through the platform's LoadFromFile hook
// (which falls back to the platform's own images for a path that is no file) the first time it is asked for.
using System;
using System.Collections.Generic;
using System.IO;
using CoreFx.System.Drawing;

namespace WelreLio.Graphics.Images
{
    using ArgbColor = WelreLio.Drawing.ArgbColor;

    public sealed class ImageReference : IEquatable<ImageReference>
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

    public abstract class ImageManagerBase<T>
    {
        private readonly Dictionary<ImageReference, ImageLoadResult<T>> loaded = new Dictionary<ImageReference, ImageLoadResult<T>>();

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
