/*
 * Opens a browse-history window for the selected plex item, or for the brains when nothing is
 * selected. Any edit in progress is ended first. The window is then created for the current brain,
 * filled, placed on the main window's screen and shown.
 */
using WelreLio.Client.Display;
using WelreLio.Core.Model;

namespace WelreLio.Commands.ThoughtContextSpecific
{
    /// <summary>
    /// Open the browse history of the specified thought.
    /// </summary>
    [CommandId("Thought.ShowThoughtHistory")]
    public class ShowThoughtHistory : AppCommand
    {
        /// <inheritdoc/>
        public override bool IsVisible(CommandContext context)
        {
            return HasActiveThought;
        }

        /// <inheritdoc/>
        protected override void Execute(CommandContext context)
        {
            Workspace.EndEditing(false);
            ThoughtHistoryWindow thoughtHistoryTrail = new ThoughtHistoryWindow(Owner, Brain, Plex.CurrentBrain.Id, HistoryKind.BrowseHistory);
            // The selection comes from Plex.SelectedItem; a null selection falls back to
            // ShowBrains instead of an item's history.
            PlexItem? thought = Plex.SelectedItem;
            if (thought is not null)
            {
                thoughtHistoryTrail.ShowHistory(Owner, thought);
            }
            else
            {
                thoughtHistoryTrail.ShowBrains();
            }
            thoughtHistoryTrail.PlaceOnScreen(MainWindow.Screen);
            thoughtHistoryTrail.Show();
        }
    }
}
