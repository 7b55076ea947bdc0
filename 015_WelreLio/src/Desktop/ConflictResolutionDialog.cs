/*
 * Shows import conflicts grouped by category and lets the user pick one of three resolutions for
 * each conflict, then turns those picks into a ConflictResolutionResult. The constructor builds a
 * fixed header table and one tree group per non-empty category through AddGroup. Each group holds
 * a header row of widgets and one child row per conflict, and RebuildRows lays the visible rows
 * into rowsTable inside a scroll view. Clicking a group's header box pushes that column down to
 * every child (SelectColumn), and collapsing a group sums the children back up into the header
 * boxes (GetSelectedColumns, SetGroupState). On accept, Apply reads the child boxes through
 * CollectResolutions and closes the window.
 */
using WelreLio;
using System;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Import;
using WelreLio.Core.Conflicts;
using WelreLio.Desktop;
using WelreLio.Desktop.Controls;
using WelreLio.Desktop.Widgets;
using WelreLio.Common;

namespace WelreLio.Desktop
{
    public class ConflictResolutionDialog : ToolWindowBase
    {
        /// <summary>
        /// RebuildRows resets the inset of every cell below row 0 to zero and then adds this value.
        /// </summary>
        private const int RowInset = 4;
        private const int MinimumWidth = 347;
        /// <summary>
        /// Width of the three choice column headers and of each group's header choice cells; child
        /// choice cells pass -1 here instead.
        /// </summary>
        private const int ChoiceColumnWidth = 52;
        /// <summary>
        /// Passed as the second TableCell argument for child label cells, where group title and
        /// header cells pass 0.
        /// </summary>
        private const double ChildIndent = 20;
        /// <summary>
        /// Upper limit that AddHeight-style sizing in AdjustHeight puts on the scroll view's height
        /// request; taller content scrolls inside it.
        /// </summary>
        private const int MaximumListHeight = 520;
        private VBox mainBox;
        private VBox listBox;
        private Label introLabel;
        private TableCell headerCell;
        private ScrollView scrollView;
        /// <summary>
        /// Each group item holds its header row (title cell, then three choice cells). Its children
        /// each hold a conflict row: label cell, three choice cells, and a label whose text is the
        /// conflict Guid. That last label is never placed in the table.
        /// </summary>
        private List<TreeItem<List<Widget>>> groups;
        /// <summary>
        /// Expanded flag per group title. Titles must be distinct, because AddGroup uses
        /// Dictionary.Add and a repeated title throws.
        /// </summary>
        private Dictionary<string, bool> expandedGroups;
        private Image expandedImage;
        private Image collapsedImage;
        public ConflictResolutionResult Result { get; private set; }
        /// <summary>
        /// Width of the spacer column at the right of the header table, which leaves room for the
        /// vertical scroll bar the rows view always shows: 1 on Mac, 18 elsewhere.
        /// </summary>
        private int ScrollBarColumnWidth => PlatformInfo.IsMac ? 1 : 18;
        /// <summary>
        /// Display texts go through Decode and then Localizer.GetText. The category titles below
        /// are also compared in Apply to decide which result dictionary a group feeds.
        /// </summary>
        private string windowTitle = Localizer.GetText(Decode("", "HÃä£æ\u0099|N¹LÃ\u0013sò?á'"), 0, false);
        private string introText = Localizer.GetText(Decode("", "\u009B\t±YfÊ^ñ\u0010&¶6"), 0, false);
        private string itemConflictsTitle = Localizer.GetText(Decode("ÀâóõÏÀ\u0080åÝ°¾´\u009B°\u0088\u008B\u0098\u0092`~?LwIXSS6:", "¸úÅ\u000Bª5!\u008F9"), 0, false);
        private string linkConflictsTitle = Localizer.GetText(Decode("|V'!;<L9\u0011\u0004\nàÏüôÇÄÆÕÉê\u009F«©\u0085\u0094", "'Â?\u000F|hìäÞô\u000F"), 0, false);
        private string contentConflictsTitle = Localizer.GetText(Decode("", ""), 0, false);
        private string typeConflictsTitle = Localizer.GetText(Decode("RtEG]^n\u0017/&(\u0006)\u001E\u0016\u0019êä÷ï\u008CåÙÙÕ¶", ""), 0, false);
        private string tagConflictsTitle = Localizer.GetText(Decode("\t=:\u000E\u0006\u0017Y.äÿçÿâÇÁÐÑ\u00AD¨¦÷¬\u008E\u0080\u009E¨}{wj", ""), 0, false);
        private string noteConflictsTitle = Localizer.GetText(Decode("O{xLHI\u001Bl\"9%=\u001C\t\u0003\u0012\u0017ëêä¹ØÊÞÔÕµ¼ª¸\u0089\u008C\u0084\u0087\u009Ei||", "_|\u0008'áç°ó?"), 0, false);
        private string otherConflictsTitle = Localizer.GetText(Decode("", "AÙ; OñJ\u001BÎé"), 0, false);
        private string headerTitle = Localizer.GetText(Decode("", "ÙÙ\u000B8gQ#\u0099µá"), 0, false);
        private string firstChoiceHeader = Localizer.GetText(Decode("AervNO\u0001f\\7?7\u001A\u000F\t\u0008\u0019\u0015àþ¿ÊúÖÁÕØ§", "\u0089ä¤ñ¬)ük.xE\u001E\u0089"), 0, false);
        private string secondChoiceHeader = Localizer.GetText(Decode("\u0086\u00A0±»±\u0082Â£\u009Bq}uTqKJ_S\"<a\u00152\u0014\u0012", ""), 0, false);
        private string thirdChoiceHeader = Localizer.GetText(Decode("ÔþÿÉÃÔ\u0094\u0091©¼¢¸§\u0084\u009C\u009Fmalb3w@[I", "J×þo0\u0081\u009Fh\u000C,³!\u008CÐ"), 0, false);
        /// <summary>
        /// headerTable stays fixed above the scroll view, while rowsTable is cleared and refilled
        /// by each RebuildRows.
        /// </summary>
        private Table headerTable = new Table();
        private Table rowsTable = new Table();
        /// <summary>
        /// Order matters here: expandedGroups, groups and both icons must exist before the AddGroup
        /// calls, which use all four.
        /// </summary>
        public ConflictResolutionDialog(ImportConflicts conflicts)
        {
            Resizable = true;
            mainBox = new VBox();
            Title = windowTitle;
            introLabel = new TextLabel(introText);
            introLabel.MarginBottom = IntroSpacing;
            mainBox.PackStart(introLabel);
            expandedGroups = new Dictionary<string, bool>();
            groups = new List<TreeItem<List<Widget>>>();
            expandedImage = Icons.Load(ExpandedIconName, true);
            collapsedImage = Icons.Load(CollapsedIconName, true);
            headerTable.DefaultRowSpacing = 0;
            headerTable.DefaultColumnSpacing = 0;
            // Header title cell. SyncColumnWidths copies its WidthRequest to the label cell of
            // every child row.
            headerCell = new TableCell(new TextLabel(headerTitle), 0, TableCell.CellAlignment.Left, -1, 5) { BackgroundColor = HeaderColor };
            headerCell.Inset = 15;
            headerTable.Add(headerCell, 0, 0, 1, 1, true, false);
            var columnCell = new TableCell(new TextLabel(firstChoiceHeader), 0, TableCell.CellAlignment.Center, ChoiceColumnWidth, 5) { BackgroundColor = HeaderColor };
            columnCell.Inset = 14;
            headerTable.Add(columnCell, 1, 0, 1, 1, false, false);
            columnCell = new TableCell(new TextLabel(secondChoiceHeader), 0, TableCell.CellAlignment.Center, ChoiceColumnWidth, 5) { BackgroundColor = HeaderColor };
            columnCell.Inset = 14;
            headerTable.Add(columnCell, 2, 0, 1, 1, false, false);
            columnCell = new TableCell(new TextLabel(thirdChoiceHeader), 0, TableCell.CellAlignment.Center, ChoiceColumnWidth, 5) { BackgroundColor = HeaderColor };
            columnCell.Inset = 14;
            headerTable.Add(columnCell, 3, 0, 1, 1, false, false);
            // Empty fifth column sized by ScrollBarColumnWidth.
            columnCell = new TableCell(null, 0, TableCell.CellAlignment.Left, ScrollBarColumnWidth, 5);
            columnCell.Inset = 8;
            headerTable.Add(columnCell, 4, 0, 1, 1, false, false);
            // These calls set the display order. A category with no entries adds no group, so
            // group indices count only the non-empty ones. Item, link, content and note groups
            // allow the middle choice; type, tag and other groups hide it. The last argument picks
            // the box that starts selected.
            AddGroup(conflicts.ItemConflicts, itemConflictsTitle, true, 1);
            AddGroup(conflicts.LinkConflicts, linkConflictsTitle, true, 2);
            AddGroup(conflicts.ContentConflicts, contentConflictsTitle, true, 2);
            AddGroup(conflicts.TypeConflicts, typeConflictsTitle, false, 0);
            AddGroup(conflicts.TagConflicts, tagConflictsTitle, false, 0);
            AddGroup(conflicts.NoteConflicts, noteConflictsTitle, true, 1);
            AddGroup(conflicts.OtherConflicts, otherConflictsTitle, false, 0);
            rowsTable.DefaultColumnSpacing = 0;
            rowsTable.DefaultRowSpacing = 0;
            scrollView = new ThemedScrollView();
            scrollView.Margin = 1;
            scrollView.MarginTop = 0;
            scrollView.Content = rowsTable;
            scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
            scrollView.VerticalScrollPolicy = ScrollPolicy.Always;
            mainBox.Spacing = 0;
            listBox = new VBox();
            listBox.Spacing = 0;
            listBox.BackgroundColor = ListColor;
            listBox.PackStart(scrollView);
            mainBox.PackStart(headerTable);
            mainBox.PackStart(listBox);
            mainBox.MinWidth = MinimumWidth;
            Content = mainBox;
            // Result is set only in Apply, so it stays null until the accept action runs.
            SetAcceptAction(Apply);
            AddDialogButtons();
            // Keeps the child label widths in step with the header title cell when the window is
            // resized.
            BoundsChanged += (sender, args) => SyncColumnWidths();
            RebuildRows();
            SyncColumnWidths();
        }
        /// <summary>
        /// Copies the header title cell's WidthRequest onto the first cell of every child row,
        /// collapsed groups included, so the conflict label column lines up with the header.
        /// </summary>
        private void SyncColumnWidths()
        {
            foreach (TreeItem<List<Widget>> group in groups)
            {
                foreach (TreeItem<List<Widget>> child in group.Children)
                {
                    child.Value[0].WidthRequest = headerCell.WidthRequest;
                }
            }
        }
        private void RebuildRows()
        {
            // Swaps in an empty table and then back, so rowsTable is set as the scroll view
            // content again before it is cleared and refilled.
            scrollView.Content = new Table();
            scrollView.Content = rowsTable;
            rowsTable.Clear();
            // Row 0 is left empty, and the styling loop below skips placements with Top 0.
            var row = 1;
            for (var groupIndex = 0; groupIndex < groups.Count; groupIndex++)
            {
                // The title is read back from the header cell. Its HBox holds the expand button at
                // index 0 and the title label at index 1, in the order AddGroup packs them.
                var title = ((Label)((HBox)((TableCell)groups[groupIndex].Value[0]).Content).Children.ToList()[1]).Text;
                var expanded = expandedGroups[title];
                rowsTable.Add(groups[groupIndex].Value[0], 0, row, 1, 1, true);
                var headerWidgets = groups[groupIndex].Value;
                // Header choice boxes are hidden while the group is expanded and shown while it is
                // collapsed. An open group therefore offers only its child boxes, and a closed one
                // shows the summary set by SetGroupState.
                for (var column = 1; column < 4; column++)
                {
                    rowsTable.Add(headerWidgets[column], column, row, 1, 1);
                    Widget content = ((TableCell)headerWidgets[column]).Content;
                    if (content != null)
                    {
                        if (expanded) content.Hide(); else content.Show();
                    }
                }
                row++;
                if (expanded)
                {
                    for (var childIndex = 0; childIndex < groups[groupIndex].Children.Count; childIndex++)
                    {
                        var childWidgets = groups[groupIndex].Children[childIndex].Value;
                        for (var column = 0; column < 4; column++)
                        {
                            // Only columns 0 to 3 are placed. The Guid label at index 4 stays out
                            // of the table and is read only by CollectResolutions.
                            if (childWidgets[column] is {} widget)
                            {
                                if (column == 0)
                                {
                                    rowsTable.Add(widget, column, row, 1, 1);
                                }
                                else
                                {
                                    rowsTable.Add(widget, column, row, 1, 1, false, false);
                                }
                            }
                        }
                        row++;
                    }
                }
            }
            // Styling pass over all placed cells. Every placed cell has Left 0 to 3, so each gets
            // an inset of exactly RowInset. Colours alternate by row number. For example, with a
            // collapsed first group and an expanded second group of two conflicts, rows 1 and 3
            // get OddRowColor and rows 2 and 4 get EvenRowColor.
            var placements = rowsTable.Placements.ToList();
            for (var index = 0; index < placements.Count; index++)
            {
                var placement = placements[index];
                if (placement.Top != 0)
                {
                    // The cast holds because only TableCell widgets built in AddGroup are added to
                    // rowsTable.
                    var cell = (TableCell)placement.Child;
                    cell.Inset = 0;
                    if (placement.Left <= 3)
                    {
                        cell.Inset += RowInset;
                    }
                    if (placement.Top % 2 == 0) cell.BackgroundColor = EvenRowColor; else cell.BackgroundColor = OddRowColor;
                }
            }
            // Height is set after all rows are placed, so the preferred size reflects the new
            // rows.
            AdjustHeight();
            SyncColumnWidths();
        }
        /// <summary>
        /// Builds a fresh result from every group's child boxes and closes the window. A group
        /// whose title matches none of the seven category titles contributes nothing.
        /// </summary>
        private void Apply()
        {
            Result = new ConflictResolutionResult();
            foreach (TreeItem<List<Widget>> group in groups)
            {
                var title = ((Label)((HBox)((TableCell)group.Value[0]).Content).Children.ToArray()[1]).Text;
                // The four categories with a usable middle choice go to MergeableResolutions and
                // the other three to OtherResolutions. A Guid appearing in two groups that feed
                // the same dictionary makes Add in CollectResolutions throw.
                if (title == itemConflictsTitle || title == linkConflictsTitle || title == contentConflictsTitle || title == noteConflictsTitle) CollectResolutions(Result.MergeableResolutions, group, true);
                else if (title == typeConflictsTitle || title == tagConflictsTitle || title == otherConflictsTitle) CollectResolutions(Result.OtherResolutions, group, false);
            }
            Close();
        }
        private void AdjustHeight()
        {
            // The preferred height of rowsTable is capped at MaximumListHeight. A preferred height
            // of 700 gives 520, and the rest scrolls; 300 stays 300.
            double listHeight = Math.Min(rowsTable.Surface.GetPreferredSize(false).Height, MaximumListHeight);
            // A negative result keeps the previous height request.
            scrollView.HeightRequest = listHeight >= 0 ? listHeight : scrollView.HeightRequest;
            Height = mainBox.HeightRequest;
        }
        /// <summary>
        /// Selects the box at column + 1 in every child row of the group, including rows hidden by
        /// a collapsed group, so one header click applies that resolution to all of the group's
        /// conflicts.
        /// </summary>
        private void SelectColumn(int groupIndex, int column)
        {
            foreach (TreeItem<List<Widget>> child in groups[groupIndex].Children)
            {
                ((ChoiceBox)((TableCell)child.Value[column + 1]).Content).Select();
            }
        }
        /// <summary>
        /// For each child, takes the first box that is On among the three, records its column once,
        /// and returns early once all three columns have been seen. Children on columns 0, 2 and 0
        /// give [0, 2]. A row with no box On adds nothing.
        /// </summary>
        private List<ResolutionColumn> GetSelectedColumns(int groupIndex)
        {
            var columns = new List<ResolutionColumn>();
            foreach (TreeItem<List<Widget>> child in groups[groupIndex].Children)
            {
                List<Widget> rowWidgets = child.Value;
                for (var column = 0; column < 3; column++)
                {
                    if (((ChoiceBox)((TableCell)rowWidgets[column + 1]).Content).State == ChoiceState.On)
                    {
                        if (!columns.Contains((ResolutionColumn)column)) columns.Add((ResolutionColumn)column);
                        if (columns.Count >= 3) return columns;
                        break;
                    }
                }
            }
            return columns;
        }
        /// <summary>
        /// XORs each char with (seed + index * 7) % 255, where seed is the sum of the key's first
        /// four chars cast to char. The key needs at least four chars. The text keeps its length,
        /// and applying the same key twice restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            return new string(chars);
        }
        /// <summary>
        /// If exactly one distinct column is selected, that header box is set On and the others
        /// Off. Otherwise every listed column becomes Mixed and the rest Off; an empty list turns
        /// all three Off. For example, [0, 2] gives Mixed, Off, Mixed.
        /// </summary>
        private void SetGroupState(int groupIndex, List<ResolutionColumn> selectedColumns, bool force = false)
        {
            List<Widget> headerWidgets = groups[groupIndex].Value;
            if (selectedColumns.Count == 1)
            {
                for (var column = 0; column < 3; column++)
                {
                    var box = (ChoiceBox)((TableCell)headerWidgets[column + 1]).Content;
                    if (column == ((int)selectedColumns[0])) box.State = ChoiceState.On; else box.State = ChoiceState.Off;
                }
                return;
            }
            for (var column = 0; column < 3; column++)
            {
                var box =
                    (ChoiceBox)((TableCell)headerWidgets[column + 1]).Content;
                if (selectedColumns.Contains((ResolutionColumn)column)) box.State = ChoiceState.Mixed; 
                else box.State = ChoiceState.Off;
            }
        }
        /// <summary>
        /// An empty dictionary adds no group. Otherwise it builds a header row and one child row
        /// per entry, each with its own three-box ChoiceBoxGroup starting on defaultChoice.
        /// </summary>
        private void AddGroup(Dictionary<Guid, string> entries, string title, bool allowSecondChoice, int defaultChoice)
        {
            if (entries.Count > 0)
            {
                var groupBoxes = new ChoiceBoxGroup(3, defaultChoice).Boxes;
                if (!allowSecondChoice) HideChoiceBox(groupBoxes[1]);
                // Taken before Add below, so it equals the index the new group gets. The click
                // handlers capture it.
                var groupIndex = groups.Count;
                groupBoxes[0].Clicked += (sender, args) =>
                    SelectColumn(groupIndex, 0);
                // A hidden middle box gets no click handler, so it never drives SelectColumn.
                if (allowSecondChoice)
                    groupBoxes[1].Clicked += (sender, args) =>
                        SelectColumn(groupIndex, 1);
                groupBoxes[2].Clicked += (sender, args) =>
                    SelectColumn(groupIndex, 2);
                var titleBox = new HBox();
                var expandButton = new IconButton(collapsedImage, ButtonStyle.AlwaysBorderless);
                titleBox.PackStart(expandButton);
                expandButton.Clicked += (sender, args) =>
                    ToggleGroup(title, expandButton, groupIndex);
                var titleLabel = new TextLabel(title);
                titleBox.PackStart(titleLabel);
                var headerWidgets = new List<Widget>
                {
                    new TableCell(titleBox, 0, TableCell.CellAlignment.Left, -1, 5),
                    new TableCell(groupBoxes[0], 0, TableCell.CellAlignment.Center, ChoiceColumnWidth, 5),
                    new TableCell(groupBoxes[1], 0, TableCell.CellAlignment.Center, ChoiceColumnWidth, 5),
                    new TableCell(groupBoxes[2], 0, TableCell.CellAlignment.Center, ChoiceColumnWidth, 5)
                };
                // A category with a single conflict starts expanded; a category with more starts
                // collapsed.
                expandedGroups.Add(title, entries.Count == 1);

                var group = new TreeItem<List<Widget>>(headerWidgets);
                groups.Add(group);
                expandButton.Icon = expandedGroups[title] ? expandedImage : collapsedImage;
                foreach (var entry in entries)
                {
                    // Each row gets its own ChoiceBoxGroup, so choices are independent between
                    // rows and the row's boxes exclude one another.
                    var rowBoxes = new ChoiceBoxGroup(3, defaultChoice).Boxes;
                    if (!allowSecondChoice) HideChoiceBox(rowBoxes[1]);
                    var rowWidgets = new List<Widget>
                    {
                        new TableCell(new TextLabel(entry.Value), ChildIndent, TableCell.CellAlignment.Left, -1, 5),
                        new TableCell(rowBoxes[0], 0, TableCell.CellAlignment.Center, -1, 5),
                        new TableCell(rowBoxes[1], 0, TableCell.CellAlignment.Center, -1, 5),
                        new TableCell(rowBoxes[2], 0, TableCell.CellAlignment.Center, -1, 5),
                        new TextLabel(entry.Key.ToString())
                    };
                    group.Children.Add(new TreeItem<List<Widget>>(rowWidgets));
                }
            }
        }
        /// <summary>
        /// Flips the group's expanded flag and icon. When collapsing, it first sums up the children
        /// into the header boxes, since those become visible, and then rebuilds the layout.
        /// </summary>
        private void ToggleGroup(string title, IconButton expandButton, int groupIndex)
        {
            expandedGroups[title] = !expandedGroups[title];
            expandButton.Icon = expandedGroups[title] ? expandedImage : collapsedImage;
            if (!expandedGroups[title])
            {
                var selectedColumns = GetSelectedColumns(groupIndex);
                SetGroupState(groupIndex, selectedColumns, false);
            }
            RebuildRows();
        }
        /// <summary>
        /// Makes the box invisible and unclickable while it still occupies its cell, so the choice
        /// columns keep their positions.
        /// </summary>
        private void HideChoiceBox(ChoiceBox box)
        {
            box.Opacity = 0;
            box.Sensitive = false;
        }
        /// <summary>
        /// For each child row, the first box that is On among columns 1 to 3 decides the entry:
        /// column 1 gives KeepExisting, column 2 gives Merge only when allowSecondChoice is true,
        /// and column 3 gives Replace. The key is the Guid parsed from the label at index 4. A row
        /// with no box On adds no entry.
        /// </summary>
        private void CollectResolutions(Dictionary<Guid, ConflictResolution> resolutions, TreeItem<List<Widget>> group, bool allowSecondChoice)
        {
            for (var childIndex = 0; childIndex < group.Children.Count; childIndex++)
            {
                var rowWidgets = group.Children[childIndex].Value;
                for (var column = 1; column < 4; column++)
                {
                    var found = false;
                    switch (column)
                    {
                        case 1:
                            if (((ChoiceBox)((TableCell)rowWidgets[1]).Content)
                                .State == ChoiceState.On)
                            {
                                resolutions.Add(Guid.Parse(((Label)rowWidgets[4]).Text), ConflictResolution.KeepExisting);
                                found = true;
                            }

                            break;
                        case 2:
                            if (allowSecondChoice && ((ChoiceBox)((TableCell)rowWidgets[2])
                                    .Content).State ==
                                ChoiceState.On)
                            {
                                resolutions.Add(Guid.Parse(((Label)rowWidgets[4]).Text), ConflictResolution.Merge);
                                found = true;
                            }

                            break;
                        case 3:
                            if (((ChoiceBox)((TableCell)rowWidgets[3]).Content)
                                .State == ChoiceState.On)
                            {
                                resolutions.Add(Guid.Parse(((Label)rowWidgets[4]).Text), ConflictResolution.Replace);
                                found = true;
                            }

                            break;
                        // The loop runs column only from 1 to 3, so this branch logs only if those
                        // bounds change.
                        default:
                            Log.
                                Error(WelreLio.Common.Logging.
                                    LogText.
                                    Format(Decode(",îâöåùÀÞÔÜ\u009F¥¢¸®\u008F\u0087Ð\u009E\u0090bhl!\u0002R\0J", "\\Y@\u0083ìð"), column),
                                463);
                            break;
                    }

                    if (found) break;
                }
            }
        }
        /// <summary>
        /// Class logger, used by the default branch of CollectResolutions.
        /// </summary>
        private static readonly Common.Logging.ILogger
            Log =
                Common.Logging.LogManager.GetLogger(
                    Decode("", "A¤ñ½"));
        /// <summary>
        /// Icon names loaded in the constructor for the group expand buttons.
        /// </summary>
        private static readonly string ExpandedIconName = Decode("", "Ñse\u008EOð");
        private static readonly string CollapsedIconName = Decode("m(\"\u000C'=\n\u0004_<\u001AõæàôÒ\u0087ùÚß¢©\u00A0ô£\u009D\u009B\u0082\u0092k\u007F=_YXNXY\u00059 6\u0017J\r\u0019\u0013ðïõ¶ïÈÊ", "");
        /// <summary>
        /// Bottom margin under the intro label.
        /// </summary>
        private static readonly int IntroSpacing = 5;
        /// <summary>
        /// Header cells use HeaderColor, RebuildRows alternates the two row colours, and listBox
        /// takes ListColor as its background.
        /// </summary>
        private static readonly Color HeaderColor = Palette.HeaderBackground;
        private static readonly Color EvenRowColor = Palette.EvenRowBackground;
        private static readonly Color OddRowColor = Palette.OddRowBackground;
        private static readonly Color ListColor = Palette.ListBackground;
    }
}
