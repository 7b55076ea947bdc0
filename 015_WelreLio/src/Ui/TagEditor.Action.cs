/*
 * Builds and maintains the dialog's grid of tags, where each tag row has three check boxes for the
 * actions Show, Hide and Behavior. AddGroup fills `groups` with one tree node per non-empty group.
 * A group node's value holds four widgets: the name cell with its expand button, then three header
 * check cells. Each child node holds five widgets: the name cell, three check cells and a label
 * carrying the tag's GUID. RefreshTable rebuilds `contentTable` from `groups` and
 * `expandedGroups`, then stripes the rows, sizes the window and aligns the columns. Header boxes
 * toggle a whole column, and collapsing a group makes its header boxes sum up the rows.
 * ApplyChanges turns the rows into `Result` and closes the dialog, while CancelChanges leaves
 * `Result` null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Editing;
using WelreLio.UI.Controls;
using WelreLio.Utilities;

namespace WelreLio.UI
{
    public partial class TagEditor : DialogWindow
    {
        #region private methods

        /// <summary>
        /// Copies the width of the top name header to each tag row's name cell, so the first column
        /// lines up with the fixed header table above the scroll view. Group header rows are not
        /// touched. It is called after every rebuild and whenever the window bounds change.
        /// </summary>
        private void SyncColumnWidths()
        {
            // Synchronize all the headers column size and the widget column size.
            foreach (TreeNode<List<Xwt.Widget>> group in groups)
                foreach (TreeNode<List<Xwt.Widget>> tagRow in group.Children)
                    tagRow.Value[0].WidthRequest = nameHeaderCell.WidthRequest;
        }

        /// <summary>
        /// Rebuilds the whole grid from scratch on every call. Header and tag rows are numbered
        /// from 1 in the order of `groups`, and tag rows are emitted only for expanded groups. The
        /// same widget objects are placed again each time, so nothing here creates widgets. Because
        /// of that, each per-cell setting below has to be reset rather than added to.
        /// </summary>
        private void RefreshTable()
        {
            // Reset the display.
            scrollView.Content = new Xwt.Table();
            // Swapping in a throwaway table and then putting `contentTable` back makes the scroll
            // view take the content again after the table is rebuilt.
            scrollView.Content = contentTable;

            // Clear the display
            contentTable.Clear();

            // Store the index of each table row
            int row = 1;

            // For each header
            for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
            {
                // The group name is read back from the header cell: the GridCell wraps the HBox
                // from AddGroup, whose second child is the name label (the first is the expand
                // button). If AddGroup changes its packing order, this cast breaks.
                var nameLabel = (Xwt.Label)((Xwt.HBox)((GridCell)groups[groupIndex].Value[0]).Child).Children.ToList()[1];
                var groupName = nameLabel.Text;

                // The expansion map is keyed by display name, so every group name must be unique
                // and must already have been added by AddGroup.
                bool isExpanded = expandedGroups[groupName];

                // Add the header.
                contentTable.Add(groups[groupIndex].Value[0], 0, row, 1, 1, true);

                // Add the check boxes of the header.
                List<Xwt.Widget> widgets = groups[groupIndex].Value;
                for (int w = 1; w < 4; w++)
                {
                    contentTable.Add(widgets[w], w, row, 1, 1);

                    Xwt.Widget child = ((GridCell)widgets[w]).Child;
                    if (child != null)
                    {
                        // While a group is expanded, its header check boxes are hidden and the row
                        // boxes are used directly. While it is collapsed, the header boxes stand
                        // in for the hidden rows.
                        if (isExpanded)
                            child.Hide();
                        else
                            child.Show();
                    }
                }

                ++row;

                if (isExpanded)
                {
                    for (int j = 0; j < groups[groupIndex].Children.Count; j++)
                    {
                        var rowWidgets = groups[groupIndex].Children[j].Value;

                        // Only indices 0 to 3 are placed. Index 4 is the GUID label, which stays
                        // off screen and is only read by CollectChanges.
                        for (int w = 0; w < 4; w++)
                        {
                            if (rowWidgets[w] != null)
                            {
                                Xwt.Widget widget = rowWidgets[w];

                                if (w == 0)
                                {
                                    contentTable.Add(widget, w, row, 1, 1);
                                }
                                else
                                {
                                    contentTable.Add(widget, w, row, 1, 1);
                                }
                            }
                        }

                        ++row;
                    }
                }
            }

            // The placements are copied into a list first, so the loop reads a fixed snapshot of
            // what was just added.
            var placements = contentTable.Placements.ToList();
            for (int j = 0; j < placements.Count; j++)
            {
                var placement = placements[j];

                // Skip the headers.
                if (placement.Top == 0)
                    continue;

                var widget = (GridCell)placement.Child;

                // The padding is reset before RowIndent is added. Without the reset, each refresh
                // of these reused widgets would add another indent.
                widget.LeftPadding = 0;

                if (placement.Left <= 3)
                    widget.LeftPadding += RowIndent;

                // Do a color striping on the gui.
                if (placement.Top % 2 == 0)
                {
                    // The stripe follows the grid row number, counting header rows too. For
                    // example, the first group header sits on row 1 and gets OddRowColor, and its
                    // first expanded tag on row 2 gets EvenRowColor.
                    widget.BackgroundColor = EvenRowColor;
                }
                else
                {
                    widget.BackgroundColor = OddRowColor;
                }
            }

            // If too big, we fix the height to the maximum possible
            UpdateHeight();

            SyncColumnWidths();
        }

        #region private/apply

        /// <summary>
        /// Builds a new result each time and sorts each group by its display name. The Store,
        /// Types, Tags and Things groups go to EditableTags with Hide allowed. Standard &amp;
        /// External, Core and Not Supported go to RestrictedTags, where the Hide column is ignored.
        /// A group whose name matches neither set contributes nothing.
        /// </summary>
        private void ApplyChanges()
        {
            Result = new();

            // Write in the vars the visiblity or the operation choosed by the user.
            foreach (TreeNode<List<Xwt.Widget>> group in groups)
            {
                var groupName = ((Xwt.Label)((Xwt.HBox)((GridCell)group.Value[0]).Child).Children.ToArray()[1]).Text;

                if (groupName == storeText // Store
                 || groupName == typesText // Types
                 || groupName == tagsText // Tags
                 || groupName == thingsText) // Things
                {
                    CollectChanges(Result.EditableTags, group, true);
                }
                else if (groupName == standardExtendedText // Standard & External
                    || groupName == coreText // Core
                    || groupName == notSupportedText) // Not Supported
                {
                    CollectChanges(Result.RestrictedTags, group, false);
                }
            }

            // The result is filled in before the window closes, so the caller reads a complete
            // `Result` after the dialog ends.
            base.Close();
        }

        /// <summary>
        /// A null `Result` is how the caller tells a cancel apart from an apply that found no
        /// checked boxes, which yields an empty but non-null result.
        /// </summary>
        private void CancelChanges()
        {
            // Cancel the action.
            Result = null;

            base.Close();
        }

        #endregion

        private void UpdateHeight()
        {
            // The content height is capped at MaxContentHeight. For example, a preferred height of
            // 800 gives 520 and the scroll bar takes over, while 300 stays 300.
            double height = Math.Min(contentTable.Surface.GetPreferredSize().Height, MaxContentHeight);

            // A negative preferred height keeps the previous request instead of applying it.
            scrollView.HeightRequest = height >= 0 ? height : scrollView.HeightRequest;
            Height = mainBox.HeightRequest;
        }

        #region private/toggle column

        /// <summary>
        /// Column 0, 1 or 2 maps to widget index column + 1 in each tag row, and every row box in
        /// the group flips its own state. `groupIndex` is the position fixed when the group was
        /// added, which stays valid because `groups` is only ever appended to.
        /// </summary>
        private void ToggleColumn(int groupIndex, int column)
        {
            foreach (var tagRow in groups[groupIndex].Children)
                ((TriStateCheckBox)((GridCell)tagRow.Value[column + 1]).Child)
                    .Toggle();
        }

        #endregion

        /// <summary>
        /// Collects which action columns have a checked box across a group's rows. Each row adds
        /// only its first checked column, and the method returns early once all three columns are
        /// found. For example, rows checked Show, then Behavior, then Show give the list [Show,
        /// Behavior].
        /// </summary>
        private List<TagColumn> GetCheckedColumns(int groupIndex)
        {
            List<TagColumn> checkedColumns = new();

            foreach (TreeNode<List<Xwt.Widget>> tagRow in groups[groupIndex].Children)
            {
                List<Xwt.Widget> widgets = tagRow.Value;

                for (int w = 0; w < 3; w++)
                {
                    if (((TriStateCheckBox)((GridCell)widgets[w + 1]).Child)
                        .State == CheckState.Checked)
                    {
                        if (!checkedColumns.Contains((TagColumn)w))
                            checkedColumns.Add((TagColumn)w);

                        // With fewer than three columns found, this break only leaves the current
                        // row and moves on to the next one.
                        if (checkedColumns.Count < 3)
                            break;

                        return checkedColumns;
                    }
                }
            }

            return checkedColumns;
        }

        #region fill list with kind of row header actions

        /// <summary>
        /// Sets the three header boxes of a collapsed group from the columns used by its rows.
        /// </summary>
        private void SetHeaderStates(int groupIndex, List<TagColumn> checkedColumns, bool notify = false)
        {
            List<Xwt.Widget> widgets = groups[groupIndex].Value;

            // If every checked row uses the same column, that header box shows Checked and the
            // other two show Unchecked.
            if (checkedColumns.Count == 1)
            {
                for (int w = 0; w < 3; w++)
                {
                    var check = (TriStateCheckBox)((GridCell)widgets[w + 1]).Child;
                    if (w == (int)checkedColumns[0])
                        check.State = CheckState.Checked;
                    else
                        check.State = CheckState.Unchecked;
                }

                return;
            }

            // With no columns, or two or three different columns, each column used by some row
            // shows Mixed and the rest show Unchecked.
            for (int w = 0; w < 3; w++)
            {
                var check = (TriStateCheckBox)((GridCell)widgets[w + 1]).Child;

                if (checkedColumns.Contains((TagColumn)w))
                    check.State = CheckState.Mixed;
                else
                    check.State = CheckState.Unchecked;
            }
        }

        #endregion
        #region generate row headers

        /// <summary>
        /// Adds a group header node and one child node per tag, and registers the group in
        /// `expandedGroups`. The same defaultChoice goes to the header boxes and to every row's
        /// boxes. When allActions is false, the middle (Hide) box is hidden in the header and in
        /// every row.
        /// </summary>
        private void AddGroup(Dictionary<Guid, string> tags, string groupName, bool allActions, int defaultChoice)
        {
            // An empty tag dictionary adds no group and no expansion entry, so RefreshTable and
            // ApplyChanges never see it.
            if (tags.Count > 0)
            {
                List<TriStateCheckBox> headerBoxes = new CheckBoxGroup(3, defaultChoice).CheckBoxes;

                // Dont enable the 3 actions 
                if (!allActions)
                    HideCheckBox(headerBoxes[1]);

                // The index is taken before the node is appended, so it equals the node's position
                // in `groups` for the click handlers below.
                int groupIndex = groups.Count;

                for (int i = 0; i < headerBoxes.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            headerBoxes[i].Clicked += delegate { ToggleColumn(groupIndex, 0); };
                            break;
                        case 1:
                            // A hidden Hide box gets no toggle handler, so it can never flip the
                            // column.
                            if (allActions)
                                headerBoxes[i].Clicked += delegate { ToggleColumn(groupIndex, 1); };
                            break;
                        case 2:
                            headerBoxes[i].Clicked += delegate { ToggleColumn(groupIndex, 2); };
                            break;
                    }
                }

                // Name
                var hbox = new Xwt.HBox();
                var button = new ImageButton(collapsedIcon, Xwt.ButtonStyle.AlwaysBorderless);
                hbox.PackStart(button);
                button.Clicked += (sender, e) =>
                {
                    ToggleGroup(groupName, button, groupIndex);
                };

                var nameLabel = new TextLabel(groupName);
                hbox.PackStart(nameLabel);

                // The header check cells use the fixed HeaderColumnWidth shared with the top
                // header table, so group headers line up with the column titles.
                List<Xwt.Widget> headerWidgets = new()
                {
                    new GridCell(hbox, 0, GridCell.CellAlignment.Start, -1, 5),
                    new GridCell(headerBoxes[0], 0, GridCell.CellAlignment.Center, HeaderColumnWidth, 5),
                    new GridCell(headerBoxes[1], 0, GridCell.CellAlignment.Center, HeaderColumnWidth, 5),
                    new GridCell(headerBoxes[2], 0, GridCell.CellAlignment.Center, HeaderColumnWidth, 5)
                };

                // A group with exactly one tag starts expanded, and any larger group starts
                // collapsed.
                expandedGroups.Add(groupName, tags.Count == 1);

                var groupNode = new TreeNode<List<Xwt.Widget>>(headerWidgets);
                groups.Add(groupNode);

                button.Image = expandedGroups[groupName] ? expandedIcon : collapsedIcon;

                foreach (KeyValuePair<Guid, string> tag in tags)
                {
                    List<TriStateCheckBox> rowBoxes = new CheckBoxGroup(3, defaultChoice).CheckBoxes;

                    if (!allActions)
                        HideCheckBox(rowBoxes[1]);

                    // The fifth widget holds the tag's GUID as text. CollectChanges parses it back
                    // with Guid.Parse, so it must stay at index 4 and must not be placed in the
                    // table.
                    List<Xwt.Widget> rowWidgets = new()
                    {
                        new GridCell(new TextLabel(tag.Value), SubTagIndent, GridCell.CellAlignment.Start, -1, 5),
                        new GridCell(rowBoxes[0], 0, GridCell.CellAlignment.Center, -1, 5),
                        new GridCell(rowBoxes[1], 0, GridCell.CellAlignment.Center, -1, 5),
                        new GridCell(rowBoxes[2], 0, GridCell.CellAlignment.Center, -1, 5),
                        new TextLabel(tag.Key.ToString())
                    };

                    groupNode.Children.Add(new TreeNode<List<Xwt.Widget>>(rowWidgets));
                }
            }
        }

        #endregion
        #endregion
    }
}
