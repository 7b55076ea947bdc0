/*
 * Asks the BrainImageCapture service for a capture and, in its callback, loads the image file at
 * the path it receives and places that image on the system clipboard.
 */
using WelreLio;
using WelreLio.Client;
using WelreLio.Client.Desktop;
using WelreLio.Desktop;
using WelreLio.Export;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.DesktopApp.Actions;

/// <summary>
/// The exports the image to the system clipboard.
/// </summary>
[Name("Edit.CaptureImageToClipboard")]
public class CaptureImageToClipboard : BrainAction
{
    private static readonly WelreLio.Diagnostics.Logging.ILogger Logger = WelreLio.Diagnostics.Logging.LogManager.GetLogger(Decode("0\u0003\u0017;òæçû²çÏÂÓË©½ú\u0098\u008D\u0084\u009D\u0096\u0090b~:XCYDBL \u0005>;\u0006\r;\u0019>èââûÏÆÜÑ", "q®\\çZ¼©H\u009Ckæàêy?"));

    protected override void Perform(MainWindowController controller)
    {
        ServiceLocator.Get<
                        BrainImageCapture>().Capture(imagePath =>
                {
                    CopyImage(imagePath);
                    return;
                });
    }

    private void CopyImage(string imagePath)
    {
        using (
            var image =
                App.ImageLoader.Load(imagePath, -1, -1))
        {
            // The loaded image is disposed as soon as this call returns, when the using block
            // ends.
            Clipboard.SetImage(image);
        }
    }

    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

        return new string(chars);
    }
}
