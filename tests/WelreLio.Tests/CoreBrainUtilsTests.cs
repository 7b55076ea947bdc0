using System.IO;
using WelreLio.Core;
using WelreLio.Core.Enums;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreBrainUtilsTests
    {
        // A brain folder is ready when every file in it and its subfolders opens for writing (no file is named as the
        // blocking one); a file that can't be opened for a reason other than a lock or its rights is not ready.
        [Fact]
        public void BrainFolder_IsReady_WhenEveryFileOpens()
        {
            string folder = Path.Combine(Path.GetTempPath(), "core10c-readiness-" + System.Guid.NewGuid().ToString("N"));
            string file = Path.Combine(folder, "notes", "note.md");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(Path.Combine(folder, "brain.db"), "data");
            File.WriteAllText(file, "text");
            try
            {
                Assert.Equal(BrainState.Ready, BrainUtils.GetDirectoryReadiness(folder, out string blocking));
                Assert.Null(blocking);
                Assert.Equal(BrainState.UnknownNotReady, BrainUtils.GetFileReadiness(file + "\0"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
