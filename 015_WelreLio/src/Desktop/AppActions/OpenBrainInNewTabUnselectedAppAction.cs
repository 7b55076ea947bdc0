/*
 * Has the same CanExecute rule and CanOpenBrain guard as the new-tab action, but passes false
 * instead of true as OpenBrain's second argument. IsVisible always returns false, so the action
 * never shows in the UI even when CanExecute allows it.
 */
using System;

namespace WelreLio.Desktop.AppActions
{
    [Action("Brain.OpenBrainInNewTabUnselected")]
    public class OpenBrainInNewTabUnselectedAppAction : BrainAppAction
    {
        public override bool CanExecute(ActionContext actionContext)
        {
            return this.HasMind
                && !AppAction.IsBrainOpen
                && !this.Mind.IsOpen;
        }

        public override bool IsVisible(ActionContext context)
        {
            return false;
        }

        protected override void Execute(ActionContext context)
        {
            if (MainWindow.CanOpenBrain(this.Mind.UserId, this.Mind.BrainId, false))
            {
                // Only the second argument differs from the visible new-tab action.
                MainWindow.BrainTabs.OpenBrain(this.Mind, false);
            }
        }

        #region Wait
        /// <summary>
        /// Opening runs without a wait cursor and without waiting for completion.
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
