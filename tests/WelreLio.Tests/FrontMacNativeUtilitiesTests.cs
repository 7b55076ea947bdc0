using System;
using System.IO;
using Xunit;

namespace WelreLio.Tests
{
    public class FrontMacNativeUtilitiesTests
    {
        // The macOS native utilities (005 MacNativeUtilities) as MacMain registers them for the core and client contracts.
        static LorroTo.MacNativeUtilities CreateUtilities() => new LorroTo.MacNativeUtilities(new WelreLio.Client.NullServerEventController());

        // A file's size through the core contract.
        [Fact]
        public void CoreContractGivesFileSize()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(file, new byte[1234]);
                WelreLio.Core.INativeCoreUtilities utilities = CreateUtilities();

                Assert.Equal(1234, utilities.GetFileSize(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        // The free space of the volume a folder stands on, read from the file manager's volume attributes.
        [Fact]
        public void FreeSpaceIsTheVolumesAvailableSpace()
        {
            string folder = Path.GetTempPath();
            long expected = new DriveInfo(folder).AvailableFreeSpace;

            long free = CreateUtilities().GetFreeSpace(folder);

            Assert.InRange(free, expected - 100_000_000, expected + 100_000_000);
        }

        // A file moved to the trash leaves its folder.
        [Fact]
        public void MoveToTrashTakesTheFileOutOfItsFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "nat13-trash-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "trash me");
            string trashed = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Trash", "files", Path.GetFileName(file));
            try
            {
                Assert.True(CreateUtilities().MoveToTrash(file));
                Assert.False(File.Exists(file));
            }
            finally
            {
                if (File.Exists(trashed))
                    File.Delete(trashed);
                Directory.Delete(folder, true);
            }
        }
    }
}
