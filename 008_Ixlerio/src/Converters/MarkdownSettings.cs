// The Markdown conversion switch that HtmlToMarkdownConverter reads as MarkdownSettings: it stands in the
// editor's settings class (_x_xxx_xxx_x_x_x__x____), where the copy ___x_xx_x_xxx_xx_xxxxxx_/HtmlToMarkdown
// reads it at the same place; this name hands on to it.
namespace Ixlerio
{
    public static class MarkdownSettings
    {
        // Join the fenced blocks that the converter wrote back to back.
        public static bool JoinFencedBlocks { get => _x_xxx_xxx_x_x_x__x____._x_x_x____x_xxxxx_x_xxxx; set => _x_xxx_xxx_x_x_x__x____._x_x_x____x_xxxxx_x_xxxx = value; }
    }
}
