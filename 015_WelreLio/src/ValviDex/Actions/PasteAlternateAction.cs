/*
 * Defines an editor action for alternate paste: it is offered only when the active brain view
 * supports it, and enabled only when the clipboard has data and the current brain is writable.
 * Execute sends the paste to the focused text editor while editing, otherwise to the application
 * clipboard; labels come from DecodeString at runtime.
 */
using ValviDex.Actions.Parents;

namespace ValviDex.Actions
{
    /// <summary>Paste alternate action.</summary>
    [ActionId("Edit.PasteAlternate")]
    public class PasteAlternateAction : ActionBase
    {
        public override bool IsAvailable(KnowledgeView knowledgeView)
        {
            if (ActionBase.ActiveBrainView == null)
                return false;

            else return ActionBase.ActiveBrainView.CanPasteAlternate;
        }
        public override bool IsEnabled(KnowledgeView knowledgeView)
        {
            // Builds on IsAvailable, so a missing active brain view also disables the action.
            return IsAvailable(knowledgeView) && ActionBase.ClipboardHasData
                    && !ActionBase.CurrentBrain.IsReadOnly;
        }
        public override string Title
        {
            get { return DecodeString("\x0202\x01AA\x01AB\x9030&\x064B\x0452\x059C", "ÒÕê[T\u0088<³Q|\u0080&Ù\u0096GÑ"); }
        }
        public override string Tooltip
        {
            get {
                // The short-label setting selects which of two encoded tooltips is decoded.
                if (DesktopApp.Current.UseShortLabels) {
                    return DecodeString("WtODQYZk\t73\u0015F?\u0017\u000EðîÅðÔÏèÚÎ®«¥¬¶\u0088\u008A", "p\u0623\u0623\x3094\u04A0\u0F6F\x1514alter\x07B8\u0551\u059F\x9428n");
                }
                else {
                    return DecodeString("¹md}vpA\u0002v^(<a\u0006<\u0017\u001F\u0017.éóæúé×ìÞÊÒ§¹\u00A0²\u008C\u008E", "þ²¨\u00A07#¹\u009Eº");
                }
            }
        }
        private static string DecodeString(string text, string key)
        {
            // The key needs at least four characters; their sum wraps within the char range.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // % binds tighter than ^, so each char is XORed with (seed + 7 × index) mod 255;
                // for example, seed 100 at index 2 gives 114, leaving the char's high byte
                // unchanged.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>Performs the alternate paste.</summary>
        /// <param name="knowledgeView">Knowledge view.</param>
        protected override void Execute(KnowledgeView knowledgeView)
        {
            TextEditor textEditor = ActionBase.FocusedTextEditor;
            // An editor that is actively editing takes precedence over the clipboard-level paste.
            if (textEditor != null && textEditor.IsEditing)
                textEditor.PasteAlternate();
            else DesktopApp.Clipboard.PasteAlternate();
        }
    }
}
