// Gap: the base of the PDF commands of WelreLio.Commands.Pdf (Pdf.Print, Pdf.FitWidth, Pdf.Thumbnails ...), the arguments
// a command is run with, the PDF view they drive and the zoom they store in the configuration (TheWorld.Configuration;
// the thumbnails' choice is the app's preference);
// declared nowhere. The PDF pane hands its viewer in through PdfCommand.ActiveViewer while it is shown; the PDF
// actions of WelreLio.Desktop.Actions drive the same viewer. The PDF zoom commands of Desktop/Plugins name the same
// zoom PdfZoomMode.
// The PDF command base is the command base under another name: the project writes these commands as commands too
// ([Command("Pdf.Print")] class PdfPrintCommand : PdfViewerCommand in Desktop/Commands/AttachmentHelper.cs, overriding IsVisible(CommandContext);
// [ToolbarOwner("Pdf.Print")] class PrintPdfCommand : PdfCommand in Desktop/Commands/v13.Toolbar.cs, run with a CommandContext), and puts
// Pdf.RotateCounterclockwise and Pdf.Print on one base with the built AppCommands Pdf.ZoomIn, .ZoomOut and .ActualSize
// (Actions/Attachment/PdfActions.cs, Commands/PdfCommands.cs). So a PDF command is an AppCommand the command manager holds by its id.
global using PdfZoomMode = WelreLio.Commands.Pdf.PdfZoom;
namespace WelreLio.Commands
{
    /// <summary>The arguments a command is run with.</summary>
    public class CommandArgs
    {
    }

    /// <summary>The application's shared state as the commands reach it.</summary>
    public static partial class TheWorld
    {
        public static WorldConfiguration Configuration { get; } = new WorldConfiguration();
    }

    public class WorldConfiguration
    {
        /// <summary>The PDF thumbnails are shown: the app's preference (CoreSettings.ShowPdfThumbnails, App.Preferences).</summary>
        public bool PdfShowThumbnails
        {
            get => App.Preferences.ShowPdfThumbnails;
            set => App.Preferences.ShowPdfThumbnails = value;
        }

        public Pdf.PdfZoom PdfZoom { get; set; }
    }
}

namespace WelreLio.Commands.Pdf
{
    public enum PdfZoom
    {
        FitWidth,
        FitPage,
        /// <summary>A scale of the user's own (the zoom commands of Desktop/Plugins and Desktop/Commands/BulletProof.cs set it).</summary>
        Custom
    }

    public interface IPdfCommandViewer
    {
        bool ShowThumbnails { get; set; }

        bool FitWidth { get; set; }

        bool FitPage { get; set; }

        void Print();

        void RotateClockwise();

        void RotateCounterclockwise();
    }

    /// <summary>The find panel of the shown PDF; the pane hands it in once (PdfCommand.ActiveSearchPanel), and Pdf.Find
    /// shows and hides it.</summary>
    public interface IPdfSearchPanel
    {
        bool DoVisible { get; set; }
    }

    public abstract class PdfCommand : WelreLio.Desktop.Commands.AppCommand
    {
        /// <summary>The PDF view shown in the active pane, null when none is shown.</summary>
        public static IPdfCommandViewer ActiveViewer { get; set; }

        public static IPdfSearchPanel ActiveSearchPanel { get; set; }

        protected IPdfCommandViewer _PdfViewer => ActiveViewer;

        protected IPdfSearchPanel _PdfSearchPanel => ActiveSearchPanel;

        public virtual bool Checkable => false;

        public virtual bool Checked => false;

        public virtual bool IsChecked(CommandArgs args) => false;

        public virtual bool IsVisible(CommandArgs args) => true;

        public virtual bool IsEnabled(CommandArgs args) => _PdfViewer != null;

        /// <summary>Runs the command on the shown PDF; answers whether it ran.</summary>
        public bool Execute(CommandArgs args)
        {
            if (!IsEnabled(args))
                return false;
            ExecutePdfCommand(args);
            return true;
        }

        protected abstract void ExecutePdfCommand(CommandArgs args);

        public override bool IsVisible(CommandContext context) => IsVisible(new CommandArgs());

        public override bool CanExecute(CommandContext context) => IsEnabled(new CommandArgs());

        public override bool IsChecked(CommandContext context) => IsChecked(new CommandArgs());

        protected override void Execute(CommandContext context) => ExecutePdfCommand(new CommandArgs());
    }
}
