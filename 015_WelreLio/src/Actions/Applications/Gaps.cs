// Gap: the base of the PDF actions of WelreLio.Actions.Applications ([BrainActionInfo("Pdf.Find")] class Find : PdfAction)
// and the context they run in (OnExecute(BrainActionContext)); declared nowhere. The PDF pane hands its find bar in
// through PdfAction.ActiveFindBar while it is shown; the viewer is the one the PDF commands drive.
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

    public interface IPdfFindBar
    {
        bool IsVisible { get; set; }
    }

    public abstract class PdfAction
    {
        public static IPdfFindBar ActiveFindBar { get; set; }

        protected static IPdfFindBar FindBar => ActiveFindBar;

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
