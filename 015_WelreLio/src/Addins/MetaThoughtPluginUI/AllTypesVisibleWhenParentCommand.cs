/*
 * Clears the "hide when parent" flag on every type thought in the current brain, through the base
 * class's bulk update.
 */
namespace WelreLio.Addins.MetaThoughtPluginUI
{
	[Command("Thought.AllTypesVisibleWhenParent")]
	public class AllTypesVisibleWhenParentCommand : KeepVisibleWhenParentCommand
	{
		public override bool IsEnabled(CommandContext context)
		{
			// Depends only on brain state, so it stays enabled without an active thought.
			return CommandHandler.IsBrainOpen && CommandHandler.IsBrainEditable;
		}

		public override bool IsVisible(CommandContext context)
		{
			return true;
		}

		public override bool IsChecked(CommandContext context)
		{
			return false;
		}

		protected override void Execute(CommandContext context)
		{
			// Visible writes 0 to each type's field, on a task that is not awaited.
			KeepVisibleWhenParentCommand.ApplyToAllTypes(KeepVisibleWhenParentCommand.VisibilityChange.Visible);
		}
	}
}
