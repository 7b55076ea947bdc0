/*
 * Flips the stored show-label setting and refreshes the notes panel layouts; the command is usable
 * only while the notes toolbar is visible and the active brain's notes layout isn't Hidden.
 */
using System;
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.ShowLabel")]
	public class ShowLabelCommand : ToggleCommand
	{
		public override bool IsChecked(CommandContext context)
		{
			// Checked requires enabled too, so a stored true shows unchecked while the toolbar is
			// hidden or the layout is Hidden.
			return UserSettings.Notes.ShowLabel && IsEnabled(context);
		}

		public override bool IsEnabled(CommandContext context)
		{
			// Casts the active view to MainBrainView to read its brain's notes layout; the Hidden
			// layout disables the command before the toolbar setting is checked.
			if (!base.IsEnabled(context) || ((WelreLio.Views.MainBrainView)ViewManager.ActiveView).Brain.Settings.NotesLayout == WelreLio.Data.BrainSettings.NotesOptions.LayoutMode.Hidden)
			{
				return false;
			}
			return UserSettings.Notes.ToolbarVisible;
		}

		protected override void Toggle(CommandContext context)
		{
			UserSettings.Notes.ShowLabel = !UserSettings.Notes.ShowLabel;
			foreach (BrainView item in ViewManager.GetViews(System.Guid.Empty))
			{
				item.NotesPanel.RefreshLayout();
			}
		}
	}
}
