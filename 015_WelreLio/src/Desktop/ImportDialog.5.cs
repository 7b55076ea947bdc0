/*
 * Runs an import dialog in which the user picks an importer from a fixed list, chooses a file or
 * folder, and sees a preview built on a background task. The user then imports either into a new
 * brain or into the current brain at its active thought. The constructor builds the importer list,
 * loads an embedded help text and lays out the controls; OnImporterSelectionChanged,
 * OnSelectSourceClicked, CreatePreview and OnImportClicked then run in that order as the user
 * moves on. Preview and import share _operationId and _operation, a BackgroundOperation that
 * ReportProgress updates and FinishOperation closes. _state decides which controls
 * UpdateVisibility shows, and both cancellation sources are cancelled when the dialog closes.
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
using Ixlerio.Wrapper;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.DataExchange.Import;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Desktop.Controls;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using DateTime = System.DateTime;

namespace WelreLio.Desktop
{
    /// <summary>
    /// The dialog moves through DialogState values, and UpdateVisibility turns each value into the
    /// set of visible and enabled widgets.
    /// </summary>
    public class ImportDialog : DialogBase
    {
        private static readonly ILogger Log = LogManager.GetLogger(Decode("sFP~1+86q\"\u0008\u0007\u0010öæà¹×ÈÜÜÈµ\u008C¦·±\u008B\u008C", ""));

        /// <summary>
        /// Set by CreatePreview on a background task; RunImport reads its NewBrainId, Items and
        /// Attachments, so an import needs a finished preview.
        /// </summary>
        private ImportPreview _preview;
        private readonly List<Importer> _importers;
        private Importer _selectedImporter;
        /// <summary>
        /// Tracks the radio group: true means the import targets the current brain's active thought
        /// instead of a new brain.
        /// </summary>
        private bool _intoCurrentBrain;
        /// <summary>
        /// Non-null only between CreatePreview and the next FinishOperation; while it is null,
        /// ReportProgress drops every message.
        /// </summary>
        private BackgroundOperation _operation;
        private ImportService _importService;
        private string _helpText;
        private BrainContext _brain;
        /// <summary>
        /// Neither source is recreated, so after OnClosed cancels them they stay cancelled for the
        /// life of the dialog.
        /// </summary>
        private CancellationTokenSource _previewCancellation;
        private CancellationTokenSource _importCancellation;
        private ImportDialog.DialogState _state;
        /// <summary>
        /// Fresh for each preview and passed to both the preview and the import service so they
        /// share one operation; FinishOperation resets it to Guid.Empty.
        /// </summary>
        private Guid _operationId;
        /// <summary>
        /// Captured once in the constructor from the app's current brain, so later brain switches
        /// in the app do not change it.
        /// </summary>
        private readonly Guid _brainId;
        private readonly string _brainPath;
        private Guid _targetBrainId;
        private TextEntry _fileEntry;
        private ListBox _importerList;
        private Button _selectButton;
        private Button _importButton;
        private Button _cancelButton;
        private IIxlerioWrapperView _helpView;
        private HBox _helpPanel;
        private RadioButton _newBrainRadio;
        private RadioButton _currentBrainRadio;
        private KeyboardSelectableMarkdownView _progressView;
        private HBox _fileBox;
        /// <summary>
        /// Time of the previous press on the importer list; the press handler uses it to spot a
        /// double click.
        /// </summary>
        private DateTime? _lastClick;
        /// <summary>
        /// An empty string means no source has been picked yet, and the radio handler skips
        /// re-previewing in that case.
        /// </summary>
        private string _sourcePath = "";

        /// <summary>
        /// Everything needed by BuildLayout is set up first, because the layout code reads _brain,
        /// _importers and _brainId, and the final SelectRow fires handlers that use _helpText.
        /// </summary>
        public ImportDialog(
            BrainContext brain)
        {
            _brain = brain;
            // The list order matters: BuildLayout adds one row per importer in this order, and the
            // handlers index _importers with the list's SelectedRow.
            _importers = new List<Importer>
            {
                new BrainZipImporter(),
                new BrainLinkImporter(_brain, true),
                new FolderImporter(),
                new XmlImporter(),
                new OpmlImporter(),
                new MindMapImporter(),
                new CsvImporter()
            };
            _brainId = DesktopApp.CurrentBrainId;
            _brainPath = DesktopApp.Brains.GetBrainPath(_brainId);
            _intoCurrentBrain = false;
            _importService = DesktopApp.Services.Resolve<ImportService>();
            _previewCancellation = new CancellationTokenSource();
            _importCancellation = new CancellationTokenSource();

            // Reads the help text from a resource embedded in this assembly;
            // OnImporterSelectionChanged later cuts one section out of it for the selected
            // importer.
            using (var stream = Assembly.GetAssembly(typeof(ImportDialog)).GetManifestResourceStream(Decode("¢\u0095`Na{HF\u0001rX7 &6\u0010I'\u0018\u000CìøåÐúÊÝàÞº½\u008F²°È¹\u00A0Ôvqd", "\u0006ØÑF´")))
            using (var reader = new StreamReader(stream))
            {
                _helpText = reader.ReadToEnd();
            }

            _state = ImportDialog.DialogState.SelectSource;
            // BuildLayout must run before UpdateVisibility, which touches the widgets it creates.
            BuildLayout();
            UpdateVisibility();
        }

        /// <summary>
        /// Lets a caller skip the importer list: the source is set directly, the brain zip importer
        /// is forced and a preview starts at once.
        /// </summary>
        public void SetSourceFile(string path)
        {
            _sourcePath = path;
            _fileEntry.Text = Path.GetFileName(_sourcePath);
            _selectedImporter = new BrainZipImporter();
            CreatePreview();
        }

        /// <summary>
        /// Keeps the select button and help panel in step with the list selection; SelectedRow is
        /// -1 when no row is selected.
        /// </summary>
        private void OnImporterSelectionChanged(object sender, EventArgs e)
        {
            _selectButton.Sensitive = _importerList.SelectedRow != -1;

            if (_importerList.SelectedRow != -1)
            {
                // Finds the importer's help section by searching for its name wrapped in marker
                // strings; if nothing matches, start is -1 and the help view keeps its old text.
                var start = _helpText.IndexOf(Decode("¾±", "g|") + _importers[_importerList.SelectedRow].Name + Decode("\u0012\u0015", "D9ÞãC+ÐÂÅ"), StringComparison.Ordinal);

                if (start != -1)
                {
                    string section = _helpText.Substring(start);
                    // When a closing marker follows, the section is cut just before it, so only
                    // this importer's part is shown.
                    if (section.IndexOf(Decode("ößÔÝ", "ÌPßÞ\u007FÇ\u001Dd"), StringComparison.Ordinal) != -1)
                    {
                        section = section.Substring(0,
                            section.IndexOf(Decode("\u009B\u0080ùæ", "Íç¨°Â£¡¸\u008BÔÂÂ"), StringComparison.Ordinal));
                    }

                    // Trailing newlines are trimmed so the view does not end in blank lines.
                    section = section.TrimEnd('\n');
                    _helpView.Editor.Document.Replace(
                        _helpView.Editor.Document.FullRange, section);
                }

                // Folder importers get their own button label, because OnSelectSourceClicked opens
                // a folder picker for them instead of a file picker.
                if (_importers[_importerList.SelectedRow] is FolderImporter)
                {
                    _selectButton.Label =
                        Localization.GetText(Decode("µi{}kTcGTP,-\u007F\u000B:\n\u0008\u0017\u000FÄæüóû×", "3W»¶Ä"), 0, false);
                    return;
                }

                _selectButton.Label = Localization.GetText(Decode("", ""), 0, false);
            }
        }

        /// <summary>
        /// Asks for confirmation only when importing into the current brain; a new-brain import
        /// starts at once.
        /// </summary>
        private void OnImportClicked(object sender, EventArgs e)
        {
            if (_intoCurrentBrain)
            {
                string cancel = Localization.GetText(Decode("Ðåï¯ÌÏÆÂÂÑÍ¶¸«°¯¼", "R\u0017Î\u00A0M\u008AÚÝ\u000Cj"), 0, false);
                string answer;
                // The question is the same on both platforms, but the buttons come in a different
                // order: on Mac the cancel label is last, elsewhere first.
                if (Platform.IsMac)
                {
                    answer = DesktopApp.Ui.Ask(
                        Localization.GetText(Decode("PMWAGH\u0007#040\u0001C \u0012öåõ", "%.e`ÆQ"), 0, false),
                        Localization.GetText(Decode("ÌáãõÓÜëßÜ¨¤µ÷·\u0086\u009C\u009B\u0095jl[tPH\\AU--\u00057\u001A\u001E\u0004\u0007\u000Fëç÷ÕìÄÅÝ", "Æk¢°\u0016ý¨\u000FhYlP\u008B«p"), new string[] { Path.GetFileName(_sourcePath), _brain.Info.Name }),
                        new string[] { Localization.GetText(Decode("ïÀÄÔ°½\u0094¾¿\u0089\u0083\u0094ÔKd`xlQnFN5'!", "Ú_î}\r}³W¹"), 0, false), cancel });
                }
                else
                {
                    answer = DesktopApp.Ui.Ask(
                        Localization.GetText(Decode("", "\"ô?ÓÛ© "), 0, false),
                        Localization.GetText(Decode("", "úßqö*ú_Rg"), new string[] { Path.GetFileName(_sourcePath), _brain.Info.Name }),
                        new string[] { cancel, Localization.GetText(Decode("SLX@DI\0\"35\u000F\0@<\u0011óåãìÝÓÙÀÔ¬", "È¹f1ë\u009B°©\u000FÏ"), 0, false) });
                }

                // A null answer, such as a dismissed prompt, counts as cancel and leaves the
                // dialog unchanged.
                if (answer == null || answer == cancel)
                {
                    return;
                }
            }

            // The import button and target radios are disabled so a second import cannot start and
            // the target cannot change mid-run.
            _importButton.Sensitive = false;
            _newBrainRadio.Sensitive = false;
            _currentBrainRadio.Sensitive = false;
            ReportProgress(Localization.GetText(Decode("ÃüèðÔÙðÒ£¥¿°ð¶\u0098\u0092\u0088v`~pWH\\\\H5", "Òð\u000Cº¥Ke0ë}"), 0, false), 0);

            // Importing a brain link into the current brain creates a remote link instead of
            // copying items, so it takes a separate path.
            if (_intoCurrentBrain && _selectedImporter is BrainLinkImporter)
            {
                CreateRemoteLink();
                return;
            }

            RunImport();
        }

        /// <summary>
        /// Requests a remote link from the active thought on a worker task, then finishes on the UI
        /// thread, where an authorization dialog may be shown.
        /// </summary>
        private void CreateRemoteLink()
        {
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                // The request carries the current operation id and a new Guid created for this
                // request.
                var request = _brain.CreateLinkRequest(_operationId, Guid.NewGuid());
                var response = _brain.RequestRemoteLink(((IIdentifiable)_brain.ActiveThought).Id, request, true, false);
                // On failure the dialog stays open and only the progress message changes.
                if (response.Failed())
                {
                    ReportProgress(Localization.GetText(Decode("@}gqWX\u001Dj ;;3\u0012\u0014\u000E\0\u0018ôîáûÚÂÃÝÝÛ", ""), 0, false), 0);
                    return;
                }

                Application.ExecuteOnApplicationThread(() =>
                {
                    // When the remote side needs authorization, a modal dialog collects it; if it
                    // returns null, no confirmation is sent.
                    if (response.Item.RequiresAuthorization)
                    {
                        var dialog = new RemoteLinkAuthorizationDialog(response.Item);
                        dialog.ShowModal(Shell.MainWindow);
                        if (dialog.Authorization != null)
                        {
                            if (_brain.ConfirmRemoteLink(response.Item.RequestId, dialog.Authorization, true).Failed())
                            {
                                ReportProgress(Localization.GetText(Decode("", ""), 0, false), 0);
                            }
                            else
                            {
                                ReportProgress(Localization.GetText(Decode("", ""), 0, false), 0);
                            }
                        }
                    }
                    else
                    {
                        ReportProgress(Localization.GetText(Decode("<\u0011óåãì±åÂÙË®¬¤²", "þý;=âK\u001D\u0086"), 0, false), 0);
                    }

                    // Reached whether or not authorization was needed or given, so the dialog
                    // always closes once a link response arrives.
                    Close();
                }, true);
            }, _importCancellation.Token));
        }

        /// <summary>
        /// Runs the import on a worker task, logs the imported entities, then on the UI thread
        /// closes the dialog, reports the count and offers to open the new brain.
        /// </summary>
        private void RunImport()
        {
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                // Remote access settings are passed only for imports into the current brain; a
                // new-brain import sends null.
                RemoteAccess? access = null;
                if (_intoCurrentBrain)
                {
                    access = Shell.CurrentBrain.Info.Access;
                }

                // ReportProgress is passed in as the callback, so the service's progress messages
                // reach the same operation the preview used.
                Result<List<BrainEntity>> result = _importService.Import(_operationId, _preview.NewBrainId, _brainId, _brainPath, access,
                    _preview.Items, _selectedImporter.Options, _preview.Attachments, _importCancellation.Token, ReportProgress);
                // On failure the first error message, or an empty string if there is none, is
                // shown and the dialog stays open.
                if (result.Failed())
                {
                    ReportProgress(result.Errors.FirstOrDefault() ?? "", 0);
                    return;
                }

                ReportProgress(Localization.GetText(Decode("", ""), 0, false), 0);
                // The log file is written only when at least one entity was imported.
                if (result.Item.Count > 0)
                {
                    WriteImportLog(result.Item, _sourcePath);
                }

                Application.Invoke(() =>
                {
                    // The values are copied into locals before Close() runs.
                    Guid newBrainId = _preview.NewBrainId;
                    Guid brainId = _brainId;
                    List<BrainEntity> imported = result.Item;
                    Close();
                    if (imported.Count > 0)
                    {
                        DesktopApp.Ui.ShowInfo(
                            Localization.GetText(Decode("éÊÞÚÎ·\u008E¸¹³\u0089\u008AÚ¾qx~jlbH@^!=53\u001A\u0010\u001E\u001A\u0014æÁâæòÖß", ""), 0, false),
                            Localization.GetText(Decode("÷¨¼¼¨\u0095¬\u0086\u0097\u0091jk=_SZ@DN\0.&<\u0003\u0013\u000B\u00118öøøöøïÀÄÔ°½", "\u001AÏßôxç"), 1, new string[] { imported.Count.ToString(Decode("Ï¸", "9Ý,>\u0091Ç\u0091!aöO\u00088")) }));
                    }

                    // Only a new-brain import offers to open the result, since an import into the
                    // current brain is already open.
                    if (!_intoCurrentBrain)
                    {
                        string openOption = Localization.GetText(Decode("", "\t\u0090\u0011$^áG1ê"), 0, false);
                        string laterOption = Localization.GetText(Decode("\u00022:!3\rD2\u0019\u0011åèø", ""), 0, false);
                        if (DesktopApp.Ui.Ask(
                                Localization.GetText(Decode("ÕÎÚÞÊË\u0082¤µ·\u008D\u008EÞ¾\u0093vbfoaF]GR 86", "ç ÑÂC6Á\u0096Ì?"), 0, false),
                                Localization.GetText(Decode("\u0081¢¦²\u0096\u009F¶\u0090`d`q3`DkV5\u0010/;(7\u0005>\u0008\u001AèÏæúËÇ", "C\u008F7¾\u0087r;l÷l¾&\u001A¨&"), 0, false),
                                new string[] { openOption, laterOption }) == openOption)
                        {
                            // Looks up the new brain by NewBrainId among the entries returned for
                            // the source brain id; if none matches, nothing is opened.
                            BrainEntry entry = DesktopApp.Brains.GetBrainEntries(brainId, true, true, false).Find(candidate => candidate.BrainId == newBrainId);
                            if (entry != null)
                            {
                                // A main window with an active tab shows the brain there; a main
                                // window without one opens it; with no main window at all a
                                // separate brain window is opened.
                                if (Shell.MainWindow != null)
                                {
                                    if (Shell.ActiveTab != null)
                                    {
                                        Shell.MainWindow.ShowBrain(entry);
                                        return;
                                    }

                                    Shell.MainWindow.OpenBrain(entry, null, brainId, true);
                                    return;
                                }

                                Shell.OpenBrainWindow(entry, null, null);
                            }
                        }
                    }
                }, true);
            }, _importCancellation.Token));
        }

        /// <summary>
        /// Writes a plain-text log into the app's log folder, with one header block followed by one
        /// line per imported entity.
        /// </summary>
        private void WriteImportLog(List<BrainEntity> entities, string sourcePath)
        {
            var log = new StringBuilder();
            // The platform label depends only on whether the process is 64-bit.
            string platform = Platform.Is64Bit ? Decode("ÕÐ«þÛ»§ÒÚÐÓÇ®Å»²ÐªÆ­£©¤", "÷m\u0003Ý>") : Decode("<9<)>", "ãØ#qÞ\u0001\u00A0Í");
            // If the entry assembly has no version, the ?. operator gives null and the
            // concatenation treats it as empty text.
            log.Append(Decode("KNHvI# >w", "²*\u0097ª\u0010âùk\"ÝXÄ¯") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + Decode("\u009E", "\u000EH\n^\u001BÇÃ\u0006£") + platform + Decode("L^Z", "") + PlatformInfo.Description + Environment.NewLine);
            log.Append(DateTime.UtcNow.ToString(Decode("816/p)&_\u001Dä§ÆÝ¦ÎÇ\u008BËÌ", "r\u0085Mûª")) + Environment.NewLine);
            log.Append(Decode("ÂüçóÑÙ\u0091ÜÊ´¤º¼Â\u0080\u009D\u0087\u0091ty4}PF]\u0017", "gPÌ\u0003É^\u0006Oç") + sourcePath + Environment.NewLine);
            log.Append(Decode("Ì÷Ã\u008DÒÔ®¥¿\u00A0·\u008B\u008BÓ\u0095`cutjV\u000CPU4$+v3\u000B\u001FR\u001Bå§çûïÆØÅÝÛæ©¡©\u008B\u0087\u0097×\u008Anh4rOY_EJe<!5\u0002\r\u001C\u0005S¤ßúðÓ\u0087ÃÔÅã¨´ø»\u0093\u0088Ô\u008Fl*p8oTBVW'$p>0E\u0018\u001B\u001F¡ûàãïÇÎ\u0092Ý¡³¯û", "") + Environment.NewLine);
            // Thoughts and BelleRen links give a name; any other entity type keeps the empty name
            // and gets the shorter line format.
            foreach (BrainEntity entity in entities)
            {
                string typeName, id;
                string name = "";
                if (entity is Thought thought)
                {
                    name = thought.Name;
                }
                else if (entity is BelleRen link)
                {
                    name = link.Name;
                }

                typeName = entity.GetType().Name;
                id = ((IIdentifiable)entity).Id.ToString();
                string line;
                // Each line starts with the entity id and type name; the name is added only when
                // it is non-empty.
                if (string.IsNullOrEmpty(name))
                {
                    line = id + Decode("'2", "") + typeName;
                }
                else
                {
                    line = id + Decode("LG", "") + typeName + Decode("\u0010ch", "/¾\u009B²qÐ1l") + name + Decode("\u0095", "");
                }

                log.Append(line + Environment.NewLine);
            }

            string logFolder = DesktopApp.Paths.GetLogFolder();
            // The folder is created before writing, because File.WriteAllText does not create
            // missing directories.
            Directory.CreateDirectory(logFolder);

            // The file name is formatted from the current UTC time, so each import writes its own
            // file unless two land on the same formatted value.
            File.WriteAllText(Path.Combine(logFolder, string.Format(Decode("´ð¦ßùùáì÷", "z3a\u000B\"*"), DateTime.UtcNow)), log.ToString());
        }

        /// <summary>
        /// Needs a selected row: it is reached only from the select button, which is sensitive only
        /// when a row is selected, or from a double click that checks that sensitivity.
        /// </summary>
        private void OnSelectSourceClicked(object sender, EventArgs e)
        {
            _selectedImporter = _importers[_importerList.SelectedRow];

            var patterns = new List<string>();
            foreach (string extension in _selectedImporter.Extensions)
            {
                // On Mac each extension is passed as it is; on other platforms it gets a fixed
                // prefix before being used as a filter pattern.
                string pattern = Platform.IsMac ? extension : Decode("sN", "") + extension;
                patterns.Add(pattern);
            }
            // The old path is cleared before the picker opens, so cancelling either picker leaves
            // _sourcePath empty and returns without a preview.
            _sourcePath = "";
            if (_selectedImporter is FolderImporter)
            {
                var folderDialog = new SelectFolderDialog(Localization.GetText(Decode("\u0087¸¬\u008C\u0098\u0085¼ifbz{\ryTTZ%9\u00124\u000E\r\u0015\u0005:ìíÿõÆüÆÂÑ¡", "CÙeL\u001F+(¼W"), 0, false))
                {
                    Multiselect = false
                };
                if (!folderDialog.Run(Shell.MainWindow))
                {
                    return;
                }

                _sourcePath = folderDialog.Folder;
            }
            else
            {
                var fileDialog = new OpenFileDialog(Localization.GetText(Decode("ÙÕÅÒç·Óëÿ¦ÇÐÇÈÍ¯±¨÷Øú÷µ°¦³Ëã", "ë\u0098©\u0087Ì_í\u0018\u0011Wm)/Ò_¼¢"), 0, false));

                fileDialog.Filters.Add(new FileDialogFilter(Decode("ÄÏÐÖÐËÐÛÆøåöôÚäêó¸½ú¾´Îý¿´", "ê¥1£Ýà\u0017½1l"), patterns.ToArray()));
                // The one filter built from this importer's extensions is made active, so the
                // picker starts out limited to those files.
                fileDialog.ActiveFilter = fileDialog.Filters[0];
                fileDialog.Multiselect = false;
                if (!fileDialog.Run(Shell.MainWindow))
                {
                    return;
                }

                _sourcePath = fileDialog.FileName;
            }

            // Only the file or folder name is shown; the full path stays in _sourcePath.
            _fileEntry.Text = Path.GetFileName(_sourcePath);

            CreatePreview();
        }

        /// <summary>
        /// Builds a preview for the selected importer and source on a worker task, and switches the
        /// dialog to Processing until it finishes.
        /// </summary>
        private void CreatePreview()
        {
            // The state changes and the import button is disabled before the task starts, so the
            // user cannot import a preview that is still being built.
            _state = ImportDialog.DialogState.Processing;
            UpdateVisibility();
            _importButton.Sensitive = false;

            // Closes any operation left from an earlier preview before a new one is created.
            FinishOperation();

            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                try
                {
                    Guid thoughtId;
                    // For an import into the current brain, the target is the current brain and
                    // its active thought; otherwise both ids are Guid.Empty.
                    if (_intoCurrentBrain)
                    {
                        _targetBrainId = Shell.CurrentBrain.Info.BrainId;
                        thoughtId = ((IIdentifiable)Shell.CurrentBrain.ActiveThought).Id;
                    }
                    else
                    {
                        _targetBrainId = Guid.Empty;
                        thoughtId = Guid.Empty;
                    }

                    // A new operation id is created for each preview, and the BackgroundOperation
                    // gets that same id.
                    _operationId = Guid.NewGuid();
                    _operation = BackgroundOperation.Create("", BackgroundOperation.OperationState.Running, OperationKind.General);
                    _operation.Id = _operationId;

                    // Preview progress messages are passed on with progress -1, the same value
                    // used for the final summary.
                    _preview = DesktopApp.Services.Resolve<ImportPreviewService>().CreatePreview(_selectedImporter, _sourcePath,
                        _operationId, _brainId, _intoCurrentBrain, _targetBrainId, thoughtId,
                        _previewCancellation.Token, message => ReportProgress(message, -1));

                    ReportProgress(_preview.Summary, -1);
                }
                catch (Exception ex)
                {
                    // An exception is logged in full, while the user sees only a localized prefix
                    // and ex.Message.
                    Log.Error(LogMessage.Create(
                        string.Concat(Decode("Ñå÷áÐÂÍÁÙ§ê·¹¶\u008A\u0098\u0086\u009E#ndjvHJ\u0014R/9?%*E\u000F\u001C\u0014÷íýåôËÅ\u0088\u0099", "|*\u0086W3\u00AD,H£EÚÉ[³"), $"{ex}"), Array.Empty<object>()));
                    ReportProgress(Localization.GetText(Decode("NcesQ^\u001FmQ#5$>\u0001\u001D\u0015\u00138äåÿïÓÍ", "©\u001E²\u008CÜ"), 0, false) + Environment.NewLine + ex.Message, -1);
                }

                // A missing preview, such as after an exception, or one with IsValid false gives
                // Failed; only a valid preview gives Ready.
                _state = (_preview?.IsValid ?? false) ? ImportDialog.DialogState.Ready : ImportDialog.DialogState.Failed;

                // The widgets are updated back on the UI thread, because this code runs on a
                // worker task.
                Application.Invoke(() =>
                {
                    // The button is enabled in both outcomes, but UpdateVisibility hides it in
                    // Failed, so only Ready leaves it usable.
                    _importButton.Sensitive = true;
                    UpdateVisibility();
                }, true);
            }, _previewCancellation.Token));
        }

        /// <summary>
        /// Cancels both cancellation sources and closes the current operation before the base class
        /// finishes closing the dialog.
        /// </summary>
        protected override void OnClosed()
        {
            _previewCancellation.Cancel();
            _importCancellation.Cancel();
            FinishOperation();
            // Releases the help view created in BuildLayout.
            _helpView.Release();
            base.OnClosed();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Marks the current operation finished and sends one last update; calling it again does no
        /// harm because _operation is null by then.
        /// </summary>
        private void FinishOperation()
        {
            _operationId = Guid.Empty;
            if (_operation != null)
            {
                _operation.State = BackgroundOperation.OperationState.Finished;
                DesktopApp.Ui.UpdateOperation(_operation);
                _operation = null;
            }
        }

        /// <summary>
        /// Copies the message and progress onto the current operation and publishes it; with no
        /// operation open the call does nothing.
        /// </summary>
        private void ReportProgress(string message, int progress)
        {
            if (_operation == null)
            {
                return;
            }

            _operation.Message = message;
            _operation.Progress = progress;

            DesktopApp.Ui.UpdateOperation(_operation);
        }

        /// <summary>
        /// XORs each character with (seed + 7*i) % 255, where seed is the sum of the key's first
        /// four characters cut to 16 bits by the char cast. For example, a seed of 300 gives masks
        /// 45 and 52 for the first two characters. The mask is always between 0 and 254, so only
        /// the low byte of each character changes, and decoding a result again with the same key
        /// gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Builds the whole widget tree; it must run before any handler or UpdateVisibility touches
        /// the fields it assigns.
        /// </summary>
        private void BuildLayout()
        {
            Title = Localization.GetText(DecodeLayoutText("¨µ®ôä«Ù£µ", "-\u00A0ò\u001CýåÄ|ök"), 0, false);
            // The two columns below are given Width / 2, which is 275 each at this width.
            Width = 550;
            Padding = 0;

            var root = new VBox();
            Content = root;

            var optionsBox = new VBox
            {
                Margin = 15,
                MarginBottom = 0
            };
            root.PackStart(optionsBox);

            _newBrainRadio = new StyledRadioButton(
                Localization.GetText(DecodeLayoutText("\\qSECL{/,84\u0005G3\u0005\u001BäøöÔÄßíÄÜ\u00AD¥", "þî½i´%Zõ\u0088°ñÃ"), 0, false));

            string currentBrainLabel =
                Localization.GetText(DecodeLayoutText("DykM[DsW$ <=O)\u000B\u0012)ëÉàøÉÉàÚþ±«¸¶", "T]Î\u008CYSt"), 0, false);
            // Importing into the current brain needs a brain with info, an active thought and a
            // live connection; if any is missing, that radio is disabled.
            bool canImportIntoBrain = _brain != null && _brain.Info != null &&
                                      _brain.ActiveThought != null && DesktopApp.IsConnected;
            if (canImportIntoBrain)
            {
                currentBrainLabel = Localization.GetText(DecodeLayoutText("ÆûíËÙÆý©¦¢º»Í«\u0095\u009CThLg}JD", "jøô7Gm0åÆ\u0097\u009B%Q\u0081D;ãÓ"), new string[]
                {
                    _brain.Info.Name,
                    _brain.ActiveThought.Name
                });
            }

            // When offline, a separator and a localized note are added to the current-brain label.
            if (!DesktopApp.IsConnected)
            {
                currentBrainLabel += DecodeLayoutText("á", "2c´wë«®ë") +
                                     Localization.GetText(DecodeLayoutText("1\u000CàéÖþÈÜÆÙÓê\u0084¼µ\u0099®\u0080¡\u0094aI`xII~GS", "\"Yc\u0098·\tý\u00A0²êì"), 0, false);
            }

            _newBrainRadio.Active = true;
            _currentBrainRadio = new StyledRadioButton(currentBrainLabel)
            {
                WidthRequest = 500
            };

            _currentBrainRadio.Sensitive = canImportIntoBrain;
            _currentBrainRadio.Active = false;
            // Sharing the new-brain radio's group makes the two radios exclusive, so one change
            // handler on that group covers both.
            _currentBrainRadio.Group = _newBrainRadio.Group;

            optionsBox.PackStart(_newBrainRadio);
            optionsBox.PackStart(_currentBrainRadio);
            // Switching the target closes the current operation and, if a source is already
            // chosen, rebuilds the preview, because preview ids depend on the target.
            _newBrainRadio.Group.ActiveRadioButtonChanged += (sender, e) =>
            {
                FinishOperation();
                _intoCurrentBrain = _newBrainRadio.Group.ActiveRadioButton == _currentBrainRadio;

                if (_sourcePath != "")
                {
                    CreatePreview();
                }
            };

            var columns = new HBox();
            root.PackStart(columns);
            var leftColumn = new VBox
            {
                WidthRequest = Width / 2,
                Margin = 15
            };
            columns.PackStart(leftColumn);
            var rightColumn = new VBox
            {
                WidthRequest = Width / 2,
                Margin = 15,
                MarginLeft = 0
            };
            columns.PackStart(rightColumn);

            _importerList = new StyledListBox
            {
                HeightRequest = 220
            };
            foreach (var importer in _importers)
            {
                // Each row shows the importer name, followed by its extensions when it has any.
                string extensions = importer.Extensions.Length != 0 ? DecodeLayoutText("§¸", "í¬Ä0\u0096ü\u0008EAÀÐ\u000Cl") + string.Join(DecodeLayoutText("\u008B\u008E", "_i\u000CÒÇ½àh¯s£«\u001Cóç"), importer.Extensions) + DecodeLayoutText("ö", "*\u0098®nú") : "";
                string label = importer.Name + DecodeLayoutText("^", "") + extensions;
                _importerList.Items.Add(label);
            }

            leftColumn.PackStart(_importerList, true);
            _importerList.SelectionChanged += OnImporterSelectionChanged;
            // Detects a double click either from the toolkit's press count or from two presses
            // less than 0.5 s apart; for example presses at 0.0 s and 0.3 s count as a double
            // click.
            _importerList.ButtonPressed += (sender, args) =>
            {
                // Presses are ignored while the list is locked in the states after a source is
                // chosen.
                if (!_importerList.Sensitive)
                {
                    return;
                }

                if (args.MultiplePress == 2 || (_lastClick.HasValue &&
                                                DateTime.Now - _lastClick.Value < TimeSpan.FromSeconds(0.5)))
                {
                    // A double click acts like the select button, but only while that button is
                    // sensitive.
                    if (_selectButton.Sensitive)
                    {
                        OnSelectSourceClicked(null, null);
                    }

                    args.Handled = true;
                }

                _lastClick = DateTime.Now;
            };

            _fileBox = new HBox();
            rightColumn.PackStart(_fileBox);
            var headline = new HeaderLabel(Localization.GetText(DecodeLayoutText("", ""), 0, false));
            _fileBox.PackStart(headline);

            _fileEntry = new StyledTextEntry
            {
                PlaceholderText = DecodeLayoutText("", "")
            };
            if (Platform.IsMac)
            {
                _fileEntry.MarginTop = 5;
                _fileEntry.MarginBottom = 7;
            }

            // The entry only shows the chosen name; paths are changed through the picker or
            // SetSourceFile.
            _fileEntry.ReadOnly = true;
            _fileBox.PackStart(_fileEntry, true);

            _progressView = new KeyboardSelectableMarkdownView(_brainId, _brain, false, false, 8, null)
            {
                HeightRequest = 178, WidthRequest = 225
            };
            rightColumn.PackStart(_progressView, true, false);

            var buttonBox = new HBox { MarginRight = 15, MarginBottom = 15 };
            root.PackStart(buttonBox);
            _cancelButton =
                new DialogButton(Localization.GetText(DecodeLayoutText("ý³¹\u00A0´\u008CÇ³\u0096\u0090ehx", "¦B@\u0096"), 0, false));
            _importButton =
                new DialogButton(Localization.GetText(DecodeLayoutText("\u007FP4$ -$\u000E\u000F\u0019\u0013ä¤ØõïÉßÀù·½¤¸°", "îÐm\tÝ"), 0, false));
            _selectButton =
                new DialogButton(Localization.GetText(DecodeLayoutText("ÍæâöÒÓêÜÝ¯¥¶ö\u008C\u0083\u0081\u0091\u0098wL~t{C_", "!9XÑ\u0008zPHv"), 0, false));
            DialogBase.StyleButtons(new Widget[] { _cancelButton, _importButton, _selectButton });

            // PackEnd places the first packed widget furthest right, so import ends up rightmost
            // on Mac and cancel rightmost elsewhere.
            if (Platform.IsMac)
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
            _selectButton.Clicked += OnSelectSourceClicked;
            // The import button stays hidden until UpdateVisibility shows it in Processing or
            // Ready.
            _importButton.Visible = false;
            // The help area is a read-only preview view with editing disabled and zoom set to 90
            // percent.
            var helpWidget = DesktopApp.Ixlerio.CreateWrapperView(ViewMode.Preview, true, out _helpView);
            IxlerioStyle.ApplyReadOnlyStyle(_helpView.Editor);
            _helpView.Editor.SetPadding(5, 5, 5, 5);
            _helpView.Editor.DisableEditing();
            _helpView.Editor.ZoomPercent = 90;
            helpWidget.HeightRequest = 270;
            helpWidget.Margin = 1;

            _helpPanel = new HBox
            { BackgroundColor = Theme.PanelBackground };

            _helpPanel.PackStart(helpWidget, true);

            rightColumn.PackStart(_helpPanel);

            // Selecting the first importer comes last, because OnImporterSelectionChanged reads
            // _selectButton and _helpView, which must already exist.
            _importerList.SelectRow(0);
        }

        /// <summary>
        /// Sets visibility from _state; every state except SelectSource hides the help panel, shows
        /// the progress view and file box, and locks the importer list.
        /// </summary>
        private void UpdateVisibility()
        {
            switch (_state)
            {
                // Only this state lets the user pick an importer and shows the select button.
                case ImportDialog.DialogState.SelectSource:
                    _importButton.Visible = false;
                    _selectButton.Visible = true;
                    _progressView.Visible = false;
                    _helpPanel.Visible = true;
                    _fileBox.Visible = false;
                    _importerList.Sensitive = true;

                    break;
                // The import button is visible here but kept disabled by CreatePreview until the
                // preview finishes.
                case ImportDialog.DialogState.Processing:
                    _importButton.Visible = true;
                    _selectButton.Visible = false;
                    _progressView.Visible = true;
                    _helpPanel.Visible = false;
                    _fileBox.Visible = true;
                    _importerList.Sensitive = false;

                    break;
                case ImportDialog.DialogState.Ready:
                    _importButton.Visible = true;
                    _selectButton.Visible = false;
                    _progressView.Visible = true;
                    _helpPanel.Visible = false;
                    _fileBox.Visible = true;
                    _importerList.Sensitive = false;

                    break;
                case ImportDialog.DialogState.Importing:
                    _importButton.Visible = false;
                    _selectButton.Visible = false;
                    _progressView.Visible = true;
                    _helpPanel.Visible = false;
                    _fileBox.Visible = true;
                    _importerList.Sensitive = false;

                    break;
                case ImportDialog.DialogState.Failed:
                    _importButton.Visible = false;
                    _selectButton.Visible = false;
                    _progressView.Visible = true;
                    _helpPanel.Visible = false;
                    _fileBox.Visible = true;
                    _importerList.Sensitive = false;

                    break;
            }
        }

        /// <summary>
        /// Applies the same character transformation as Decode, used for the layout's labels.
        /// </summary>
        private static string DecodeLayoutText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Values read by UpdateVisibility; CreatePreview sets Processing, then Ready or Failed.
        /// </summary>
        private enum DialogState
        {
            SelectSource = 0,
            Processing = 1,
            Ready = 2,
            Importing = 3,
            Failed = 4,
        }
    }
}
