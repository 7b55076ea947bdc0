/*
 * Creates a new empty file named by the user and adds it as an internal attachment. A text input
 * dialog centred on the pointer collects the title. Its callback trims and sanitizes the title,
 * makes a fresh folder under the temp folder and creates the empty file there. It then hands the
 * file to the attachment store with ProcessAsInternal and shows the new attachments in the panel
 * if preferences ask for it.
 */
using System;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Storage;
using WelreLio.Utilities;
using WelreLio.Windows;
using WelreLio.Interface;
using Xwt;
using WelreLio.Dialogs;

namespace WelreLio.Shell.Actions
{
    [Action("Attachment.AddMarkdownFile")]
    public class AddMarkdownFileAction : AttachmentAction
    {
        public override bool CanExecute(ActionContext context)
        {
            return BrainAction.IsBrainOpen
                && AppState.CanModifyAttachments;
        }

        protected override void Execute(ActionContext context)
        {
            var source = BrainAction.ActiveSource;

            var dialog = new TextInputDialog(DesktopApp.CurrentBrain, title =>
            {
                title = title.Trim();
                title = SystemHelper.SanitizeFileName(title, "");
                // An empty title, whether blank from the start or emptied by sanitizing, ends the
                // callback silently and no file is created.
                if (title.Length == 0)
                    return;

                // A new GUID-named folder on every call keeps two files with the same title from
                // colliding in the temp folder.
                var folder = Path.Combine(AppState.Paths.GetTempFolder(), Guid.NewGuid().ToString());

                Directory.CreateDirectory(folder);

                var fileName = title + Unscramble("~::", "");
                var file = Path.Combine(folder, fileName);

                // File.Create returns an open stream; disposing it at once leaves an empty file on
                // disk, closed before it is imported.
                File.Create(file).Dispose();

                var target = source ?? BrainAction.ActiveSource;
                var attachmentList = BrainAction.Attachments.AddAttachments(target, BrainAction.Attachments.PrepareItems(AttachmentLocation.Internal, new string[] { file }), ImportMode.ProcessAsInternal, false, new string[] { file });

                if (AppState.Preferences.SelectNewAttachments)
                    BrainAction.AttachmentPanel.Show(attachmentList);
            }, "", Localizer.Translate(Unscramble("", "\\{`\u0019\u009F©T"), 0, false), 145);
            var position = Desktop.MouseLocation;
            position.X -= dialog.Width / 2.0;
            position.Y -= dialog.Height / 2.0;
            dialog.Location = position;
            dialog.Show();
        }

        private static string Unscramble(string text, string key)
        {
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
