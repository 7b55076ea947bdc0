using System;
using CoreFx.System.Drawing;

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
