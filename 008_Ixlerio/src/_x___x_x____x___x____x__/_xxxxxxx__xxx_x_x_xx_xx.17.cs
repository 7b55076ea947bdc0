/*
 * For one row index, this code builds one collection of items per cell. It reads the raw row text,
 * splits stack rows into cells, and may split each cell further into pieces. Each piece goes to
 * another member together with its character offset, column, style and the caller's options, and
 * the items it returns are grouped by cell. A separate helper collects the leading entries of a
 * list whose numeric property is below a limit.
 */
using System.Collections.Generic;

using _x_x_xx__x__x_xxxxx___;

using _xx_x_xx_x___xx__xx;

using Ixlerio._x_x_xx__x__x_xxxxx___;


namespace Ixlerio._x___x_x____x___x____x__
{
    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, System.IDisposable
    {
        /// <summary>
        /// Organizzi per righe. A parte l'intestazione.
        /// </summary>
        internal List<_xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x>> _x____xxx___x_xxxxx_xxx_(int rowIndex, bool optionFlag, int optionValue)
        {
            var repeatedRawLinesAndFlags = new List<_xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x>>();
            // Either check returning true gives an empty list, so callers get no cell entries for
            // that row.
            if (____xxx_x___x____x_x__.__x_x__x____x__xx____x(rowIndex) || this._xxxx___x__x__xx_xx.___x__xxxx__xxxxx__xx_(rowIndex, true))
            {
                return repeatedRawLinesAndFlags;
            }
            
            ____xxx_x___x____x_x__._x___x_x_x_x_x___x__(rowIndex, out string rawRow, out string relativePath, out string fileName);
            bool isStackRow = ____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(rowIndex);
            string[] bothCells;
            ___________xxxxx_x_x_xxx rawStackRow = null;
            if (isStackRow)
            {
                rawStackRow = this._xxx___xx_xx_x_x_xxxxxxx?.____xx__xxx_x__x__xxx(rowIndex);
                bothCells = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__x_x___x_xxx__xx_xxxxxx(rawRow, false);
                // Stack rows pass empty path and file name strings to every piece, not the values
                // read above.
                fileName = "";
                relativePath = "";
            }
            else
            {
                // A non-stack row counts as one cell that holds the whole raw text.
                bothCells = new[] { rawRow };
            }
            
            for (int n = 0; n < bothCells.Length; n++)
            {
                string cell = bothCells[n];
                var cellColumn = this._x__x__xx_x_x_x_xxxx____._xxxx____xx_xxxx_xxxx___(rowIndex, n, true);
                // The offset adds each earlier cell's length plus one separator character. For
                // cells "ab", "cde" and "f", cell 2 starts at 3 + 4 = 7.
                var offset = 0;
                for(var i = 0; i < n; i++)
                {
                    offset += bothCells[i].Length + 1;
                }
                var cellStyle = __xxxx____x_xxx____x.Default;
                // The style stays the default when the stack row record came back null.
                if (isStackRow && rawStackRow != null)
                {
                    cellStyle = rawStackRow._xxxxxxxxxxx_xxxx_x___(n);
                }
                var cellItems = new _xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x>();
                string[] pieces;
                
                if (____xxx_x___x____x_x__.___x_xx__xxxxxxx__xx_xx_ == Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___._x__x_x____xx__x_x___x_x)
                {
                    pieces = MarkdownEditorCore._xx_xxxx_x_x_x___x____(Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__xx_xx_xxx_x__xx_x__x__, cell, 1, -1);
                }
                else
                {
                    pieces = new[] { cell };
                }
                foreach (var piece in pieces)
                {
                    var pieceItems =
                        this._x__x__xx____xxx____x__x(piece, relativePath, fileName, cellColumn, rowIndex,
                        offset, n, cellStyle, optionFlag, optionValue);
                    // This moves the offset past the piece and a separator string, so the next
                    // piece's offset points at its own start in the row.
                    offset += piece.Length + Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_.Length;
                    foreach (var item in pieceItems)
                    {
                        cellItems.____x_x_xxxx__x_x____xx(item);
                    }
                    pieceItems._x_xx_xxxx_xx_x_xxx_();
                }
                // A cell is added even when it produced no items, so list positions match cell
                // indexes.
                repeatedRawLinesAndFlags.Add(cellItems);
            }
            return repeatedRawLinesAndFlags;
        }

        /// <summary>
        /// The helper stops at the first entry whose value is at least n, so it takes only a
        /// leading run. For values 1, 3, 5, 2 and n = 4, it takes 1 and 3, skippedCount is 2, and
        /// the last one taken is the entry with 3.
        /// </summary>
        private void _x___x_x_xxx_xx____x__x(List<Ixlerio._x_x_xx__x__x_xxxxx___.__x___x_x_xxxxxxxxx__> simpleRawLinesToRepeat,
            int n, out Ixlerio._x_x_xx__x__x_xxxxx___.__xx_x_xxx_____x__x_xx skippedLines, out Ixlerio._x_x_xx__x__x_xxxxx___.__x___x_x_xxxxxxxxx__ lastSkippedLine, out int skippedCount) 
        {
            skippedLines = new Ixlerio._x_x_xx__x__x_xxxxx___.__xx_x_xxx_____x__x_xx();
            skippedCount = 0;
            // If nothing is taken, this static value is what the caller receives.
            lastSkippedLine = Ixlerio._x_x_xx__x__x_xxxxx___.__x___x_x_xxxxxxxxx__._xx_x__xx_xx___xx_xxxx_;
            while (skippedCount < simpleRawLinesToRepeat.Count)
            {
                if (simpleRawLinesToRepeat[skippedCount].__xxx_xxxxxxxxxx__x____ >= n)
                {
                    break;
                }
                skippedLines._____x____xxxx___x______(simpleRawLinesToRepeat[skippedCount]);
                lastSkippedLine = simpleRawLinesToRepeat[skippedCount];
                skippedCount++;
            }
        }
 }
}
