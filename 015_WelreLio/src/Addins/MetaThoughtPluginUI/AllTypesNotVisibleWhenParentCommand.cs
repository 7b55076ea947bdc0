/*
 * Sets the "hide when parent" flag on every type thought in the current brain, using the bulk
 * update inherited from KeepVisibleWhenParentCommand.
 */
namespace WelreLio.Addins.MetaThoughtPluginUI
{
	[Command("Thought.AllTypesNotVisibleWhenParent")]
	public class AllTypesNotVisibleWhenParentCommand : KeepVisibleWhenParentCommand
	{
		/// <summary>
		/// Needs only an open, editable brain, whereas the base class also needs an active type
		/// thought.
		/// </summary>
		public override bool IsEnabled(CommandContext context)
		{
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
			// Runs on a background task, so Execute returns before the types are updated.
			KeepVisibleWhenParentCommand.ApplyToAllTypes(KeepVisibleWhenParentCommand.VisibilityChange.NotVisible);
		}
	}
}
