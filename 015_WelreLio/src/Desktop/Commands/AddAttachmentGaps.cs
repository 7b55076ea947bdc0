// Gap: what [Attachment.AddAttachment] (Commands/AddAttachmentCommand.cs) drives, declared nowhere: the attachment panel in
// front (AppCommand.AttachmentPanel) and its handler, which adds an attachment to the panel's source (the thought or link
// whose attachments it shows) from the place the panel offers it (its add button, where the add-attachment menu opens):
// handler.AddAttachment(handler.Source, handler.Target). The attachment panel hands itself in while it is shown; its
// handler does the adding.
namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        /// <summary>The attachment panel in front; null while none is shown.</summary>
        public static IAttachmentPanel AttachmentPanel { get; set; }
    }

    public interface IAttachmentPanel
    {
        AttachmentHandler Handler { get; }
    }

    /// <summary>Adds attachments to the source an attachment panel shows.</summary>
    public abstract class AttachmentHandler
    {
        /// <summary>The thought or link whose attachments the panel shows.</summary>
        public WelreLio.Core.Model.IAttachmentSource Source { get; set; }

        /// <summary>The widget the add-attachment choices open at.</summary>
        public Xwt.Widget Target { get; set; }

        /// <summary>Offers the ways to add an attachment at the target and adds the chosen one to the source.</summary>
        public abstract void AddAttachment(WelreLio.Core.Model.IAttachmentSource source, Xwt.Widget target);
    }
}
