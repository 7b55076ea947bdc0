/*
 * Provides a dialog where the user enters a search text, a location, a match mode and options,
 * runs the search on a background task and lists what it found. Edits to any input go through
 * OnCriteriaChanged, which decides whether the search button is enabled. RunSearch reads the
 * inputs, calls searchController.Search on the thread pool and then fills the list and status on
 * the UI thread through Application.Invoke. The results field is shared with ApplyToResults, which
 * passes it to searchController.ApplyToItems, reports progress through an OperationContext and
 * then closes the dialog. Every visible string comes from Localization.GetText over a text
 * produced by Unscramble.
 */
namespace WelreLio.Desktop {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Xwt;
    using WelreLio.Common;
    using WelreLio.Searching;
    using WelreLio.Diagnostics.Logging;

    /// <summary>
    /// Builds its widgets in the constructor and swaps between an input form and a progress panel
    /// while background work runs.
    /// </summary>
    public class SearchDialog : DialogWithFullCommandKeyboardHandling {
        /// <summary>
        /// Caps how many rows RunSearch adds to the list; items beyond this are counted in the
        /// status text but not shown.
        /// </summary>
        public const int MaxDisplayedResults = 50;
        private SearchController searchController;
        /// <summary>
        /// Written by the search task and read by the UI callback and by ApplyToResults, so Apply
        /// acts on the last finished search.
        /// </summary>
        private List<SearchItem> results;
        /// <summary>
        /// formWidget and progressWidget are shown alternately, so only one of them is visible at a
        /// time.
        /// </summary>
        private Widget formWidget;
        private Widget progressWidget;
        private TextEntry searchTextEntry;
        private TextEntry locationEntry;
        private ComboBox modeComboBox;
        private Button searchButton;
        private Label statusLabel;
        private Label resultsHeaderLabel;
        private ListView resultsListView;
        private CheckBox caseSensitiveCheckBox;
        private CheckBox wholeWordCheckBox;
        private CheckBox selectionOnlyCheckBox;
        private ListStore resultsStore;
        /// <summary>
        /// The mode labels are both the combo box items and the keys RunSearch compares against, so
        /// a label that changes here changes the matching too.
        /// </summary>
        private String containsLabel = Localization.GetText(Unscramble("Ašœœ§©•§ˆ–Ž›€", "i©CTÅ"), 0, false);
        private String startsWithLabel = Localization.GetText(Unscramble("8ìâ÷ÛÏÌýÓÍ¨ª±¼¤\u008E\u008F\u0099\u0093c%FqORI]H\u000F+3=3\u0015", ""), 0, false);
        private String endsWithLabel = Localization.GetText(Unscramble("I\u007Fs@j\\]\u0012\">9=\0\u000F5\u0011\u001EêâóµîÀÞÜò¤®¶¶\u0092", "æ\u0014`³Æàè;ô(g"), 0, false);
        private String regexLabel = Localization.GetText(Unscramble("\u0099\u008F\u0083\u0090ºmnC}oJLW^\u0006 1;1\u0002B6\u0002õíýøüÈçÝÚ¡³§º²\u0090", "lÔZDlÏ\u0012}W¨"), 0, false);
        private String csvLabel = Localization.GetText(Unscramble("¶\u009E\u0090bLz\u007FpL@[_&)\u00173\0\u0004\0\u0011SÅÿæøÃÏËÑé±¦¢", ""), 0, false);
        /// <summary>
        /// Snapshot of all inputs from the previous OnCriteriaChanged call, used to tell a real
        /// change from a repeated event.
        /// </summary>
        private String lastCriteria = "";
        /// <summary>
        /// Read by OnCloseRequested; cleared only while ApplyToResults is running, so the dialog
        /// cannot be closed during that work.
        /// </summary>
        private bool canClose = true;

        /// <summary>
        /// Column keys for resultsStore; as field initializers they exist before BuildLayout
        /// creates the ListStore from them.
        /// </summary>
        private readonly DataField<string> nameField = new DataField<string>();
        private readonly DataField<string> pathField = new DataField<string>();

        public SearchDialog(SearchController controller) {
            searchController = controller;
            // BuildLayout must run before AttachEvents, because the handlers are attached to
            // widgets that BuildLayout creates.
            BuildLayout();
            AttachEvents();
        }

