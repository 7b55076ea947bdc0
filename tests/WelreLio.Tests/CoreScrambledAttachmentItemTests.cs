using System;
using WelreLio.Core.Model;
using Xunit;
using AttachmentItem = WelreLio._xxxxxx___xxx____xx_x__x._____xx_xx__x_x_xx__x__;

namespace WelreLio.Tests
{
    public class CoreScrambledAttachmentItemTests
    {
        // An attachment in a list (the scrambled-named AttachmentItem) shows its preview text, or the override once one
        // is set, while the original preview stays readable; an external link shows its location instead.
        [Fact]
        public void AttachmentItem_ShowsItsPreviewOrOverride_AndALinkItsLocation()
        {
            var file = new Attachment { Id = Guid.NewGuid(), Name = "plan.pdf", Location = "docs/plan.pdf", Type = AttachmentType.InternalFile };
            var item = new AttachmentItem(file, "Plan");
            Assert.Equal("Plan", item._x_xx_xx_x_xxx_xx_xx__);

            item.____x_______x______x__x_("Plan (renamed)");
            Assert.Equal("Plan (renamed)", item._x_xx_xx_x_xxx_xx_xx__);
            Assert.Equal("Plan", item._x__xxx_xxxxx_x____x__x);
            Assert.Equal(file.Id, item._x_xx_x_x__xxxxxxx_xxxxx);

            var link = new Attachment { Id = Guid.NewGuid(), Name = "site", Location = "https://example.org", Type = AttachmentType.ExternalLink };
            Assert.Equal("https://example.org", new AttachmentItem(link, "Site")._x_xx_xx_x_xxx_xx_xx__);
        }
    }
}
