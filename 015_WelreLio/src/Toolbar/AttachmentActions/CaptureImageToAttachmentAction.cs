/*
 * Captures the screen to a file and turns it into an attachment. Execute saves the current
 * attachment source and hands a callback to the screen-capture service. The callback creates an
 * image attachment whose name comes from the template and the captured file name, then opens it in
 * the viewer if the setting asks for that.
 */
using WelreLio.Core.Attachments;

namespace WelreLio.Toolbar.AttachmentActions
{
	[ToolbarActionOrder("Attachment.CaptureImageToAttachment")]
	public class CaptureImageToAttachmentAction : ToolbarAction
	{
		public override bool IsEnabled(ToolbarContext context)
		{
			return HasBrain && CanEdit && AppServices.CanCaptureScreen;
		}

		protected override void Execute(ToolbarContext context)
		{
			IAttachmentSource initialSource = AttachmentSource;
			ServiceLocator.Resolve<IScreenCapture>().CaptureToFile(delegate(string fileName)
			{
				// Uses the source saved when the action ran; only if that was null is the source
				// read again when the callback runs.
				IAttachmentSource source = (initialSource == null) ? AttachmentSource : initialSource;
				WelreLio.Core.Data.AttachmentRecord attachment = Brain.CreateAttachment(source, Brain.FormatAttachmentName(AttachmentNameTemplate.ResourceImage, new string[]
				{
					fileName
				}), WelreLio.Storage.FileKind.Image, false, new string[]
				{
					fileName
				});
				if (AppServices.Settings.OpenCapturedImages)
				{
					AttachmentViewer.OpenAttachment(attachment);
				}
			});
		}

		/// <summary>
		/// Seed is the sum of the key's first four characters, and each character i is XORed with
		/// (seed + 7*i) % 255; the logger name below is decoded with it when the type initializes.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		private static readonly WelreLio.Diagnostics.Logging.ILogger Log = WelreLio.Diagnostics.Logging.LogManager.GetLogger(CaptureImageToAttachmentAction.DecodeString("ÝøòÜ×ÍÚÔï\u008Cª¥¶\u0090\u0084\u0082×Bgb{|JOA\u0017\u0003&>!)\u0011\u000F8\u0015\u001EáèÀôãÝÄÖÝ\u00AD¡¶´\u0095«\u0080\u009B\u0090dbw", "R,ÈB¡5v"));
	}
}
