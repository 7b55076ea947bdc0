/*
 * Copies an exported image to the system clipboard. ExecuteCommand asks the shared ImageExporter
 * for an exported image, and in its callback CaptureImageImpl loads the file at the given path,
 * puts it on the clipboard and then disposes the loaded image.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio.Diagnostics.Logging;

namespace WelreLio.Desktop.Commands.CommandClass
{
    [CommandRelation("Edit.CaptureImageToClipboard")]
    public class CaptureImageToClipboardCommand : NavigationGenericCommand
    {
        private static readonly ILogger logger = LogManager.CreateLogger("Edit.CaptureImageToClipboard");

        protected override void ExecuteCommand(CommandArgumentZoneArray args)
        {
            DesktopUtf.Instance<ImageExporter>().ExportedImage(s => { CaptureImageImpl(s); });
        }

        private void CaptureImageImpl(string path)
        {
            using (Image icc = BrainGlobal.ImageUtil.LoadImage(path, -1, -1)) Clipboard.SetImage(icc);
        }
    }
}
