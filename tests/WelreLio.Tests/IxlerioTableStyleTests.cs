using Ixlerio.Styles;
using Ixlerio.Tables;
using SkiaSharp;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioTableStyleTests
    {
        // A table style is kept as JSON with its colours as hex text (TableStyle.Clone goes through
        // ToJson/FromJson); set colours, alpha included, and unset ones come back as they were.
        [Fact]
        public void TableStyle_CloneKeepsItsColoursThroughItsJson()
        {
            var style = new TableStyle { Name = "blue rows" };
            style.BackgroundColor = new SKColor(0x10, 0x20, 0x30);
            style.FirstRowForegroundColor = new SKColor(0xFF, 0x80, 0x00, 0x80);

            TableStyle copy = style.Clone();

            Assert.Equal("blue rows", copy.Name);
            Assert.Equal(style.BackgroundColor, copy.BackgroundColor);
            Assert.Equal(style.FirstRowForegroundColor, copy.FirstRowForegroundColor);
            Assert.Equal(SKColor.Empty, copy.LineColor);
        }

        // A table style matches the table format whose ten colours all equal its own; one colour apart is no
        // match (TableStyle.MatchesFormat; the copy Themes/Theme.cs, whose MatchesStyle this test ran, is out).
        [Fact]
        public void TableStyle_MatchesOnlyTheFormatWithAllItsColours()
        {
            var style = new TableStyle { Name = "night" };
            style.LineColor = new SKColor(0x40, 0x40, 0x40);
            var format = new Ixlerio.Formatting.TableFormat();
            format.LineColor = style.LineColor;
            format.ForegroundColor = style.ForegroundColor;
            format.BackgroundColor = style.BackgroundColor;

            Assert.True(style.MatchesFormat(format));

            format.FirstColumnLineColor = SKColors.Red;
            Assert.False(style.MatchesFormat(format));
        }

        // The table colours keep a value per column: a negative value removes it; with no colour and no value
        // left they are empty.
        [Fact]
        public void TableColors_NegativeValueRemovesTheColumnsValue()
        {
            var colors = new TableColors();
            colors.SetColumnValue(0, 1);
            colors.SetColumnValue(0, -5);

            Assert.Equal(-1, colors.GetColumnValue(0));
            Assert.True(colors.IsEmpty);
        }
    }
}
