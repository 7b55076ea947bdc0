/*
 * Flips the stored show-backlinks user setting, then refreshes the notes panel layout in every
 * view returned for an empty Guid.
 */
using System;
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.ShowBacklinks")]
	public class ShowBacklinksCommand : ToggleCommand
	{
		public override bool IsChecked(CommandContext context)
		{
			return UserSettings.Notes.ShowBacklinks;
		}

		protected override void Toggle(CommandContext context)
		{
			// The setting is written before the loop, so each layout refresh sees the new value.
			UserSettings.Notes.ShowBacklinks = !UserSettings.Notes.ShowBacklinks;
			foreach (BrainView item in ViewManager.GetViews(System.Guid.Empty))
			{
				item.NotesPanel.RefreshLayout();
			}
		}
	}
}
