using Ixlerio._x_x__xxx_x_xx_xx_x_x_x;
using SkiaSharp;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioFormulaDataTests
    {
        // A formula embedded in a note is stored as the image source prefix and its JSON: the expression and
        // the colour (as its hex text under "TextColor") come back from the stored text.
        [Fact]
        public void FormulaData_RoundTripsThroughItsStoredText()
        {
            var data = new FormulaData { Expression = "x^2 + 1", Color = SKColors.Red };

            var stored = data.Serialized;
            var back = FormulaData.Parse(stored);

            Assert.Contains("\"TextColor\"", stored);
            Assert.Equal("x^2 + 1", back.Expression);
            Assert.Equal(SKColors.Red, back.Color);
        }
    }
}
