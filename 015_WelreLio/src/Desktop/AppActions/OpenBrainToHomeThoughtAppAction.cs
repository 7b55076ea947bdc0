/*
 * Shows the chosen mind after clearing its stored last-visited entries for that brain and user.
 * CanExecute needs a chosen mind, no brain open in the context, and that mind not yet open, and
 * IsVisible mirrors it. The CanOpenBrain guard wraps both steps, so nothing is cleared when
 * opening is refused.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Desktop.AppActions
{
    [Action("Brain.OpenBrainToHomeThought")]
    public class OpenBrainToHomeThoughtAppAction : BrainAppAction
    {
        public override bool CanExecute(ActionContext actionContext)
        {
            return this.HasMind
                && !AppAction.IsBrainOpen
                && !this.Mind.IsOpen;
        }

        public override bool IsVisible(ActionContext context)
        {
            return this.CanExecute(context);
        }

        protected override void Execute(ActionContext context)
        {
            if (MainWindow.CanOpenBrain(this.Mind.UserId, this.Mind.BrainId, false))
            {
                // This runs before ShowBrain so that call no longer sees the last-visited entries.
                // The cast picks the List<Guid> overload for the null argument.
                Platform.Settings.ClearLastVisited(this.Mind.BrainId, this.Mind.UserId, (List<Guid>)null);
                MainWindow.BrainTabs.ShowBrain(this.Mind);
            }
        }

        #region Wait
        /// <summary>
        /// Returns false, like the other open actions: no wait cursor and no waiting.
        /// </summary>
        public override bool ShowsWaitCursor
        {
            get
            {
                return false;
            }
        }

        public override bool WaitsForCompletion
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}
