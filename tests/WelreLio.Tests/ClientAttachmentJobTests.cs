using System;
using System.IO;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.AttachmentCreation;
using WelreLio.Core.Model.Transient;
using Xunit;

namespace WelreLio.Tests
{
    // Attachment added: a dropped file becomes an attachment operation; an internal attachment's name is clipped to
    // 150 characters and keeps its extension, a dropped path that is not there is refused with an alert.
    public class ClientAttachmentJobTests
    {
        [Fact]
        public void DroppedFile_InternalNameClippedWithExtension_MissingFileRefused()
        {
            string folder = Path.Combine(Path.GetTempPath(), "attach4-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string path = Path.Combine(folder, new string('r', 200) + ".pdf");
                File.WriteAllText(path, "report");

                var operation = new AttachmentCreationOperation(new Uri(path).AbsoluteUri, true, UrlUpdateType.AsProjected);

                Assert.True(operation.CanContinue);
                Assert.Equal(BasicAttachmentType.File, operation.BasicAttachmentType);
                Assert.Equal(path, operation.SourcePath);
                Assert.Equal(6, operation.AttachmentLength);
                Assert.Equal(150, operation.AttachmentName.Length);
                Assert.EndsWith(".pdf", operation.AttachmentName);
                Assert.Equal(operation.AttachmentName, operation.AttachmentLocation);

                var missing = new AttachmentCreationOperation(new Uri(Path.Combine(folder, "gone.txt")).AbsoluteUri, true, UrlUpdateType.AsProjected);
                Assert.False(missing.CanContinue);
                Assert.Equal(AttachmentOperationAlert.FileNotFound, missing.Alerts.Single());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
