// The note converter that the exporters call (Ixlerio.Converters.NoteConverter.ToMarkdown, in 010 and 015) and no
// file declares: HTML notes go through the built HTML-to-Markdown converter (___x_xx_x_xxx_xx_xxxxxx_/HtmlToMarkdown.cs);
// the other notes the callers hand in are Markdown.
namespace Ixlerio.Converters
{
    public static class NoteConverter
    {
        public static string ToMarkdown(string notes, bool isHtml, bool cleanLinks, bool extendedFormat)
        {
            return isHtml ? Ixlerio.___x_xx_x_xxx_xx_xxxxxx_.HtmlToMarkdown.ConvertHtml(notes, cleanLinks, extendedFormat, false) : notes;
        }
    }
}
