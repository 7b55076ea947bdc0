/*
 * Flips the stored show-unlinked-mentions user setting, then refreshes the notes panel layout in
 * each view that ViewManager returns for an empty Guid.
 */
using System;
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.ShowUnlinkedMentions")]
	public class ShowUnlinkedMentionsCommand : ToggleCommand
	{
		public override bool IsChecked(CommandContext context)
		{
			return UserSettings.Notes.ShowUnlinkedMentions;
		}

		protected override void Toggle(CommandContext context)
		{
			// The setting is written before the refresh loop, so every panel sees the updated
			// value.
			UserSettings.Notes.ShowUnlinkedMentions = !UserSettings.Notes.ShowUnlinkedMentions;
			foreach (BrainView item in ViewManager.GetViews(System.Guid.Empty))
			{
				item.NotesPanel.RefreshLayout();
			}
		}
	}
}
