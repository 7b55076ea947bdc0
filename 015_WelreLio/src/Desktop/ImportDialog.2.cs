/*
 * Runs the desktop import dialog. The user picks a format, chooses a file or folder, lets it be
 * analyzed into an ImportSession, and then imports it into a new brain or merges it into the open
 * one. Work passes from the UI event handlers (format list, choose, import, radio group) to
 * background tasks and back. The background tasks run AnalyzeFile, RunImport and
 * MergeIntoCurrentBrain, then return to the UI thread through Xwt.Application.Invoke or
 * ExecuteOnApplicationThread to update widgets or close. The handlers and tasks share _state,
 * _session, _importId and _progressTask. ReportProgress only has an effect while a progress task
 * exists, that is between AnalyzeFile creating one and EndProgress clearing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.DataExchange.Importers;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Desktop.Widgets;
using WelreLio.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop {
    public class ImportDialog : DialogBase {

        /// <summary>
        /// The dialog's phases. UpdateLayout maps each phase to which widgets are visible and
        /// enabled. AnalyzeFile moves the state to Analyzing and then to Ready or Failed.
        /// </summary>
        private enum ImportState {
            SelectFormat, Analyzing, Ready, Importing, Failed
        }

        /// <summary>
        /// Result of the last successful analysis. RunImport reads its target brain, entries and
        /// settings. It stays null until an analysis succeeds, and a null session counts as not
        /// importable.
        /// </summary>
        private ImportSession _session;

        /// <summary>
        /// The formats offered, in list order. A row index in _formatList indexes straight into
        /// this list.
        /// </summary>
        private readonly List<ImportFormat> _formats;

        /// <summary>
        /// The format used for analysis and import. It is set from the list in OnChooseClicked, or
        /// forced to a fresh BrainArchiveFormat by SetImportFile.
        /// </summary>
        private ImportFormat _selectedFormat;

        /// <summary>
        /// True when the user picked the "current brain" radio. It decides the analysis target, the
        /// confirmation prompt, merging and whether to offer opening the new brain.
        /// </summary>
        private bool _importIntoCurrentBrain;

        /// <summary>
        /// Progress entry shown in the app UI. AnalyzeFile creates it, EndProgress finishes it and
        /// sets it to null, and while it is null ReportProgress does nothing.
        /// </summary>
        private ProgressTask _progressTask;

        private ThoughtImporter _thoughtImporter;

        private readonly Guid _selectedBrainId;

        private readonly string _brainPath;

        /// <summary>
        /// Whole text of an embedded resource. It is searched per format in
        /// OnFormatSelectionChanged to find that format's description section.
        /// </summary>
        private string _formatDescriptions;

        private Brain _brain;

        /// <summary>
        /// Id shared by the analysis, the progress task and the import. A new one is made for each
        /// analysis, and EndProgress resets it to Guid.Empty.
        /// </summary>
        private Guid _importId;

        private Guid _targetBrainId;

        /// <summary>
        /// Both sources are created once in the constructor and cancelled only in OnClosed. Tasks
        /// started after a close would therefore start already cancelled.
        /// </summary>
        private CancellationTokenSource _analyzeCancellation;

        private CancellationTokenSource _importCancellation;

        private ImportState _state;

        /// <summary>
        /// An empty string means no file or folder has been chosen. The radio-group handler checks
        /// this before re-analyzing.
        /// </summary>
        private string _filePath = "";

        private Xwt.TextEntry _fileEntry;

        private Ixlerio.Views.IIxlerioWrapperView _descriptionView;

        private Xwt.ListBox _formatList;

        private Xwt.HBox _descriptionPanel;

        private Xwt.RadioButton _newBrainRadio;

        private Xwt.RadioButton _currentBrainRadio;

        private ThoughtListWidget _thoughtList;

        private Xwt.Button _chooseButton;

        private Xwt.Button _importButton;

        private Xwt.HBox _fileRow;

        private Xwt.Button _cancelButton;

        /// <summary>
        /// Time of the last press on the format list, used to treat two presses within half a
        /// second as a double click.
        /// </summary>
        private DateTime? _lastClickTime;

        private static readonly ILogger Log = LogManager.GetLogger(Decode("ÕàêÔïÅÂÜ\u0097\u0084¢½¾¨\u008C\u009Aß±mwaghgCPTP!", "Ü\u0097\"ê\u001Eü"));

        /// <summary>
        /// The order of steps matters. BuildLayout ends with SelectRow(0), which fires
        /// OnFormatSelectionChanged. That handler reads _formatDescriptions and the widgets, so the
        /// resource must be read before the layout is built.
        /// </summary>
        public ImportDialog(Brain brain) {
            _brain = brain;
            this._formats = new List<ImportFormat> {
                new BrainArchiveFormat(),
                new BrainMergeFormat(_brain, true),
                new FolderFormat(),
                new OutlineFormat(),
                new MindMapFormat(),
                new SpreadsheetFormat(),
                new TextFormat()
            };
            this._selectedBrainId = DesktopApp.SelectedBrainId;
            this._brainPath = DesktopApp.Brains.GetBrainPath(this._selectedBrainId);
            this._importIntoCurrentBrain = false;
            this._thoughtImporter = DesktopApp.Services.Get<ThoughtImporter>();
            this._analyzeCancellation = new CancellationTokenSource();
            this._importCancellation = new CancellationTokenSource();
            // Reads the embedded resource through the assembly that defines this dialog. If the
            // resource is missing, the stream is null and the reader constructor throws.
            using (Stream resourceStream = Assembly.GetAssembly(typeof(ImportDialog)).GetManifestResourceStream(Decode("", ""))) {
                using (StreamReader streamReader = new StreamReader(resourceStream!)) {
                    this._formatDescriptions = streamReader.ReadToEnd();
                }
            }

            this._state = ImportState.SelectFormat;
            this.BuildLayout();
            this.UpdateLayout();
        }

        /// <summary>
        /// XORs each character with a mask built from the key. c is the sum of the key's first four
        /// characters, truncated to 16 bits by the cast. Position i is XORed with (c + 7i) % 255,
        /// so a key sum of 300 gives masks 45, 52, 59 and so on. Because XOR undoes itself, running
        /// it twice with the same key returns the input.
        /// </summary>
        private static string Decode(string value, string key) {
            char c = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++) {
                array[i] = (char) (array[i] ^ ((c + i * 7) % 255));
            }

            return new string(array);
        }

        /// <summary>
        /// Entry point for opening a known file directly. It skips the format list, always analyzes
        /// with a new BrainArchiveFormat, and needs BuildLayout to have created _fileEntry.
        /// </summary>
        public void SetImportFile(string path) {
            this._filePath = path;
            this._fileEntry.Text = Path.GetFileName(this._filePath);
            this._selectedFormat = new BrainArchiveFormat();
            this.AnalyzeFile();
        }

        private void OnFormatSelectionChanged(object sender, EventArgs e) {
            // Choose is enabled only while a row is selected. SelectedRow is -1 when nothing is
            // selected.
            this._chooseButton.Sensitive = this._formatList.SelectedRow != -1;
            if (this._formatList.SelectedRow != -1) {
                // Finds this format's section by searching for its Name wrapped in two markers.
                // Ordinal comparison makes the match exact and case-sensitive.
                int num = this._formatDescriptions.IndexOf(Decode("JM", "ôÇ\u0002¡Â§éõæ\"\u000B") + this._formats[this._formatList.SelectedRow].Name + Decode("\u0018\u0013", "eLO1\u0016¬\"ãÔ\u0087p"), StringComparison.Ordinal);
                if (num != -1) {
                    // Takes the text from the section start to the end of the resource, then cuts
                    // it at the next marker when one is found. This leaves only this format's
                    // section for the read-only markdown view.
                    string text = this._formatDescriptions.Substring(num);
                    if (text.IndexOf(Decode("", "Ç@~%uª\u000E"), StringComparison.Ordinal) != -1) {
                        text = text.Substring(0, text.IndexOf(Decode("JSHQ", "ïðÌ¹\r"), StringComparison.Ordinal));
                    }

                    text = text.TrimEnd('\n');
                    this._descriptionView.Editor.Document.SetText(this._descriptionView.Editor.Document.Root, text);
                }

                // Folder formats get a different Choose label, because OnChooseClicked opens a
                // folder picker for them instead of a file picker.
                if (this._formats[this._formatList.SelectedRow] is FolderFormat) {
                    this._chooseButton.Label = Strings.Get(Decode("", ""));
                    return;
                }

                this._chooseButton.Label = Strings.Get(Decode("íÆÂÖ²³\u008A¼½\u008F\u0085\u0096ÖSbbp\u007FWlXTZ", "\u0008²V\u0093<SK\u00ADZ"));
            }
        }

        private void OnImportClicked(object sender, EventArgs e) {
            // Importing into the open brain asks for confirmation first. The cancel answer text is
            // kept in a variable so the reply can be compared to it.
            if (this._importIntoCurrentBrain) {
                string text = Strings.Get(Decode("\u0006>&-\u000F\t@6\u001Díéôô", "Jî\u0003\u0008¸«\u0099ET\u000Cû\u0017#ê³£'"));
                string answer;
                // The Mac and other platforms build the same question with the two buttons in
                // opposite order. Either way, answering with the cancel text or dismissing the
                // dialog (null) stops here.
                if (Platform.IsMac) {
                    answer = DesktopApp.Ui.AskQuestion(Strings.Get(Decode("", "<o<\u008F©±\u0007>.\u001A")), Strings.Get(Decode("ó³ÐîðÜø¿¶\u00B0Á¶ÇÔ§¢ú¦¸¥ÅÇ", "+|:\u009E\u0086\u001B3¡"), new string[]{Path.GetFileName(this._filePath), this._brain.Info.Name}), new string[]{Strings.Get(Decode("1\u0012öâæïæÀÑÛÑ¢â\u009A·\u0091\u0087\u009D\u0082¿pxguO", "\u0014>x\u00ADLµ'\u000C\u001D³")), text});
                } else {
                    answer = DesktopApp.Ui.AskQuestion(Strings.Get(Decode("ÇøìÌØÅüÖ§¡»¼Ì½\u0099\u0083\u0092c", "\u0095\u008B3:°Të±è)")), Strings.Get(Decode("", "\u009DT\u0087:\u0015MWÜ\"×²,\u000C"), new string[]{Path.GetFileName(this._filePath), this._brain.Info.Name}), new string[]{text, Strings.Get(Decode("", "ý\u0084¹¨Eû\u0084"))});
                }

                if (answer == null || answer == text) {
                    return;
                }
            }

            // Locks the import button and target radios so a second import cannot start and the
            // target cannot change mid-run. The progress starts at 0.
            this._importButton.Sensitive = false;
            this._newBrainRadio.Sensitive = false;
            this._currentBrainRadio.Sensitive = false;
            this.ReportProgress(Strings.Get(Decode("He\u007FyoPo[X,(){\u000F\u0017\u000B\u0003\u000C\u0016èêÝöÒÆÂÃ", "%\tW{L\u0018")), 0);
            // Merge-format archives into the current brain go through the brain's own merge path.
            // Every other case goes through ThoughtImporter.
            if (this._importIntoCurrentBrain && this._selectedFormat is BrainMergeFormat) {
                this.MergeIntoCurrentBrain();
                return;
            }

            this.RunImport();
        }

        /// <summary>
        /// Runs on a background task. It builds a merge package from the analyzed import
        /// (_importId) and merges it under the active thought. On error it only reports progress
        /// and the dialog stays open. On success the rest runs on the UI thread and closes the
        /// dialog.
        /// </summary>
        private void MergeIntoCurrentBrain() {
            TaskLogging.EnableExceptionLogging(Task.Run(delegate {
                MergePackage.Payload package = this._brain.CreateMergePackage(this._importId, Guid.NewGuid());
                Result<MergeResult> mergeResult = this._brain.Merge(this._brain.ActiveThought.Id, package, true, false);
                if (mergeResult.HasErrors()) {
                    this.ReportProgress(Strings.Get(Decode("", "`\u009E\u0094Å?(P")), 0);
                } else {
                    Xwt.Application.ExecuteOnApplicationThread(delegate {
                        // Conflicts are shown in a ConflictResolver. A resolution is applied only
                        // when the resolver returns one, and with no resolution nothing more is
                        // applied but the dialog still closes.
                        if (mergeResult.Item.HasConflicts) {
                            ConflictResolver resolver = new ConflictResolver(mergeResult.Item);
                            resolver.Show(AppShell.MainWindow);
                            if (resolver.Resolution != null) {
                                if (this._brain.ApplyMergeResolution(mergeResult.Item.PackageId, resolver.Resolution, true).HasErrors()) {
                                    this.ReportProgress(Strings.Get(Decode("TI[]K4i\u001B;9\u001B\u001A\u0014\u001B\u000BãéÒúËÅÅÅÛ", "Ê\u0088Üì\"Êø")), 0);
                                } else {
                                    this.ReportProgress(Strings.Get(Decode("ó¬¸\u00A0¤©Ê¨\u009D\u0094qdjbx", "")), 0);
                                }
                            }
                        } else {
                            this.ReportProgress(Strings.Get(Decode("", "\u0093Å¤%")), 0);
                        }

                        base.Close();
                    }, true);
                }
            }, this._importCancellation.Token));
        }

        /// <summary>
        /// Background import of the analyzed session. It reports progress through the callback,
        /// writes a report when items were imported, then on the UI thread closes the dialog, shows
        /// the count and may offer to open the new brain.
        /// </summary>
        private void RunImport() {
            TaskLogging.EnableExceptionLogging(Task.Run(delegate {
                // An owner id is passed only when importing into the open brain. It is the active
                // brain's owner; otherwise it is null.
                UserId? source = null;
                if (this._importIntoCurrentBrain) {
                    source = new UserId?(AppShell.ActiveBrain.Info.OwnerId);
                }

                Result<List<IImportItem>> importResult = this._thoughtImporter.ImportThoughts(this._importId, this._session.TargetBrainId, this._selectedBrainId, this._brainPath, source, this._session.Entries, this._selectedFormat.Kind, this._session.Settings, this._importCancellation.Token, this.ReportProgress);
                if (importResult.HasErrors()) {
                    // On failure only the first error is shown, and an empty string if the error
                    // list is empty. The dialog stays open, with the import button and radios
                    // still disabled.
                    this.ReportProgress(importResult.Errors.FirstOrDefault() ?? "", 0);
                    return;
                }

                this.ReportProgress(Strings.Get(Decode("\u0083¼¨°\u0094\u0099Ú¸lgatzRH", ",z\u0003!gü5(mà")), 0);
                if (importResult.Item.Count > 0) {
                    this.WriteImportReport(importResult.Item, this._filePath);
                }

                Xwt.Application.Invoke(delegate {
                    // Copies the ids and item list into locals before base.Close, so the rest of
                    // this callback does not read dialog state after closing.
                    Guid targetBrainId = this._session.TargetBrainId;
                    Guid selectedBrainId = this._selectedBrainId;
                    List<IImportItem> thoughts = importResult.Item;
                    base.Close();
                    if (thoughts.Count > 0) {
                        DesktopApp.Ui.ShowMessage(Strings.Get(Decode("`]GQ78\u00173\0\u0004\0\u0011SÁùàöÒÔêÐÈ¦©¥½»¢\u0098\u0086\u0092mmXuoI_@", "\u0091ê`L>¡û")), Strings.Get(Decode("", ""), 1, new string[]{thoughts.Count.ToString(Decode("a\u0006", ""))}));
                    }

                    // Only a new brain is offered to be opened. The reply is compared with the
                    // "open" text to decide.
                    if (!this._importIntoCurrentBrain) {
                        string text = Strings.Get(Decode("B", "oCüRr_"));
                        string text2 = Strings.Get(Decode("ÂòúáóÍ\u0084òÙÑ¥¨¸", "²Áì\u00AD¥÷"));
                        if (DesktopApp.Ui.AskQuestion(Strings.Get(Decode("4,:r+*.'05%xE\u0019IJNMPTCAcA8IGHNULLB0", "oYË \u009A´n[|æ¨")), Strings.Get(Decode("ZwQG]By-*>6\u0007I*\u001A%ìÿÆùñÒùÛô²¬¾\u0095¬\u0084\u0085\u009D", "\\&ì£\u0090")), new string[]{text, text2}) == text) {
                            // Looks up the imported brain by the session's target id among the
                            // brains listed for the selected brain. Nothing opens if it is not
                            // found.
                            BrainInfo brainInfo = DesktopApp.Brains.GetBrains(selectedBrainId, true, true, false).Find(info => info.BrainId == targetBrainId);
                            if (brainInfo != null) {
                                // Chooses where to open it. A new tab is used when a view is
                                // already open, the main window is used when it has no view, and a
                                // new window is used when there is no main window.
                                if (AppShell.MainWindow != null) {
                                    if (AppShell.ActiveView != null) {
                                        AppShell.MainWindow.OpenInNewTab(brainInfo);
                                    } else {
                                        AppShell.MainWindow.OpenBrain(brainInfo, null, selectedBrainId, true);
                                    }
                                } else {
                                    AppShell.OpenInNewWindow(brainInfo, null, null);
                                }
                            }
                        }
                    }
                }, true);
            }, this._importCancellation.Token));
        }

        /// <summary>
        /// Builds a plain-text report with a header and one line per imported item, and saves it
        /// under a UTC-timestamped name in the app's report directory. Each item must be an Entity,
        /// or the cast below throws an InvalidCastException.
        /// </summary>
        private void WriteImportReport(List<IImportItem> items, string sourcePath) {
            StringBuilder stringBuilder = new StringBuilder();
            string value = Platform.IsWindows ? Decode("ì«§´¸©\u0096", "¹æ\u0092\u0088°v") : Decode("9:\u0001&#", "ô:£\u0081ª-8Vê");
            // The header line holds the entry assembly version, a platform label and
            // SystemInfo.Description. Version may be null, which leaves that part empty.
            stringBuilder.Append(Decode("ÖáõÕìÄÅÝ\u009A", "°ïqpEf%:") + Assembly.GetEntryAssembly()!.GetName().Version?.ToString() + Decode("â", "]Ë©ïkLRI\u0003") + value + Decode("ãçñ", ">\u0005\nvA²") + SystemInfo.Description + Environment.NewLine);
            stringBuilder.Append(DateTime.UtcNow.ToString(Decode("", "W\u0011¤M\u008D¥")) + Environment.NewLine);
            stringBuilder.Append(Decode("óÏ¶¤\u00A0ªÀ\u0083\u009B\u0087\u0095jl2pMWAGHc,#72F", "") + sourcePath + Environment.NewLine);
            stringBuilder.Append(Decode("¹\u009C\u009E#l~tsIZ]U%i?54\0\u000F\u0007\t¡ëàãñÀ\u008BÜÖ´ç¬°ü\u008A\u0084\u0082\u009Drskq<G_CQQ!m 3\u0007I\u0019\u001A\u000EêþçºÑÚÀÕØ·¸üù´\u008F\u0087\u0086Üijk9BB\u000EQI&j%7\u007F\u0007M\u0004\tíëüòó\u0085ÅÝ\u009Aµ\u00A0ªö®\u008B\u009E\u0080\u009Ad(kwiE\u0005", "7Á\u0017ÝÄºÎ\u0091") + Environment.NewLine);
            foreach (IImportItem item in items) {
                string text = "";
                // Only Thought and Link items supply a name. Any other item type keeps an empty
                // name and gets the shorter id-and-type line.
                if (item is Thought) {
                    text = ((Thought)item).Name;
                } else if (item is Link) {
                    text = ((Link)item).Name;
                }
                string type = item.GetType().Name;
                string text2 = ((Entity)item).Id.ToString();
                string value2;
                if (string.IsNullOrEmpty(text)) {
                    value2 = text2 + Decode("kn", "Ï;qÊ);\u009C\u001E") + type;
                } else {
                    value2 = text2 + Decode("ðÃ", "íìS®ú|") + type + Decode("¼·¼", "áÃX\u0092Î¨2I¬") + text + Decode("¼", "u5æ\r´kø");
                }
                stringBuilder.Append(value2 + Environment.NewLine);
            }
            string reportDirectory = DesktopApp.Paths.GetReportDirectory();
            // CreateDirectory does nothing if the directory already exists, so writing the report
            // does not depend on a prior run.
            Directory.CreateDirectory(reportDirectory);
            File.WriteAllText(Path.Combine(reportDirectory, string.Format(Decode("{T0(<!\u0019\u0011\u0018\u001E\n\u000CÙö¤¡ÛÐÉÎ\u0093\u0088\u0081þ¾\u0085·§¾Ðha>iRU\u0001ZR#", ""), DateTime.UtcNow)), stringBuilder.ToString());
        }

        private void OnChooseClicked(object sender, EventArgs e) {
            // Reads the format from the current row. Choose is enabled only while a row is
            // selected, so the index is valid here.
            this._selectedFormat = this._formats[this._formatList.SelectedRow];
            List<string> list = new List<string>();
            string[] extensions = this._selectedFormat.Extensions;
            foreach (string text in extensions) {
                // On platforms other than Mac each extension gets a prefix before it goes into the
                // file filter. The Mac takes the bare extensions.
                string item = Platform.IsMac ? text : (Decode("àÿ", "r2ö/2Ä0 ") + text);
                list.Add(item);
            }
            // Clears the path before the picker opens, so cancelling leaves no file chosen. Later
            // radio changes then will not re-analyze.
            this._filePath = "";
            if (this._selectedFormat is FolderFormat) {
                Xwt.SelectFolderDialog folderDialog = new Xwt.SelectFolderDialog(Strings.Get(Decode("", "")));
                folderDialog.Multiselect = false;
                if (!folderDialog.Run(AppShell.MainWindow)) {
                    return;
                }
                this._filePath = folderDialog.Folder;
            } else {
                Xwt.OpenFileDialog fileDialog = new Xwt.OpenFileDialog(Strings.Get(Decode("º\u0097rfbcZLM_U&f\u001C31\u0001\u0008\u0006?éëëÑõÂÆÞßë¯¹¸¾", "Ot¢\u008DRÍ®")));
                // Uses a single filter holding the format's extensions and makes it active, so
                // only matching files are listed by default.
                fileDialog.Filters.Add(new Xwt.FileDialogFilter(Decode("oFZ+'#", "u\u0085oÂ3AJ"), list.ToArray()));
                fileDialog.ActiveFilter = fileDialog.Filters[0];
                fileDialog.Multiselect = false;
                if (!fileDialog.Run(AppShell.MainWindow)) {
                    return;
                }
                this._filePath = fileDialog.FileName;
            }
            this._fileEntry.Text = Path.GetFileName(this._filePath);
            this.AnalyzeFile();
        }

        /// <summary>
        /// Starts a background analysis of _filePath with _selectedFormat. It ends any earlier
        /// progress first, then makes a new import id and progress task. The state becomes Ready or
        /// Failed, and the UI is updated back on the UI thread.
        /// </summary>
        private void AnalyzeFile() {
            this._state = ImportState.Analyzing;
            this.UpdateLayout();
            this._importButton.Sensitive = false;
            this.EndProgress();
            TaskLogging.EnableExceptionLogging(Task.Run(delegate {
                try {
                    Guid guid;
                    // When merging into the open brain, the target is that brain and new content
                    // goes under its active thought. For a new brain, both ids are Guid.Empty.
                    if (this._importIntoCurrentBrain) {
                        this._targetBrainId = AppShell.ActiveBrain.Info.BrainId;
                        guid = AppShell.ActiveBrain.ActiveThought.Id;
                    } else {
                        this._targetBrainId = Guid.Empty;
                        guid = Guid.Empty;
                    }
                    this._importId = Guid.NewGuid();
                    // The progress task takes the import id, so its updates belong to this
                    // analysis and the import that follows.
                    this._progressTask = ProgressTask.Create("", ProgressTask.TaskState.Running, ProgressCategory.General);
                    this._progressTask.Id = this._importId;
                    // Analysis messages are forwarded as progress with a percent of -1 rather than
                    // a real value.
                    this._session = DesktopApp.Services.Get<ImportService>().Analyze(this._selectedFormat, this._filePath, this._importId, this._selectedBrainId, this._importIntoCurrentBrain, this._targetBrainId, guid, this._analyzeCancellation.Token, delegate(string message) {
                        this.ReportProgress(message, -1);
                    });
                    this.ReportProgress(this._session.Summary, -1);
                } catch (Exception ex) {
                    Log.Error(LogEntry.Format(Decode("", "C\u008D×/»Ó") + $"{ex}"));
                    this.ReportProgress(Strings.Get(Decode("", "RIoH\u00A0Dî¯A")) + Environment.NewLine + ex.Message, -1);
                }
                // Ready only if a session exists and reports CanImport. A null session falls back
                // to false and gives Failed.
                this._state = ((this._session?.CanImport ?? false) ? ImportState.Ready : ImportState.Failed);
                Xwt.Application.Invoke(delegate {
                    // The import button is enabled in both outcomes, but UpdateLayout hides it in
                    // the Failed state.
                    this._importButton.Sensitive = true;
                    this.UpdateLayout();
                }, true);
            }, this._analyzeCancellation.Token));
        }

        /// <summary>
        /// Cancels both background tasks, finishes any progress entry and releases the description
        /// editor before the base close handling.
        /// </summary>
        protected override void OnClosed() {
            this._analyzeCancellation.Cancel();
            this._importCancellation.Cancel();
            this.EndProgress();
            this._descriptionView.Release();
            base.OnClosed();
        }

        private void OnCancelClicked(object sender, EventArgs e) {
            base.Close();
        }

        /// <summary>
        /// Clears the import id and marks the current progress task finished. Once the reference is
        /// dropped, later ReportProgress calls do nothing. Calling it with no task only resets the
        /// id.
        /// </summary>
        private void EndProgress() {
            this._importId = Guid.Empty;
            if (this._progressTask != null) {
                this._progressTask.State = ProgressTask.TaskState.Finished;
                DesktopApp.Ui.UpdateProgress(this._progressTask);
                this._progressTask = null;
            }
        }

        /// <summary>
        /// Called from both the UI thread and background tasks. It updates the shared progress task
        /// in place and pushes it to the app UI.
        /// </summary>
        private void ReportProgress(string message, int percent) {
            if (this._progressTask == null) {
                return;
            }
            this._progressTask.Message = message;
            this._progressTask.Percent = percent;
            DesktopApp.Ui.UpdateProgress(this._progressTask);
        }

        /// <summary>
        /// Builds three stacked rows. The top row holds the target radios. The middle row has two
        /// columns, each half of the 550 width (275): the format list on the left, and the file
        /// row, thought list and description on the right. The bottom row holds the buttons.
        /// </summary>
        private void BuildLayout() {
            base.Title = Strings.Get(DecodeText("/\0\u0004\u0014ðýÔþÿÉÃÔ\u0094\u0095¡»º¸", ""));
            base.Width = 550.0;
            base.Padding = 0.0;
            Xwt.VBox vBox = new Xwt.VBox();
            base.Content = vBox;
            Xwt.VBox vBox2 = new Xwt.VBox();
            vBox2.Margin = 15.0;
            vBox2.MarginBottom = 0.0;
            vBox.PackStart(vBox2);
            this._newBrainRadio = new ThemedRadioButton(Strings.Get(DecodeText("Ú÷ÑÇÝÂù\u00ADª¾¶\u0087É\u00AD\u0087\u0099e\u007FwWEPlG]*$", "x§\u0010c2÷cd")));
            string text = Strings.Get(DecodeText("JgawmRi]Z.&7y\u001F\u0001\u0008'\u0015ÃúîÿóêÄðË¡®\u00A0", ""));
            // The current-brain option is enabled only with a loaded brain that has info and an
            // active thought, and only when the app is licensed. Unlicensed users see an extra
            // note on the label.
            bool flag = this._brain != null && this._brain.Info != null && this._brain.ActiveThought != null && DesktopApp.IsLicensed;
            if (flag) {
                text = Strings.Get(DecodeText("", "gvóýç"), new string[]{this._brain.Info.Name, this._brain.ActiveThought.Name});
            }
            if (!DesktopApp.IsLicensed) {
                text = text + DecodeText("Þ", "±\u008EÓê\u009D1") + Strings.Get(DecodeText("Obr{`HZN('!x\u0012\n\u0007\u000B0îÓæðÞÑËØÖï´¢", "¼Â\u0019p\u001B#"));
            }
            this._newBrainRadio.Active = true;
            this._currentBrainRadio = new ThemedRadioButton(text)
            {
                WidthRequest = 500.0
            };
            this._currentBrainRadio.Sensitive = flag;
            this._currentBrainRadio.Active = false;
            // Sharing the group makes the two radios exclusive. Its change event is the single
            // place where the target choice is read.
            this._currentBrainRadio.Group = this._newBrainRadio.Group;
            vBox2.PackStart(this._newBrainRadio);
            vBox2.PackStart(this._currentBrainRadio);
            // Switching targets ends the current progress and updates the flag. If a file is
            // already chosen, it is re-analyzed for the new target.
            this._newBrainRadio.Group.ActiveRadioButtonChanged += delegate {
                this.EndProgress();
                this._importIntoCurrentBrain = this._newBrainRadio.Group.ActiveRadioButton == this._currentBrainRadio;
                if (this._filePath != "") {
                    this.AnalyzeFile();
                }
            };
            Xwt.HBox hBox = new Xwt.HBox();
            vBox.PackStart(hBox);
            Xwt.VBox vBox3 = new Xwt.VBox();
            vBox3.WidthRequest = base.Width / 2.0;
            vBox3.Margin = 15.0;
            hBox.PackStart(vBox3);
            Xwt.VBox vBox4 = new Xwt.VBox();
            vBox4.WidthRequest = base.Width / 2.0;
            vBox4.Margin = 15.0;
            vBox4.MarginLeft = 0.0;
            hBox.PackStart(vBox4);
            this._formatList = new ThemedListBox();
            this._formatList.HeightRequest = 220.0;
            foreach (var format in this._formats) {
                // Each row shows the format name, followed by its extensions joined inside
                // delimiters when it has any. Formats with no extensions show just the name.
                string item = ((format.Extensions.Length != 0) ? (DecodeText("¡¾", "ëº·+Ð)") + string.Join(DecodeText("\u0082\u0095", "n\u0018\u000C\u001C"), format.Extensions) + DecodeText("\u0015", "ÎîA=\u0015l\u008F±")) : "");
                string item2 = format.Name + DecodeText("Ú", "") + item;
                this._formatList.Items.Add(item2);
            }
            vBox3.PackStart(this._formatList, true);
            this._formatList.SelectionChanged += this.OnFormatSelectionChanged;
            this._formatList.ButtonPressed += delegate(object sender, Xwt.ButtonEventArgs args) {
                if (this._formatList.Sensitive) {
                    // A press counts as a double click when the toolkit reports it, or when it
                    // comes within 0.5 s of the previous press. Presses at 0.0 s and 0.3 s trigger
                    // Choose, but 0.0 s and 0.7 s do not.
                    if (args.MultiplePress == 2 || (this._lastClickTime.HasValue && DateTime.Now - this._lastClickTime.Value < TimeSpan.FromSeconds(0.5))) {
                        if (this._chooseButton.Sensitive) {
                            this.OnChooseClicked(null, null);
                        }
                        args.Handled = true;
                    }
                    this._lastClickTime = DateTime.Now;
                }
            };
            this._fileRow = new Xwt.HBox();
            vBox4.PackStart(this._fileRow);
            ThemedLabel fileLabel = new ThemedLabel(Strings.Get(DecodeText("±mwaghgCPTP!c\u00074\u0017\u001B\u0013\u0012", "")));
            this._fileRow.PackStart(fileLabel);
            this._fileEntry = new ThemedTextEntry();
            this._fileEntry.PlaceholderText = DecodeText("", "");
            if (Platform.IsMac) {
                this._fileEntry.MarginTop = 5.0;
                this._fileEntry.MarginBottom = 7.0;
            }
            this._fileEntry.ReadOnly = true;
            this._fileRow.PackStart(this._fileEntry, true);
            // The thought list is hidden until a file is chosen, because UpdateLayout shows it
            // only outside SelectFormat.
            this._thoughtList = new ThoughtListWidget(this._selectedBrainId, this._brain, false, false, 8, null);
            this._thoughtList.HeightRequest = 178.0;
            this._thoughtList.WidthRequest = 225.0;
            vBox4.PackStart(this._thoughtList, true, false);
            Xwt.HBox hBox2 = new Xwt.HBox
            {
                MarginRight = 15.0,
                MarginBottom = 15.0
            };
            vBox.PackStart(hBox2);
            this._cancelButton = new ThemedButton(Strings.Get(DecodeText("«\u0085\u0083\u008Aic:XCGSRR", "¿\u008E]>Ðòý\u008F")));
            this._importButton = new ThemedButton(Strings.Get(DecodeText("×ÈÜÜÈµ\u008C¦·±\u008B\u008CÜ°lx`dif^FM/)", "¯å[\u00AD\u0087\u0090y¿V")));
            this._chooseButton = new ThemedButton(Strings.Get(DecodeText("ÈåÿùïÐïÛØ¬¨©û\u008F\u0086\u0086\u0094\u009BtAayxFX", "\u0008\u000CÃ©>²çz")));
            DialogBase.EqualizeWidths(new Xwt.Widget[]{this._cancelButton, this._importButton, this._chooseButton});
            // PackEnd puts the first packed button at the far right. The Mac gets Import rightmost
            // and Cancel leftmost, while other platforms get the reverse.
            if (Platform.IsMac) {
                hBox2.PackEnd(this._importButton);
                hBox2.PackEnd(this._chooseButton);
                hBox2.PackEnd(this._cancelButton);
            } else {
                hBox2.PackEnd(this._cancelButton);
                hBox2.PackEnd(this._chooseButton);
                hBox2.PackEnd(this._importButton);
            }
            this._cancelButton.Clicked += this.OnCancelClicked;
            this._importButton.Clicked += this.OnImportClicked;
            this._chooseButton.Clicked += this.OnChooseClicked;
            this._importButton.Visible = false;
            // The description view is a read-only markdown editor at 90% zoom. Its panel uses the
            // border color as background, and the 1-pixel widget margin lets that color show as a
            // frame.
            Xwt.Widget widget = DesktopApp.Editors.CreateEditor(Ixlerio.EditorKind.Markdown, true, out this._descriptionView);
            EditorTheme.Apply(this._descriptionView.Editor);
            this._descriptionView.Editor.SetPadding(5, 5, 5, 5);
            this._descriptionView.Editor.MakeReadOnly();
            this._descriptionView.Editor.ZoomPercent = 90;
            widget.HeightRequest = 270.0;
            widget.Margin = 1.0;
            this._descriptionPanel = new Xwt.HBox
            {
                BackgroundColor = ThemeColors.PanelBorder
            };
            this._descriptionPanel.PackStart(widget, true);
            vBox4.PackStart(this._descriptionPanel);
            // Selecting the first row fires OnFormatSelectionChanged. That sets the Choose state
            // and shows the first description, so it must come after all those widgets exist.
            this._formatList.SelectRow(0);
        }

        /// <summary>
        /// Applies the visibility and sensitivity for _state. Only SelectFormat shows the format
        /// description and Choose and lets the list be used. Only Analyzing and Ready show the
        /// import button. All other states show the file row and thought list.
        /// </summary>
        private void UpdateLayout() {
            switch (this._state) {
                case ImportState.SelectFormat:
                    this._importButton.Visible = false;
                    this._chooseButton.Visible = true;
                    this._thoughtList.Visible = false;
                    this._descriptionPanel.Visible = true;
                    this._fileRow.Visible = false;
                    this._formatList.Sensitive = true;
                    break;

                case ImportState.Analyzing:
                    this._importButton.Visible = true;
                    this._chooseButton.Visible = false;
                    this._thoughtList.Visible = true;
                    this._descriptionPanel.Visible = false;
                    this._fileRow.Visible = true;
                    this._formatList.Sensitive = false;
                    break;

                case ImportState.Ready:
                    this._importButton.Visible = true;
                    this._chooseButton.Visible = false;
                    this._thoughtList.Visible = true;
                    this._descriptionPanel.Visible = false;
                    this._fileRow.Visible = true;
                    this._formatList.Sensitive = false;
                    break;

                case ImportState.Importing:
                    this._importButton.Visible = false;
                    this._chooseButton.Visible = false;
                    this._thoughtList.Visible = true;
                    this._descriptionPanel.Visible = false;
                    this._fileRow.Visible = true;
                    this._formatList.Sensitive = false;
                    break;

                case ImportState.Failed:
                    this._importButton.Visible = false;
                    this._chooseButton.Visible = false;
                    this._thoughtList.Visible = true;
                    this._descriptionPanel.Visible = false;
                    this._fileRow.Visible = true;
                    this._formatList.Sensitive = false;
                    break;
            }
        }

        /// <summary>
        /// Same transform as Decode: each character is XORed with (sum of the key's first four
        /// characters + 7 × position) % 255.
        /// </summary>
        private static string DecodeText(string value, string key) {
            char c = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++) {
                array[i] = (char) (array[i] ^ ((c + i * 7) % 255));
            }

            return new string(array);
        }
    }
}
