/*
 * Opens the chosen mind in a separate window instead of a tab. Availability matches the tab
 * actions: a mind must be chosen, no brain open in the context, and that mind not already open.
 * Execute asks MainWindow.CanOpenBrain first and calls OpenBrainInNewWindow only when it agrees.
 */
using System;

namespace WelreLio.Desktop.AppActions
{
    [Action("Brain.OpenBrainInNewWindow")]
    public class OpenBrainInNewWindowAppAction : BrainAppAction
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
                // Both trailing arguments are null here.
                MainWindow.OpenBrainInNewWindow(this.Mind, null, null);
            }
        }

        #region Wait
        /// <summary>
        /// No wait cursor, and the action does not block until the window is open.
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
