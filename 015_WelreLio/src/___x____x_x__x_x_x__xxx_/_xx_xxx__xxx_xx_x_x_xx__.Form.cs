/*
 * Rebuilds the grouped list table from the groups collection and keeps child title cells as wide
 * as the header's title cell. RebuildList places one row per group header and, for expanded
 * groups, one row per child, then walks the placed cells to colour rows, and ends by calling
 * UpdateHeight and UpdateTitleColumnWidths. Expansion state comes from expandedGroups, looked up
 * by the title text read out of each group's header widget.
 */
using System.Linq;
using Xwt;
using WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public partial class _xx_xxx__xxx_xx_x_x_xx__
	{
		/// <summary>
		/// Only child rows are resized; group header rows keep their first cell, which the table
		/// lets expand horizontally.
		/// </summary>
		private void UpdateTitleColumnWidths()
		{
			foreach (var group in groups)
			foreach (var child in group._xxx___xxx_xxx_x______xx) {
				child.__x___x_x_xxxx___xxx_xx[0].WidthRequest = titleHeaderCell.WidthRequest;
			}
		}
		
		private void RebuildList()
		{
			scrollView.Content = new Table();
			scrollView.Content = listTable;
			listTable.Clear();

			var top = 1;
			for (var groupIndex = 0; groupIndex < groups.Count; groupIndex++) {
				// The header cell wraps the HBox that AddGroup packs as expand button then title
				// label, so child index 1 is the label.
				var groupTitle = ((Label)((HBox)((_x__xx__xx__x_x_xxx___)groups[groupIndex].__x___x_x_xxxx___xxx_xx[0]).___xxx__x__x__xxxx_x_xxx).Children.ToList()[1]).Text;

				// First element is the main row
				listTable.Add(groups[groupIndex].__x___x_x_xxxx___xxx_xx[0], 0, top, 1, 1, true, false, WidgetPlacement.Fill, WidgetPlacement.Fill);

				var groupCells = groups[groupIndex].__x___x_x_xxxx___xxx_xx;
				for (var column = 1; column < 4; column++) {

					listTable.Add(groupCells[column], column, top, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);

					var option = ((_x__xx__xx__x_x_xxx___)groupCells[column]).___xxx__x__x__xxxx_x_xxx;
					// Header options show only while the group is collapsed, where they stand in
					// for the hidden child options.
					if (option != null) {
						if (expandedGroups[groupTitle]) {
							option.Hide();
						} else {
							option.Show();
						}
					}
				}

				top++;

				if (!expandedGroups[groupTitle]) {
					continue;
				}

				for (var childIndex = 0; childIndex < groups[groupIndex]._xxx___xxx_xxx_x______xx.Count; childIndex++) {
					var childCells = groups[groupIndex]._xxx___xxx_xxx_x______xx[childIndex].__x___x_x_xxxx___xxx_xx;

					// Only cells 0 to 3 are placed; the fifth cell, holding the item's Guid text,
					// stays out of the table and is only read by CollectChoices.
					for (var column = 0; column < ColumnCount; column++) {

						var cell = childCells[column];
						if (cell == null)
							continue;

						if (column == 0)
						{
							listTable.Add(cell, column,
								top, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
						} else
						{
							listTable.Add(cell, column,
								top, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
						}
					}
					top++;
				}
			}

			var placements = listTable.Placements.ToList();
			for (var placementIndex = 0; placementIndex < placements.Count; placementIndex++){
				var placement = placements[placementIndex];
				if (placement.Top == 0)
					continue;

				var cell = (_x__xx__xx__x_x_xxx___) placement.Child;

				// Every placed cell sits in columns 0 to 3, so this always ends at 0 plus
				// ColumnCount, which is 4.
				cell._x____x___xxxx__xxxxx_xx = 0;

				if (placement.Left < ColumnCount)
				{
					cell._x____x___xxxx__xxxxx_xx += ColumnCount;
				}

				// Alternating backgrounds for rows
				if (placement.Top % 2 == 0) {
					// Rows count from 1, so the first group header takes OddRowColor; collapsing a
					// group shifts the parity of every row after it.
					cell.BackgroundColor = EvenRowColor;
				} else {
					cell.BackgroundColor = OddRowColor;
				}
			}

			// Sizing comes after placement because the preferred height depends on the rows just
			// added.
			UpdateHeight();
			UpdateTitleColumnWidths();
		}
	}
}
