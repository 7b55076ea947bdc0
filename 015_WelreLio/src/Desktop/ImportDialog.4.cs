/*
 * Runs a modal import flow in which the user picks an importer, chooses a file or folder, lets a
 * background preview analyse it, and then imports the previewed entities into either a new brain
 * or the active thought of the current brain. A DialogState value moves from SelectImporter to
 * Analyzing and then to ReadyToImport or Failed, and UpdateControls turns that state into widget
 * visibility. AnalyzeSource must run before an import, because it creates the operation id, the
 * progress notification and the preview that the import paths read. Every background step reports
 * through the single shared notification. UI work after each step goes back to the application
 * thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio.Views;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.DataExchange.Importers;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Desktop.Widgets;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Assumes it is built on the UI thread, because the constructor builds widgets directly and
    /// later updates are posted back with Application.Invoke or ExecuteOnApplicationThread.
    /// </summary>
    public class ImportDialog : ThemedDialog
    {
        /// <summary>
        /// Assigned by AnalyzeSource on a worker thread and stays null until a preview has been
        /// created; RunImport reads TargetBrainId, Entities and Settings from it without a null
        /// check.
        /// </summary>
        private ImportPreview? _preview;
        private readonly List<Importer> _importers;
        /// <summary>
        /// The constructor does not set this; OnOpenClicked sets it from the selected list row and
        /// OpenFile sets it to a new ArchiveImporter, so one of those must run before
        /// AnalyzeSource.
        /// </summary>
        private Importer _selectedImporter;
        /// <summary>
        /// Mirrors the radio group, where true means the current-brain option is active;
        /// AnalyzeSource reads it to choose the target, and the import handlers read it to choose
        /// the path.
        /// </summary>
        private bool _importIntoCurrentBrain;
        /// <summary>
        /// Exists only between AnalyzeSource creating it and CloseProgressNotification clearing it;
        /// while it is null, ReportProgress drops every message.
        /// </summary>
        private ProgressNotification? _notification;
        private IImportService _importService;
        private string _helpText;
        private BrainView _brainView;
        /// <summary>
        /// Both sources are created once and cancelled in OnClosed; they are never replaced, so
        /// tokens taken after a close are already cancelled.
        /// </summary>
        private CancellationTokenSource _previewCancellation;
        private CancellationTokenSource _importCancellation;
        /// <summary>
        /// Written on the UI thread at the start of AnalyzeSource and again on the worker thread
        /// when analysis ends, then read by UpdateControls once the UI callback runs.
        /// </summary>
        private DialogState _state;
        /// <summary>
        /// A fresh id for each analysis ties the notification, the preview and the later import
        /// together; CloseProgressNotification resets it to Guid.Empty.
        /// </summary>
        private Guid _operationId;
        private readonly Guid _userId;
        private readonly string _brainsFolder;
        /// <summary>
        /// Holds the active brain's id when importing into the current brain, otherwise Guid.Empty,
        /// and is passed to the preview service as the target.
        /// </summary>
        private Guid _targetBrainId;
        private TextEntry _sourceEntry;
        private ListBox _importerList;
        private Button _openButton;
        private Button _importButton;
        private Button _cancelButton;
        private IIxlerioWrapperView _helpView;
        private HBox _helpBox;
        private RadioButton _newBrainRadio;
        private RadioButton _currentBrainRadio;
        private NotificationsView _notificationView;
        private HBox _sourceBox;
        /// <summary>
        /// Time of the previous press on the importer list, used as a fallback double-click test
        /// when the toolkit does not report MultiplePress == 2.
        /// </summary>
        private DateTime? _lastClickTime;
        /// <summary>
        /// Stays empty until a file or folder is chosen; the radio-group handler re-analyses only
        /// when it is non-empty.
        /// </summary>
        private string _sourcePath = "";

        /// <summary>
        /// Created once for the type, with a category name produced by DecodeString during type
        /// initialisation.
        /// </summary>
        private static readonly ILogger _logger = ApplicationLogging.CreateLogger(DecodeString("", "`\\ATýô¾\u0008"));

        /// <summary>
        /// Selects which controls UpdateControls shows; the numeric values are not used elsewhere
        /// in this class.
        /// </summary>
        private enum DialogState
        {
            SelectImporter = 0,
            Analyzing = 1,
            ReadyToImport = 2,
            Importing = 3,
            Failed = 4,
        }

        /// <summary>
        /// The order of the importer list matters: BuildLayout adds one list row per entry in this
        /// order, and the handlers use the selected row index directly as an index into _importers.
        /// </summary>
        public ImportDialog(BrainView brainView)
        {
            _brainView = brainView;
            _importers = new List<Importer>
            {
                new ArchiveImporter(),
                new BrainImporter(_brainView, true),
                new FolderImporter(),
                new MindMapImporter(),
                new OutlineImporter(),
                new JsonImporter(),
                new XmlImporter()
            };
            // The user id and brains folder are read once here and reused for every preview and
            // import the dialog runs.
            _userId = App.UserId;
            _brainsFolder = App.Brains.GetBrainsFolder(_userId);
            _importIntoCurrentBrain = false;
            _importService = App.Services.Get<IImportService>();
            _previewCancellation = new CancellationTokenSource();
            _importCancellation = new CancellationTokenSource();
            // The help text comes from an embedded resource of this assembly;
            // GetManifestResourceStream returns null when the name is not found, and the
            // StreamReader cannot then be constructed, so construction fails.
            using (Stream stream = Assembly.GetAssembly(typeof(ImportDialog)).GetManifestResourceStream(DecodeString("ÆñÅåÜÔÕ\u00ADä\u0095½¬\u008D\u0099\u009B\u008B-C|hpTY|^.9\u00042&\u00113\u0016\u0014¬ÝÜ¸éÜß", "")))
            using (StreamReader reader = new StreamReader(stream))
            {
                _helpText = reader.ReadToEnd();
            }
            // The state is set before BuildLayout and UpdateControls, because UpdateControls
            // switches on it and also needs the widgets that BuildLayout creates.
            _state = DialogState.SelectImporter;
            BuildLayout();
            UpdateControls();
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) mod 255, where seed is the sum of the first four
        /// key characters truncated to a char; for example, with a seed of 300 the masks for i = 0,
        /// 1, 2 are 45, 52 and 59. Because XOR undoes itself, applying the same key twice returns
        /// the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Public entry point that skips the list and the file picker: it always uses a new
        /// ArchiveImporter whatever row is selected, shows only the file name, and starts analysis
        /// at once.
        /// </summary>
        public void OpenFile(string path)
        {
            _sourcePath = path;
            _sourceEntry.Text = Path.GetFileName(_sourcePath);
            _selectedImporter = new ArchiveImporter();
            AnalyzeSource();
        }

        /// <summary>
        /// Enables Open only when a row is selected, then loads the help section for that importer
        /// into the read-only viewer and relabels the Open button.
        /// </summary>
        private void OnImporterSelectionChanged(object sender, EventArgs e)
        {
            _openButton.Sensitive = _importerList.SelectedRow != -1;
            if (_importerList.SelectedRow == -1)
            {
                return;
            }

            // Searches for a heading built from the importer's Name between two decoded markers;
            // when no heading is found, the viewer keeps whatever it showed before.
            int start = _helpText.IndexOf(DecodeString("\u000E\u0001", "") + _importers[_importerList.SelectedRow].Name + DecodeString("\u008D\u0084", "\u00890Í ee©J"), StringComparison.Ordinal);
            if (start != -1)
            {
                // The section starts at the heading and runs to the end of the help text, and is
                // cut short at a later delimiter when the first search finds one.
                string section = _helpText.Substring(start);
                if (section.IndexOf(DecodeString("erkp", "p±àE\u0098\u009D84¶;\u000BÚ"), StringComparison.Ordinal) != -1)
                {
                    section = section.Substring(0, section.IndexOf(DecodeString("HQNW", ""), StringComparison.Ordinal));
                }
                // Trailing newlines are removed before the text is loaded as Markdown.
                section = section.TrimEnd('\n');
                _helpView.Editor.Document.Load(_helpView.Editor.Document.MarkdownFormat, section);
            }

            // The folder importer gets its own button label, and every other importer gets the
            // same default label.
            if (_importers[_importerList.SelectedRow] is FolderImporter)
            {
                _openButton.Label = Localization.GetText(DecodeString("øÕÏ©¿\u00A0\u009F\u008B\u0088\u009C\u0098\u0099(^qwGJDqQ)(6(", "¥.M\u0090F÷ï"), 0, false);
                return;
            }
            _openButton.Label = Localization.GetText(DecodeString("", ""), 0, false);
        }

        /// <summary>
        /// When importing into the current brain, the user is first asked to confirm with the
        /// source file name and brain name; the confirm and cancel buttons are in opposite orders
        /// on Mac and other platforms.
        /// </summary>
        private void OnImportClicked(object sender, EventArgs e)
        {
            if (_importIntoCurrentBrain)
            {
                string cancelLabel = Localization.GetText(DecodeString("ôÈ°¿½·Î¤\u008F\u009B\u009Fag", "C?\u000F%ðó4\u0004$"), 0, false);
                string answer;
                if (PlatformInfo.IsMac)
                {
                    answer = App.UserInterface.AskQuestion(
                        Localization.GetText(DecodeString("Ú÷ÑÇÝÂù\u00ADª¾¶\u0087Éº\u009C\u0088hn", "¥\"QzbèÇÁÈ\u009E"), 0, false),
                        Localization.GetText(DecodeString("", "\u00A0±í\u0006ËR¸\u008Exc"), new[] { Path.GetFileName(_sourcePath), _brainView.Brain.Name }),
                        new[] { Localization.GetText(DecodeString("", ""), 0, false), cancelLabel });
                }
                else
                {
                    answer = App.UserInterface.AskQuestion(
                        Localization.GetText(DecodeString("JgawmRi]Z.&7y\n\u000C\u0018\u001F\u001F", ""), 0, false),
                        Localization.GetText(DecodeString("", "?(>I¦Ãa½øÉ\u0005\u0087"), new[] { Path.GetFileName(_sourcePath), _brainView.Brain.Name }),
                        new[] { cancelLabel, Localization.GetText(DecodeString("", "\u009F¹ÆÁ\u0007¼iVÅ!ªÌ"), 0, false) });
                }
                // A null answer, as from a dismissed question, is treated the same as choosing
                // cancel, and the dialog stays as it was.
                if (answer == null || answer == cancelLabel)
                {
                    return;
                }
            }

            // The import button and both radio buttons are disabled before work starts, so the
            // target cannot change while an import is running.
            _importButton.Sensitive = false;
            _newBrainRadio.Sensitive = false;
            _currentBrainRadio.Sensitive = false;
            ReportProgress(Localization.GetText(DecodeString("", "Bô¥Ú¥µÎC"), 0, false), 0);
            // Only the brain importer together with the current-brain target goes through the
            // thought-level path; every other combination uses the import service.
            if (_importIntoCurrentBrain && _selectedImporter is BrainImporter)
            {
                ImportIntoCurrentThought();
                return;
            }
            RunImport();
        }

        /// <summary>
        /// On a worker thread, imports under the brain view's active thought with a request tied to
        /// _operationId; errors are reported and the dialog stays open, while success continues on
        /// the application thread.
        /// </summary>
        private void ImportIntoCurrentThought()
        {
            TaskManager.EnableExceptionLogging(Task.Run(() =>
            {
                ImportPlan.Request request = _brainView.CreateImportRequest(_operationId, Guid.NewGuid());
                Result<ImportOutcome> result = _brainView.ImportIntoThought(_brainView.ActiveThought.Id, request, true, false);
                if (result.HasErrors())
                {
                    ReportProgress(Localization.GetText(DecodeString("", ""), 0, false), 0);
                    return;
                }
                // The mapping dialog is a modal UI and must be shown from the application thread.
                Application.ExecuteOnApplicationThread(() =>
                {
                    if (result.Item.RequiresMapping)
                    {
                        ImportMappingDialog mappingDialog = new ImportMappingDialog(result.Item);
                        mappingDialog.ShowModal(DesktopApp.MainWindow);
                        // A null Selection means the user left the mapping dialog without
                        // choosing, so no mapping is applied.
                        if (mappingDialog.Selection != null)
                        {
                            if (_brainView.ApplyImportMapping(result.Item.ImportId, mappingDialog.Selection, true).HasErrors())
                            {
                                ReportProgress(Localization.GetText(DecodeString("", "*§o)À|\u0093"), 0, false), 0);
                            }
                            else
                            {
                                ReportProgress(Localization.GetText(DecodeString("Éêþúî×\u0084ò×Ò¶¡±¯\u0087", ""), 0, false), 0);
                            }
                        }
                    }
                    else
                    {
                        ReportProgress(Localization.GetText(DecodeString("", "B¢dH!q]¶+\u0015\u0083"), 0, false), 0);
                    }
                    // Runs after every non-error branch, including a mapping failure or an
                    // abandoned mapping dialog, so the dialog closes in each of those cases.
                    Close();
                }, true);
            }, _importCancellation.Token));
        }

        /// <summary>
        /// On a worker thread, passes the preview's entities and settings to the import service,
        /// with ReportProgress as its progress callback; on error, the first message (or an empty
        /// string) is shown and the dialog stays open.
        /// </summary>
        private void RunImport()
        {
            TaskManager.EnableExceptionLogging(Task.Run(() =>
            {
                StorageKey? storageKey = null;
                // The storage key is taken from DesktopApp.ActiveBrainView rather than from
                // _brainView, and stays null for a new-brain import.
                if (_importIntoCurrentBrain)
                {
                    storageKey = DesktopApp.ActiveBrainView.Brain.StorageKey;
                }
                Result<List<ImportedEntity>> result = _importService.Import(
                    _operationId,
                    _preview.TargetBrainId,
                    _userId,
                    _brainsFolder,
                    storageKey,
                    _preview.Entities,
                    _selectedImporter.Format,
                    _preview.Settings,
                    _importCancellation.Token,
                    ReportProgress);
                if (result.HasErrors())
                {
                    ReportProgress(result.Errors.FirstOrDefault() ?? "", 0);
                    return;
                }
                ReportProgress(Localization.GetText(DecodeString("", "EF\u0019-VT"), 0, false), 0);
                // An import log is written only when at least one entity was imported; this
                // happens on the worker thread, before the UI callback.
                if (result.Item.Count > 0)
                {
                    WriteImportLog(result.Item, _sourcePath);
                }
                Application.Invoke(() =>
                {
                    // Values used after Close are copied into locals before the dialog is closed.
                    Guid targetBrainId = _preview.TargetBrainId;
                    Guid userId = _userId;
                    List<ImportedEntity> imported = result.Item;
                    Close();
                    // The result message is shown only for a non-empty import, but the dialog
                    // closes in either case.
                    if (imported.Count > 0)
                    {
                        App.UserInterface.ShowMessage(
                            Localization.GetText(DecodeString("ÑòÖÂÆÏ\u0086\u00A0±»±\u0082Â¶\u0088pfbdZ@XVY5-+\u0012(\u0016\u0002\u001C\u001EÉêþúî×", "þrYÍÉÑ¥"), 0, false),
                            Localization.GetText(DecodeString("èÅßÙÏ°\u008F»¸\u008C\u0088\u0089Û¹vy}kScKAY >4<\u001B\u0013\u001F\u001D\u0015åÀýçñ×Ø", "sCÈ\";z"), 1, new[] { imported.Count.ToString(DecodeString("\u0090Õ", "M\u00A0P\u00A08æ\u001C\u001A")) }));
                    }
                    // A current-brain import ends here, with no offer to open another brain.
                    if (_importIntoCurrentBrain)
                    {
                        return;
                    }
                    string openLabel = Localization.GetText(DecodeString("6\u000Eöýÿù°êÜÖÔ", "Mî\\Û\u0006¬ý"), 0, false);
                    string laterLabel = Localization.GetText(DecodeString(">öþå÷ñ\u0088îÕÕ¡¬¼", "ãèËãîb¸Ôß\u0084ûLfïú"), 0, false);
                    string answer = App.UserInterface.AskQuestion(
                        Localization.GetText(DecodeString("o@DT0=\u0014>?\t\u0003\u0014TÈåÿùïÐèÝÔ°««¡¹", "/?%\u0092É\u0006T"), 0, false),
                        Localization.GetText(DecodeString("ZwQG]By-*>6\u0007I*\u001A%ìÿÆùñÒùÛô²¬¾\u0095¬\u0084\u0085\u009D", "z+G&\\ÝÙ¼ÛTßæ¢s"), 0, false),
                        new[] { openLabel, laterLabel });
                    // Any answer other than the open label, including null, leaves the new brain
                    // closed.
                    if (answer != openLabel)
                    {
                        return;
                    }
                    // Looks the target brain up by id in a freshly fetched list; if it is not
                    // found, nothing is opened.
                    BrainInfo brain = App.Brains.GetBrains(userId, true, true, false).Find(candidate => candidate.Id == targetBrainId);
                    if (brain == null)
                    {
                        return;
                    }
                    // Shows the brain in the main window when it has content, opens it in the main
                    // window when it has none, and uses a separate brain window when there is no
                    // main window.
                    if (DesktopApp.MainWindow != null)
                    {
                        if (DesktopApp.ActiveContent != null)
                        {
                            DesktopApp.MainWindow.ShowBrain(brain);
                            return;
                        }
                        DesktopApp.MainWindow.OpenBrain(brain, null, userId, true);
                        return;
                    }
                    DesktopApp.OpenBrainWindow(brain, null, null);
                }, true);
            }, _importCancellation.Token));
        }

        /// <summary>
        /// Builds a plain-text record: a header with the entry assembly version and OS name and
        /// version, a UTC timestamp, the source path, a fixed line, and then one line per entity.
        /// </summary>
        private void WriteImportLog(List<ImportedEntity> entities, string sourcePath)
        {
            StringBuilder log = new StringBuilder();
            string osName = PlatformInfo.IsWindows ? DecodeString("ÌËÇÔØÉ¶", "\u0096\u0005Å:lZ-åÄ") : DecodeString("\u000C\t\u000C9.", "©âÓ\u0001]");
            // A null assembly version adds nothing to the header rather than throwing.
            log.Append(DecodeString("", "") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + DecodeString("Ì", "Æ\u0019à,\u0012cÂ%ÏF\u001B") + osName + DecodeString("\u000C\u001E\u001A", "\u001FáZÐ©\t\u008A") + SystemInformation.OperatingSystemVersion + Environment.NewLine);
            log.Append(DateTime.UtcNow.ToString(DecodeString("816/p)&_\u001Dä§ÆÝ¦ÎÇ\u008BËÌ", "")) + Environment.NewLine);
            log.Append(DecodeString("ôÊÍ©¿§û\u0086\u009C\u0082\u009E\u0090a-}vRFBC\u001E#><7A", "ðì¹\u001AH") + sourcePath + Environment.NewLine);
            log.Append(DecodeString("º\u009D\u0099$m}uLHY\\R$j>:5\u0003\u000E\0\u0008¢êÿâòÁ\u008CÝÕµè\u00AD³ý\u008D\u0085\u0081\u009Cs|jr=@^@P. n!4\u0006J\u0018\u0015\u000Féÿà»ÒÛßÔÛ¶¿ýúµ\u0080\u0086\u0085Ýhmj:CM\u000FRH!k&6@\u0006N\u0005\u000Eìèýýò\u0086ÄÚ\u009B¶¡µ÷\u00AD\u008A\u0099\u0081\u0099g)tvjD\u0002", "\u00030#\u0098H©vH±4") + Environment.NewLine);
            foreach (ImportedEntity entity in entities)
            {
                string typeName, id;
                string name = "";
                // Only Thought and ThoughtType supply a name; other entity types, and empty names,
                // get the shorter id-and-type line.
                if (entity is Thought thought)
                {
                    name = thought.Name;
                }
                else if (entity is ThoughtType thoughtType)
                {
                    name = thoughtType.Name;
                }
                typeName = entity.GetType().Name;
                id = entity.Id.ToString();
                string line;
                if (string.IsNullOrEmpty(name))
                {
                    line = id + DecodeString("\u009F\u009A", "") + typeName;
                }
                else
                {
                    line = id + DecodeString("®©", "\u0010¼ÛÙ\nRk") + typeName + DecodeString("\u0011di", "Cm\n\u0082") + name + DecodeString("4", "Lºj¤ÚúY\u000EïïÙF");
                }
                log.Append(line + Environment.NewLine);
            }
            // CreateDirectory does nothing if the folder already exists; the file name is
            // formatted from the current UTC time, and WriteAllText replaces any file with the
            // same name.
            string logDirectory = App.Logs.GetLogDirectory();
            Directory.CreateDirectory(logDirectory);
            File.WriteAllText(Path.Combine(logDirectory, string.Format(DecodeString("ROY_EJ\0>!5\u0013\u001B0\rM¾òëàÙ\u008Aãø\u0091§®\u008E\u0090\u0097Ë\u0080\u0099Öpyl6sIJ", "l\u0016ÈÏ®þ¨V÷ì"), DateTime.UtcNow)), log.ToString());
        }

        /// <summary>
        /// Assumes a row is selected; the Open button is enabled only then, and the double-click
        /// path checks that first. The selected importer changes even if the picker is later
        /// cancelled.
        /// </summary>
        private void OnOpenClicked(object sender, EventArgs e)
        {
            _selectedImporter = _importers[_importerList.SelectedRow];
            List<string> patterns = new List<string>();
            foreach (string extension in _selectedImporter.Extensions)
            {
                // On Mac the raw extension is used as the pattern; on other platforms a decoded
                // prefix is added in front of each extension.
                string pattern = PlatformInfo.IsMac ? extension : DecodeString("rq", "lØ\u0004\u000FZ/") + extension;
                patterns.Add(pattern);
            }
            // The path is cleared before the picker opens, so cancelling leaves it empty and a
            // later radio change does not start an analysis.
            _sourcePath = "";
            if (_selectedImporter is FolderImporter)
            {
                SelectFolderDialog folderDialog = new SelectFolderDialog(Localization.GetText(DecodeString("", ""), 0, false));
                folderDialog.Multiselect = false;
                if (!folderDialog.Run(DesktopApp.MainWindow))
                {
                    return;
                }
                _sourcePath = folderDialog.Folder;
            }
            else
            {
                OpenFileDialog fileDialog = new OpenFileDialog(Localization.GetText(DecodeString("", ""), 0, false));
                fileDialog.Filters.Add(new FileDialogFilter(DecodeString("äßÕÒ¬º", "\u00802Ä/"), patterns.ToArray()));
                // The single filter is made active so that the picker opens already restricted to
                // this importer's extensions.
                fileDialog.ActiveFilter = fileDialog.Filters[0];
                fileDialog.Multiselect = false;
                if (!fileDialog.Run(DesktopApp.MainWindow))
                {
                    return;
                }
                _sourcePath = fileDialog.FileName;
            }
            _sourceEntry.Text = Path.GetFileName(_sourcePath);
            AnalyzeSource();
        }

        /// <summary>
        /// The UI-thread part switches to the Analyzing layout, disables Import and finishes any
        /// earlier notification, which also resets the operation id. The preview itself is then
        /// built on a worker thread.
        /// </summary>
        private void AnalyzeSource()
        {
            _state = DialogState.Analyzing;
            UpdateControls();
            _importButton.Sensitive = false;
            CloseProgressNotification();
            TaskManager.EnableExceptionLogging(Task.Run(() =>
            {
                try
                {
                    Guid thoughtId;
                    // The current-brain target needs both the active brain and its active thought;
                    // a new-brain target passes Guid.Empty for both.
                    if (_importIntoCurrentBrain)
                    {
                        _targetBrainId = DesktopApp.ActiveBrainView.Brain.Id;
                        thoughtId = DesktopApp.ActiveBrainView.ActiveThought.Id;
                    }
                    else
                    {
                        _targetBrainId = Guid.Empty;
                        thoughtId = Guid.Empty;
                    }
                    // The id and notification are created before the preview, so progress messages
                    // from the preview service are posted, all with progress value -1.
                    _operationId = Guid.NewGuid();
                    _notification = ProgressNotification.Create("", ProgressNotification.NotificationState.Active, NotificationLevel.Info);
                    _notification.OperationId = _operationId;
                    _preview = App.Services.Get<IImportPreviewService>().CreatePreview(
                        _selectedImporter,
                        _sourcePath,
                        _operationId,
                        _userId,
                        _importIntoCurrentBrain,
                        _targetBrainId,
                        thoughtId,
                        _previewCancellation.Token,
                        message => ReportProgress(message, -1));
                    ReportProgress(_preview.Summary, -1);
                }
                catch (Exception ex)
                {
                    _logger.Exception(LogMessage.Format(string.Concat(DecodeString("ÎÌÌÈÇÛ¦¸¶¾Á\u008E\u008E\u009F\u0091p~v:E]]_S#k;4\u0010\u0008\u001C\u0001\\àåÿîúÔÞÝÔ¬óð", "£õ\u001Dä*à\u0019"), $"{ex}")), 375);
                    ReportProgress(Localization.GetText(DecodeString("", "\nÒê\u009B\u00A0E\u009F]è6ò"), 0, false) + Environment.NewLine + ex.Message, -1);
                }
                // ReadyToImport requires a non-null preview whose CanImport is true; every other
                // outcome becomes Failed.
                _state = _preview?.CanImport ?? false ? DialogState.ReadyToImport : DialogState.Failed;
                Application.Invoke(() =>
                {
                    // Sensitivity is restored in both outcomes; UpdateControls then hides the
                    // button in the Failed state.
                    _importButton.Sensitive = true;
                    UpdateControls();
                }, true);
            }, _previewCancellation.Token));
        }

        /// <summary>
        /// Cancelling both sources stops tasks that observe the tokens, and Task.Run does not start
        /// a delegate whose token is already cancelled. The notification is finished and the help
        /// view is disposed before the base class runs.
        /// </summary>
        protected override void OnClosed()
        {
            _previewCancellation.Cancel();
            _importCancellation.Cancel();
            CloseProgressNotification();
            _helpView.Dispose();
            base.OnClosed();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Marks the current notification as finished, posts it once more, and drops the reference;
        /// with no notification, the call only resets the operation id.
        /// </summary>
        private void CloseProgressNotification()
        {
            _operationId = Guid.Empty;
            if (_notification != null)
            {
                _notification.State = ProgressNotification.NotificationState.Finished;
                App.UserInterface.PostNotification(_notification);
                _notification = null;
            }
        }

        /// <summary>
        /// Called from worker threads and from the UI, this changes and re-posts the same
        /// notification object each time instead of creating a new one.
        /// </summary>
        private void ReportProgress(string message, int progress)
        {
            if (_notification == null)
            {
                return;
            }
            _notification.Message = message;
            _notification.Progress = progress;
            App.UserInterface.PostNotification(_notification);
        }

        /// <summary>
        /// Builds the target choice, the importer list, the source field, the progress and help
        /// panes, and the buttons, and wires their handlers; it must run before UpdateControls.
        /// </summary>
        private void BuildLayout()
        {
            Title = Localization.GetText(DecodeText("TI[]K4\u0003'40\u000C\r_,\u0016òáñ", "\u009FÛSN\u000B±¬ã\u0004"), 0, false);
            Width = 550;
            Padding = 0;
            VBox root = new VBox();
            Content = root;

            VBox targetOptions = new VBox();
            targetOptions.Margin = 15;
            targetOptions.MarginBottom = 0;
            root.PackStart(targetOptions);

            _newBrainRadio = new StyledRadioButton(Localization.GetText(DecodeText("", "íoûó·\u009A¡^"), 0, false));
            string currentBrainLabel = Localization.GetText(DecodeText("?\u0010ôäàíäÎÏÙÓ¤ä\u0090¼»²\u0082¶\u0089bc\u007FVpd_UR,", "+ÀBH_\u0001ôÀØO¦ÎÐ;"), 0, false);
            // The current-brain option is usable only when the brain view, its brain and its
            // active thought all exist and the edition is Pro.
            bool canUseCurrentBrain = _brainView != null && _brainView.Brain != null && _brainView.ActiveThought != null && App.IsProEdition;
            if (canUseCurrentBrain)
            {
                currentBrainLabel = Localization.GetText(DecodeText("", "Äkz$\u009CÂxNËt"), new[] { _brainView.Brain.Name, _brainView.ActiveThought.Name });
            }
            // In a non-Pro edition the label keeps its generic text and gets an extra localised
            // suffix, and the option stays disabled.
            if (!App.IsProEdition)
            {
                currentBrainLabel = currentBrainLabel + DecodeText("ø", "\u001DÈýô_jó¶\u001C\u0018\\\tu#") + Localization.GetText(DecodeText("N}sxaO[M)( {\u0013\r\u0006\u00081\u0011ÒåñÙÐÈÙÙî·£", ""), 0, false);
            }
            _newBrainRadio.Active = true;
            _currentBrainRadio = new StyledRadioButton(currentBrainLabel) { WidthRequest = 500 };
            _currentBrainRadio.Sensitive = canUseCurrentBrain;
            _currentBrainRadio.Active = false;
            _currentBrainRadio.Group = _newBrainRadio.Group;
            targetOptions.PackStart(_newBrainRadio);
            targetOptions.PackStart(_currentBrainRadio);
            // Any change of target finishes the old notification and, once a source is chosen,
            // runs the analysis again for the new target.
            _newBrainRadio.Group.ActiveRadioButtonChanged += (sender, e) =>
            {
                CloseProgressNotification();
                _importIntoCurrentBrain = _newBrainRadio.Group.ActiveRadioButton == _currentBrainRadio;
                if (_sourcePath != "")
                {
                    AnalyzeSource();
                }
            };

            HBox columns = new HBox();
            root.PackStart(columns);
            VBox leftColumn = new VBox();
            // Each column asks for half of the 550 dialog width, that is 275.
            leftColumn.WidthRequest = Width / 2;
            leftColumn.Margin = 15;
            columns.PackStart(leftColumn);
            VBox rightColumn = new VBox();
            rightColumn.WidthRequest = Width / 2;
            rightColumn.Margin = 15;
            rightColumn.MarginLeft = 0;
            columns.PackStart(rightColumn);

            _importerList = new StyledListBox();
            _importerList.HeightRequest = 220;
            for (int i = 0; i < _importers.Count; i++)
            {
                // Importers with extensions get a decoded bracketing around the joined list;
                // importers with no extensions get an empty suffix.
                string extensions = _importers[i].Extensions.Length != 0
                    ? DecodeText(",%", "\u0081\r=8Tò") + string.Join(DecodeText("\u0086\u0091", "ã\u007FñU\u00ADl\tºÚT"), _importers[i].Extensions) + DecodeText("ï", "")
                    : "";
                string entry = _importers[i].Name + DecodeText("8", "") + extensions;
                _importerList.Items.Add(entry);
            }
            leftColumn.PackStart(_importerList, true);
            _importerList.SelectionChanged += OnImporterSelectionChanged;
            // While the list is disabled, presses are ignored and _lastClickTime is not updated.
            _importerList.ButtonPressed += (sender, e) =>
            {
                if (!_importerList.Sensitive)
                {
                    return;
                }
                // The && binds tighter than ||, so either a reported double press or a second
                // press within 0.5 s opens; with presses at 0 s and 0.3 s the second opens, and
                // because the time is updated on every press, a third at 0.6 s also counts.
                if (e.MultiplePress == 2 || _lastClickTime.HasValue && DateTime.Now - _lastClickTime.Value < TimeSpan.FromSeconds(0.5))
                {
                    if (_openButton.Sensitive)
                    {
                        OnOpenClicked(null, null);
                    }
                    e.Handled = true;
                }
                _lastClickTime = DateTime.Now;
            };

            _sourceBox = new HBox();
            rightColumn.PackStart(_sourceBox);
            StyledLabel sourceLabel = new StyledLabel(Localization.GetText(DecodeText("$\u0019\u000BíûäÓ÷ÄÀÜÝï\u009B\u00A0£¯\u0087\u008E", "è<aæ,é\r\u0089\u0011ôö"), 0, false));
            _sourceBox.PackStart(sourceLabel);
            _sourceEntry = new StyledTextEntry();
            _sourceEntry.PlaceholderText = DecodeText("r,j713\u0003M\u0007\u001EîìóãûÁ", "");
            if (PlatformInfo.IsMac)
            {
                _sourceEntry.MarginTop = 5;
                _sourceEntry.MarginBottom = 7;
            }
            // The entry only shows the chosen file name; the full path is kept in _sourcePath.
            _sourceEntry.ReadOnly = true;
            _sourceBox.PackStart(_sourceEntry, true);

            _notificationView = new NotificationsView(_userId, _brainView, false, false, 8, null);
            _notificationView.HeightRequest = 178;
            _notificationView.WidthRequest = 225;
            rightColumn.PackStart(_notificationView, true, false);

            HBox buttons = new HBox { MarginRight = 15, MarginBottom = 15 };
            root.PackStart(buttons);
            _cancelButton = new StyledButton(Localization.GetText(DecodeText("ÔèÐßÝ×î\u0084¯»¿\u0086\u0086", ""), 0, false));
            _importButton = new StyledButton(Localization.GetText(DecodeText("`]GQ78\u00173\0\u0004\0\u0011SÍæâöÒÓìÀÈ·¥¿", "I\nÎ\u0007\u001B\u00A0\u0007È"), 0, false));
            _openButton = new StyledButton(Localization.GetText(DecodeText("nCES1>\u00151>\n\u0002\u0013UÑìüòýÑêÜÖ¥\u00AD½", "C\u0019æãçü\u0088\u00AD"), 0, false));
            ThemedDialog.MatchButtonWidths(new Widget[] { _cancelButton, _importButton, _openButton });
            // The Mac and non-Mac layouts pack the three buttons in reverse order of each other.
            if (PlatformInfo.IsMac)
            {
                buttons.PackEnd(_importButton);
                buttons.PackEnd(_openButton);
                buttons.PackEnd(_cancelButton);
            }
            else
            {
                buttons.PackEnd(_cancelButton);
                buttons.PackEnd(_openButton);
                buttons.PackEnd(_importButton);
            }
            _cancelButton.Clicked += OnCancelClicked;
            _importButton.Clicked += OnImportClicked;
            _openButton.Clicked += OnOpenClicked;
            // Import stays hidden until UpdateControls shows it in the Analyzing or ReadyToImport
            // state.
            _importButton.Visible = false;

            // The help pane is a read-only viewer at 90 percent zoom on the editor background
            // colour, and it receives the Markdown sections chosen in OnImporterSelectionChanged.
            Widget helpWidget = App.Views.CreateIxlerioView(Ixlerio.IxlerioMode.Viewer, true, out _helpView);
            EditorTheme.Apply(_helpView.Editor);
            _helpView.Editor.SetPadding(5, 5, 5, 5);
            _helpView.Editor.SetReadOnly();
            _helpView.Editor.ZoomPercent = 90;
            helpWidget.HeightRequest = 270;
            helpWidget.Margin = 1;
            _helpBox = new HBox { BackgroundColor = ThemeColors.EditorBackground };
            _helpBox.PackStart(helpWidget, true);
            rightColumn.PackStart(_helpBox);

            // Done last, after the help view and the buttons exist, because the selection handler
            // uses them.
            _importerList.SelectRow(0);
        }

        /// <summary>
        /// Must run on the UI thread. Only the constructor sets SelectImporter, so once a source
        /// has been chosen, the list stays disabled and Open stays hidden.
        /// </summary>
        private void UpdateControls()
        {
            switch (_state)
            {
                case DialogState.SelectImporter:
                    _importButton.Visible = false;
                    _openButton.Visible = true;
                    _notificationView.Visible = false;
                    _helpBox.Visible = true;
                    _sourceBox.Visible = false;
                    _importerList.Sensitive = true;
                    return;
                // Analyzing and ReadyToImport show the same controls, so only the import button's
                // sensitivity tells them apart during analysis.
                case DialogState.Analyzing:
                    _importButton.Visible = true;
                    _openButton.Visible = false;
                    _notificationView.Visible = true;
                    _helpBox.Visible = false;
                    _sourceBox.Visible = true;
                    _importerList.Sensitive = false;
                    return;
                case DialogState.ReadyToImport:
                    _importButton.Visible = true;
                    _openButton.Visible = false;
                    _notificationView.Visible = true;
                    _helpBox.Visible = false;
                    _sourceBox.Visible = true;
                    _importerList.Sensitive = false;
                    return;
                // Importing and Failed show the progress pane and the source without any action
                // button, so Cancel is the only way out.
                case DialogState.Importing:
                    _importButton.Visible = false;
                    _openButton.Visible = false;
                    _notificationView.Visible = true;
                    _helpBox.Visible = false;
                    _sourceBox.Visible = true;
                    _importerList.Sensitive = false;
                    return;
                case DialogState.Failed:
                    _importButton.Visible = false;
                    _openButton.Visible = false;
                    _notificationView.Visible = true;
                    _helpBox.Visible = false;
                    _sourceBox.Visible = true;
                    _importerList.Sensitive = false;
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Applies the same per-character XOR as DecodeString, with the seed taken from the first
        /// four key characters and a mask of (seed + 7·i) mod 255.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
