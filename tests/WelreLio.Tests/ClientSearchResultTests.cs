using System;
using WelreLio.Search;
using WelreLio.Search.Model;
using Xunit;

namespace WelreLio.Tests
{
    public class ClientSearchResultTests
    {
        // A hit read back from the index is shown under its parent's path; a reminder also shows its text after the
        // name, and an attachment hit shows the attachment's name.
        [Fact]
        public void HitRecord_IsShownUnderItsParentPath()
        {
            var reminder = SearchResult.FromRecord(new SearchHitRecord
            {
                Id = Guid.NewGuid(),
                ParentName = "Projects",
                Name = "Review",
                Kind = SearchResultKind.Reminder,
            });
            Assert.Equal("Projects" + SearchResult.PathSeparator + "Review" + SearchResult.PathSeparator + "Review", reminder.DisplayText);

            var attachment = SearchResult.FromRecord(new SearchHitRecord
            {
                Id = Guid.NewGuid(),
                ParentName = "Projects",
                Name = "plan.pdf",
                AttachmentName = "plan.pdf",
                EntityType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType.Attachment,
                Kind = SearchResultKind.Attachment,
            });
            Assert.Equal("Projects" + SearchResult.PathSeparator + "plan.pdf", attachment.DisplayText);
            Assert.Equal("plan.pdf", attachment.Text);
        }
    }
}
