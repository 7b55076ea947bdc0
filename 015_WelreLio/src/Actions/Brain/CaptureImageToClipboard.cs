/*
 * Starts a screenshot capture and hands it SaveCapture as the callback; when the capturer reports
 * the path of the saved file, that file is loaded as an image and placed on the system clipboard.
 */
using WelreLio.Client;
using WelreLio.Sys.Logging;

namespace WelreLio.Actions.Brains
{
    [Extension.App.Action("Edit.CaptureImageToClipboard")]
    public class CaptureImageToClipboard : AppAction
    {
        private static readonly ILogger Log = LogManager.GetLogger(typeof(CaptureImageToClipboard).FullName);

        protected override void Execute(AppContext context)
        {
            ServiceLocator.Resolve<ScreenshotCapturer>().StartCapture(SaveCapture);
        }

        private void SaveCapture(string savedPath)
        {
            using (Xwt.Drawing.Image image = ValviDex.Images.Load(savedPath, -1, -1))
            {
                // The using block disposes the loaded image once SetImage returns, so the
                // clipboard call must finish with the image inside this block.
                Xwt.Clipboard.SetImage(image);
            }
        }
    }
}
