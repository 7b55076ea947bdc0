// Gap: the base of the attachment actions of WelreLio.Actions.Attachments ([ActionDescription("Attachment.CopyFilePath")]
// class CopyFilePathAction : AttachmentAction, overriding IsEnabled / IsVisible / Execute(ActionContext)); declared nowhere.
// They act on the attachments chosen in the attachment list, which the list hands in through SelectedAttachments.
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Model.Data;

namespace WelreLio.Actions.Attachments
{
    public abstract class AttachmentAction : WelreLio.Desktop.Actions.ActionBase
    {
        /// <summary>The attachments chosen in the attachment list (empty when none is).</summary>
        public static List<AttachmentInfo> SelectedAttachments { get; set; } = new List<AttachmentInfo>();

        /// <summary>Some chosen attachment stands at a path on this machine (a file or folder, not a web link).</summary>
        protected static bool HasFileAttachments => SelectedAttachments.Any(attachment => !string.IsNullOrEmpty(attachment.FullPath));
    }
}
