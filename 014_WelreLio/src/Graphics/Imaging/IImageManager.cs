/*
 * Contract for loading, unloading and sizing images by handle, with invalidation by key and an
 * ImageLoaded event; ImageLoadState has two states, Pending and Ready.
 */
using System;
using CoreFx.System.Drawing;
using ImageLoadedEventArgs = WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x.ImageLoadedEventArgs;

namespace WelreLio.Graphics.Imaging {
    public interface IImageManager {
        bool IsLoaded(ImageHandle image);

        SizeF GetSize(ImageHandle image);

        void Load(ImageHandle image);

        void Unload(ImageHandle image);

        void Invalidate(string key);

        event EventHandler<ImageLoadedEventArgs> ImageLoaded;
    }

    public enum ImageLoadState : int {
        Pending = 0,
        Ready = 1,
    }
}
