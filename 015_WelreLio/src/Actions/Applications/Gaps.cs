// Gap: the base of the PDF actions of WelreLio.Actions.Applications ([BrainActionInfo("Pdf.Find")] class Find : PdfAction)
// and the context they run in (OnExecute(BrainActionContext)); declared nowhere. The find bar and the viewer are the ones
// the PDF commands drive (PdfCommand.ActiveSearchPanel, PdfCommand.ActiveViewer), which the PDF pane hands in.
namespace WelreLio.Actions.Applications
{
    /// <summary>What the window shows, as the PDF actions ask it (Pdf.FitPage: ApplicationViewState.IsPdfShown): a PDF is
    /// shown while the PDF pane has handed its viewer in.</summary>
    public static class ApplicationViewState
    {
        public static bool IsPdfShown => WelreLio.Commands.Pdf.PdfCommand.ActiveViewer != null;
    }

    /// <summary>The context of an action run on the open brain.</summary>
    public class BrainActionContext
    {
    }

    public abstract class PdfAction
    {
        public static WelreLio.Commands.Pdf.IPdfSearchPanel ActiveFindBar { get => WelreLio.Commands.Pdf.PdfCommand.ActiveSearchPanel; set => WelreLio.Commands.Pdf.PdfCommand.ActiveSearchPanel = value; }

        protected static WelreLio.Commands.Pdf.IPdfSearchPanel FindBar => ActiveFindBar;

        /// <summary>The shown PDF's viewer, the one the PDF commands drive.</summary>
        protected static WelreLio.Commands.Pdf.IPdfCommandViewer PdfViewer => WelreLio.Commands.Pdf.PdfCommand.ActiveViewer;

        public virtual bool IsChecked(BrainActionContext context) => false;

        public virtual bool IsVisible(BrainActionContext context) => true;

        public virtual bool ShowToolbarItemIcon => true;

        public virtual bool ShowToolbarItemText => true;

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

// Join: DesktopApp, the app facade as the actions of WelreLio.Actions name it (DesktopApp.Settings.PdfShowThumbnails,
// .PdfZoom ...); declared nowhere (and the namespace WelreLio.DesktopApp would hide a type of that name in WelreLio).
// Its settings are the configuration the commands keep (TheWorld.Configuration).
namespace WelreLio.Actions
{
    internal static class DesktopApp
    {
        public static WelreLio.Commands.WorldConfiguration Settings => WelreLio.Commands.TheWorld.Configuration;
    }
}
