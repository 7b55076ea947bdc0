// Gap: the base of the PDF actions of WelreLio.Desktop.Actions ([Action("Pdf.RotateClockwise")] class ... : PdfAction) and
// the input context they run in (ExecuteOnPdf(InputUIContext)); declared nowhere. They drive the viewer of the shown
// PDF, the one the PDF commands drive (PdfCommand.ActiveViewer).
using WelreLio.Commands.Pdf;

namespace WelreLio.Desktop.Actions
{
    /// <summary>The context of an action started from the keyboard, a menu or the toolbar.</summary>
    public class InputUIContext : ActionContext
    {
    }

    public abstract class PdfAction : ActionBase
    {
        protected static IPdfCommandViewer PdfViewer => PdfCommand.ActiveViewer;

        public override bool CanExecute(ActionContext context) => PdfViewer != null;

        protected abstract void ExecuteOnPdf(InputUIContext context);

        protected override void OnExecute(ActionContext context)
        {
            ExecuteOnPdf(context as InputUIContext ?? new InputUIContext());
        }
    }
}
