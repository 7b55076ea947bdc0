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

        static string Read(ZipEntry entry)
        {
            var content = new MemoryStream();
            entry.Extract(content);
            return Encoding.UTF8.GetString(content.ToArray());
        }
    }
}
