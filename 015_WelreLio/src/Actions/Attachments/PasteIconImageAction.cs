/*
 * Sets a clipboard image as the icon of the selected item or the edited attachment. Enabled
 * accepts raw image data at once. Otherwise it looks for an image file named on the clipboard and
 * enables only when that file differs from the item's current location. DefaultAction repeats that
 * check, saves raw image data to a temporary file or uses the clipboard file, then hands the path
 * to the message publisher or to the accessor.
 */
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Data;

namespace WelreLio.Actions.Attachments
{
    [Action("Icon.PasteIconImage")]
    public class PasteIconImageAction : Action
    {
        private static readonly DataType[] SupportedKinds = { DataType.Idea, DataType.Attachment, DataType.AllIdeasAttachment };

        public override bool Enabled(ActionContext actionContext)
        {
            if (!Action.HasModelWindow || !SupportedKinds.Contains(Action.SelectedItem.Kind) || Action.IsEditable == false)
                return false;

            // Raw image data enables the action without any path comparison.
            if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Image))
                return true;

            // The item to compare is the edited attachment when a publisher exists, otherwise the
            // selected item.
            DataItem item;
            if (Application.MessagePublisher != null)
            {
                item = Application.MessagePublisher.EditedAttachment;
            }
            else
            {
                item = Action.SelectedItem;
            }
            string currentPath = item.Location.Path;
            string uriOfClipboardObject;
            TryGetClipboardImageFile(out uriOfClipboardObject);
            // False when no image file is found, or when the clipboard names the exact path the
            // item already has.
            return uriOfClipboardObject != null && currentPath != uriOfClipboardObject;
        }

        public override bool DefaultEnabled(ActionContext actionContext)
        {
            return Enabled(actionContext);
        }

        protected override void DefaultAction(ActionContext actionContext)
        {
            // Checked again because the clipboard may have changed since the command was enabled.
            if (! Enabled(actionContext)) return;

            string path = null;
            if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Image))
            {
                // Raw image data is written to a temporary image under a localized name, and that
                // file's path is used.
                path = TempImages.Save(Xwt.Clipboard.GetImage(), Localization.GetText(Decode("YPHYY\u0010\u0015- .\u0004\u000C&\u001B\u001CãîÜøÍÂ", "tvÆi\u000BB\u008A"), 0, false), -1);
            }
            else if (TryGetClipboardImageFile(out var clipboardPath))
            {
                path = clipboardPath;
            }

            if (path == null) return;

            if (Application.MessagePublisher != null)
            {
                Application.MessagePublisher.SetIconFile(path);
            }
            else
            {
                Action.MyMindAccessor.SetIcon(Action.SelectedItem.Id, path);
            }
        }

        private bool TryGetClipboardImageFile(out string path)
        {
            if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Uri))
            {
                // A null URI list is treated as empty.
                foreach (string uri in Platform.Clipboard.GetUris() ?? new string[0])
                {
                    if (ImageFormats.IsSupported(uri))
                    {
                        path = uri;
                        return true;
                    }
                }
            }
            else if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Text))
            {
                string text = Xwt.Clipboard.GetText();
                if (string.IsNullOrEmpty(text))
                {
                    path = null;
                    return false;
                }
                System.Uri uri;
                if (System.Uri.TryCreate(text, System.UriKind.Absolute, out uri) && uri.IsFile)
                {
                    string localPath = uri.LocalPath;
                    if (File.Exists(localPath) && ImageFormats.IsSupported(localPath))
                    {
                        path = localPath;
                        return true;
                    }
                }
            }
            path = null;
            return false;
        }

        /// <summary>
        /// Same XOR routine as in CopyToIconAction.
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
