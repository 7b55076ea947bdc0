/*
 * Toggles whether private thoughts are hidden in the active plex view. Before the switch, it
 * removes every private thought from the current selection and ends any open thought edit. It then
 * applies the flipped flag and, for each window that WindowManager.GetWindows(Guid.Empty) returns,
 * navigates again to that window's active thought in its brain.
 */
using System;
using System.Linq;
using WelreLio.Commands;
using WelreLio.Core.Model;
using WelreLio.Views;

namespace WelreLio.Desktop.Options
{
    [CommandName("Options.HidePrivateThoughts")]
    public class HidePrivateThoughtsShortcut : AppCommand
    {
        public override bool CanExecute(CommandParameter parameter) => AppCommand.HasBrain;

        /// <summary>
        /// HasBrain is checked first, so the cast to PlexView is skipped when there is no brain.
        /// </summary>
        public override bool IsChecked(CommandParameter parameter) => AppCommand.HasBrain && ((PlexView)AppCommand.ActiveView).HidePrivateThoughts;
        protected override void Execute(CommandParameter parameter)
        {
            // The new value is the inverse of the flag, read before anything changes.
            bool hide = !((PlexView)AppCommand.ActiveView).HidePrivateThoughts;
            var selectedIds = AppCommand.Selection.SelectedIds;
            if (selectedIds.Count > 0)
            {
                // Each selected id must resolve to a thought view. Only ids whose thought has the
                // Private access type are deselected, and other selected thoughts stay selected.
                var privateIds = selectedIds.Where(id => ((PlexView)AppCommand.ActiveView).GetThoughtView(id).Thought.ACType == ACType.Private).ToList();
                AppCommand.Selection.SetSelected(privateIds, false);
            }

            if (((PlexView)AppCommand.ActiveView).ThoughtEditor != null)
            {
                ((PlexView)AppCommand.ActiveView).ThoughtEditor.EndEdit();
            }

            ((PlexView)AppCommand.ActiveView).SetHidePrivateThoughts(hide);

            foreach (var window in WindowManager.GetWindows(Guid.Empty))
            {
                // Each window's View must be a PlexView with a non-null ActiveThought, cast here
                // to ThoughtInfo for its Id. False is passed as the third argument.
                window.Navigator.NavigateTo(((ThoughtInfo)((PlexView)window.View).ActiveThought).Id, ((PlexView)window.View).ActiveThought.BrainId, false);
            }
        }
    }
}
