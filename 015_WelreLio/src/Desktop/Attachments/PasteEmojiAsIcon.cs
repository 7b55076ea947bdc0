/*
 * Menu command that turns clipboard text into a rendered square icon for a thought, where the text
 * is either an emoji or a string recognised as binary file data. IsVisible checks read-only state,
 * file browser mode, thought kind and whether the clipboard text passes IsPasteBinaryDataString.
 * ExecuteCommand then trims the text and hands it to SetIcon. SetIcon takes render styles from the
 * brain's preferences, renders a file through the icon renderer service, and applies that file
 * through the details panel or the brain model.
 */
using System;
using System.IO;
using Xwt;
using WelreLio.Common;
using WelreLio.Core.Utility;
using WelreLio.Data;
using WelreLio.Data.DataRows;
using WelreLio.Graphics;
using WelreLio.Model;
using WelreLio.Rendering;
using Ixlerio.setting.setting.Language.uis;

namespace WelreLio.Desktop.Attachments
{
    [PluginDescription("Icon.PasteEmojiAsIcon")]
    public class PasteEmojiAsIcon : ThoughtMenuItem
    {
        /// <summary>
        /// Width and height in pixels of every rendered icon.
        /// </summary>
        public const int IconSize = 256;

        private bool IsEmojiString(string str)
        {   
            return EmojiHelper.IsEmojiString(str, true);
        }

        public bool IsPasteBinaryDataString(string str)
        {
            if (str == null)
            {
                return false;
            }

            str = str.Trim();
            // A trimmed string of exactly four chars is judged only as an emoji and never by its
            // file header; any other length counts when a non-zero binary header size is found.
            if (str.Length == 4)
            {
                return IsEmojiString(str);
            }

            return FileSizeConvert.GetSizeOfFileBinaryHeader(str) > 0L;
        }

        public void SetIcon(Guid thoughtId, string imagePath)
        {
            // These defaults hold unless the brain has preferences with an icon style, in which
            // case all three values are replaced together.
            var resultType = ImageResultType.Smartshape;
            var resultType2 = ImageResultType.Outline;
            var title = SharedTextUB.IconImage;
            IBrainModel brain = CurrentBrain;
            if (brain != null && ((BrainModel)brain).Preferences != null && ((BrainModel)brain).Preferences.IconStyle != null)
            {
                resultType = ((BrainModel)brain).Preferences.IconStyle.ForegroundType;
                resultType2 = ((BrainModel)brain).Preferences.IconStyle.BackgroundType;
                title = ((BrainModel)brain).Preferences.IconFont;
            }

            // The DPI and scale value obtained here goes into the render request.
            var graphicsManager = DesktopUI.ServiceLocator.GetService<IGraphicsManager>().GetDpiAndScale();
            var iconRenderer = DesktopUI.ServiceLocator.GetService<IIconRenderer>();
            // For emoji text the background type is replaced by Emoji, so the preference's
            // background type only applies to non-emoji text.
            var isEmojiString = IsEmojiString(imagePath);
            var fileName = iconRenderer.RenderToFile(new IconRenderRequest(imagePath, resultType, isEmojiString ? ImageResultType.Emoji : resultType2, title, graphicsManager), Decode("\u001AK,.", "ÂYº]\u009D~¹"), IconSize, IconSize);
            // Only a file that exists after rendering is applied, so a failed render leaves the
            // icon unchanged.
            if (File.Exists(fileName))
            {
                if (DetailsPanel.Current != null)
                {
                    DetailsPanel.Current.SetThoughtIcon(fileName);
                }
                else
                {
                    ((BrainModel)CurrentBrain).UpdateThoughtImageFilePath(thoughtId, fileName);
                }
            }
        }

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

        protected override void ExecuteCommand(ViewData viewData)
        {
            var text = Clipboard.GetText();

            text = text.Trim();
            // The trimmed clipboard text serves as the image path for SetIcon.
            SetIcon(SourceOwnerElement.Id, text);
        }

        public override bool ControlIsEnable(ViewData viewData)
        {
            return IsVisible(viewData);
        }

        /// <summary>
        /// The context menu, main menu and toolbar placements all follow the same client flag.
        /// </summary>
        public override bool ShowInContextMenu
        {
            get { return ClientState.EmojiIconsAvailable; }
        }

        public override bool ShowInMainMenu
        {
            get { return ClientState.EmojiIconsAvailable; }
        }

        public override bool ShowInToolbar
        {
            get { return ClientState.EmojiIconsAvailable; }
        }

        public override bool IsVisible(ViewData viewData)
        {
            if (ClientState.IsReadOnly)
            {
                return false;
            }

            // Only Normal, Type and Tag thoughts accept the pasted icon.
            if (!FileBrowserMode || (((Thought)SourceOwnerElement).Kind != ThoughtKind.Normal && ((Thought)SourceOwnerElement).Kind != ThoughtKind.Type && ((Thought)SourceOwnerElement).Kind != ThoughtKind.Tag) || !ContainsImportableData)
            {
                return false;
            }

            if (Clipboard.ContainsData(TransferDataType.Text))
            {
                var text = Clipboard.GetText();
                // The text is accepted only when it is an emoji or has a recognised binary header.
                return IsPasteBinaryDataString(text);
            }

            return false;
        }
    }
}
