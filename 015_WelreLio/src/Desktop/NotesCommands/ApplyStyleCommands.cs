/*
 * Four toggle commands each flip one boolean in AppSettings.Notes and then push the change out to
 * every window that WindowManager.GetBrainWindows(Guid.Empty) returns. IsChecked reads the same
 * setting, so the menu check mark always matches the stored value. The compact-toolbar toggle
 * rebuilds each notes panel's toolbar. The three link options share one path: each one calls
 * RefreshLinks on every panel.
 */
using System;
using Ixlerio;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.CompactToolbar")]
	public class CompactToolbarCommand : AppCommand
	{
		public override bool IsChecked(CommandParameter parameter)
		{
			return AppSettings.Notes.CompactToolbar;
		}

		/// <summary>
		/// Only this class overrides IsEnabled here, and it returns true unconditionally, so the
		/// toggle can be used whatever the current state is.
		/// </summary>
		public override bool IsEnabled(CommandParameter parameter)
		{
			return true;
		}

		protected override void OnExecute(CommandParameter parameter)
		{
			// The setting is flipped before the loop so that each UpdateToolbar call already sees
			// the new value.
			AppSettings.Notes.CompactToolbar = !AppSettings.Notes.CompactToolbar;

			foreach (BrainWindow window in WindowManager.GetBrainWindows(Guid.Empty))
			{
				window.NotesPanel.UpdateToolbar(true);
			}
		}
	}

	[Command("Notes.ShowMappedLinks")]
	public class ShowMappedLinksCommand : AppCommand
	{
		public override bool IsChecked(CommandParameter parameter)
		{
			return AppSettings.Notes.ShowMappedLinks;
		}

		protected override void OnExecute(CommandParameter parameter)
		{
			// Flip first, then refresh, so that every panel redraws its links under the new
			// setting.
			AppSettings.Notes.ShowMappedLinks = !AppSettings.Notes.ShowMappedLinks;

			foreach (BrainWindow window in WindowManager.GetBrainWindows(Guid.Empty))
			{
				window.NotesPanel.RefreshLinks();
			}
		}
	}

	[Command("Notes.ShowBacklinks")]
	public class ShowBacklinksCommand : AppCommand
	{
		public override bool IsChecked(CommandParameter parameter)
		{
			return AppSettings.Notes.ShowBacklinks;
		}

		protected override void OnExecute(CommandParameter parameter)
		{
			// Same order as the other toggles: the setting changes first, then each window
			// refreshes.
			AppSettings.Notes.ShowBacklinks = !AppSettings.Notes.ShowBacklinks;

			foreach (BrainWindow window in WindowManager.GetBrainWindows(Guid.Empty))
			{
				window.NotesPanel.RefreshLinks();
			}
		}
	}

	[Command("Notes.ShowUnlinkedMentions")]
	public class ShowUnlinkedMentionsCommand : AppCommand
	{
		public override bool IsChecked(CommandParameter parameter)
		{
			return AppSettings.Notes.ShowUnlinkedMentions;
		}

		protected override void OnExecute(CommandParameter parameter)
		{
			// Like the other link options, this ends in RefreshLinks and not in a toolbar update.
			AppSettings.Notes.ShowUnlinkedMentions = !AppSettings.Notes.ShowUnlinkedMentions;

			foreach (BrainWindow window in WindowManager.GetBrainWindows(Guid.Empty))
			{
				window.NotesPanel.RefreshLinks();
			}
		}
	}
}
