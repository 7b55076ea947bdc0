/*
 * Builds the report panel's whole widget tree: a column of filter rows above a scrolling results
 * list, then a footer showing the result count. Each combo box, text entry and button only copies
 * the user's choice into a panel field, such as reportType, dateRange, filterText, scope or
 * sortOrder, or calls a handler. The report is run later by RunReport or OnRunClicked from those
 * fields. The results view shows rows in pages, driven by firstVisibleIndex. When
 * Subscription.IsActive is false, the results and footer are hidden and an unlock prompt takes
 * their place. UpdateControls runs last, after every field it may read has been set.
 */
using WelreLio.Common;
using Xwt;

namespace WelreLio.Reports {
    public partial class ReportPanel : VBox {
        private void BuildLayout() {
            BackgroundColor = ThemeColors.PanelBackground;
            Spacing = 2d;
            // The outer row and the controls column get no vertical margin or spacing on Windows
            // and 5 on other platforms, so the same rows sit more tightly on Windows.
            HBox outerRow = new HBox() { MarginLeft = 5d, MarginRight = 5d, MarginTop = PlatformInfo.IsWindows ? 0d : 5d, MarginBottom = PlatformInfo.IsWindows ? 0d : 5d };
            // Packed without expand, so the controls keep their natural height and all spare
            // vertical space goes to the results view packed later with expand.
            PackStart(outerRow, false);
            VBox controls = new VBox() { Spacing = PlatformInfo.IsWindows ? 0d : 5d };
            outerRow.PackStart(controls, true);

            HBox reportTypeRow = new HBox();
            reportTypeRow.Spacing = 5d;
            // Every row label gets WidthRequest 64, so the widgets after the labels line up in one
            // column.
            reportTypeRow.PackStart(new ThemedLabel(Localization.GetText(DecodeString("", "¤\u0091V9["), 0, false) + DecodeString("\u001A", "\u0003Ìkä\t\u001BQ\u0092:üä.")) { WidthRequest = 64d });
            reportTypeComboBox = new ThemedComboBox();
            if (PlatformInfo.IsWindows) {
                reportTypeComboBox.MarginLeft = 8d;
            }
            // The items are added in the order of the ReportSettings.ReportType values, because
            // the selection handler turns a list position into an enum value.
            reportTypeComboBox.Items.Add(Localization.GetText(DecodeString("\u009Aª¦²\u0096\u009FÜ«dx`dipRB\\3", "H¬ùÙ"), 0, false));
            reportTypeComboBox.Items.Add(Localization.GetText(DecodeString("i'9?%*K>\u0016\nîúûÂäÔÎÁ", ""), 1, false));
            reportTypeComboBox.Items.Add(Localization.GetText(DecodeString("", ""), 2, false));
            reportTypeComboBox.Items.Add(Localization.GetText(DecodeString("é§¹¿¥ªË¾\u0096\u008Am{dCgUI@", "k»!sÕ"), 3, false));
            reportTypeComboBox.Items.Add(Localization.GetText(DecodeString("", "\u008FY\u00A0_#êÕ"), 4, false));
            reportTypeComboBox.Items.Add(Localization.GetText(DecodeString("ªewagh\rxTHP49\0\"\u0012\u000C\u0003", "°%½e2\u0005õ%"), 5, false));
            reportTypeComboBox.Items.Add(Localization.GetText(DecodeString("", "JÕ\u0082;ä["), 6, false));
            reportTypeComboBox.Items.Add(Localization.GetText(DecodeString("\u0014($4\u0010\u001D^%\u001BõãáîõÑßÓÎ", ""), 7, false));
            reportTypeRow.PackStart(reportTypeComboBox);
            // The initial index is set before SelectionChanged is attached, so this assignment
            // leaves reportType at whatever value it already had.
            reportTypeComboBox.SelectedIndex = 0;
            reportTypeComboBox.SelectionChanged += (sender, e) => {
                // Index plus one gives the enum value, so the first item maps to value 1; for
                // example, SelectedIndex 2 becomes ReportType 3.
                reportType = (ReportSettings.ReportType)(reportTypeComboBox.SelectedIndex + 1);
            };
            Button runButton = new ThemedButton(Localization.GetText(DecodeString("", ""), 0, false));
            reportTypeRow.PackStart(runButton);
            // The run button goes through OnRunClicked, while the Enter key in the text entries
            // and the refresh button call RunReport directly.
            runButton.Clicked += OnRunClicked;
            controls.PackStart(reportTypeRow);

            // This row, and the rows after it, are kept in fields, unlike the local reportTypeRow
            // and sortRow, so other members can reach them after layout.
            sourceRow = new HBox();
            sourceRow.PackStart(new ThemedLabel(Localization.GetText(DecodeString("ÄøÔÄÀÍî\u0093·¥¹\u0090", "½¤ÚYK\u0017\u000Cè"), 0, false) + DecodeString("÷", "fÓ¦ì:\u009E")) { WidthRequest = 64d });
            sourceButton = new ThemedButton(Localization.GetText(DecodeString("", "Ce$qRÂªî>"), 0, false)) { WidthRequest = 64d };
            sourceRow.PackStart(sourceButton, true);
            sourceButton.Clicked += OnSourceClicked;
            controls.PackStart(sourceRow);

            typeRow = new HBox();
            typeRow.PackStart(new ThemedLabel(Localization.GetText(DecodeString("", "\u009EÍ48É\u0097"), 0, false) + DecodeString("¬", "&\nÂ£Ò¢½p")) { WidthRequest = 64d });
            typeButton = new ThemedButton(Localization.GetText(DecodeString("\u0003=/\t\u001F\0UÃåü", "tÄt£=V"), 0, false)) { WidthRequest = 64d };
            typeRow.PackStart(typeButton, true);
            typeButton.Clicked += OnTypeClicked;
            controls.PackStart(typeRow);

            dateRow = new HBox();
            dateRow.PackStart(new ThemedLabel(Localization.GetText(DecodeString(",àüüèÕ\u0086îÂÉ¥¨º´\u0085\u0089\u009A\u0086¨}{w", "}j\u0008\u008EýG"), 0, false) + DecodeString("\0", "YW9P¤\u0007/\u009D\u000FIÚ·L¤´")) { WidthRequest = 64d });
            dateComboBox = new ThemedComboBox();
            if (PlatformInfo.IsWindows) {
                dateComboBox.MarginLeft = 4d;
            }
            dateComboBox.Items.Add(Localization.GetText(DecodeString("", "4\u000F±àç´º\u007Fµ"), 0, false));
            dateComboBox.Items.Add(Localization.GetText(DecodeString("e[5#!.O)\u001B\u0002\u001CçãÿüÎÓÝ\u009Bù»¾´ª±\u0087\u0081", "1î6à¥\u0016oÄ\"¨\ræÙ\u0085"), 0, false));
            dateComboBox.Items.Add(Localization.GetText(DecodeString("", "°&¹õ`úxÙ1$"), 0, false));
            dateComboBox.Items.Add(Localization.GetText(DecodeString("", "hq\u0097Xîfcû"), 0, false));
            dateComboBox.Items.Add(Localization.GetText(DecodeString("Ù÷éÏÕÚ\u009Bý·¾°»·\u008B\u0088\u009A\u008Fp$XvkC_ZZ.\u000F?;:\0\u001E\0", ""), 0, false));
            dateComboBox.Items.Add(Localization.GetText(DecodeString("ãÝÏ©¿\u00A0õ£\u009D\u0084\u0096\u009Dn`quVZ\u001ErF1)!4\0\u0004)\u0019\u0011àîàê", "úã\u0082Pø\u0003=h"), 0, false));
            dateComboBox.Items.Add(Localization.GetText(DecodeString("¤\u0098ucan\u000Fi[B\\'#?<\u000E\u0013\u001D[,âþùëËÉùÆÒ¯", "\u001C\\`\u001EmQý6ub«"), 0, false));
            // Unlike the report type and scope combos, this handler is attached before the initial
            // selection is set. Any change event raised by that assignment therefore also runs
            // this handler.
            dateComboBox.SelectionChanged += (sender, e) => {
                // A date range change clears filterText, but filterEntry keeps its shown text
                // until the user next edits it.
                filterText = "";
                // Uses the same index-plus-one mapping: the first of the seven items maps to
                // DateRange value 1.
                dateRange = (ReportSettings.DateRange)(dateComboBox.SelectedIndex + 1);
            };
            dateComboBox.SelectedIndex = 0;
            dateRow.PackStart(dateComboBox, true);
            controls.PackStart(dateRow);

            limitNoteRow = new HBox();
            // The number 150 is passed to the localized text as its only format argument.
            Label limitNote = new ThemedLabel(Localization.GetText(DecodeString("", ""), 0, new string[] { 150.ToString() })) { MarginLeft = 79d, Wrap = WrapMode.Word, WidthRequest = 220d, MarginBottom = 2d };
            limitNoteRow.PackStart(limitNote);
            controls.PackStart(limitNoteRow);

            filterRow = new HBox();
            filterRow.PackStart(new ThemedLabel(Localization.GetText(DecodeString("©fz~jk\u0008l@O#*8:;\u000B\u0018\04àåê", ""), 0, false) + DecodeString("ÿ", "")) { WidthRequest = 64d });
            filterEntry = new ThemedTextEntry() { PlaceholderText = Localization.GetText(DecodeString("", "kt?\u0080G"), 0, false) };
            filterEntry.Changed += (sender, e) => {
                // Each keystroke only stores the text; it does not start a report.
                filterText = filterEntry.Text;
            };
            if (PlatformInfo.IsWindows) {
                filterEntry.MarginLeft = 7d;
                filterEntry.MarginRight = 7d;
            }
            // Enter and keypad Enter set forceRefresh before calling RunReport, so a report
            // started from the keyboard is marked as forced. The refresh button calls RunReport
            // without setting it.
            filterEntry.KeyPressed += (sender, e) => {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                    forceRefresh = true;
                    RunReport(sender, e);
                }
            };
            filterRow.PackStart(filterEntry, true);
            controls.PackStart(filterRow);

