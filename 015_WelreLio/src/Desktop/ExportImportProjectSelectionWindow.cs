/*
 * Builds a dialog that lists the project's items in up to seven collapsible sections, each item
 * with three per-row option check boxes, and turns the ticked boxes into a ProjectSelection. The
 * constructor sets up a fixed header table and calls AddSection once per content group. AddSection
 * keeps each section as a tree node: the node's value is the section row of widgets, and its
 * children are the item rows. UpdateList re-lays those rows into listTable whenever a section is
 * expanded or collapsed. Clicking a section check box toggles that column in every child row.
 * Export walks the same tree to fill Selection before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Export;
using WelreLio.Core.Projects;
using WelreLio.Desktop.Controls;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Project export / import selection window.
    /// </summary>
    public class ExportImportProjectSelectionWindow : DialogWindow
    {
        private const int RowBorder = 4;
        private const int MinimumWidth = 347;
        private const int CheckColumnWidth = 52;
        private const double NameIndent = 20d;
        private const int MaximumListHeight = 520;

        /// <summary>
        /// Each Decode call here XORs its text with a key-derived mask at class load, so the key
        /// passed must have at least four characters.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("", "S^ß¦¼ì"));
        private static readonly String ExpandedImageName = Decode("Pcw[RFG[\u0012\u0007/\"3+\t\u001DZ2ïè÷òí\u008BîÆÎµ§¡¥ó¡\u0093\u0082\u0098olNdoK\\\u001FV0\" {,\r\r", "ÃkA\u0093\u0016£<");
        private static readonly String CollapsedImageName = Decode("ÉÌÎðË¡®\u00A0û\u0098\u0086\u0099\u009A\u008Cow \\qBMTK\u0011\u00048 /\r\u0007\u0003Y;ýüòôÅéÝÄÒ³æ±µ\u008F\u0094\u008B\u0091Òteu", "¾\u0012\u001B±ÍP|j\u0005°r/\u0006");
        private static readonly Int32 DescriptionMarginBottom = 5;

        private static readonly Color HeaderBackgroundColor = ThemeColors.HeaderBackground;
        private static readonly Color EvenRowColor = ThemeColors.EvenRowBackground;
        private static readonly Color OddRowColor = ThemeColors.OddRowBackground;
        private static readonly Color ListBackgroundColor = ThemeColors.ListBackground;

        Xwt.VBox mainBox;
        Xwt.VBox listBox;
        Xwt.Label descriptionLabel;
        GridCell nameHeaderCell;
        Xwt.ScrollView listScrollView;
        /// <summary>
        /// Each node's value is a widget list for one row. Index 0 is the name cell and indices 1
        /// to 3 are the option check box cells. Item rows also carry a Label at index 4 holding the
        /// item Guid as text; it is never placed in the table.
        /// </summary>
        List<TreeNode<List<Widget>>> sections;
        /// <summary>
        /// Keyed by section title, so titles must be distinct. Dictionary.Add in AddSection throws
        /// on a repeated title.
        /// </summary>
        private Dictionary<String, Boolean> expandedSections;
        Xwt.Drawing.Image expandedImage;
        Xwt.Drawing.Image collapsedImage;

        private string titleText = Localizer.GetText(Decode("\u0019\r\n\u001E\u0016ç©Þôï×Ïò×Ñ\u00A0¡½¸\u0096Ç¤\u009E\u008Ajh", ""), 0, false);
        private string descriptionText = Localizer.GetText(Decode("\u00A0\u0082\u0093\u0095no!F|W_Wz/)(95\0\u001E_0\u001Açéñé", ""), 0, false);
        private string section1Title = Localizer.GetText(Decode("\u0095±¾\u008A\u0082\u0093ÕSkblzeBZ]. 3#p1\u0004\u001C\u000Fæàûå", "°VÞës\u0080"), 0, false);
        private string section2Title = Localizer.GetText(Decode("", "\u0091É\u0098yÂóaÀ"), 0, false);
        private string section3Title = Localizer.GetText(Decode("û¯¬¸´\u0085Ç\u00A0\u0096\u008DrhWtLO\\^]1b\u0007;\u0006\u001B", ""), 0, false);
        private string section4Title = Localizer.GetText(Decode("", "!ÛlâVø"), 0, false);
        private string section5Title = Localizer.GetText(Decode("|V'!;<L9\u0011\u0004\nàÏüôÇÄÆÕÉê\u0087»·\u008B³\u0097\u0085\u0099w", ""), 0, false);
        private string section6Title = Localizer.GetText(Decode("", "¨8\u00023«buöëH"), 0, false);
        private string section7Title = Localizer.GetText(Decode("åÁÎÚÒ£å\u0082¸\u0093\u0093\u008B¶\u0093jm~pCS\0sS1->,+\u0003\u00038\u0012ìâã", "ñ\u008F·h0cÎ'\u0086"), 0, false);
        private string nameHeaderText = Localizer.GetText(Decode("", ""), 0, false);
        private string column1HeaderText = Localizer.GetText(Decode("¯\u009B\u0098mgh8MEXF\\\u0003( 30\n\t\u0005V-ãýøúÁÌ", "°\nñ?\u001F¥ãK«\u0004ýX"), 0, false);
        private string column2HeaderText = Localizer.GetText(Decode("nXYS)*z\u000B\u0003\u001A\u0004\u0012=êâõöÈËÛ\u0098þ«»«", "ÔMAÆ"), 0, false);
        private string column3HeaderText = Localizer.GetText(Decode("", "\r\u0017\\.sÂõ=äÓÍ"), 0, false);

        Xwt.Table headerTable = new Xwt.Table();
        Xwt.Table listTable = new Xwt.Table();

        /// <summary>
        /// Selection made in the window.
        /// </summary>
        public ProjectSelection Selection { get; private set; }

        /// <summary>
        /// Width of the empty fifth header cell, which pads the header beyond the three option
        /// columns, across from the list's always-visible vertical scroll bar: 1 on Mac, 18
        /// elsewhere.
        /// </summary>
        private int LastColumnWidth
        {
            get
            {
                if (Platform.IsMac)
                {
                    return 1;
                }

                return 18;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="contents"></param>
        public ExportImportProjectSelectionWindow(ProjectContents contents)
        {
            Resizable = true;

            mainBox = new Xwt.VBox();

            Title = titleText;
            descriptionLabel = new TextLabel(descriptionText);
            descriptionLabel.MarginBottom = DescriptionMarginBottom;
            mainBox.PackStart(descriptionLabel);

            expandedSections = new Dictionary<String, Boolean>();

            sections = new List<TreeNode<List<Widget>>>();
            expandedImage = ImageLoader.Load(ExpandedImageName, true);
            collapsedImage = ImageLoader.Load(CollapsedImageName, true);

            headerTable.DefaultRowSpacing = 0;
            headerTable.DefaultColumnSpacing = 0;

            nameHeaderCell = new GridCell(new TextLabel(nameHeaderText), 0, GridCell.CellAlignment.Start, -1, 5)
            {
                BackgroundColor = HeaderBackgroundColor,
            };
            nameHeaderCell.Borders = 15;
            headerTable.Add(nameHeaderCell, 0, 0, 1, 1, true, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);

            GridCell headerCell = new GridCell(new TextLabel(column1HeaderText), 0, GridCell.CellAlignment.Center, CheckColumnWidth, 5)
            {
                BackgroundColor = HeaderBackgroundColor,
            };
            headerCell.Borders = 14;
            headerTable.Add(headerCell, 1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);

            headerCell = new GridCell(new TextLabel(column2HeaderText), 0, GridCell.CellAlignment.Center, CheckColumnWidth, 5)
            {
                BackgroundColor = HeaderBackgroundColor,
            };
            headerCell.Borders = 14;
            headerTable.Add(headerCell, 2, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);

            headerCell = new GridCell(new TextLabel(column3HeaderText), 0, GridCell.CellAlignment.Center, CheckColumnWidth, 5)
            {
                BackgroundColor = HeaderBackgroundColor,
            };
            headerCell.Borders = 14;
            headerTable.Add(headerCell, 3, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);

            headerCell = new GridCell(null, 0, GridCell.CellAlignment.Start, LastColumnWidth, 5);
            headerCell.Borders = 8;
            headerTable.Add(headerCell, 4, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);

            // Sections with no items are skipped, so a section's index in sections is its position
            // among the non-empty groups. The third argument says whether the second option column
            // is usable. The fourth is the column ticked by default.
            AddSection(contents.Section1, section1Title, true, 1);
            AddSection(contents.Section2, section2Title, true, 2);
            AddSection(contents.Section3, section3Title, true, 2);
            AddSection(contents.Section4, section4Title, false, 0);
            AddSection(contents.Section5, section5Title, false, 0);
            AddSection(contents.Section6, section6Title, true, 1);
            AddSection(contents.Section7, section7Title, false, 0);

            listTable.DefaultColumnSpacing = 0;
            listTable.DefaultRowSpacing = 0;
            listScrollView = new ListScrollView();
            listScrollView.Margin = 1;
            listScrollView.MarginTop = 0; // Ensure no gap between header and list
            // The table is re-parented on each UpdateList, so this first assignment is only the
            // initial attachment.
            listScrollView.Content = listTable;
            listScrollView.HorizontalScrollPolicy = Xwt.ScrollPolicy.Never;    // No horizontal scroll for table
            listScrollView.VerticalScrollPolicy = Xwt.ScrollPolicy.Always;

            mainBox.Spacing = 0;

            listBox = new Xwt.VBox();
            listBox.Spacing = 0;
            listBox.BackgroundColor = ListBackgroundColor;
            listBox.PackStart(listScrollView);

            mainBox.PackStart(headerTable); // No gap between header and list
            mainBox.PackStart(listBox);
            mainBox.MinWidth = MinimumWidth;

            Content = mainBox;

            // Export is the confirm action and fills Selection. Until it runs, Selection stays
            // null.
            AddConfirmButtons(new Action(Export));

            FinishLayout();

            BoundsChanged += delegate
                {
                    UpdateListBoxWidth();
                };

            // UpdateList must come after every AddSection call, because it only lays out rows
            // already in sections and expandedSections.
            UpdateList();

            // Re-applied after the first layout. BoundsChanged keeps the name column matched to
            // the header on later resizes.
            UpdateListBoxWidth();
        }

        /// <summary>
        /// Update list with new item width.
        /// </summary>
        private void UpdateListBoxWidth()
        {
            // Only item rows are resized; section rows keep their own name cell. Copying the
            // header name cell's WidthRequest keeps item names aligned under the header's first
            // column.
            foreach (var item in sections)
            {
                foreach (var subItem in item.Children)
                {
                    subItem.Value[0].WidthRequest = nameHeaderCell.WidthRequest;
                }
            }
        }

        private void UpdateList()
        {
            // Swapping a throwaway table in and back detaches listTable and re-attaches it to the
            // scroll view before it is cleared and refilled.
            listScrollView.Content = new Table();
            listScrollView.Content = listTable;

            listTable.Clear();
            // Rows start at 1, so every placement added below has Top of at least 1 and passes the
            // styling filter further down.
            var row = 1;
            for (var sectionIndex = 0; sectionIndex < sections.Count; sectionIndex++)
            {
                // Reads the title back from the section row: the GridCell holds the header HBox,
                // whose child 0 is the expand button and child 1 is the title label.
                var sectionTitle = ((Label)((HBox)((GridCell)sections[sectionIndex].Value[0]).Content).Children.ToList()[1]).Text;
                var isExpanded = expandedSections[sectionTitle];
                listTable.Add(sections[sectionIndex].Value[0], 0, row, 1, 1, true, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);

                var sectionRow = sections[sectionIndex].Value;
                for (var column = 1; column < 4; column++)
                {
                    listTable.Add(sectionRow[column], column, row, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);

                    var checkBox = ((GridCell)sectionRow[column]).Content;

                    // Section-level check boxes are hidden while the section is expanded, since
                    // its item rows are visible then. They are shown again when it is collapsed.
                    if (checkBox != null)
                    {
                        if (isExpanded)
                        {
                            checkBox.Hide();
                        }
                        else
                        {
                            checkBox.Show();
                        }
                    }
                }

                row += 1;
                if (isExpanded)
                {
                    // Item rows are added only for expanded sections. Collapsed sections take one
                    // table row each, and later sections move up.
                    for (var itemIndex = 0;
                         itemIndex < sections[sectionIndex].Children.Count;
                         itemIndex++)
                    {
                        var itemRow = sections[sectionIndex].Children[itemIndex].Value;
                        for (var column = 0;
                             column < 4;
                             column++)
                        {
                            // Only indices 0 to 3 are placed, so the Guid label at index 4 never
                            // appears in the table.
                            if (itemRow[column] != null)
                            {
                                var cell = itemRow[column];

                                listTable.Add(cell, column, row, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);
                            }
                        }

                        row += 1;
                    }
                }
            }

            var placements = listTable.Placements.ToList();
            for (var index = 0; index < placements.Count; index++)
            {
                var placement = placements[index];
                // Row striping follows table row numbers, not section membership. For example, a
                // collapsed section at row 1 takes OddRowColor and the next row, 2, takes
                // EvenRowColor. Expanding a section therefore re-colors every row below it.
                if (placement.Top != 0)
                {
                    var cell = (GridCell)placement.Child;
                    // Borders are reset before RowBorder is added, because the same cell objects
                    // are re-styled on every call. Adding without the reset would pile up.
                    cell.Borders = 0;
                    if (placement.Left <= 3)
                    {
                        cell.Borders += RowBorder;
                    }

                    if (placement.Top % 2 == 0)
                    {
                        cell.BackgroundColor = EvenRowColor;
                    }
                    else
                    {
                        cell.BackgroundColor = OddRowColor;
                    }
                }
            }

            // Height is recomputed after each re-layout, so expanding or collapsing a section
            // grows or shrinks the list up to its cap.
            UpdateListHeight();
            UpdateListBoxWidth();
        }

        /// <summary>
        /// Collects the selection and closes the window.
        /// </summary>
        private void Export()
        {
            Selection = new ProjectSelection();
            foreach (var item in sections)
            {
                // Sections are identified by the title text in their header, so the title
                // comparisons below rely on the same localized strings used in AddSection.
                var name = ((Label)((HBox)((GridCell)item.Value[0]).Content).Children.ToArray()[1]).Text;

                // These four groups are the ones the constructor adds with the second option
                // enabled. They go to PrimaryItems with that column honoured.
                if (name == section1Title || name == section2Title || name == section3Title || name == section6Title)
                {
                    CollectSelection(Selection.PrimaryItems,
                                     item,
                                     true);
                }
                else if (name == section4Title || name == section5Title || name == section7Title)
                {
                    // These three groups were added without the second option. They go to
                    // SecondaryItems, and column 2 is ignored for them.
                    CollectSelection(Selection.SecondaryItems,
                                     item,
                                     false);
                }
            }

            Close();
        }

        /// <summary>
        /// Discards the selection and closes the window.
        /// </summary>
        private void Cancel()
        {
            Selection = null;
            Close();
        }

        /// <summary>
        /// Update list height.
        /// </summary>
        private void UpdateListHeight()
        {
            // The preferred height of the whole table is capped at MaximumListHeight (520). A
            // table wanting 800 gets 520, and the scroll view shows the rest. A negative preferred
            // height keeps the previous request.
            var height = Math.Min(listTable.Surface.GetPreferredSize(false).Height, MaximumListHeight);
            listScrollView.HeightRequest = height >= 0 ? height : listScrollView.HeightRequest;

            // The window height follows the main box's height request after the list height
            // changes.
            Height = mainBox.HeightRequest;
        }

        private static string Decode(string text, string key)
        {
            // The seed is the char sum of the first four key characters. Each output char is input
            // XOR ((seed + 7 × index) mod 255); for a seed of 100, index 2 uses mask 114. XOR
            // makes a second pass with the same key restore the input.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Used by a section-level check box click. Column c (0 to 2) toggles the check box in cell
        /// c+1 of every item row in that section, whether or not the rows are shown.
        /// </summary>
        private void ToggleColumn(Int32 sectionIndex, Int32 column)
        {
            foreach (var item in sections[sectionIndex].Children)
            {
                ((TriStateCheckBox)((GridCell)item.Value[column + 1]).Content).Toggle();
            }
        }

        /// <summary>
        /// For each item row, takes the first column (0 to 2) whose check box is Checked and
        /// records that column once. For example, rows first checked in columns 0, 0 and 2 give [0,
        /// 2]. Once all three columns appear, it returns without scanning further rows.
        /// </summary>
        private List<SelectionColumn> GetCheckedColumns(Int32 sectionIndex)
        {
            var columns = new List<SelectionColumn>();
            foreach (var item in sections[sectionIndex].Children)
            {
                var row = item.Value;
                for (var column = 0; column < 3; column++)
                {
                    if (((TriStateCheckBox)((GridCell)row[column + 1]).Content).State == CheckState.Checked)
                    {
                        if (!columns.Contains((SelectionColumn)column))
                        {
                            columns.Add((SelectionColumn)column);
                        }

                        if (columns.Count < 3)
                        {
                            break;
                        }

                        return columns;
                    }
                }
            }

            return columns;
        }

        /// <summary>
        /// Sets the section row's check boxes from the columns found in its items. One column: that
        /// box is Checked and the others Unchecked. Two or more: those boxes become Mixed. An empty
        /// list leaves all three Unchecked.
        /// </summary>
        void ApplySelectionToSection(Int32 sectionIndex, List<SelectionColumn> columns, Boolean force = false)
        {
            var sectionRow = sections[sectionIndex].Value;

            if (columns.Count == 1)
            {
                for (var column = 0; column < 3; column++)
                {
                    var checkBox = (TriStateCheckBox)((GridCell)sectionRow[column + 1]).Content;

                    // Cast-back of SelectionColumn to int relies on its values 0 to 2 matching the
                    // check box columns, as GetCheckedColumns produces them.
                    if (column == (Int32)columns[0])
                    {
                        checkBox.State = CheckState.Checked;
                    }
                    else
                    {
                        checkBox.State = CheckState.Unchecked;
                    }
                }

                return;
            }

            for (var column = 0; column < 3; column++)
            {
                var checkBox = (TriStateCheckBox)((GridCell)sectionRow[column + 1]).Content;

                if (columns.Contains((SelectionColumn)column))
                {
                    checkBox.State = CheckState.Mixed;
                }
                else
                {
                    checkBox.State = CheckState.Unchecked;
                }
            }
        }

        private void AddSection(Dictionary<Guid, String> items,
                                String title,
                                Boolean allowSecondOption,
                                Int32 defaultSelection)
        {
            // An empty group adds nothing: no section row, no expandedSections entry and no
            // sections index.
            if (items.Count > 0)
            {
                // Both the section row and every item row get a fresh three-box group with the
                // same default column, so a new section starts consistent.
                var sectionCheckBoxes = new CheckBoxGroup(3, defaultSelection).CheckBoxes;

                if (!allowSecondOption)
                {
                    // The second-option box stays in the row but is made invisible and inactive,
                    // so column positions remain 1 to 3 in every row.
                    HideCheckBox(sectionCheckBoxes[1]);
                }

                // Captured before the section is added, so it equals this section's index in
                // sections. The click handlers below close over it.
                var sectionIndex = sections.Count;
                for (var column = 0; column < sectionCheckBoxes.Count; column++)
                {
                    switch (column)
                    {
                        case 0:
                            sectionCheckBoxes[column].Clicked += delegate (Object sender, EventArgs e)
                                {
                                    ToggleColumn(sectionIndex, 0);
                                };
                            break;
                        case 1:
                            if (allowSecondOption)
                            {
                                sectionCheckBoxes[column].Clicked += delegate (Object sender, EventArgs e)
                                    {
                                        ToggleColumn(sectionIndex, 1);
                                    };
                            }
                            break;
                        case 2:
                            sectionCheckBoxes[column].Clicked += delegate (Object sender, EventArgs e)
                                {
                                    ToggleColumn(sectionIndex, 2);
                                };
                            break;
                    }
                }

                var headerBox = new HBox();

                var expandButton = new ImageButton(collapsedImage, ButtonStyle.AlwaysBorderless);
                headerBox.PackStart(expandButton);
                expandButton.Clicked += delegate (Object sender, EventArgs e)
                    {
                        ToggleSection(title, expandButton, sectionIndex);
                    };

                var titleLabel = new TextLabel(title);
                headerBox.PackStart(titleLabel);

                var sectionRow = new List<Widget>();
                sectionRow.Add(new GridCell(headerBox, 0, GridCell.CellAlignment.Start, -1, 5));

                sectionRow.Add(new GridCell(sectionCheckBoxes[0], 0, GridCell.CellAlignment.Center, CheckColumnWidth, 5));

                sectionRow.Add(new GridCell(sectionCheckBoxes[1], 0, GridCell.CellAlignment.Center, CheckColumnWidth, 5));

                sectionRow.Add(new GridCell(sectionCheckBoxes[2], 0, GridCell.CellAlignment.Center, CheckColumnWidth, 5));

                // A section with exactly one item starts expanded; any larger section starts
                // collapsed.
                expandedSections.Add(title, items.Count == 1);

                var section = new TreeNode<List<Widget>>(sectionRow);

                sections.Add(section);

                expandButton.Image = expandedSections[title]
                    ? expandedImage
                    : collapsedImage;

                foreach (var item in items)
                {
                    var itemCheckBoxes = new CheckBoxGroup(3, defaultSelection).CheckBoxes;

                    if (!allowSecondOption)
                    {
                        HideCheckBox(itemCheckBoxes[1]);
                    }

                    // The trailing TextLabel keeps the item Guid as text so CollectSelection can
                    // parse it back. The name cell is indented by NameIndent (20) under its
                    // section title.
                    var itemRow = new List<Widget>()
                        {
                            new GridCell(new TextLabel(item.Value), NameIndent, GridCell.CellAlignment.Start, -1, 5),
                            new GridCell(itemCheckBoxes[0], 0, GridCell.CellAlignment.Center, -1, 5),
                            new GridCell(itemCheckBoxes[1], 0, GridCell.CellAlignment.Center, -1, 5),
                            new GridCell(itemCheckBoxes[2], 0, GridCell.CellAlignment.Center, -1, 5),
                            new TextLabel(item.Key.ToString())
                        };

                    section.Children.Add(new TreeNode<List<Widget>>(itemRow));
                }
            }
        }

        /// <summary>
        /// Expands or collapses a section.
        /// </summary>
        /// <param name="title">Section title.</param>
        /// <param name="toggleButton">Button showing the section state.</param>
        /// <param name="sectionIndex">Index of the section.</param>
        void ToggleSection(String title, ImageButton toggleButton, Int32 sectionIndex)
        {
            // The flag is flipped first, so the image and the check below see the new state.
            expandedSections[title] = !expandedSections[title];

            toggleButton.Image = expandedSections[title] ? expandedImage : collapsedImage;

            // On collapse, the section check boxes shown again are set to summarize the item rows'
            // current choices.
            if (!expandedSections[title])
            {
                var columns = GetCheckedColumns(sectionIndex);

                ApplySelectionToSection(sectionIndex, columns, false);
            }

            UpdateList();
        }

        /// <summary>
        /// Makes the box invisible and disabled while it keeps its cell and place in the layout.
        /// </summary>
        void HideCheckBox(TriStateCheckBox excludeCell)
        {
            excludeCell.Opacity = 0;
            excludeCell.Sensitive = false;
        }

        void CollectSelection(Dictionary<Guid, ProjectItemMode> target, TreeNode<List<Widget>> section, Boolean allowSecondOption)
        {
            // Each item contributes at most one entry: the first Checked column in the order 1, 2,
            // 3 wins. For example, a row with columns 1 and 3 checked is added as FirstOption
            // only. Dictionary.Add throws if the same Guid already exists in target.
            for (var index = 0; index < section.Children.Count; index++)
            {
                var row = section.Children[index].Value;

                for (var column = 1; column < 4; column++)
                {
                    var found = false;
                    switch (column)
                    {
                        case 1:
                            if (((TriStateCheckBox)((GridCell)row[1]).Content).State == CheckState.Checked)
                            {
                                target.Add(Guid.Parse(((Label)row[4]).Text), ProjectItemMode.FirstOption);
                                found = true;
                            }

                            break;
                        case 2:
                            // With allowSecondOption false, a Checked second box is ignored and
                            // the scan moves on to column 3.
                            if (allowSecondOption && ((TriStateCheckBox)((GridCell)row[2]).Content).State == CheckState.Checked)
                            {
                                target.Add(Guid.Parse(((Label)row[4]).Text), ProjectItemMode.SecondOption);
                                found = true;
                            }

                            break;
                        case 3:
                            if (((TriStateCheckBox)((GridCell)row[3]).Content).State == CheckState.Checked)
                            {
                                target.Add(Guid.Parse(((Label)row[4]).Text), ProjectItemMode.ThirdOption);
                                found = true;
                            }

                            break;
                        default:
                            // Logs the loop column value when it falls outside 1 to 3.
                            Logger.Error(StringFormatter.Format(Decode("×çõïîÀÏÇß¥è¬¹±\u0091\u0086\u009CÙhfkse\u001E\u000BI\t=", "\u0006\u0018xë§JµÓ"), new object[] { column }), 463);
                            break;
                    }

                    if (found)
                    {
                        break;
                    }
                }
            }
        }
    }
}
