/*
 * Turns emoji text from the clipboard into an icon image. Enabled accepts an editable idea or
 * attachment selection only when the clipboard text passes IsEmojiText. DefaultAction trims that
 * text and passes it to SetEmojiIcon. SetEmojiIcon takes the background and font settings from the
 * brain when they are present, otherwise it uses defaults. It builds a CustomAttachmentIcon, asks
 * the icon file manager for the rendered file, and applies that file only if it exists.
 */
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Emoji;
using WelreLio.Graphics;
using WelreLio.Icons;
using WelreLio.Model;
using WelreLio.Text;
namespace WelreLio.Actions.Attachments
{
    [Action("Icon.PasteEmojiAsIcon")]
    public class PasteEmojiAsIconAction : Action
    {

        /// <summary>
        /// Width and height in pixels passed to GetModelFilename for the rendered icon.
        /// </summary>
        public const int IconSize = 256;

        private bool IsKnownEmoji(string text)
        {
            return EmojiCatalog.Instance.Contains(text, true);
        }
        /// <summary>
        /// The text is trimmed first. A trimmed string of exactly four chars is judged only by the
        /// catalog, so a four-char string missing from the catalog returns false without consulting
        /// the recognizer. Any other length is accepted when the recognizer returns a positive
        /// count.
        /// </summary>
        public bool IsEmojiText(string text)
        {
            if (text == null) return false;

            text = text.Trim();

            if (text.Length == 4)
            {
                return IsKnownEmoji(text);
            }
            
            if (EmojiRecognizer.Recognize(text) > 0)
            {
                return true;
            }
            return false;

        }
        
        public void SetEmojiIcon(System.Guid targetId, string emoji)
        {
            // These defaults apply when the accessor, its Brain or the Brain's Settings is null.
            var customAttachmentIconBackgroundColorType = IconBackgroundColor.Same;
            var customAttachmentIconBackgroundColor = IconBackgroundColor.Gray;
            var fontName = Decode("×ÃÁÂÞ¶\u00A0³¶", "J\u0001\u008EÅékäïð");
            var accessor = Action.MyMindAccessor;
            // All three objects must be non-null; the font then comes from Brain.EmojiFont rather
            // than from the default value.
            if (accessor != null && accessor.Brain != null && accessor.Brain.Settings != null)
            {
                customAttachmentIconBackgroundColorType = accessor.Brain.Settings.IconBackgroundColorType;
                customAttachmentIconBackgroundColor = accessor.Brain.Settings.IconBackgroundColor;
                fontName = accessor.Brain.EmojiFont;
            }
            // A fresh graphics id is taken on each call and passed into the icon description.
            var id = Platform.Services.Get<IGraphicsManager>().NewId();
            var iconFileManager = Platform.Services.Get<IIconFileManager>();
            // Emoji found in the catalog get a transparent background; any other text uses the
            // configured background color.
            var recognizeEmoji = IsKnownEmoji(emoji);
            var filename = iconFileManager.GetModelFilename(new CustomAttachmentIcon(emoji, customAttachmentIconBackgroundColorType, recognizeEmoji ? IconBackgroundColor.Transparent : customAttachmentIconBackgroundColor, fontName, id), Decode("v/\u0008\n", ""), IconSize, IconSize);
            // If no file exists at the returned name, the call ends without any error or change.
            if (File.Exists(filename))
            {
                if (Application.MessagePublisher != null)
                {
                    Application.MessagePublisher.SetIconFile(filename);
                }
                else
                {
                    Action.MyMindAccessor.SetIcon(targetId, filename);
                }
            }
        }

        protected override void DefaultAction(ActionContext actionContext)
        {
            // The target is the selected item's id, but SetEmojiIcon ignores it when a message
            // publisher exists.
            var text = Xwt.Clipboard.GetText();
            text = text.Trim();
            SetEmojiIcon(Action.SelectedItem.Id, text);

        }

        public override bool DefaultEnabled(ActionContext actionContext)
        {
          return Enabled(actionContext);
        }

        /// <summary>
        /// The toolbar, menu and context-menu entries are shown only on desktop.
        /// </summary>
        public override bool ShowInToolbar
        {
            get { return AppInfo.IsDesktop; }
        }

        public override bool ShowInMenu
        {
            get { return AppInfo.IsDesktop; }
        }

        public override bool ShowInContextMenu
        {
            get { return AppInfo.IsDesktop; }
        }

        public override bool Enabled(ActionContext actionContext)
        {
            if (AppInfo.IsReadOnly) return false;

            // Because && binds tighter than ||, this returns false when there is no model window,
            // or when the kind is none of Idea, Attachment and AllIdeasAttachment, or when the
            // item is not editable.
            if (!Action.HasModelWindow || Action.SelectedItem.Kind != DataType.Idea && Action.SelectedItem.Kind != DataType.Attachment && Action.SelectedItem.Kind != DataType.AllIdeasAttachment || Action.IsEditable == false) return false;

            if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Text))
            {
                var text = Xwt.Clipboard.GetText();
                return IsEmojiText(text);
            }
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
