using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.UI.Controls;
using WelreLio.Utilities;
using WelreLio.Utilities.Logging;

namespace WelreLio.UI
{
    public partial class TagEditor : DialogWindow
    {
        #region constructor TagEditor

        public TagEditor(TagCatalog catalog)
        {
            Resizable = true;

            mainBox = new();

            // Construct the window
            Title = titleText;

            // Explication vertical box.
            explanationLabel = new TextLabel(explanationText) { MarginBottom = DefaultMargin };
            mainBox.PackStart(explanationLabel);

            // Initialize the dictionary that contains whether or not a group is expanded.
            expandedGroups = new Dictionary<string, bool>();

            // Initialize the list that contains the widget of each tag of the internal vbox
            groups = new List<TreeNode<List<Xwt.Widget>>>();

            // Load the ressources
            expandedIcon = ImageLoader.LoadSvg(ExpandedIconPath, true);
            collapsedIcon = ImageLoader.LoadSvg(CollapsedIconPath, true);

            // Init the table that contains the title of the window and the buttons.
            headerTable.DefaultRowSpacing = 0;
            headerTable.DefaultColumnSpacing = 0;

            // Name header.
            nameHeaderCell = new GridCell(new TextLabel(nameHeaderText), 0, GridCell.CellAlignment.Start, -1, 5) { BackgroundColor = HeaderColor };
            nameHeaderCell.LeftPadding = 15;
            headerTable.Add(nameHeaderCell, 0, 0, 1, 1, true);

            // Visibility +.
            GridCell cell =
                new(new TextLabel(showHeaderText), 0, GridCell.CellAlignment.Center, HeaderColumnWidth, 5) { BackgroundColor = HeaderColor };
            cell.LeftPadding = 14;
            headerTable.Add(cell, 1, 0, 1, 1);

            // Visibility -.
            cell = new(new TextLabel(hideHeaderText), 0, GridCell.CellAlignment.Center, HeaderColumnWidth, 5) { BackgroundColor = HeaderColor };
            cell.LeftPadding = 14;
            headerTable.Add(cell, 2, 0, 1, 1);

            // Behavior.
            cell = new(new TextLabel(behaviorHeaderText), 0, GridCell.CellAlignment.Center, HeaderColumnWidth, 5) { BackgroundColor = HeaderColor };
            cell.LeftPadding = 14;
            headerTable.Add(cell, 3, 0, 1, 1);

            // Empty last column.
            cell = new(null, 0, GridCell.CellAlignment.Start, CollapsedColumnWidth, 5);
            cell.LeftPadding = 8;
            headerTable.Add(cell, 4, 0, 1, 1);

            // Add the groups of tags:
            AddGroup(catalog.StoreTags, storeText, true, 1);                         // Store
            AddGroup(catalog.TypeTags, typesText, true, 2);                          // Types
            AddGroup(catalog.Tags, tagsText, true, 2);                               // Tags
            AddGroup(catalog.StandardExtendedTags, standardExtendedText, false, 0);  // Standard extended
            AddGroup(catalog.CoreTags, coreText, false, 0);                          // Core
            AddGroup(catalog.ThingTags, thingsText, true, 1);                        // Things
            AddGroup(catalog.NotSupportedTags, notSupportedText, false, 0);          // Not supported

            // The table that contains the columns.
            contentTable.DefaultColumnSpacing = 0;
            contentTable.DefaultRowSpacing = 0;

            // Vertical scrollbar only.
            scrollView = new ThemedScrollView();
            scrollView.Margin = 1;
            scrollView.MarginTop = 0;
            scrollView.Content = contentTable;
            scrollView.HorizontalScrollPolicy = Xwt.ScrollPolicy.Never;
            scrollView.VerticalScrollPolicy = Xwt.ScrollPolicy.Always;

            // The main vbox contains the title of the tagEditor and the content.
            mainBox.Spacing = 0;

            contentBox = new();
            contentBox.Spacing = 0;
            contentBox.BackgroundColor = ContentColor;

            contentBox.PackStart(scrollView);
            mainBox.PackStart(headerTable);
            mainBox.PackStart(contentBox);

            mainBox.MinWidth = WindowWidth;
            Content = mainBox;

            // Apply the choices when the dialog is accepted.
            SetAcceptAction(ApplyChanges);
            AddButtons();

            // When the size of the box changes. So, when you adjust the height of the window.
            BoundsChanged += (sender, e) =>
            {
                SyncColumnWidths();
            };

            RefreshTable();

            SyncColumnWidths();
        }

        #endregion
        #region private static fields

        private static readonly ILogger Logger = LogManager.GetLogger("");

        #endregion
    }
}