        /// <summary>
        /// Every input change runs OnCriteriaChanged; only the search button starts a search.
        /// </summary>
        private void AttachEvents() {
            searchTextEntry.Changed += (sender, e) => {
                OnCriteriaChanged();
            };
            locationEntry.Changed += (sender, e) => {
                OnCriteriaChanged();
            };
            // The ends-with mode does not allow the selection-only option, so it is disabled and
            // cleared; clearing it raises Toggled, which runs OnCriteriaChanged again.
            modeComboBox.SelectionChanged += (sender, e) => {
                if (modeComboBox.SelectedText == endsWithLabel) {
                    selectionOnlyCheckBox.Sensitive = false;
                    selectionOnlyCheckBox.State = CheckBoxState.Off;
                } else {
                    // Outside ends-with mode the option is offered only when the controller has
                    // selected items, as in BuildLayout.
                    selectionOnlyCheckBox.Sensitive = searchController.SelectedItems.Count > 0;
                }
                OnCriteriaChanged();
            };
            caseSensitiveCheckBox.Toggled += (sender, e) => {
                OnCriteriaChanged();
            };
            wholeWordCheckBox.Toggled += (sender, e) => {
                OnCriteriaChanged();
            };
            selectionOnlyCheckBox.Toggled += (sender, e) => {
                OnCriteriaChanged();
            };
            searchButton.Clicked += (sender, e) => {
                RunSearch();
            };
        }

        /// <summary>
        /// XORs each character with a mask from the key and its position, so applying it twice with
        /// the same key gives back the input.
        /// </summary>
        private static String Unscramble(String text, String key) {
            // Only the first four key characters are read; their sum is cut to 16 bits by the char
            // cast.
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                // The % binds tighter than ^, so the mask is (seed + index * 7) % 255, from 0 to
                // 254; with seed 100, index 2 gives mask 114.
                chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
            }
            return new String(chars);
        }

