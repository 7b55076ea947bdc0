/*
 * Provides a dialog for exporting brain data with one of three exporters: the user picks a row,
 * chooses a target folder or file, and the export runs on a worker thread. The worker reports
 * through a BackgroundTask shown in the progress view. A four-value state field drives
 * UpdateState, which swaps the description pane for the progress view and changes which buttons
 * show. Per-exporter help is cut out of one embedded text resource by heading. Closing the window
 * cancels the shared token and stops the task.
 */
using Ixlerio;
using Ixlerio.Views;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Desktop;
using WelreLio.Export.Exporters;
using WelreLio.Export.Views;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Export {
    internal class ExportWindow : BaseWindow {
        /// <summary>
        /// Ready lasts until an export starts; Exporting covers the worker's run; Completed or
        /// Failed is then chosen from the result's Succeeded flag. The state never returns to
        /// Ready, so each window runs at most one export.
        /// </summary>
        private enum ExportState {
            Ready,
            Exporting,
            Failed,
            Completed
        }

        private static readonly ILogger _logger = LogManager.GetLogger(DecodeString("3\u0006\u0010>ñëøö±âÈÇÐ¶¦\u00A0ù\u009B\u009D\u009C\u009C\u0088vMyvrJK", "NfS_7\u0019\u001F¦"));
        private TextEntry _textEntry;
        private ListBox _exporterList;
        private Button _exportButton;
        private Button _openButton;
        private Button _closeButton;
        private IIxlerioWrapperView _descriptionView;
        private HBox _descriptionBox;
        /// <summary>
        /// Rows in _exporterList are added in this list's order, so a selected row index is used
        /// directly as an index into this list.
        /// </summary>
        private List<IBrainDataExporter> _exporters = new List<IBrainDataExporter>();
        private string _helpText;
        private CheckBox _selectedOnlyCheckBox;

        /// <summary>
        /// Written on the worker thread; if Export throws before returning, this stays null and the
        /// final state becomes Failed.
        /// </summary>
        private ExportResult _exportResult;

        private Guid _taskId;
        /// <summary>
        /// Created inside the worker; StopTask and UpdateTaskStatus read it from either thread.
        /// </summary>
        private BackgroundTask _task;

        private TaskProgressView _progressView;
        /// <summary>
        /// Time of the previous button press on the list, used as a double-click fallback.
        /// </summary>
        private DateTime? _lastClickTime;
        /// <summary>
        /// One source for the window's lifetime, passed both to Task.Run and to the exporter;
        /// OnClosed cancels it.
        /// </summary>
        private CancellationTokenSource _cancellation;
        private MainWindow _mainWindow;
        private ExportState _state;
        private IBrainDataExporter _currentExporter;
        /// <summary>
        /// Either the chosen folder or the chosen file; the Open button hands it to the desktop
        /// service.
        /// </summary>
        private string _exportPath;

        /// <summary>
        /// The help text must be loaded before BuildUi, because BuildUi ends by calling
        /// OnExporterSelectionChanged, which reads _helpText. UpdateState runs last because it
        /// touches widgets that BuildUi creates.
        /// </summary>
        public ExportWindow(MainWindow mainWindow) {
            _mainWindow = mainWindow;
            _exporters = new List<IBrainDataExporter> {
                new TreeExporter(),
                new ProfileExporter(),
                new NotesExporter()
            };
            _cancellation = new CancellationTokenSource();
            // The whole help resource is read once from the assembly that defines ExportResources
            // and kept as one string.
            using (Stream stream = Assembly.GetAssembly(typeof(ExportResources)).GetManifestResourceStream(DecodeString("TokWnBC_\u0016{#>?/\r\u0019^2\u0006õãáîéÍÃÆé¡³¦\u0086\u0085\u0089Ã\u00A0¯*\u007Fjm", "Ö\u007FÝË\u007F")))
            using (StreamReader reader = new StreamReader(stream))
                _helpText = reader.ReadToEnd();
            _state = ExportState.Ready;
            BuildUi();
            UpdateState();
        }

        /// <summary>
        /// Lays out two columns, each half the window width (550 / 2 = 275), above a row of
        /// buttons.
        /// </summary>
        private void BuildUi() {
            Title = Localization.GetString(DecodeString("ù»º¾ª«¢\u0084\u0095\u0097lm?LvRAQ", "-$\u0086ä¯E\u0002Öz"), 0, false);
            Width = 550;
            Padding = 0;
            var mainBox = new VBox();
            Content = mainBox;
            var columnsBox = new HBox();
            mainBox.PackStart(columnsBox);
            var leftColumn = new VBox {
                WidthRequest = Width / 2,
                Margin = new WidgetSpacing(15, 15, 15, 15)
            };
            columnsBox.PackStart(leftColumn);
            // The right column has no left margin, so the gap between the columns is only the left
            // column's 15-pixel right margin.
            var rightColumn = new VBox {
                WidthRequest = Width / 2,
                Margin = new WidgetSpacing(15, 15, 15, 15) {
                    Left = 0
                }
            };

            columnsBox.PackStart(rightColumn);
            _exporterList = new StyledListBox {
                HeightRequest = 220
            };
            // Each row shows the localized exporter name, a separator and, for exporters with a
            // file extension, that extension wrapped in extra text.
            for (var i = 0; i < _exporters.Count; i++) {
                var extensionText = _exporters[i].FileExtension != null
                    ? DecodeString("\u000B\u0004", "") + _exporters[i].FileExtension + DecodeString("Þ", "")
                    : "";
                string item = Localization.GetString(_exporters[i].NameKey, 0, false) + DecodeString("¦", "\u000B3º\u008D8DÖÌ\u001D") + extensionText;
                _exporterList.Items.Add(item);
            }
            leftColumn.PackStart(_exporterList, true);
            _exporterList.SelectionChanged += OnExporterSelectionChanged;
            // Presses are ignored once the list is disabled during an export. A press counts as a
            // double click if the toolkit reports it as one or if it comes within 0.5 s of the
            // previous press. For example, presses at 0.0 s and 0.3 s start an export, but only
            // when the export button is enabled, meaning a row is selected.
            _exporterList.ButtonPressed += delegate(object sender, ButtonEventArgs args) {
                if (!_exporterList.Sensitive)
                    return;
                if (args.MultiplePress == 2 || _lastClickTime != null && DateTime.Now - _lastClickTime < TimeSpan.FromSeconds(0.5)) {
                    if (_exportButton.Sensitive)
                        OnExportClicked(null, null);
                    args.Handled = true;
                }
                // Updated on every press, so a third quick press also counts as a double click.
                _lastClickTime = DateTime.Now;
            };
            // Shows only export-kind tasks from the brain's task list; UpdateState hides it until
            // an export starts.
            _progressView = new TaskProgressView(_mainWindow.Brain.Tasks, _mainWindow, false, false, 8, TaskKind.Export) {
                HeightRequest = 178,
                WidthRequest = 225
            };
            rightColumn.PackStart(_progressView, true, false);
            var descriptionWidget = Services.Desktop.CreateIxlerioWidget(IxlerioViewType.Html, true, out _descriptionView);
            IxlerioStyles.ApplyDefaultStyle(_descriptionView.TextView);
            _descriptionView.TextView.SetPadding(5, 5, 5, 5);
            _descriptionView.TextView.MakeReadOnly();
            _descriptionView.TextView.FontScale = 90;

            descriptionWidget.HeightRequest = 270;
            // With a one-pixel margin, the box's border-colored background shows as a thin frame
            // around the HTML view.
            descriptionWidget.Margin = 1;
            _descriptionBox = new HBox {
                BackgroundColor = ThemeColors.Border
            };
            _descriptionBox.PackStart(descriptionWidget, true);
            rightColumn.PackStart(_descriptionBox);
            var buttonBox = new HBox {
                MarginLeft = 15, MarginRight = 15, MarginBottom = 15
            };
            mainBox.PackStart(buttonBox);
            _closeButton = new StyledButton(Localization.GetString(DecodeString("´\u0088qx|t\u000FkNX^!'", ""), 0, false));
            _exportButton = new StyledButton(Localization.GetString(DecodeString("IkjNZ[rT%'=>N\"\u0016\u0005\u0013ñþÓíëÒÂÚ", ".·È]eº:%E"), 0, false));
            _openButton = new StyledButton(Localization.GetString(DecodeString("", "$¦ºØH\u0018\u00ADY¢"), 0, false));
            BaseWindow.EqualizeButtonWidths(new Widget[] {
                _closeButton,
                _exportButton,
                _openButton
            });
            // PackEnd places the first packed widget at the far end, so on Mac the export button
            // is rightmost; elsewhere the close button is rightmost.
            if (OSInfo.IsMac) {
                buttonBox.PackEnd(_exportButton);
                buttonBox.PackEnd(_closeButton);
                buttonBox.PackEnd(_openButton);
            }
            else {
                buttonBox.PackEnd(_closeButton);
                buttonBox.PackEnd(_exportButton);
                buttonBox.PackEnd(_openButton);
            }
            _closeButton.Clicked += OnCloseClicked;
            _exportButton.Clicked += OnExportClicked;
            _openButton.Clicked += OnOpenClicked;
            _selectedOnlyCheckBox = new StyledCheckBox(Localization.GetString(DecodeString("[]\\\\H5\u000C&71\u000B\u000C\\5éêçáÈÌùÔÔÚ¥¹½´\u008C", "µÖ;Vû>"), 0, false));
            buttonBox.PackStart(_selectedOnlyCheckBox);
            // Fills the description with the default help section and disables the export button,
            // because no row is selected yet.
            OnExporterSelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// With a row selected, this enables export and shows the help section whose heading is the
        /// exporter's localized name. The selected-only box is forced off and disabled for
        /// exporters that ignore selection; otherwise it is enabled only while the main window has
        /// selected thoughts. With no row selected, it shows the default section and disables
        /// export.
        /// </summary>
        private void OnExporterSelectionChanged(object sender, EventArgs e) {
            if (_exporterList.SelectedRow != -1) {
                _exportButton.Sensitive = true;
                IBrainDataExporter exporter = _exporters[_exporterList.SelectedRow];
                var exporterName = Localization.GetString(exporter.NameKey, 0, false);
                var helpSection = GetHelpSection(exporterName);
                _descriptionView.TextView.Document.ReplaceContent(_descriptionView.TextView.Document.WholeRange, helpSection);
                if (exporter.IgnoresSelection) {
                    _selectedOnlyCheckBox.State = CheckBoxState.Off;
                    _selectedOnlyCheckBox.Sensitive = false;
                    return;
                }
                _selectedOnlyCheckBox.Sensitive = _mainWindow.SelectedThoughts.Count > 0;
                return;
            }
            var defaultHelp = GetHelpSection(Localization.GetString(DecodeString("óÅ´¤\u00A0\u00AD¤\u008E\u008F\u0099\u0093c%FpTKK", "OC\u0017\rz+-\u0015"), 0, false));
            _descriptionView.TextView.Document.ReplaceContent(_descriptionView.TextView.Document.WholeRange, defaultHelp);
            _exportButton.Sensitive = false;
        }

        /// <summary>
        /// Finds the first ordinal match of a heading built as prefix + name + suffix. It takes the
        /// text from that heading onward and, when a terminator follows, cuts just before it.
        /// Trailing newlines are then trimmed. It returns null when the heading does not occur.
        /// </summary>
        private string GetHelpSection(string sectionName) {
            int start = _helpText.IndexOf(DecodeString("¤¿", "") + sectionName + DecodeString("ÌÇ", "üô²B¥"), StringComparison.Ordinal);
            if (start != -1) {
                var section = _helpText.Substring(start);
                if (section.IndexOf(DecodeString("\u0097üõâ", "sòõ^[e<DÓÊ1é+\u0098"), StringComparison.Ordinal) != -1) {
                    section = section.Substring(0, section.IndexOf(DecodeString("ÃÈÁ)", "1X\u008AÚf`[ú"), StringComparison.Ordinal));
                }

                section = section.TrimEnd(new char[] {
                    '\n'
                });
                return section;
            }
            return null;
        }

        /// <summary>
        /// The close button's label depends only on whether the state is Completed. Exporting and
        /// Failed share one layout, so the progress view stays up and an error status written to
        /// the task stays readable.
        /// </summary>
        private void UpdateState() {
            _closeButton.Label = Localization.GetString(_state != ExportState.Completed ? DecodeString(",\0\u0008÷åÿ¶ÜÇÃ×Þ®", "\u001F\"¬\u0080ªú½") : DecodeString("", "¯z\u008A\u0004§®"), 0, false);
            switch (_state) {
                case ExportState.Ready:
                    _progressView.Visible = false;
                    _openButton.Visible = false;
                    _descriptionBox.Visible = true;
                    _exporterList.Sensitive = true;
                    _selectedOnlyCheckBox.Visible = true;
                    break;
                case ExportState.Exporting:
                case ExportState.Failed:
                    _exportButton.Visible = false;
                    _openButton.Visible = false;
                    _progressView.Visible = true;
                    _descriptionBox.Visible = false;
                    _exporterList.Sensitive = false;
                    _selectedOnlyCheckBox.Visible = false;
                    break;
                case ExportState.Completed:
                    _exportButton.Visible = false;
                    _openButton.Visible = true;
                    _progressView.Visible = true;
                    _descriptionBox.Visible = false;
                    _exporterList.Sensitive = false;
                    _selectedOnlyCheckBox.Visible = false;
                    break;
            }
        }

        private void OnCloseClicked(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Cancelling first lets a running exporter that watches the token stop. Then the task is
        /// marked Stopped with the host, and the HTML view is released.
        /// </summary>
        protected override void OnClosed() {
            _cancellation.Cancel();
            StopTask();
            _descriptionView.Release();
            base.OnClosed();
        }

        private void OnOpenClicked(object sender, EventArgs e) {
            Services.Desktop.OpenPath(_exportPath);
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, truncated to a char. Character i
        /// is XORed with (seed + 7i) mod 255; with a seed of 10, index 0 uses 10 and index 1 uses
        /// 17. Because XOR is applied the same way, running the method twice with the same key
        /// returns the input.
        /// </summary>
        private static string DecodeString(string data, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            return new string(chars);
        }

        /// <summary>
        /// This reads the selected row directly and relies on callers that check the export button
        /// is enabled. Cancelling either dialog returns with the state still Ready.
        /// </summary>
        private void OnExportClicked(object sender, EventArgs e) {
            _currentExporter = _exporters[_exporterList.SelectedRow];

            _exportPath = "";
            // Exporters that don't write a single file need a folder, and that folder must not
            // exist yet or must be empty.
            if (!_currentExporter.ExportsToFile) {
                var folderDialog = new SelectFolderDialog(Localization.GetString(DecodeString("ßÙØÀÄÉ\u0080¢³µ\u008F\u0080À¦\u0099hnqmfHBQY1\u000E893\t\n \u0012öåõ", "]QÍ\u001E\u0018Ú\u000Bq"), 0, false)) {
                    Multiselect = false,
                    CanCreateFolders = true
                };
                if (!folderDialog.Run(WindowManager.ActiveWindow))
                    return;
                if (Directory.Exists(folderDialog.Folder) && !DirectoryHelper.IsEmpty(folderDialog.Folder)) {
                    // A non-empty existing folder shows a message and aborts without exporting.
                    Services.Host.ShowMessage(Localization.GetString(DecodeString("óÅ´¤\u00A0\u00AD¤\u008E\u008F\u0099\u0093c%FpTKK", "u\u00A0°ï¹^«¯ß<-þ\u0005"), 0, false), Localization.GetString(DecodeString("lHGQ78\u00173\0\u0004\0\u0011SÂäþýÅÕçÆò¬¾\u0094µ¯\u0092\u0094¤\u0089lit}{", "\u0017ô¯mÁ\u000F"), 0, false));
                    return;
                }
                _exportPath = folderDialog.Folder;
            }
            else {
                var saveDialog = new SaveFileDialog(Localization.GetString(DecodeString("", ""), 0, false)) {
                    // The default file name is a fixed prefix, the current time in a fixed format,
                    // a separator and the exporter's extension.
                    InitialFileName = DecodeString("ª\u008E\u008Dj~g:", "") + DateTime.Now.ToString(DecodeString("¼µª£Ì¥¢Û\u0099a", "'\u00AD\u0002îV@0;\u009E")) + DecodeString("\u0014", "\u0081\u000C \u008CoPq") + _currentExporter.FileExtension
                };
                if (!saveDialog.Run(WindowManager.ActiveWindow))
                    return;
                _exportPath = saveDialog.FileName;

                // An existing file at the chosen path is deleted before the exporter runs.
                if (File.Exists(_exportPath)) {
                    File.Delete(_exportPath);
                }
            }
            StartExport();
        }

        /// <summary>
        /// Switches the UI to Exporting before the worker starts and stops any earlier task first.
        /// The checkbox is read here, so the worker uses its value as of the click.
        /// </summary>
        private void StartExport() {
            _state = ExportState.Exporting;
            UpdateState();
            StopTask();
            bool selectedOnly = _selectedOnlyCheckBox.State == CheckBoxState.On;
            TaskErrorLogging.EnableExceptionLogging(Task.Run(delegate {
                try
                {
                    _taskId = Guid.NewGuid();
                    // The new task reaches the host only through the first UpdateTaskStatus call
                    // below, which sets progress to 0. Both outcomes later set progress to -1.
                    _task = BackgroundTask.Create("", _mainWindow.BrainId, BackgroundTask.TaskState.Running, TaskOptions.None);
                    _task.Id = _taskId;
                    _task.Kind = TaskKind.Export;
                    _task.State = BackgroundTask.TaskState.Running;
                    UpdateTaskStatus(Localization.GetString(DecodeString("", ""), 0, false), 0);
                    // The exporter gets the same token and task, so it can report its own progress
                    // and honor cancellation.
                    _exportResult = _currentExporter.Export(_mainWindow, _taskId, _exportPath, selectedOnly, _cancellation.Token, _task);
                    if (!string.IsNullOrEmpty(_exportResult.Message)) {
                        UpdateTaskStatus(_exportResult.Message, -1);
                    }
                    else {
                        UpdateTaskStatus(Localization.GetString(DecodeString("", ""), 0, false), -1);
                    }
                }
                catch(Exception exception)
                {
                    // The full exception goes to the log; the task status shows a localized
                    // failure line followed by the exception's message.
                    _logger.Error(LogFormatter.Format(string.Concat(DecodeString("fT$0?3>\u0010\u000E\u0016YææçùéÑÏ\u0091ÜÊ´¤º¼Â\u008C\u0088\u0087\u0091ty.;", "_''\u0085óü"), $"{exception}"), Array.Empty<object>()), 334);
                    UpdateTaskStatus(Localization.GetString(DecodeString("Ìèçñ×Ø÷Ó\u00A0¤\u00A0±ó¢\u008A\u009B\u0095dl", "NÉô|É¹Üá"), 0, false) + Environment.NewLine + exception.Message, -1);
                }
                // The state is set on the worker, but UpdateState is marshalled to the UI thread
                // through Application.Invoke because it changes widgets.
                _state = (_exportResult?.Succeeded ?? false) ? ExportState.Completed : ExportState.Failed;
                Application.Invoke(delegate {
                    UpdateState();
                }, true);
            }, _cancellation.Token));
        }

        /// <summary>
        /// Clears the id and, if a task exists, marks it Stopped, pushes that to the host and drops
        /// the reference. It is called before a new export and when the window closes.
        /// </summary>
        private void StopTask() {
            _taskId = Guid.Empty;
            if (_task != null) {
                _task.State = BackgroundTask.TaskState.Stopped;
                Services.Host.UpdateTask(_task);
                _task = null;
            }
        }

        /// <summary>
        /// Does nothing once _task is null, for example after the window has closed while the
        /// worker is still running; otherwise it sets the status and progress and pushes both to
        /// the host.
        /// </summary>
        private void UpdateTaskStatus(string message, int progress) {
            if (_task == null)
                return;
            _task.StatusText = message;
            _task.Progress = progress;
            Services.Host.UpdateTask(_task);
        }
    }
}
