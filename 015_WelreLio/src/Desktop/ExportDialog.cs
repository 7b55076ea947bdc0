/*
 * Lets the user pick an export format, shows that format's description from an embedded text
 * resource, asks for a target folder or file, then runs the chosen exporter on a background task
 * while reporting progress. An ExportState value moves from Ready to Exporting and then to
 * Succeeded or Failed, and UpdateUi shows or hides widgets to match it. The UI thread and the
 * export task share the progress item, operation id, result and cancellation source. Closing the
 * dialog cancels the token and marks any open progress item complete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Views;
using Xwt;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Core;
using WelreLio.Controllers;
using WelreLio.Desktop.Controls;
using WelreLio.Desktop.Export;

namespace WelreLio.Desktop
{
    class ExportDialog : DialogBase
    {
        private static readonly ILogger Log = LogManager.GetLogger("");
        /// <summary>
        /// UpdateUi reads this state. The shown code sets Ready only in the constructor, so once an
        /// export starts the dialog never goes back to Ready.
        /// </summary>
        private enum ExportState
        {
            Ready,
            Exporting,
            Failed,
            Succeeded
        }

        private TextEntry _pathEntry;
        private ListBox _formatList;
        private Button _exportButton;
        private Button _showFolderButton;
        private Button _cancelButton;
        private IIxlerioWrapperView _descriptionView;
        private HBox _descriptionBox;
        private string _descriptionsText;
        private CheckBox _selectedOnlyCheckBox;

        /// <summary>
        /// Set by the background task. It stays null if the exporter throws, and a null result is
        /// treated as a failure.
        /// </summary>
        private ExportResult _exportResult;
        private Guid _operationId;
        private ProgressItem _progressItem;
        private ProgressListView _progressView;
        /// <summary>
        /// Time of the last mouse press on the format list, used to spot a double click that did
        /// not arrive as MultiplePress == 2.
        /// </summary>
        private DateTime? _lastClickTime;
        /// <summary>
        /// One source serves the whole life of the dialog. Its token goes to Task.Run and to the
        /// exporter, and OnClosed cancels it.
        /// </summary>
        private CancellationTokenSource _cancellation;
        private IBrainController _controller;
        private ExportState _state;

        private IBrainDataExporter _currentExporter;

        /// <summary>
        /// The chosen folder or file, handed to the exporter and later opened by the show-folder
        /// button.
        /// </summary>
        private string _exportPath;

        /// <summary>
        /// The constructor replaces this initial list.
        /// </summary>
        private List<IBrainDataExporter> _exporters = new List<IBrainDataExporter>();

        public ExportDialog(IBrainController controller)
        {
            _controller = controller;

            // The order of this list is the row order of the format list, because a selected row
            // index is used directly as an index into it.
            _exporters = new List<IBrainDataExporter>()
            {
                new ArchiveExporter(),
                new FolderExporter(),
                new DocumentExporter()
            };
            _cancellation = new CancellationTokenSource();
            // Loads the whole descriptions text from a resource in the assembly holding
            // AppResources. GetDescription later cuts per-format sections from this string.
            using (Stream resourceStream = Assembly.GetAssembly(typeof(AppResources)).GetManifestResourceStream(Unscramble("ØûÿãÚÎßÓê\u008F·ª\u008B\u0093\u0081\u0085ÒAsbvRSfPP3\u001E4 +9\u0008\u001AV×Ú¾ãæÑ", "õ»¯+ôï\u0091fò")))
            using (StreamReader reader = new StreamReader(resourceStream))
                _descriptionsText = reader.ReadToEnd();

            _state = ExportState.Ready;
            // BuildUi must run first, because UpdateUi uses the widgets it creates.
            BuildUi();
            UpdateUi();
        }

        private void BuildUi()
        {
            Title = Strings.Get(Unscramble("wA0(<!\u0018\n\u000B\u001D\u0017\u0018¨ÙýïÎÌ", "ø´ dåckzN"));
            Width = 550.0;

            Padding = 0;
            VBox root = new VBox();
            Content = root;
            HBox columns = new HBox();
            root.PackStart(columns);
            // Each column asks for half of the 550 width, which is 275.
            VBox leftColumn = new VBox()
            {
                WidthRequest = Width / 2.0,
                Margin = 15
            };
            columns.PackStart(leftColumn);
            VBox rightColumn = new VBox()
            {
                WidthRequest = Width / 2.0,
                Margin = 15,
                MarginLeft = 0
            };
            columns.PackStart(rightColumn);
            _formatList = new ThemedListBox()
            {
                HeightRequest = 220
            };
            // Each row reads as the localized exporter name, a separator and the extension with
            // text around it. An exporter whose FileExtension is null shows only its name.
            for (int i = 0; i < _exporters.Count; i++)
            {
                string extension =
                    _exporters[i].FileExtension != null
                        ? Unscramble("\u001B\u0014", "") + _exporters[i].FileExtension +
                          Unscramble("\u0004", "ëÃ\u0012k··\u000B-\u0084F¡")
                        : "";
                string label =
                    Strings.Get(_exporters[i].NameKey) + Unscramble("Á", "\u009EM¶?9`¾öo\u009Då") + extension;
                _formatList.Items.Add(label);
            }

            leftColumn.PackStart(_formatList, true);
            _formatList.SelectionChanged += OnFormatSelectionChanged;
            // Treats a double press as an export request when a format is selected. For example,
            // presses at 0.0s and 0.4s are 0.4s apart, under 0.5s, so the export starts. Presses
            // are ignored once the list is made insensitive during or after an export.
            _formatList.ButtonPressed += (sender, args) =>
            {
                if (!_formatList.Sensitive)
                    return;

                if (args.MultiplePress == 2 ||
                    _lastClickTime.HasValue &&
                    DateTime.Now -
                    _lastClickTime.Value < TimeSpan.FromSeconds(0.5))
                {
                    if (_exportButton.Sensitive)
                        OnExportClicked(null, null);

                    args.Handled = true;
                }

                // This is recorded on every press, so a third quick press can count as another
                // double click.
                _lastClickTime = DateTime.Now;
            };
            // The controller must be a BrainController, or this cast throws InvalidCastException.
            _progressView =
                new ProgressListView(
                    ((BrainController)_controller)
                    .ProgressManager.Items,
                    _controller, false, false, 8,
                    ProgressColor.Export);
            _progressView.HeightRequest = 178;
            _progressView.WidthRequest = 225;
            rightColumn.PackStart(_progressView, true, false);
            // A read-only, zoomed-out text view used only to show the selected format's
            // description.
            Widget descriptionWidget =
                Services.Ui.CreateIxlerioView(IxlerioPanelType.Flat, true,
                    out _descriptionView);
            IxlerioStyler.ApplyStyle(_descriptionView.Editor);
            _descriptionView.Editor.SetPadding(5, 5, 5, 5);
            _descriptionView.Editor.DisableEditing();
            _descriptionView.Editor.Zoom = 90;
            descriptionWidget.HeightRequest = 270;
            descriptionWidget.Margin = 1;
            // The view sits with a margin of 1 inside a box with the panel-border background, so
            // that background shows as a thin frame.
            _descriptionBox = new HBox()
            {
                BackgroundColor = ThemeColors.PanelBorder
            };
            _descriptionBox.PackStart(descriptionWidget, true);
            rightColumn.PackStart(_descriptionBox);
            HBox buttonRow = new HBox()
            {
                MarginLeft = 15,
                MarginRight = 15,
                MarginBottom = 15
            };
            root.PackStart(buttonRow);
            string cancelLabel = Strings.Get(Unscramble("2\u0002\nñãý´âÉÁÕØ¨", "±\u009C´m\r\u0016"));
            _cancelButton = new DialogButton(cancelLabel);
            string exportLabel = Strings.Get(Unscramble("", "¼#M-?¬ÜJ<ó"));
            _exportButton = new DialogButton(exportLabel);
            string showFolderLabel = Strings.Get(Unscramble("", "\u0080æisH\u009Fj"));
            _showFolderButton = new DialogButton(showFolderLabel);
            DialogBase.EqualizeButtonWidths(new Widget[] { _cancelButton, _exportButton, _showFolderButton });

            // PackEnd puts the first widget packed at the far end. On Mac the export button ends
            // up rightmost, and elsewhere the cancel button does.
            if (Platform.IsMac)
            {
                buttonRow.PackEnd(_exportButton);
                buttonRow.PackEnd(_cancelButton);
                buttonRow.PackEnd(_showFolderButton);
            }
            else
            {
                buttonRow.PackEnd(_cancelButton);
                buttonRow.PackEnd(_exportButton);
                buttonRow.PackEnd(_showFolderButton);
            }

            _cancelButton.Clicked += OnCancelClicked;
            _exportButton.Clicked += OnExportClicked;
            _showFolderButton.Clicked += OnShowFolderClicked;
            _selectedOnlyCheckBox = new ThemedCheckBox(Strings.Get(Unscramble("", "W¿VÝ½\u00886<PWÓQW\u008B#")));
            buttonRow.PackStart(_selectedOnlyCheckBox);
            // Sets the starting state. No row is selected yet, so the default description appears
            // and export is disabled.
            OnFormatSelectionChanged(this, EventArgs.Empty);
        }

        private void OnFormatSelectionChanged(object sender,
            EventArgs e)
        {
            if (_formatList.SelectedRow != -1)
            {
                _exportButton.Sensitive = true;
                IBrainDataExporter exporter =
                    _exporters[_formatList.SelectedRow];
                string name =
                    Strings.Get(exporter.NameKey);
                string description = GetDescription(name);

                _descriptionView.Editor.Document.Replace(
                    _descriptionView.Editor.Document.FullRange,
                    description);

                // Formats that need the whole brain force the checkbox off and lock it. For other
                // formats the checkbox is enabled only when thoughts are selected, and its current
                // check state is kept.
                if (exporter.RequiresWholeBrain)
                {
                    _selectedOnlyCheckBox.State = CheckBoxState.Off;
                    _selectedOnlyCheckBox.Sensitive = false;
                }
                else
                {
                    _selectedOnlyCheckBox.Sensitive =
                        ((BrainController)_controller).SelectedThoughts.Count > 0;
                }
                return;
            }

            // With no selection, a default description is shown and export is disabled.
            string defaultDescription =
                GetDescription(Strings.Get(Unscramble("", "")));

            _descriptionView.Editor.Document.Replace(
                _descriptionView.Editor.Document.FullRange,
                defaultDescription
                );

            _exportButton.Sensitive = false;
        }

        private string GetDescription(string name)
        {
            // The returned section starts at this heading, so the heading is part of the text
            // shown. If the heading is not found, the method returns null.
            int start = _descriptionsText.IndexOf(Unscramble("éà", "VAWÔX\u0019") + name + Unscramble("ÀÛ", "\u0087.Ô`\u000EÔÛ"), StringComparison.Ordinal);

            if (start != -1)
            {
                string section = _descriptionsText.Substring(start);

                // The section runs to the end of the descriptions text unless a later marker is
                // found, and then it is cut short there.
                if (section.IndexOf(Unscramble("", "~H$C\u00A0"), StringComparison.Ordinal) !=
                    -1)
                {
                    section = section.Substring(0,
                        section.IndexOf(
                            Unscramble("", "\u0019\u0080$m°'åáý¿"),
                            StringComparison.Ordinal));
                }

                // Trailing newlines are removed so the view does not end with blank lines.
                section = section.TrimEnd('\n');
                return section;
            }

            return null;
        }

        private void UpdateUi()
        {
            // After a successful export the cancel button gets a different label, since the only
            // thing left to do is close the dialog.
            _cancelButton.Label = Strings.Get(
                _state !=
                ExportState.Succeeded
                    ? Unscramble("", "¦\u0012V\u0098H±à")
                    : Unscramble("©\u0087\u008Duga8^HDA\\", "")
            );

            switch (_state)
            {
                // The Ready case does not set the export button's visibility, so the button keeps
                // its default visibility.
                case ExportState.Ready:
                    _progressView.Visible = false;
                    _showFolderButton.Visible = false;
                    _descriptionBox.Visible = true;
                    _formatList.Sensitive = true;
                    _selectedOnlyCheckBox.Visible = true;
                    break;
                case ExportState.Exporting:
                // A failed export keeps the progress view visible so its error message can still
                // be read, but it offers no way to show the folder.
                case ExportState.Failed:
                    _exportButton.Visible = false;
                    _showFolderButton.Visible = false;
                    _progressView.Visible = true;
                    _descriptionBox.Visible = false;
                    _formatList.Sensitive = false;
                    _selectedOnlyCheckBox.Visible = false;
                    break;
                case ExportState.Succeeded:
                    _exportButton.Visible = false;
                    _showFolderButton.Visible = true;
                    _progressView.Visible = true;
                    _descriptionBox.Visible = false;
                    _formatList.Sensitive = false;
                    _selectedOnlyCheckBox.Visible = false;
                    break;
            }


        }

        private void OnCancelClicked(object sender,
            EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Cancelling first lets a running exporter see the token. FinishProgress then marks any
        /// open progress item complete, and the description view is released before the base close
        /// runs.
        /// </summary>
        protected override void OnClosed()
        {
            _cancellation.Cancel();
            FinishProgress();
            _descriptionView.Release();
            base.OnClosed();
        }

        private void OnShowFolderClicked(object sender,
            EventArgs e)
        {
            Services.Ui.OpenInFileManager(_exportPath);
        }

        /// <summary>
        /// Picks a destination and then starts the export. If the user cancels a picker or the
        /// check on the folder fails, the method returns with the state still Ready.
        /// </summary>
        private void OnExportClicked(object sender,
            EventArgs e)
        {
            // SelectedRow is valid here, because both callers run this only while the export
            // button is enabled, and that happens only with a selection.
            _currentExporter =
                _exporters[_formatList.SelectedRow];
            _exportPath = "";

            if (!_currentExporter.ExportsToSingleFile)
            {
                SelectFolderDialog folderDialog =
                    new SelectFolderDialog(
                        Strings.Get(
                            Unscramble("¦\u0092\u0081\u0097rsJ|}OEV\u0016l#!18\u0016/\u001F\u001B\u001Aàþ×óÀÄÀÑé\u00AD¿¾¼", "Ñ@\u009A7¯u\u0090Qr<")));
                folderDialog.Multiselect = false;
                folderDialog.CanCreateFolders = true;
                if (!folderDialog.Run(App.MainWindow))
                {
                    return;
                }

                // A folder that does not exist yet is accepted. An existing folder must be empty.
                if (Directory.Exists(folderDialog.Folder) &&
                    !FileUtil.IsEmptyDirectory(folderDialog.Folder))
                {
                    Services.Notifications.ShowError(
                        Strings.Get(
                            Unscramble("", "ªxímÕ¿\u0092T")),
                        Strings.Get(
                            Unscramble(
                                "\u0086²¡·\u00AD\u0092©\u009D\u009Aoev6YIAP^0\0#\u00191\u0011)\u001E\nõñßäòÇÎ×Ý", "")));

                    return;
                }

                _exportPath = folderDialog.Folder;
            }
            else
            {
                SaveFileDialog saveDialog = new SaveFileDialog(Strings.Get(Unscramble("", "")))
                {
                    // The suggested file name is a fixed prefix, the current time in a set format,
                    // a separator and the exporter's extension.
                    InitialFileName = Unscramble("ÈìëÍÛÄ\u0097", "?V\u0094cµì\u0080") + DateTime.Now.ToString(Unscramble("", "\u0017\u008E\"jÒ~")) + Unscramble("û", "TSZÓ¡\u0088¥") + _currentExporter.FileExtension
                    };
                if (!saveDialog.Run(App.MainWindow))
                {
                    return;
                }

                _exportPath = saveDialog.FileName;

                // An existing file is deleted as soon as the user confirms, before the exporter
                // runs.
                if (File.Exists(_exportPath))
                {
                    File.Delete(_exportPath);
                }
            }

            StartExport();
        }

        /// <summary>
        /// Switches to Exporting and updates the widgets on the UI thread, then clears any earlier
        /// progress item before the background work begins.
        /// </summary>
        private void StartExport()
        {
            _state =
                ExportState.Exporting;
            UpdateUi();
            FinishProgress();
            bool
                selectedOnly =
                    _selectedOnlyCheckBox.State == CheckBoxState.On;

            // The task gets the dialog's token, so if the dialog is closed before the task starts,
            // the body never runs.
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    try
                    {
                        // These fields are written on the background thread but read by OnClosed
                        // and FinishProgress on the UI thread.
                        _operationId = Guid.NewGuid();
                        _progressItem =
                            ProgressItem.Create("",
                                ((BrainController)_controller).Brain,
                                ProgressItem.ProgressState.Running,
                                ProgressSource.Loader);
                        _progressItem.OperationId =
                            _operationId;
                        _progressItem.Color =
                            ProgressColor.Export;
                        _progressItem.State =
                            ProgressItem.ProgressState.Running;
                        // Reports progress 0 at the start, before the exporter has done any work.
                        UpdateProgress(
                            Strings.Get(Unscramble(
                                "ÈìëÍÛÄó×¤\u00A0¼½Ï»\u009B\u0097\u008Fqe}}dP_YO0", "\u001BÊ+|qÓî0AL\u0098Þ\u00A0Lµ")),
                            0);

                        _exportResult =
                            _currentExporter.Export(_controller,
                                _operationId, _exportPath, selectedOnly,
                                _cancellation.Token, _progressItem);

                        // A message from the exporter takes the place of the generic completion
                        // text, and the progress value defaults to -1.
                        if (!string.IsNullOrEmpty(_exportResult.Message))
                        {
                            UpdateProgress(
                                _exportResult.Message);
                        }
                        else
                        {
                            UpdateProgress(
                                Strings.Get(
                                    Unscramble("", "\u0008anó¾")), -1);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs the full exception with code 333. The user sees localized text
                        // followed by only ex.Message.
                        Log.LogError(
                            LogFormatter.Format(
                                Unscramble("|^RF5)0.\u0004\u000CO\u0010\u001CíççëÅ\u0087ÊÀÎª¤¶øº\u009E\u009D\u009B\u0089w01",
                                    "\u0097¹¶!\u0018(1") +
                                ex), 333);

                        UpdateProgress(Strings.Get(
                                           Unscramble("±\u0083secl[OLXT%g\u001667\t\t\u0017",
                                               "\u00115²ûÕÔ{")) + Environment.NewLine +
                                       ex.Message, -1);
                    }

                    // If Export threw, _exportResult is still null, and the null-coalescing makes
                    // that count as Failed.
                    _state =
                        _exportResult?.Succeeded ?? false
                            ? ExportState.Succeeded
                            : ExportState.Failed;
                    // Widget changes have to happen on the UI thread, so UpdateUi is sent there
                    // through Application.Invoke.
                    Application.Invoke(() =>
                    {
                        UpdateUi();
                    }, true);
                }
                , _cancellation.Token));
        }

        /// <summary>
        /// Marks the item complete, publishes it and drops the reference. A second call then only
        /// resets the operation id, and later UpdateProgress calls do nothing.
        /// </summary>
        private void FinishProgress()
        {
            _operationId = Guid.Empty;
            if (null != _progressItem)
            {
                _progressItem.State =
                    ProgressItem.ProgressState.Complete;
                Services.Notifications
                    .UpdateProgress(_progressItem);

                _progressItem = null;
            }
        }

        /// <summary>
        /// Does nothing when there is no progress item, such as before the task creates one or
        /// after FinishProgress.
        /// </summary>
        private void UpdateProgress(string message,
            int progress = -1)
        {
            if (null == _progressItem) return;

            _progressItem.Message = message;
            _progressItem.Progress = progress;
            Services.Notifications
                .UpdateProgress(_progressItem);
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the first
        /// four key characters. For example, a seed of 300 gives 45 for i = 0 and 52 for i = 1.
        /// Applying the same key again gives back the input, and the length never changes.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
