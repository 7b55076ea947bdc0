// The Markdown conversion switch that HtmlToMarkdownConverter reads as MarkdownSettings (no file declares it).
namespace Ixlerio
{
    public static class MarkdownSettings
    {
        // Join the fenced blocks that the converter wrote back to back; off unless the program sets it.
        public static bool JoinFencedBlocks { get; set; }
    }
}
