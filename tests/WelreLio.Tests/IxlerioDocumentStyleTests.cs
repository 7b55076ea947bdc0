using Ixlerio;
using Ixlerio.Styles;
using SkiaSharp;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioDocumentStyleTests
    {
        // A document style hands its colours to the colour scheme: a heading takes its own font colour
        // ("#AARRGGBB", as stored) or else the text colour; headings are bold unless a weight is set.
        [Fact]
        public void ApplyColors_HeadingTakesItsFontColourOrTheTextColour()
        {
            var style = new DocumentStyle();
            style.TextSkColor = new SKColor(10, 20, 30);
            style.FontColorDict[BlockType.H2] = "#ff112233";
            var scheme = new ColorScheme();

            style.ApplyColors(scheme);

            Assert.Equal(new SKColor(0x11, 0x22, 0x33), scheme.H2Color);
            Assert.Equal(new SKColor(10, 20, 30), scheme.H1Color);
            Assert.Equal(FontWeights.Bold, style.GetFontWeight(BlockType.H3));
            Assert.Equal(style.DefaultFontWeight, style.GetFontWeight(BlockType.Normal));
        }

        // The styles' Base64 text keeps every character of the text it is made from, accented letters included.
        [Fact]
        public void EncodeBase64_KeepsNonAsciiText()
        {
            foreach (string encoded in new[] { DocumentStyle.EncodeBase64("Café Größe"), TableStyle.EncodeBase64("Café Größe") })
                Assert.Equal("Café Größe", System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded)));
        }
    }
}
