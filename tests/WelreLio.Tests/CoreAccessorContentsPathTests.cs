using System;
using System.IO;
using WelreLio.Shared.Accessor;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreAccessorContentsPathTests
    {
        // A brain's attachment, link and background files lie at their location under the brain's own folder, which the
        // given provider names by brain id; a file of a kind it doesn't place keeps its location as it is.
        [Fact]
        public void DataFiles_AreFoundUnderTheirBrainsFolder()
        {
            Guid brainId = Guid.NewGuid();
            var paths = new AccessorContentsPath(id => Path.Combine("/brains", id.ToString()));
            string brainFolder = Path.Combine("/brains", brainId.ToString());

            var attachment = new AccessorDataFile { Type = AccessorDataFileType.Attachments, SourceId = brainId, Location = "files/a.pdf" };
            Assert.Equal(Path.Combine(brainFolder, "files/a.pdf"), paths.GetPath(attachment));
            var link = new AccessorDataFile { Type = AccessorDataFileType.Links, SourceId = brainId, Location = "links/l.json" };
            Assert.Equal(Path.Combine(brainFolder, "links/l.json"), paths.GetPath(link));
            var background = new AccessorDataFile { Type = AccessorDataFileType.Backgrounds, SourceId = brainId, Location = "bg.png" };
            Assert.Equal(Path.Combine(brainFolder, "bg.png"), paths.GetPath(background));
            var other = new AccessorDataFile { Type = (AccessorDataFileType)99, SourceId = brainId, Location = "x/y" };
            Assert.Equal("x/y", paths.GetPath(other));
        }
    }
}
