/*
 * Toggles the selected brain's favorite mark and shows the item as checked when the brain list
 * reports it as a favorite.
 */
namespace WelreLio.Desktop.BrainCommands
{
	using WelreLio.Processing;

	[CommandName("Brain.FavoriteBrain")]
	public class FavoriteBrainCommand : BrainCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			return HasBrain;
		}

		public override bool IsVisible(CommandContext context)
		{
			return HasBrain;
		}

		public override bool IsChecked(CommandContext context)
		{
			return Workspace.BrainList.IsFavorite(Brain.BrainId);
		}

		protected override void Execute(CommandContext context)
		{
			App.BrainPreferences.ToggleFavorite(Brain.BrainId, Brain.UserId);
			// Reloading the list makes it pick up the changed preference, so IsChecked reflects
			// it.
			Workspace.BrainList.Reload();
		}
	}
}
