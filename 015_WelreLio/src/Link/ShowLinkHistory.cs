/*
 * Command that opens a link history dialog covering both link directions for the main window's
 * current thought. The dialog is initialized from the main view's link entry when one exists,
 * otherwise with defaults, then centered on the owner window's screen and shown.
 */
namespace WelreLio.Links
{
    using Xwt;
    using WelreLio.Data;

    [UiCommandType("Link.ShowLinkHistory")]
    public class ShowLinkHistory : UiCommandBase
    {
        public override bool CanExecute(CommandContext context)
        {
            return IsModelValid;
        }

        protected override void ExecuteImpl(CommandContext commandContext)
        {
            var form = new LinkHistoryDialog(Instance, Brains, MainWindow.CurrentThought.Id, LinkDirection.Both);
            // The entry is looked up by the main view's current thought, while the dialog was
            // built from the main window's current thought.
            UIContext.MainView.GetLinkEntry(UIContext.MainView.CurrentThought.Id, out LinkEntry entry);
            if (entry != null)
            {
                form.Initialize(Instance, entry);
            }
            else
            {
                form.Initialize();
            }

            form.CenterOnScreen(OwnerWindow.Screen);
            form.Show();
        }
    }
}
