// The note converter that the exporters call (Ixlerio.Converters.NoteConverter.ToMarkdown, in 010 and 015) and no
// file declares: HTML notes go through HtmlToMarkdownConverter; the other notes the callers hand in are Markdown.
namespace Ixlerio.Converters
{
    public static class NoteConverter
    {
        public static string ToMarkdown(string notes, bool isHtml, bool cleanLinks, bool extendedFormat)
        {
            return isHtml ? HtmlToMarkdownConverter.ConvertHtmlToMarkdown(notes, cleanLinks, extendedFormat, false) : notes;
        }
    }
}
