/*
 * Shows a dialog for exporting the object passed in as brain with one of three exporters. The user
 * picks a format, then a destination folder or file, and the export runs on a background task
 * while a progress view and a background-process record report its status. The constructor loads a
 * text resource of format descriptions, builds the layout and applies the first state. A list
 * selection refreshes the description pane and the index checkbox; the export button or a double
 * click leads through OnExportClicked into StartExport. The ExportState field decides which
 * widgets UpdateState shows, and closing cancels the shared token source and releases the process
 * record.
 */
using System;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    internal class ExportBrainView : __x_xxx__x_x__x____x_
    {
        private Xwt.TextEntry textEntry;
        private Xwt.ListBox formatList;
        private Xwt.Button exportButton;
        private Xwt.Button openButton;
        private Xwt.Button closeButton;
        private Ixlerio.IIxlerioWrapperView descriptionView;
        private Xwt.HBox descriptionBox;
        /// <summary>
        /// Whole text of an embedded resource, read once in the constructor; GetFormatDescription
        /// finds each format's section in it by ordinal search.
        /// </summary>
        private string formatDescriptions;
        private Xwt.CheckBox addToIndexCheckBox;
        /// <summary>
        /// Set on the background task by the selected exporter and read there to choose the final
        /// state; if the exporter throws, it is not assigned.
        /// </summary>
        private WelreLio.___x__xx_xx____x___x_xx_.__x___xx__xx_xx_x____.__xx__x_xx_xx____xx_xx exportResult;
        /// <summary>
        /// A new Guid for each export run, passed to the exporter and stored on the process record;
        /// ClearProcess resets it to Guid.Empty.
        /// </summary>
        private System.Guid processId;
        /// <summary>
        /// Created inside the export task, refreshed through UpdateProcess and let go in
        /// ClearProcess; while it is null, UpdateProcess does nothing.
        /// </summary>
        private WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx backgroundProcess;
        private WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx._x_______xxx_x_xxxxx___x progressView;
        /// <summary>
        /// Time of the previous button press in the format list, used to detect a double click when
        /// MultiplePress does not report 2.
        /// </summary>
        private System.Nullable<System.DateTime> lastClickTime;
        /// <summary>
        /// One source for the dialog's lifetime; its token goes to both Task.Run and the exporter,
        /// and OnClosed cancels it.
        /// </summary>
        private System.Threading.CancellationTokenSource cancellationTokenSource;
        private WelreLio.___x___________xx_x_xx._x_____xxx_x___xx_x_xxxx brain;
        private ExportBrainView.ExportState state;
        /// <summary>
        /// Captured when export starts so the background task keeps using that exporter even if the
        /// list selection changes later.
        /// </summary>
        private WelreLio.___x__xx_xx____x___x_xx_.__x___xx__xx_xx_x____.IBrainDataExporter selectedExporter;
        /// <summary>
        /// Folder or file chosen for the current export; reset to an empty string at the start of
        /// each OnExportClicked and opened by the open button.
        /// </summary>
        private string exportPath;
        /// <summary>
        /// List rows are built from this list in the same order, so formatList.SelectedRow indexes
        /// it directly.
        /// </summary>
        private System.Collections.Generic.List<WelreLio.___x__xx_xx____x___x_xx_.__x___xx__xx_xx_x____.IBrainDataExporter> exporters = new System.Collections.Generic.List<WelreLio.___x__xx_xx____x___x_xx_.__x___xx__xx_xx_x____.IBrainDataExporter>();
        public ExportBrainView(WelreLio.___x___________xx_x_xx._x_____xxx_x___xx_x_xxxx brain)
        {
            this.brain = brain;
            // The exporters must be filled before BuildLayout, which creates one list row per
            // entry.
            exporters = new System.Collections.Generic.List<WelreLio.___x__xx_xx____x___x_xx_.__x___xx__xx_xx_x____.IBrainDataExporter>()
            {
                new WelreLio.___x__xx_xx____x___x_xx_.__x___xx__xx_xx_x____._xxxx_x_xxxx_x_x____xxx_(),
                new WelreLio.___x__xx_xx____x___x_xx_.__x___xx__xx_xx_x____._xxxxxxxxx__x_x_x_x_xxx_(),
                new WelreLio.___x__xx_xx____x___x_xx_.__x___xx__xx_xx_x____.__xxx__x____x__x_x_____()
            };
            cancellationTokenSource = new System.Threading.CancellationTokenSource();
            // The resource is read before BuildLayout because BuildLayout ends by calling
            // OnFormatSelectionChanged, which searches formatDescriptions; a missing resource
            // makes the StreamReader constructor throw and the dialog cannot be built.
            using (var stream = System.Reflection.Assembly.GetAssembly(typeof(___xx_x__xxx_xxxxx__x__))!
                           .GetManifestResourceStream(Decode(".\n\tïõúÑõÂÆÞß\u0091\u0092¤\u00A0·\u0087", "^þÊC?·¶Áâó")))
            using (var reader = new System.IO.StreamReader(stream!))
            {
                formatDescriptions = reader.ReadToEnd();
            }
            // Setting Ready before UpdateState gives the first layout: description visible,
            // progress and open button hidden.
            state = ExportBrainView.ExportState.Ready;
            BuildLayout();
            UpdateState();
        }
        /// <summary>
        /// XORs every char of text with a mask from key and its position; since XOR undoes itself,
        /// applying it twice with the same key returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum of the first four key chars is cast to char, so it wraps to 16 bits.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; ++i)
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            return new string(chars);
        }
        private void BuildLayout()
        {
            Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(".\n\tïõúÑõÂÆÞß\u0091\u0092¤\u00A0·\u0087", "^þÊC?·¶Áâó"), 0, false);
            // The two columns below each request Width / 2 = 275.
            Width = 550;
            Padding = 0;
            var vbOutermost = new Xwt.VBox();
            Content = vbOutermost;
            var hbExportToFile = new Xwt.HBox();
            vbOutermost.PackStart(hbExportToFile);
            var left = new Xwt.VBox
            {
                WidthRequest = Width / 2,
                Margin = 15
            };
            hbExportToFile.PackStart(left);
            var right = new Xwt.VBox
            {
                WidthRequest = Width / 2,
                Margin = 15, MarginLeft = 0
            };
            hbExportToFile.PackStart(right);
            formatList = new _xxxxx_______x_xx__x__xx
            {
                HeightRequest = 220
            };
            // One row per exporter, in list order, keeping row index and exporter index aligned.
            for (var i = 0; i < exporters.Count; i++)
            {
                // The extension part is added only when the exporter's property is non-null;
                // otherwise the row is the localized name plus a separator.
                var extension = exporters[i].___x___x_x_x__x_xx__xx != null
                        ? Decode("±\u008E", "ï{w¶½ÅWÄ") + exporters[i].___x___x_x_x__x_xx__xx + Decode("I", "|\u0006§6è")
                        : "";
                var format = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(exporters[i]._xx____x_xx___xx_x_xx_xx, 0, false) +
                             Decode("M", "¦ïfpÈ#\n~'") +
                             extension;
                formatList.Items.Add(format);
            }
            left.PackStart(formatList, true);
            formatList.SelectionChanged += OnFormatSelectionChanged;
            // A press counts as a double click when MultiplePress is 2 or when it comes within 0.5
            // s of the last press; presses at 10.0 s and 10.3 s qualify (0.3 < 0.5). lastClickTime
            // is updated on every press, so a third press at 10.6 s also qualifies. Export runs
            // only if exportButton is sensitive, which means a row is selected.
            formatList.ButtonPressed += (sender, e) =>
                                                        {
                                                            // Once an export has started the list is
                                                            // insensitive, so presses are ignored and cannot
                                                            // start a second run.
                                                            if (!formatList.Sensitive) return;
                                                            if (e.MultiplePress == 2
                                                                || lastClickTime.HasValue && (DateTime.Now - lastClickTime.Value < TimeSpan.FromSeconds(0.5)))
                                                            {
                                                                if (exportButton.Sensitive)
                                                                    OnExportClicked(null, null);
                                                                e.Handled = true;
                                                            }

                                                            lastClickTime = DateTime.Now;
                                                        };
            // Fixed-size progress area (178 by 225), hidden until an export starts.
            progressView = new WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx._x_______xxx_x_xxxxx___x(brain.
                                                                                                                                _x__x_x__x___x_______x_x.
                                                                                                                                __xxx___x_x___xxx_xxxx__, brain,
                                                                                                                            false, false, 8, WelreLio._xx__x_x__xx_x___x_xx_._xx_x__xxx_xx_xxxxxx__xx.Object)
            {
                HeightRequest = 178,
                WidthRequest = 225
            };
            right.PackStart(progressView, true, false);
            // The description view comes back through the out parameter and is configured before
            // its host widget is placed in descriptionBox.
            var mainView = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xx__xxx_x_x__x___x(Ixlerio.____x_x___xx_x__xx____.
                                                                                                                _xx____x_x_xx__x_xxxx_xxxx_x__x,
                true, out descriptionView);
            _____x_xxxx_x__xxx___._xx___xxx_x___xx___x_x_(descriptionView._x___x_x_x__xxxxx__xx__x);
            descriptionView._x___x_x_x__xxxxx__xx__x._xx__xx_x____x_x_xxxxx(5, 5, 5, 5);
            descriptionView._x___x_x_x__xxxxx__xx__x._______xxx___xxx_x___x_x();
            descriptionView._x___x_x_x__xxxxx__xx__x._xx_x__x____x_xx___xx_xx = 90;
            mainView.HeightRequest = 270;
            mainView.Margin = 1;

            descriptionBox = new Xwt.HBox
            {
                BackgroundColor = ___xx__x_x____x___x_x__._xxx_xxx_xxxx_x_xxx__x__
            };
            descriptionBox.PackStart(mainView, true);
            right.PackStart(descriptionBox);
            var hbButtons = new Xwt.HBox
            {
                MarginLeft = 15,
                MarginRight = 15,
                MarginBottom = 15
            };
            vbOutermost.PackStart(hbButtons);
            closeButton = new __x__x____x___xxx_x____x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                        Decode("", "T¬DN½ø\u0093:w"),
                                        0, false));
            exportButton = new __x__x____x___xxx_x____x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                        Decode("", "³\u008CÆ¾\u001BØ\u0017G\u0082«4n43¾*:±"),
                                        0, false));
            openButton = new __x__x____x___xxx_x____x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                        Decode("", "Ù\t\u0088é&{"),
                                        0, false));
            __x_xxx__x_x__x____x_._x______x__x_xxxx_____x(closeButton, exportButton, openButton);
            // PackEnd fills from the right edge: on macOS the export button sits rightmost with
            // close and open to its left; elsewhere close is rightmost, then export, then open.
            if (WelreLio.Core.ClientInfo.IsMacOs)
            {
                hbButtons.PackEnd(exportButton);
                hbButtons.PackEnd(closeButton);
                hbButtons.PackEnd(openButton);
            }
            else
            {
                hbButtons.PackEnd(closeButton);
                hbButtons.PackEnd(exportButton);
                hbButtons.PackEnd(openButton);
            }
            closeButton.Clicked += OnCloseClicked;
            exportButton.Clicked += OnExportClicked;
            openButton.Clicked += OnOpenClicked;
            addToIndexCheckBox = new __x__xxx___x__xxxxxx__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                        Decode("¬\u0088\u0087\u0091tyPrCE_P\u0010\t%>3\u0015<\0%\u0018èîñíÉÈÀ", "ß<4\u0099"),
                                        0, false));
            // PackStart puts the checkbox at the left of the button row, away from the buttons
            // packed at the end.
            hbButtons.PackStart(addToIndexCheckBox);

            // Called once by hand so the description and export button sensitivity match the
            // initial empty selection; it needs every widget above, so it stays last.
            OnFormatSelectionChanged(this, EventArgs.Empty);
        }
        private void OnFormatSelectionChanged(object sender, System.EventArgs e)
        {
            // SelectedRow is -1 when nothing is selected.
            if (formatList.SelectedRow != -1)
            {
                exportButton.Sensitive = true;
                var exporter = exporters[formatList.SelectedRow];
                var formatName = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(exporter._xx____x_xx___xx_x_xx_xx,
                                                                                            0, false);
                var formatDescription = GetFormatDescription(formatName);
                descriptionView._x___x_x_x__xxxxx__xx__x.___xxx__xx_xx_x__xx_xx.____x__xx________x_x_x_x(descriptionView._x___x_x_x__xxxxx__xx__x.
                                                                                                                    ___xxx__xx_xx_x__xx_xx._x_x_xx____x_xxx_xx_x__,
                    formatDescription);
                // For exporters with this flag set, the checkbox is forced off and disabled.
                // Otherwise it is enabled only when the brain collection has at least one entry,
                // and its checked state is left as it was.
                if (exporter._xxxx_xxx____x___xx_xxxx)
                {
                    addToIndexCheckBox.State = Xwt.CheckBoxState.Off;
                    addToIndexCheckBox.Sensitive = false;
                }
                else
                {
                    addToIndexCheckBox.Sensitive = brain.__xxxx__xx_xxxx_x___x.Count > 0;
                }
            }
            else
            {
                // With no selection, a description found through a fixed localized name is shown
                // and export is disabled.
                var formatDescription =
                    GetFormatDescription(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decode("", "ÀqJa_«Ù\\i\u009Cõ"), 0, false));
                descriptionView._x___x_x_x__xxxxx__xx__x.___xxx__xx_xx_x__xx_xx.____x__xx________x_x_x_x(descriptionView._x___x_x_x__xxxxx__xx__x.
                                                                                                                    ___xxx__xx_xx_x__xx_xx._x_x_xx____x_xxx_xx_x__,
                    formatDescription);
                exportButton.Sensitive = false;
            }
        }
        /// <summary>
        /// Looks up one format's section: it searches for a marker, the localized format name and a
        /// second marker, then takes the text from that point to the end. That text includes the
        /// heading itself; for example, a match at index 120 in a 1000-char text gives 880 chars
        /// before trimming. Returns null when the heading is absent.
        /// </summary>
        private string GetFormatDescription(string formatName)
        {
            var i = formatDescriptions.IndexOf(Decode("£º", "\u0014%lã\u000B«") +
                                        formatName + 
                                        Decode("T¯", "\u0086\u001Eµ$ /"), StringComparison.Ordinal);
            if (i != -1)
            {
                var substring = formatDescriptions.Substring(i);
                // When a terminator string occurs in the remainder, the section is cut at the
                // first index of a second decoded string.
                if (substring.IndexOf(Decode("CHA®", "ìÉ\u008B×Ìý±û"), StringComparison.Ordinal) != -1)
                    substring = substring.Substring(0, substring.IndexOf(Decode("5\"\u001B\0", ""), StringComparison.Ordinal));
                // Trailing newlines are dropped so the pane does not end with blank lines.
                substring = substring.TrimEnd('\n');
                return substring;
            }
            return null;
        }

        /// <summary>
        /// Maps state onto widget visibility and sensitivity and relabels the close button, using
        /// one label only for Completed. Ready never changes exportButton.Visible, and nothing in
        /// this class sets Ready again after the constructor, so the export button stays hidden
        /// once an export has started.
        /// </summary>
        private void UpdateState()
        {
            closeButton.Label = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    state != ExportBrainView.ExportState.Completed
                        ? Decode("ø´¼»¹³Ê¨\u0093\u0097bmc", "\u008C6·@\u009D\rè")
                        : Decode("TActq\"\u001F*,úݰä\u009CKǶãå\u0085\u0097À²­©\u009DÐ²¬­*……Äbmc", "u\u0097w!(Üh\"D\u009C"),
                0, false);
            switch (state)
            {
                case ExportBrainView.ExportState.Ready:
                    progressView.Visible = false;
                    openButton.Visible = false;
                    descriptionBox.Visible = true;
                    formatList.Sensitive = true;
                    addToIndexCheckBox.Visible = true;
                    break;
                case ExportBrainView.ExportState.Exporting:
                // Stopped uses the running layout, keeping the progress view with its final
                // message on screen but without an open button.
                case ExportBrainView.ExportState.Stopped:
                    exportButton.Visible = false;
                    openButton.Visible = false;
                    progressView.Visible = true;
                    descriptionBox.Visible = false;
                    formatList.Sensitive = false;
                    addToIndexCheckBox.Visible = false;
                    break;
                case ExportBrainView.ExportState.Completed:
                    exportButton.Visible = false;
                    openButton.Visible = true;
                    progressView.Visible = true;
                    descriptionBox.Visible = false;
                    formatList.Sensitive = false;
                    addToIndexCheckBox.Visible = false;
                    break;
            }
        }
        private void OnCloseClicked(object sender, System.EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Cancels first so a running export task and exporter see the token, then releases the
        /// process record and the description view before the base close logic.
        /// </summary>
        protected override void OnClosed()
        {
            cancellationTokenSource.Cancel();
            ClearProcess();
            descriptionView.___x__xxx__x__x__x_x_xx();
            base.OnClosed();
        }
        private void OnOpenClicked(object sender,
            System.EventArgs e)
        {
            _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._x___x__x_xx__x___x_____(exportPath);
        }
        /// <summary>
        /// Assumes a selected row; both the export button's sensitivity and the double-click
        /// handler's check ensure SelectedRow is not -1.
        /// </summary>
        private void OnExportClicked(object sender, System.EventArgs e)
        {
            selectedExporter = exporters[formatList.SelectedRow];
            var fileExtensions = new System.Collections.Generic.List<string>();
            var fileExtension = WelreLio.Core.ClientInfo.IsMacOs
                                    ? selectedExporter.___x___x_x_x__x_xx__xx
                                    : Decode("ùô", "§\u008C?`ºðúRæ") + selectedExporter.___x___x_x_x__x_xx__xx;
            fileExtensions.Add(fileExtension);
            exportPath = "";
            // With the exporter flag false the destination is a folder; with it true it is a
            // single file from a save dialog.
            if (!selectedExporter.___x__x_x_x_____)
            {
                var dlg = new Xwt.SelectFolderDialog(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                                                            Decode("Y[Z^JK\u0002$57\r\u000E^$\u001BééðîçÇÃÒØ¶\u008F»¸\u008C\u0088\u0089¡\u0095pgw", "Õ¹Ü¯ÀÈ\u0014¡\u00957N;"),
                                                                        0, false))
                {
                    Multiselect = false,
                    CanCreateFolders = true
                };
                // Cancelling the dialog returns with state unchanged and exportPath left empty.
                if (!dlg.Run(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_))
                    return;
                // An existing folder that fails the check gets a message and no export; a folder
                // that does not exist skips the check.
                if (System.IO.Directory.Exists(dlg.Folder)
                    && !_x__x___xxxxxx__x_xxxxxx._xxx__xx____xx_x___xxx__(dlg.Folder))
                {
                    _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx.___xx_x_xxx_____xxx____x(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("·\u0081qg}bYMJ^V'i\u001A<(\u000F\u000F", ""), 0,
                            false),
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            Decode("lHGQ78\u00173\0\u0004\0\u0011SÂäþýÅÕçÆò¬¾\u0094µ¯\u0092\u0094¤\u0089lit}{", "\u0004ÃuëRk\u0081á¿<(a\u007F;(¬"), 0,
                            false));
                    return;
                }

                exportPath = dlg.Folder;
            }
            else
            {
                var dlg = new Xwt.SaveFileDialog(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                                                            Decode("\u008F©¨°\u0094\u0099°\u0092bf~\u007F1uHX^!=\u0016>2\0(\u001A\u001BíçèÂôÐÇ×", "\u001BHæ\u0080)"), 0,
                                                                                  false))
                {
                    // The suggested name is a prefix, the current time in a fixed format, a
                    // separator and the exporter's extension.
                    InitialFileName = Decode("ÔàïÉßÀ\u009B", "ê\u0097DÊ®^Ô|FO\u0008H") + DateTime.Now.ToString(Decode("", "´\u001DÇ\u0013B¥")) + 
                               Decode("\u001C", "") + selectedExporter.___x___x_x_x__x_xx__xx
                };
                if (!dlg.Run(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_))
                    return;
                exportPath = dlg.FileName;
                // An existing file at the chosen path is deleted before the export begins, so a
                // later failure leaves no old file there.
                if (System.IO.File.Exists(exportPath))
                    System.IO.File.Delete(exportPath);
            }

            StartExport();
        }

        /// <summary>
        /// Runs on the UI thread: the state and layout switch to Exporting before the task starts,
        /// and any earlier process record is released first.
        /// </summary>
        private void StartExport()
        {
            state = ExportBrainView.ExportState.Exporting;
            UpdateState();
            ClearProcess();
            // The checkbox is read here so the background code works with a plain bool instead of
            // the widget.
            var addToIndex = addToIndexCheckBox.State == Xwt.CheckBoxState.On;
            // Task.Run gets the dialog's token, so if OnClosed has already cancelled it, the
            // delegate does not run at all.
            WelreLio._x_______xxx_xxx__x_x_._x_x___x__xxx_xxx_x__x.EnableExceptionLogging(System.Threading.Tasks.Task.Run(delegate
             {
                 try
                 {
                     processId = System.Guid.NewGuid();
                     // The record starts NotStarted, then gets the new id and type so the exporter
                     // and UpdateProcess refer to this run.
                     backgroundProcess = WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._x_xx___x____xxxx___x("",
                                                                                        brain.___x_______x__x__xxxx___, WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.NotStarted, WelreLio._xx__x_x__xx_x___x_xx_.__xx_x_x_x_xxxxxx_x_x_x.NotIndexed);
                     backgroundProcess.__x___x__xxxxx_xxx__x___ = processId;
                     backgroundProcess.__x_x____x___xx_xx_xx_x = WelreLio._xx__x_x__xx_x___x_xx_._xx_x__xxx_xx_xxxxxx__xx.Object;
                     backgroundProcess.__xx_______xxx__xx__x__ = WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.NotStarted;
                     // Progress 0 marks the start; the exporter then runs synchronously on this
                     // task.
                     UpdateProcess(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "â¡½\rÐ¾ý\u0017\u0011\n¼CÂ"), 0, false), 0);
                     exportResult = selectedExporter.___x_x_xx_xx__xx_x__x(brain, processId, exportPath, addToIndex, cancellationTokenSource.Token, backgroundProcess);
                     // A non-empty result message replaces the default one; both are reported with
                     // progress -1.
                     if (!string.IsNullOrEmpty(exportResult._xx__x_xx_x_x____xxxxx_))
                     {
                         UpdateProcess(exportResult._xx__x_xx_x_x____xxxxx_, -1);
                     }
                     else
                     {
                         UpdateProcess(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "ö\u0081ìÞEi<\t\u0091æ[«ú"), 0, false), -1);
                     }
                 }
                 catch (System.Exception e)
                 {
                     Logger._____x___x___xx_xx_xx_x_(
                         WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_
                                  .___x__x_xxxxxx__xxx_xx_x(Decode("ÓãñãÒÌÓÃÛ¡ìµ»\u0088\u0084\u009A\u0084\u0098%hfhHFH\u0016X<;=+\u0014]N", "ÍzrË`0") + $"{e}"), 343);
                     UpdateProcess(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                                                Decode("ËíìÌØÅüÖ§¡»¼Ì¯\u0091\u009E\u0092ci", ""),  0, false) + 
                            System.Environment.NewLine + e.Message, -1);
                 }
                 // Completed needs a result whose success flag is true; a null result, as after an
                 // exception before assignment, gives Stopped. state is written on the worker
                 // thread and UpdateState is marshalled to the UI thread.
                 state = exportResult?.__x____xx_xxx_x________ == true
                         ? ExportBrainView.ExportState.Completed
                         : ExportBrainView.ExportState.Stopped;
                 Xwt.Application.Invoke(delegate
                {
                    UpdateState();
                }, true);
             }, cancellationTokenSource.Token));
        }

        /// <summary>
        /// Sets the record's status, passes it to the same helper UpdateProcess uses, then drops
        /// the reference so later UpdateProcess calls return early.
        /// </summary>
        private void ClearProcess()
        {
            processId = System.Guid.Empty;
            if (backgroundProcess != null)
            {
                backgroundProcess.__xx_______xxx__xx__x__ = WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Running;
                _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(backgroundProcess);
                backgroundProcess = null;
            }
        }
        private void UpdateProcess(string message,
            int progress)
        {
            // Does nothing before the task has created a record or after ClearProcess has released
            // it.
            if (backgroundProcess == null)
                return;
            backgroundProcess._____xxx___xx__x_xxx_xx = message;
            backgroundProcess._x_xxx__x__xxxx__xxx_xxx = progress;
            _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(backgroundProcess);
        }

        private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Logger = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(Decode("¥\u0090eE|tuM\u0004u]L-9;+L,\u0008\u0007\u0011÷ø×óÀÄÀÑ", "®ùyÏ«tÞ\u0002"));

        /// <summary>
        /// Stopped means the task ended without the success flag, including by an exception;
        /// Completed means the exporter reported success.
        /// </summary>
        private enum ExportState
        {
            Ready = 0,
            Exporting = 1,
            Stopped = 2,
            Completed = 3
        }
    }
}
