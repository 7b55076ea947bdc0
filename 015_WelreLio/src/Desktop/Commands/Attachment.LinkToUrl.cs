/*
 * Adds a web link as an external attachment. A text prompt centred on the pointer takes the
 * address, and the callback normalises and validates it. Only a valid result reaches
 * BrainStore.AddAttachments; an invalid one is only logged.
 */
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Operations;
using WelreLio.Data;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Commands {
    [CommandId("Attachment.LinkToUrl")]
    public class LinkToUrlCommand : AttachmentLinkCommand {
        public override bool CanExecute(CommandContext context) {
            // && binds tighter than ||, so the command is also enabled whenever the active source
            // has no attachments, even if the brain is not editable.
            return AppCommand.IsBrainEditable && AppState.AttachmentsEnabled || !SourceHasAttachments;
        }
        protected override void OnExecute(CommandContext context) {
            IAttachmentSource attachmentSource = AppCommand.ActiveAttachmentSource;
            TextPromptWindow urlPrompt = new TextPromptWindow((Widget)App.ActiveBrainView, delegate(string name) {
                name = name.Trim();
                // Whitespace-only input is ignored without a warning.
                if (name.Length == 0) {
                    return;
                }
                // Normalising may prepend prefixes, so the validity check below sees the adjusted
                // text.
                name = AttachmentLinkCommand.NormalizeUrl(name);
                if (!UrlUtils.IsValidUrl(name, false)) {
                    // Invalid input leaves the brain unchanged; the warning includes the rejected
                    // text.
                    AttachmentLinkCommand.Logger.Warning(LogText.Format(Decode("Äà¿ä§¡¢l}\u007F|+B?lebokLTgYmìèåÜýÐØèÙË¶¬®²", "ÅØÐ^F~¾¥Äî\u0080Ótp"), new object[] { name }), 158);
                }
                else {
                    // Falls back to the current source if none was active when the prompt opened.
                    IAttachmentSource attachmentSource2 = ((attachmentSource != null) ? attachmentSource : AppCommand.ActiveAttachmentSource);
                    ChangeSet result = ((BrainStore)AppCommand.ActiveBrain).AddAttachments(attachmentSource2, BrainStore.BuildAttachmentInfos(AttachmentType.External, new string[1] { name }), AttachmentLocation.External, includeUrl: false, new string[1] { name });
                    if (AppState.Preferences.OpenAttachmentsAfterAdding) {
                        AppCommand.ActiveView.OpenAddedAttachments(result);
                    }
                }
            }, "", Localization.GetText(Decode("ÊÏÒÑÛêÑÜÕËíõå®«¹¤¶˸³¾", "óî×îú\u0085ýøµ\u0097íY"), 0, false), 1024);
            Point mouseLocation = Xwt.Desktop.MouseLocation;
            mouseLocation.X -= urlPrompt.Width / 2.0;
            mouseLocation.Y -= urlPrompt.Height / 2.0;
            urlPrompt.Location = mouseLocation;
            urlPrompt.Show();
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
