/*
 * Command that sends a tag activation to the first keyboard navigation target present, preferring
 * TypesPopup2, then TypesPopup, then the main window's navigation. CanExecute allows the command
 * when either popup exists or the main window is active.
 */
namespace WelreLio.Navigate
{
    using Xwt;

    [UiCommandType("Navigate.ActivateTag")]
    public class ActivateTag : UiCommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            return KeyboardNavigationView.TypesPopup2 != null || KeyboardNavigationView.TypesPopup != null || IsMainWindowActive;
        }

        protected override void ExecuteImpl(CommandContext commandContext)
        {
            if (KeyboardNavigationView.TypesPopup2 != null)
            {
                var kbObj = KeyboardNavigationView.TypesPopup2;
                // The popup is flagged first, then tag selection runs after a 100 ms delay; the
                // local copy keeps the delayed call on this popup even if the static field changes
                // in the meantime.
                kbObj.IsFlying = true;
                UiTimer.TimeoutInvoke(100, () =>
                {
                    kbObj.HandleSelectionTag();
                    return false;
                });
            }
            else if (KeyboardNavigationView.TypesPopup != null)
            {
                KeyboardNavigationView.TypesPopup.ActivateTag();
            }
            else
            {
                Instance.NavigateActivateATC(Actions.NavigationType.ActivateTag);
            }
        }
    }
}
