using System;
using System.IO;
using SkiaSharp;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the clipboard is the Xwt stand-in's, shared with the other UI tests
    public class DesktopCaptureImageTests
    {
        // Edit.CaptureImageToClipboard asks the registered screen capture for a picture and puts the image file it
        // hands back on the clipboard (loaded through App.Images).
        [Fact]
        public void CaptureImageToClipboard_PutsTheCapturedImageOnTheClipboard()
        {
            string path = Path.Combine(Path.GetTempPath(), "easyA-capture-" + Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new SKBitmap(4, 3))
            using (var file = File.Create(path))
                bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
            var services = WelreLio.App.Services;
            try
            {
                WelreLio.App.Services = new TinyIoC.TinyIoCContainer();
                WelreLio.App.Services.Register<IScreenCapture>(new FileCapture(path));
                Xwt.Clipboard.SetText("before");
                var command = WelreLio.Desktop.CommandManager.Get<WelreLio.Desktop.Commands.CaptureImageToClipboardCommand>();

                Assert.True(command.Run(new CommandContext()));

                var image = Xwt.Clipboard.GetImage();
                Assert.NotNull(image);
                Assert.Equal(4, image.Size.Width);
                Assert.Equal(3, image.Size.Height);
            }
            finally
            {
                WelreLio.App.Services = services;
                File.Delete(path);
            }
        }

        private sealed class FileCapture : IScreenCapture
        {
            private readonly string path;
            public FileCapture(string path) { this.path = path; }
            public void CaptureToFile(Action<string> onCaptured) => onCaptured(path);
        }
    }
}
