using System.Collections.Generic;
using WelreLio.Actions.Attachments;
using WelreLio.Core.Model.Data;
using Xunit;

namespace WelreLio.Tests
{
    // A job of the files directly in 015 src/ and its readable folders, run through the program's own code.
    [Collection("Xwt application")] // the actions use the Xwt stand-in's one clipboard
    public class UiCopyFilePathActionTests
    {
        // Attachment.CopyFilePath runs for exactly one chosen attachment with a path and puts that path on the clipboard.
        [Fact]
        public void CopyFilePath_CopiesThePathOfTheOneChosenAttachment()
        {
            var action = new CopyFilePathAction();
            var context = new WelreLio.ActionContext();
            var file = new AttachmentInfo { FullPath = "/tmp/brain/notes.txt" };
            try
            {
                Xwt.Clipboard.SetText("before");
                AttachmentAction.SelectedAttachments = new List<AttachmentInfo> { file, new AttachmentInfo { FullPath = "/tmp/other.txt" } };
                Assert.False(action.Run(context));
                Assert.Equal("before", Xwt.Clipboard.GetText());

                AttachmentAction.SelectedAttachments = new List<AttachmentInfo> { file };
                Assert.True(action.Run(context));
                Assert.Equal("/tmp/brain/notes.txt", Xwt.Clipboard.GetText());
            }
            finally
            {
                AttachmentAction.SelectedAttachments = new List<AttachmentInfo>();
            }
        }
    }
}
