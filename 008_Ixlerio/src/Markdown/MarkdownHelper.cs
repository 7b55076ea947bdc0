// The Markdown line helpers that the HTML-to-Markdown converters call as MarkdownHelper (no file declares it).
// Fuller copies of these members stand in MarkdownUtils (src/_xxxxx_____x_x_x_xx_____/CalsaVia.B.cs) and
// IxlerioTextUtility, which do not compile yet; callers can move there once they do.
using System.Text.RegularExpressions;

namespace Ixlerio.Markdown
{
    public static class MarkdownHelper
    {
        // The line break inside a table cell (a table row holds one line).
        public static readonly string CellBreak = "<br>";

        private static readonly Regex HeadingRegex = new Regex(@"^(#{1,6}) ", RegexOptions.Compiled);

        // A table row starts and ends with '|'; columns is the number of cells.
        public static bool IsTableRow(string line, out int columns)
        {
            columns = 0;
            if (line == null)
            {
                return false;
            }

            line = line.Trim();
            if (line.Length < 2 || line[0] != '|' || line[line.Length - 1] != '|')
            {
                return false;
            }

            columns = line.Split('|').Length - 2;
            return true;
        }

        // The level (1-6) of a '#' heading line, 0 for any other line.
        public static int GetHeadingLevel(string line)
        {
            var match = HeadingRegex.Match(line ?? "");
            return match.Success ? match.Groups[1].Length : 0;
        }

        // The number of tabs that indent a heading's text; headingText is the text without them.
        public static int GetHeadingIndent(string text, out string headingText)
        {
            var indent = 0;
            while (indent < text.Length && text[indent] == '\t')
            {
                indent++;
            }

            headingText = text.Substring(indent);
            return indent;
        }
    }
}
