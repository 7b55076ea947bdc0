/*
 * Selects everything. In a brain view with notes focused, the notes are tried first, and otherwise
 * all thoughts are selected.
 */
using System;

namespace WelreLio.Desktop.Actions
{
	[Action("Edit.SelectAll")]
	public class SelectAllAction : ActionBase
	{
		public override Boolean IsEnabled(KeyboardHandlingResult keyboardResult)
		{
			// The action is disabled only when a text view exists that handles select-all itself.
			return ActionBase.TextView == null 
					|| !ActionBase.TextView.HandlesSelectAll;
		}

		protected override void Execute(KeyboardHandlingResult keyboardResult)
		{
            if (ActionBase.ActiveView is BrainView view)
                if (view.IsNotesFocused && view.NotesView.SelectAll()) return;

			App.ThoughtSelection.SelectAll();
		}
	}
}
