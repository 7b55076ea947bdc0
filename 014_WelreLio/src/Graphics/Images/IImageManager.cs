/*
 * Tracks images by ImageReference. Callers load, unload, query size and load state, invalidate by
 * string key, and subscribe to ImageLoaded notifications.
 */
using System;
using ImageLoadedEventArgs = WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x.ImageLoadedEventArgs;

namespace WelreLio.Graphics.Images {
    public interface IImageManager {
        bool IsLoaded(ImageReference image);
        CoreFx.System.Drawing.SizeF GetSize(ImageReference image);
        void Load(ImageReference image);
        void Unload(ImageReference image);
        void Invalidate(string imageKey);
        event EventHandler<ImageLoadedEventArgs> ImageLoaded;
    }
}
