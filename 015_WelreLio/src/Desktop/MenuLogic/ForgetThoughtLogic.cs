/*
 * Implements the menu command that forgets the active thought rather than deleting it. It is
 * visible for Normal thoughts other than the home thought in an editable brain. It is hidden
 * during note generation and for keyboard requests while the note editor has focus. IsEnabled also
 * requires that the thought is not forgotten yet, and turns off when a configured Alt or Control
 * modifier is held, which is when DeleteThoughtLogic becomes enabled. OnExecute forgets through
 * the current selection, then refreshes the plex and reloads the thought list when they exist.
 */
using Xwt;
using WelreLio.Core;
using WelreLio.Views;

namespace WelreLio.Desktop.MenuLogic {
	[MenuCommand("Thought.ForgetThought")]
	public class ForgetThoughtLogic : MenuItemLogic {
		public ForgetThoughtLogic() {
		}
		public override bool IsVisible(MenuItemContext context) {
			if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation) {
				return false;
			}
			BrainModel.Thought thought = ((BrainView)MenuItemLogic.Brain).GetThoughtEntry(MenuItemLogic.ActiveThought.Id).Thought;
			if (context.Source == MenuItemSource.Keyboard && MenuItemLogic.NoteEditor.HasFocus) {
				return false;
			}
			// Only Normal thoughts are offered; Type and Tag thoughts and the home thought never
			// show this item.
			return MenuItemLogic.HasBrain && MenuItemLogic.IsBrainEditable && ((BrainView)MenuItemLogic.Brain).Definition.HomeThoughtId != MenuItemLogic.ActiveThought.Id && thought.Kind == BrainModel.ThoughtKind.Normal;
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
			// This mirrors DeleteThoughtLogic.IsEnabled: with the preferred modifier held,
			// forgetting is off and permanent delete is on.
			if (Preferences.AltKeyDeletesPermanently && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt) || Preferences.ControlKeyDeletesPermanently && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control)) {
				return false;
			}
			BrainModel.Thought thought = ((BrainView)MenuItemLogic.Brain).GetThoughtEntry(MenuItemLogic.ActiveThought.Id).Thought;
			// A null thought, a thought already forgotten, or a non-Normal kind all fall through
			// to false.
			if (thought != null) {
				if (!thought.ForgottenDateTime.HasValue) {
					return thought.Kind == BrainModel.ThoughtKind.Normal;
				}
			}
			return false;
		}
		public override string GetLabel(MenuItemContext context) {
			return Localization.GetText(Deobfuscate("", "ýùó\u0085{S") + LabelKeySuffix, new string[]{MenuItemLogic.ActiveThought == null ? "" : MenuItemLogic.ActiveThought.Name});
		}
		protected override void OnExecute(MenuItemContext context) {
			// Acts on the selection, not on the active thought's id as the delete command does.
			MenuItemLogic.Selection.ForgetSelected();
			// The plex and the thought list are each refreshed only when the BrainView has one.
			if (((BrainView)MenuItemLogic.Brain).Plex != null) {
				((BrainView)MenuItemLogic.Brain).Plex.Refresh();
			}
			if (((BrainView)MenuItemLogic.Brain).ThoughtList != null) {
				((BrainView)MenuItemLogic.Brain).ThoughtList.Reload();
			}
		}
		private static string Deobfuscate(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++) {
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}
	}
}
