using System;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.DataStore;
using WelreLio.Core.Storage;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreSyncDataStoreTests
    {
        // The sync data store the client's registration binds, made by the container after the core's registration: a
        // file appended through the contract lands in its kind's folder inside the brain's folder under the start's
        // brains folder, is read back, renamed within its kind, and goes with the brain's data.
        [Fact]
        public void SyncFile_IsKeptInTheBrainsFolderAndGoesWithTheBrain()
        {
            var root = Path.Combine(Path.GetTempPath(), "syncstore-" + Guid.NewGuid().ToString("N"));
            try
            {
                var container = new TinyIoC.TinyIoCContainer();
                CoreRegistration.RegisterServices(container, new WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions { DataDirectory = root, ShortRootFolder = Path.Combine(root, "short") });
                container.Register(WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.Create("app", new Version(1, 0),
                    WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx_x__xxxxxx_xxxx_xx_x_.Macos,
                    WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x_xx_xx_x_x__xxxxx_x_.Gui, new Version(14, 0), "macOS", false));
                container.Register<INativeCoreUtilities>(new NoNativeUtilities());
                container.Register<ISyncDataStore, FileSyncDataStore>().AsSingleton();
                var store = container.Resolve<ISyncDataStore>();
                var brainId = Guid.NewGuid();
                var outgoing = (BrainDataStoreTypes)WelreLio.Core.Synchronization.SyncFolder.Outgoing;

                using (var writer = store.OpenWriter(brainId, outgoing, "changes.txt"))
                {
                    writer.WriteLine("one change");
                }

                var paths = (WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.StoragePaths)container.Resolve<WelreLio.Core.Paths.IBrainPathResolver>();
                Assert.Equal(paths.GetBrainFolder(brainId), store.GetBrainFolderPath(brainId));
                Assert.True(store.FileExists(brainId, outgoing, "changes.txt"));
                store.RenameFile(brainId, outgoing, "changes.txt", "sent.txt");
                Assert.False(store.FileExists(brainId, outgoing, "changes.txt"));
                using (var reader = store.OpenReader(brainId, outgoing, "sent.txt"))
                {
                    Assert.Equal("one change", reader.ReadLine());
                }

                Assert.False(store.FileExists(brainId, (BrainDataStoreTypes)WelreLio.Core.Synchronization.SyncFolder.Incoming, "sent.txt"));
                store.DeleteBrain(brainId);
                Assert.False(Directory.Exists(store.GetBrainFolderPath(brainId)));
            }
            finally
            {
                if (Directory.Exists(root))
                {
                    Directory.Delete(root, true);
                }
            }
        }

        sealed class NoNativeUtilities : INativeCoreUtilities
        {
            public bool FileExists(string path) => File.Exists(path);

            public void SetReadOnly(string path, bool readOnly) => new FileInfo(path).IsReadOnly = readOnly;

            public long GetFileSize(string path) => new FileInfo(path).Length;

            public void OpenFolder(string path)
            {
            }

            public long GetFreeSpace(string path) => new DriveInfo(path).AvailableFreeSpace;
        }
    }
}
