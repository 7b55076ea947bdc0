// Gap: the screen capture the capture commands look up in the service container (Edit.CaptureImageToClipboard:
// ServiceLocator.Get<IScreenCapture>().CaptureToFile(path => ...); the attachment toolbar's capture the same way), declared
// nowhere. It lets the user take a picture of the screen and hands on the path of the image file it wrote. Capturing the
// screen is the platform's device: the program registers no implementation of it yet.
using System;

namespace WelreLio
{
    public interface IScreenCapture
    {
        /// <summary>Captures (a part of) the screen to an image file and calls onCaptured with that file's path.</summary>
        void CaptureToFile(Action<string> onCaptured);
    }
}