        /// <summary>
        /// Runs on the UI thread: it reads the inputs, starts the search on a worker task and posts
        /// the display work back to the UI thread.
        /// </summary>
        private void RunSearch() {
            SearchDefinitions.SearchMode searchMode;
            // The mode is found by comparing the selected text with the five labels added in
            // BuildLayout, in the same order.
            if (modeComboBox.SelectedText == containsLabel) {
                searchMode = SearchDefinitions.SearchMode.Contain;
            } else if (modeComboBox.SelectedText == startsWithLabel) {
                searchMode = SearchDefinitions.SearchMode.StartBy;
            } else if (modeComboBox.SelectedText == endsWithLabel) {
                searchMode = SearchDefinitions.SearchMode.EndBy;
            } else if (modeComboBox.SelectedText == regexLabel) {
                searchMode = SearchDefinitions.SearchMode.Regex;
            } else if (modeComboBox.SelectedText == csvLabel) {
                searchMode = SearchDefinitions.SearchMode.CSV;
            } else {
                // A selected text that matches none of the labels stops the search before any
                // widget or context is changed.
                throw new InvalidOperationException();
            }
            // The search button stays disabled after this; OnCriteriaChanged enables it again only
            // when an input differs from the last snapshot.
            searchButton.Sensitive = false;
            formWidget.Visible = false;
            progressWidget.Visible = true;
            OperationContext context = OperationContext.ForCommandName(
                Localization.GetText(Unscramble("ž†‘˜", "4ªôSðÇ\u000EÚ"), 0, false),
                searchController.Owner,
                searchController.Host.ViewId,
                OperationContext.OperationState.Running,
                ContextIcon.Search);

            MainController.Instance.UpdateContext(context);
            // Widget values are copied into locals here, on the UI thread, so the worker task
            // never reads the widgets.
            String searchText = searchTextEntry.Text;
            String location = locationEntry.Text;
            bool caseSensitive = caseSensitiveCheckBox.State == CheckBoxState.On;
            bool wholeWord = wholeWordCheckBox.State == CheckBoxState.On;
            bool selectionOnly = selectionOnlyCheckBox.State == CheckBoxState.On;
            Task.Run(
                () => {
                    bool failed = false;
                    try {
                        // Replaces the shared results list; on an exception it is set to an empty
                        // list so the UI callback can still count it.
                        results = searchController.Search(searchMode, searchText, location, caseSensitive, wholeWord, selectionOnly);
                    } catch (Exception ex) {
                        logger.Error(
                            LogMessage.Format(
                                Unscramble("rF&)#.\u0008\u0007\u0001V\u0019ñùû÷Ç\u0087þÇÙµ£´¯\u0099\u008F\u0083\u0090ºmnC}oJLW^bdp", "\u0090;0;\u001CÏÔ3¤æ") +
                                ex.Message +
                                Unscramble("Ô\u0008", "\u0086Í+{ú';õ\u009F4Ïva²\u0003\u001Fþ") +
                                $"{ex}"),
                            114);
                        failed = true;
                        results = new List<SearchItem>();
                    }
                    // The context is marked finished whether the search succeeded or failed.
                    context.State = OperationContext.OperationState.Finished;
                    MainController.Instance.UpdateContext(context);

                    // Widget updates are posted to the UI thread because this code runs on the
                    // worker task.
                    Application.Invoke(
                        () => {
                            formWidget.Visible = true;
                            progressWidget.Visible = false;

                            int totalCount = results.Count;
                            resultsStore.Clear();
                            List<SearchItem> shownItems;
                            // Folders are set aside: if anything other than folders was found,
                            // only those items are shown; if only folders were found, all results
                            // are shown.
                            List<SearchItem> nonFolderItems = results.Where(item => item.ItemType != SearchDefinitions.SearchItemType.Folder).ToList();
                            bool hasNonFolderItems = nonFolderItems.Count() > 0;
                            if (hasNonFolderItems) {
                                shownItems = nonFolderItems;
                                resultsHeaderLabel.Text = Localization.GetText(Unscramble("Œ‹–Ž›€", ""), 0, false) + Unscramble("D", "Ö·\u000EáÎ´°6m\u009BÐ¡");
                            } else {
                                shownItems = results;
                                resultsHeaderLabel.Text = Localization.GetText(Unscramble(" \u0004\u001A\u001FÃçôÅûÕÀÒÙ¤\u008C¦·±\u008B\u008CÜ«d{zziW", "\u001E¿X0Ð#"), 0, false) + ".";
                            }
                            int shownCount = shownItems.Count;
                            int addedCount = 0;
                            String status;
                            // Rows stop at MaxDisplayedResults; with 90 non-folder hits out of 120
                            // results, 50 rows are added and the status reads 90 of 120.
                            foreach (SearchItem item in shownItems) {
                                int row = resultsStore.AddRow();

                                resultsStore.SetValue<string>(
                                    row,
                                    nameField,
                                    item.Name);

                                resultsStore.SetValue<string>(
                                    row,
                                    pathField,
                                    item.Path);
                                addedCount++;
                                if (addedCount == MaxDisplayedResults) {
                                    break;
                                }
                            }

                            // Three status cases: only folders found with no error (which includes
                            // zero results) shows the total, an error shows a failure text,
                            // otherwise the shown and total counts.
                            if (!hasNonFolderItems && !failed) {
                                status = Localization.GetText(
                                    Unscramble("v^P!\r=>3\r\u001F\u001A\u001CçîÖðÁËÁÒ\u0092\u008E«¥»·\u0083\u009E²\u0094vdu", "Ç\u0008F\u001ANç"),
                                    new string[] { totalCount.ToString(Unscramble("¸Í", "ùµÛk9z\u0002¼%Ã")) ?? "" });
                            } else if (failed) {
                                status = Localization.GetText(Unscramble("¼kgtVpA~VJ-),3\u0019\r\n\u001E\u0016ç©ËíÿÆÚÅÑÐ¨\u008Eµ®\u0085\u0081\u0084", ""), 0, false);
                            } else {
                                status = Localization.GetText(
                                    $"Displaying the _#{nameof(shownCount)}_ items found out of _#{nameof(totalCount)}_ (to avoid slowing down the user interface), as there is no shortcut to the result of your search",
                                    new string[] {
                                        shownCount.ToString(Unscramble("\u000B|", "²t|¡\"xm¨")) ?? "",
                                        totalCount.ToString(Unscramble("\u0004a", "Äó\u0017z")) ?? ""
                                    });
                            }
                            // Compares shownCount, not the rows added, so in the 90-item case the
                            // hint about a more precise keyword is appended.
                            if (shownCount > MaxDisplayedResults) {
                                status += " " + Localization.GetText(
                                    $"Please type a more precise keyword to search the first _#{nameof(MaxDisplayedResults)}_ items more quickly.",
                                    new string[] { MaxDisplayedResults.ToString(Unscramble("\u009Eç", "")) ?? "" });
                            }
                            statusLabel.Text = status;

                            // Apply is enabled only when the search found only folders and at
                            // least one of them; ten folder results enable it, zero results or any
                            // file disable it.
                            ApplyButton.Sensitive = !hasNonFolderItems && totalCount > 0;
                            resultsHeaderLabel.Visible = true;
                            resultsListView.Visible = true;
                        },
                        true);
                });
        }

