/*
 * Builds a resizable dialog that lists profiles grouped in up to seven categories, each profile
 * row holding three selectable toggles, and records the user's choice for export. The constructor
 * fills `rows` through `AddCategory`, with one tree node per non-empty category whose children are
 * the profile rows. It then calls `RefreshTable`, which rebuilds `bodyTable` from `rows` and the
 * `expandedRows` flags, recolours the rows and resizes the window. Clicks on a category toggle
 * flip the same column in every profile of that category. Collapsing a category folds the profile
 * choices back into its own toggles. Confirming runs `ExportSelection`, which reads the profile
 * toggles into `Result` and closes the window.
 */
namespace WelreLio.Comparison
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio.Common;
    using WelreLio.Common.Logging;
    using WelreLio.Core;
    using Xwt;

    /// <summary>
    /// Dialog whose `Result` stays null until the confirm button runs `ExportSelection`.
    /// </summary>
    public class ProfileComparisonWindow : DialogWindow
    {
        private const int CellTopSpacing = 4;
        /// <summary>
        /// Applied as `mainLayout.MinWidth`, so the window cannot shrink below this width.
        /// </summary>
        private const int MinimumWidth = 347;
        /// <summary>
        /// Width of the three toggle columns in the header and in category rows; profile-row toggle
        /// cells request -1 instead.
        /// </summary>
        private const int ColumnWidth = 52;
        /// <summary>
        /// Indent passed to the name cell of each profile row, so profiles sit to the right of
        /// their category's name.
        /// </summary>
        private const double ProfileIndent = 20.0;
        /// <summary>
        /// Upper bound for the scroll view height in `UpdateWindowHeight`; taller tables scroll
        /// instead of growing the window.
        /// </summary>
        private const int MaximumHeight = 520;

        private VBox mainLayout;
        private VBox tableContainer;
        private Label headerLabel;
        private TableCells.Cell nameHeaderCell;
        private ScrollView tableScrollView;
        /// <summary>
        /// One node per non-empty category; its `Value` holds four cells (name, three toggles) and
        /// each child holds five widgets for one profile (four cells plus a label with the
        /// profile's Guid).
        /// </summary>
        private List<TreeNode<List<Widget>>> rows;
        private Table headerTable = new Table();
        private Table bodyTable = new Table();
        /// <summary>
        /// Expanded flag for each category, keyed by the category's display text, which is also
        /// read back from the row's label.
        /// </summary>
        private Dictionary<string, bool> expandedRows;
        private Xwt.Drawing.Image expandedImage;
        private Xwt.Drawing.Image collapsedImage;
        /// <summary>
        /// Profiles chosen on confirm; `Cancel` sets it back to null.
        /// </summary>
        public ComparisonExport.Selection Result { get; private set; }

        // Proprietà per usare un frame più compatto quando si usano lingue con parole più lunghe, come il tedesco
        private int LastColumnWidth
        {
            get
            {
                // The last header column requests 1 pixel with long-word languages and 18
                // otherwise.
                return LanguageSettings.UsesLongWords ?
                    1 :
                    18;
            }
        }

        /// <summary>
        /// Each text is looked up through `Localizer` from a key produced by `DecodeString` when
        /// the window is created. The category names also identify rows: `expandedRows`,
        /// `RefreshTable` and `ExportSelection` all match rows by comparing label text against
        /// these strings.
        /// </summary>
        private string windowTitle = Localizer.GetText(DecodeString("t^_)#4t1\t\u001C\u0002\u0018ÇäüÿÌÎÍÁ\u0092\u0097£¥´º", ""), 0, false);
        private string headerText = Localizer.GetText(DecodeString("¸mj~vG\t~TO7/\u001271\0\u0001\u001D\u0018ö§ØòÿÁÉÁ", "×åÔj-ì"), 0, false);
        private string firstCategoryName = Localizer.GetText(DecodeString("+\u001F\u001Cèäõ·ðÆÝÁÙ\u0080¥¿¾³\u008F\u008E\u0080ÕWb~mxNYG", "\u00178ºe\nÞdgf\u008E,ÍÇ\u008D"), 0, false);
        private string secondCategoryName = Localizer.GetText(DecodeString("", ""), 0, false);
        private string thirdCategoryName = Localizer.GetText(DecodeString("¯\u009B\u0098mgh8MEXF\\\u0003( 30\n\t\u0005V+çêç", "Ww¨tzÚJ\u0005f"), 0, false);
        private string fourthCategoryName = Localizer.GetText(DecodeString("[OLXT%g\06-\u0011\t0\u0015ïîãÿþÐ\u0085þÐ®¬½", ""), 0, false);
        private string fifthCategoryName = Localizer.GetText(DecodeString("ÅáîúòÃ\u0085âØ³³«\u0096³\u008D\u008C\u009D\u0091cs YuMAeAO#>", "Å\u008BjÅMÂl"), 0, false);
        private string sixthCategoryName = Localizer.GetText(DecodeString("çÃÐÔÐ¡ã\u0084º\u0091\u009D\u0095´\u0091hkxrA]\u001EqQ7+<.\u0015\r\u0001\"\u0015ëþõñÔÔ", "àü«\u001A$.\u008A"), 0, false);
        private string seventhCategoryName = Localizer.GetText(DecodeString("ÔþÿÉÃÔ\u0094\u0091©¼¢¸§\u0084\u009C\u009Fmalb3bD@^/3:02/\u0003\u001F\u0013\u000C", "\u0099dHJÝ6\u0019mÍ¥\u0019Ói"), 0, false);
        private string nameColumnTitle = Localizer.GetText(DecodeString("", ""), 0, false);
        private string firstColumnTitle = Localizer.GetText(DecodeString("ßËÈÜØÙë\u009C²©\u0095\u008D¬\u0099\u0093c`zyU\u0006}SM(*1<", "zj°\u0006bT\u0093.LË"), 0, false);
        private string secondColumnTitle = Localizer.GetText(DecodeString("ØÊËÝ×Øè\u009Dµ¨\u0096\u008C³\u0098\u0090`a}xV\u0007sXN<", ""), 0, false);
        private string thirdColumnTitle = Localizer.GetText(DecodeString("", "ÈA.\r¨3"), 0, false);

        /// <summary>
        /// Order matters here: `AddCategory` fills `rows` before `RefreshTable` places anything,
        /// and `RefreshTable` must run after `tableScrollView` exists because it reassigns the
        /// scroll view's content.
        /// </summary>
        public ProfileComparisonWindow(ComparisonData data)
        {
            // CONSTRUCTOR ---------------------------------------------------------------------------------------------

            // Impostiamo proprietà statiche
            Resizable = true;

            // Layout principale verticale
            mainLayout = new VBox();

            Title = windowTitle;

            // --------------------------------------------------------
            // INTESTAZIONE
            // --------------------------------------------------------

            // Aggiungiamo etichetta intestazione
            headerLabel =
                new TextLabel(headerText);

            headerLabel.MarginBottom =
                HeaderMarginBottom;

            mainLayout.
                PackStart(headerLabel);

            //Inizializza settings della tabella di confronto
            expandedRows = new Dictionary<string, bool>();
            // Row index inside this list is captured by the click handlers built in `AddCategory`,
            // so entries must only ever be appended.
            rows = new List<TreeNode<List<Widget>>>();

            //Inizializzo le immagine che saranno utilizzate nella tabella di confronto
            expandedImage =
                ImageLoader.Load(expandedIconPath, true);

            collapsedImage =
                ImageLoader.Load(collapsedIconPath, true);

            // --------------------------------------------------------
            // INTESTAZIONE TABELLA DI CONFRONTO
            // --------------------------------------------------
            headerTable.DefaultRowSpacing = 0.0;
            headerTable.DefaultColumnSpacing = 0.0;

            // Aggiungiamo tabella di confronto vera e propria
            nameHeaderCell =
                new TableCells.Cell(
                    new TextLabel(nameColumnTitle), 0.0,
                        TableCells.Cell.CellAlignment.Left,
                        -1, 5.0)
                            { BackgroundColor = headerBackgroundColor };

            // The name header uses 15 while the toggle headers use 14.
            nameHeaderCell.TopSpacing =
                15;

            // Aggiungiamo celle testate tabella
            headerTable.Add(nameHeaderCell, 0, 0, 1, 1, true);

            TableCells.Cell headerCell =
                new TableCells.Cell(
                    new TextLabel(firstColumnTitle), 0.0,
                        TableCells.Cell.CellAlignment.Center,
                        ColumnWidth, 5.0)
                            { BackgroundColor = headerBackgroundColor };

            headerCell.TopSpacing = 14;

            headerTable.Add(headerCell, 1, 0);

            headerCell =
                new TableCells.Cell(
                    new TextLabel(secondColumnTitle), 0.0,
                        TableCells.Cell.CellAlignment.Center,
                        ColumnWidth, 5.0)
                            { BackgroundColor = headerBackgroundColor };

            headerCell.TopSpacing = 14;

            headerTable.Add(headerCell, 2, 0);

            headerCell =
                new TableCells.Cell(
                    new TextLabel(thirdColumnTitle), 0.0,
                        TableCells.Cell.CellAlignment.Center,
                        ColumnWidth, 5.0)
                            { BackgroundColor = headerBackgroundColor };

            headerCell.TopSpacing = 14;

            headerTable.Add(headerCell, 3, 0);

            // Header cell with no content and `LastColumnWidth` width, placed after the three
            // titled columns.
            headerCell = new TableCells.Cell(null, 0.0,
                    TableCells.Cell.CellAlignment.Left,
                        LastColumnWidth, 5.0);

            // Attenzione, uso topSpacing per avere un comportamento diverso sull'ultima cella (distanza minore
            // rispetto alle celle centrali)
            headerCell.TopSpacing = 8;

            headerTable.Add(headerCell, 4, 0);

            // Creiamo tabella di confronto effettiva
            AddCategory(data.FirstCategory, firstCategoryName, true,
                1);

            AddCategory(data.SecondCategory, secondCategoryName, true,
                    2);

            AddCategory(data.ThirdCategory, thirdCategoryName, true,
                    2);

            AddCategory(data.FourthCategory, fourthCategoryName, false,
                0);

            AddCategory(data.FifthCategory, fifthCategoryName, false,
                0);

            AddCategory(data.SixthCategory, sixthCategoryName, true,
                1);

            AddCategory(data.SeventhCategory, seventhCategoryName, false,
                0);

            // --------------------------------------------------------
            // TABELLA DI CONFRONTO
            // --------------------------------------------------------

            // Aggiungiamo layout tabella di confronto
            bodyTable.DefaultColumnSpacing = 0;
            bodyTable.DefaultRowSpacing = 0;

            // Inseriamo in uno ScrollView la tabella di confronto per renderne facilmente fruibile il contenuto
            tableScrollView = new TableScrollView
            {
                Margin = 1,
                MarginTop = 0,
                Content = bodyTable,
                HorizontalScrollPolicy = Xwt.ScrollPolicy.Never,
                VerticalScrollPolicy = Xwt.ScrollPolicy.Always
            };

            mainLayout.Spacing = 0;

            tableContainer = new VBox();

            tableContainer.Spacing = 0;
            tableContainer.BackgroundColor = tableBackgroundColor;

            // Aggiungi barra scorrevole
            tableContainer.PackStart(tableScrollView);

            // The header table sits outside the scroll view, so the column titles stay visible
            // while the body scrolls.
            mainLayout.PackStart(headerTable);
            mainLayout.PackStart(tableContainer);

            // Impostiamo dimensioni minime 
            mainLayout.MinWidth = MinimumWidth;

            Content = mainLayout;

            // The confirm button runs `ExportSelection`, which fills `Result` and closes the
            // window.
            AddConfirmButton(ExportSelection);
            FinishLayout();
            // Resizing can change the name header's width, so the profile name cells are re-synced
            // on every bounds change.
            BoundsChanged += (sender, args) =>
        {
            UpdateProfileColumnWidths();
        };
            // First placement of all rows; categories with exactly one profile start expanded.
            RefreshTable();
            UpdateProfileColumnWidths();
        }

        /// <summary>
        /// Copies the name header cell's `WidthRequest` onto the name cell of every profile row, so
        /// indented profile names line up with the header's first column. Category name cells are
        /// not touched.
        /// </summary>
        private void UpdateProfileColumnWidths()
        {
            foreach (var row in rows)
            {
                foreach (var profile in row.Children)
                {
                    profile.Value[0].WidthRequest =
                            nameHeaderCell.WidthRequest;
                }
            }
        }
        /// <summary>
        /// Rebuilds the body table from scratch on each call. Each category row goes on its own
        /// line, followed by its profile rows when expanded. The category's own toggles are hidden
        /// while expanded and shown while collapsed. Cells are then recoloured by line parity, and
        /// the height and name widths are updated.
        /// </summary>
        private void RefreshTable()
        {
            tableScrollView.Content = new Table();
            tableScrollView.Content = bodyTable;

            bodyTable.Clear();

            int rowPosition = 1;
            for (int rowIndex = 0; rowIndex < rows.Count; rowIndex++)
            {
                var firstCell = (TableCells.Cell)rows[rowIndex].Value[0];

                // Reads the category name from the second child of the name cell's `HBox`, which
                // is the label packed after the expand button in `AddCategory`.
                var categoryName = ((Label)((Xwt.HBox)firstCell.InnerWidget).Children.ToList()[1]).Text;

                var isExpanded = expandedRows[categoryName];

                bodyTable.Add(rows[rowIndex].Value[0],
                    0, rowPosition, 1, 1, true);

                var cells = rows[rowIndex].Value;

                // Columns 1 to 3 are the category's three toggle cells; the name cell was placed
                // in column 0 above with expand enabled.
                for (int column = 1; column < 4; column++)
                {
                    bodyTable.Add(cells[column],
                        column, rowPosition);

                    var cellContent = ((TableCells.Cell)cells[column]).InnerWidget;
                    if (cellContent != null)
                    {
                        // An expanded category shows its choices on the profile rows, so its
                        // summary toggles are hidden; collapsed, they are shown again.
                        if (isExpanded)
                        {
                            cellContent.Hide();
                        }
                        else
                        {
                            cellContent.Show();
                        }
                    }
                }

                rowPosition++;

                // Se la riga corrente è esplosa, inseriamo le righe associate ai profili
                if (isExpanded)
                {
                    // Only indices 0 to 3 are placed, so the fifth widget (the Guid label) never
                    // appears in the table.
                    for (int profileIndex = 0; profileIndex < rows[rowIndex].Children.Count; profileIndex++)
                    {
                        var profileCells = rows[rowIndex].Children[profileIndex].Value;

                        for (int column = 0; column < 4; column++)
                        {
                            if (profileCells[column] != null)
                            {
                                var profileCell = profileCells[column];
                                if (column == 0)
                                {
                                    bodyTable.Add(profileCell, column, rowPosition);
                                }
                                else
                                {
                                    bodyTable.Add(profileCell, column, rowPosition);
                                }

                            }
                        }

                        rowPosition++;
                    }
                }
            }

            // Aggiungiamo sfondo ad ogni piazzamento nella tabella (riga o entry)
            var placements =
                bodyTable.Placements.ToList();

            for (int placementIndex = 0; placementIndex < placements.Count;
                placementIndex++)
            {
                TablePlacement placement =
                    placements[placementIndex];

                // Sono sull'intestazione  (skippo)
                if (placement.Top != 0)
                {
                    TableCells.Cell cell =
                           (TableCells.Cell)placement.Child;

                    cell.TopSpacing = 0;

                    // Columns 0 to 3 get 4 pixels of top spacing after the reset to 0.
                    if (placement.Left <= 3)
                    {
                        cell.TopSpacing += 4;
                    }

                    if (placement.Top % 2 == 0)
                    {
                        cell.BackgroundColor = evenRowColor;
                    }
                    else
                    {
                        cell.BackgroundColor = oddRowColor;
                    }
                }

            }

            // The height is measured only after the rows are placed, so it reflects the current
            // expanded state.
            UpdateWindowHeight();
            UpdateProfileColumnWidths();
        }

        /// <summary>
        /// Builds a fresh `Result` on each confirm. Categories one, two, three and six feed
        /// `PrimaryProfiles` with all three columns. Categories four, five and seven feed
        /// `SecondaryProfiles` with the second column skipped. Rows are recognised by comparing
        /// their label text with the category name fields.
        /// </summary>
        private void ExportSelection()
        {
            // Ottieni elenco profili da esportare
            Result = new ComparisonExport.Selection();

            // Esportiamo i profili cliccati
            foreach (var row in rows)
            {
                string categoryName = ((Label)((Xwt.HBox)((TableCells.Cell)row.Value[0]).InnerWidget).Children.ToArray()[1]).Text;
                if (categoryName == firstCategoryName ||
                    categoryName == secondCategoryName ||
                    categoryName == thirdCategoryName ||
                    categoryName == sixthCategoryName)
                {
                    CollectSelectedProfiles(Result.PrimaryProfiles, row, true);
                }
                else if (categoryName == fourthCategoryName ||
                    categoryName == fifthCategoryName ||
                    categoryName == seventhCategoryName)
                {
                    CollectSelectedProfiles(Result.SecondaryProfiles, row, false);
                }
            }

            Close();
        }

        /// <summary>
        /// XORs each character with a value built from a seed and the character's position, then
        /// returns the resulting string.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            // The seed is the sum of the key's first four characters, cast to `char`, so the sum
            // wraps modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            return new string(chars);

        }

        /// <summary>
        /// Clears any previous result so callers see null, then closes without exporting.
        /// </summary>
        private void Cancel()
        {
            Result = null;
            Close();
        }
        /// <summary>
        /// Imposta altezza del popup
        /// </summary>
        private void UpdateWindowHeight()
        {
            // Caps the table's preferred height at `MaximumHeight`. For example, a preferred
            // height of 700 becomes 520, while 300 stays 300.
            var height = Math.Min(
                bodyTable.Surface.GetPreferredSize(false).Height, MaximumHeight);

            // A negative measured height leaves the previous height request in place.
            tableScrollView.HeightRequest =
                height >= 0 ?
                height : tableScrollView.HeightRequest;

            // The window height follows the main layout's height request after the scroll view has
            // been resized.
            Height = mainLayout.HeightRequest;

        }

        /// <summary>
        /// Runs when a category toggle is clicked: calls `Toggle` on the toggle in the same column
        /// of every profile in that category. Profile cells store toggles at `column + 1`, after
        /// the name cell.
        /// </summary>
        private void ToggleProfileColumn(int rowIndex, int column)
        {
            var row =
                rows[rowIndex];

            foreach (var profile in row.Children)
            {
                ((ProfileToggle)((TableCells.Cell)profile.Value[column + 1]).InnerWidget).Toggle();
            }
        }

        // Restituisce la lista di indici dei profili selezionati
        private List<ProfileColumn> GetSelectedColumns(int rowIndex)
        {
            // Collects, in order of first appearance, the distinct columns chosen across the
            // category's profiles. For example, profile A choosing column 0 and profile B choosing
            // column 2 yields [0, 2].
            var selectedColumns = new List<ProfileColumn>();
            var row =
                rows[rowIndex];

            foreach (var profile in row.Children)
            {
                var profileCells = profile.Value;
                // Only the first column whose toggle is `Yes` counts for each profile; the `break`
                // below then moves on to the next profile.
                for (int column = 0; column < 3; column++)
                {
                    if (((ProfileToggle)((TableCells.Cell)profileCells[column + 1]).InnerWidget).State == ToggleState.Yes)
                    {
                        if (!selectedColumns.Contains((ProfileColumn)column))
                        {
                            selectedColumns.Add((ProfileColumn)column);
                        }

                        // Three distinct columns is the most possible, so the scan stops as soon
                        // as it is reached.
                        if (selectedColumns.Count >= 3)
                        {
                            return selectedColumns;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            return selectedColumns;
        }

        // Cambia il valore della proprietà Valore delle celle di un aziendale espanso in profilo
        private void ApplySelectionToRow(int rowIndex, List<ProfileColumn> selectedColumns, bool refresh = false)
        {
            // Writes a summary of the profile choices into the category row's own toggles, stored
            // at `cells[column + 1]`.
            var cells =
                rows[rowIndex].Value;

            // Se è stato selezionato solo 1 profilo, allora le celle del profilo non selezionato vengono impostate a No
            if (selectedColumns.Count == 1)
            {
                // Example: [2] sets the third toggle to `Yes` and the other two to `No`.
                for (int column = 0; column < 3; column++)
                {
                    var toggle = (ProfileToggle)((TableCells.Cell)cells[column + 1]).InnerWidget;
                    if (column == (int)selectedColumns[0])
                    {
                        toggle.State = ToggleState.Yes;
                    }
                    else
                    {
                        toggle.State = ToggleState.No;
                    }
                }
            }
            else
            {
                // Example: with [0, 2], the first and third toggles become `Maybe` and the second
                // `No`. An empty list sets all three to `No`.
                for (int column = 0; column < 3; column++)
                {
                    var toggle = (ProfileToggle)((TableCells.Cell)cells[column + 1]).InnerWidget;
                    if (selectedColumns.Contains((ProfileColumn)column))
                    {
                        toggle.State = ToggleState.Maybe;
                    }
                    else
                    {
                        toggle.State = ToggleState.No;
                    }
                }
            }
        }

        // Aggiunge ed inizializza le proprietà visuali (sfondo, icona e link clic), dell'elenco di caselle selezionabili nel paragone
        private void AddCategory(Dictionary<Guid, string> profiles, string categoryName, bool allColumnsEnabled, int defaultSelection)
        {

            // An empty dictionary adds no row and no `expandedRows` entry, so that category is
            // absent from the table and from the export.
            if (profiles.Count > 0)
            {
                //Imposta icone righe in tabella per le aziende
                var toggles = new ToggleGroup(3, defaultSelection).Toggles;

                // When the second column is disabled, its toggle is made invisible and inert on
                // the category row and on each profile row.
                if (!allColumnsEnabled)
                {
                    HideToggle(toggles[1]);
                }

                // The index this row will have in `rows`, captured by the click handlers below so
                // they act on this category later.
                var rowIndex = rows.Count;

                // Each enabled category toggle gets a handler that flips its column on all
                // profiles of the category.
                for (var toggleIndex = 0; toggleIndex < toggles.Count; toggleIndex++)
                {
                    switch (toggleIndex)
                    {
                        case 0:
                            toggles[toggleIndex].Clicked += (sender, args) =>
                                {
                                    ToggleProfileColumn(rowIndex, 0);
                                };
                            break;
                        case 1:
                            if (!allColumnsEnabled)
                            {
                                // `continue` skips the handler for the disabled second column and
                                // moves on to the next toggle.
                                continue;
                            }

                            toggles[toggleIndex].Clicked += (sender, args) =>
                                {
                                    ToggleProfileColumn(rowIndex, 1);
                                };
                            break;
                        case 2:
                            toggles[toggleIndex].Clicked += (sender, args) =>
                                {
                                    ToggleProfileColumn(rowIndex, 2);
                                };

                            break;
                    }
                }

                var buttonBox = new HBox();

                // The expand button starts with the collapsed image and is corrected once the
                // initial expanded state is known.
                var expandButton =
                    new ImageButton(collapsedImage, ButtonStyle.AlwaysBorderless);
                buttonBox.PackStart(expandButton);

                expandButton.Clicked +=
                    (sender, args) =>
                    {
                        ToggleRowExpansion(categoryName, expandButton,
                            rowIndex);
                    };

                var nameLabel =
                    new TextLabel(categoryName);

                // The label must stay the second child of `buttonBox`; `RefreshTable` and
                // `ExportSelection` read the category name from that position.
                buttonBox.PackStart(nameLabel);

                var cells = new List<Widget>();

                cells.Add(new TableCells.Cell(
                    buttonBox, 0.0,
                        TableCells.Cell.CellAlignment.Left,
                        -1, 5.0));
                cells.Add(new TableCells.Cell(
                    toggles[0], 0.0,
                        TableCells.Cell.CellAlignment.Center,
                        ColumnWidth, 5.0));
                cells.Add(new TableCells.Cell(
                    toggles[1], 0.0,
                        TableCells.Cell.CellAlignment.Center,
                        ColumnWidth, 5.0));
                cells.Add(new TableCells.Cell(
                    toggles[2], 0.0,
                        TableCells.Cell.CellAlignment.Center,
                        ColumnWidth, 5.0));

                // A category starts expanded only when it has exactly one profile. Names must be
                // distinct, because `Dictionary.Add` throws on a repeated key.
                expandedRows.Add(categoryName,
                    profiles.Count == 1);

                var categoryRow =
                    new TreeNode<List<Widget>>(cells);

                rows.Add(categoryRow);

                // Sets the icon to match the initial expanded state.
                expandButton.Image = expandedRows[categoryName] ? expandedImage : collapsedImage;

                foreach (var profile in profiles)
                {
                    var profileToggles = new ToggleGroup(3, defaultSelection).Toggles;
                    // Profile rows get the same hidden second toggle when the second column is
                    // disabled.
                    if (!allColumnsEnabled)
                    {
                        HideToggle(profileToggles[1]);
                    }

                    var profileCells = new List<Widget>()
                    {
                        new TableCells.Cell(
                            new TextLabel(profile.Value),
                            ProfileIndent, TableCells.Cell.CellAlignment.Left, -1, 5.0),
                        new TableCells.Cell(profileToggles[0], 0.0, TableCells.Cell.CellAlignment.Center, -1, 5.0),
                        new TableCells.Cell(profileToggles[1], 0.0, TableCells.Cell.CellAlignment.Center, -1, 5.0),
                        new TableCells.Cell(profileToggles[2], 0.0, TableCells.Cell.CellAlignment.Center, -1, 5.0),
                        new TextLabel(profile.Key.ToString())
                    };

                    // The fifth widget carries the profile's Guid as text. It is never placed in
                    // the table, and `CollectSelectedProfiles` parses it back on export.
                    categoryRow.Children.Add(new TreeNode<List<Widget>>(profileCells));
                }
            }
        }

        /// <summary>
        /// Flips the category's expanded flag and its icon. On collapse, it summarises the profile
        /// choices into the category toggles through `GetSelectedColumns` and
        /// `ApplySelectionToRow`. Expanding does not recompute anything. The table is rebuilt in
        /// both cases.
        /// </summary>
        private void ToggleRowExpansion(string categoryName, ImageButton expandButton, int rowIndex)
        {
            expandedRows[categoryName] =
                        !expandedRows[categoryName];

            expandButton.Image =
                expandedRows[categoryName] ?
                expandedImage :
                collapsedImage;

            // Se stiamo collassando la riga dell'azienda...
            if (!expandedRows[categoryName])
            {
                // ...prendiamo in considerazione gli eventuali click che erano stati fatti nelle righe del profilo,
                // per ricalcolare i match
                var selectedColumns = GetSelectedColumns(rowIndex);

                ApplySelectionToRow(rowIndex, selectedColumns, false);
            }

            // Aggiorno la vista
            RefreshTable();
        }

        /// <summary>
        /// The toggle stays in the layout but is fully transparent and ignores input.
        /// </summary>
        private void HideToggle(ProfileToggle toggle)
        {
            toggle.Opacity = 0;
            toggle.Sensitive = false;
        }

        /// <summary>
        /// For each profile, adds its Guid with the kind of its first `Yes` column in the order
        /// first, second, third, then stops checking that profile. The second column counts only
        /// when `includeSecondColumn` is true. Adding uses `Dictionary.Add`, which throws if the
        /// same Guid is already present.
        /// </summary>
        private void CollectSelectedProfiles(Dictionary<Guid, ProfileExport.Kind> selectedProfiles, TreeNode<List<Widget>> row, bool includeSecondColumn)
        {
            for (int i = 0; i < row.Children.Count; i++)
            {
                var profileCells =
                    row.Children[i].Value;

                // Columns 1 to 3 are the profile's toggle cells; index 0 is the name and index 4
                // the Guid label.
                for (int column = 1; column < 4; column++)
                {
                    bool found = false;

                    switch (column)
                    {
                        case 1:
                            if (((ProfileToggle)((TableCells.Cell)profileCells[1]).InnerWidget).State == ToggleState.Yes)
                            {
                                // The Guid text was written with `Guid.ToString()` in
                                // `AddCategory`, so `Guid.Parse` reads it back.
                                selectedProfiles.Add(Guid.Parse(((Label)profileCells[4]).Text), ProfileExport.Kind.First);
                                found = true;
                            }
                            break;
                        case 2:
                            if (includeSecondColumn && (((ProfileToggle)((TableCells.Cell)profileCells[2]).InnerWidget).State == ToggleState.Yes))
                            {
                                selectedProfiles.Add(Guid.Parse(((Label)profileCells[4]).Text), ProfileExport.Kind.Second);
                                found = true;
                            }
                            break;
                        case 3:
                            if (((ProfileToggle)((TableCells.Cell)profileCells[3]).InnerWidget).State == ToggleState.Yes)
                            {
                                selectedProfiles.Add(Guid.Parse(((Label)profileCells[4]).Text), ProfileExport.Kind.Third);
                                found = true;
                            }
                            break;
                        default:
                            logger.Error(LogFormatter.Format(DecodeString("ÿßÝÇ¶¨·¯\u0087\u008DÐ\u0094\u0091jxyu\u0002@^S[=vs!Q\u0015", "\u0004ó'\u008BµWúLÌCó"), new object[] { column }), 472);
                            break;
                    }
                    // At most one kind is recorded per profile.
                    if (found)
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Static fields are initialised in text order before any instance exists, so the instance
        /// field initialisers above can already call `DecodeString`.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetLogger(DecodeString("¯koSj~OC\u001A\u007F':;#1\u0015B#\u001BòüêÕòÊÍÞÐ£³\u008A¼½\u008F\u0085\u0096", "VVcë\u008ER\u0085/ÙmW"));

        /// <summary>
        /// Image paths are loaded through `ImageLoader` in the constructor for the expanded and
        /// collapsed states of the category expand buttons.
        /// </summary>
        private static readonly string expandedIconPath = DecodeString("", "&,R·cM");
        private static readonly string collapsedIconPath = DecodeString("¶\u0081\u0095µ\u008Cgdz5fLC\\J*<}\u0013\u000C\t\u0008\u0013\u000EªÉçíÔÈÀÆ\u0092\u0086²¡¹±\u0082¬\u0086\u0089l}<{sI^Q_l9>0", ";\u0002ßÅ+ô0T&e²üÁÕ");

        /// <summary>
        /// Space below the window's header label.
        /// </summary>
        private static readonly int HeaderMarginBottom = 5;

        /// <summary>
        /// Header cells use the header colour, body lines alternate between the even and odd
        /// colours, and the table colour fills the area behind the scroll view.
        /// </summary>
        private static readonly Xwt.Drawing.Color headerBackgroundColor = AppColors.HeaderBackground;
        private static readonly Xwt.Drawing.Color evenRowColor = AppColors.EvenRowBackground;
        private static readonly Xwt.Drawing.Color oddRowColor = AppColors.OddRowBackground;
        private static readonly Xwt.Drawing.Color tableBackgroundColor = AppColors.TableBackground;
    }
}
