using System;
using WelreLio.Client.Linking;
using Xunit;

namespace WelreLio.Tests
{
    // An item link written for an attachment reads back as a link to that attachment, and to no calendar event.
    public class ClientItemLinkTests
    {
        [Fact]
        public void AttachmentLinkReadsBackToTheSameAttachment()
        {
            var attachmentId = Guid.NewGuid();

            var read = new ItemLink(new ItemLink(ItemLinkType.Attachment, attachmentId).ToString());

            Assert.True(read.IsAttachment);
            Assert.Equal(attachmentId, read.AttachmentId);
            Assert.Null(read.CalendarEventId);
        }
    }
}
