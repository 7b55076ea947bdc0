/*
 * Offers a search for the text selected in the notes editor, enabled only while a brain is open,
 * the editor is editing and unlocked, and the selection holds non-whitespace text. The context
 * menu label shows the trimmed selection, and executing fills the main window's search box with
 * it. Localizer keys and the key suffix come from the private Decode helper at run time.
 */
using System;
using System.Linq;
using WelreLio.Core;
using WelreLio.Desktop.Actions;
using WelreLio.Desktop.UI.Windows.Main;

namespace WelreLio.Desktop.EditActions
{
    [Action("Edit.SearchThis")]
    public class SearchThisAction : AbstractAction
    {
        #region Overrides

        public override bool InitIsEnabled(ActionContext context)
        {
            // The NotesPanel null test precedes reading its editor, and the && chain stops at the
            // first false condition, so later checks run only when earlier ones pass.
            if (IsBrainOpen && NotesPanel != null && NotesPanel.Editor
                                                                                            .TextView.IsEditing &&
                    !TextEditor.IsLocked &&
                    !string.IsNullOrWhiteSpace(TextEditor.TextHelper.GetSelectedText(TextEditor.TextView, false)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the (dynamic) context menu label
        /// </summary>
        public override string GetContextMenuLabel(ActionContext context)
        {
            string selectedText = TextEditor.TextHelper.GetSelectedText(TextEditor.TextView, false);
            selectedText = selectedText.Trim();

            // Whitespace-only selection or a locked editor gives a label without the selection;
            // otherwise the trimmed text is the single format argument.
            if (string.IsNullOrWhiteSpace(selectedText) || TextEditor.IsLocked)
            {
                return Localizer.GetText(Decode("õÒ©¦³·\u0084É«\u0091\u0095p%A|AUM]h+#\"", ""), 1, false);
            }

            return Localizer.GetText(Decode("²\u0097mjo{x\roUQKh\u001E1:\u0010\n\u0018#\u0016ìÿ", ""), new string[]{selectedText});
        }

        public override string GetTooltip(ActionContext context)
        {
            return Localizer.GetText(Decode("", "?\u00045o\u0002Ë"), 1, false);
        }
        #endregion

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, truncated to a char; each
            // character is XORed with (seed + index * 7) % 255, so seed 10 gives masks 10, 17, 24
            // at indexes 0, 1, 2.
            char seed = (char)(key[0] +
            key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }

        #region Overrides
        /// <summary>
        /// Execute action as triggered by a keyboard shortcut or menu fired from the main menu
        /// </summary>
        protected override void Execute(ActionContext context)
        {

            string selectedText = TextEditor.TextHelper.GetSelectedText(TextEditor.TextView, false);
            selectedText = selectedText.Trim();

            MainWindow.SearchBox.SetFocus();
            MainWindow.SearchBox.Text = selectedText;
        }

        public override string Key
        {
            get
            {
                // Appending a suffix keeps this action's key distinct from the base key.
                return base.Key + Decode("`@^SW++", "*¥M\u0005Õ+");
            }
        }
        #endregion

    }
}
