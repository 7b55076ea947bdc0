/*
 * Offers a menu command that makes either one selected file attachment or the current root's
 * cached icon image the icon of the owning thought. IsVisible decides visibility and also stores
 * the resolved source path in _path. ExecuteCommand reads that field, so it relies on IsVisible
 * (or ControlIsEnable, which calls it) having run for the same selection. The command then checks
 * that the file exists and passes the path to the open details panel, or else writes it directly
 * to the brain model.
 */
using System.IO;
using System.Linq;
using WelreLio.Data;
using WelreLio.Data.DataRows;
using WelreLio.Model;
using Ixlerio;
using Ixlerio.Images;

namespace WelreLio.Desktop.Attachments
{
    [PluginDescription("Attachment.CopyToIcon")]
    public class CopyToIcon : AttachmentMenuItem
    {
        private static readonly ThoughtKind[] AllowedKinds;
        /// <summary>
        /// Source path chosen by the last IsVisible call; when it is empty, ExecuteCommand falls
        /// back to the selected element's data.
        /// </summary>
        private string _path;

        public override bool IsVisible(ViewData viewData)
        {
            // Reset first so a rejected selection never leaves a stale path from an earlier call.
            _path = "";
            if (!ThoughtMenuItem.FileBrowserMode || !ThoughtMenuItem.SelectAttachment || !ThoughtMenuItem.ContainsImportableData)
            {
                return false;
            }

            if (!AllowedKinds.Contains(((Thought)ThoughtMenuItem.SourceOwnerElement).Kind) || Elements.Count > 1)
            {
                return false;
            }

            // When the single selection is a file link, _path stays empty, so the link's own data
            // is used as the path.
            if (IgnoreSelection && Link.IsFile(Elements[0].Data, out _))
            {
                _path = "";
                return true;
            }

            if (!IgnoreSelection && ThoughtMenuItem.Manager != null && ThoughtMenuItem.Manager.CurrentRoot.HasIcon &&
                ImageCache.TryGetCachedFile(ThoughtMenuItem.Manager.IconStore.GetIconPath(ThoughtMenuItem.Manager.CurrentRoot.IconName, ThoughtMenuItem.Manager.CurrentRoot.IconFormat, false), out var imagePath))
            {
                var extension = Path.GetExtension(imagePath);
                // If the extension holds one marker sequence, it is cut from the position of a
                // second marker onward, and the file name is rebuilt with the shorter extension in
                // the same directory.
                if (extension.Contains(Decode("h", "\u0017&\u0012ûßÙ¯V")))
                {
                    extension = extension.Remove(extension.IndexOf(Decode("k", "~È\u0094l\u009A\u0014\\¤ð¯9Ä^")));
                    imagePath = Path.Combine(Path.GetDirectoryName(imagePath), Path.GetFileNameWithoutExtension(imagePath) + extension);
                }

                // The cached image path is combined with the owning thought's attachments folder.
                _path = Path.Combine(((BrainModel)ThoughtMenuItem.CurrentBrain).Storage.Files.GetAttachmentsFolder(((EntityRow)(ThoughtMenuItem.SourceOwnerElement as Thought)).Id), imagePath);
                return true;
            }

            return false;
        }

        public override bool ControlIsEnable(ViewData viewData)
        {
            return IsVisible(viewData);
        }

        protected override void ExecuteCommand(ViewData viewData)
        {
            var path = !string.IsNullOrEmpty(_path) ? _path : Elements[0].Data;

            if (path == null) { return; }

            if (!File.Exists(path))
            {
                DesktopUI.MessageBox.Show(LanguageManager.GetText(Decode("EjenELW\u0017\u00013:4?\u000B\u0007\u0014\u0016\u000B¨Ëý÷ÇçßÃøª¹½¾", "\u0099ÛCOBÑ\u0080\\"), 0, false), LanguageManager.GetText(Decode("aVI2)(3s%\u001F\u0006\u0018ãïãðò×\u0084òÙÑ¨¢\u00A0\u0094\u0092\u008C\u009Eº\u0097u~}uEoY[[", "G\u0007V\u0087a"), 1, false));
                return;
            }

            if (DetailsPanel.Current != null)
            {
                DetailsPanel.Current.SetThoughtIcon(path);
            }
            else
            {
                ((BrainModel)ThoughtMenuItem.CurrentBrain).UpdateThoughtImageFilePath(ThoughtMenuItem.SourceOwnerElement.Id, path);
            }
        }

        /// <summary>
        /// Each char is XORed with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four chars truncated to a char, so the key needs at least four chars; because XOR undoes
        /// itself, the same routine maps output back to input.
        /// </summary>
        private static string Decode(string text, string key)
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
