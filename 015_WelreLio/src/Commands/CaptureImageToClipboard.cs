/*
 * Passes a callback to the panel handler; each path string it gets is loaded as an Xwt image and
 * put on the clipboard.
 */
using WelreLio.Logging;
using Xwt;

namespace WelreLio.Commands
{
    [Handle("Edit.CaptureImageToClipboard")]
    public class CaptureImageToClipboard : AbstractCommand
    {
        private static readonly ILogger _log = LogManager.GetLogger(Resources.CaptureImageToClipboard);

        protected override void DoExecute(CommandContext context)
        {
            Services.Instance<PanelHandler>().Execute(s => StartCapture(s));
        }

        private void StartCapture(string pathImage)
        {
            // The using declaration disposes the image when the method returns, right after it is
            // set on the clipboard.
            using var image = App.SkiaHelper.GetXwtImageFromFile(pathImage, -1, -1);
            Clipboard.SetImage(image);
        }
    }
}
