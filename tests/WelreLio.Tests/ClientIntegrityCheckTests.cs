using System;
using WelreLio.Client.Integrity.Checks;
using WelreLio.Core.Model;
using Xunit;

namespace WelreLio.Tests
{
    // The link-name check runs over the brain's links: a name longer than 1024 characters is cut to 1024, the link is
    // saved and marked modified, and one issue is reported; a link with a short name is left alone.
    public class ClientIntegrityCheckTests
    {
        [Fact]
        public void LinkNameLengthCheck_CutsLongNamesAndReportsThem()
        {
            var context = new IntegrityCheckContext();
            var longLink = new Link { Id = Guid.NewGuid(), Name = new string('a', 1100) };
            var shortLink = new Link { Id = Guid.NewGuid(), Name = "parent of" };
            context.Repository.Save(longLink, true, true, false);
            context.Repository.Save(shortLink, true, true, false);

            new LinkNameLengthCheck().Run(context);

            Assert.Equal(1024, longLink.Name.Length);
            Assert.Equal("parent of", shortLink.Name);
            Assert.Equal(new[] { longLink.Id }, context.ChangeTracker.Modified);
            Assert.Same(longLink, Assert.Single(context.Issues).Entity);
        }
    }
}
