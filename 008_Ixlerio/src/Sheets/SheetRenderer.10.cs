/*
 * Builds the display tiles for one record's wrapped text, and scans a list of cache updates up to
 * a record. WrapText may split the record's name into parts, work out where each part starts in
 * the text, and collect the bricks from GetBricksOfOneLine into one tile per part.
 * TakeBeforeOffset walks the update list from its start, folding each update into a counter until
 * it reaches one whose _Column is at least recordIndex.
 */
namespace Ixlerio.Sheets
{
    using Ixlerio;
    using Ixlerio.Caching;
    using System;
    using System.Collections.Generic;

    public partial class SheetRenderer : IIxlerioSheet, IDisposable
    {
        internal List<CellRow<Cell>> WrapText(int recordIndex, bool inRow, int column)
        {
            List<CellRow<Cell>> tilesOfRecord = new List<CellRow<Cell>>();
            // Empty records, and records hidden by the show-empty check, return an empty list
            // rather than null.
            if (CellText.IsEmptyFromZero(recordIndex) || Organizer.Is0FieldAtShownIndexAndShowEmpty(recordIndex, true))
            {
                return tilesOfRecord;
            }
            CellText.GetNameTransitTypeAndContent(recordIndex, out string nameStr, out string transitTypeString, out string contentString);
            var isExistsForTransit = CellText.IsExistsForTransitAtRecord(recordIndex);
            string[] nameStrings;
            CellBinding recordForTransit = null;
            // A record that exists for transit is split on the separator, and its type and content
            // strings are cleared, so only the name parts reach the bricks.
            if (isExistsForTransit)
            {
                recordForTransit = Metrics?.GetRecordForTransit(recordIndex);
                nameStrings = FormulaText.RecomposeWithSeparator(nameStr, false);
                transitTypeString = "";
                contentString = "";
            }
            else
            {
                nameStrings = new string[] { nameStr };
            }
            for (int nameI = 0; nameI < nameStrings.Length; nameI++)
            {
                string name = nameStrings[nameI];

                int tileIndex = measurer.BrickIndexInTile(recordIndex, nameI, true);
                int contentIndex = 0;
                // contentIndex is the sum of the earlier parts' lengths plus one per separator.
                // For example, parts "ab" and "cde" give 0 for the first and 3 for the second.
                for (int j = 0; j < nameI; j++)
                {
                    contentIndex += nameStrings[j].Length + 1;
                }
                Alignment2 style = Alignment2.Default;
                if (isExistsForTransit && recordForTransit != (CellBinding)null)
                {
                    style = recordForTransit.GetStyleAtNameI(nameI);
                }
                var tile = new CellRow<Cell>();
                string[] subnames;
                if (CellText.DisposingTypeForBrickAndLink == Ixlerio.Caching.DisposingTypeForBrickAndLinkEnum.BreakForLink)
                {
                    subnames = TextNormalizer.Recompose(Ixlerio.Caching.FormulaText.PicturalNameRegex, name, 1, -1);
                }
                else
                {
                    subnames = new string[] { name };
                }
                foreach (var sn in subnames)
                {
                    var bricksInTile = GetBricksOfOneLine(sn, transitTypeString, contentString, tileIndex, recordIndex, contentIndex, nameI, style, inRow, column);
                    // Moves past this subname and its separator, so the next subname's bricks
                    // start at the right offset.
                    contentIndex += sn.Length + Ixlerio.Caching.FormulaText.NameSeparator.Length;
                    foreach (var b in bricksInTile)
                    {
                        tile.AddBrick(b);
                    }
                    bricksInTile.AddWrapperBrickIfNeeded();
                }
                // One tile is added per name part, even one that produced no bricks.
                tilesOfRecord.Add(tile);
            }
            return tilesOfRecord;
        }

        private void TakeBeforeOffset(List<CacheUpdate> sortBunches, int recordIndex, out RefCounter record, out CacheUpdate ssortBunch, out int tbrickTypeIndex)
        {
            record = new RefCounter();
            tbrickTypeIndex = 0;
            ssortBunch = CacheUpdate.Default;
            // With an empty list, the outputs keep their defaults: a new counter,
            // CacheUpdate.Default and index 0.
            while (tbrickTypeIndex < sortBunches.Count)
            {
                if (sortBunches[tbrickTypeIndex]._Column >= recordIndex)
                {
                    break;
                }
                // For columns 1, 3 and 5 with recordIndex 4, the first two updates are folded in,
                // ssortBunch is the column-3 update, and tbrickTypeIndex ends at 2.
                record.Adjust(sortBunches[tbrickTypeIndex]);
                ssortBunch = sortBunches[tbrickTypeIndex];
                tbrickTypeIndex++;
            }
        }
    }
}
