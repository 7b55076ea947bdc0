using System.Collections.Generic;
using System.Linq;
using WelreLio.Bundles;
using WelreLio.Core.Bundles;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreBundleTests
    {
        // The package the macOS front end puts on the pasteboard: attachments packed into bytes and read back keep
        // the package's id and each attachment's file path and text.
        [Fact]
        public void Bundle_WrittenToBytes_ReadsBackWithItsIdAndAttachments()
        {
            var bundle = Bundle.FromAttachments(new List<BundleAttachment>
            {
                new BundleAttachment { Path = "/tmp/notes/report.pdf" },
                new BundleAttachment { Text = "a copied line" }
            });

            Bundle readBack = Bundle.FromData(bundle.ToData());

            Assert.Equal(bundle.Id, readBack.Id);
            Assert.Equal(new[] { "/tmp/notes/report.pdf" }, readBack.Attachments.Where(item => item.Path != null).Select(item => item.Path));
            Assert.Equal(new[] { "a copied line" }, readBack.Attachments.Where(item => item.Text != null).Select(item => item.Text));
        }
    }
}
