/*
 * Runs a dialog that walks the user from choosing an import format, to picking a file or folder,
 * to a background analysis, and then to importing either as a new brain or into the current one.
 * BuildLayout builds the widgets and selects the first format, which fills the help pane.
 * OnSelectClicked or SetFile sets _path and _selectedImporter and starts Analyze. Analyze fills
 * _importId, _progress and _importResult, and OnImportClicked's import paths later read them.
 * _state drives which widgets UpdateControls shows. Closing the dialog cancels both token sources
 * and completes any open progress item.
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
using WelreLio.Core.Import.Importers;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Import.Controls;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Import
{
    public class ImportDialog : BaseDialog
    {
        /// <summary>
        /// The logger name is built at type initialization through DecodeText, so DecodeText must
        /// stay usable from a static context.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(DecodeText("ÜÀÍÆÎ»Ûëð¹º", "±\u0006\u009Bòù¢O\\ä@î"));

        /// <summary>
        /// Written by Analyze on a worker thread and null until an analysis has run. ImportBrain
        /// reads BrainId, Entities and Files from it.
        /// </summary>
        private ImportResult _importResult;

        /// <summary>
        /// The order of this list must match the rows of _formatList, because the selected row
        /// index is used directly as an index into it.
        /// </summary>
        private readonly List<Importer> _importers;

        /// <summary>
        /// Set by OnSelectClicked from the list, or to a fresh BrainFileImporter by SetFile, before
        /// Analyze reads it.
        /// </summary>
        private Importer _selectedImporter;

        /// <summary>
        /// Recomputed by the radio-group handler in BuildLayout. It decides both the analysis
        /// target and which import path OnImportClicked takes.
        /// </summary>
        private bool _intoCurrentBrain;
        /// <summary>
        /// Null whenever no operation is tracked. ReportProgress does nothing while it is null, and
        /// ClearProgress completes it and sets it back to null.
        /// </summary>
        private ProgressItem _progress;
        private BrainImportService _brainImporter;
        private string _helpText;

        private BrainHost _host;
        /// <summary>
        /// Cancelled only in OnClosed and never recreated, so after closing, any analysis started
        /// with this token is cancelled.
        /// </summary>
        private CancellationTokenSource _analyzeCancellation;
        private CancellationTokenSource _importCancellation;

        private State _state;
        /// <summary>
        /// A new id is generated for each analysis and reused by the import that follows.
        /// ClearProgress resets it to Guid.Empty.
        /// </summary>
        private Guid _importId;
        private readonly Guid _currentBrainId;
        private readonly string _brainFolder;
        /// <summary>
        /// Filled from the active brain when importing into the current brain, and otherwise set to
        /// Guid.Empty before each analysis.
        /// </summary>
        private Guid _targetBrainId;

        private TextEntry _fileEntry = null!;

        private ListBox _formatList = null!;
        private Button _selectButton = null!, _importButton = null!, _cancelButton = null!;
        private IIxlerioWrapperView _helpView = null!;

        private HBox _helpFrame = null!;

        private RadioButton _newBrainRadio = null!, _currentBrainRadio = null!;

        private BrainThumbnail _brainPreview = null!;
        private HBox _fileBox = null!;

        /// <summary>
        /// Time of the last press on the format list. It backs the time-based double-click check
        /// when the platform does not report MultiplePress.
        /// </summary>
        private DateTime? _lastClick;
        /// <summary>
        /// An empty string means no file or folder is chosen. The radio handler uses this to skip
        /// re-analysis.
        /// </summary>
        private string _path = "";

        public ImportDialog(BrainHost host)
        {
            _host = host;
            // The row labels are built from this list in this order, so inserting an importer
            // shifts every row index.
            _importers = new List<Importer>
            {
                new BrainFileImporter(),
                new ThoughtImporter(_host, true),
                new FolderImporter(),
                new OutlineImporter(),
                new MindMapImporter(),
                new SpreadsheetImporter(),
                new TextImporter()
            };
            _currentBrainId = App.CurrentBrainId;
            _brainFolder = App.Brains.GetBrainFolder(_currentBrainId);
            _intoCurrentBrain = false;
            _brainImporter = App.Services.Get<BrainImportService>();
            _analyzeCancellation = new CancellationTokenSource();
            _importCancellation = new CancellationTokenSource();

            // Reads the whole help text from a resource embedded in this assembly once.
            // OnFormatSelectionChanged later cuts one section out per format.
            using (var stream = Assembly.GetAssembly(typeof(ImportDialog))
                       .GetManifestResourceStream(DecodeText("", "\u000BiA¦÷èl")))
            using (var reader = new StreamReader(stream))
            {
                _helpText = reader.ReadToEnd();
            }

            // The help text must be loaded before BuildLayout, because BuildLayout selects row 0
            // and that fires OnFormatSelectionChanged. UpdateControls runs last because it touches
            // widgets that only exist after BuildLayout.
            _state = State.Ready;
            BuildLayout();
            UpdateControls();
        }

        /// <summary>
        /// Lets a caller skip the format list. It always analyses the path with a new
        /// BrainFileImporter instance rather than the one in _importers.
        /// </summary>
        public void SetFile(string path)
        {
            _path = path;

            _fileEntry.Text = Path.GetFileName(_path);

            _selectedImporter = new BrainFileImporter();

            Analyze();
        }

        /// <summary>
        /// SelectedRow is -1 when nothing is selected. In that case the select button is disabled
        /// and the help pane and button label are left as they were.
        /// </summary>
        private void OnFormatSelectionChanged(object sender, EventArgs e)
        {
            _selectButton.Sensitive = _formatList.SelectedRow != -1;
            if (_formatList.SelectedRow == -1)
            {
                return;
            }

            // Finds the help section for this format by searching, with an ordinal comparison, for
            // the importer's Name wrapped in marker text. If no match is found, the help pane
            // keeps its previous content.
            int start = _helpText.IndexOf(DecodeText("\u0084\u009F", "¶``7VµNÆk£")
                                          + _importers[_formatList.SelectedRow].Name
                                          + DecodeText("|w", ""), StringComparison.Ordinal);
            if (start != -1)
            {
                // The section first runs to the end of the help text and is then shortened, so
                // that only the selected format's part remains.
                string section = _helpText.Substring(start);
                if (section.IndexOf(DecodeText("IVOT", ""), StringComparison.Ordinal) != -1)
                {
                    section = section.Substring(0, section.IndexOf(DecodeText("", ""), StringComparison.Ordinal));
                }

                // Trailing newlines are removed so the help pane does not end with blank lines.
                section = section.TrimEnd('\n');
                _helpView.Editor.Document.SetContent(_helpView.Editor.Document.Root, section);
            }

            // Folder imports get their own select-button label. The early return keeps the general
            // label below from overwriting it.
            if (_importers[_formatList.SelectedRow] is FolderImporter)
            {
                _selectButton.Label = Strings.Get(DecodeText("µi{}kTcGTP,-\u007F\u000B:\n\u0008\u0017\u000FÄæüóû×",
                    "P½\u0093[\n\u0081H\n_Ëý»fF"), 0, false);
                return;
            }

            _selectButton.Label = Strings.Get(DecodeText("v+=;)\u0016-\u0019\u0016\u0012êë½ÉÄÄÊÕÉ\u0082¢¾¼", "ÎXØ?Z"), 0, false);
        }

        /// <summary>
        /// Maps each char to itself XOR ((seed + i * 7) % 255), where seed is the sum of the key's
        /// first four chars cut to a char. The % binds tighter than ^. For a seed of 300, index 0
        /// uses 45 and index 1 uses 52. Applying the same key twice gives back the input.
        /// </summary>
        private static string DecodeText(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Importing into the current brain first needs the user's confirmation. A null answer,
        /// meaning the dialog was dismissed, or the cancel label stops here with nothing changed.
        /// </summary>
        private void OnImportClicked(object sender, EventArgs e)
        {
            if (_intoCurrentBrain)
            {
                string cancel = Strings.Get(DecodeText("", ""), 0, false);
                string answer;
                // On Mac the cancel choice comes after the confirm choice, and elsewhere before
                // it. The answer is matched by its text, not by its position.
                if (PlatformInfo.IsMac)
                {
                    answer = App.UI.Ask(
                        Strings.Get(DecodeText("Kd`xlQhZ[-'(x\t\r\u001F\u001E\u001C", " R6YÂ"), 0, false),
                        Strings.Get(DecodeText("aBFR6?\u00160\u0001\u000B\u0001\u0012RÔëãööÈÊýÖ²¦¢£·\u008B\u008B§\u0095GqydjLBTx3)&8", "di²§\u0017u\u008B"),
                            new[] { Path.GetFileName(_path), _host.Brain.Name }),
                        new[]
                        {
                            Strings.Get(DecodeText("TI[]K4\u0003'40\u000C\r_1\u0012öâæïàÜÄÃÑ«", "ð\u008Ez#½ßÂB/U\u008A"), 0, false),
                            cancel
                        });
                }
                else
                {
                    answer = App.UI.Ask(
                        Strings.Get(DecodeText("%\u001E\nîúûÒôÅÇÝÞî\u0093§¡°\u0086", "\u001E]Á/Ét0c¤ÔÝÁ\u00A0\u0086"), 0, false),
                        Strings.Get(DecodeText("", "\n¢ÛÀ®.\u0083"),
                            new[] { Path.GetFileName(_path), _host.Brain.Name }),
                        new[]
                        {
                            cancel,
                            Strings.Get(DecodeText("º\u0097rfbcZLM_U&f\u0006;-\u000B\u0019\u0006;õóúúò", "ßP×ëN\u00921"), 0, false)
                        });
                }

                if (answer == null || answer == cancel)
                {
                    return;
                }
            }

            // The import button and both radio buttons are disabled so a second import cannot
            // start and the target cannot change mid-import.
            _importButton.Sensitive = false;
            _newBrainRadio.Sensitive = false;
            _currentBrainRadio.Sensitive = false;
            ReportProgress(Strings.Get(DecodeText("", ""), 0, false), 0);

            // Only thought imports into the current brain go through the host. Every other case
            // goes through ImportBrain, including current-brain imports made with other importers.
            if (_intoCurrentBrain && _selectedImporter is ThoughtImporter)
            {
                ImportIntoCurrentBrain();
                return;
            }

            ImportBrain();
        }

        /// <summary>
        /// Works on a worker thread. It builds an import root from _importId and attaches it under
        /// the host's active thought. On failure it reports a message and leaves the dialog open.
        /// </summary>
        private void ImportIntoCurrentBrain()
        {
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                var root = _host.CreateImportRoot(_importId, Guid.NewGuid());
                var result = _host.AttachImport(_host.ActiveThought.Id, root, true, false);
                if (result.Failed())
                {
                    ReportProgress(Strings.Get(DecodeText("'\u0018\u000Cìøå¶ÏÇÞÀÞ\u008D¹µ¥¿\u0091\u0085\u009C\u0094Dhy{{A", ""), 0, false), 0);
                    return;
                }

                // Orphan handling and Close touch the UI, so they are marshalled to the
                // application thread.
                Application.ExecuteOnApplicationThread(() =>
                {
                    if (result.Item.HasOrphans)
                    {
                        // Lets the user pick a thought to hold the orphans. If none is picked, the
                        // orphans are not placed, but the dialog still closes.
                        var placement = new OrphanPlacementDialog(result.Item);
                        placement.Run(Workspace.MainWindow);
                        if (placement.SelectedThought != null)
                        {
                            if (_host.PlaceOrphans(result.Item.Orphans, placement.SelectedThought, true).Failed())
                            {
                                ReportProgress(Strings.Get(DecodeText("\u008a+Ù¼u>ï¸¢", "#ÜêëÉç|\u0008"), 0, false), 0);
                            }
                            else
                            {
                                ReportProgress(Strings.Get(DecodeText("", ""), 0, false), 0);
                            }
                        }
                    }
                    else
                    {
                        ReportProgress(Strings.Get(DecodeText("xuîãdÅf;Äàp¤£n¸cÀ:âýPêä§¯[W¡è££/@_Âæ]êôY¿ÑáO£ ë0|Üºõààæ",
                            "ÞcF v"), 0, false), 0);
                    }

                    Close();
                }, true);
            }, _importCancellation.Token));
        }

        private void ImportBrain()
        {
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                // A brain kind is passed only for current-brain imports. For a new brain it stays
                // null.
                BrainKind? kind = null;
                if (_intoCurrentBrain)
                {
                    kind = Workspace.ActiveBrain.Brain.Kind;
                }

                // Passes ReportProgress as the progress callback and the import token, so closing
                // the dialog cancels the import.
                var result = _brainImporter.Import(_importId, _importResult.BrainId, _currentBrainId, _brainFolder, kind,
                    _importResult.Entities, _selectedImporter.Settings, _importResult.Files,
                    _importCancellation.Token, ReportProgress);
                if (result.Failed())
                {
                    // On failure the first error is shown, or an empty message if there is none,
                    // and the dialog stays open.
                    ReportProgress(result.Errors.FirstOrDefault() ?? "", 0);
                    return;
                }

                ReportProgress(Strings.Get(DecodeText("", ")\u0008Ã%f?ê"), 0, false), 0);
                // result.Item holds the objects the import skipped. The log is written on the
                // worker thread, before any UI work.
                if (result.Item.Count > 0)
                {
                    WriteSkippedLog(result.Item, _path);
                }

                Application.Invoke(() =>
                {
                    // Values are copied into locals before Close, so the code after Close depends
                    // only on these copies.
                    Guid importedBrainId = _importResult.BrainId;
                    Guid currentBrainId = _currentBrainId;
                    List<ModelObject> skipped = result.Item;
                    Close();
                    if (skipped.Count > 0)
                    {
                        App.UI.ShowMessage(
                            Strings.Get(DecodeText("\0='1\u0017\u00187\u0013àäàñ³áÙÀÖ²´\u008A°¨\u0086\u0089\u0085\u009DdC{guMMxUO)? ", ".]üÀ×n"), 0, false),
                            Strings.Get(DecodeText("", "kaÃÙ¥"), 1, new[] { skipped.Count.ToString(DecodeText("1¶", "")) }));
                    }

                    // The offer to open the result applies only to a newly created brain. A
                    // current-brain import just closes.
                    if (!_intoCurrentBrain)
                    {
                        string open = Strings.Get(DecodeText("", "*Ã\u001AØ\u000B\u0018µòù|"), 0, false);
                        string later = Strings.Get(DecodeText("", "ä\u00A0fdÓ"), 0, false);
                        if (App.UI.Ask(Strings.Get(DecodeText("Ü¾Í¶ÆÍ", "¿A/06"), 0, false),
                                Strings.Get(DecodeText("°lx`di`BSU/ `\u00113:\u0005\u0004/\u001EèùÀôíÙÕÙü·\u00ADº´", ""), 0, false),
                                new[] { open, later }) == open)
                        {
                            // Looks up the imported brain by id in the brain list. If it is not
                            // found, nothing is opened.
                            BrainInfo brain = App.Brains.List(currentBrainId, true, true, false)
                                .Find(info => info.BrainId == importedBrainId);
                            if (brain != null)
                            {
                                // There are three ways to open the brain: through the start page
                                // when one is present, in the existing main window, or in a new
                                // brain window when there is no main window.
                                if (Workspace.MainWindow != null)
                                {
                                    if (Workspace.StartPage != null)
                                    {
                                        Workspace.MainWindow.OpenFromStartPage(brain);
                                        return;
                                    }

                                    Workspace.MainWindow.OpenBrain(brain, null, currentBrainId, true);
                                    return;
                                }

                                Workspace.OpenBrainWindow(brain, null, null);
                            }
                        }
                    }
                }, true);
            }, _importCancellation.Token));
        }

        /// <summary>
        /// Writes a text log with a header (entry-assembly version, platform label, build revision,
        /// UTC time, source path), then one line per skipped item. The file goes into the app's log
        /// folder under a UTC-time-based name.
        /// </summary>
        private void WriteSkippedLog(List<ModelObject> items, string path)
        {
            var log = new StringBuilder();
            string platform = PlatformInfo.IsWindows
                ? DecodeText("Pg{xL]B", "")
                : DecodeText("", "&Ù\n×°ÄÕ£\u008F");
            log.Append(DecodeText("", "\\\u009ES\u0081ïb\u000C4î")
                       + Assembly.GetEntryAssembly().GetName().Version?.ToString()
                       + DecodeText("v", "!\u0098CY¢\u0014®Á¥f") + platform
                       + DecodeText("\u009Eèì", "") + BuildInfo.Revision + Environment.NewLine);
            log.Append(DateTime.UtcNow.ToString(DecodeText("`Y^W\u0018q\u000Eg5<\u007F.%N\u0016ï³ãä",
                "\u0018÷[\u00AD\u000FïZfF\t8KÓ")) + Environment.NewLine);
            log.Append(DecodeText("æØÃ×Íµí°®\u0090\u0080\u009E\u0090Þo`dtP]\u0010QL*!s", "ô^\u008DÂÛ÷)]\u0089¥+")
                       + path + Environment.NewLine);
            log.Append(DecodeText("", "\u008Dq\u0014Å\u001Bv=ìµ") + Environment.NewLine);

            foreach (ModelObject item in items)
            {
                string typeName, id;
                string name = "";
                // Only Thoughts and Attachments carry a name. Other items, and named ones whose
                // name is empty, get a line with just the id and type name.
                if (item is Thought thought)
                {
                    name = thought.Name;
                }
                else if (item is Attachment attachment)
                {
                    name = attachment.Name;
                }

                typeName = item.GetType().Name;
                id = item.Id.ToString();
                string line;
                if (string.IsNullOrEmpty(name))
                {
                    line = id + DecodeText("Q¤", ":ïR\u0001\"ØÓO\u0011gúì@Ò") + typeName;
                }
                else
                {
                    line = id + DecodeText("\u008D\u0088", "½ÛÔ3~ÃQvm\u00A0¢") + typeName
                           + DecodeText("\u0013fo", "\u0089`\u0087Í¸") + name
                           + DecodeText("J", "ØBÇ\u0085M\u0097Ý");
                }

                log.Append(line + Environment.NewLine);
            }

            string folder = App.Paths.GetLogFolder();
            // Creating the folder has no effect when it already exists. It guarantees that
            // WriteAllText has a directory to write into.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, string.Format(
                DecodeText("?\u0010ôäàíåÕÜÚÎ°\u0095ªèå\u009F\u0094\u008D\u0082.G\\5{Br|so$=z-\u0016\u0011]\u0016îï", "Û?rèSÁ"),
                DateTime.UtcNow)), log.ToString());
        }

        private void OnSelectClicked(object sender, EventArgs e)
        {
            // Relies on a row being selected. The select button is disabled when SelectedRow is
            // -1, and the double-click path checks that button's Sensitive first.
            _selectedImporter = _importers[_formatList.SelectedRow];
            var patterns = new List<string>();
            foreach (string extension in _selectedImporter.Extensions)
            {
                // On Mac the extensions are used as they are, while other platforms get a prefix
                // added to each one to form a filter pattern.
                string pattern = PlatformInfo.IsMac ? extension : DecodeText("T«", "´\u00A0YÏ\u0006") + extension;
                patterns.Add(pattern);
            }

            // _path is cleared before the picker opens. Cancelling the picker therefore leaves it
            // empty, and a later target change does not re-analyze a stale path.
            _path = "";
            if (_selectedImporter is FolderImporter)
            {
                var folderDialog = new SelectFolderDialog(Strings.Get(DecodeText(
                    "u.:>*+\"\u0004\u0015\u0017íî¾ÄûÉÉÐÎ\u0087§£²¸\u0096¯\u009B\u0098mghBtPGW", "\u000FÛK\u00061ü"), 0, false));
                folderDialog.Multiselect = false;
                if (!folderDialog.Run(Workspace.MainWindow))
                {
                    return;
                }

                _path = folderDialog.Folder;
            }
            else
            {
                var fileDialog = new OpenFileDialog(Strings.Get(DecodeText("", "!7\u0099c8d4Åv4"), 0, false));
                fileDialog.Filters.Add(new FileDialogFilter(DecodeText("AxpqqU", "XPJ\u0010#~4\u000B"), patterns.ToArray()));
                // The single filter is made active so only matching files are listed at first.
                fileDialog.ActiveFilter = fileDialog.Filters[0];
                fileDialog.Multiselect = false;
                if (!fileDialog.Run(Workspace.MainWindow))
                {
                    return;
                }

                _path = fileDialog.FileName;
            }

            _fileEntry.Text = Path.GetFileName(_path);
            Analyze();
        }

        /// <summary>
        /// Switches the UI to the Analyzing layout and completes any earlier progress item on the
        /// calling thread, before the background work starts.
        /// </summary>
        private void Analyze()
        {
            _state = State.Analyzing;
            UpdateControls();
            _importButton.Sensitive = false;
            ClearProgress();

            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                try
                {
                    Guid thoughtId;
                    // The analysis target depends on _intoCurrentBrain. It takes the active brain
                    // and thought for a current-brain import, and Guid.Empty for both otherwise.
                    if (_intoCurrentBrain)
                    {
                        _targetBrainId = Workspace.ActiveBrain.Brain.BrainId;
                        thoughtId = Workspace.ActiveBrain.ActiveThought.Id;
                    }
                    else
                    {
                        _targetBrainId = Guid.Empty;
                        thoughtId = Guid.Empty;
                    }

                    // A new import id is made on every analysis. The progress item carries the
                    // same id, so its updates can be matched to this import.
                    _importId = Guid.NewGuid();
                    _progress = ProgressItem.Create("", ProgressItem.ProgressState.Running, ProgressStyle.Default);
                    _progress.Id = _importId;
                    _importResult = App.Services.Get<ImportService>().Analyze(_selectedImporter, _path, _importId,
                        _currentBrainId, _intoCurrentBrain, _targetBrainId, thoughtId, _analyzeCancellation.Token,
                        message => ReportProgress(message, -1));
                    // A percent of -1 goes with analysis messages. The import paths report 0.
                    ReportProgress(_importResult.Summary, -1);
                }
                catch (Exception ex)
                {
                    // An exception is logged with its full text, and the user sees a localized
                    // prefix plus ex.Message in the progress item.
                    Logger.Error(LogEntry.Create(string.Concat(DecodeText("", "±¶ôyx<ÈåÃ<²ä"), $"{ex}"),
                        Array.Empty<object>()), 375);
                    ReportProgress(Strings.Get(DecodeText("ÌáãõÓÜ\u0081ãÓ¡³¢¼\u0083\u0093\u008B\u0091ºeb~lRB",
                        "ªû-±Â\u0093!ó"), 0, false) + Environment.NewLine + ex.Message, -1);
                }

                // The state becomes Analyzed only when a result exists and IsValid is true. A null
                // result, for example after an exception, gives Failed.
                _state = _importResult?.IsValid ?? false ? State.Analyzed : State.Failed;
                Application.Invoke(() =>
                {
                    // The import button is enabled here in every case, but UpdateControls hides it
                    // in the Failed state.
                    _importButton.Sensitive = true;
                    UpdateControls();
                }, true);
            }, _analyzeCancellation.Token));
        }

        /// <summary>
        /// Cancels both background operations, completes the progress item, and releases the help
        /// view before the base class finishes closing.
        /// </summary>
        protected override void OnClosed()
        {
            _analyzeCancellation.Cancel();
            _importCancellation.Cancel();
            ClearProgress();

            _helpView.Release();

            base.OnClosed();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows the item once more in the Completed state so the UI can finish it, then drops it
        /// so later ReportProgress calls do nothing.
        /// </summary>
        private void ClearProgress()
        {
            _importId = Guid.Empty;
            if (_progress != null)
            {
                _progress.State = ProgressItem.ProgressState.Completed;
                App.UI.ShowProgress(_progress);
                _progress = null;
            }
        }

        /// <summary>
        /// Called from worker threads and the UI thread alike. Each call overwrites the message and
        /// percent and shows the same item again.
        /// </summary>
        private void ReportProgress(string message, int percent)
        {
            if (_progress == null)
            {
                return;
            }

            _progress.Message = message;
            _progress.Percent = percent;
            App.UI.ShowProgress(_progress);
        }

        private void BuildLayout()
        {
            // The width of 550 also sizes the columns: each column asks for Width / 2, which is
            // 275.
            Title = Strings.Get(DecodeLabel("jA", ""), 0, false);

            Width = 550;
            Padding = 0;

            var root = new VBox();

            Content = root;

            var targetBox = new VBox
            {
                Margin = 15, MarginBottom = 0
            };

            root.PackStart(targetBox);

            _newBrainRadio = new StyledRadioButton(Strings.Get(DecodeLabel("UNZ^JK\u0002$57\r\u000E^4\u000CàíçÿïÍØôÏ¥¢¼",
                "Ì`À.¬ë\u0008]"), 0, false));
            string currentBrainLabel = Strings.Get(DecodeLabel("ô©»½«\u0094£\u0087\u0094\u0090kl<XDCzZ~1+86\u0011\t/\u0006\u001Aëç",
                "u7DÌ\nkZ©<¥6«"), 0, false);
            // Importing into the current brain needs a host with a brain and an active thought,
            // and the full version. Otherwise its radio button is disabled.
            bool canImportIntoCurrent = _host != null && _host.Brain != null && _host.ActiveThought != null &&
                                        App.IsFullVersion;
            if (canImportIntoCurrent)
            {
                currentBrainLabel = Strings.Get(DecodeLabel("ÕÎÚÞÊË\u0082¤µ·\u008D\u008EÞ¶\u009AbY{YPHYY", ""),
                    new[] { _host.Brain.Name, _host.ActiveThought.Name });
            }

            // When it is not the full version, an extra localized note is appended to the label of
            // the disabled option.
            if (!App.IsFullVersion)
            {
                currentBrainLabel = currentBrainLabel + DecodeLabel("»", "Ä\u0012qS}ùa¦") +
                                    Strings.Get(DecodeLabel("²«Ê¼Å²£·§·¬Ú¥ÃÊÊÞÆÍºf`ueim\u00128.A>?Zò?Çü", "½Î«óÐÎv"), 0, false);
            }

            _newBrainRadio.Active = true;

            _currentBrainRadio = new StyledRadioButton(currentBrainLabel)
            {
                WidthRequest = 500,
                Sensitive = canImportIntoCurrent,
                Active = false,
                Group = _newBrainRadio.Group
            };

            targetBox.PackStart(_newBrainRadio);
            targetBox.PackStart(_currentBrainRadio);

            // Changing the target clears progress and recomputes _intoCurrentBrain by reference
            // comparison. If a path is already chosen it analyses again, because the analysis
            // depends on the target.
            _newBrainRadio.Group.ActiveRadioButtonChanged += (_, _) =>
            {
                ClearProgress();

                _intoCurrentBrain = ReferenceEquals(_newBrainRadio.Group.ActiveRadioButton,
                    _currentBrainRadio);

                if (_path != "")
                {
                    Analyze();
                }
            };

            var columns = new HBox();

            root.PackStart(columns);

            var leftColumn = new VBox
            {
                WidthRequest = Width / 2, Margin = 15
            };

            columns.PackStart(leftColumn);

            var rightColumn = new VBox
            {
                WidthRequest = Width / 2, Margin = 15, MarginLeft = 0
            };
            columns.PackStart(rightColumn);

            _formatList = new StyledListBox
            {
                HeightRequest = 220
            };
            // Each row label is the importer name plus a separator, followed by a wrapped list of
            // its extensions when it has any.
            for (int i = 0; i < _importers.Count; i++)
            {
                string extensions = _importers[i].Extensions.Length != 0
                    ? DecodeLabel("\u0099\u0096", " \"¸¶<\"ºÞ_ÍÈ\u00ADÏÆ")
                      + string.Join(DecodeLabel("\u0016a", ""), _importers[i].Extensions)
                      + DecodeLabel("5", "")
                    : "";
                string label = _importers[i].Name + DecodeLabel("@", "Ü\u0091¯B\u0095G±Þþª$b") + extensions;
                _formatList.Items.Add(label);
            }
            leftColumn.PackStart(_formatList, true);
            _formatList.SelectionChanged += OnFormatSelectionChanged;
            // A press counts as a double-click when the platform reports MultiplePress 2, or when
            // it comes within 0.5 s of the previous press. For example, presses at 0.0 s and 0.3 s
            // trigger the select action.
            _formatList.ButtonPressed += (_, e) =>
            {
                if (!_formatList.Sensitive)
                {
                    return;
                }

                if (e.MultiplePress == 2 || _lastClick.HasValue && DateTime.Now - _lastClick < TimeSpan.FromSeconds(0.5))
                {
                    if (_selectButton.Sensitive)
                    {
                        OnSelectClicked(null, null);
                    }

                    e.Handled = true;
                }

                // Every press on an enabled list is stamped, so the next press is measured against
                // the latest one.
                _lastClick = DateTime.Now;
            };

            _fileBox = new HBox();

            rightColumn.PackStart(_fileBox);

            var fileLabel = new StyledLabel(Strings.Get(DecodeLabel("ÙúîÊÞÇþ¨©£¹ºÊ¸\u009D\u008Cskj", "x,Ð\u001BIú\u008B"), 0, false));
            _fileBox.PackStart(fileLabel);

            _fileEntry = new StyledTextEntry();
            _fileEntry.PlaceholderText = DecodeLabel("\u0006 v;\r\u0007\u0017Yóââðÿ×ÏÕ", "ÖåEF[UA\u0019îµ");
            if (PlatformInfo.IsMac)
            {
                _fileEntry.MarginTop = 5;
                _fileEntry.MarginBottom = 7;
            }

            // The entry is read-only because the path is set only through SetFile or the pickers.
            _fileEntry.ReadOnly = true;
            _fileBox.PackStart(_fileEntry, true);

            _brainPreview = new BrainThumbnail(_currentBrainId,
                _host, false, false, 8) { HeightRequest = 178, WidthRequest = 225 };
            rightColumn.PackStart(_brainPreview, true, false);

            var buttonBox = new HBox
            {
                MarginRight = 15, MarginBottom = 15
            };
            root.PackStart(buttonBox);

            _cancelButton = new StyledButton(Strings.Get(DecodeLabel("\u008B¥£ª\u008A\u0082Ý¹cgsrr", ">N4\téÈ\u0013;%ü"), 0, false));
            _importButton = new StyledButton(Strings.Get(DecodeLabel("\u0088¥¿¹¯\u0090¯\u009B\u0098mgh8TI[]K4\u0005;!(\u000C\u0004",
                "\u0019f2\u0010G©ôv"), 0, false));
            _selectButton = new StyledButton(Strings.Get(DecodeLabel("SV9UUÖ²¢\u008D\u0086ÜÑϼÔø\u008E¬¢SÎíúö",
                "÷c³[\u0080"), 0, false));
            BaseDialog.EqualizeButtonWidths(new Widget[] { _cancelButton, _importButton, _selectButton });

            // With PackEnd the first button packed sits at the far end. This puts Import rightmost
            // on Mac and Cancel rightmost elsewhere.
            if (PlatformInfo.IsMac)
            {
                buttonBox.PackEnd(_importButton);
                buttonBox.PackEnd(_selectButton);
                buttonBox.PackEnd(_cancelButton);
            }
            else
            {
                buttonBox.PackEnd(_cancelButton);
                buttonBox.PackEnd(_selectButton);
                buttonBox.PackEnd(_importButton);
            }

            _cancelButton.Clicked += OnCancelClicked;
            _importButton.Clicked += OnImportClicked;
            _selectButton.Clicked += OnSelectClicked;

            // Import stays hidden until an analysis moves the state away from Ready.
            _importButton.Visible = false;

            // The factory returns the widget to pack and hands back the view through the out
            // parameter. The view's editor is then styled, set read-only and zoomed to 90 %.
            Widget helpWidget = App.IxlerioFactory.CreateWrapper(WrapperLayout.Compact, true, out _helpView);
            IxlerioStyles.Apply(_helpView.Editor);

            _helpView.Editor.SetMargins(5, 5, 5, 5);
            _helpView.Editor.MakeReadOnly();
            _helpView.Editor.ZoomPercent = 90;
            helpWidget.HeightRequest = 270;
            helpWidget.Margin = 1;

            _helpFrame = new HBox
            {
                BackgroundColor = AppColors.Border
            };
            _helpFrame.PackStart(helpWidget, true);

            rightColumn.PackStart(_helpFrame);

            // Selecting row 0 runs OnFormatSelectionChanged, which fills the help view and the
            // button label, so it must come after both exist.
            _formatList.SelectRow(0);
        }

        /// <summary>
        /// Maps each State to a widget layout. Ready shows the format list and help. Analyzing and
        /// Analyzed show the file box, preview and Import button. Importing and Failed also hide
        /// both action buttons.
        /// </summary>
        private void UpdateControls()
        {
            switch (_state)
            {
                case State.Ready:
                    _importButton.Visible = false;
                    _selectButton.Visible = true;
                    _brainPreview.Visible = false;
                    _helpFrame.Visible = true;
                    _fileBox.Visible = false;
                    _formatList.Sensitive = true;
                    break;

                case State.Analyzing:
                    _importButton.Visible = true;
                    _selectButton.Visible = false;
                    _brainPreview.Visible = true;
                    _helpFrame.Visible = false;
                    _fileBox.Visible = true;
                    _formatList.Sensitive = false;
                    break;

                case State.Analyzed:
                    _importButton.Visible = true;
                    _selectButton.Visible = false;
                    _brainPreview.Visible = true;
                    _helpFrame.Visible = false;
                    _fileBox.Visible = true;
                    _formatList.Sensitive = false;
                    break;

                case State.Importing:
                    _importButton.Visible = false;
                    _selectButton.Visible = false;
                    _brainPreview.Visible = true;
                    _helpFrame.Visible = false;
                    _fileBox.Visible = true;
                    _formatList.Sensitive = false;
                    break;

                case State.Failed:
                    _importButton.Visible = false;
                    _selectButton.Visible = false;
                    _brainPreview.Visible = true;
                    _helpFrame.Visible = false;
                    _fileBox.Visible = true;
                    _formatList.Sensitive = false;
                    break;
            }
        }

        /// <summary>
        /// Applies the same per-char XOR transform as DecodeText.
        /// </summary>
        private static string DecodeLabel(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// The dialog's phases. Analyze moves from Analyzing to Analyzed or Failed, and
        /// UpdateControls reads the current value.
        /// </summary>
        private enum State
        {
            Ready,
            Analyzing,
            Analyzed,
            Importing,
            Failed
        }
    }
}
