/*
 * Links one or more existing files as external attachments. A multi-select open dialog collects
 * the paths. On confirmation they go to BrainStore.AddAttachments for the attachment source
 * captured before the dialog ran, and the results are opened afterwards when the preference asks
 * for it.
 */
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Operations;
using WelreLio.Data;

namespace WelreLio.Desktop.Commands {
    [CommandId("Attachment.LinkToFile")]
    public class LinkToFileCommand : AttachmentLinkCommand {
        public override bool CanExecute(CommandContext context) {
            return AppCommand.IsBrainEditable && AppState.AttachmentsEnabled;
        }
        protected override void OnExecute(CommandContext context) {
            OpenFileDialog openFileDialog = new OpenFileDialog(Localization.GetText(Decode("", "\u0007-Â÷ÙÏï\u009A³NÒ"), 0, false));
            openFileDialog.Multiselect = true;
            // Read before the modal dialog runs, so the target is the source that was active when
            // the command was invoked.
            IAttachmentSource attachmentSource = AppCommand.ActiveAttachmentSource;
            if (openFileDialog.Run()) {
                // The same FileNames array builds the attachment infos and is also passed as the
                // paths argument; a cancelled dialog adds nothing.
                ChangeSet result = ((BrainStore)AppCommand.ActiveBrain).AddAttachments(attachmentSource, BrainStore.BuildAttachmentInfos(AttachmentType.External, openFileDialog.FileNames), AttachmentLocation.External, includeUrl: false, openFileDialog.FileNames);
                if (AppState.Preferences.OpenAttachmentsAfterAdding) {
                    AppCommand.ActiveView.OpenAddedAttachments(result);
                }
            }
        }
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
