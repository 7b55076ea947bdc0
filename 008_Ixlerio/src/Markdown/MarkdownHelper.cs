// The Markdown line helpers that the HTML-to-Markdown converters call as MarkdownHelper (no file declares it),
// and that HtmlToMarkdown and IxlerioTextLayout call as TableSyntax (a using alias in those files).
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

        // The text columns of a table row's cell separators ('|'); one escaped with '\' counts only when
        // includeEscaped is set (IxlerioTextLayout reads cells as TableSyntax.GetCellBoundaries).
        public static int[] GetCellBoundaries(string line, bool includeEscaped)
        {
            var boundaries = new System.Collections.Generic.List<int>();
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == '|' && (includeEscaped || i == 0 || line[i - 1] != '\\'))
                {
                    boundaries.Add(i);
                }
            }

            return boundaries.ToArray();
        }
    }
}
