using System;
using System.IO;
using System.Text;
using WelreLio.Core;
using WelreLio.Core.IO;
using WelreLio.Core.Model;
using WelreLio.Core.Storage.Local;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreBlobStoreTests
    {
        // An attachment uploaded through the blob store contract the client registration binds lands in its thought's
        // data folder under the brains folder, and the store reads it back with its length; a second upload without
        // overwrite is refused before it reaches the file.
        [Fact]
        public void UploadedAttachment_IsReadBackFromItsThoughtsFolder()
        {
            var root = Path.Combine(Path.GetTempPath(), "coreblob-" + Guid.NewGuid().ToString("N"));
            try
            {
                var factory = new BrainFilePathResolverFactory(new BrainStorageSettings { BrainsFolderPath = root });
                var store = new CoreBlobStore(null, factory);
                var brain = new Brain { Id = Guid.NewGuid() };
                var thoughtId = Guid.NewGuid();
                var attachment = new Attachment(brain.Id, thoughtId, Attachment.SourceKind.Thought, "note.txt", "note.txt", 0, null, AttachmentType.InternalFile, 0);
                var context = new CoreContext { Brain = brain };
                WelreLio.Core.Services.ICoreBlobStore contract = store;

                using (var content = new MemoryStream(Encoding.UTF8.GetBytes("hello blob")))
                {
                    Assert.True(contract.UploadAttachment(context, attachment, content, false).IsSuccess());
                }

                using (var content = new MemoryStream(Encoding.UTF8.GetBytes("other")))
                {
                    Assert.True(contract.UploadAttachment(context, attachment, content, false).HasErrors());
                }

                Assert.True(File.Exists(Path.Combine(root, brain.Id.ToString(), thoughtId.ToString(), WelreLio.Core.Files.BrainFileUtility.DataFolderName, "note.txt")));
                Assert.True(contract.IsDownloaded(context, attachment));
                Assert.Equal(10L, contract.GetAttachmentSize(context, attachment).Item);
                using (var blob = store.GetAttachmentData(brain, attachment))
                {
                    Assert.True(blob.HasContent);
                    Assert.Equal("hello blob", new StreamReader(blob.ContentStream).ReadToEnd());
                }
            }
            finally
            {
                if (Directory.Exists(root))
                {
                    Directory.Delete(root, true);
                }
            }
        }
    }
}
