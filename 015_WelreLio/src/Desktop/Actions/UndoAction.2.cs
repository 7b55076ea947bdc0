/*
 * Undoes the last change, either in the focused notes editor or in the main window's undo history.
 * When notes editing is active and the notes have focus, the notes view handles the undo.
 * Otherwise the main window's history is used, and the description of its last entry fills both
 * the title and the status message shown after undoing. The action reports itself as not
 * repeatable.
 */
using System;
using System.Linq;
using System.ComponentModel;
using WelreLio.Core;
using WelreLio.Windows;

namespace WelreLio.Desktop.Actions
{
	[Action("Edit.Undo")]
	public class UndoAction : ActionBase
	{
        public override string GetTitle(KeyboardHandlingResult keyboardResult)
        {
            if (ActionBase.IsNotesEditing
                && ActionBase.NoteEditor.HasFocus)
            {
                // The notes-editor title passes an empty string as its only argument, because no
                // history entry describes the edit.
                return Localizer.GetText(DecodeString("åÂÙÖ£§´ù", "") + TitleSuffix, new string[] { "" });
            }

            // The description stays empty outside the main window or when the history has no
            // entries, so the placeholder gets "".
            string description = "";
            if (ActionBase.IsMainWindow)
            {
                var lastEntry = ((MainWindow)
                    ActionBase.Window)
                    .GetUndoHistory().Entries
                    .LastOrDefault();

                if (lastEntry != null)
                    description = lastEntry.Description;
            }

            return Localizer.GetText(DecodeString("PuLENXYj", "1Î;×7FÀWE") + TitleSuffix, new string[] { description });
        }

		public override Boolean IsEnabled(KeyboardHandlingResult keyboardResult)
		{
            if (ActionBase.IsNotesEditing 
                && ActionBase.ActiveView.IsNotesFocused)
                return ActionBase.ActiveView.NotesView.CanUndo;

			// Outside notes, the action is enabled only in the main window with at least one
			// history entry. Execute relies on this, because it reads the last entry's Description
			// directly.
			return ActionBase.IsMainWindow 
					&& ((MainWindow)ActionBase.Window)
					.GetUndoHistory().Entries.Count > 0;
		}

		protected override void Execute(KeyboardHandlingResult keyboardResult)
		{
            if (ActionBase.IsNotesEditing
                && ActionBase.ActiveView.IsNotesFocused)
            {
                ActionBase.ActiveView.NotesView.Undo();
                return;
            }

			// The description is captured before Undo(-1) runs, so the message names the entry
			// that was last before undoing.
			var description = ((MainWindow)
                ActionBase.Window)
                .GetUndoHistory().Entries
                .LastOrDefault().Description;

			((MainWindow)ActionBase.Window).Undo(-1);

			// The brain and the current thought id are attached as context to the notice.
			var message = StatusMessage.CreateWithContext(Localizer.GetText(DecodeString("PAXAX'\"`", "ÏâU\u0015^\u0080àÁÏ") + TitleSuffix, new string[] { description }),
				((MainWindow)ActionBase.Window).Brain,
				((MainWindow)ActionBase.Window).Plex.CurrentThoughtId,
				StatusMessage.MessageKind.Notice,
				MessagePriority.Normal);

			App.Messages.Show(message);
		}

        public override bool IsRepeatable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// XORs character i with (seed + 7 * i) % 255, where seed is the sum of the key's first
        /// four characters. For seed 200, index 1 uses 207. The key needs at least four characters.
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
