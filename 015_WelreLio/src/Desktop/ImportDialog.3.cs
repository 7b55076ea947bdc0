/*
 * Runs a dialog that imports outside data either as a new brain or into the currently open brain.
 * The constructor builds the format list, loads an embedded help text and builds the controls, and
 * each format selection shows that format's part of the help. Picking a file or folder starts a
 * background analysis that fills _analysis, _sessionId and _progress and moves _state to Ready or
 * Failed. The Import button then attaches a brain share or runs ImportService with that analysis,
 * closes the dialog and may offer to open the result. UpdateState turns _state into control
 * visibility, and OnClosed cancels both background tokens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Views;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.DataExchange.Importers;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Desktop.Controls;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Dialog state lives in private fields shared between the UI thread and Task.Run bodies;
    /// results from the background are handed back through Application.Invoke or
    /// ExecuteOnApplicationThread before controls are touched.
    /// </summary>
    public class ImportDialog : DialogBase
    {
        /// <summary>
        /// Row i of _formatList shows _formats[i], so SelectedRow is used directly as an index into
        /// this list and the order here is the order the user sees.
        /// </summary>
        private readonly List<ImportFormat> _formats;
        private ImportService _importService;
        /// <summary>
        /// Set by the radio group handler; it chooses the analysis target, whether a confirmation
        /// is asked before import and which import path runs.
        /// </summary>
        private bool _intoCurrentBrain;
        /// <summary>
        /// Created fresh by each analysis and set to null by FinishProgress; while it is null,
        /// ReportProgress does nothing.
        /// </summary>
        private ProgressInfo _progress;
        /// <summary>
        /// Written by the background analysis and read later by RunImport for the new brain id, the
        /// items and the KeepIds flag.
        /// </summary>
        private ImportAnalysis _analysis;
        private string _helpText;
        private IBrain _brain;
        /// <summary>
        /// Both token sources are created once in the constructor and cancelled in OnClosed; the
        /// analysis and import tasks receive their tokens.
        /// </summary>
        private CancellationTokenSource _analysisCancellation;
        private CancellationTokenSource _importCancellation;
        private DialogState _state;
        private ImportFormat _selectedFormat;
        /// <summary>
        /// A new id is made for each analysis and becomes the progress operation id; FinishProgress
        /// resets it to Guid.Empty.
        /// </summary>
        private Guid _sessionId;
        private readonly Guid _libraryId;
        private readonly string _libraryPath;
        /// <summary>
        /// An empty value means no file has been chosen yet; the radio handler re-analyzes only
        /// when this is not empty.
        /// </summary>
        private string _filePath = "";
        /// <summary>
        /// Holds the current brain's id when importing into it and Guid.Empty otherwise; it is
        /// passed to the analyzer.
        /// </summary>
        private Guid _targetBrainId;
        private TextEntry _fileEntry;
        private ListBox _formatList;
        private Button _selectFileButton;
        private Button _importButton;
        private Button _cancelButton;
        private IIxlerioWrapperView _helpView;
        private HBox _helpBox;
        private RadioButton _newBrainRadio;
        private RadioButton _currentBrainRadio;
        private ImportPreviewView _previewView;
        private HBox _fileBox;
        /// <summary>
        /// Time of the last press on the format list, used to detect a double click when the
        /// toolkit does not report one.
        /// </summary>
        private DateTime? _lastClick;

        /// <summary>
        /// The brain argument is cast to Brain for BrainImportFormat and for the current-brain
        /// checks, so a non-null value must be a Brain.
        /// </summary>
        public ImportDialog(IBrain brain)
        {
            _brain = brain;

            // Row 0 of this list is selected when the dialog opens, so the first format here is
            // the default choice.
            _formats = new List<ImportFormat>
            {
                new ArchiveImportFormat(),
                new BrainImportFormat((Brain)_brain, true),
                new FolderImportFormat(),
                new OutlineImportFormat(),
                new TextImportFormat(),
                new SpreadsheetImportFormat(),
                new MindMapImportFormat()
            };

            _libraryId = App.LibraryId;

            _libraryPath = App.Library.GetPath(_libraryId);
            _intoCurrentBrain = false;
            _importService = App.Services.Get<ImportService>();
            _analysisCancellation = new CancellationTokenSource();
            _importCancellation = new CancellationTokenSource();
            // The whole help resource is read once into _helpText; OnFormatSelectionChanged later
            // cuts one format's section out of it.
            using (var stream = Assembly.GetAssembly(typeof(ImportDialog)).GetManifestResourceStream(Decode("6\u0001\u00155\u000Cäåý´åÍÜÝÉ«»ü\u0090\u008D\u0097\u0081\u0087\u0088Ln~itBVAc&$|\r\u000CH\u0019\u000C\u000F", "")))
            {
                using (var reader = new StreamReader(stream))
                {
                    _helpText = reader.ReadToEnd();
                }
            }

            // BuildUI must run before UpdateState, because UpdateState sets visibility on controls
            // that BuildUI creates.
            _state = DialogState.SelectFormat;
            BuildUI();

            UpdateState();
        }

        /// <summary>
        /// Skips format and file selection: it takes the given path, fixes the format to
        /// ArchiveImportFormat and starts analysis at once. It has to be called after construction,
        /// because it writes to _fileEntry.
        /// </summary>
        public void LoadFile(string path)
        {
            _filePath = path;

            _fileEntry.Text = Path.GetFileName(_filePath);
            _selectedFormat = new ArchiveImportFormat();
            AnalyzeFile();
        }

        /// <summary>
        /// Each character is XORed with a mask that grows by 7 per position. The seed is the sum of
        /// the first four key characters cast to char, and the mask is (seed + 7 * i) % 255. For
        /// example, a seed of 100 gives masks 100, 107 and 114 for positions 0 to 2, and a seed of
        /// 250 gives 2 at position 1, since 257 % 255 is 2. Because XOR with the same mask undoes
        /// itself, the same call turns encoded text back into plain text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var xorKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] buffer = text.ToCharArray();
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = (char)(buffer[i] ^ (xorKey + i * 7) % 255);
            }

            return new string(buffer);
        }

        /// <summary>
        /// The file button is enabled only while a row is selected, so OnSelectFileClicked can
        /// index _formats safely from it.
        /// </summary>
        void OnFormatSelectionChanged(object sender, EventArgs e)
        {
            _selectFileButton.Sensitive = _formatList.SelectedRow != -1;
            if (_formatList.SelectedRow != -1)
            {
                // The start marker is built around the selected format's name, and the search is
                // ordinal so culture rules do not change matches. When no marker is found, the
                // help view keeps whatever it showed before.
                var helpStart = _helpText.IndexOf(Decode("\u008D\u0084", "VØ+M¥iÏËí#\u0002Wd") +
                                                  _formats[_formatList.SelectedRow].Name +
                                                  Decode("½´", "oB¤A"),
                    StringComparison.Ordinal);
                if (helpStart != -1)
                {
                    var help = _helpText.Substring(helpStart);
                    // When a later section marker follows, the text is cut before it so only the
                    // selected format's section remains.
                    if (help.IndexOf(Decode("", "]ßH+'ô\u009F"), StringComparison.Ordinal) != -1)
                    {
                        help = help.Substring(0,
                            help.IndexOf(Decode("ößÔÝ", ""), StringComparison.Ordinal));
                    }

                    // Trailing newlines are removed before the section is placed into the HTML
                    // help view as its whole content.
                    help = help.TrimEnd('\n');
                    _helpView.Editor.Document.SetContent(_helpView.Editor.Document.DefaultFormat,
                        help);
                }

                // The folder format gets a different button label from all file-based formats.
                if (_formats[_formatList.SelectedRow] is FolderImportFormat)
                {
                    _selectFileButton.Label =
                        Lang.Get(Decode("ÔÉÛÝË´\u0083§´°\u008C\u008Dß«ekkvheE]\\Z4", ""));
                }
                else
                {
                    _selectFileButton.Label =
                        Lang.Get(Decode("³oy\u007FejaERV./a\u00058\u0008\u000E\u0011\rÆîâð", "ëhÔÑ;ô"));
                }
            }
        }

        /// <summary>
        /// Importing into the current brain needs the user to confirm first; importing into a new
        /// brain starts straight away.
        /// </summary>
        void OnImportClicked(object sender, EventArgs e)
        {
            if (_intoCurrentBrain)
            {
                var cancel = Lang.Get(Decode("", ""));
                string choice;
                // The Mac call passes the cancel label as the last button and the other platforms
                // pass it as the third, so the button order on screen follows each platform.
                if (Platform.IsMac)
                {
                    choice = App.UI.Ask(Lang.Get(Decode("\u0087¸¬\u008C\u0098\u0085¼ifbz{\r~XLS#", "û÷úß/\u001A")),
                        Lang.Get(Decode("", "x\u009AÖ\u0006\u008Eïg§û.^HNr"),
                            Path.GetFileName(_filePath), ((Brain)_brain).Info.Name),
                        Lang.Get(Decode("t);=+\u0014#\u0007\u0014\u0010ìí¿ÑòÖÂÆÏ\u0080¼¤£±\u008B", "")),
                        cancel);
                }
                else
                {
                    choice = App.UI.Ask(Lang.Get(Decode("", "")),
                        Lang.Get(Decode("", ""), Path.GetFileName(_filePath),
                            ((Brain)_brain).Info.Name),
                        cancel,
                        Lang.Get(Decode("", "")));
                }

                // A null answer, such as a dismissed prompt, is treated the same as pressing
                // cancel, and the import does not start.
                if (choice == null || choice == cancel)
                {
                    return;
                }
            }

            // Import and both radio buttons are disabled so that a second import or a change of
            // target cannot start while this one runs.
            _importButton.Sensitive = false;
            _newBrainRadio.Sensitive = false;
            _currentBrainRadio.Sensitive = false;
            // This only shows if an analysis progress record still exists, because ReportProgress
            // ignores calls when _progress is null.
            ReportProgress(Lang.Get(Decode("VK][I6\r962\n\u000B])õéýâôÊÌûÔ°¨¼¡", "Êèuõ²_Z¼\u0010y\u009FÙ¼è")), 0);

            // A brain-format file going into the current brain is attached as a share at the home
            // thought; every other case goes through ImportService.
            if (_intoCurrentBrain && _selectedFormat is BrainImportFormat)
            {
                ImportBrainIntoCurrent();
            }
            else
            {
                RunImport();
            }
        }

        /// <summary>
        /// Runs on a worker task: it makes a share target from the analysis session id and a fresh
        /// id, then attaches it under the current brain's home thought.
        /// </summary>
        void ImportBrainIntoCurrent()
        {
            TaskExtensions.EnableExceptionLogging(Task.Run(() =>
            {
                var shareTarget = ((Brain)_brain)
                    .CreateShareTarget(_sessionId, Guid.NewGuid());
                var attachResult =
                    ((Brain)_brain)
                    .AttachBrain(((Entity)((Brain)_brain).HomeThought).Id, shareTarget, true);
                // If the attach fails, the error is reported and the dialog stays open, with
                // import already disabled by OnImportClicked.
                if (((IResult<Result<ImportOutcome>>)attachResult).HasErrors())
                {
                    ReportProgress(Lang.Get(Decode(")\n\u001E\u001A\u000E÷¤ÁùìÒÈûË§»±£·\u008A\u0082µ\u009Bkeus", "")), 0);
                    return;
                }

                // The rest runs on the application thread because it may show ShareTargetDialog
                // and it closes this dialog.
                Application.ExecuteOnApplicationThread(() =>
                {
                    // When the attached share needs a target, the user picks one. If they pick
                    // none, no update is made, and the dialog still closes.
                    if (attachResult.Item.RequiresTarget)
                    {
                        var dialog = new ShareTargetDialog(attachResult.Item);
                        dialog.Run(MainApp.MainWindow);
                        if (dialog.SelectedTarget != null)
                        {
                            if (((IResult<Result<BrainShare.Target>>)((Brain)_brain).UpdateShareTarget(attachResult.Item.SourceId, dialog.SelectedTarget, true)).HasErrors())
                            {
                                ReportProgress(Lang.Get(Decode("", "pè\u0007\u0003ëi5\u0006§¾Ëêß=³]_")), 0);
                            }
                            else
                            {
                                ReportProgress(Lang.Get(Decode("", "")), 0);
                            }
                        }
                    }
                    else
                    {
                        ReportProgress(Lang.Get(Decode("", "")), 0);
                    }

                    // The dialog closes after any successful attach, whether or not a share target
                    // was updated.
                    base.Close();
                }, true);
            }, _importCancellation.Token));
        }

        /// <summary>
        /// Runs the import on a worker task using the stored analysis. The service's result item is
        /// the list of items that could not be imported.
        /// </summary>
        void RunImport()
        {
            TaskExtensions.EnableExceptionLogging(Task.Run(() =>
            {
                BrainSettings? settings = null;
                // Brain settings are passed only when importing into the current brain; for a new
                // brain the service gets null.
                if (_intoCurrentBrain)
                {
                    settings = ((Brain)MainApp.CurrentBrain).Info.Settings;
                }

                var importResult = _importService.Import(_sessionId, _analysis.NewBrainId, _libraryId, _libraryPath,
                    settings, _analysis.Items, _selectedFormat.Kind, _analysis.KeepIds,
                    _importCancellation.Token, ReportProgress);
                // On failure only the first error message is shown, and the dialog stays open.
                if (((IResult<Result<List<ModelObject>>>)importResult).HasErrors())
                {
                    ReportProgress(((IResult<Result<List<ModelObject>>>)importResult).Errors.FirstOrDefault() ?? "", 0);
                    return;
                }

                ReportProgress(Lang.Get(Decode("", "GºdÄL6\u008A÷")), 0);
                // The skipped-items log is written on the worker thread, before the switch to the
                // UI thread.
                if (importResult.Item.Count > 0)
                {
                    WriteSkippedItemsLog(importResult.Item, _filePath);
                }

                // Values are taken into locals before base.Close, which runs OnClosed and cancels
                // the tokens and progress.
                Application.Invoke(() =>
                {
                    var newBrainId = _analysis.NewBrainId;
                    var libraryId = _libraryId;
                    List<ModelObject> skippedItems = importResult.Item;

                    base.Close();

                    // The message gets the skipped count as a formatted string, so the user learns
                    // how many items were left out.
                    if (skippedItems.Count > 0)
                    {
                        App.UI.ShowMessage(Lang.Get(Decode("AbfrV_vP!+!2r&\u0018\u0003\u0017\rõÉñïÇÊÄÒÚ\u0081¹¡³\u008F\u008F¦\u009B\u008Dj~g", "")),
                            Lang.Get(Decode("", "6H\u0089\\Û¬Ä²_"), 1,
                                skippedItems.Count.ToString(Decode("R\u0013", ""))));
                    }

                    // Opening is offered only for a new brain. When importing into the current
                    // brain, its content is already open.
                    if (!_intoCurrentBrain)
                    {
                        var openLabel = Lang.Get(Decode("", ""));
                        var laterLabel = Lang.Get(Decode("IgmTH@\u001B\u007F\"$2=3", "aJT\u000BUè"));
                        // The answer is compared to the open label by value; any other answer,
                        // including a dismissed prompt, leaves the brain closed.
                        if (App.UI.Ask(Lang.Get(Decode("QrVBFO\u0006 1;1\u0002B:\u0017ñçýâÞËÆÂÕ¥³«", "Ô\u008F@s'¤nÂ_\u009FyÇÄÈ_")),
                                Lang.Get(Decode("ô©»½«\u0094£\u0087\u0094\u0090kl<]O~A@k\"$%\u000C0)\u001D\u0011\u0015Àûñþð", "")),
                                openLabel, laterLabel) == openLabel)
                        {
                            // The new brain is looked up again in the library listing by the
                            // analysis id; if it is not found, nothing opens.
                            var entry =
                                App.Library.GetBrains(libraryId, true, true)
                                .Find(brainEntry => brainEntry.Id == newBrainId);
                            if (entry != null)
                            {
                                // The brain opens in a tab when a main window with an active tab
                                // exists, in the main window when no tab is active, or in a new
                                // window when there is no main window.
                                if (MainApp.MainWindow != null)
                                {
                                    if (MainApp.ActiveBrainTab != null)
                                    {
                                        MainApp.MainWindow.OpenBrainInTab(entry);
                                    }
                                    else
                                    {
                                        MainApp.MainWindow.OpenBrain(entry, null, libraryId, true);
                                    }
                                }
                                else
                                {
                                    MainApp.OpenBrainWindow(entry);
                                }
                            }
                        }
                    }
                }, true);
            }, _importCancellation.Token));
        }

        /// <summary>
        /// Builds a plain-text report and writes it to the log folder. The header holds the
        /// version, a release or non-release mode word, the edition, the UTC time and the source
        /// path, followed by one line per skipped item.
        /// </summary>
        void WriteSkippedItemsLog(List<ModelObject> skippedItems, string sourcePath)
        {
            var sb = new StringBuilder();
            var mode = Platform.IsRelease
                ? Decode("|[W$(9&", "`Rþyü|£ßnsþjd")
                : Decode("jovSp", "Ú<\u009EQ4FM");
            sb.Append(Decode("þÙÝý´¬½µÂ", "õìÜê¾P|·/6@¶«") +
                      Assembly.GetEntryAssembly().GetName().Version?.ToString() + Decode("\u001C", "à¡\\]H\u001B\\\u008F®¾") + mode + Decode("", "") +
                      BuildInfo.Edition + Environment.NewLine);
            sb.Append(DateTime.UtcNow.ToString(Decode("", "")) + Environment.NewLine);
            sb.Append(Decode("{7><(\u0012H\u000B\u0003\u000Fíåõ¹ÉÊÞÚÎ·ê·ª°\u008BÍ", "g¥w¹\u009BN") +
                      sourcePath + Environment.NewLine);
            sb.Append(Decode("", "ç\u001EA\u0006PÕC") + Environment.NewLine);
            foreach (var item in skippedItems)
            {
                var itemName = "";
                // Only Thought and Attachment items supply a name; any other type, or an empty
                // name, gives the shorter line with just the id and type name.
                if (item is Thought)
                {
                    itemName = ((Thought)item).Name;
                }
                else if (item is Attachment)
                {
                    itemName = ((Attachment)item).Name;
                }

                var typeName = item.GetType().Name;
                // Every skipped item is cast to Entity for its Id, so the list must hold only
                // Entity-derived objects.
                var itemId = ((Entity)item).Id.ToString();
                var line = string.IsNullOrEmpty(itemName)
                    ? itemId + Decode("ùü", "") + typeName
                    : itemId + Decode("¸»", "\u0097XPTWÐ\u00ADýÁ\u008B") + typeName + Decode("+.7", "") +
                      itemName + Decode("\0", "É\u0012Ôq\u001E?P\u00AD");
                sb.Append(line + Environment.NewLine);
            }

            // The folder is created first if it is missing, so the write does not fail on a fresh
            // install.
            var logFolder = App.LogFolder.GetPath();
            Directory.CreateDirectory(logFolder);
            // The file name is formatted from a second call to DateTime.UtcNow, which can differ
            // slightly from the time written in the header.
            File.WriteAllText(Path.Combine(logFolder,
                    string.Format(Decode("üÑ³¥£¬\u009A\u0094\u009F\u009B\u0089pUj(%_TMBo\u0004\u001Dz:\u00013;2¬åâ»î×Ö\u009CÕ¯\u00A0", ""),
                        DateTime.UtcNow)),
                sb.ToString());
        }

        /// <summary>
        /// Used only to record exceptions thrown during analysis.
        /// </summary>
        private static readonly ILogger Log =
            LogManager.GetLogger(Decode("©miQh@AA\u0018y!89-\u000F\u0017@<\u0011óåãìÛÏÌØÔ¥", ""));

        /// <summary>
        /// Reads the selected row without a check; the callers are guarded by the button's
        /// Sensitive flag, which is set only while a row is selected.
        /// </summary>
        void OnSelectFileClicked(object sender, EventArgs e)
        {
            _selectedFormat = _formats[_formatList.SelectedRow];
            var patterns = new List<string>();
            foreach (var extension in _selectedFormat.Extensions)
            {
                // Extensions are used as they are on Mac and get a prefix on other platforms, so
                // the file dialog filter matches them.
                var pattern = Platform.IsMac
                    ? extension
                    : Decode("åø", "ÜÜ¼Yº\u008DÛ{^") + extension;
                patterns.Add(pattern);
            }

            // The path is cleared before the picker opens, so cancelling leaves no file chosen and
            // a later radio change will not re-analyze.
            _filePath = "";
            if (_selectedFormat is FolderImportFormat)
            {
                SelectFolderDialog folderDialog = new SelectFolderDialog(Lang.Get(
                    Decode("WH\\\\H5\u000C&71\u000B\u000C\\*åëëöèåÅÝÜÚ´\u0089½º\u008E\u0086\u0097£\u0097raq", "\u0096^8ð!J Õpª¢²í")))
                {
                    Multiselect = false
                };
                if (!folderDialog.Run(MainApp.MainWindow))
                {
                    return;
                }

                _filePath = folderDialog.Folder;
            }
            else
            {
                OpenFileDialog fileDialog = new OpenFileDialog(Lang.Get(
                    Decode("\\qSECL{/,84\u0005G#\u0012\u0012àïçÜÈÄÊòÔ¥§½¾´\u008E\u009A\u0099\u0099", "\u0017¹Å~£³éºézÀ¡")));
                // Only one filter is added and it is made active at once, so only the selected
                // format's extensions are offered.
                fileDialog.Filters.Add(new FileDialogFilter(Decode("6\tãàþä", "û\u009FÍ\u000B\u0010hÂ}³K"), patterns.ToArray()));
                fileDialog.ActiveFilter = fileDialog.Filters[0];
                fileDialog.Multiselect = false;
                if (!fileDialog.Run(MainApp.MainWindow))
                {
                    return;
                }

                _filePath = fileDialog.FileName;
            }

            // Only the file name appears in the read-only entry; the full path stays in _filePath.
            _fileEntry.Text = Path.GetFileName(_filePath);
            AnalyzeFile();
        }

        /// <summary>
        /// Switches to Analyzing on the calling UI thread, ends any earlier progress record, then
        /// runs the analyzer on a worker task tied to _analysisCancellation.
        /// </summary>
        void AnalyzeFile()
        {
            _state = DialogState.Analyzing;
            UpdateState();

            // Import stays disabled until the worker finishes, so RunImport cannot read a
            // half-finished _analysis.
            _importButton.Sensitive = false;
            FinishProgress();
            TaskExtensions.EnableExceptionLogging(Task.Run(() =>
            {
                try
                {
                    Guid homeThoughtId;
                    // When importing into the current brain, the analyzer gets that brain's id and
                    // home thought id; otherwise both are Guid.Empty.
                    if (_intoCurrentBrain)
                    {
                        _targetBrainId = ((Brain)MainApp.CurrentBrain)
                                         .Info.Id;
                        homeThoughtId = ((Entity)((Brain)MainApp.CurrentBrain).HomeThought).Id;
                    }
                    else
                    {
                        _targetBrainId = Guid.Empty;
                        homeThoughtId = Guid.Empty;
                    }

                    // The session id and progress record are created before Analyze so that the
                    // analyzer's progress callback has a record to update.
                    _sessionId = Guid.NewGuid();
                    _progress = ProgressInfo.Create("", ProgressInfo.Status.Running,
                        ProgressKind.Default);
                    _progress.OperationId = _sessionId;
                    _analysis = App.Services.Get<ImportAnalyzer>().Analyze(_selectedFormat,
                        _filePath, _sessionId, _libraryId, _intoCurrentBrain, _targetBrainId, homeThoughtId,
                        _analysisCancellation.Token, message =>
                        {
                            // Analysis messages are reported with percent -1, while the import
                            // path reports its status with 0.
                            ReportProgress(message, -1);
                        });
                    ReportProgress(_analysis.Summary, -1);
                }
                catch (Exception ex)
                {
                    // Any exception is logged and shown with its message instead of crashing the
                    // task; the state decision below still runs.
                    Log.Error(LogText.Format(Decode("j((,+\u0007\n\u0004\u0012\u001A¥êòóÍÝÝÓ\u009D\u00A0¾\u00A0°\u008E\u0080Î\u009C\u0091td`m\0DA[J&8\"10\u0008WT", "") + ex));
                    ReportProgress(Lang.Get(Decode("zW1'=\"s1\u0005\u0017\u0001ðâíáùÇìÐÑÓ³¿±", "")) +
                                   Environment.NewLine + ex.Message, -1);
                }

                // Ready is set only when an analysis exists and says it is valid; a null analysis
                // gives Failed.
                _state = _analysis?.IsValid ?? false
                    ? DialogState.Ready
                    : DialogState.Failed;
                // Back on the UI thread, Import is enabled in both outcomes, and UpdateState hides
                // it when the state is Failed.
                Application.Invoke(() =>
                {
                    _importButton.Sensitive = true;
                    UpdateState();
                }, true);
            }, _analysisCancellation.Token));
        }

        /// <summary>
        /// Cancelling both token sources lets running analysis or import work see the cancellation
        /// after the dialog is gone.
        /// </summary>
        protected override void OnClosed()
        {
            _analysisCancellation.Cancel();
            _importCancellation.Cancel();
            FinishProgress();
            _helpView.Destroy();
            base.OnClosed();
        }

        void OnCancelClicked(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Marks the current record Done, reports it once and drops it. It also clears the session
        /// id, so a repeated call only resets that id.
        /// </summary>
        void FinishProgress()
        {
            _sessionId = Guid.Empty;
            if (_progress != null)
            {
                _progress.State = ProgressInfo.Status.Done;
                App.UI.ReportProgress(_progress);
                _progress = null;
            }
        }

        /// <summary>
        /// Called from worker threads and callbacks too; it reuses the single _progress record and
        /// sends it to App.UI each time.
        /// </summary>
        void ReportProgress(string message, int percent)
        {
            if (_progress == null)
            {
                return;
            }

            _progress.Message = message;
            _progress.Percent = percent;
            App.UI.ReportProgress(_progress);
        }

        /// <summary>
        /// Creates every control and wires its events. The dialog is 550 wide, each column gets
        /// half of that, and the help view sits below the file row in the right column.
        /// </summary>
        void BuildUI()
        {
            Title = Lang.Get(
                DecodeText("ÄùëÍÛÄó×¤\u00A0¼½Ï¼\u0086\u0082\u0091`", ""));
            Width = 550;
            Padding = 0;

            var root = new VBox();
            Content = root;
            var radioBox = new VBox {Margin = 15, MarginBottom = 0};
            root.PackStart(radioBox);

            _newBrainRadio = new ThemedRadioButton(Lang.Get(
                DecodeText("", "5\u0083¾q\u0093O\u00A0")));
            var currentBrainLabel = Lang.Get(
                DecodeText("", ""));
            // Importing into the current brain needs a brain with info and a home thought, plus
            // the full version; otherwise that radio button stays disabled.
            bool canImportIntoCurrent = _brain != null &&
                                        ((Brain)_brain).Info != null &&
                                        ((Brain)_brain)
                                        .HomeThought != null && App.IsFullVersion;
            if (canImportIntoCurrent)
            {
                currentBrainLabel = Lang.Get(
                    DecodeText("ÃüèðÔÙðÒ£¥¿°ð¤\u0088\u0097®mKbvwK", ""),
                    ((Brain)_brain).Info.Name,
                    ((Brain)_brain).HomeThought.Name);
            }

            // Outside the full version, extra text is added to the current-brain label, and the
            // button stays disabled.
            if (!App.IsFullVersion)
            {
                currentBrainLabel = currentBrainLabel +
                                    DecodeText("M", "GÖVø") + Lang.Get(
                                        DecodeText("ÄûõòÛÁÅÇÓ®¦á\u0099³\u0088\u0092»\u0097U`jToEB\\i2(",
                                            "?Ñ98\n\u009D\u008A"));
            }

            _newBrainRadio.Active = true;
            _currentBrainRadio = new ThemedRadioButton(currentBrainLabel) { WidthRequest = 500 };
            _currentBrainRadio.Sensitive = canImportIntoCurrent;
            _currentBrainRadio.Active = false;
            // Both buttons share one group, so the single ActiveRadioButtonChanged handler below
            // covers both choices.
            _currentBrainRadio.Group = _newBrainRadio.Group;

            radioBox.PackStart(_newBrainRadio);
            radioBox.PackStart(_currentBrainRadio);

            // Changing the target invalidates the analysis, because it depends on
            // _intoCurrentBrain and the target ids. The old progress is ended and the file is
            // analyzed again if one is chosen.
            _newBrainRadio.Group.ActiveRadioButtonChanged += (sender, e) =>
            {
                FinishProgress();
                _intoCurrentBrain = _newBrainRadio.Group.ActiveRadioButton == _currentBrainRadio;
                if (_filePath != "")
                {
                    AnalyzeFile();
                }
            };

            var columns = new HBox();
            root.PackStart(columns);

            var leftColumn = new VBox {WidthRequest = Width / 2, Margin = 15};
            columns.PackStart(leftColumn);

            var rightColumn = new VBox {WidthRequest = Width / 2, Margin = 15, MarginLeft = 0};
            columns.PackStart(rightColumn);

            _formatList = new ThemedListBox { HeightRequest = 220 };
            for (int i = 0; i < _formats.Count; i++)
            {
                // Formats with extensions get their extension list joined onto the row text;
                // formats with none show only the name.
                string extensions =
                    _formats[i].Extensions.Length != 0
                        ? DecodeText("W¨", "a|UL\u0089H¨\r") +
                          string.Join(DecodeText("\u0084\u008F", "mÇ¬Æ\u0007«X9"), _formats[i].Extensions) +
                          DecodeText("ÿ", "@ååÊE´+ÜfÇqÝ\t")
                        : "";
                string itemText = _formats[i].Name + DecodeText("<", "Ð8\u0010\u0003µ³\\ÏáÅ") + extensions;
                _formatList.Items.Add(itemText);
            }

            leftColumn.PackStart(_formatList, true);
            _formatList.SelectionChanged += OnFormatSelectionChanged;
            _formatList.ButtonPressed += (sender, e) =>
            {
                if (!_formatList.Sensitive)
                {
                    return;
                }

                // A press counts as a double click when the toolkit reports two presses or when it
                // comes within 0.5 s of the last one. For example, presses at 0.0 s and 0.3 s
                // trigger it. Because _lastClick is updated on every press, a third press at 0.6 s
                // triggers it again.
                if (e.MultiplePress == 2 ||
                    _lastClick.HasValue && DateTime.Now - _lastClick.Value < TimeSpan.FromSeconds(0.5))
                {
                    // The picker opens only if the file button is enabled, which means a row is
                    // selected; the event is marked handled in either case.
                    if (_selectFileButton.Sensitive)
                    {
                        OnSelectFileClicked(null, null);
                    }

                    e.Handled = true;
                }

                _lastClick = DateTime.Now;
            };
            _fileBox = new HBox();
            rightColumn.PackStart(_fileBox);
            var fileLabel = new ThemedLabel(Lang.Get(
                DecodeText("VK][I6\r962\n\u000B])îýýõø", "ëP½%KÁ{T&>")));
            _fileBox.PackStart(fileLabel);
            _fileEntry = new ThemedTextEntry();
            _fileEntry.PlaceholderText = DecodeText("0ê¬õóÍÍ\u008FÅØ¨®±\u00AD\u0085\u0083", "«òjuï\u0016íh\t");
            if (Platform.IsMac)
            {
                _fileEntry.MarginTop = 5;
                _fileEntry.MarginBottom = 7;
            }

            // The entry only displays the chosen name; paths can be set only through the picker or
            // LoadFile.
            _fileEntry.ReadOnly = true;
            _fileBox.PackStart(_fileEntry, true);

            _previewView = new ImportPreviewView(_libraryId,
                _brain);
            _previewView.HeightRequest = 178;
            _previewView.WidthRequest = 225;
            rightColumn.PackStart(_previewView, true, false);

            var buttonBox = new HBox {MarginRight = 15, MarginBottom = 15};
            root.PackStart(buttonBox);

            _cancelButton = new ThemedButton(Lang.Get(
                DecodeText("", "")));
            _importButton = new ThemedButton(Lang.Get(
                DecodeText("", "")));
            _selectFileButton = new ThemedButton(Lang.Get(
                DecodeText("ÏàäôÐÝôÞß©£´ô²\u008D\u0083\u0093\u009EqJ|vEM]", "\u0016T~\u009D(3Ý")));
            // The three buttons get the same width; their order differs between Mac and other
            // platforms.
            DialogBase.MakeSameWidth(_cancelButton, _importButton,
                _selectFileButton);
            if (Platform.IsMac)
            {
                buttonBox.PackEnd(_importButton);
                buttonBox.PackEnd(_selectFileButton);
                buttonBox.PackEnd(_cancelButton);
            }
            else
            {
                buttonBox.PackEnd(_cancelButton);
                buttonBox.PackEnd(_selectFileButton);
                buttonBox.PackEnd(_importButton);
            }

            _cancelButton.Clicked += OnCancelClicked;
            _importButton.Clicked += OnImportClicked;
            _selectFileButton.Clicked += OnSelectFileClicked;
            // Import stays hidden until a file is being analyzed; UpdateState controls its
            // visibility after this.
            _importButton.Visible = false;
            var helpWidget = App.Widgets.CreateWrapperView(WrapperViewKind.Html, true, out _helpView);
            ThemeHelper.Apply(_helpView.Editor);
            _helpView.Editor.SetPadding(5, 5,
                5, 5);
            _helpView.Editor.DisableScrollbars();
            _helpView.Editor.ZoomPercent = 90;
            helpWidget.HeightRequest = 270;
            helpWidget.Margin = 1;
            _helpBox = new HBox {BackgroundColor = Theme.BorderColor};
            _helpBox.PackStart(helpWidget, true);
            rightColumn.PackStart(_helpBox);
            // Row 0 is selected last, after the help view exists, so that the selection change can
            // fill the help for the first format.
            _formatList.SelectRow(0);
        }

        /// <summary>
        /// Uses the same per-position XOR transform as Decode, with a seed from the first four key
        /// characters and a mask that grows by 7 per position, modulo 255.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            var xorKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] buffer = text.ToCharArray();
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = (char)(buffer[i] ^ (xorKey + i * 7) % 255);
            }

            return new string(buffer);
        }

        /// <summary>
        /// Maps each state to what is shown. SelectFormat shows the format list, help and file
        /// button. Analyzing and Ready show the file row, preview and Import. Importing and Failed
        /// show the file row and preview without Import. The format list can be used only in
        /// SelectFormat.
        /// </summary>
        void UpdateState()
        {
            switch (_state)
            {
                case DialogState.SelectFormat:
                    _importButton.Visible = false;
                    _selectFileButton.Visible = true;
                    _previewView.Visible = false;
                    _helpBox.Visible = true;
                    _fileBox.Visible = false;
                    _formatList.Sensitive = true;
                    break;
                case DialogState.Analyzing:
                    _importButton.Visible = true;
                    _selectFileButton.Visible = false;
                    _previewView.Visible = true;
                    _helpBox.Visible = false;
                    _fileBox.Visible = true;
                    _formatList.Sensitive = false;
                    break;
                case DialogState.Ready:
                    _importButton.Visible = true;
                    _selectFileButton.Visible = false;
                    _previewView.Visible = true;
                    _helpBox.Visible = false;
                    _fileBox.Visible = true;
                    _formatList.Sensitive = false;
                    break;
                case DialogState.Importing:
                    _importButton.Visible = false;
                    _selectFileButton.Visible = false;
                    _previewView.Visible = true;
                    _helpBox.Visible = false;
                    _fileBox.Visible = true;
                    _formatList.Sensitive = false;
                    break;
                case DialogState.Failed:
                    _importButton.Visible = false;
                    _selectFileButton.Visible = false;
                    _previewView.Visible = true;
                    _helpBox.Visible = false;
                    _fileBox.Visible = true;
                    _formatList.Sensitive = false;
                    break;
            }
        }

        private enum DialogState
        {
            SelectFormat,
            Analyzing,
            Ready,
            Importing,
            Failed,
        }
    }
}
