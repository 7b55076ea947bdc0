// Gap: what the PDF commands of this folder (Pdf.ActualSize, Pdf.ZoomIn, Pdf.ZoomOut on PdfCommand) reach, declared nowhere:
// - [KeyCommand("Pdf.ZoomIn")] is the desktop's [Command] attribute under another name (the same "Area.Name" ids, e.g.
//   Desktop/Commands/BulletProof.cs marks its Pdf.ZoomIn [Command]);
// - their base AttachmentCommand, on the desktop's command base: it is enabled by Enabled and runs Call (its subclasses
//   override those), the way the command manager runs every command (CanExecute, ExecuteCore);
// - the tab in front (CommandBase.CurrentTab: ITabContent) and its preview pane (PreviewPanel: the PDF viewer it shows, and
//   its toolbar that shows the viewer's zoom again after a command); the tab in front hands itself in, none while no tab is;
// - the settings they store the zoom in (Services.Settings): the zoom mode is the one the PDF commands of WelreLio.Commands.Pdf
//   store (TheWorld.Configuration.PdfZoom), the scale is kept beside it.
// The attachment commands (Attachment.PreviewAttachment, Attachment.OpenWaybackAttachment) add: the attachment list's selection
// and focus on AttachmentCommand (the list hands them in), Visible (the manager's IsVisible), the tab's ShowPreview, and
// PlatformServices.OpenTab (joined to WebLauncher.OpenUrl; a type here, as the namespace PlatformServices holds none).
global using KeyCommandAttribute = WelreLio.CommandAttribute;

namespace WelreLio.Desktop.Plugins
{
    public abstract class AttachmentCommand : CommandBase
    {
        /// <summary>The attachments selected in the attachment list of the tab in front (the list hands them in); empty while none is.</summary>
        public static System.Collections.Generic.List<WelreLio.Core.AttachmentItem> SelectedAttachments { get; set; } = new();

        /// <summary>The attachment list has the keyboard focus.</summary>
        public static bool AttachmentsFocused { get; set; }

        /// <summary>A text (a thought's name, a note, an attachment's name) is being edited.</summary>
        public static bool IsEditing { get; set; }

        /// <summary>The text being edited stands in the attachment list.</summary>
        public static bool InAttachmentList { get; set; }

        public virtual bool Enabled(CommandContext context) => true;

        public virtual bool Visible(CommandContext context) => true;

        protected abstract void Call(CommandContext context);

        public override bool CanExecute(CommandContext context) => Enabled(context);

        public override bool IsVisible(CommandContext context) => Visible(context);

        protected override void ExecuteCore(CommandContext context) => Call(context);
    }
}

namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public static ITabContent CurrentTab { get; set; }
    }
}

namespace WelreLio.Desktop
{
    public interface ITabContent
    {
        PreviewPanel PreviewPane { get; }

        /// <summary>Shows the attachment at the location in the tab's preview pane.</summary>
        void ShowPreview(string location);
    }

    public class PreviewPanel
    {
        public WelreLio.Design.IPdfViewer PdfViewer { get; set; }

        /// <summary>Shows the viewer's state (zoom, actual size) in the pane's toolbar again; a pane with a toolbar does it.</summary>
        public virtual void UpdateToolbar()
        {
        }
    }
}

namespace WelreLio.Desktop.Plugins
{
    /// <summary>The platform as the commands of this folder name it (the namespace PlatformServices hides any such type).</summary>
    public static class PlatformServices
    {
        /// <summary>Opens the web address in a browser tab.</summary>
        public static bool OpenTab(string url, bool external) => WelreLio.WebLauncher.OpenUrl(url, external);
    }
}

namespace WelreLio.Desktop.Services
{
    public static class Settings
    {
        public static WelreLio.Commands.Pdf.PdfZoom PdfZoomMode
        {
            get => WelreLio.Commands.TheWorld.Configuration.PdfZoom;
            set => WelreLio.Commands.TheWorld.Configuration.PdfZoom = value;
        }

        public static float PdfZoom { get; set; } = 1f;
    }
}
