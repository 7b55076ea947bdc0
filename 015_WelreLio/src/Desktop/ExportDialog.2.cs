/*
 * Shows a window where the user picks one of three exporters for a brain, reads its description,
 * chooses a destination and runs the export on a background thread while a task list shows
 * progress. The constructor loads all description text from an embedded resource, builds the
 * widgets and applies the Ready state. From then on every visible change goes through _state and
 * UpdateState. An export click picks a folder or file, then StartExport runs the selected exporter
 * with a BackgroundTask that ReportProgress keeps updated, and the outcome sets Failed or
 * Completed, applied back on the UI thread. Closing cancels the shared token source and marks any
 * held task canceled.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Views;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Desktop.Controls;
using WelreLio.Desktop.Export;
using WelreLio.Model;
using Xwt;

namespace WelreLio.Desktop;

internal class ExportDialog : DialogWindowBase
{
    /// <summary>
    /// Decides which controls UpdateState shows. The dialog starts in Ready, moves to Exporting
    /// when an export starts, then ends in Failed or Completed; nothing in this class sets it back
    /// to Ready.
    /// </summary>
    private enum ExportState
    {
        Ready,
        Exporting,
        Failed,
        Completed
    }

    private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("¯koSj~OC\u001A\u007F':;#1\u0015B6\u0002ñçýâÙÍÊÞÖ§", "Îåæ`~À.©G"));

    private ListBox _exporterList;

    private Button _exportButton;

    private Button _showButton;

    private Button _closeButton;

    private IIxlerioWrapperView _descriptionView;

    private HBox _descriptionBox;

    /// <summary>
    /// Whole text of the embedded resource, read once in the constructor; GetDescription cuts one
    /// section out of it per lookup.
    /// </summary>
    private string _descriptionsText;

    private CheckBox _attachmentsCheckBox;

    /// <summary>
    /// Row indexes of _exporterList map straight onto this list, because BuildLayout adds one row
    /// per exporter in the same order and SelectedRow is used as the index.
    /// </summary>
    private List<IBrainDataExporter> _exporters = new List<IBrainDataExporter>();

    private ExportResult? _exportResult;

    private Guid _taskId;

    private BackgroundTask? _task;

    private TaskListView _taskListView;

    /// <summary>
    /// Time of the previous press on the exporter list, used to treat a second press within half a
    /// second as a double click.
    /// </summary>
    private DateTime? _lastClickTime;

    /// <summary>
    /// One source for the dialog's whole lifetime, cancelled only in OnClosed; its token goes to
    /// both Task.Run and the exporter.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;

    private IBrain _brain;

    private ExportState _state;

    private IBrainDataExporter _selectedExporter;

    /// <summary>
    /// Folder or file chosen by the last export click; OnShowClicked reveals it in the file
    /// manager.
    /// </summary>
    private string _exportPath;

    public ExportDialog(IBrain brain)
    {
        _brain = brain;
        _exporters = new List<IBrainDataExporter>
        {
            new ArchiveExporter(),
            new XmlExporter(),
            new MarkdownExporter()
        };
        _cancellationTokenSource = new CancellationTokenSource();
        // The resource name comes from DecodeString; both using blocks dispose the reader and
        // stream once the text has been read.
        using (Stream stream = Assembly.GetAssembly(typeof(ResourceAnchor)).GetManifestResourceStream(DecodeString("ÍÈÂìÇÝª¤ÿ\u009Cº\u0095\u0086\u0080\u0094s$T`oI_@s'% \u0003;\u001D\u0018,\u001Fï¥ÚÅ³ÐÓÆ", "+\u008C°1\u0012")))
        {
            using StreamReader streamReader = new StreamReader(stream);
            _descriptionsText = streamReader.ReadToEnd();
        }
        _state = ExportState.Ready;
        // BuildLayout must come before UpdateState, since UpdateState uses the buttons, list and
        // boxes that BuildLayout creates.
        BuildLayout();
        UpdateState();
    }

    private void BuildLayout()
    {
        base.Title = DecodeString("", "ÞPNOçA\u009BoíI").Localized();
        base.Width = 550.0;
        base.Padding = 0.0;
        VBox vBox = new VBox();
        Content = vBox;
        HBox hBox = new HBox();
        vBox.PackStart(hBox);
        // Each column requests half the 550 width, so 275.
        VBox leftColumn = new VBox
        {
            WidthRequest = base.Width / 2.0,
            Margin = 15.0
        };
        hBox.PackStart(leftColumn);
        VBox rightColumn = new VBox
        {
            WidthRequest = base.Width / 2.0,
            Margin = 15.0,
            MarginLeft = 0.0
        };
        hBox.PackStart(rightColumn);
        _exporterList = new AppListBox
        {
            HeightRequest = 220.0
        };
        for (int i = 0; i < _exporters.Count; i++)
        {
            // The extension fragment is added only when FileExtension is not null; otherwise the
            // row shows just the localized name and separator.
            string arg = ((_exporters[i].FileExtension != null) ? (DecodeString("01", "") + _exporters[i].FileExtension + DecodeString("\r", "åðsÙ\r1\u0098¤aV")) : "");
            string item = _exporters[i].Name.Localized() + DecodeString("v", "ÎP-\n°_³J\u008F=") + arg;
            _exporterList.Items.Add(item);
        }
        leftColumn.PackStart(_exporterList, expand: true);
        _exporterList.SelectionChanged += OnExporterSelectionChanged;
        _exporterList.ButtonPressed += delegate (object sender, ButtonEventArgs args)
        {
            if (_exporterList.Sensitive)
            {
                // Counts as a double click if the toolkit reports MultiplePress of 2, or if
                // presses land under 0.5 s apart; for example, presses at t and t+0.3 s start an
                // export. The export runs only while the button is sensitive, meaning a row is
                // selected.
                if (args.MultiplePress == 2 || (_lastClickTime.HasValue && DateTime.Now - _lastClickTime.Value < TimeSpan.FromSeconds(0.5)))
                {
                    if (_exportButton.Sensitive)
                    {
                        OnExportClicked(null, null);
                    }
                    args.Handled = true;
                }
                // Updated on every press while the list is sensitive, including the press that
                // started an export.
                _lastClickTime = DateTime.Now;
            }
        };
        // Shows only Export tasks; the cast means the IBrain given to the constructor must be a
        // Brain.
        _taskListView = new TaskListView(((Brain)_brain).Services.TaskQueue, _brain, false, false, 8, BackgroundTaskType.Export)
        {
            HeightRequest = 178.0,
            WidthRequest = 225.0
        };
        rightColumn.PackStart(_taskListView, true, false);
        Widget descriptionWidget = AppServices.Platform.CreateIxlerioView(IxlerioViewKind.Viewer, true, out _descriptionView);
        IxlerioStyles.ApplyDialogStyle(_descriptionView.Editor);
        _descriptionView.Editor.SetPadding(5, 5, 5, 5);
        _descriptionView.Editor.DisableEditing();
        _descriptionView.Editor.ZoomPercent = 90;
        descriptionWidget.HeightRequest = 270.0;
        descriptionWidget.Margin = 1.0;
        _descriptionBox = new HBox
        {
            BackgroundColor = AppColors.PanelBackground
        };
        _descriptionBox.PackStart(descriptionWidget, expand: true);
        rightColumn.PackStart(_descriptionBox);
        HBox buttonBox = new HBox
        {
            MarginLeft = 15.0,
            MarginRight = 15.0,
            MarginBottom = 15.0
        };
        vBox.PackStart(buttonBox);
        _closeButton = new AppButton(DecodeString("®\u0086\u008Evf~9]DBP_-", "").Localized());
        _exportButton = new AppButton(DecodeString("", "").Localized());
        _showButton = new AppButton(DecodeString("", "\u001DN-µðÈu[\u009B").Localized());
        DialogWindowBase.EqualizeButtonWidths(_closeButton, _exportButton, _showButton);
        // PackEnd puts the first widget packed at the far right, so on macOS the export button
        // ends up rightmost and elsewhere the close button does; the show button is leftmost of
        // the three on both.
        if (OSInfo.IsMac)
        {
            buttonBox.PackEnd(_exportButton);
            buttonBox.PackEnd(_closeButton);
            buttonBox.PackEnd(_showButton);
        }
        else
        {
            buttonBox.PackEnd(_closeButton);
            buttonBox.PackEnd(_exportButton);
            buttonBox.PackEnd(_showButton);
        }
        _closeButton.Clicked += OnCloseClicked;
        _exportButton.Clicked += OnExportClicked;
        _showButton.Clicked += OnShowClicked;
        _attachmentsCheckBox = new AppCheckBox(DecodeString("¶\u0082rfbcZLM_U&f\u0003?0\r\u001F&\u0016Óââðÿ×ÃÞÖ", "\u008D¸ÏÝ]\u0014ì").Localized());
        buttonBox.PackStart(_attachmentsCheckBox);
        // Called directly once so that the description and the export button's sensitivity match
        // whatever selection the list starts with.
        OnExporterSelectionChanged(this, EventArgs.Empty);
    }

    private void OnExporterSelectionChanged(object sender, EventArgs e)
    {
        if (_exporterList.SelectedRow != -1)
        {
            _exportButton.Sensitive = true;
            IBrainDataExporter brainDataExporter = _exporters[_exporterList.SelectedRow];
            string s = brainDataExporter.Name.Localized();
            string text = GetDescription(s);
            _descriptionView.Editor.Document.SetText(_descriptionView.Editor.Document.Root, text);
            // Exporters that exclude attachments force the box off and disable it. Otherwise it is
            // enabled only when the brain has attachments, and its checked state is left as it
            // was.
            if (brainDataExporter.ExcludesAttachments)
            {
                _attachmentsCheckBox.State = CheckBoxState.Off;
                _attachmentsCheckBox.Sensitive = false;
            }
            else
            {
                _attachmentsCheckBox.Sensitive = ((Brain)_brain).Attachments.Count > 0;
            }
        }
        else
        {
            // With no row selected, a general section is looked up instead and export is disabled.
            string text2 = GetDescription(DecodeString("'\u0011\0\u0018\u000CñÈúûÍÇÈ\u0098é\u00AD¿¾¼", "").Localized());
            _descriptionView.Editor.Document.SetText(_descriptionView.Editor.Document.Root, text2);
            _exportButton.Sensitive = false;
        }
    }

    private string? GetDescription(string name)
    {
        // Looks for the first ordinal match of the name placed between two marker strings; the
        // section runs from that match to the end marker, or to the end of the text.
        int num = _descriptionsText.IndexOf(DecodeString("âå", "") + name + DecodeString("YP", "Ú\u0098~\u0081Fù²µo"), StringComparison.Ordinal);
        if (num != -1)
        {
            string text = _descriptionsText.Substring(num);
            if (text.IndexOf(DecodeString("", "«2\u00AD\u0091Yôàþµ"), StringComparison.Ordinal) != -1)
            {
                text = text.Substring(0, text.IndexOf(DecodeString(":#\u0018\u0001", "dÏosv\u0081ç)\u0081S"), StringComparison.Ordinal));
            }
            // Trailing newlines are removed so the shown section does not end in blank lines. A
            // name with no match returns null.
            text = text.TrimEnd('\n');
            return text;
        }
        return null;
    }

    private void UpdateState()
    {
        // The close button's label changes only once the export has completed.
        _closeButton.Label = ((_state != ExportState.Completed) ? DecodeString("", "Ì\u0087^\u009Az u¦z").Localized() : DecodeString("", "p6t\u0088±À").Localized());
        switch (_state)
        {
            // Ready does not touch _exportButton; it is hidden only once an export starts.
            case ExportState.Ready:
                _taskListView.Visible = false;
                _showButton.Visible = false;
                _descriptionBox.Visible = true;
                _exporterList.Sensitive = true;
                _attachmentsCheckBox.Visible = true;
                break;
            case ExportState.Completed:
                _exportButton.Visible = false;
                _showButton.Visible = true;
                _taskListView.Visible = true;
                _descriptionBox.Visible = false;
                _exporterList.Sensitive = false;
                _attachmentsCheckBox.Visible = false;
                break;
            // Failed shares the Exporting layout, so after a failure the list stays locked, no
            // export button is offered and only closing remains.
            case ExportState.Exporting:
            case ExportState.Failed:
                _exportButton.Visible = false;
                _showButton.Visible = false;
                _taskListView.Visible = true;
                _descriptionBox.Visible = false;
                _exporterList.Sensitive = false;
                _attachmentsCheckBox.Visible = false;
                break;
        }
    }

    private void OnCloseClicked(object sender, EventArgs e)
    {
        Close();
    }

    protected override void OnClosed()
    {
        // The token is cancelled first so a running exporter can stop. Then the held task is
        // marked canceled, and the viewer is shut down before the base close logic runs.
        _cancellationTokenSource.Cancel();
        CancelTask();
        _descriptionView.Shutdown();
        base.OnClosed();
    }

    private static string DecodeString(string text, string key)
    {
        // The seed is the sum of the key's first four characters, so the key needs at least four.
        // Each text character is XORed with (seed + 7·i) mod 255; with a seed of 100, index 0 uses
        // 100 and index 1 uses 107. Running the result through the same key restores the input.
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }
        return new string(array);
    }

    private void OnShowClicked(object sender, EventArgs e)
    {
        AppServices.Platform.ShowInFileManager(_exportPath);
    }

    private void OnExportClicked(object? sender, EventArgs? e)
    {
        // SelectedRow is used without a check; both callers reach this point only while the export
        // button is sensitive, which requires a selected row.
        _selectedExporter = _exporters[_exporterList.SelectedRow];
        _exportPath = "";
        // Multi-file exporters write into a folder; single-file exporters get a save dialog with a
        // suggested name.
        if (!_selectedExporter.ExportsToSingleFile)
        {
            SelectFolderDialog selectFolderDialog = new SelectFolderDialog(DecodeString("dP_YO0\u000F;8\u000C\u0008\t[/ææôûëàÂØß§»\u0094¾¿\u0089\u0083\u0094®k}|r", "w\u009D\u000Eý9 %·").Localized())
            {
                Multiselect = false,
                CanCreateFolders = true
            };
            if (!selectFolderDialog.Run(AppWindows.MainWindow))
            {
                return;
            }
            // An existing folder that is not empty is refused with a message; returning leaves the
            // dialog in Ready so the user can try again.
            if (Directory.Exists(selectFolderDialog.Folder) && !FileUtils.IsDirectoryEmpty(selectFolderDialog.Folder))
            {
                AppServices.App.ShowMessage(DecodeString("\\XWAGH\u0007#040\u0001C \u0012öåõ", "\u001FÏIàx3b#Ú½¸\u0003").Localized(), DecodeString("ÏéèðÔÙðÒ£¥¿°ð£\u0083\u009F\u009Eg{YdPJXvW1<6\u0006/\u000B\u0008\u0017\u001Cä", "").Localized());
                return;
            }
            _exportPath = selectFolderDialog.Folder;
        }
        else
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog(DecodeString("ÀôãõÓÜëßÜ¨¤µ÷³\u0082\u0082\u0090\u009FpM{uEcGTP,-\u00051+\n\u0008", "").Localized());
            // The suggested name is a prefix, the current time in the given format, a separator
            // and the exporter's extension.
            saveFileDialog.InitialFileName = DecodeString("", "\u009CÉV-E%\u0085Ò") + DateTime.Now.ToString(DecodeString("(!&\u001F@96¯íô", "@[\u009E\u0017ú")) + DecodeString("\u0096", "W*:üp\u000F-") + _selectedExporter.FileExtension;
            if (!saveFileDialog.Run(AppWindows.MainWindow))
            {
                return;
            }
            _exportPath = saveFileDialog.FileName;
            if (File.Exists(_exportPath))
            {
                // Any existing file at the path is removed before the exporter runs, so the export
                // starts from no file.
                File.Delete(_exportPath);
            }
        }
        StartExport();
    }

    private void StartExport()
    {
        _state = ExportState.Exporting;
        UpdateState();
        // Drops any earlier task reference before the worker creates a new one.
        CancelTask();
        // The checkbox is read here on the UI thread, before Task.Run, so the worker never reads
        // the widget.
        bool includeAttachments = _attachmentsCheckBox.State == CheckBoxState.On;
        // If the token is already cancelled when Task.Run schedules the work, the delegate does
        // not run and the state stays Exporting.
        WelreLio.Common.TaskLogging.EnableExceptionLogging(Task.Run(delegate
        {
            try
            {
                _taskId = Guid.NewGuid();
                _task = BackgroundTask.Create("", ((Brain)_brain).Id, BackgroundTask.TaskStatus.Running, BackgroundTaskVisibility.Default);
                _task.Id = _taskId;
                _task.Type = BackgroundTaskType.Export;
                _task.Status = BackgroundTask.TaskStatus.Running;
                // Progress 0 marks the start; both the success and the error messages are reported
                // with -1.
                ReportProgress(DecodeString("", "1\u009E¨dê-").Localized(), 0);
                _exportResult = _selectedExporter.Export(_brain, _taskId, _exportPath, includeAttachments, _cancellationTokenSource.Token, _task);
                if (!string.IsNullOrEmpty(_exportResult.ErrorMessage))
                {
                    ReportProgress(_exportResult.ErrorMessage, -1);
                }
                else
                {
                    ReportProgress(DecodeString("²\u0086vbfof@Q[Q\"b\u0016\"\u0011\u0007\u001D\u0002>ëæâõÅÓË", "").Localized(), -1);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(LogFormat.Format(string.Concat(DecodeString("ÚøøÜÛ×Ú´¢ªõº\u0082\u0083\u009D\u008Drb.qiQC__\u001F#5$4\u0010\u001DJW", "UBT£I\u0014\u0002ÍQ¢"), $"{ex}"), Array.Empty<object>()));
                ReportProgress(DecodeString("", "ûQY\u00A0²ºõ").Localized() + Environment.NewLine + ex.Message, -1);
            }
            // Completed only when a result exists and reports Succeeded; a null result from an
            // exception, or a result with Succeeded false, gives Failed.
            _state = ((!(_exportResult?.Succeeded ?? false)) ? ExportState.Failed : ExportState.Completed);
            // UpdateState changes widgets, so it is marshalled back to the UI thread instead of
            // running on the worker.
            Xwt.Application.Invoke(delegate
            {
                UpdateState();
            });
        }, _cancellationTokenSource.Token));
    }

    private void CancelTask()
    {
        _taskId = Guid.Empty;
        if (_task != null)
        {
            // Pushes the canceled status to the app before dropping the reference, so later
            // ReportProgress calls do nothing.
            _task.Status = BackgroundTask.TaskStatus.Canceled;
            AppServices.App.UpdateTask(_task);
            _task = null;
        }
    }

    private void ReportProgress(string message, int progress)
    {
        // Does nothing when no task is held, such as after CancelTask.
        if (_task != null)
        {
            _task.Message = message;
            _task.Progress = progress;
            AppServices.App.UpdateTask(_task);
        }
    }
}
