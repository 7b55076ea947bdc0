using System;
using WelreLio.Common;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreGuidMapperTests
    {
        // Importing a brain under a new id (GuidMapper): the root maps to the new root, the root's
        // derived id to the new root's derived id, every other id to a fixed id under the new root,
        // and the empty id stays empty.
        [Fact]
        public void Map_MovesIdsUnderTheTargetRoot()
        {
            Guid source = Guid.NewGuid();
            Guid target = Guid.NewGuid();
            Guid thought = Guid.NewGuid();
            WelreLio.Core.GuidMapper mapper = new WelreLio.Core.GuidMapper(source, target);

            Assert.Equal(target, mapper.Map(source));
            Assert.Equal(GuidDerivation.Derive(target), mapper.Map(GuidDerivation.Derive(source)));
            Assert.Equal(mapper.Map(thought), new WelreLio.Core.GuidMapper(source, target).Map(thought));
            Assert.NotEqual(thought, mapper.Map(thought));
            Assert.NotEqual(mapper.Map(thought), new WelreLio.Core.GuidMapper(source, Guid.NewGuid()).Map(thought));
            Assert.Equal(Guid.Empty, mapper.Map(Guid.Empty));
            Assert.Null(mapper.Map((Guid?)null));
        }
    }
}