            keywordRow = new HBox();
            keywordRow.PackStart(new ThemedLabel(Localization.GetText(DecodeString("MC][I6g\u0011#*\u0004\u000F\u001B\u0017äæûåÎÍÑ×", "³®Ëðf\u00112ÕI¡\u0005½k"), 0, false) + DecodeString("ð", "=\u00070V\\\u0085v±>\rö")) { WidthRequest = 64d });
            keywordEntry = new ThemedTextEntry() { PlaceholderText = Localization.GetText(DecodeString("", "(\u0095\u0006Ñû"), 0, false) };
            keywordEntry.Changed += (sender, e) => {
                keywordText = keywordEntry.Text;
            };
            if (PlatformInfo.IsWindows) {
                keywordEntry.MarginLeft = 7d;
                keywordEntry.MarginRight = 7d;
            }
            // Only the keyword entry gets a top margin of 5 on every platform; the other entries
            // get only the Windows side margins.
            keywordEntry.MarginTop = 5d;
            keywordEntry.KeyPressed += (sender, e) => {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                    forceRefresh = true;
                    RunReport(sender, e);
                }
            };
            keywordRow.PackStart(keywordEntry, true);
            controls.PackStart(keywordRow);

            attributeRow = new HBox();
            attributeRow.PackStart(new ThemedLabel(Localization.GetText(DecodeString("_qkM[D\u0019j,!6", "ñGèêîä\u0014\u0099"), 0, false) + DecodeString("\\", "")) { WidthRequest = 64d });
            attributeButton = new ThemedButton(Localization.GetText(DecodeString("", "\u00A0Ïeêeó\"â"), 0, false)) { WidthRequest = 64d };
            attributeRow.PackStart(attributeButton, true);
            attributeButton.Clicked += OnAttributeClicked;
            controls.PackStart(attributeRow);

