/*
 * Toggles automatic syncing for the selected share brain, using the brain key for every sync call.
 */
using System;
using System.Linq;
using WelreLio.Brains;

namespace WelreLio.Desktop.Commands {
	[Command("Brain.SyncAutomatically")]
	public class SyncAutomaticallyCommand : BrainListCommand {
		public override Boolean IsEnabled(CommandContext context) {
			return DesktopApp.IsSyncAvailable && HasSelectedBrain &&
			       SelectedBrain.BrainType == BrainType.ShareBrain;
		}

		public override Boolean IsChecked(CommandContext context) {
			return HasSelectedBrain && DesktopApp.Sync.IsAutoSyncEnabled(SelectedBrain.Key);
		}

		protected override void Execute(CommandContext context) {
			// Membership in AutoSyncBrains decides the direction: a listed key is disabled, and
			// any other key is enabled.
			if (DesktopApp.Sync.AutoSyncBrains.Contains(SelectedBrain.Key))
				DesktopApp.Sync.DisableAutoSync(SelectedBrain.Key);
			else
				DesktopApp.Sync.EnableAutoSync(SelectedBrain.Key);
		}
	}
}
