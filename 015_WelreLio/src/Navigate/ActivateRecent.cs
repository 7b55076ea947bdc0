/*
 * Command that runs the ActivateTo navigation on the instance, except while the main form's search
 * popup is shown, when it returns without acting.
 */
namespace WelreLio.Navigate
{
    [UiCommandType("Navigate.ActivateRecent")]
    public class ActivateRecent : UiCommandBase
    {
        protected override void ExecuteImpl(CommandContext commandContext)
        {
            // The null test comes first because the form may have no search popup to check.
            if (UIContext.MainForm.SearchPopup != null && UIContext.MainForm.SearchPopup.IsShown)
            {
                return;
            }

            Instance.NavigateActivateATC(Actions.NavigationType.ActivateTo);
        }
    }
}