        /// <summary>
        /// Disables the dialog buttons and blocks closing, then runs ApplyToItems on the last
        /// results on a worker task.
        /// </summary>
        private void ApplyToResults() {
            ApplyButton.Sensitive = false;
            CancelButton.Sensitive = false;
            formWidget.Visible = false;
            progressWidget.Visible = true;
            // While this is false, OnCloseRequested refuses every request to close the dialog.
            canClose = false;
            OperationContext context = OperationContext.ForCommandName(
                Localization.GetText(Unscramble("ž†‘˜", ""), 0, false),
                searchController.Owner,
                searchController.Host.ViewId,
                OperationContext.OperationState.Running,
                ContextIcon.Command);

            MainController.Instance.UpdateContext(context);
            Task.Run(
                () => {
                    bool failed = false;
                    try {
                        // The progress callback is called from the worker task and only updates
                        // the context sent to MainController, never a widget.
                        searchController.ApplyToItems(
                            results,
                            (progress) => {
                                context.Progress = progress;
                                MainController.Instance.UpdateContext(context);
                            });
                    } catch (Exception ex) {
                        logger.Error(
                            LogMessage.Format(
                                Unscramble("\u0013%\u0007\u000E\u0002\réèàµøÖØØÖØæ\u0088¬¾\u0081\u009C\u0084\u0092¸ocpZLMbRN)-0?AEO", "Å\u009A\u0007î²¾¦%»©C¾k\u009DÁ#") +
                                ex.Message +
                                Unscramble(")\u0004", "") +
                                $"{ex}"),
                            191);
                        failed = true;
                    }
                    // Marked finished even on failure, so the operation context does not stay in
                    // the running state.
                    context.State = OperationContext.OperationState.Finished;
                    MainController.Instance.UpdateContext(context);

                    Application.Invoke(
                        () => {
                            // canClose is set again before Close so that OnCloseRequested no
                            // longer refuses the close.
                            canClose = true;
                            Close();
                            // The error is shown after the dialog has closed, so it does not
                            // appear on top of the dialog.
                            if (failed) {
                                MainController.Instance.ShowError(
                                    Localization.GetText(Unscramble("¥¥§¹¹§»¸œ", "\u0013Û\u0004Øpà9"), 0, false),
                                    Localization.GetText(Unscramble("¡ž’€ •˜›— Ÿ‹ žš§§› ‹•˜–‘– Ÿ‹Š“ œ‹— šŽ´²± ‹ —›Ž š¸-Ž“-Ž›Šœ- ›Ÿ”", "_{0,2ì\u0018¡2"), 0, false));
                            }
                        },
                        true);
                });
        }

        /// <summary>
        /// Returning false keeps the dialog open; see canClose.
        /// </summary>
        protected override bool OnCloseRequested() {
            return canClose;
        }

