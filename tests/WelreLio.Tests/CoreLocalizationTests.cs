using Xunit;
using Localization = WelreLio.___xx_xxx_________xx_x__.Localization;

namespace WelreLio.Tests
{
    public class CoreLocalizationTests
    {
        // A key that neither the language's table nor the fallback table holds is not lost: the text comes back
        // marked as missing, with the key and the index asked for, the same when the fallback text is asked for.
        [Fact]
        public void GetText_KeyInNoTable_ComesBackMarkedMissingWithKeyAndIndex()
        {
            string key = "Dialogs\\NoSuchText";

            string text = Localization.GetText(key, 2, false);

            Assert.EndsWith(key + "2", text);
            Assert.NotEqual(key + "2", text);
            Assert.Equal(text, Localization.GetText(key, 2, true));
        }
    }
}
