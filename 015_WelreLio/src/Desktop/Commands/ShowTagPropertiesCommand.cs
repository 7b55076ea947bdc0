/*
 * Opens a properties window for the thought in BrainCommand.TagId, centered on the main window's
 * screen. The command is hidden from menu and toolbar and is enabled whenever a tag id is set.
 */
using WelreLio.Data;

using Xwt;

namespace WelreLio.Desktop.Commands;

[CommandName("Thought.ShowTagProperties")]
public class ShowTagPropertiesCommand : BrainCommand
{
	public override bool IsEnabled(CommandContext context)
	{
		return BrainCommand.TagId.HasValue;
	}

	public override bool IsShownInMenu => false;

	public override bool IsShownInToolbar => false;

	protected override void ExecuteCore(CommandContext context)
	{
		// If a properties window is already showing, the command returns without loading the tag
		// or opening a second window.
		if (ThoughtPropertiesWindow.Current != null)
		{
			return;
		}
		((LocalBrain)BrainCommand.CurrentBrain).LoadThought(BrainCommand.TagId.Value, true, null);
		ThoughtPropertiesWindow window = new ThoughtPropertiesWindow(BrainCommand.BrainView, BrainCommand.CurrentBrain, BrainCommand.TagId.Value, false);
		window.LoadContent();
		window.CenterOnScreen(((WindowFrame)BrainCommand.MainWindow).Screen);
		window.Show();
	}
}
