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
                    Assert.True(contract.UploadAttachment(context, attachment, content, false).HasFailed());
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

        // The blob store the client registration binds, made by the container after the core's registration (which the
        // client's own registration ends with) and the app description (which the start registers): its image cache lies
        // under the data root of the start's core settings, where the cached image written is read back; an attachment it
        // uploads lands in its brain's folder under the start's brains folder (the storage settings the core registers).
        [Fact]
        public void CachedImage_IsKeptUnderTheStartsDataRoot()
        {
            var root = Path.Combine(Path.GetTempPath(), "coreblob-" + Guid.NewGuid().ToString("N"));
            try
            {
                var container = new TinyIoC.TinyIoCContainer();
                var settings = new WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions { DataDirectory = root };
                CoreRegistration.RegisterServices(container, settings);
                container.Register<WelreLio.Core.Services.ICoreBlobStore, CoreBlobStore>().AsSingleton();
                container.Register<IBrainFilePathResolverFactory, BrainFilePathResolverFactory>().AsSingleton();
                container.Register(WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.Create("app", new Version(1, 0),
                    WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx_x__xxxxxx_xxxx_xx_x_.Macos,
                    WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x_xx_xx_x_x__xxxxx_x_.Gui, new Version(14, 0), "macOS", false));
                var store = (CoreBlobStore)container.Resolve<WelreLio.Core.Services.ICoreBlobStore>();
                var image = new byte[300];
                new Random(7).NextBytes(image);

                using (var content = new MemoryStream(image))
                {
                    Assert.Equal(300L, store.WriteCachedImage(content, "picture").Value);
                }

                Assert.Single(Directory.GetFiles(root, "picture*", SearchOption.AllDirectories));
                var brain = new Brain { Id = Guid.NewGuid() };
                var thoughtId = Guid.NewGuid();
                var attachment = new Attachment(brain.Id, thoughtId, Attachment.SourceKind.Thought, "note.txt", "note.txt", 0, null, AttachmentType.InternalFile, 0);
                using (var content = new MemoryStream(Encoding.UTF8.GetBytes("hello blob")))
                {
                    Assert.True(((WelreLio.Core.Services.ICoreBlobStore)store).UploadAttachment(new CoreContext { Brain = brain }, attachment, content, false).IsSuccess());
                }

                var paths = (WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.StoragePaths)container.Resolve<WelreLio.Core.Paths.IBrainPathResolver>();
                Assert.True(File.Exists(Path.Combine(paths.GetBrainFolder(brain.Id), thoughtId.ToString(), WelreLio.Core.Files.BrainFileUtility.DataFolderName, "note.txt")));
                using (var blob = store.GetCachedImage("picture"))
                {
                    Assert.True(blob.HasContent);
                    var read = new MemoryStream();
                    blob.ContentStream.CopyTo(read);
                    Assert.Equal(image, read.ToArray());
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