        /// <summary>
        /// Enables or disables the search button and Apply from a snapshot of all inputs.
        /// </summary>
        private void OnCriteriaChanged() {
            // Every input is joined with separators into one string, so any change to text, mode
            // index or an option gives a different snapshot.
            String criteria = searchTextEntry.Text +
                              Unscramble("³", "") +
                              locationEntry.Text +
                              Unscramble("à", "ZAO±óÞ") +
                              modeComboBox.SelectedIndex.ToString() +
                              Unscramble("\u009E", "\u0097·ü\u0096îéëð9AÞQ") +
                              (caseSensitiveCheckBox.State == CheckBoxState.On).ToString() +
                              Unscramble("-", "ië\u0093hUµF") +
                              (wholeWordCheckBox.State == CheckBoxState.On).ToString() +
                              Unscramble("Ø", "") +
                              (selectionOnlyCheckBox.State == CheckBoxState.On).ToString();
            // An empty search text always disables searching, whatever else changed.
            if (searchTextEntry.Text.Length == 0) {
                searchButton.Sensitive = false;
            } else if (criteria != lastCriteria) {
                searchButton.Sensitive = true;
                // Apply is disabled as soon as the inputs differ, so the results of the previous
                // search cannot be applied under new criteria.
                ApplyButton.Sensitive = false;
            }
            // The snapshot is stored in every case, including empty text, so the next call
            // compares against the current inputs.
            lastCriteria = criteria;
        }

