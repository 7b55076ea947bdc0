using System;
using WelreLio.Helpers;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreNearAccessTests
    {
        // Miscs.HasAccess: an owner-scoped item opens for its owner only, and a caller that asks
        // for another scope than the item's is refused even when the owner matches.
        [Fact]
        public void HasAccess_OwnerScopeOpensForTheOwnerAndTheAskedScopeMustMatch()
        {
            Guid owner = Guid.NewGuid();
            Guid system = Guid.NewGuid();
            Miscs misc = Miscs.MiscWithOwner("app", owner, Miscs.EditingState.ReadByOtherUser, default(UserInGroupPermissions));

            Assert.True(misc.HasAccess(system, owner, null, null));
            Assert.False(misc.HasAccess(system, Guid.NewGuid(), null, null));
            Assert.False(misc.HasAccess(system, owner, null, AccessScope.Everyone));
            Assert.Equal(1, misc.StateBlocking);
        }

        // A system-owner scope needs both the owning system and the system to match.
        [Fact]
        public void HasAccess_OwnerSystemScopeNeedsBothSystems()
        {
            Guid ownerSystem = Guid.NewGuid();
            Guid system = Guid.NewGuid();
            Miscs misc = Miscs.MiscWithOwnerSystem("app", ownerSystem, system, Miscs.EditingState.EditingByOtherSystem, default(UserInGroupPermissions));

            Assert.True(misc.HasAccess(system, null, ownerSystem, AccessScope.OwnerSystem));
            Assert.False(misc.HasAccess(Guid.NewGuid(), null, ownerSystem, null));
            Assert.Equal(2000, misc.StateBlocking);
        }
    }
}
