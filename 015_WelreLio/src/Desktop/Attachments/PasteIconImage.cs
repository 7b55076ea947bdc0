/*
 * Menu command that sets a thought's icon from the clipboard, using either a bitmap, which is
 * first saved to a file, or an image file named by a URI list or by file URI text. IsVisible and
 * ExecuteCommand run the same clipboard checks, and IsClipboardContainFile resolves the file path
 * for both. The chosen path goes to the details panel when one is open, otherwise to the brain
 * model.
 */
using System;
using System.Linq;
using Xwt;
using System.IO;
using WelreLio.Data.DataRows;
using WelreLio.Model;
using Ixlerio.setting.setting.Language.sharedText;

namespace WelreLio.Desktop.Attachments
{
    [PluginDescription("Icon.PasteIconImage")]
    public class PasteIconImage : ThoughtMenuItem
    {
        private static readonly ThoughtKind[] AllowedKinds;

        public override bool IsVisible(ViewData viewData)
        {
            if (!FileBrowserMode || !AllowedKinds.Contains(((Thought)SourceOwnerElement).Kind) || !ContainsImportableData)
            {
                return false;
            }

            // A bitmap on the clipboard makes the command available with no further checks.
            if (Clipboard.ContainsData(TransferDataType.Image))
            {
                return true;
            }

            var path = (DetailsPanel.Current != null ? DetailsPanel.Current.CurrentThought : (Thought)SourceOwnerElement).Image.FilePath;
            // A clipboard file equal to the thought's current image path is rejected, so pasting
            // the same file again is not offered.
            return IsClipboardContainFile(out var filePath) && path != filePath;
        }

        public override bool ControlIsEnable(ViewData viewData)
        {
            return IsVisible(viewData);
        }

        protected override void ExecuteCommand(ViewData viewData)
        {
            // Checked again because the clipboard can change between building the menu and running
            // the command.
            if (!IsVisible(viewData))
            {
                return;
            }

            string filePath = null;
            if (Clipboard.ContainsData(TransferDataType.Image))
            {
                // Bitmap data is written to a new file whose name starts with
                // SharedTextUB.PasteImageFile and an underscore.
                filePath = ImageFileHelper.SaveImageToFile(Clipboard.GetImage(), SharedTextUB.PasteImageFile + "_", -1);
            }
            else if (IsClipboardContainFile(out var filePath2))
            {
                filePath = filePath2;
            }

            if (filePath != null)
            {
                if (DetailsPanel.Current != null)
                {
                    DetailsPanel.Current.SetThoughtIcon(filePath);
                }
                else
                {
                    ((BrainModel)CurrentBrain).UpdateThoughtImageFilePath(SourceOwnerElement.Id, filePath);
                }
            }
        }

        private bool IsClipboardContainFile(out string filePath)
        {
            // URI data takes precedence over text: when URIs are present, the text is never
            // examined, even if none of the URIs is an image.
            if (Clipboard.ContainsData(TransferDataType.Uri))
            {
                // The first image file in the list is used, and a null list is treated as empty.
                foreach (var path in DesktopUI.ClipboardData.GetUris() ?? new string[0])
                {
                    if (FileHelper.IsImageFile(path))
                    {
                        filePath = path;
                        return true;
                    }
                }
            }
            else if (Clipboard.ContainsData(TransferDataType.Text))
            {
                var text = Clipboard.GetText();
                if (string.IsNullOrEmpty(text))
                {
                    filePath = null;
                    return false;
                }

                // Text must parse as an absolute file URI whose local path exists on disk and
                // passes the image test; the URI-list branch above applies only the image test.
                if (Uri.TryCreate(text, UriKind.Absolute, out var result) && result.IsFile)
                {
                    var localPath = result.LocalPath;
                    if (File.Exists(localPath) && FileHelper.IsImageFile(localPath))
                    {
                        filePath = localPath;
                        return true;
                    }
                }
            }

            filePath = null;
            return false;
        }
    }
}
