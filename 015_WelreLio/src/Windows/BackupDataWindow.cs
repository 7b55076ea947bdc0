/*
 * Provides a dialog for backing up brain data with one of three exporters, chosen from a list
 * whose row index maps directly onto the exporter list. Selecting a row shows that exporter's
 * section of an embedded description text; Download asks for a folder or file, then runs the
 * export on a background task and reports progress through a BrainTask pushed to the notifications
 * service. A small view-state enum, applied by UpdateButtonsState, switches the dialog from
 * choosing, to exporting, to a finished state. Closing the window cancels the shared token and
 * marks the current task canceled.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Wrappers;
using WelreLio.Common;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Views;
using WelreLio.Windows.DataExport;
using WelreLio.Windows.PropertyEditing;
using Xwt;

namespace WelreLio.Windows
{
    internal class BackupDataWindow : BrainDialogWindow
    {
        /// <summary>
        /// Applied by UpdateButtonsState. BackupStarting is set when an export begins,
        /// BackupCompleted when it succeeds, and WindowClosing when it fails or throws;
        /// WindowClosing and BackupStarting show the same layout.
        /// </summary>
        private enum ViewState
        {
            Default,
            BackupStarting,
            WindowClosing,
            BackupCompleted
        }

        /// <summary>
        /// Used only to record exceptions thrown by an export run.
        /// </summary>
        static readonly ILogger _logger = LogManager.GetLogger(Unscramble("&\u0011åÅüôõÍ\u0084õÝÌ\u00AD¹»«Ì¬\u0088\u0087\u0091tyPrCE_P", "Å£§að@²\u000E\u008FXÊ"));

        #region Private Fields
        TextEntry _textEntry;
        Xwt.ListBox _exportersListBox;
        Button _downloadButton;
        Button _doneButton;
        Button _closeButton;
        IIxlerioWrapperView _descriptionView;
        HBox _descriptionHBox;
        /// <summary>
        /// Whole embedded resource text, loaded once in the constructor and searched by
        /// GetExporterDescription for each exporter's section.
        /// </summary>
        string _descriptionsText;
        CheckBox _appendCheckBox;
        BrainDataExportResult _exportResult;
        Guid _taskId;
        BrainTask _task;
        PropertyEditorWidget _propertyEditor;
        /// <summary>
        /// Time of the last accepted press on the list, used to detect a double click when the
        /// toolkit does not report MultiplePress as 2.
        /// </summary>
        DateTime? _lastButtonPressTime;
        /// <summary>
        /// One token source serves the window's whole lifetime: its token goes to Task.Run and to
        /// Export, and it is canceled only in OnClosed.
        /// </summary>
        CancellationTokenSource _cancellationTokenSource;
        IxlerioSettingsView _settingsView;
        ViewState _viewState;
        IBrainDataExporter _selectedExporter;
        string _exportPath;
        List<IBrainDataExporter> _exporters = new List<IBrainDataExporter>();
        #endregion

        public BackupDataWindow(IxlerioSettingsView ixlerioSettingsView)
        {
            _settingsView = ixlerioSettingsView;
            // The order of this list fixes the list-box row order, and both
            // ExportersListBox_SelectionChanged and DownloadButton_Click index it by SelectedRow.
            _exporters = new List<IBrainDataExporter>()
            {
                new LocalFilesBrainDataExporter(),
                new ZipBrainDataExporter(),
                new SimpleSqliteBrainDataExporter()
            };
            _cancellationTokenSource = new CancellationTokenSource();
            // Descriptions must be loaded before InitializeComponents, whose final call to
            // ExportersListBox_SelectionChanged reads them. If the resource is missing, the null
            // stream makes the StreamReader constructor throw.
            using (var manifestResourceStream = System.Reflection.Assembly.GetAssembly(typeof(BackupDataDialog)).GetManifestResourceStream(Unscramble("", "")))
            {
                using var streamReader = new System.IO.StreamReader(manifestResourceStream);
                _descriptionsText = streamReader.ReadToEnd();
            }
            // UpdateButtonsState runs after InitializeComponents because it sets properties on
            // widgets created there.
            _viewState = ViewState.Default;
            InitializeComponents();
            UpdateButtonsState();
        }

        /// <summary>
        /// Reverses a character-wise XOR. The key must have at least four characters, because the
        /// mask is seeded from key[0] through key[3].
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The sum of the four key characters wraps modulo 65536 when cast to char.
            var c = (char)(key[0] + key[1] + key[2] + key[3]);
            var charArray = text.ToCharArray();
            for (int index = 0; index < charArray.Length; ++index)
                charArray[index] = (char)((uint)charArray[index] ^ ((uint)c + (uint)(index * 7)) % (uint)byte.MaxValue);
            return new string(charArray);
        }
        #region Private Methods

        private void InitializeComponents()
        {
            this.Title = BrainTextHelper.Localize(Unscramble("aSBV23\n<=\x000f\x0005\x0016V+ïùøþ", "\x001ADsR4\x001B\x00169·R"), 0, false);
            Width = 550;
            Padding = 0;
            VBox all;
            Content = all = new VBox();
            HBox allHBox;
            all.PackStart(allHBox = new HBox());
            VBox left;
            // Each column requests half of the 550 width, which is 275, before its margins.
            allHBox.PackStart(left = new VBox() { WidthRequest = Width / 2, Margin = 15 });

            VBox right;
            allHBox.PackStart(right = new VBox() { WidthRequest = Width / 2, Margin = 15, MarginLeft = 0 });

            _exportersListBox = new CustomListBox() { HeightRequest = 220 };
            for (int iBkp = 0; iBkp < _exporters.Count; iBkp++)
            {
                var exporter = _exporters[iBkp];
                // The extension suffix is added only when the exporter declares a FileExtension;
                // otherwise the row shows just the localized name and separator.
                var description = exporter.FileExtension != null ? Unscramble("ßÐ", "\x0092Óð\x00A0ÅÞBB¿") + exporter.FileExtension + Unscramble("¸", "¦\x0090@\x001aÃ:") : "";
                var zip = BrainTextHelper.Localize(exporter.Name, 0, false) + Unscramble("\x009e", "}º\x0012tÍQÇVá/Õ<$=\x0092") + description;
                _exportersListBox.Items.Add(zip);
            }
            left.PackStart(_exportersListBox, true);
            _exportersListBox.SelectionChanged += ExportersListBox_SelectionChanged;
            // A press is ignored while the list is disabled during an export. A toolkit double
            // press, or a second press within 0.5 s of the previous one (for example at 0 s and
            // 0.3 s), acts like Download, but only when that button is enabled, which requires a
            // selected row.
            _exportersListBox.ButtonPressed += (_, e) =>
            {
                if (!_exportersListBox.Sensitive)
                    return;
                if (e.MultiplePress == 2 || (_lastButtonPressTime.HasValue && DateTime.Now - _lastButtonPressTime.Value < TimeSpan.FromSeconds(.5)))
                {
                    if (_downloadButton.Sensitive)
                        DownloadButton_Click(null, null);
                    e.Handled = true;
                }
                _lastButtonPressTime = DateTime.Now;
            };

            // Shows the exporter settings. UpdateButtonsState hides it in Default and shows it
            // once an export starts, in place of the description box.
            _propertyEditor = new PropertyEditorWidget(_settingsView.Settings.DataExporterSettings, _settingsView, false, false, 8, TaskPriorityType.Lowest);
            _propertyEditor.HeightRequest = 178;_propertyEditor.WidthRequest = 225;
            right.PackStart(_propertyEditor, true, false);

            Widget edit = AppServices.Ui.CreateWrapperView(AlternateRowColors.AllSameColors, true, out _descriptionView);
            EditorStyles.ApplyDefault(_descriptionView.Editor);
            _descriptionView.Editor.SetMargins(5, 5, 5, 5);
            _descriptionView.Editor.ShowPreviewedLite();
            _descriptionView.Editor.TotalHeightForMaxLinesReached = 90;

            edit.HeightRequest = 270;
            edit.Margin = 1;
            _descriptionHBox = new HBox() { BackgroundColor = BrainColors.Border };
            _descriptionHBox.PackStart(edit, true);
            right.PackStart(_descriptionHBox);

            HBox downloadHBox;
            all.PackStart(downloadHBox = new HBox() { MarginLeft = 15, MarginRight = 15, MarginBottom = 15 });

            _closeButton = new StandardButton(BrainTextHelper.Localize(Unscramble("ø´¼»¹³Ê¨\u0093\u0097bmc", ""), 0, false));

            _downloadButton = new StandardButton(BrainTextHelper.Localize(Unscramble("uON*>'\u001E\u0008\t\u0003\u0019\u001AªÎêéÏÕÚ÷É·¾¾¶", "é/k«¢¨\t_Ý\u0014½ÁY("), 0, false));

            _doneButton = new StandardButton(BrainTextHelper.Localize(Unscramble("ÖâÑÇÝÂù\u00ADª¾¶\u0087É½\u009D\u0093sYwjUKZwI7>>6", "¹lùsK\u0017i«¬4vb"), 0, false));
            AddButtons(new Widget[] { _closeButton, _downloadButton, _doneButton });

            // PackEnd places each later widget to the left of the earlier one. On macOS this gives
            // Done, Close, Download from left to right; elsewhere it gives Done, Download, Close.
            if (SystemInfo.IsMac)
            {
                downloadHBox.PackEnd(_downloadButton);
                downloadHBox.PackEnd(_closeButton);
                downloadHBox.PackEnd(_doneButton);
            }
            else
            {
                downloadHBox.PackEnd(_closeButton);
                downloadHBox.PackEnd(_downloadButton);
                downloadHBox.PackEnd(_doneButton);
            }
            _closeButton.Clicked += Close_Click;
            _downloadButton.Clicked += DownloadButton_Click;
            _doneButton.Clicked += DoneButton_Click;

            _appendCheckBox = new StandardCheckBox(BrainTextHelper.Localize(Unscramble("", "~(Ù/Å5ù¯Ò3"), 0, false));
            downloadHBox.PackStart(_appendCheckBox);

            // Runs once with no row selected, so the dialog opens with the generic description and
            // Download disabled.
            ExportersListBox_SelectionChanged(this, EventArgs.Empty);
        }

        private void ExportersListBox_SelectionChanged(object sender, EventArgs e)
        {
            if (_exportersListBox.SelectedRow != -1)
            {
                _downloadButton.Sensitive = true;
                var exporter = _exporters[_exportersListBox.SelectedRow];
                var name = BrainTextHelper.Localize(exporter.Name, 0, false);

                var text = GetExporterDescription(name);
                _descriptionView.Editor.CurrentViewDataObject.UpdateWithValue(_descriptionView.Editor.CurrentViewDataObject.RootNode, text);

                // Exporters that always create new output force Append off and disable it. For the
                // others, Append is enabled only when the settings view holds at least one brain.
                if (exporter.AlwaysCreatesNew)
                {
                    _appendCheckBox.State = CheckBoxState.Off;
                    _appendCheckBox.Sensitive = false;
                }
                else
                    _appendCheckBox.Sensitive = _settingsView.Brains.Count > 0;
            }
            else
            {
                var text = GetExporterDescription(BrainTextHelper.Localize(Unscramble("", "nÐeµBùrH\u008f"), 0, false));
                _descriptionView.Editor.CurrentViewDataObject.UpdateWithValue(_descriptionView.Editor.CurrentViewDataObject.RootNode, text);
                _downloadButton.Sensitive = false;
            }
        }

        /// <summary>
        /// Finds the first ordinal match of a header built around the exporter name and takes the
        /// text from there. When a closing sequence occurs after the start, the section is cut
        /// there. Trailing newlines are trimmed. Returns null when the header is absent.
        /// </summary>
        private string GetExporterDescription(string exporterName)
        {
            var spot = _descriptionsText.IndexOf(Unscramble("ßÖ", "") + exporterName + Unscramble("\u0002\u0005", "È-eÌ¬»ø\u0094\u009E(5í+!6\u0006"), StringComparison.Ordinal);
            if (spot != -1) //safety
            {
                var mdiDesc = _descriptionsText.Substring(spot);
                if (mdiDesc.IndexOf(Unscramble("ÙÆ>'", "\u001FÜ1Ç©¥ÙOUaèg\u0013,¯\u000F"), StringComparison.Ordinal) != -1)
                    mdiDesc = mdiDesc.Substring(0, mdiDesc.IndexOf(Unscramble("", "×Â\x0004\x0092~¡"), StringComparison.Ordinal));
                mdiDesc = mdiDesc.TrimEnd('\n');
                return mdiDesc;
            }
            return null;
        }

        /// <summary>
        /// Nothing here or elsewhere in the class sets the state back to Default, and Download
        /// stays hidden afterwards. Each window therefore performs at most one export.
        /// </summary>
        private void UpdateButtonsState()
        {
            _closeButton.Label = BrainTextHelper.Localize(_viewState != ViewState.BackupCompleted ? Unscramble("ûµ³ºº²Í©\x0090\x0096cbb", "") : Unscramble("", "l©ïá\u007F¨C\u009C³"), 0, false);
            switch (_viewState)
            {
                // Download visibility is not touched here, so it keeps its initial visibility
                // while the sensitivity set by the selection handler applies.
                case ViewState.Default:
                    _propertyEditor.Visible = false;
                    _doneButton.Visible = false;
                    _descriptionHBox.Visible = true;

                    _exportersListBox.Sensitive = true;
                    _appendCheckBox.Visible = true;
                    break;

                case ViewState.WindowClosing:
                case ViewState.BackupStarting:
                    _downloadButton.Visible = false;
                    _doneButton.Visible = false;
                    _propertyEditor.Visible = true;
                    _descriptionHBox.Visible = false;

                    _exportersListBox.Sensitive = false;
                    _appendCheckBox.Visible = false;
                    break;
                case ViewState.BackupCompleted:
                    _downloadButton.Visible = false;
                    _doneButton.Visible = true;
                    _propertyEditor.Visible = true;
                    _descriptionHBox.Visible = false;

                    _exportersListBox.Sensitive = false;
                    _appendCheckBox.Visible = false;
                    break;
            }
        }
        #endregion
        #region Event Listeners

        private void Close_Click(object sender, EventArgs e) => Close();
        /// <summary>
        /// Cancellation is signalled before the task is marked canceled. Because _task is not
        /// cleared when an export finishes, closing after completion also reports that task as
        /// canceled.
        /// </summary>
        protected override void OnClosed()
        {
            _cancellationTokenSource.Cancel();
            CancelTask();
            _descriptionView.Release();

            base.OnClosed();
        }

        /// <summary>
        /// Opens the folder or file path chosen in DownloadButton_Click.
        /// </summary>
        private void DoneButton_Click(object sender, EventArgs e) => AppServices.Ui.OpenPath(_exportPath);

        /// <summary>
        /// SelectedRow is valid here because Download is enabled only with a selection, and the
        /// double-click path checks the button first. Cancelling either dialog returns before any
        /// state changes, leaving the view in Default.
        /// </summary>
        private void DownloadButton_Click(object sender, EventArgs e)
        {
            _selectedExporter = _exporters[_exportersListBox.SelectedRow];
            List<string> filters = new List<string>();

            var filterForAllFiles = SystemInfo.IsMac ? _selectedExporter.FileExtension : Unscramble("\u009c\u0093", "uc\x001dÀ1") + _selectedExporter.FileExtension;
            filters.Add(filterForAllFiles);
            _exportPath = "";
            if (!_selectedExporter.ExportsToSingleFile)
            {
                var dialog = new SelectFolderDialog(BrainTextHelper.Localize(Unscramble("", ""), 0, false));
                dialog.Multiselect = false;
                dialog.CanCreateFolders = true;

                if (!dialog.Run(ApplicationWindow.MainFrame))
                    return;
                // Folder exporters accept only a folder that does not exist yet or is empty;
                // otherwise a message is shown and nothing starts.
                if (System.IO.Directory.Exists(dialog.Folder) && !FileSystemHelper.IsDirectoryEmpty(dialog.Folder))
                {
                    AppServices.Notifications.ShowMessage(BrainTextHelper.Localize(Unscramble("", "Ü\x0016\t¬É\u008e\x00170VÕÇÖLxS"), 0, false), BrainTextHelper.Localize(Unscramble("ÁóâöÒÓêÜÝ¯¥¶ö\u0099\u0089\u0081\u0090\u009eqCbVpRhYK60\0%1\x0006\t\x0016\x001e", ""), 0, false));
                    return;
                }
                _exportPath = dialog.Folder;
            }
            else
            {
                var fileDialog = new SaveFileDialog(BrainTextHelper.Localize(Unscramble("\u00040?9/\u0010/\u001B\u0018ìèé»ÏÆÆÔÛË\u0080¤¸¾¦\u0080\u0091\u009B\u0091aY}oNL", ""), 0, false));
                // The suggested name combines a prefix, the current time formatted as a string,
                // and the exporter's extension.
                fileDialog.InitialFileName = Unscramble("¾{z~jk\x0006", "H¸¼>\x001dÓ®§") + DateTime.Now.ToString(Unscramble("", "")) + Unscramble("K", "KõáBX:sÆB\u0094®\u0094") + _selectedExporter.FileExtension;

                if (!fileDialog.Run(ApplicationWindow.MainFrame))
                    return;

                _exportPath = fileDialog.FileName;
                // Any existing file at the chosen path is removed before the export begins.
                if (System.IO.File.Exists(_exportPath))
                    System.IO.File.Delete(_exportPath);
            }
            isExportCompletedSuccessfully();
        }

        /// <summary>
        /// Starts the export. The UI switches to BackupStarting first, and any previous task is
        /// marked canceled and dropped. The Append state is read on the calling thread so the
        /// background work never touches the widget. If the token is already canceled, Task.Run
        /// never runs the delegate and the view stays in BackupStarting.
        /// </summary>
        private void isExportCompletedSuccessfully()
        {
            _viewState = ViewState.BackupStarting;
            UpdateButtonsState();
            CancelTask();
            var isAppendChecked = _appendCheckBox.State == CheckBoxState.On;

            TaskHelper.EnableExceptionLogging(Task.Run(() =>
            {
                try
                {
                    // A fresh id per run is both passed to Export and stored on the task as
                    // ClientDeviceIdentifier, tying the exporter's work to this notification.
                    _taskId = Guid.NewGuid();
                    _task = BrainTask.Create("", _settingsView.DataManager, BrainTask.TaskState.Running, TaskKind.General);
                    _task.ClientDeviceIdentifier = _taskId;
                    _task.Priority = TaskPriorityType.Lowest;
                    _task.State = BrainTask.TaskState.Running;

                    // Result code 0 marks the running state; both success and failure later report
                    // -1.
                    UpdateTaskStatus(BrainTextHelper.Localize(Unscramble("", ""), 0, false), 0);
                    _exportResult = _selectedExporter.Export(_settingsView, _taskId, _exportPath, isAppendChecked, _cancellationTokenSource.Token, _task);
                    // Exporter output is shown when non-empty; otherwise a localized default
                    // message is used.
                    if (!String.IsNullOrEmpty(_exportResult.Output))
                        UpdateTaskStatus(_exportResult.Output, -1);
                    else
                        UpdateTaskStatus(BrainTextHelper.Localize(Unscramble("´\u0080ph|aXJK]WXh\u0008,+\r\u001B\u00044\u0011èüÿÿÕÍ", "ÌthH"), 0, false), -1);
                }
                catch (Exception ex)
                {
                    // The log gets the full exception text, while the user-facing status gets only
                    // the message on a second line.
                    _logger.Error(LogMessage.Format(string.Concat(Unscramble("", "·\u009cÔ¦\x0015Â"), $"{ex}")));
                    UpdateTaskStatus(BrainTextHelper.Localize(Unscramble("lHGQ78\x00173\0\x0004\0\x0011SÂêûõÅÃ", "\x0089oáNX»´DÈÝ\x0014"), 0, false) + Environment.NewLine + ex.Message, -1);
                }
                // A null result, from a throw before the first assignment, or Succeeded being
                // false leads to WindowClosing. Widgets are then updated through
                // Application.Invoke because this code runs on a worker thread.
                _viewState = _exportResult?.Succeeded ?? false ? ViewState.BackupCompleted : ViewState.WindowClosing;
                Xwt.Application.Invoke(() => {
                    UpdateButtonsState();
                }, true);
            }, _cancellationTokenSource.Token));
        }

        /// <summary>
        /// Resets the id and, when a task exists, publishes it as canceled and drops the reference.
        /// It does nothing else when no task is held.
        /// </summary>
        private void CancelTask()
        {
            _taskId = Guid.Empty;
            if (_task is not null)
            {
                _task.State = BrainTask.TaskState.Canceled;
                AppServices.Notifications.UpdateTask(_task);
                _task = null;
            }
        }

        /// <summary>
        /// Does nothing when no task is held, so status updates arriving after CancelTask has
        /// cleared _task are discarded.
        /// </summary>
        private void UpdateTaskStatus(string statusMessage, int resultCode)
        {
            if (_task is not null)
            {
                _task.StatusMessage = statusMessage;
                _task.ResultCode = resultCode;
                AppServices.Notifications.UpdateTask(_task);
            }
        }
        #endregion

    }
}
