using System;
using System.IO;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio.Core;
using WelreLio.Core.Model;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreViewerResolverTests
    {
        // A file attachment whose file is gone resolves to the missing viewer before any extension test; a web link
        // resolves to no viewer when web content isn't allowed, whatever viewers its extension would have.
        [Fact]
        public void Resolve_MissingFileAndDisallowedWebLink()
        {
            var missing = new AttachmentItem
            {
                Attachment = new Attachment { Type = AttachmentType.InternalFile, Location = "report.txt" },
                FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "report.txt"),
            };
            Assert.Equal(ViewerResolver.ViewerKind.Missing, ViewerResolver.Resolve(missing, true, true, _ => true, _ => true));

            var link = new AttachmentItem
            {
                Attachment = new Attachment { Type = AttachmentType.ExternalUrl, Location = "https://example.org/page.html" },
                FilePath = "https://example.org/page.html",
            };
            Assert.Equal(ViewerResolver.ViewerKind.None, ViewerResolver.Resolve(link, false, true, _ => true, _ => true));
            Assert.Equal(ViewerResolver.ViewerKind.Preview, ViewerResolver.Resolve(link, true, true, _ => true, _ => true));
        }
    }
}
