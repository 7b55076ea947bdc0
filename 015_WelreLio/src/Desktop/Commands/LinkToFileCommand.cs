/*
 * Lets the user pick one or more files and adds them to the active brain as external attachments
 * of the selected source. It syncs through BrainController when SyncAfterAttach is set. The
 * command is enabled only with a selected thought and attachment editing allowed.
 */
using Xwt;

namespace WelreLio.Desktop.Commands
{
	[CommandId("Attachment.LinkToFile")]
	public class LinkToFileCommand : AttachmentCommandBase
	{
		public override bool CanExecute(CommandContext context)
		{
			return CommandBase.IsThoughtSelected && DesktopSettings.CanEditAttachments;
		}


		protected override void OnExecute(CommandContext context)
		{
            OpenFileDialog dialog = new OpenFileDialog(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false));
            dialog.Multiselect = true;
            // The source is read before the modal dialog runs, so the attachments go to what was
            // selected when the command started.
            WelreLio.Core.Model.IAttachmentSource source = CommandBase.SelectedAttachmentSource;

            if (dialog.Run())
            {
				// All chosen paths go into one AddAttachments call, which produces a single change
				// set; a cancelled dialog adds nothing.
				WelreLio.Core.Results.ChangeSet changes = ((WelreLio.Storage.LocalBrain)CommandBase.ActiveBrain).AddAttachments(source, WelreLio.Storage.LocalBrain.GetAttachmentName(WelreLio.Core.Attachments.AttachmentKind.External, dialog.FileNames), WelreLio.Storage.AttachmentLocation.External, false, dialog.FileNames);

				if (DesktopSettings.Preferences.SyncAfterAttach)
					CommandBase.BrainController.ApplyChanges(changes);
			}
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
