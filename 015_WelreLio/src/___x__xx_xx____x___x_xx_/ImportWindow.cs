/*
 * Runs a window that imports a chosen file or folder into a brain. The user picks an importer from
 * a list and a path; the code analyzes the path into a plan and then runs the import. Analysis and
 * import run on background tasks tied to two cancellation sources, which closing the window
 * cancels. Results return to the UI thread through Application.Invoke or
 * ExecuteOnApplicationThread. The _state field, applied by UpdateState, decides which buttons and
 * panels show, and a progress task created for each analysis carries status text until
 * ClearProgress ends it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio.__x_x__x__x_____xx_____;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio.___x___________xx_x_xx;
using Xwt;
using Importers = WelreLio._xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___._______xxx__xxx_xxx_xx_;
using Model = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using Logging = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class ImportWindow : __x_xxx__x_x__x____x_
    {
        /// <summary>
        /// Window phases read by UpdateState. Analyze moves to Analyzing and then to ReadyToImport
        /// or CannotImport, depending on the plan it gets; the constructor starts in
        /// SelectImporter.
        /// </summary>
        private enum ImportState
        {
            SelectImporter,
            Analyzing,
            ReadyToImport,
            Importing,
            CannotImport
        }

        /// <summary>
        /// Class-wide logger; Analyze writes to it when building a plan throws.
        /// </summary>
        private static readonly Logging.ILogger
            Log =
            Logging._xx___x_xx__x___x_x_x_x.GetLogger(Decode("", "wV\u0086t"));

        /// <summary>
        /// Result of the latest analysis. RunImport reads the target brain id and other inputs for
        /// the import service from it, and Analyze reads its readiness flag to pick the next state;
        /// it stays null until an analysis succeeds.
        /// </summary>
        private Importers.___xx__x_x_x__xxxxxxx__ _importPlan;

        /// <summary>
        /// Importer instances whose order matches the rows of _importerList, so a selected row
        /// index maps straight to an entry here.
        /// </summary>
        private readonly List<Importers._x_xxx______xxx___> _importers;

        private Importers._x_xxx______xxx___ _selectedImporter;
        /// <summary>
        /// True when the current-brain radio button is active. It changes the targets Analyze
        /// passes, adds a confirmation step in OnImportClicked and skips the open-brain prompt
        /// after RunImport.
        /// </summary>
        private bool _importIntoCurrentBrain;
        /// <summary>
        /// Progress entry for the current analysis and import; ReportProgress writes to it and
        /// ClearProgress ends it and sets it back to null.
        /// </summary>
        private ____xxxxxxxxx_x_xx___xxx _progressTask;
        private _xx__xxx____x_xxxxx_x_x_ _importService;

        private string _helpText;

        private _x_____xxx_x___xx_x_xxxx _host;

        /// <summary>
        /// Token source for analysis tasks; OnClosed cancels it.
        /// </summary>
        private CancellationTokenSource _analysisCancellation;
        /// <summary>
        /// Token source shared by RunImport and RunLinkedImport; OnClosed cancels it.
        /// </summary>
        private CancellationTokenSource _importCancellation;
        private ImportState _state;

        /// <summary>
        /// Id of the current analysis and import run; Analyze sets a new one and ClearProgress
        /// resets it to Guid.Empty.
        /// </summary>
        private Guid _importId;
        private readonly Guid _brainId;
        private readonly string _brainName;
        private Guid _targetBrainId;
        private TextEntry _pathEntry;
        private ListBox _importerList;
        private Button _selectButton;
        private Button _importButton;
        private Button _closeButton;
        private IIxlerioWrapperView _helpView;
        private HBox _helpContainer;
        private RadioButton _newBrainRadio;
        private RadioButton _currentBrainRadio;
        private _x___xxxx___xx__x_xx_xxx._x_______xxx_x_xxxxx___x _progressView;
        private HBox _pathBox;
        /// <summary>
        /// Time of the last press on the importer list, used to treat two presses within half a
        /// second as a double click.
        /// </summary>
        private DateTime? _lastClick;
        /// <summary>
        /// Selected file or folder path; the empty string means nothing is chosen, which the
        /// radio-group handler checks before re-analyzing.
        /// </summary>
        private string _path = "";

        public ImportWindow(_x_____xxx_x___xx_x_xxxx host)
        {
            // The host is stored before the importer list is built because one importer's
            // constructor takes it.
            _host = host;

            _importers = new List<Importers._x_xxx______xxx___>
            {
                new Importers._x_x_xxxx___x__xx_x_xx_(),
                new Importers.__xx__x____x__xxx_xxxx(_host,
                    true),
                new Importers._xxx_xxx_xxxx_x__xx__xx_(),
                new Importers.___xxx_xxxxxx__x_x_xxxx(),
                new Importers._x____x___x__x__xx_xx_x(),
                new Importers._x__xxx_xx_x_xx__x_xx_(),
                new Importers.____xxxx_x_xx_xx__xxxx_()
            };
            // The source brain id and its looked-up name are read once here and passed unchanged
            // to every later analysis and import.
            _brainId = _xxxxxxxx_xx__x___xx_x__.__xxx__xx_x_xx__xxxx__x_;
            _brainName = _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx.___xx_xx_x__x__xx_x_x__(_brainId);

            _importIntoCurrentBrain = false;

            this._importService = _xxxxxxxx_xx__x___xx_x__.___xxx_____x_x___x_xxxxx.__xxx_xx_xx_x_xxxxx__xxx<_xx__xxx____x_xxxxx_x_x_>();

            // Both token sources are created up front, so OnClosed can cancel them even if no task
            // ever ran.
            _analysisCancellation = new CancellationTokenSource();
            _importCancellation = new CancellationTokenSource();

            // Loads the help text for all importers from an embedded resource;
            // OnImporterSelectionChanged later cuts one section out of it for each importer.
            using (var stream =
                   Assembly.GetAssembly(typeof(ImportWindow))
                       .GetManifestResourceStream(Decode("pCW{2&';r'\u000F\u0002\u0013\u000BéýºÒÏÙßÅÊ\u008D©¿ªµ\u008D\u0097\u0082¢`b>Or\u0006[NI", "\u001B\u0008ó\r\u0098r"))!)
            using (var reader = new StreamReader(stream))
                this._helpText = reader.ReadToEnd();

            // The initial state is set before BuildLayout, and UpdateState runs after it, because
            // UpdateState touches the widgets BuildLayout creates.
            this._state = ImportState.SelectImporter;

            BuildLayout();
            UpdateState();
        }

        /// <summary>
        /// Entry point for importing a known path without using the list. It forces a new instance
        /// of the same type as the first importer and analyzes at once, skipping the selection
        /// step.
        /// </summary>
        public void ImportFile(string path)
        {
            this._path = path;
            _pathEntry.Text = Path.GetFileName(this._path);

            this._selectedImporter = new Importers._x_x_xxxx___x__xx_x_xx_();
            this.Analyze();
        }

        /// <summary>
        /// Cancels any running analysis or import and ends the progress entry before the window
        /// goes away, so background work stops reporting into it.
        /// </summary>
        protected override void OnClosed()
        {
            _analysisCancellation.Cancel();
            _importCancellation.Cancel();
            this.ClearProgress();
            
            this._helpView.___x__xxx__x__x__x_x_xx();

            base.OnClosed();
        }

        /// <summary>
        /// Enables the select button only when a row is chosen, shows that importer's help section,
        /// and sets the button label to match how OnSelectClicked will ask for a path.
        /// </summary>
        private void OnImporterSelectionChanged(object sender, EventArgs args)
        {
            _selectButton.Sensitive = this._importerList.SelectedRow != -1;

            if (_importerList.SelectedRow != -1)
            {
                // The help section starts where a marker, the importer's name and a second marker
                // appear together; if no match is found, the help view keeps its previous text.
                var index = this._helpText.IndexOf(Decode(" ;", "ÊüIø") +
                    _importers[this._importerList.SelectedRow].____xx__xx____x_x__x__x + Decode("I@", "²\u0001Âìª\u000C9±"), StringComparison.Ordinal);
                if (index != -1)
                {
                    var section = _helpText.Substring(index);
                    // The section runs up to the next end marker; if none follows, it keeps
                    // everything to the end of the help text.
                    if (section.IndexOf(Decode("xa^G", "Ô2êcC8ö\u009A"), StringComparison.Ordinal) != -1)
                    {
                        section = section.Substring(0, section.IndexOf(Decode("\u007Fd]J", ""), StringComparison.Ordinal));
                    }

                    section = section.TrimEnd('\n');
                    this._helpView._x___x_x_x__xxxxx__xx__x.___xxx__xx_xx_x__xx_xx.____x__xx________x_x_x_x(
                        this._helpView._x___x_x_x__xxxxx__xx__x.___xxx__xx_xx_x__xx_xx._x_x_xx____x_xxx_xx_x__,
                        section);
                }

                // For this importer type, OnSelectClicked shows a folder dialog instead of a file
                // dialog, so the button gets a different label.
                if (_importers[this._importerList.SelectedRow] is Importers._xxx_xxx_xxxx_x__xx__xx_)
                {
                    this._selectButton.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "Ó\u0008BÄê¨\u00897aDJ"), 0, false);
                    return;
                }

                this._selectButton.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("5îúþêëâÄÕ×\u00AD®þ\u0084»\u0089\u0089\u0090\u008ED`|r", "×ïkIòù:ù£N"), 0, false);
            }
        }

        /// <summary>
        /// Starts the import. When the target is the current brain, the user must confirm first; a
        /// closed dialog (null) or the cancel answer stops here with nothing changed.
        /// </summary>
        private void OnImportClicked(object sender, EventArgs args)
        {
            if (_importIntoCurrentBrain)
            {
                var cancel = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("+\u0005\u0003\nêâ½ÙÀÆÌÓÑ", ""), 0, false);
                string answer;
                // The same confirmation is shown on both platforms, but macOS lists the confirm
                // button before cancel, while other platforms put cancel first.
                if (WelreLio.Core.ClientInfo.IsMacOs)
                    answer = _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx_xx__x_x_xx_x_x___x_x(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false),
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("XuoI_@\u007F+(<89K;\u0012\u0008ïááñÔÉÛÝË´®\u00A0²\u0088\u008C¯\u0089\u0091ssg{{aXPQQ", "i¯g\u0090¾ß\u008B/§_"),
                            new[] { Path.GetFileName(this._path), this._host._x__x_x__x___x_______x_x._x___x_x_xxxxx__xx__xx_ }),
                        new[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÔÉÛÝË´\u0083§´°\u008C\u008Dß±mwagha_ELP(", ""), 0, false), cancel });
                else
                    answer = _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx_xx__x_x_xx_x_x___x_x(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("GxlLXE|V'!;<L=\u0019\u0003\u0012à", "zÀ±!]2¼"), 0, false),
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""),
                            new[] { Path.GetFileName(this._path), this._host._x__x_x__x___x_______x_x._x___x_x_xxxxx__xx__xx_ }),
                        new[] { cancel, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("qR6\"&/&\0\u0011\u001B\u0011â¢Ú÷ÑÇÝÂÿ±¿¦¶\u008E", ",\u0007\u0091s)h"), 0, false) });

                if (answer == null || answer == cancel)
                    return;
            }

            // Target controls are disabled before the background work starts, so the radio handler
            // cannot clear progress or re-analyze during the import.
            this._importButton.Sensitive = false;
            this._newBrainRadio.Sensitive = false;
            this._currentBrainRadio.Sensitive = false;
            this.ReportProgress(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¦\u009B\u008Dj~g^HICYZj\u0018&8\u0012\u0013\u0007\u001B\u001BÊçá÷íÒ", ""), 0, false), 0);

            // This importer type, when going into the current brain, uses a linking path through
            // the host instead of the import service.
            if (_importIntoCurrentBrain && _selectedImporter is Importers.__xx__x____x__xxx_xxxx)
            {
                RunLinkedImport();
                return;
            }

            RunImport();
        }

        /// <summary>
        /// Builds a link from the current import id through the host and attaches it under the
        /// host's current thought on a background task. On failure it only reports and leaves the
        /// window open; on success it may show a dialog whose answer is applied through the host,
        /// then closes the window on the UI thread.
        /// </summary>
        private void RunLinkedImport()
        {
            WelreLio._x_______xxx_xxx__x_x_._x_x___x__xxx_xxx_x__x.EnableExceptionLogging(Task.Run(() =>
            {
                var link = this._host._xxxxxx___x_x____xx_xxxx(this._importId, Guid.NewGuid());
                var result = this._host.__xx__x_x_xx__x____(this._host._____x_xx_xxxxx__xx___x_.Id, link, true, false);

                if (result.____xxxx__xxxxxx_x_xxxx())
                {
                    this.ReportProgress(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("§\u0098\u008Ckyf7pF]AY\u000C:4*>\u0012\u0004\u001B\u0015ÄèùûûÁ", "]ñ\u0006\u00999±Ô\rüÕ"), 0, false), 0);
                    return;
                }

                Application.ExecuteOnApplicationThread(() =>
                {
                    // The dialog is shown only when the result item's flag is set; a null answer
                    // from the dialog skips the follow-up host call and any report.
                    if (result.Item.____xx_xx__x____x_x__x_x)
                    {
                        var dialog = new _xxx____xx_x_xx__xxx_xxx(result.Item);
                        dialog.___xxxx_x____xxx____x___(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_);

                        if (dialog._xx_x__xxx__x_x___xxxx__ != null)
                        {
                            if (this._host._x____xxxxx_x_x_xxx(result.Item._x_xx_x__xxx_x_xx___xx__, dialog._xx_x__xxx__x_x___xxxx__, true).____xxxx__xxxxxx_x_xxxx())
                            {
                                this.ReportProgress(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÑòÖÂÆÏì\u009C¾²¦\u0095\u0089\u0090\u008EgmVvwIYA_", "Ãâ\u0013Þb\u000C"), 0, false), 0);
                            }
                            else
                            {
                                this.ReportProgress(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¿\u0090ucan\u000Fk@[M(.&<", "Ây\u0014¦Ã\u0089b"), 0, false), 0);
                            }
                        }
                    }
                    else
                    {
                        this.ReportProgress(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("·k}{iV\u0007sXS5 6.\u0004", ""), 0, false), 0);
                    }

                    // Close runs in every branch of the UI-thread block, after the last progress
                    // report.
                    Close();
                }, true);
            }, this._importCancellation.Token));
        }

        /// <summary>
        /// Runs the planned import on a background task using the plan, the selected importer and
        /// the import id from the last analysis. On failure it reports the first error and keeps
        /// the window open. On success it logs the imported items, closes the window, shows the
        /// item count and, for a new brain, offers to open it.
        /// </summary>
        private void RunImport()
        {
            WelreLio._x_______xxx_xxx__x_x_._x_x___x__xxx_xxx_x__x.EnableExceptionLogging(Task.Run(() =>
            {
                // A null target key tells the import service to use the plan's own brain; a key is
                // set only for current-brain imports.
                _x_x_x_____xxxxxxxxx__xx? targetKey = null;
                if (_importIntoCurrentBrain)
                {
                    targetKey = __x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx._x__x_x__x___x_______x_x._xxxxx_x___xxx_xx__xxxx_;
                }

                var result =
                    this._importService._xxx_x__x_x_x____x__x_x_(this._importId,
                     this._importPlan.__xxxx_xx_x_x_xxxxx, this._brainId,
                     this._brainName, targetKey,
                     this._importPlan._x_x__xx_x___x__xxxxxx_x,
                     this._selectedImporter.__x___x_xxxxxxx__x_x__x, this._importPlan._x_x_x__xxx___xxx_____xx,
                     new CancellationToken?(this._importCancellation.Token), ReportProgress);

                // Only the first error message is shown; an empty error list reports an empty
                // string.
                if (result.____xxxx__xxxxxx_x_xxxx())
                {
                    this.ReportProgress(result.Errors.FirstOrDefault() ?? "", 0);
                    return;
                }

                this.ReportProgress(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("0í÷áçè\u008DéÞÕÏª¨\u00A0¾", ""), 0, false), 0);
                // A log file is written only when at least one item was imported.
                if (result.Item.Count > 0)
                {
                    this.WriteImportLog(result.Item, this._path);
                }

                Application.Invoke(() =>
                {
                    // Plan and brain values are copied into locals before Close runs, and the code
                    // below uses only these copies.
                    var importedBrainId = this._importPlan.__xxxx_xx_x_x_xxxxx;
                    var brainId = this._brainId;
                    var items = result.Item;
                    Close();

                    if (items.Count > 0)
                    {
                        _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx.___xx_x_xxx_____xxx____x(
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("{T0(<!\u0018\n\u000B\u001D\u0017\u0018¨ÈæéÍÛÃóÛ±©°®\u0084\u008C«\u0083\u008FlbtSLX@DI", "Å\u0092_z\u0099@q"), 0, false),
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "qæ^¹ÃO\n|"), 1,
                                new[] { items.Count.ToString(Decode("4±", "\r'ìYP\u0090ùÊGI")) }));
                    }

                    // The open-brain prompt applies only to imports into a new brain; the new
                    // brain is found by matching its id against the plan's brain id.
                    if (!this._importIntoCurrentBrain)
                    {
                        var open = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false);

                        var notNow = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u00022:!3\rD2\u0019\u0011åèø", "½µìßk\\¿f\u0008Þ\u009B"), 0, false);

                        if (_xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx_xx__x_x_xx_x_x___x_x(
                                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("´h||hUlFWQ+,|\u0010\r\u0017\u0001\u0007\u0008ÀåüèóÃÙÑ", "\u0015më\u008FWöþYªH"), 0, false),
                                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Éêþúî×îØÙÓ©ªú\u009F\u008D°\u009F\u0082©gc`OMf@RP\u0007>23\u000F", ""), 0, false),
                                new[] { open, notNow }) == open)
                        {
                            var brain = _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx._x_x__x___xxxx__x_x__xx(brainId, true, true, false)
                                .Find(candidate => candidate.__xx_x_xxxx_x_xxx_x_x__x == importedBrainId);

                            // If no brain in the list has the imported id, the prompt's answer has
                            // no effect.
                            if (brain != null)
                            {
                                // The way the brain opens depends on which of the two static
                                // members is non-null; only one of the three calls runs.
                                if (__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_ != null)
                                {
                                    if (__x__xxx______x_x_x_____._x____xx_xxx_x_____xxx_x != null)
                                    {
                                        __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_.______xxx__x_x_____xx_xx(brain);
                                        return;
                                    }

                                    __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._xx__xx____x__xx_x_xx_(brain, null, brainId, true);
                                    return;
                                }

                                __x__xxx______x_x_x_____._____x___xxxxxx__xxx__(brain, null, null);
                            }
                        }
                    }
                }, true);
            }, this._importCancellation.Token));
        }

        /// <summary>
        /// Writes a text log of imported items into a folder it creates if missing. The header has
        /// the entry assembly version, a platform suffix, a static value, the UTC time, the source
        /// path and fixed text, followed by one line per item.
        /// </summary>
        private void WriteImportLog(List<Model._xxx___x____x_> items, string path)
        {
            var log = new StringBuilder();
            // The suffix differs between Windows and other platforms.
            var suffix = WelreLio.Core.ClientInfo.IsWindows ? Decode("-èæëùê×", "¹\u008CPã$ö") : Decode("vCJ\u007Fd", "\u0097üí\u0098X");

            // Version is nullable here, so a missing version adds nothing to the line instead of
            // throwing.
            log.Append(Decode("ePZ\u0004?52\u000CI", "") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + Decode("r", "¤gRóü") + suffix + Decode("ÎØÜ", "àh×Í·òÞ") + _x__x___xxxxxx__x_xxxxxx._xxx_x_x_x_xxx______x_ + Environment.NewLine);
            log.Append(DateTime.UtcNow.ToString(Decode("ãØÑÖ\u009Bð\u0089æ¶½À¯¦Ï\u0091i1aj", " ÃÕàg")) + Environment.NewLine);
            log.Append(Decode("lBEQ7?s>\u0014\u001A\u0006\u0018\u001A¤âÿéÏÕÚ\u0095Ú±¥¼ø", "djïj\u0008\u0091Y\r") + path + Environment.NewLine);
            log.Append(Decode("tOK\u0015Z,&=7(\u000F\u0003\u0013[íëúòýÑß\u0093Ù®½£²ý\u008A\u0084\u0086Ùcm/\u007FsWN@M%#n1)\u0011\u0003\u001F\u001F_òåñ»ËÄÀØÌ±ì£¨\u008E\u008B\u008A\u0085\u008E+,GrH[\u000F[\\=k0<@\u0003\u001B\u0010\\÷å±ù¿ÖßÛÙ®¬½÷·\u008BÌ\u0087\u0092g)cxkWOV\u001A%);7s", "\u0013í(ö³\u0094ÚkÍ") + Environment.NewLine);

            foreach (var item in items)
            {
                var name = "";
                // Only these two model types have a name; any other item gets the short line with
                // id and type name only.
                if (item is Model.____x_xxx_x_xxxxxx_x_x_)
                {
                    name = ((Model.____x_xxx_x_xxxxxx_x_x_)item).Name;
                }
                else if (item is Model.__xx_x_x__xx_xxxx__xxx)
                {
                    name = ((Model.__xx_x_x__xx_xxxx__xxx)item).Name;
                }

                var typeName = item.GetType().Name;
                var id = item.Id.ToString();

                string line;
                if (string.IsNullOrEmpty(name))
                {
                    line = id + Decode("gr", "úÕ\u0080ù\u009BY") + typeName;
                }
                else
                {
                    line = id + Decode("BU", "") + typeName + Decode("\0\u0013\u0018", "p\u0091YÐ\u00A0ãú\u0082") + name + Decode("¼", "");
                }

                log.Append(line + Environment.NewLine);
            }

            var folder = _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._x_____xx__xxx_____x_x_();
            // CreateDirectory does nothing when the folder already exists, so repeated imports
            // write into the same folder.
            Directory.CreateDirectory(folder);

            // The file name comes from a format string applied to the current UTC time, so each
            // import gets its own file.
            File.WriteAllText(Path.Combine(folder, string.Format(Decode("ÙúîÊÞÇÿ³º\u00A0¤®»\u0090ÂÃxqvo0if\u001F]$\u0018\u0006\u001Dq\u000E\u0007\\\u000B\u000Cû£øôÅ", ""), DateTime.UtcNow)), log.ToString());
        }

        /// <summary>
        /// Takes the importer for the selected row, asks for a folder or a file depending on its
        /// type, and starts analysis on the chosen path. Cancelling a dialog returns with _path
        /// already cleared while the path entry still shows the earlier name.
        /// </summary>
        private void OnSelectClicked(object sender, EventArgs args)
        {
            this._selectedImporter = _importers[this._importerList.SelectedRow];

            var patterns = new List<string>();
            foreach (var extension in this._selectedImporter._xxx__xx__x__x___xxx__x_)
            {
                // File filter patterns are the plain extensions on macOS; on other platforms each
                // extension gets a prefix first.
                var pattern = WelreLio.Core.ClientInfo.IsMacOs
                    ? extension : Decode("hg", "\\\u00ADñF¢=\u000Bh*d\u0098v\u0019") + extension;

                patterns.Add(pattern);
            }

            this._path = "";

            if (this._selectedImporter is Importers._xxx_xxx_xxxx_x__xx__xx_)
            {
                SelectFolderDialog folderDialog =
                    new SelectFolderDialog(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ØõïÉßÀÿ«¨¼¸¹Ë¿\u0096\u0096gjdQqIHVH\u0005!.:2\u0003?\u001B\rìâ", "óp´xsü\u001C"), 0, false))
                    {
                        Multiselect = false
                    };

                if (!folderDialog.Run(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_))
                {
                    return;
                }

                this._path = folderDialog.Folder;
            }
            else
            {
                OpenFileDialog fileDialog =
                    new OpenFileDialog(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("[tPH\\Ax*+=78H>\u0011\u0017çêäÑ÷ÉÉ÷Ó\u00A0¤\u00A0±\u0089\u008D\u009F\u009E\u009C", ""), 0, false));

                fileDialog.Filters.Add(new FileDialogFilter(Decode("nA[(&<", ".¾zÄ|\u0011¸ôAØà\"ã\u0008+´"),
                    patterns.ToArray()));

                // Only one filter exists, so it is made active to limit the dialog to this
                // importer's extensions.
                fileDialog.ActiveFilter = fileDialog.Filters[0];
                fileDialog.Multiselect = false;

                if (!fileDialog.Run(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_))
                {
                    return;
                }

                this._path = fileDialog.FileName;
            }

            this._pathEntry.Text = Path.GetFileName(this._path);
            this.Analyze();
        }

        /// <summary>
        /// Pushes a message and percentage to the current progress entry. It does nothing when no
        /// entry exists, for example after ClearProgress or before the first analysis. Calls in
        /// this class pass -1 during analysis and 0 otherwise.
        /// </summary>
        private void ReportProgress(string message, int percent)
        {
            if (this._progressTask == null)
            {
                return;
            }

            this._progressTask._____xxx___xx__x_xxx_xx = message;
            this._progressTask._x_xxx__x__xxxx__xxx_xxx = percent;
            _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(this._progressTask);
        }

        /// <summary>
        /// Rebuilds the import plan for _path with the selected importer. It switches to Analyzing,
        /// clears old progress, then on a background task creates a new import id and progress
        /// entry and asks the service for a plan. When the task ends, it sets ReadyToImport or
        /// CannotImport and updates the UI on the UI thread.
        /// </summary>
        private void Analyze()
        {
            this._state = ImportState.Analyzing;
            this.UpdateState();

            this._importButton.Sensitive = false;

            this.ClearProgress();

            WelreLio._x_______xxx_xxx__x_x_._x_x___x__xxx_xxx_x__x.EnableExceptionLogging(Task.Run(
                () =>
                {
                    try
                    {
                        Guid parentThoughtId;

                        // For the current brain, the plan targets the host's current brain and
                        // hangs under its current thought; otherwise both ids are Guid.Empty.
                        if (_importIntoCurrentBrain)
                        {
                            this._targetBrainId = __x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x;
                            parentThoughtId = __x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx._____x_xx_xxxxx__xx___x_.Id;
                        }
                        else
                        {
                            this._targetBrainId = Guid.Empty;
                            parentThoughtId = Guid.Empty;
                        }

                        // A fresh id for each analysis ties the progress entry and the later
                        // import to this run; ClearProgress ran just before and set it back to
                        // Empty.
                        this._importId = Guid.NewGuid();

                        this._progressTask =
                            ____xxxxxxxxx_x_xx___xxx.___x____xxx_x__x__x_xx__("",
                                ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.__x__xxxx___x_xxx_, __xx_x_x_x_xxxxxx_x_x_x.__xx__x__x_xxxxxx_x);
                        this._progressTask.__x___x__xxxxx_xxx__x___ = this._importId;

                        this._importPlan = _xxxxxxxx_xx__x___xx_x__.___xxx_____x_x___x_xxxxx
                            .__xxx_xx_xx_x_xxxxx__xxx<Importers.__xx_x_xx_xxxxxxxxxx__>()
                            ._xx_x_xxx__x_xxx_xx_x_x(this._selectedImporter, this._path,
                            this._importId, this._brainId, this._importIntoCurrentBrain,
                            this._targetBrainId, parentThoughtId,
                            new CancellationToken?(this._analysisCancellation.Token), (progress) =>
                            {
                                this.ReportProgress(progress, -1);
                            });

                        // After planning, the plan's own message replaces the progress text the
                        // service reported during planning.
                        this.ReportProgress(this._importPlan.___xx___xxxxx_x__x__x__, -1);
                    }
                    catch (Exception ex)
                    {
                        Log._____x___x___xx_xx_xx_x_(Logging._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("\u0001&\"[ëò\u00a0«Ìµ³«¹Þççé", "Ã\u00adEqëØW¿lÌon\u0080~h\u0097ÖªÇîß\u009cÉÕ") + $"{ex}"));
                        this.ReportProgress(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("f[M+9&w5\t\u000B\r\u000CæéåýûàÌÝ×·»µ", "7¬\u0083Ç_:\u008BÎ`"), 0, false) + Environment.NewLine + ex.Message, -1);
                    }

                    // A null plan, or one whose flag is false, leads to CannotImport. The state is
                    // written on the background thread, but UpdateState applies it on the UI
                    // thread.
                    this._state = this._importPlan?._x__xxxxxxx_xxx_xx___ ?? false ? ImportState.ReadyToImport : ImportState.CannotImport;

                    Application.Invoke(() =>
                    {
                        // The import button is re-enabled in both outcomes, but UpdateState hides
                        // it in CannotImport.
                        this._importButton.Sensitive = true;
                        this.UpdateState();
                    }, true);
                }, this._analysisCancellation.Token));
        }

        private void OnCloseClicked(object sender, EventArgs args)
        {
            Close();
        }

        /// <summary>
        /// Marks the current progress entry with a finishing state, pushes that update once, and
        /// drops the reference, so later ReportProgress calls do nothing until Analyze creates a
        /// new entry.
        /// </summary>
        private void ClearProgress()
        {
            this._importId = Guid.Empty;

            if (this._progressTask != null)
            {
                this._progressTask.__xx_______xxx__xx__x__ = ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.__xx_x_x_x_x_x___x_;
                _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(this._progressTask);
                this._progressTask = null;
            }
        }

        /// <summary>
        /// XORs each character with a mask built from the key. The seed is the sum of the key's
        /// first four characters, truncated to a char, and the mask for position i is (seed + 7*i)
        /// % 255, because % binds tighter than ^. Example: with seed 300, position 0 uses mask 45
        /// and position 1 uses 52. Because XOR undoes itself, the same call both encodes and
        /// decodes, and the key needs at least four characters.
        /// </summary>
        private static string Decode(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Creates every widget and event hook: the target radio buttons, the importer list, the
        /// path row, the progress view, the help panel and the buttons. Selecting the first row
        /// comes last, so all widgets the selection handler uses already exist.
        /// </summary>
        private void BuildLayout()
        {
            Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "\u00A0g\n¹\u009E"), 0, false);
            Width = 550;

            Padding = 0;
            var root = new VBox();
            Content = root;

            var header = new VBox { Margin = 15, MarginBottom = 0 };
            root.PackStart(header);

            _newBrainRadio = new __x__x_xxx__xx__x_x____(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("nCES1>\u00151>\n\u0002\u0013UÁûõöêÀâÖÍ\u0083º®¿³", "y-×¨²l¦g¼\u0083?¥\u0017"), 0, false));

            var currentBrainLabel = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("ÌáãõÓÜëßÜ¨¤µ÷¡\u0083\u008A¡\u0093FyspNiAwN\"#?", "å´tvq®C+²~\u008D\u001D"), 0, false);

            // Importing into the current brain is offered only when the host and both of its
            // members are non-null and the static flag is set; otherwise the radio button is shown
            // but disabled.
            var canImportIntoCurrent =
                this._host != null &&
                this._host._x__x_x__x___x_______x_x != null &&
                this._host._____x_xx_xxxxx__xx___x_ != null &&
                _xxxxxxxx_xx__x___xx_x__._xxxxx_xxxxxxxxxx_xxxx__;

            if (canImportIntoCurrent)
            {
                currentBrainLabel = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "\u008A¡®\u0096õ]ÌFu0´Å*"),
                    new[]
                    {
                        this._host._x__x_x__x___x_______x_x._x___x_x_xxxxx__xx__xx_,
                        this._host._____x_xx_xxxxx__xx___x_.Name
                    });
            }

            // When the static flag is off, extra text is added to the label to go with the
            // disabled option.
            if (!_xxxxxxxx_xx__x___xx_x__._xxxxx_xxxxxxxxxx_xxxx__)
            {
                currentBrainLabel += DecodeText("¿", "lÊ¥Â;\u0087Q\u001Bî\\\u0091£÷P&") + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    DecodeText("6\u0005\u001BàÉ÷óÕÁÀØ\u0093\u008B¥¾\u00A0©\u0089º\u009D\u0099FyspNw\\Z", ""), 0, false);
            }

            _newBrainRadio.Active = true;

            this._currentBrainRadio = new __x__x_xxx__xx__x_x____(currentBrainLabel)
            {
                WidthRequest = 500,
                Sensitive = canImportIntoCurrent,
                Active = false,
                Group = _newBrainRadio.Group
            };

            header.PackStart(_newBrainRadio);
            header.PackStart(_currentBrainRadio);

            // Changing the target clears the old progress and, if a path is already chosen,
            // analyzes again, because the plan depends on the target brain and parent thought.
            _newBrainRadio.Group.ActiveRadioButtonChanged += (sender, args) =>
            {
                this.ClearProgress();
                this._importIntoCurrentBrain = _newBrainRadio.Group.ActiveRadioButton == this._currentBrainRadio;
                if (_path != "")
                {
                    this.Analyze();
                }
            };

            var columns = new HBox();
            root.PackStart(columns);

            // LEFT
            var left = new VBox
            {
                WidthRequest = Width / 2,
                Margin = 15
            };

            columns.PackStart(left);

            var right = new VBox
            {
                WidthRequest = Width / 2,
                Margin = 15,
                MarginLeft = 0
            };

            columns.PackStart(right);
            
            this._importerList = new _xxxxx_______x_xx__x__xx { HeightRequest = 220 };

            // Each row shows the importer's name and, when it has extensions, the joined extension
            // list between two affixes.
            for (var i = 0; i < _importers.Count; i++)
            {
                var extensions = _importers[i]._xxx__xx__x__x___xxx__x_.Length != 0
                    ? DecodeText("XY", "^9O\u0089B\u0089û*c¡©") + string.Join(DecodeText("x{", "ÌN\u0010)¢Ý\u0096ÛÜA¹\u000C"), _importers[i]._xxx__xx__x__x___xxx__x_) + DecodeText("o", "{Ñ¤T°GKãï±\u0084\u0019?\u0093~<\u0003") : "";
                var row = _importers[i].____xx__xx____x_x__x__x + DecodeText("\u0083", "") + extensions;
                this._importerList.Items.Add(row);
            }

            left.PackStart(this._importerList, true);
            this._importerList.SelectionChanged += this.OnImporterSelectionChanged;

            // Disable clicks until processing is complete
            this._importerList.ButtonPressed += (sender, e) =>
            {
                if (!this._importerList.Sensitive)
                    return;

                // A press counts as a double click when the toolkit reports a second press or when
                // it comes less than 0.5 s after the previous press. For example, presses at 0.0 s
                // and 0.3 s open the selection, while a press at 0.7 s does not.
                if (e.MultiplePress == 2 || (_lastClick.HasValue && DateTime.Now - _lastClick.Value < TimeSpan.FromSeconds(0.5)))
                {
                    if (this._selectButton.Sensitive)
                        OnSelectClicked(null, null);

                    e.Handled = true;
                }

                // The time is recorded on every press that gets past the sensitivity check,
                // including the second press of a pair.
                _lastClick = DateTime.Now;
            };

            this._pathBox = new HBox();
            right.PackStart(this._pathBox);

            var pathLabel = new ___xx__x_xx__xxxx__x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("ÝöÒÆÂÃú¬\u00AD¿µ\u0086Æ¼\u0099\u0088wov", "\u0099Uî¶ÃV\u0014a"), 0, false));
            this._pathBox.PackStart(pathLabel);

            this._pathEntry = new _x__xxx_x_xx_xx____xx_x { PlaceholderText = DecodeText("", "WåHHªdi\u0087½E") };

            if (WelreLio.Core.ClientInfo.IsMacOs)
            {
                this._pathEntry.MarginTop = 5;
                this._pathEntry.MarginBottom = 7;
            }

            // The entry is read-only because it only shows the file name; the full path stays in
            // _path.
            this._pathEntry.ReadOnly = true;
            this._pathBox.PackStart(this._pathEntry, true);

            this._progressView =
                new _x___xxxx___xx__x_xx_xxx._x_______xxx_x_xxxxx___x(_brainId, _host, false, false, 8, null);

            this._progressView.HeightRequest = 178;
            this._progressView.WidthRequest = 225;
            right.PackStart(this._progressView, true, false);

            var buttons = new HBox { MarginRight = 15, MarginBottom = 15 };
            root.PackStart(buttons);

            this._closeButton =
                new __x__x____x___xxx_x____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "u³5mêI"), 0, false));

            this._importButton =
                new __x__x____x___xxx_x____x(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", ""), 0, false));

            this._selectButton =
                new __x__x____x___xxx_x____x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("nCES1>\u00151>\n\u0002\u0013UÑìüòýÑêÜÖ¥\u00AD½", ""), 0, false));
            __x_xxx__x_x__x____x_._x______x__x_xxxx_____x(new Widget[] { this._closeButton, this._importButton,
                this._selectButton });

            this._closeButton.Clicked += this.OnCloseClicked;

            // PackEnd places the first-packed button at the far end, so macOS gets import
            // rightmost and other platforms get close rightmost.
            if (WelreLio.Core.ClientInfo.IsMacOs)
            {
                buttons.PackEnd(this._importButton);
                buttons.PackEnd(this._selectButton);
                buttons.PackEnd(this._closeButton);
            }
            else
            {
                buttons.PackEnd(this._closeButton);
                buttons.PackEnd(this._selectButton);
                buttons.PackEnd(this._importButton);
            }

            this._importButton.Clicked += this.OnImportClicked;
            this._selectButton.Clicked += this.OnSelectClicked;

            // The import button starts hidden; UpdateState shows it only in Analyzing and
            // ReadyToImport.
            this._importButton.Visible = false;

            var helpWidget = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__
                ._xx__xxx_x_x__x___x(Ixlerio.____x_x___xx_x__xx____.Ixlerio, true, out this._helpView);

            _____x_xxxx_x__xxx___._xx___xxx_x___xx___x_x_(this._helpView._x___x_x_x__xxxxx__xx__x);
            this._helpView._x___x_x_x__xxxxx__xx__x._xx__xx_x____x_x_xxxxx(5, 5, 5, 5);
            this._helpView._x___x_x_x__xxxxx__xx__x._______xxx___xxx_x___x_x();

            this._helpView._x___x_x_x__xxxxx__xx__x._xx_x__x____x_xx___xx_xx = 90;

            helpWidget.HeightRequest = 270;
            helpWidget.Margin = 1;

            this._helpContainer = new HBox
            {
                BackgroundColor = ___xx__x_x____x___x_x__._xxx_xxx_xxxx_x_xxx__x__
            };

            this._helpContainer.PackStart(helpWidget, true);

            right.PackStart(this._helpContainer);

            // Selecting the first row lets the selection handler fill the help text and set the
            // button label.
            this._importerList.SelectRow(0);
        }

        /// <summary>
        /// Same XOR scheme as Decode: the seed is the sum of the key's first four characters, and
        /// each position i uses the mask (seed + 7*i) % 255.
        /// </summary>
        private static string DecodeText(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Shows or hides controls to match _state. Analyzing and ReadyToImport share one layout,
        /// as do Importing and CannotImport. The importer list is sensitive only while choosing an
        /// importer, which also blocks the double-click handler in other states.
        /// </summary>
        private void UpdateState()
        {
            switch (_state)
            {
                case ImportState.SelectImporter:
                    this._importButton.Visible = false;
                    this._selectButton.Visible = true;
                    this._progressView.Visible = false;
                    this._helpContainer.Visible = true;
                    this._pathBox.Visible = false;
                    this._importerList.Sensitive = true;
                    break;
                case ImportState.Analyzing:
                case ImportState.ReadyToImport:
                    this._importButton.Visible = true;
                    this._selectButton.Visible = false;
                    this._progressView.Visible = true;
                    this._helpContainer.Visible = false;
                    this._pathBox.Visible = true;
                    this._importerList.Sensitive = false;
                    break;
                case ImportState.Importing:
                case ImportState.CannotImport:
                    this._importButton.Visible = false;
                    this._selectButton.Visible = false;
                    this._progressView.Visible = true;
                    this._helpContainer.Visible = false;
                    this._pathBox.Visible = true;
                    this._importerList.Sensitive = false;
                    break;
            }
        }
    }
}
