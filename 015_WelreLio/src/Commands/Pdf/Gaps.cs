// Gap: the base of the PDF commands of WelreLio.Commands.Pdf (Pdf.Print, Pdf.FitWidth, Pdf.Thumbnails ...), the arguments
// a command is run with, the PDF view they drive and the zoom they store in the configuration (TheWorld.Configuration;
// the thumbnails' choice is the app's preference);
// declared nowhere. The PDF pane hands its viewer in through PdfCommand.ActiveViewer while it is shown; the PDF
// actions of WelreLio.Desktop.Actions drive the same viewer. The PDF zoom commands of Desktop/Plugins name the same
// zoom PdfZoomMode.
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

    public abstract class PdfCommand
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
    }
}