        /// <summary>
        /// Builds the input table and a hidden progress panel in one vertical box, then adds the
        /// Apply button in a disabled state.
        /// </summary>
        private void BuildLayout() {
            Title = Localization.GetText(Unscramble("Š›“‡¦šš¦Ÿ· š˜‹“", "qäI\u000C¾ÉÌ"), 0, false);

            Table table = new Table();
            formWidget = table;
            ProgressViews.ProgressPanel progressPanel =
                new ProgressViews.ProgressPanel(
                    searchController.Host.ViewId,
                    searchController,
                    false,
                    false,
                    4) {
                        HeightRequest = 100
                    };
            progressWidget = progressPanel;
            progressWidget.MarginTop = 25;
            progressWidget.MarginLeft = progressWidget.MarginRight = 200;
            // The progress panel starts hidden; RunSearch and ApplyToResults show it in place of
            // the form.
            progressWidget.Visible = false;

            VBox mainBox = new VBox();
            Content = mainBox;
            mainBox.PackStart(formWidget);
            mainBox.PackStart(progressWidget);

            // Search text
            table.Add(new ThemedLabel(Localization.GetText(Unscramble("cE]^\0&+\u00048\u0014\u0007\u0013\u001AåÃçôðÌÍ\u009FþÖ¨©", "\t«N\"\r\u0016\u0096"), 0, false) + Unscramble("Y", "¼\u0090f¯ó¿\u0097")), 0, 0, 1, 1);
            searchTextEntry = new ThemedTextEntry { WidthRequest = 300 };
            table.Add(searchTextEntry, 1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Center);

            // Location text
            table.Add(new ThemedLabel(Localization.GetText(Unscramble("\u00104\n\u000F3\u0017äÕëåðÂÉÔüÖ§¡»¼Ì»\u0095\u0087\u0092gnq", ""), 0, false) + Unscramble("\u0097", "à¦þ'}")), 0, 1);
            locationEntry = new ThemedTextEntry();
            table.Add(locationEntry, 1, 1);

            // Search mode
            table.Add(new ThemedLabel(Localization.GetText(Unscramble("\u000E&89%\u0005\u0016+å÷âôÿÆîØÙÓ©ªú\u0092\u008C", "ý¤Ad6\u009A·"), 0, false) + Unscramble("r", "Èy[ª")), 2, 0);
            modeComboBox = new ThemedComboBox { WidthRequest = 300 };
            // The order of these items sets SelectedIndex values, which OnCriteriaChanged uses in
            // its snapshot.
            modeComboBox.Items.Add(containsLabel);
            modeComboBox.Items.Add(startsWithLabel);
            modeComboBox.Items.Add(endsWithLabel);
            modeComboBox.Items.Add(regexLabel);
            modeComboBox.Items.Add(csvLabel);
            // Selecting the first mode before AttachEvents means no SelectionChanged handler runs
            // at this point.
            modeComboBox.SelectedIndex = 0;
            table.Add(modeComboBox, 3, 0);

            // Option checked or unchecked
            var optionsBox = new HBox();
            caseSensitiveCheckBox = new ThemedCheckBox(Localization.GetText(Unscramble("’”—˜", ""), 0, false));
            caseSensitiveCheckBox.State = CheckBoxState.Off;
            wholeWordCheckBox = new ThemedCheckBox(Localization.GetText(Unscramble("ÜÈÆË÷Ó\u00A0\u0099·©\u008C\u0086\u008D\u0090¸mj~vG\t|P[&2", "\u008Fjv*Äè\u0095"), 0, false));
            wholeWordCheckBox.State = CheckBoxState.Off;
            optionsBox.PackStart(caseSensitiveCheckBox);
            optionsBox.PackStart(wholeWordCheckBox);
            table.Add(optionsBox, 3, 1);

            var selectionBox = new HBox();
            selectionOnlyCheckBox = new ThemedCheckBox(Localization.GetText(Unscramble("ÂâüýáÉÊçÙ³¦°»º¢\u0084\u0095\u0097lm?WqJTg^.,3#7\n\u0002", "~¾eá(ê#´Å"), 0, false));
            // Same rule as the mode handler: the option is offered only when the controller has
            // selected items.
            selectionOnlyCheckBox.Sensitive = searchController.SelectedItems.Count > 0;
            selectionOnlyCheckBox.State = CheckBoxState.Off;
            selectionBox.PackStart(selectionOnlyCheckBox);
            table.Add(selectionBox, 3, 2);

            // Buttons
            var buttonBox = new HBox();
            // Starts disabled because the search text is empty; OnCriteriaChanged enables it.
            searchButton = new ThemedButton(Localization.GetText(Unscramble("ËýõÆèÞÓì\u00A0¼¿»\u0082\u008D«\u009F\u009Cict4qZJ@T!<", ""), 0, false)) { Sensitive = false };
            statusLabel = new ThemedLabel();
            buttonBox.PackStart(searchButton);
            buttonBox.PackStart(statusLabel);
            table.Add(buttonBox, 1, 2, 1, 2, false, false, WidgetPlacement.Start, WidgetPlacement.Center);

            // Error/result message
            resultsHeaderLabel = new ThemedLabel(Localization.GetText(Unscramble("°\u0094khRtEzJFQ%(7\u001D\t\u0006\u0002\u001A\u001B\u00ADØôëêÊÙÇ", "Æ¤l\u001FeO"), 0, false) + Unscramble("\r", "§Ö\u0092&GþÐÀ{"));
            table.Add(resultsHeaderLabel, 0, 3);

            // Results
            resultsListView = new ListView { HeightRequest = 180 };
            table.Add(resultsListView, 1, 3, 1, 3);
            // The store holds the name and path columns in the same order as the two list columns
            // added below.
            resultsStore = new ListStore(nameField, pathField);
            resultsListView.DataSource = resultsStore;
            resultsListView.Columns.Add(new ListViewColumn(Localization.GetText(Unscramble("ZJDUyQ\"\u001F1+\u000E\u0008\u0013\u0012:ìíÿõÆ\u0086íÓÛ«¹·", ""), 0, false), new TextCellView(nameField)));
            resultsListView.Columns.Add(new ListViewColumn(Localization.GetText(Unscramble("!\u0007\u001B\u0018ÂäõÊúÖÁÕØ§\u008D¹¶²\u008A\u008BÝ»d}ue", ""), 0, false), new TextCellView(pathField)));
            // The header and list stay hidden until the first search completes, and RunSearch then
            // shows them.
            resultsHeaderLabel.Visible = false;
            resultsListView.Visible = false;

            // Help text
            Label helpLabel = new ThemedLabel(Localization.GetText(Unscramble("ª\u009A\u0094fH~sL@\\_[\"-\u000B?<\u0008\u0004\u0015W×æüûõÍÍ", "/\u0088\u0008-ÈHV"), 0, false)) { Wrap = WrapMode.Word };
            table.Add(helpLabel, 1, 4, 1, 3);

            // The dialog button created here is the one Apply refers to; clicking it runs
            // ApplyToResults.
            AddDialogButton(Localization.GetText(Unscramble("", ""), 0, false), () => {
                ApplyToResults();
            });
            // Apply starts disabled; only RunSearch can enable it, after a search that found only
            // folders.
            ApplyButton.Sensitive = false;
            FinishLayout();
        }

        /// <summary>
        /// Shared by every instance and used to log failures from both worker tasks.
        /// </summary>
        private static readonly ILogger logger = LoggerFactory.Create(Unscramble("\u000C7\u0003/\u0006\u001Aëç¾ÓûÖÇÇÕ±æ\u0089¿³\u0080ª\u009C\u009DSm\u007Fz|GNvP!+!2", ""));
    }
}
