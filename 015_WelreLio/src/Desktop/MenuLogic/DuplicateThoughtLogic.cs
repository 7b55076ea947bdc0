/*
 * Implements the menu command that copies the active thought. It is visible and enabled only when
 * the brain is present and editable, no note generation is running or awaiting confirmation, and
 * the thought is neither a Type nor a Tag. OnExecute asks the BrainView to duplicate the thought,
 * caches the returned package, shows the copy beside the original in the plex and records an undo
 * entry. Any exception along the way is logged and reported in an error dialog.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Logging;
using WelreLio.Views;

namespace WelreLio.Desktop.MenuLogic {
	[MenuCommand("Thought.DuplicateThought")]
	public class DuplicateThoughtLogic : MenuItemLogic {
		private static readonly ILogger Log = LogManager.GetLogger(Deobfuscate("¾\u0099\u009DBuo|r\rnTKT2\"$u!\u0006\u001D\u001A\u001Fëèà´åÝßÚÔ§ª¦¼´\u008F\u0081\u0080\u009Bl\u007FQvMJO[X", ""));

		public DuplicateThoughtLogic() {
		}
		public override bool IsVisible(MenuItemContext context) {
			if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation) {
				return false;
			}
			// Type and Tag thoughts are excluded by kind; every other kind can be duplicated.
			return MenuItemLogic.HasBrain && MenuItemLogic.IsBrainEditable && (MenuItemLogic.ActiveThought as BrainModel.Thought).Kind != BrainModel.ThoughtKind.Type && (MenuItemLogic.ActiveThought as BrainModel.Thought).Kind != BrainModel.ThoughtKind.Tag;
		}
		public override bool IsEnabled(MenuItemContext context) {
			// Enabled mirrors visibility, so the item is never shown in a disabled state.
			return IsVisible(context);
		}
		public override string GetLabel(MenuItemContext context) {
			return Localization.GetText(Deobfuscate("ú¯ª£´²\u0087Ä", "ôÃê\u0016Lé\u0095}Fb") + LabelKeySuffix, 0, false);
		}
		protected override void OnExecute(MenuItemContext context) {
			try {
				BrainModel.Thought thought = (BrainModel.Thought)MenuItemLogic.ActiveThought;
				// A one-id list is passed, and the returned package's root thought is the copy
				// that gets shown next.
				BrainModel.Export.Package package = ((BrainView)MenuItemLogic.Brain).DuplicateThoughts(new List<Guid>{thought.Id}, true).Item;
				ThoughtCache.Add(package);
				PlexNavigator.ShowDuplicate(MenuItemLogic.ActiveThought, package.GetRootThought(), true);
				// The undo entry is created only after the copy is cached and shown, so a failure
				// in those steps leaves no undo record. It carries the brain's id and name, the
				// Duplicate kind and no scope.
				UndoEntry entry = UndoEntry.Create(Localization.GetText(Deobfuscate("hI@I /*x\u0018\0\u0002\u0006WÄòþùõÀËÅÝë®¢¡¼\u008A\u009D", ""), 0, false), ((BrainView)MenuItemLogic.Brain).Id, ((BrainView)MenuItemLogic.Brain).Definition.Name, UndoEntry.UndoKind.Duplicate, UndoScope.None);
				DesktopApp.MainWindow.AddUndoEntry(entry);
			} catch (Exception ex) {
				// The exception is logged and its message shown to the user; it is not rethrown,
				// so the menu action ends normally.
				Log.Error(LogText.Format(Deobfuscate("qC!, #7\n\u0002S\réáãó½ÇÄÂÀ©©©ïü\u0098Ú\u008C", ""), new object[]{ex}), 44);
				DesktopApp.MainWindow.ShowError(Localization.GetText(Deobfuscate("EjenELW\u0017\u0005#'!r \u0005\u0001\u0001+îâáüÊÝõÅÌª¾", "gòÓÙç\u00895Å"), 0, false), ex.Message);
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
