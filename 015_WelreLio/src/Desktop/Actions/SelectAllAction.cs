/*
 * Select all goes first to the notes editor when it is active. Only if that editor is inactive or
 * its SelectAll returns false are all visible items selected.
 */
using WelreLio.Core;
namespace WelreLio.Desktop.Actions {
	[ActionType("Edit.SelectAll")]
	public class SelectAllAction : ActionBase
	{
		public override bool IsEnabled(ActionContext context)
		{
			// With no brain view the action stays enabled. Otherwise it waits until the view is
			// not busy.
			return ActiveBrainView == null || !ActiveBrainView.IsBusy;
		}

		protected override void Execute(ActionContext context)
		{
			var graphCanvas = ActiveGraphView;
			if (graphCanvas != null && graphCanvas.IsNotesEditorActive && graphCanvas.NotesEditor.SelectAll()) return;
			DesktopApp.Selection.SelectAllVisible();
		}
	}
}
