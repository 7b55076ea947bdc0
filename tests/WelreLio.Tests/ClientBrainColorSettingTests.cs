using System;
using Newtonsoft.Json;
using WelreLio.Graphics;
using Xunit;
using BrainColorSetting = WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____.BrainColorSetting;

namespace WelreLio.Tests
{
    // A brain's colour setting is kept in the settings JSON as the colour's ARGB number under "BrainColor"; read back it
    // gives the same colour, and a brain without a colour (or whose colour is cleared) has none.
    public class ClientBrainColorSettingTests
    {
        [Fact]
        public void BrainColor_IsStoredAsItsArgbNumber_AndClearedToNone()
        {
            var brainId = Guid.NewGuid();
            var setting = new BrainColorSetting(brainId) { BrainColor = ArgbColor.FromArgb(255, 200, 30, 60) };

            string json = JsonConvert.SerializeObject(setting);
            var read = JsonConvert.DeserializeObject<BrainColorSetting>(json);

            Assert.Contains("\"BrainColor\":" + unchecked((int)0xFFC81E3C), json);
            Assert.Equal(brainId, read.BrainId);
            Assert.Equal(ArgbColor.FromArgb(255, 200, 30, 60), read.BrainColor.Value);

            read.BrainColor = null;
            Assert.Null(read.BrainColorValue);
            Assert.Null(JsonConvert.DeserializeObject<BrainColorSetting>(JsonConvert.SerializeObject(read)).BrainColor);
        }
    }
}
