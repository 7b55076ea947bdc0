/*
 * Asks for a URL in a text input window at the pointer. It trims and normalises the input, logs
 * and drops it if it is still invalid, and otherwise adds it as an external attachment of the
 * source captured at command start. SyncAfterAttach decides whether the change set is applied
 * through BrainController.
 */
using System;
using Xwt;

namespace WelreLio.Desktop.Commands
{
	[CommandId("Attachment.LinkToUrl")]
	public class LinkToUrlCommand : AttachmentCommandBase
	{
		public override bool CanExecute(CommandContext context)
		{
			// && binds tighter than ||, so this returns true when a thought is selected with
			// editing allowed, or whenever HasAttachments is false.
			return CommandBase.IsThoughtSelected && DesktopSettings.CanEditAttachments || !HasAttachments;
		}


		protected override void OnExecute(CommandContext context)
		{
			WelreLio.Core.Model.IAttachmentSource source = CommandBase.SelectedAttachmentSource;

			TextInputWindow inputWindow = new TextInputWindow(DesktopApp.ActiveView, url =>
			{
				url = url.Trim();
				// Blank or all-space input ends here without logging.
				if (url.Length == 0)
					return;

				// NormalizeUrl may add prefixes, so validity is checked again on its result.
				url = AttachmentCommandBase.NormalizeUrl(url);
				if (!WelreLio.Common.UrlHelper.IsValidUrl(url, false))
				{
					// Invalid input is only logged as a warning that includes the URL, and the
					// callback returns without adding anything.
					AttachmentCommandBase.Logger.Warn(WelreLio.Common.Logging.LogFormatter.Format(DecodeString("æÚÁÙ®º¥½»Æ\u0099\u009BÛb~ey|N\r]U4(<>:E9!6¡ó¿ë", "4¤Ç\u0007§"), new object[] { url }), 158);
					return;
				}

				// Uses the source captured at command start, falling back to the current selection
				// only when that was null.
				WelreLio.Core.Model.IAttachmentSource target = source ?? CommandBase.SelectedAttachmentSource;
				WelreLio.Core.Results.ChangeSet changes = ((WelreLio.Storage.LocalBrain)CommandBase.ActiveBrain).AddAttachments(target, WelreLio.Storage.LocalBrain.GetAttachmentName(WelreLio.Core.Attachments.AttachmentKind.External, new string[] { url }), WelreLio.Storage.AttachmentLocation.External, false, new string[] { url });

				if (DesktopSettings.Preferences.SyncAfterAttach)
					CommandBase.BrainController.ApplyChanges(changes);
			}, "", global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "i\u0016ôá©¼ÜLßn\u000E!\u0002"), 0, false), 1024);
			Point mouseLocation = Xwt.Desktop.MouseLocation;
			// Subtracting half the window size from the pointer centres the window on it.
			mouseLocation.X -= inputWindow.Width / 2;
			mouseLocation.Y -= inputWindow.Height / 2;

			inputWindow.Location = mouseLocation;
			inputWindow.Show();
		}

		/// <summary>
		/// XORs each character with (seed + 7i) mod 255, where seed is the sum of the first four
		/// key characters.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);

			char[] chars = encoded.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}
	}
}
