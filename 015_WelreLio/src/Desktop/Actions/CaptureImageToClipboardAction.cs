/*
 * Puts a freshly captured image on the clipboard. Execute asks ImageCaptureService for a capture
 * and hands it a callback, and that callback loads the file at the returned path and copies it to
 * the clipboard.
 */
using WelreLio.Logging;
using WelreLio.ViewModels.Menu;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Actions {
	[ActionInfo("Edit.CaptureImageToClipboard")]
	public class CaptureImageToClipboardAction : ActionBase {
		protected override void Execute(BrainMenuHierarchyItem item) {
			BrainApplication.GetService<ImageCaptureService>().Capture(delegate(string imagePath) {
				CopyImageToClipboard(imagePath);
			});
		}
		private void CopyImageToClipboard(string imagePath) {
			// The loaded image is disposed as soon as the using block ends, right after
			// Clipboard.SetImage returns.
			using (Image image = BrainApp.Images.Load(imagePath, -1, -1)) {
				Clipboard.SetImage(image);
			}
		}
		/// <summary>
		/// XORs each character with (seed + 7i) % 255, where the seed is the sum of the key's first
		/// four chars, so the key needs at least four; with seed 300, index 2 gets (300 + 14) % 255
		/// = 59.
		/// </summary>
		private static string Decode(string encoded, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
		private static readonly ILogger Logger = WelreLio.Logging.LogManager.GetLogger(Decode(".éíÍäüÍÅ\u009Cý¥´¥¡³\u0093Ä²\u0097mjo{xP\u0004rYO28&>+\u0004\u0011\u0010\u001BÑãÐöÈØÍÙÜ¶¯", "3Q¼9éÝ¡yA\u0004"));
	}
}
