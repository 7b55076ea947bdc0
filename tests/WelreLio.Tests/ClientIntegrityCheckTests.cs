using System;
using System.Linq;
using WelreLio.Client.Integrity.Checks;
using WelreLio.Client.Maintenance.Validators;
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

        // The thought-type repair: a thought whose type thought is there but not linked to it gets its type link back
        // through the thought-type service (the thought itself is not saved again), its cached copy is dropped and the
        // cache rebuilt, and the user is told once.
        [Fact]
        public void ThoughtTypeValidator_MissingTypeLink_Relinked()
        {
            var context = new BrainValidationContext();
            var type = new Thought { Id = Guid.NewGuid(), Kind = ThoughtKind.Type, Name = "Person" };
            var thought = new Thought { Id = Guid.NewGuid(), Kind = ThoughtKind.Normal, Name = "Ada", TypeId = type.Id };
            context.Repository.Save(type, true, false);
            context.Repository.Save(thought, true, false);

            new ThoughtTypeValidator(new ThoughtTypeService()).Run(context);

            var link = context.Repository.FindLink(type.Id, thought.Id);
            Assert.NotNull(link);
            Assert.Equal(LinkMeaning.TypeOf, link.Meaning);
            Assert.Equal(type.Id, thought.TypeId);
            Assert.Contains(thought.Id, context.Cache.Stale);
            Assert.Equal(1, context.Cache.Rebuilds);
            Assert.Single(context.Messages);
        }

        // A type on a thought that cannot have one (here a tag), or one naming a thought that is not there, is cleared;
        // a thought already linked to its type is left alone.
        [Fact]
        public void ThoughtTypeValidator_TypeOnTagOrMissingType_Cleared_LinkedTypeKept()
        {
            var context = new BrainValidationContext();
            var type = new Thought { Id = Guid.NewGuid(), Kind = ThoughtKind.Type, Name = "Person" };
            var tag = new Thought { Id = Guid.NewGuid(), Kind = ThoughtKind.Tag, Name = "urgent", TypeId = type.Id };
            var orphan = new Thought { Id = Guid.NewGuid(), Kind = ThoughtKind.Normal, Name = "Bob", TypeId = Guid.NewGuid() };
            var linked = new Thought { Id = Guid.NewGuid(), Kind = ThoughtKind.Normal, Name = "Eve", TypeId = type.Id };
            foreach (var t in new[] { type, tag, orphan, linked })
                context.Repository.Save(t, true, false);
            context.Repository.Save(new Link { Id = Guid.NewGuid(), ThoughtIdA = type.Id, ThoughtIdB = linked.Id, Meaning = LinkMeaning.TypeOf }, true, false);

            new ThoughtTypeValidator(new ThoughtTypeService()).Run(context);

            Assert.Null(tag.TypeId);
            Assert.Null(orphan.TypeId);
            Assert.Equal(type.Id, linked.TypeId);
            Assert.Equal(new[] { tag.Id, orphan.Id }.OrderBy(id => id), context.Cache.Stale.OrderBy(id => id));
            Assert.Single(context.Repository.All<Link>());
        }
    }
}
