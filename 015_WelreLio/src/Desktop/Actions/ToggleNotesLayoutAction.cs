/*
 * Flips the saved notes layout between Right and Bottom, then refreshes the layout of each graph
 * view the registry returns so they pick up the new position.
 */
using System;
using Ixlerio;
using WelreLio.Core;
namespace WelreLio.Desktop.Actions {
	[ActionType("Notes.ToggleNotesLayout")]
	public class ToggleNotesLayoutAction : ActionBase
	{
		public override bool IsEnabled(ActionContext context)
		{
			return ActiveGraphView != null;
		}

		protected override void Execute(ActionContext context)
		{
			// Right becomes Bottom, and any other value becomes Right.
			DesktopApp.Settings.NotesLayout = DesktopApp.Settings.NotesLayout == NotesPosition.Right ? NotesPosition.Bottom : NotesPosition.Right;

			foreach (var graphCanvas in GraphViewRegistry.GetViews(Guid.Empty))
			{
				graphCanvas.RefreshLayout();
			}
		}
	}
}
