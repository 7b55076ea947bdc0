/*
 * Flips the stored compact-toolbar user setting, then rebuilds the notes panel toolbar in each
 * view that ViewManager returns for an empty Guid.
 */
using System;
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.CompactToolbar")]
	public class CompactToolbarCommand : ToggleCommand
	{
		public override bool IsChecked(CommandContext context)
		{
			return UserSettings.Notes.CompactToolbar;
		}

		/// <summary>
		/// Always enabled, whether or not a notes editor is active.
		/// </summary>
		public override bool IsEnabled(CommandContext context)
		{
			return true;
		}

		protected override void Toggle(CommandContext context)
		{
			UserSettings.Notes.CompactToolbar = !UserSettings.Notes.CompactToolbar;
			// The setting is written first, so each rebuilt toolbar reads the new value.
			foreach (BrainView item in ViewManager.GetViews(System.Guid.Empty))
			{
				item.NotesPanel.RebuildToolbar(true);
			}
		}
	}
}
