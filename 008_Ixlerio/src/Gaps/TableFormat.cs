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
