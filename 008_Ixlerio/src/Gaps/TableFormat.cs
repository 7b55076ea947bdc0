using SkiaSharp;

namespace Ixlerio.Formatting
{
    /// <summary>
    /// A table's colours as the table styles compare them (TableFormat, named by
    /// Ixlerio.Styles.TableStyle.MatchesFormat and declared nowhere in Ixlerio.Formatting).
    /// </summary>
    public class TableFormat
    {
        public SKColor ForegroundColor;
        public SKColor BackgroundColor;
        public SKColor AltBackgroundColor;
        public SKColor LineColor;
        public SKColor FirstRowForegroundColor;
        public SKColor FirstRowBackgroundColor;
        public SKColor FirstRowLineColor;
        public SKColor FirstColumnForegroundColor;
        public SKColor FirstColumnBackgroundColor;
        public SKColor FirstColumnLineColor;
    }
}

namespace Ixlerio.Rendering
{
    /// <summary>A table's ten colours as the Markdown table styles compare them (the same as TableFormat's).</summary>
    public class TableStyleColors : Ixlerio.Formatting.TableFormat
    {
    }
}

namespace Ixlerio.Models
{
    /// <summary>A table's ten colours as Ixlerio.Models.TableStyle compares them (the same as TableFormat's).</summary>
    public class TableStyleOverrides : Ixlerio.Formatting.TableFormat
    {
    }
}

namespace Ixlerio.belretec
{
    /// <summary>A table's ten colours as the table themes compare them, under their scrambled names.</summary>
    public class _______xx_xxxx_xxxxx___x
    {
        public SKColor ___x__xx_x_xxxxxxxx__x__;
        public SKColor ___x__xx_xx_x__xxx___xx_;
        public SKColor ___x_xx_xx__x_xx__x____;
        public SKColor ___xxxxxxx_x_xx__xx_xx_x;
        public SKColor __x___xx_x___x_x___x__x;
        public SKColor __x_xxxxx___xxx_x___xx__;
        public SKColor __xxxxx_x_xx_x_xxxx_x_x;
        public SKColor _x_xx_x____x_x__x_x___xx;
        public SKColor _xx__xxx____xxx_xx__x__x;
        public SKColor _xxx__xx_x____xxxxx___;
    }
}
