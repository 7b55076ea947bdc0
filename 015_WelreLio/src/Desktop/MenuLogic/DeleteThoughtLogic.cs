/*
 * Implements the menu command that deletes the active thought. IsVisible hides it for the home
 * thought, for a brain that is absent or not editable, and for keyboard requests while the note
 * editor has focus. IsEnabled allows it only for thoughts already forgotten or of a non-Normal
 * kind, unless a configured Alt or Control modifier is held. OnExecute drops the thought from
 * navigation history, asks the BrainView to delete it, and on success commits any open note edit
 * and refreshes the plex.
 */
using Xwt;
using WelreLio.Core;
using WelreLio.Views;

namespace WelreLio.Desktop.MenuLogic {
	[MenuCommand("Thought.DeleteThought")]
	public class DeleteThoughtLogic : MenuItemLogic {
		public DeleteThoughtLogic() {
		}
		public override bool IsVisible(MenuItemContext context) {
			// A keyboard-sourced request is hidden whenever the note editor has focus, before any
			// brain check runs; other sources go straight to the brain checks.
			if (context.Source == MenuItemSource.Keyboard && MenuItemLogic.NoteEditor.HasFocus) {
				return false;
			}
			// The brain's home thought is never offered for deletion.
			return MenuItemLogic.HasBrain && MenuItemLogic.IsBrainEditable && ((BrainView)MenuItemLogic.Brain).Definition.HomeThoughtId != MenuItemLogic.ActiveThought.Id;
		}
		public override bool IsDestructive {
			get {
				return true;
			}
		}
		public override bool IsEnabled(MenuItemContext context) {
			if (!MenuItemLogic.HasBrain) {
				return false;
			}
			BrainModel.Thought thought = ((BrainView)MenuItemLogic.Brain).GetThoughtEntry(MenuItemLogic.ActiveThought.Id).Thought;
			// With the matching preference on, holding Alt or Control enables deletion of any
			// thought, even a Normal one that is not forgotten; ForgetThoughtLogic.IsEnabled
			// returns false in the same case, so the two commands swap.
			if (Preferences.AltKeyDeletesPermanently && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt) || Preferences.ControlKeyDeletesPermanently && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control)) {
				return true;
			}
			// Without such a modifier, a Normal thought must be forgotten before this command will
			// delete it.
			return thought.ForgottenDateTime.HasValue || thought.Kind != BrainModel.ThoughtKind.Normal;
		}
		public override string GetLabel(MenuItemContext context) {
			// The label takes the active thought's name as its argument, or an empty string when
			// there is no active thought.
			return Localization.GetText(Deobfuscate("\0%<5>\u0008\tZ", " Ê\u0081Ö(<\u001A\u0085Ë²¢¦é") + LabelKeySuffix, new string[]{MenuItemLogic.ActiveThought == null ? "" : MenuItemLogic.ActiveThought.Name});
		}
		protected override void OnExecute(MenuItemContext context) {
			// The id leaves navigation history before the delete runs, whether or not the delete
			// then succeeds.
			NavigationHistory.RemoveThought(MenuItemLogic.ActiveThought.Id);
			if (((BrainView)MenuItemLogic.Brain).DeleteThought(MenuItemLogic.ActiveThought.Id).Succeeded()) {
				if (MenuItemLogic.NoteEditor.IsEditing) {
					MenuItemLogic.NoteEditor.Controller.CommitEdit(null, null);
				}
				if (((BrainView)MenuItemLogic.Brain).Plex != null) {
					((BrainView)MenuItemLogic.Brain).Plex.Refresh();
				}
			}
		}
		private static string Deobfuscate(string text, string key) {
			// Sums the first four key characters into a char, wrapping past 65535, then XORs each
			// character with (seed + index*7) % 255. Only the low eight bits change, and running
			// it again with the same key gives back the input.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++) {
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}
	}
}
