/*
 * Offers a search for the text selected in the active thought. It is enabled only when a canvas is
 * active, text is selected, the thought is not locked and the selection is not blank. The menu
 * label carries the trimmed selection. Running it puts focus on the graph view's search box and
 * fills the box with that text. Every label key comes from Decode.
 */
using WelreLio.Core;
namespace WelreLio.Desktop.Actions {
	[ActionType("Edit.SearchThis")]
    public class SearchSelectedTextAction : ActionBase
    {
        public override bool IsEnabled(ActionContext context)
        {
			// Checking with IsNullOrWhiteSpace disables the action for a selection of only spaces,
			// not just for an empty one.
			if (HasActiveCanvas && ActiveCanvas != null && ActiveCanvas.Presenter.ActiveThought.IsTextSelected && !ActiveBrainView.IsThoughtLocked(ActiveBrainView.ActiveThought) && !string.IsNullOrWhiteSpace(ActiveBrainView.TextEditor.GetSelectedText(ActiveBrainView.ActiveThought, false)))
			{
				return true;
			}

			return false;
        }

        public override string GetText(ActionContext context)
        {
            var text = ActiveBrainView.TextEditor.GetSelectedText(ActiveBrainView.ActiveThought, false);
            // Trimming gives a clean label, so a selection of "  foo " is shown as "foo".
            text = text.Trim();

			// A blank or locked selection falls back to a fixed label with no inserted text.
			if (string.IsNullOrWhiteSpace(text) || ActiveBrainView.IsThoughtLocked(ActiveBrainView.ActiveThought))
			{
				return Localization.GetText(Decode("ðÕ¬¥®¸¹Ê®\u0096\u0090u&\\s|VHZm(.=", "\u0007¦Ó2Y^\u0095>?ü\"5^Þ"), 1, false);
			}

            return Localization.GetText(Decode("\\I@YZ,-~\u0012:\u000C\u0018])äéýõõðÃÛÊ", ""), new [] { text });
        }

        public override string GetTooltip(ActionContext context)
        {
			return Localization.GetText(Decode("", "Tê¢\rg\u0082\u0083"), 1, false);
        }

		protected override void Execute(ActionContext context)
        {
			var text = ActiveBrainView.TextEditor.GetSelectedText(ActiveBrainView.ActiveThought, false);
			// The same trim as in GetText, so the search box gets exactly the text the label
			// showed.
			text = text.Trim();
            ActiveGraphView.SearchBox.SetFocus();
			ActiveGraphView.SearchBox.SearchText = text;
        }

        public override string IconName
        {
            get
            {
                return base.IconName + "SearchText";
            }
        }

		private static string Decode(string text, string key)
		{
			// The seed is the sum of the first four key characters, so the key must have at least
			// four.
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				// Because % binds tighter than ^, each character is XORed with (seed + 7i) mod
				// 255. For example, a seed of 300 at i = 1 gives 307 % 255 = 52. Decoding the
				// result again with the same key restores the input.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
    }
}
