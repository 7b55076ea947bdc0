/*
 * Copies the trimmed text selected in the note editor into the active view's search box and moves
 * focus there. IsEnabled requires notes editing, an editor with a valid selection, and a selection
 * that is neither empty nor only whitespace. GetTitle shows the trimmed text in its title, or a
 * generic title when there is none. Localization keys and the image suffix come from DecodeString.
 */
using System;
using WelreLio.Core;

namespace WelreLio.Desktop.Actions
{
	[Action("Edit.SearchThis")]
	public class SearchThisAction : ActionBase
	{
		public override Boolean IsEnabled(KeyboardHandlingResult keyboardResult)
		{
            // Each check returns early, so the later checks can rely on NoteEditor and its
            // Document being present.
            if (!ActionBase.IsNotesEditing)
                return false;
            if (ActionBase.NoteEditor == null)
                return false;
            if (!ActionBase.NoteEditor.Document.Selection.IsValid)
                return false;

            if (!ActionBase.TextView.IsEmpty(ActionBase.TextView.Selection) 
                && !string.IsNullOrWhiteSpace(ActionBase.TextView.Buffer.GetText(ActionBase.TextView.Selection, false)))
                return true;

            return false;
		}

		public override String GetTitle(KeyboardHandlingResult keyboardResult)
		{
            string text = ActionBase.TextView.Buffer.GetText(ActionBase.TextView.Selection, false);
            text = text.Trim();
            // A blank or empty selection gets the title without arguments; otherwise the trimmed
            // text fills the title's single placeholder.
            if (string.IsNullOrWhiteSpace(text) || ActionBase.TextView.IsEmpty(ActionBase.TextView.Selection))
            {
                return Localizer.GetText(DecodeString("\u000B ;0\u0005\u0005\u0016WÅãçá²ðÏÐÊÜ®\u0099¼²\u0091", ""), 1, false);
            }

            return Localizer.GetText(DecodeString("TqHART%f\n24\u0010E!\u001CáõíýÈËÃÂ", ""), new string[] { text });
		}

		public override String GetDescription(KeyboardHandlingResult keyboardResult)
		{
            return Localizer.GetText(DecodeString("lYP)*<=N\"\n\u001C\u0008\u00ADÙôùíÅÅàÓ«º", ""), 1, false);
		}

		protected override void Execute(KeyboardHandlingResult keyboardResult)
		{
            string text = ActionBase.TextView.Buffer.GetText(ActionBase.TextView.Selection, false);
            text = text.Trim();
            ActionBase.ActiveView.SearchBox.SetFocus();
            ActionBase.ActiveView.SearchBox.Text = text;
		}

        public override string ImageName
        {
            get
            {
                // The decoded suffix is added to the inherited image name.
                return base.ImageName + DecodeString("ëÙÙÚ¬¢´", "P\u0096øÉÌn");
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + 7 * i) % 255, where seed is the sum of the key's
        /// first four characters (wrapping as a char). For seed 100, the character at index 2 is
        /// XORed with 114. Running the output through again with the same key gives back the input.
        /// The key needs at least four characters.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
	}
}
