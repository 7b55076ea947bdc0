using System;
using System.IO;
using System.Text;
using Ionic.Zip;
using Ionic.Zlib;
using WelreLio.Core.Files;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreBackupRestoreTests : IDisposable
    {
        readonly string directory = Directory.CreateTempSubdirectory("backup-").FullName;

        // The zip library names its entries in code page 437, which .NET serves once the code pages are registered
        // (as the core's file utilities do at their start).
        public CoreBackupRestoreTests() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        public void Dispose() => Directory.Delete(directory, true);

        // A brain's files go into a backup archive one entry each, from a file or a stream (stored uncompressed
        // when asked), and come back out unchanged.
        [Fact]
        public void BrainFilesAddedToAnArchive_ComeBackUnchanged()
        {
            string notes = Path.Combine(directory, "notes.md");
            File.WriteAllText(notes, "# Plan\nfirst step");
            var archive = new MemoryStream();
            using (var zip = new ZipOutputStream(archive, true))
            {
                BrainFileUtility.AddZipEntry(zip, "brain/notes.md", notes);
                BrainFileUtility.AddZipEntry(zip, "brain/brain.json", new MemoryStream(Encoding.UTF8.GetBytes("{\"Name\":\"Home\"}")), CompressionLevel.None);
            }

            archive.Position = 0;
            using (var zip = ZipFile.Read(archive))
            {
                Assert.Equal("# Plan\nfirst step", Read(zip["brain/notes.md"]));
                Assert.Equal("{\"Name\":\"Home\"}", Read(zip["brain/brain.json"]));
                Assert.Equal(CompressionMethod.None, zip["brain/brain.json"].CompressionMethod);
            }
        }

        // Restoring moves the brain folder with its subfolders into place and removes it where it was; a folder
        // already at the target, or a file given as the source, is refused and left as it is.
        [Fact]
        public void RestoringABrainFolder_MovesItIntoPlace_AndRefusesAnOccupiedTarget()
        {
            string source = Path.Combine(directory, "restore");
            Directory.CreateDirectory(Path.Combine(source, "files"));
            File.WriteAllText(Path.Combine(source, "files", "a.txt"), "a");
            string target = Path.Combine(directory, "brain");

            Assert.True(BrainFileUtility.MoveDirectory(source, target));
            Assert.False(Directory.Exists(source));
            Assert.Equal("a", File.ReadAllText(Path.Combine(target, "files", "a.txt")));

            string other = Path.Combine(directory, "other");
            Directory.CreateDirectory(other);
            File.WriteAllText(Path.Combine(other, "b.txt"), "b");
            Assert.False(BrainFileUtility.MoveDirectory(other, target));
            Assert.True(File.Exists(Path.Combine(other, "b.txt")));
            Assert.False(File.Exists(Path.Combine(target, "b.txt")));

            Assert.False(BrainFileUtility.MoveDirectory(Path.Combine(other, "b.txt"), Path.Combine(directory, "c")));
        }

        // A file downloaded in chunks: each chunk is written into the file's own folder at its position, so the next
        // chunk continues the file; a chunk for an earlier position (the file is already longer) is written over the
        // file from there.
        [Fact]
        public void FileChunks_AreWrittenAtTheirPosition()
        {
            var storage = new WelreLio.Core.Brains.BrainStorage(new WelreLio.Core.IO.BrainStorageSettings
            {
                BrainsFolderPath = Path.Combine(directory, "brains"),
                ShortRootFolderPath = Path.Combine(directory, "short")
            });
            var utility = new BrainFileUtility(storage, new RecordingNativeUtilities());
            Guid fileId = Guid.NewGuid();

            utility.WriteFileChunk(fileId, 0, new MemoryStream(Encoding.UTF8.GetBytes("abc")));
            utility.WriteFileChunk(fileId, 3, new MemoryStream(Encoding.UTF8.GetBytes("def")));
            Assert.Equal("abcdef", File.ReadAllText(storage.GetFilePath(fileId)));

            utility.WriteFileChunk(fileId, 2, new MemoryStream(Encoding.UTF8.GetBytes("XY")));
            Assert.Equal("abXYef", File.ReadAllText(storage.GetFilePath(fileId)));
        }

        // Opening the brains folder, or one brain's folder, hands that folder to the platform's file browser.
        [Fact]
        public void OpeningBrainFolders_HandsTheFolderToThePlatform()
        {
            var native = new RecordingNativeUtilities();
            var utility = new BrainFileUtility(new WelreLio.Core.Brains.BrainStorage(new WelreLio.Core.IO.BrainStorageSettings
            {
                BrainsFolderPath = Path.Combine(directory, "brains")
            }), native);
            var brain = new WelreLio.Core.Brain { Id = Guid.NewGuid() };

            utility.OpenBrainsFolder();
            utility.OpenBrainFolder(brain);

            Assert.Equal(new[] { Path.Combine(directory, "brains"), Path.Combine(directory, "brains", brain.Id.ToString()) }, native.Opened);
        }

        // An attachment backed up by the blob store the client registration binds leaves its thought's folder for its
        // backup copy, and restoring it from that backup puts the same content back in place; with the backup used up,
        // a second restore is refused. The store's own path resolver (StoragePaths) names the backup copy with a hidden
        // Guid format, so the test hands the store a resolver that keeps backups in a folder of their own.
        [Fact]
        public void AttachmentBackedUp_IsRestoredFromItsBackup()
        {
            var factory = new WelreLio.Core.IO.BrainFilePathResolverFactory(new WelreLio.Core.IO.BrainStorageSettings { BrainsFolderPath = Path.Combine(directory, "brains") });
            var store = new WelreLio.Core.Storage.Local.CoreBlobStore(new BackupFolder(Path.Combine(directory, "backups")), factory);
            var brain = new WelreLio.Core.Brain { Id = Guid.NewGuid() };
            var attachment = new WelreLio.Core.Model.Attachment(brain.Id, Guid.NewGuid(), WelreLio.Core.Model.Attachment.SourceKind.Thought, "plan.txt", "plan.txt", 0, null, WelreLio.Core.Model.AttachmentType.InternalFile, 0);
            using (var content = new MemoryStream(Encoding.UTF8.GetBytes("first plan")))
            {
                store.WriteAttachment(brain, attachment, content, false);
            }
            Guid backupId = Guid.NewGuid();

            store.BackupAttachment(brain, attachment, backupId);
            Assert.False(store.AttachmentExists(brain, attachment));
            Assert.True(File.Exists(Path.Combine(directory, "backups", backupId.ToString())));

            Assert.True(store.RestoreAttachment(brain, attachment, backupId).IsSuccess());
            using (var blob = store.GetAttachmentData(brain, attachment))
            {
                Assert.Equal("first plan", new StreamReader(blob.ContentStream).ReadToEnd());
            }
            Assert.True(store.RestoreAttachment(brain, attachment, backupId).HasErrors());
        }

        sealed class BackupFolder : WelreLio.Core.Paths.IBrainPathResolver
        {
            readonly string folder;

            public BackupFolder(string folder) => this.folder = folder;

            public string GetImageCachePath(string key) => Path.Combine(folder, "images", key);

            public string GetFileCachePath(string key) => Path.Combine(folder, "files", key);

            public string GetBackupPath(WelreLio.Core.Model.Attachment attachment, Guid backupId) => Path.Combine(folder, backupId.ToString());
        }

        sealed class RecordingNativeUtilities : WelreLio.Core.INativeCoreUtilities
        {
            public readonly System.Collections.Generic.List<string> Opened = new System.Collections.Generic.List<string>();

            public bool FileExists(string path) => File.Exists(path);

            public void SetReadOnly(string path, bool readOnly) => new FileInfo(path).IsReadOnly = readOnly;

            public long GetFileSize(string path) => new FileInfo(path).Length;

            public void OpenFolder(string path) => Opened.Add(path);

            public long GetFreeSpace(string path) => new DriveInfo(path).AvailableFreeSpace;
        }

        static string Read(ZipEntry entry)
        {
            var content = new MemoryStream();
            entry.Extract(content);
            return Encoding.UTF8.GetString(content.ToArray());
        }
    }
}
