/*
 * Runs a dialog that lets the user pick one of three exporters for a brain document, preview a
 * sample of that exporter's output, choose a target folder or file, and run the export on a
 * background task. The exporter list and the list box rows are filled in the same order, so a
 * selected row index is used directly as an index into the exporters. The ExportState field
 * decides which widgets UpdateState shows: StartExport moves it to Exporting, and the task moves
 * it to Done or Failed. Progress goes through a shared progress item that ClearProgress retires,
 * and closing the dialog cancels the shared token.
 */
using Ixlerio.CommandLine.Interfaces;
using System.Reflection;
using WelreLio.__x_x___xx_x_x_x___xx__x.__xx____x_xxx_x__xx___x_;
using WelreLio.Database.Xwt;
using WelreLio.Database.Xwt.Workbench;
using WelreLio.Database.Xwt.Workbench.Command;
using Xwt;
using WelreLio.Core.Search;
using WelreLio.Client;
using WelreLio.Data;
using WelreLio.Core.Tools.Converters;
using WelreLio.Client.V_11;
using WelreLio.Utilities;
using WelreLio.Infrastructure;
using static WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx;
using WelreLio.Client.V_12_3;
using WelreLio.Client.V_18;
using WelreLio.__x_x___xx_x_x_x___xx__x.___x_x__xxx_xxxx_x__xxx;
using WelreLio.__x_x___xx_x_x_x___xx__x.__xx____x_xxx_x__xx___x_._x__xxx_xx_xx_x____xxx_x;
using WelreLio.Client.V_11._x_xx_x_xxx__xxx___x____;
using WelreLio.Client.V_12_3.__xxxx_xxx_x__x_xxxxxx;
using WelreLio.Store;
using WelreLio.Client.V_19_15;
using WelreLio.Core.Search.Filters;
using Ixlerio.__xxxxx__x______x____xx;
using WelreLio.Core._x_xxxxxxx_xx__xxxx__._x_xxxx_xxx_xx_xxxxx_xx.___xxx_x___xxxxxx_x_x__x;
using static WelreLio.Database.Xwt.Workbench.ParsingHelper;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    internal class _xx__x_x__xx_xxxxx__xx_ : __xx_x_xxxx___x__x__x___
    {
        /// <summary>
        /// Dialog phases read by UpdateState; Exporting and Failed share one layout, and only Done
        /// reveals the open button.
        /// </summary>
        enum ExportState
        {
            Selecting,
            Exporting,
            Failed,
            Done
        };

        Xwt.TextEntry infoEntry;
        Xwt.ListBox exporterList;
        Xwt.Button exportButton;
        Xwt.Button openButton;
        Xwt.Button closeButton;
        Ixlerio.IIxlerioWrapperView sampleView;
        Xwt.HBox samplePanel;
        /// <summary>
        /// Whole sample resource, read once in the constructor; GetSample cuts one exporter's
        /// section out of it on each selection change.
        /// </summary>
        string samplesText;
        Xwt.CheckBox optionCheckBox;


        WelreLio.__x_x___xx_x_x_x___xx__x.___x_x__xxx_xxxx_x__xxx._x__xxx_xx_xx_x____xxx_x exportResult;
        /// <summary>
        /// The constructor replaces this list, so the empty list created here is never used for
        /// rows.
        /// </summary>
        List<WelreLio.__x_x___xx_x_x_x___xx__x.___x_x__xxx_xxxx_x__xxx.IBrainDataExporter> exporters = new List<WelreLio.__x_x___xx_x_x_x___xx__x.___x_x__xxx_xxxx_x__xxx.IBrainDataExporter>();

        /// <summary>
        /// Identifies the current export run; it is set to a new Guid inside the task and reset to
        /// Empty by ClearProgress.
        /// </summary>
        Guid operationId = Guid.Empty;

        private static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger logger = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(Decode("ôÏË÷Î¢£¿ö\u009B\u0083\u009E\u009F\u008Flz?]gVBFO\u0006 1;1\u0002", "«Õø&j¦Rj=\u00A0"));

        WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x progressItem;

        WelreLio.__x_x___xx_x_x_x___xx__x.__xx____x_xxx_x__xx___x_.__xxxxxx_x___xx_x__xxx progressView;

        /// <summary>
        /// Time of the last press on the exporter list, used to treat two presses within half a
        /// second as a double click.
        /// </summary>
        DateTime? lastClickTime;
        /// <summary>
        /// Created once per dialog and shared by Task.Run and the exporter; OnClosed cancels it, so
        /// a closed dialog cannot start a new export.
        /// </summary>
        CancellationTokenSource cancellation;
        WelreLio._x__xx_____x____xx_xx_x_.__xx_x_xxx___x_xxxxxxx_x brain;
        ExportState state;
        WelreLio.__x_x___xx_x_x_x___xx__x.___x_x__xxx_xxxx_x__xxx.IBrainDataExporter currentExporter;
        /// <summary>
        /// Folder or file chosen in OnExportClicked; OnOpenClicked also reads it after a successful
        /// export.
        /// </summary>
        string targetPath;

        public _xx__x_x__xx_xxxxx__xx_(WelreLio._x__xx_____x____xx_xx_x_.__xx_x_xxx___x_xxxxxxx_x brainDocument)
        {
            brain = brainDocument;
            // The order of these three exporters is the order of rows in the list box, and row
            // indexes are used to index this list.
            exporters = new List<__x_x___xx_x_x_x___xx__x.___x_x__xxx_xxxx_x__xxx.IBrainDataExporter>() { 
                new __x_x___xx_x_x_x___xx__x.___x_x__xxx_xxxx_x__xxx.___xx_xxxx_xxxxx_xx____(),
                new __x_x___xx_x_x_x___xx__x.___x_x__xxx_xxxx_x__xxx._xx_xx__x_xxxx_x__xx__(),
                new __x_x___xx_x_x_x___xx__x.___x_x__xxx_xxxx_x__xxx._____xxxx__x_x__x__x__() };
            cancellation = new CancellationTokenSource();

            // The manifest resource is read through the assembly that defines the named type; if
            // the resource is absent, the stream is null and the StreamReader constructor throws,
            // so the dialog cannot be built.
            using (var resourceStream = Assembly.GetAssembly(typeof(____xx_xxx_x____x__xx__)).GetManifestResourceStream(Decode("", "ÌR×efT5´ûÚ")))
            using (var reader = new StreamReader(resourceStream))
            {
                samplesText = reader.ReadToEnd();
            }
            // Must be set before UpdateState, and BuildLayout must run first because UpdateState
            // touches every widget it creates.
            state = ExportState.Selecting;

            BuildLayout();
            UpdateState();
        }

        private void BuildLayout()
        {
            Title = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("}G6\"&/&\0\u0011\u001B\u0011â¢ÇóÕÄÊ", "U~'=k\u0090ö"), 0, false);
            Width = 550;
            Padding = 0;

            var mainBox = new VBox();
            Content = mainBox;

            var columns = new HBox();
            mainBox.PackStart(columns);


            // Each column asks for half the 550 dialog width, 275 units, before margins.
            var leftColumn = new VBox()
            {
                WidthRequest = Width / 2d,
                Margin = 15
            };
            columns.PackStart(leftColumn);

            var rightColumn = new VBox()
            {
                WidthRequest = Width / 2d,
                Margin = 15,
                MarginLeft = 0
            };
            columns.PackStart(rightColumn);

            exporterList = new _xxx__xx_xx____xx_xxxxx_()
            {
                HeightRequest = 220
            };
            // Each row label is the localized exporter name, a separator and, when the exporter
            // has a suffix value, that value wrapped in two decoded strings; without one, the
            // wrapper is empty.
            for (int i = 0; i < exporters.Count; i++)
            {
                var extension = exporters[i]._xxxxxx_x__x_x_xxx_x_xxx != null ? Decode("Ú×", "è\u0097\u0006lÆÙ·ÄO")
                    + exporters[i]._xxxxxx_x__x_x_xxx_x_xxx
                    + Decode("\u001E", "\u00937\u0004h>¾%j¼\u001AÝøN") : "";
                var title = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(exporters[i].__x__xxx_x_x____x_x__xxx, 0, false) + Decode("\u009B", "Ú\u0089©\u00AD«g") + extension;
                exporterList.Items.Add(title);
            }
            leftColumn.PackStart(exporterList, true);
            exporterList.SelectionChanged += OnExporterSelectionChanged;
            // Presses are ignored while the list is disabled, which UpdateState does during and
            // after an export, so a double click cannot start a second run.
            exporterList.ButtonPressed += delegate (object sender, ButtonEventArgs e)
            {
                if (!exporterList.Sensitive) return;
                // A press counts as a double click if the toolkit reports a second press, or if it
                // comes less than 0.5 s after the previous press; for example, presses at 10.0 s
                // and 10.3 s trigger an export.
                if (e.MultiplePress == 2 ||
                    (lastClickTime != null && (DateTime.Now - lastClickTime.Value) < TimeSpan.FromSeconds(0.5)))
                {
                    // Export runs only when the export button is enabled, which
                    // OnExporterSelectionChanged allows only with a row selected, so
                    // OnExportClicked never indexes with -1.
                    if (exportButton.Sensitive) OnExportClicked(null, null);
                    e.Handled = true;
                }
                // Updated on every accepted press, so a third quick press also counts as a double
                // click of the second.
                lastClickTime = DateTime.Now;
            };

            // Hidden while Selecting; UpdateState shows it once an export starts.
            progressView = new WelreLio.__x_x___xx_x_x_x___xx__x.__xx____x_xxx_x__xx___x_.__xxxxxx_x___xx_x__xxx(brain.__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_, brain, false, false, 8, WelreLio._xxxxx_xxxx__x_xx____x.__xxxx____x____xxxxx___.__x_______x___);
            progressView.HeightRequest = 178;
            progressView.WidthRequest = 225;
            rightColumn.PackStart(progressView, true, false);

            Widget sampleWidget = __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.____xxx__x__xx_xx_xxxxx_(Ixlerio._x___x_x_x___x___x___x__.ReadOnly, true, out sampleView);

            _x__x_x_xxxx_x_xx__x__.__xxx_xx_x____xx_x_x_x__(sampleView.__xxx_x_x___xxx__xxxx);

            sampleView.__xxx_x_x___xxx__xxxx.__xx__xx_x__xx_x__x_x_xx(5, 5, 5, 5);
            sampleView.__xxx_x_x___xxx__xxxx._x__xx__x_xxx_xx______xx();
            sampleView.__xxx_x_x___xxx__xxxx.___xx__x_____x___xx___x = 90;

            sampleWidget.HeightRequest = 270;
            sampleWidget.Margin = 1;
            // The sample editor sits in a colored panel with a 1-unit margin, so the panel color
            // shows as a thin border.
            samplePanel = new HBox()
            {
                BackgroundColor = ___xxxxxxxxxxxx____x____.____xxx___x____xx___xxxx
            };
            samplePanel.PackStart(sampleWidget, true);

            rightColumn.PackStart(samplePanel);

            var buttonRow = new HBox
            {
                MarginLeft = 15,
                MarginRight = 15,
                MarginBottom = 15
            };
            mainBox.PackStart(buttonRow);


            closeButton = new _xx__x___x__x_x__x__x_xx(_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("\u0082²º¡³\u008DÄ²\u0099ndky", "Ý~\u0015Oj}5âÜ\u000B"), 0, false));
            exportButton = new _xx__x___x__x_x__x__x_xx(_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("", "ú\u0096hßx}ß\u001BÈ\u0097"), 0, false));
            openButton = new _xx__x___x__x_x__x__x_xx(_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("\\XWAGH\u0007#040\u0001C'\u0013íþÂòíÐÀÇø´¼»¹³", "ØaÁ\u001DNHæ\u0018"), 0, false));

            __xx_x_xxxx___x__x__x___.__x__x_x_x__xxxx___x__x_(new Widget[] { closeButton, exportButton, openButton });

            // PackEnd places the first widget at the far end, so on Mac the export button is
            // rightmost, followed by close and open; elsewhere close is rightmost, followed by
            // export and open.
            if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac)
            {
                buttonRow.PackEnd(exportButton);
                buttonRow.PackEnd(closeButton);
                buttonRow.PackEnd(openButton);
            }
            else
            {
                buttonRow.PackEnd(closeButton);
                buttonRow.PackEnd(exportButton);
                buttonRow.PackEnd(openButton);
            }

            closeButton.Clicked += OnCloseClicked;
            exportButton.Clicked += OnExportClicked;
            openButton.Clicked += OnOpenClicked;

            optionCheckBox = new _x_xxxxx_x____x_x_xx_x_x(_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("Æòá÷íÒéÝÚ®¦·ù\u0092\u008C\u0081\u009A\u008EVfCrr@OGS.&", "nþg®§Mgcñ"), 0, false));
            buttonRow.PackStart(optionCheckBox);

            // Called once with no row selected, so the preview shows the sample for the fallback
            // title and the export button starts disabled.
            OnExporterSelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps the export button, the sample preview and the option checkbox in step with the
        /// selected row.
        /// </summary>
        void OnExporterSelectionChanged(object sender, EventArgs e)
        {
            if (exporterList.SelectedRow != -1)
            {
                exportButton.Sensitive = true;
                var exporter = exporters[exporterList.SelectedRow];
                var title = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(exporter.__x__xxx_x_x____x_x__xxx, 0, false);
                // The sample is looked up by the localized title, so the title must match the
                // section header in the sample resource; if no section matches, null is passed to
                // the preview.
                var sample = GetSample(title);
                sampleView.__xxx_x_x___xxx__xxxx._xx_x_x__xxx_x___xxx_x__._x__xx_xx_x__x_x_x_xx_(sampleView.__xxx_x_x___xxx__xxxx._xx_x_x__xxx_x___xxx_x__._x____xx__x__x_xxxxxxx_x, sample);
                // Exporters with this flag set always run with the option off; the others enable
                // it only when the brain's collection has at least one entry.
                if (exporter.__x_x_________x___xxxxxx)
                {
                    optionCheckBox.State = CheckBoxState.Off;
                    optionCheckBox.Sensitive = false;
                }
                else
                {
                    optionCheckBox.Sensitive = brain.______x_xx___xx_x_x_xx_x.Count > 0;
                }
            }
            else
            {
                var sample = GetSample(_xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("", ""), 0, false));
                sampleView.__xxx_x_x___xxx__xxxx._xx_x_x__xxx_x___xxx_x__._x__xx_xx_x__x_x_x_xx_(sampleView.__xxx_x_x___xxx__xxxx._xx_x_x__xxx_x___xxx_x__._x____xx__x__x_xxxxxxx_x, sample);
                exportButton.Sensitive = false;
            }
        }

        /// <summary>
        /// Finds the header made of a decoded prefix, the title and a decoded suffix using ordinal
        /// search, and returns the text from that header onward. The section is cut just before the
        /// terminator when one is present, and trailing newlines are removed. It returns null when
        /// the header is absent.
        /// </summary>
        string GetSample(string title)
        {
            var start = samplesText.IndexOf(Decode("¢¥", "Wl\u0010´,O(") + title + Decode("kb", "L;á×\toøì"), StringComparison.Ordinal);
            if (start != -1)
            {
                var sample = samplesText.Substring(start);
                if (sample.IndexOf(Decode("àéæÏ", ""), StringComparison.Ordinal) != -1)
                    sample = sample.Substring(0, sample.IndexOf(Decode("mzsx", "^@*w\u000B´jÇä\u0089\u0012"), StringComparison.Ordinal));
                sample = sample.TrimEnd('\n');
                return sample;
            }
            return null;
        }


        /// <summary>
        /// Sets visibility and sensitivity for the current state; the Selecting case leaves the
        /// export button as it is, so its enabled flag stays under the control of the selection
        /// handler. It must run on the UI thread, which is why the background task sends its call
        /// through Application.Invoke.
        /// </summary>
        void UpdateState()
        {
            // The close button gets one label in Done and another in every other state.
            closeButton.Label = _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(state != ExportState.Done ? Decode("", "\u001E?fb:ûã\u008B$¥") : Decode("", "ó[DUâ"), 0, false);
            switch (state)
            {
                default:
                    break;
                case ExportState.Selecting:
                    progressView.Visible = false;
                    openButton.Visible = false;
                    samplePanel.Visible = true;
                    exporterList.Sensitive = true;
                    optionCheckBox.Visible = true;
                    break;
                case ExportState.Exporting:
                case ExportState.Failed:
                    exportButton.Visible = false;
                    openButton.Visible = false;
                    progressView.Visible = true;
                    samplePanel.Visible = false;
                    exporterList.Sensitive = false;
                    optionCheckBox.Visible = false;
                    break;
                case ExportState.Done:
                    exportButton.Visible = false;
                    openButton.Visible = true;
                    progressView.Visible = true;
                    samplePanel.Visible = false;
                    exporterList.Sensitive = false;
                    optionCheckBox.Visible = false;
                    break;
            }
        }

        void OnCloseClicked(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns the text with each character XORed with (seed + 7·i) % 255, where seed is the
        /// sum of the key's first four characters cast to char. Because % binds tighter than ^, a
        /// seed of 300 gives a mask of (300 + 14) % 255 = 59 at i = 2. The key needs at least four
        /// characters, or key[3] throws IndexOutOfRangeException. XOR is its own inverse, so the
        /// same call both encodes and restores a string.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        void OnExportClicked(object sender, EventArgs e)
        {
            // Relies on a row being selected, because SelectedRow is used directly as an index.
            currentExporter = exporters[exporterList.SelectedRow];

                List<string> extensions = new List<string>();
                var extension = WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac ? currentExporter._xxxxxx_x__x_x_xxx_x_xxx : Decode("\u0089\u0084", "") + currentExporter._xxxxxx_x__x_x_xxx_x_xxx;
                extensions.Add(extension);

                // Reset first, so cancelling a dialog leaves an empty path rather than the path
                // from an earlier run.
                targetPath = "";
                // Exporters without this flag get a folder picker and those with it get a
                // save-file dialog; closing either dialog without confirming returns before any
                // export starts.
                if (!currentExporter._x__xxxxxx_x_x___xx__xx_)
                {
                    var folderDialog = new Xwt.SelectFolderDialog(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("", ""), 0, false));
                    folderDialog.Multiselect = false;
                    folderDialog.CanCreateFolders = true;
                    if (!folderDialog.Run(__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_)) return;
                    // An existing folder that fails the check produces a message box, and the
                    // method returns without setting targetPath.
                    if (Directory.Exists(folderDialog.Folder) && !______xxx_x__xxxxxxx_x_x.__xx____x__x___xxxx(folderDialog.Folder))
                    {
                        __x_xx___x__xxx____xx_._xx_xxx_______x____x__._xxxxxxxx__x_x_x_x___x_x(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("", ""), 0, false),
                            WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("", "Çvà\u0015©\u000F«"), 0, false));
                        return;
                    }
                    targetPath = folderDialog.Folder;
                }
                else
                {
                    var fileDialog = new Xwt.SaveFileDialog(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("", "e¥\u0087Dw[&M"), 0, false));
                    // The suggested name is a decoded prefix, the current time in a decoded
                    // format, a separator and the exporter's suffix value.
                    fileDialog.InitialFileName = Decode("Æòá÷íÒ\u008D", "") + DateTime.Now.ToString(Decode("\u0002ûðéºÓè\u0081×Þ", "è¯ìõ\u00ADe\u00A0Uñ\"\u0014\u009Cø")) + Decode("\u009E", "¡N\u009A&Ð¸\u0083Ý") + currentExporter._xxxxxx_x__x_x_xxx_x_xxx;
                    if (!fileDialog.Run(__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_)) return;
                    targetPath = fileDialog.FileName;
                    // An existing file at the chosen path is deleted before the export starts.
                    if (File.Exists(targetPath)) File.Delete(targetPath);
                }
            StartExport();
        }

        /// <summary>
        /// Puts the dialog into Exporting on the UI thread, then runs the exporter on a thread-pool
        /// task. The task reports progress and at the end sets the state to Done or Failed,
        /// marshalling UpdateState back to the UI thread.
        /// </summary>
        void StartExport()
        {
            state = ExportState.Exporting;
            UpdateState();
            // Retires any progress item left from an earlier run before the task creates a new
            // one.
            ClearProgress();

            // The checkbox is read here on the UI thread, so the task does not read the widget.
            bool optionChecked = optionCheckBox.State == CheckBoxState.On;
            WelreLio._x_x_xxx__x____x_xx_xx.__x___xx__x__xxxx_xx_x.EnableExceptionLogging(Task.Run(() =>
                {
                    try
                    {
                        operationId = Guid.NewGuid();
                        progressItem = WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x.__xxx_xx_xxx___x_x_x_xxx("",
                            brain._x_xx__x_xx__x_xx_xxxx_, WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.____, WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x.______xxx);
                        progressItem.____x_xxx_x________xxxx_ = operationId;
                        progressItem._x_xx_x_xxx__xxx___x____ = WelreLio._xxxxx_xxxx__x_xx____x.__xxxx____x____xxxxx___.__x_______x___;
                        progressItem.__x_x__xxx__xx__xx_x_x_x = WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.____;

                        // Progress 0 marks the start; the later calls pass -1 together with the
                        // final message.
                        ReportProgress(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("", "\u001DFìì"), 0, false), 0);

                        // The exporter gets the token, so closing the dialog can stop a running
                        // export, and it gets the progress item so it can report its own progress.
                        exportResult = currentExporter._x__xxxxx___xxx__xx(brain, operationId, targetPath, optionChecked, cancellation.Token, progressItem);
                        // A non-empty message from the result is shown as given; otherwise a
                        // generic completion text is shown.
                        if (!string.IsNullOrEmpty(exportResult._x__xxx_x_x_x____x_x__x))
                        {
                            ReportProgress(exportResult._x__xxx_x_x_x____x_x__x, -1);
                        }
                        else
                        {
                            ReportProgress(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("uON*>'\u001E\u0008\t\u0003\u0019\u001AªÎêéÏÕÚöÓ®º½½«\u0083", "q\u001Dò®"), 0, false), -1);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are caught inside the task, so a failing exporter reports
                        // through the logger and progress item and still reaches the state update
                        // below.
                        logger._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("2\0\u0010\u0004óïòìúÂ\u008DÒÚ«¥¥¥»Å\u0088\u0086\u0088kgw7{]\\\\H5ro", "t\u0087D'l") + ex, Array.Empty<object>()), 334);
                        ReportProgress(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("", "ê-¶Ü!\tvrY&"), 0, false) + Environment.NewLine + ex.Message, -1);
                    }
                    // Done requires a result whose flag is set; a null result or a cleared flag
                    // gives Failed.
                    state = (exportResult?._x_xx_x_x___x__x__xx__xx ?? false) ? ExportState.Done : ExportState.Failed;
                    // The state change is made on the task thread, but the widgets are updated
                    // only inside this UI-thread invocation.
                    Xwt.Application.Invoke(() => UpdateState(), true);
                }, cancellation.Token));
        }

        /// <summary>
        /// Marks the current progress item Finished, passes it on once more and drops it, so later
        /// ReportProgress calls return without effect.
        /// </summary>
        void ClearProgress()
        {
            operationId = Guid.Empty;
            if (progressItem != null)
            {
                progressItem.__x_x__xxx__xx__xx_x_x_x = WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.Finished;
                __x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(progressItem);
                progressItem = null;
            }
        }

        /// <summary>
        /// Copies the message and value onto the progress item and passes it on; the call does
        /// nothing once ClearProgress has dropped the item, for example after the dialog is closed.
        /// </summary>
        void ReportProgress(string message, int progress)
        {
            if (progressItem == null)
                return;
            progressItem.__x__xx_x__x___xx_xx__x_ = message;
            progressItem.__x___xxxxxx_x__xxx__ = progress;
            __x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(progressItem);
        }

        /// <summary>
        /// Cancels the token before clearing progress, so a running exporter is asked to stop and
        /// its later reports are ignored.
        /// </summary>
        protected override void OnClosed()
        {
            cancellation.Cancel();
            ClearProgress();
            sampleView.__x_xxx___x__x____xx__x_();
            base.OnClosed();
        }

        /// <summary>
        /// Uses the path from the last successful export; the open button is visible only in Done,
        /// so targetPath is set when this runs.
        /// </summary>
        void OnOpenClicked(object sender, EventArgs e)
        {
            __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.__xx_x_x___xxxxx_xx_xx(targetPath);
        }
    }
}
