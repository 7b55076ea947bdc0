/*
 * Adds a new, empty internal attachment. It prompts for a name near the mouse pointer, creates an
 * empty file with that name in a fresh temp folder and hands its path to
 * BrainStore.AddAttachments. All work after the prompt happens in the callback, which runs once
 * the user submits a name. The attachment source is captured when the command runs and reused
 * there.
 */
using System;
using System.IO;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Operations;
using WelreLio.Data;

namespace WelreLio.Desktop.Commands {
    [CommandId("Attachment.AddMarkdownFile")]
    public class AddMarkdownFileCommand : AttachmentLinkCommand {
        public override bool CanExecute(CommandContext context) {
            return AppCommand.IsBrainEditable && AppState.AttachmentsEnabled;
        }
        protected override void OnExecute(CommandContext context) {
            IAttachmentSource attachmentSource = AppCommand.ActiveAttachmentSource;
            TextPromptWindow namePrompt = new TextPromptWindow((Widget)App.ActiveBrainView, delegate(string fileName) {
                fileName = fileName.Trim();
                fileName = ShellUtils.MakeValidFileName(fileName, "");
                // A name that trims or sanitizes to nothing cancels silently, with no file or
                // attachment created.
                if (fileName.Length == 0) {
                    return;
                }
                // A GUID-named subfolder keeps two prompts with the same name from writing to the
                // same path.
                string text = Path.Combine(AppState.Folders.GetTempFolder(), Guid.NewGuid().ToString());
                Directory.CreateDirectory(text);
                string extension = fileName + Decode("u\u000F\r", "vuC,à:±U1jz");
                string path = Path.Combine(text, extension);
                // Disposing the returned stream closes the handle, so the empty file is not held
                // open while it is added.
                File.Create(path).Dispose();
                // Falls back to the source active at submit time if none was active when the
                // command ran.
                IAttachmentSource attachmentSource2 = ((attachmentSource != null) ? attachmentSource : AppCommand.ActiveAttachmentSource);
                ChangeSet result = ((BrainStore)AppCommand.ActiveBrain).AddAttachments(attachmentSource2, BrainStore.BuildAttachmentInfos(AttachmentType.Internal, new string[1] { path }), AttachmentLocation.Internal, includeUrl: false, new string[1] { path });
                if (AppState.Preferences.OpenAttachmentsAfterAdding) {
                    AppCommand.ActiveView.OpenAddedAttachments(result);
                }
            }, "", Localization.GetText(Decode("þ«¥¦¼\u008E\u0093¸\u009C\u0099s%WwTB\\x]1!57(\u0008+\u001D\u0017ççñúûõÀÒÙ¤\u00A0\u00A0º¹\u0081\u0099", "ÛÍÞ5u}\\Âìt\u001Däh"), 0, false), 145);
            Point mouseLocation = Xwt.Desktop.MouseLocation;
            // Point is a struct, so the copy is shifted and then assigned back; a mouse at (800,
            // 600) with a 400 by 120 prompt places it at (600, 540).
            mouseLocation.X -= namePrompt.Width / 2.0;
            mouseLocation.Y -= namePrompt.Height / 2.0;
            namePrompt.Location = mouseLocation;
            namePrompt.Show();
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
