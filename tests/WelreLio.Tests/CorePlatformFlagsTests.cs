using System;
using WelreLio.Core.Model;
using Xunit;
using ScrambledClientInfo = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo;

namespace WelreLio.Tests
{
    public class CorePlatformFlagsTests
    {
        // The client info of an install: its install id is name-based under the app's id (the same machine name gives
        // the same id, another name another), and a phone platform counts as mobile while a desktop one does not.
        [Fact]
        public void ClientInfo_InstallIdIsNameBased_AndPhonesAreMobile()
        {
            Version version = new Version(1, 0);
            ScrambledClientInfo desk = ScrambledClientInfo.____xx_x_x_x_______xxxxx("desk", version, default, ClientPlatform.Windows, new Version(10, 0), "os");
            ScrambledClientInfo again = ScrambledClientInfo.____xx_x_x_x_______xxxxx("desk", version, default, ClientPlatform.Windows, new Version(10, 0), "os");
            ScrambledClientInfo phone = ScrambledClientInfo.____xx_x_x_x_______xxxxx("phone", version, default, ClientPlatform.Android, new Version(13, 0), "os");

            Assert.Equal(desk.__x_x_x_xxx_x_xxxxx_, again.__x_x_x_xxx_x_xxxxx_);
            Assert.NotEqual(desk.__x_x_x_xxx_x_xxxxx_, phone.__x_x_x_xxx_x_xxxxx_);
            Assert.False(desk.IsMobile);
            Assert.True(phone.IsMobile);
        }
    }
}
