/*
 * Paste Alternate is visible only while the workspace is editing text, and enabled only when also
 * in edit mode. Execution goes to the active text owner if it reports CanPasteAlternate, otherwise
 * to the application clipboard handler. The collection and resource names are decoded on every
 * read. The resource name changes while text in the details panel is selected.
 */
namespace WelreLio.Menus.Thought
{
    [Menu("Edit.PasteAlternate")]
    public class PasteAlternateMenu : BrainCommandHandlerBase
    {
		public override bool IsVisible(ThoughtSelectionContext a)
		{
			// A null Workspace hides the command instead of throwing.
			if (Workspace != null)
			{
                return Workspace.IsEditingText;
            }
			return false;
		}

		public override bool CanUse(ThoughtSelectionContext a)
		{
			// Built on IsVisible, so a null Workspace also disables it.
			return IsVisible(a) && IsInEditMode;
		}

		public override string CollectionName
		{
			get
			{
                return DecodeString("TqHART%f\n24\u0010E\"\u0018óóëÔð×ÏÃÖÞ²¨", "â›");
			}
		}

		public override string MenuItemResName
		{
			get
			{
				// Evaluated on every read, so the resource follows the details panel's current
				// selection.
				if (BrainAPP.DetailsPanel.IsDetailsTextSelected)
				{
                    return DecodeString("", "é[vü¡\"a\u008D\u000B~<Ån");
				}
                return DecodeString("EbyvCGT\u0019{!%'t1\t\u001C\u0002\u0018ÓâæñÏÒÚóÓ±§°¬«\u008F\u0083\u0093", ">\u009AkÁò\u00A0");
			}
		}

		protected override void OnExecute(ThoughtSelectionContext mi)
		{
			TextInformationOwner textInformationOwner = ActiveTextOwner;
			// A null owner and an owner that can't paste alternately both fall back to the
			// clipboard handler.
			if (textInformationOwner != null && textInformationOwner.CanPasteAlternate)
			{
                textInformationOwner.PasteAlternate();
            } else {
                BrainAPP.ClipboardHandler.PasteAlternate();
            }
		}

        /// <summary>
        /// Each char is XORed with (seed + 7 * index) mod 255, where seed is the sum of the first
        /// four key characters.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char) ((int) key[0] + ((int) key[1] + ((int) key[2] + (int) key[3])));
            var charArray = text.ToCharArray();
            for (var index = 0; index < charArray.Length; ++index)
                charArray[index] = (char) ((uint) charArray[index] ^ ((uint) seed + (uint) index * 7U) % (uint) byte.MaxValue);
            return new string(charArray);
        }
    }
}
