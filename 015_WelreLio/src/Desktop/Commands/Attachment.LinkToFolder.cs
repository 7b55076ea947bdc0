/*
 * Links a single folder as an external attachment. A folder dialog limited to one selection picks
 * it, and the chosen path goes to BrainStore.AddAttachments for the source captured before the
 * dialog. The added attachments are opened when the preference asks for it.
 */
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Operations;
using WelreLio.Data;

namespace WelreLio.Desktop.Commands {
    [CommandId("Attachment.LinkToFolder")]
    public class LinkToFolderCommand : AttachmentLinkCommand {
        public override bool CanExecute(CommandContext context) {
            return AppCommand.IsBrainEditable && AppState.AttachmentsEnabled;
        }
        protected override void OnExecute(CommandContext context) {
            SelectFolderDialog selectFolderDialog = new SelectFolderDialog(Localization.GetText(Decode("Èý÷ÔÂÀÁêª¯¦ö\u009E\u0082\u0089Ú·jdzLp`BX_';", "eÈ\rP×4Bç;Ç6i"), 0, false));
            selectFolderDialog.Multiselect = false;
            IAttachmentSource attachmentSource = AppCommand.ActiveAttachmentSource;
            if (selectFolderDialog.Run()) {
                // The one folder is wrapped in single-element arrays because BuildAttachmentInfos
                // and AddAttachments take path lists; cancelling the dialog skips the add.
                ChangeSet result = ((BrainStore)AppCommand.ActiveBrain).AddAttachments(attachmentSource, BrainStore.BuildAttachmentInfos(AttachmentType.External, new string[1] { selectFolderDialog.Folder }), AttachmentLocation.External, includeUrl: false, new string[1] { selectFolderDialog.Folder });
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
