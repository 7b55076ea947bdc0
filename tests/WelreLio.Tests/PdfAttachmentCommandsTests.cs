using System.Collections.Generic;
using System.IO;
using WelreLio.Commands;
using WelreLio.Commands.Pdf;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Data;
using Xunit;

namespace WelreLio.Tests
{
    // Attachment.ShowInFolder of the PDF pane: it runs only while exactly one PDF is among the selected file attachments;
    // a PDF whose file is gone is not shown in a folder, the user is told instead.
    public class PdfAttachmentCommandsTests
    {
        [Fact]
        public void ShowInFolder_RunsOnOnePdf_AndReportsAMissingFile()
        {
            string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "gone.pdf");
            var pdf = new AttachmentInfo { Type = AttachmentType.InternalFile, FullPath = missing, FileName = "gone.pdf" };
            var command = new PdfShowInFolderCommand();
            var args = new CommandArgs();
            try
            {
                AttachmentCommand.SelectedAttachments = new List<AttachmentInfo> { pdf, pdf };
                Assert.False(command.Execute(args));

                AttachmentCommand.SelectedAttachments = new List<AttachmentInfo> { pdf };
                int shown = Xwt.MessageDialog.Shown.Count;
                Assert.True(command.Execute(args));
                Assert.True(Xwt.MessageDialog.Shown.Count > shown);
            }
            finally
            {
                AttachmentCommand.SelectedAttachments = new List<AttachmentInfo>();
            }
        }
    }
}
