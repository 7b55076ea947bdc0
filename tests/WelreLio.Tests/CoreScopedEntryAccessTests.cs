using System;
using WelreLio._xx__xx___xxxx_x___x____;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreScopedEntryAccessTests
    {
        // _x_xx__xxxx_xx_x___x__xx.HasAccess (the scoped entry's access check, built once; the readable
        // copy Miscs.HasAccess is out): an owner-scoped item opens for its owner only, and a caller that asks
        // for another scope than the item's is refused even when the owner matches.
        [Fact]
        public void HasAccess_OwnerScopeOpensForTheOwnerAndTheAskedScopeMustMatch()
        {
            Guid owner = Guid.NewGuid();
            Guid system = Guid.NewGuid();
            _x_xx__xxxx_xx_x___x__xx misc = _x_xx__xxxx_xx_x___x__xx._x__x_xxx_x_x_x_x__xxx_("app", owner, _x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_._x__xxxxx_x_x_x___, default(___x__xxx__xx___x_x_x));

            Assert.True(misc.HasAccess(system, owner, null, null));
            Assert.False(misc.HasAccess(system, Guid.NewGuid(), null, null));
            Assert.False(misc.HasAccess(system, owner, null, ___x__xxx_xxx___xx__xxxx._xxxx___xx_x__xx_xx_xx));
            Assert.Equal(1, misc.Priority);
        }

        // A system-owner scope needs both the owning system and the system to match.
        [Fact]
        public void HasAccess_OwnerSystemScopeNeedsBothSystems()
        {
            Guid ownerSystem = Guid.NewGuid();
            Guid system = Guid.NewGuid();
            _x_xx__xxxx_xx_x___x__xx misc = _x_xx__xxxx_xx_x___x__xx._x__xxx_xx_xx__x__xx____("app", ownerSystem, system, _x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_._x___xxxx_x______xxxx_xx, default(___x__xxx__xx___x_x_x));

            Assert.True(misc.HasAccess(system, null, ownerSystem, ___x__xxx_xxx___xx__xxxx._x_____xx______x__xx___));
            Assert.False(misc.HasAccess(Guid.NewGuid(), null, ownerSystem, null));
            Assert.Equal(2000, misc.Priority);
        }
    }
}
