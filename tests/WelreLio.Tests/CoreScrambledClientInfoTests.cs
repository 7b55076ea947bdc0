using System;
using WelreLio.Core.Enums;
using Xunit;
using ClientInfo = WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx_x_x_x_x__xx_x__;

namespace WelreLio.Tests
{
    public class CoreScrambledClientInfoTests
    {
        // The client info (the scrambled-named copy) derives its id from the client's name, so one name always gives
        // one id and another name another; an Android or iOS client counts as mobile, a Windows one does not.
        [Fact]
        public void ClientInfo_TakesItsIdFromItsName_AndIsMobileOnPhones()
        {
            var version = new Version(1, 0);
            ClientInfo phone = ClientInfo.__x__xx__x__xxx_x_xx_x_("Phone", version, default, ClientPlatform.Android, version, "", false);
            ClientInfo samePhone = ClientInfo.__x__xx__x__xxx_x_xx_x_("Phone", version, default, ClientPlatform.Ios, version, "", false);
            ClientInfo desktop = ClientInfo.__x__xx__x__xxx_x_xx_x_("Desktop", version, default, ClientPlatform.Windows, version, "", false);

            Assert.Equal(phone._xx_x__xxx_x_x_xx_x_, samePhone._xx_x__xxx_x_x_xx_x_);
            Assert.NotEqual(phone._xx_x__xxx_x_x_xx_x_, desktop._xx_x__xxx_x_x_xx_x_);
            Assert.True(phone.__xxx_xx__x___x__xx__x_);
            Assert.True(samePhone.__xxx_xx__x___x__xx__x_);
            Assert.False(desktop.__xxx_xx__x___x__xx__x_);
        }
    }
}
