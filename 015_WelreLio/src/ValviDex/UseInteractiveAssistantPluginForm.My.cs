/*
 * Gives the popup its fixed state: it grants assistance only with Edit access to the current
 * brain, is never moved to top or bottom, and reports itself blocking once an action is chosen.
 */
using WelreLioCore;
using Xwt;

namespace ValviDex
{
    public partial class UseInteractiveAssistantPluginForm
    {
        private bool AssistanceButtonIsEnabled
        {
            get
            {
                return _thoughtView.HasAccess(AccessLevel.Edit, AppState.BrainView.Brain.Id);
            }
        }
        public override bool CanMoveToTop
        {
            get
            {
                return false;
            }
        }
        public override bool CanMoveToBottom
        {
            get
            {
                return false;
            }
        }
        public override bool IsShowingBlockingForm
        {
            get
            {
                return _actionChosen;
            }
        }
    }
}
