// Types that the Theming files (DocumentTheme) name and no file declares; only what they use.
namespace Ixlerio.Theming
{
    /// <summary>The paragraph styles a theme sets fonts, colours and lines for: normal text and the headings
    /// H1 to H7 (in order: the theme's bold headings are the range H2..H7).</summary>
    public enum ParagraphStyle
    {
        Normal,
        H1,
        H2,
        H3,
        H4,
        H5,
        H6,
        H7
    }

    /// <summary>The CSS element selector of a paragraph style (as StyleSelectors gives it for BlockType).</summary>
    public static class StyleNames
    {
        public static string GetCssClass(ParagraphStyle style)
        {
            if (style == ParagraphStyle.Normal)
            {
                return "p";
            }
            return "h" + (style - ParagraphStyle.H1 + 1);
        }
    }
}
