using System;
using WelreLio.Core.Model;
using Xunit;
using PreviewReference = WelreLio._x__xx_xxx___x_xxxxx__xx.___x_xxx_x_x_x__xx_xxx.PreviewReference;

namespace WelreLio.Tests
{
    public class CoreScrambledReferenceTests
    {
        // A preview reference names what it points at: the three plain kinds of entity carry no thought kind, a thought
        // reference carries its thought's kind; including or excluding it marks the same reference.
        [Fact]
        public void PreviewReference_NamesItsEntity_AndIncludeExcludeMarkTheSameReference()
        {
            var id = Guid.NewGuid();
            var attachment = PreviewReference.CreateForSecondary(id);
            Assert.Equal(id, attachment.Id);
            Assert.Equal(EntityType.Attachment, attachment.Origin);
            Assert.Equal(ThoughtKind.Undefined, attachment.Kind);
            Assert.Equal(EntityType.Brain, PreviewReference.CreateForTertiary(id).Origin);

            var thought = new Thought { Id = Guid.NewGuid(), Kind = ThoughtKind.Type };
            var reference = PreviewReference.FromEntry(thought);
            Assert.Equal(EntityType.Thought, reference.Origin);
            Assert.Equal(ThoughtKind.Type, reference.Kind);

            Assert.Same(reference, reference.Include());
            Assert.True(reference.IsIncluded);
            Assert.Same(reference, reference.Exclude());
            Assert.False(reference.IsIncluded);
        }
    }
}
