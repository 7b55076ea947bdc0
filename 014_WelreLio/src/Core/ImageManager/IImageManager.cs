/*
 * Declares an image manager contract: each operation takes an ImageType for setup, requesting,
 * sizing or cancelling images, and progress is reported through StatusChanged.
 */
using System;
using SD = CoreFx.System.Drawing;

namespace WelreLio.Core.ImageManager
{
    public interface IImageManager
    {
        bool Cancel(ImageType imageType);
        SD.SizeF GetSize(ImageType imageType);
        void RequestImages(ImageType imageType);
        void Setup(ImageType imageType);
        void UpdateOffscreenRenderElements(string newRenderMode);
        event EventHandler<ImageManagerStatusEventArgs> StatusChanged;
    }
}
