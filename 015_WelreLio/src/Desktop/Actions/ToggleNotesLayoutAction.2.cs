/*
 * Toggles the notes layout setting and then refreshes the layout of each view that ViewManager
 * returns for Guid.Empty. The action is enabled whenever there is an active view.
 */
using System;

namespace WelreLio.Desktop.Actions
{
	[Action("Notes.ToggleNotesLayout")]
	public class ToggleNotesLayoutAction : ActionBase
	{
		public override Boolean IsEnabled(KeyboardHandlingResult keyboardResult)
		{
            if (ActionBase.ActiveView == null)
                return false;

			return true;
		}

		protected override void Execute(KeyboardHandlingResult keyboardResult)
		{
			// Any mode other than OneColumn becomes OneColumn, so only OneColumn leads to the
			// two-column layout.
			App.Settings.NotesLayout = App.Settings.NotesLayout == Ixlerio.NotesLayoutMode.OneColumn
            ? Ixlerio.NotesLayoutMode.TwoColumnWithSplitter : Ixlerio.NotesLayoutMode.OneColumn;

			foreach (BrainView view in ViewManager.GetViews(Guid.Empty))
			{
				view.RefreshLayout();
			}
		}
	}
}
