// Gap: the base of the PDF pane's attachment commands (PdfShowInFolderCommand, its toolbar twin: DoExecute, IsVisible,
// DisplayTitle, Title, DoExecuteCommand, AreFileAttachmentsSelected, PdfAttachments) and the platform and message box
// they reach through TheWorld (Platform.ShowFolder, MessageBox.Show); declared nowhere. The attachments pane hands its
// selection in through AttachmentCommand.SelectedAttachments; the command runs through PdfCommand.Execute.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using WelreLio.Commands.Pdf;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Data;

namespace WelreLio.Commands
{
    public abstract class AttachmentCommand : PdfCommand
    {
        /// <summary>The attachments selected in the attachments pane; empty while none is.</summary>
        public static IList<AttachmentInfo> SelectedAttachments { get; set; } = new List<AttachmentInfo>();

        /// <summary>Every selected attachment is a file or folder on disk.</summary>
        protected static bool AreFileAttachmentsSelected
            => SelectedAttachments.Count > 0 && SelectedAttachments.All(attachment => !string.IsNullOrEmpty(attachment.FullPath));

        /// <summary>The selected attachments that are PDF documents.</summary>
        protected static IList<AttachmentInfo> PdfAttachments
            => SelectedAttachments.Where(attachment => attachment.Type == AttachmentType.Pdf
                || string.Equals(Path.GetExtension(attachment.FullPath), ".pdf", StringComparison.OrdinalIgnoreCase)).ToList();

        /// <summary>The name the class is marked with ([Command("Attachment.ShowInFolder")]).</summary>
        public override string Title => GetType().GetCustomAttribute<CommandAttribute>()?.Name;

        public virtual string DisplayTitle => Title;

        /// <summary>Whether the command can run now.</summary>
        public virtual bool DoExecute(CommandArgs args) => true;

        public override bool IsEnabled(CommandArgs args) => DoExecute(args);

        protected override void ExecutePdfCommand(CommandArgs args) => DoExecuteCommand(args);

        protected abstract void DoExecuteCommand(CommandArgs args);
    }

    public static partial class TheWorld
    {
        public static WorldPlatform Platform { get; } = new WorldPlatform();

        public static WorldMessageBox MessageBox { get; } = new WorldMessageBox();
    }

    public class WorldPlatform
    {
        /// <summary>Opens the system's file manager on the folder (or on the folder holding the file).</summary>
        public void ShowFolder(string path)
        {
            string folder = Directory.Exists(path) ? path : Path.GetDirectoryName(path);
            string opener = OperatingSystem.IsWindows() ? "explorer.exe" : OperatingSystem.IsMacOS() ? "open" : "xdg-open";
            Process.Start(new ProcessStartInfo(opener, folder) { UseShellExecute = false });
        }
    }

    public class WorldMessageBox
    {
        public void Show(string text, string caption) => global::Xwt.MessageDialog.ShowMessage(text, caption);
    }
}