            valueRow = new HBox();
            valueRow.PackStart(new ThemedLabel(Localization.GetText(DecodeString("ÕëåóÑÞ\u009FëÚ§¿·³", ""), 0, false) + DecodeString("\u0010", "")) { WidthRequest = 64d });
            valueEntry = new ThemedTextEntry() { PlaceholderText = Localization.GetText(DecodeString("", "Vû]jÒr"), 0, false) };
            valueEntry.Changed += (sender, e) => {
                // The value text is stored in valueText as it changes and is read when the report
                // runs, like filterText and keywordText.
                valueText = valueEntry.Text;
            };
            if (PlatformInfo.IsWindows) {
                valueEntry.MarginLeft = 7d;
                valueEntry.MarginRight = 7d;
            }
            valueEntry.KeyPressed += (sender, e) => {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
                    forceRefresh = true;
                    RunReport(sender, e);
                }
            };
            valueRow.PackStart(valueEntry, true);
            controls.PackStart(valueRow);

            scopeRow = new HBox() { MarginTop = 4d };
            scopeRow.PackStart(new ThemedLabel(Localization.GetText(DecodeString("", ""), 0, false) + DecodeString("`", "")) { WidthRequest = 64d });
            scopeComboBox = new ThemedComboBox() { WidthRequest = 64d };
            if (PlatformInfo.IsWindows) {
                scopeComboBox.MarginLeft = 4d;
                scopeComboBox.MarginRight = 4d;
            }
            scopeComboBox.Items.Add(Localization.GetText(DecodeString("KEWAGHm\u00184(0\u0014\u00195\u0018áìãäÊÜÜÖ", ""), 0, false));
            scopeComboBox.Items.Add(Localization.GetText(DecodeString("", "\u001A\u000B;ú\u001Bzþ"), 1, false));
            scopeComboBox.Items.Add(Localization.GetText(DecodeString("ÊúÖÂÆÏì\u009Bµ§±\u0097\u0098²\u0099alcdJ\\\\V", ""), 2, false));
            scopeRow.PackStart(scopeComboBox, true);
            // As with the report type combo, the default index is set before the handler is
            // attached, so scope keeps its current value until the user picks an item.
            scopeComboBox.SelectedIndex = 0;
            controls.PackStart(scopeRow);
            scopeComboBox.SelectionChanged += (sender, e) => {
                // The three items map to Scope values 1 to 3 in order.
                scope = (ReportSettings.Scope)(scopeComboBox.SelectedIndex + 1);
            };

            HBox sortRow = new HBox();
            sortComboBox = new ThemedComboBox();
            if (PlatformInfo.IsWindows) {
                sortComboBox.MarginLeft = 4d;
            }
            sortComboBox.Items.Add(Localization.GetText(DecodeString("9\u0017\tïõú»ÒÂÇÔ", ""), 0, false));
            sortComboBox.Items.Add(Localization.GetText(DecodeString("", ""), 0, false));
            sortComboBox.Items.Add(Localization.GetText(DecodeString("", "Ux¸K\u0083\"rW¹ÃzÐÅ~"), 0, false));
            sortComboBox.WidthRequest = 145d;
            // This is the reverse of the handler's mapping, so the combo opens on the current
            // order; for example, a CurrentSortOrder value of 3 selects index 2. A value outside 1
            // to 3 would give an index with no matching item.
            sortComboBox.SelectedIndex = (int)CurrentSortOrder - 1;
            sortComboBox.SelectionChanged += (sender, e) => {
                sortOrder = (ReportSettings.SortOrder)(sortComboBox.SelectedIndex + 1);
            };
            sortRow.PackStart(new ThemedLabel(Localization.GetText(DecodeString("*\u001Aöâæï\u008CúßÅÊ", ""), 0, false) + DecodeString("B", "Dï·\u008C\u001F")) { WidthRequest = 64d });
            sortRow.PackStart(sortComboBox);
            // IsPressed false and a minimum size of 24 by 24 are shared with the options button,
            // so the two icon buttons match on the sort row.
            IconButton refreshButton = new IconButton(DecodeString("qDVx3)&8s \u000E\u0001\u0012ôèþ»ÕÎËÖÝÌè\u008F¦´\u0095\u009A\u0095\u0085ªibxyC[\u001Ee[)#2>O\u0018\u0001\u0011", ""), null) { IsPressed = false, MarginLeft = 5d, VerticalPlacement = WidgetPlacement.Center, MinWidth = 24d, MinHeight = 24d };
            if (PlatformInfo.IsWindows) {
                refreshButton.MarginTop = 4d;
                refreshButton.MarginBottom = 4d;
            }
            // Refreshing reuses the current field values and goes straight to RunReport, so
            // forceRefresh is left as it is.
            refreshButton.Clicked += RunReport;
            sortRow.PackStart(refreshButton);
            optionsButton = new IconButton(DecodeString("®jlRe\u007FLB\u001D~$;$\"2\u0014E;\u0014áàëæ²àÅÜÕÞ¨©\u0096®\u0096\u009D\u009F\u0099Ðgn`rMGC\u0019N++", ""), null) { IsPressed = false, VerticalPlacement = WidgetPlacement.Center, MinWidth = 24d, MinHeight = 24d, IsMenuButton = true };
            if (PlatformInfo.IsWindows) {
                optionsButton.MarginTop = 4d;
                optionsButton.MarginBottom = 4d;
            }
            // OptionsMenu.Show returns the opened menu. On macOS the button is kept pressed until
            // that menu raises Closed. On other platforms IsPressed is not changed here.
            optionsButton.Clicked += (sender, e) => {
                Menu menu = OptionsMenu.Show(optionsButton);
                if (PlatformInfo.IsMac) {
                    optionsButton.IsPressed = true;
                    menu.Closed += (s, args) => {
                        optionsButton.IsPressed = false;
                    };
                }
            };
            sortRow.PackStart(optionsButton);
            controls.PackStart(sortRow);

            resultsBox = new VBox() { Spacing = 0d, BackgroundColor = resultsBackground };
            // Horizontal scrolling is turned off, so result rows must fit the panel width and only
            // vertical scrolling drives paging.
            resultsScrollView = new ThemedScrollView() { HorizontalScrollPolicy = ScrollPolicy.Never, Content = resultsBox };
            resultsScrollView.VisibleRectChanged += (sender, e) => {
                Rectangle visibleRect = resultsScrollView.VisibleRect;
                // The guard skips the update when the view has no height yet, or when every result
                // fits in one page, so small result sets never repage while scrolling.
                if (visibleRect.Height > 0d && resultCount > pageSize) {
                    // Top is cast to int before the division, so part-rows are dropped. For
                    // example, a Top of 250.7 with rowHeight 20 gives first row 12.
                    firstVisibleIndex = (int)visibleRect.Top / rowHeight;
                    UpdateVisibleRows();
                }
            };
            PackStart(resultsScrollView, true);

            HBox footerRow = new HBox();
            PackStart(footerRow, false);
            footerRow.MarginLeft = 4d;
            footerRow.MarginRight = 4d;
            // The label text is built from resultCount as it is at this moment, so it shows the
            // current count only if it is updated again after a report runs.
            resultCountLabel = new ThemedLabel(resultCount.ToString() + DecodeString("ö", "\u008DEÜ'ús") + Localization.GetText(DecodeString("*\u001Aöâæï\u008CûÕÇÑ·¸", "Û'Ð¤\u0001ë\u0090ûà"), 0, false));
            footerRow.PackStart(resultCountLabel);

            // Without an active subscription, the results and footer stay built but hidden. The
            // unlock row is appended below them, and the filter controls remain visible.
            if (!Subscription.IsActive) {
                resultsScrollView.Visible = false;
                footerRow.Visible = false;
                HBox unlockRow = new HBox() { MarginLeft = 5d, MarginTop = 40d };
                PackStart(unlockRow);
                Label unlockLabel = new ThemedLabel(Localization.GetText(DecodeString("M`|EbJ\\H*%?v\r\u0003\u001D\u001B\töúÙùÎ×Ã", "d\"²Ñ\nø0¨"), 0, false)) { MarginBottom = 2d };
                unlockRow.PackStart(unlockLabel);
                LinkButton unlockButton = new LinkButton(Subscription.Strings.Get(DecodeString("y\\^\0;1>0K(\u0016\têüàæ³íÆÓÞ¥´à\u0085®\u008CÄ\u0081\u0096g", "")), ButtonStyle.Flat) { ExpandVertical = false };
                unlockButton.Clicked += (sender, e) => {
                    // Purchase is shown with a null first argument and false as the second
                    // argument.
                    Subscription.ShowPurchase(null, false);
                };
                unlockRow.PackStart(unlockButton);
            }
            // This is called last, after every row and control field has been assigned, so any of
            // them can be read safely during the call.
            UpdateControls();
        }
    }
}
