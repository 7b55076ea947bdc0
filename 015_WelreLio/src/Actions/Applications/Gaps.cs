// Gap: the base of the PDF actions of WelreLio.Actions.Applications ([BrainActionInfo("Pdf.Find")] class Find : PdfAction)
// and the context they run in (OnExecute(BrainActionContext)); declared nowhere. The PDF pane hands its find bar in
// through PdfAction.ActiveFindBar while it is shown.
namespace WelreLio.Actions.Applications
{
    /// <summary>The context of an action run on the open brain.</summary>
    public class BrainActionContext
    {
    }

    public interface IPdfFindBar
    {
        bool IsVisible { get; set; }
    }

    public abstract class PdfAction
    {
        public static IPdfFindBar ActiveFindBar { get; set; }

        protected static IPdfFindBar FindBar => ActiveFindBar;

        public virtual bool IsChecked(BrainActionContext context) => false;

        /// <summary>Runs the action while a PDF is shown; answers whether it ran.</summary>
        public bool Run(BrainActionContext context)
        {
            if (WelreLio.Commands.Pdf.PdfCommand.ActiveViewer == null)
                return false;
            OnExecute(context);
            return true;
        }

        protected abstract void OnExecute(BrainActionContext context);
    }
}
