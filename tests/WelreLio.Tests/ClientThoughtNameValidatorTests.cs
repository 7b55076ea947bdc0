using System;
using WelreLio.Client.Validation.Rules;
using Xunit;

namespace WelreLio.Tests
{
    // The thought-name check of a brain's validation: tabs and line breaks in a name become spaces, a name longer than
    // 1024 characters is cut to 1024, a blank name is replaced by one that ends with the start of the thought's id; each
    // mended thought is tracked for saving, its index entry marked stale and one issue reported. A good name is left.
    public class ClientThoughtNameValidatorTests
    {
        [Fact]
        public void ThoughtNames_AreMendedAndReported()
        {
            var validator = new ThoughtNameValidator();
            var context = new ValidationContext();
            var tabbed = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid(), Name = "plan\tfor\nmonday" };
            var longName = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid(), Name = new string('n', 1100) };
            var blank = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid(), Name = "   " };
            var good = new WelreLio.Core.Model.Thought { Id = Guid.NewGuid(), Name = "Projects" };

            foreach (var thought in new[] { tabbed, longName, blank, good })
                validator.Validate(context, thought);

            Assert.Equal("plan for monday", tabbed.Name);
            Assert.Equal(1024, longName.Name.Length);
            Assert.EndsWith(blank.Id.ToString().Substring(0, 5), blank.Name);
            Assert.False(string.IsNullOrWhiteSpace(blank.Name.Substring(0, blank.Name.Length - 5)));
            Assert.Equal("Projects", good.Name);
            Assert.Equal(new object[] { tabbed, longName, blank }, context.Changes.Tracked);
            Assert.Equal(new[] { tabbed.Id, longName.Id, blank.Id }, context.Index.Stale);
            Assert.Equal(new object[] { tabbed, longName, blank }, context.Issues.ConvertAll(issue => issue.Entity));
        }
    }
}
