/*
 * Flips the stored show-mapped-links user setting, then refreshes the notes panel layout in each
 * view returned for an empty Guid.
 */
using System;
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.ShowMappedLinks")]
	public class ShowMappedLinksCommand : ToggleCommand
	{
		public override bool IsChecked(CommandContext context)
		{
			return UserSettings.Notes.ShowMappedLinks;
		}

		protected override void Toggle(CommandContext context)
		{
			// The setting changes first, so the refreshed layouts read the new value.
			UserSettings.Notes.ShowMappedLinks = !UserSettings.Notes.ShowMappedLinks;
			foreach (BrainView item in ViewManager.GetViews(System.Guid.Empty))
			{
				item.NotesPanel.RefreshLayout();
			}
		}
	}
}
