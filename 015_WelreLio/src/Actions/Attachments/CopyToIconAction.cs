/*
 * Offers the selected attachment element as the icon of the selected item. Enabled checks the
 * window, selection and data kind, then picks an icon path from either the element itself or a
 * resolved theme file, and caches that path in a field. DefaultAction reads the cached path, or
 * falls back to the element's data string, and applies it if the file exists. Enabled must
 * therefore run for the current selection before DefaultAction.
 */
using System.Linq;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Data;

namespace WelreLio.Actions.Attachments
{

    [Action("Attachment.CopyToIcon")]
    public class CopyToIconAction : AttachmentAction
    {
        /// <summary>
        /// Only these data kinds of the selected item can be copied to an icon; any other kind
        /// disables the action.
        /// </summary>
        private static readonly DataType[] SupportedDataTypes = { DataType.File, DataType.Url, DataType.FileImage, DataType.FileLocalUrl };

        /// <summary>
        /// Set by Enabled and read by DefaultAction; empty means the selected element's own data
        /// string is used as the icon file.
        /// </summary>
        private string iconPath;

        public override bool Enabled(ActionContext actionContext)
        {
            // Cleared first so a path cached for an earlier selection is not reused when a later
            // check fails.
            iconPath = "";
            if (!Action.HasModelWindow
                || !Action.HasAttachment
                || !Action.IsEditable)
            {
                return false;
            }
            if (!SupportedDataTypes.Contains(Action.SelectedItem.Kind))
            {
                return false;
            }
            // Only a single selected element is accepted, because the code below reads
            // SelectedElements[0].
            if (SelectedElements.Count > 1)
            {
                return false;
            }
            string label;
            // When DefaultConfigValues is set and the element's data string is an image file, the
            // element itself becomes the icon, so iconPath stays empty.
            if (DefaultConfigValues && Ixlerio.Images.IsImageFile(SelectedElements[0].DataString, out label))
            {
                iconPath = "";
                return true;
            }
            string attachmentPath;
            // Otherwise the theme's local folder and file name are resolved and turned into a
            // local path; this runs only with a theme manager whose local file manager is
            // available.
            if (!DefaultConfigValues && Action.ThemeManager != null && Action.ThemeManager.LocalFileManager.IsAvailable && Ixlerio.IO.LocalFiles.TryGetLocalPath(Action.ThemeManager.PathResolver.Resolve(Action.ThemeManager.LocalFileManager.FolderPath, Action.ThemeManager.LocalFileManager.FileName, false), out attachmentPath))
            {
                string ext = Path.GetExtension(attachmentPath);
                // If the extension holds the first decoded marker, everything from the first
                // occurrence of the second marker is cut off, and the file name is rebuilt with
                // the shortened extension.
                if (ext.Contains(Decode("9", "×²W8U\u001D1Ä")))
                {
                    ext = ext.Remove(ext.IndexOf(Decode("\u0084", "û-¥Ø\u0018¨_")));
                    attachmentPath = Path.Combine(Path.GetDirectoryName(attachmentPath), Path.GetFileNameWithoutExtension(attachmentPath) + ext);
                }
                // Path.Combine returns attachmentPath unchanged when it is rooted, so the
                // attachment folder only prefixes a relative path.
                iconPath = Path.Combine(Action.MyMindAccessor.Store.Folders.GetAttachmentFolder(Action.SelectedItem.Id), attachmentPath);
                return true;
            }
            return false;

        }

        public override bool DefaultEnabled(ActionContext actionContext)
        {
            return Enabled(actionContext);
        }

        protected override void DefaultAction(ActionContext actionContext)
        {
            string path = !string.IsNullOrEmpty(iconPath) ? iconPath : SelectedElements[0].DataString;

            if (path == null) return;

            // A missing file shows a localized error and applies nothing.
            if (!File.Exists(path))
            {
                Platform.Dialogs.ShowError(Localization.GetText(Decode(":\u001BöÿòýÄ\u0086îÂÉ¥¨º´\u0085\u0089\u009AÛºmgwWOShZI-.", ""), 0, false), Localization.GetText(Decode("Nobk~AH\u001Az6=146\u0008\t\u001D\u000E¯ËîøóËßýÉ¥©\u0083¼¯\u0090\u0083\u009F\u009FFnbp", "+Rò\u0092ãP"), 1, false));
                return;
            }
            // With a message publisher the file goes to it; otherwise the icon is set on the
            // selected item through the accessor.
            if (Application.MessagePublisher != null)
            {
                Application.MessagePublisher.SetIconFile(path);
            }
            else
            {
                Action.MyMindAccessor.SetIcon(Action.SelectedItem.Id, path);
            }
        }

        /// <summary>
        /// XORs each char with (key + 7·i) % 255, where key is the sum of the first four key chars;
        /// e.g. a key sum of 300 gives 45 at i = 0 and 52 at i = 1. The key text needs at least
        /// four chars.
        /// </summary>
        private static string Decode(string text, string keyText)
        {
            var key = (char) (keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char) (chars[i] ^ ((key + (i * 7)) % 255));
            return new string(chars);
        }
    }
}
