/*
 * Closes open popups, then shows a history window for the plex's central thought, including its
 * associations. The window starts on the plex's selected item, or its default selection when
 * nothing is selected. It opens on the main window's screen.
 */
using System;
using WelreLio.Core.Model;

namespace WelreLio.Desktop.Actions;
[Action("Thought.ShowThoughtHistory")]
public class ShowThoughtHistoryAction : BrainAction
{
    /// <summary>
    /// Availability checks only for an active thought, yet the window is built for the plex's
    /// central thought.
    /// </summary>
    public override bool IsAvailable(ActionParameters parameters) =>
        BrainAction.HasActiveThought;

    protected override void DoIt(ActionParameters parameters)
    {
        Workspace.ClosePopups(false);
        var window = new ThoughtHistoryWindow(
                                              BrainAction.Context,
                                              BrainAction.Brain,
                                              BrainAction.Plex.CentralThought.Id,
                                              HistoryScope.IncludingAssociations);

        // The selection must be set before Initialize and Show.
        var selected = BrainAction.Plex.SelectedItem;
        if (selected != null)
            window.SetSelection(BrainAction.Context, selected);
        else
            window.SetDefaultSelection();

        window.Initialize(BrainAction.MainWindow.Screen);
        window.Show();
    }
}
