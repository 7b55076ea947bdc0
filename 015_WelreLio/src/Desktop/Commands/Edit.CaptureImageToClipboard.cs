/*
 * Captures the screen to a file through the IScreenCapture service. Once the capture reports a
 * path, the file is loaded as an image and placed on the clipboard.
 */
using WelreLio.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Commands
{
    [CommandDescription("Edit.CaptureImageToClipboard")]
    public class CaptureImageToClipboardCommand : CommandBase
    {
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("", ""));

        protected override void Execute(CommandContext context)
        {
            // The clipboard is written only when the service calls this callback with a path.
            ServiceLocator.Get<IScreenCapture>().CaptureToFile((string path) =>
            {
                CopyImageToClipboard(path);
            });
        }

        private void CopyImageToClipboard(string path)
        {
            // The using block disposes the loaded image right after SetImage returns.
            using (Image image = App.Images.Load(path, -1, -1))
            {
                Clipboard.SetImage(image);
            }
        }

        private static string Decode(string text, string key)
        {
            // A key shorter than four characters returns text unchanged, so the seed is built only
            // when key[0] to key[3] exist.
            if (key.Length < 4) return text;
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
