/*
 * Runs a dialog that searches for existing cortices through a CorticeManager and then hands the
 * chosen results back to it. The user's criteria are read on the UI thread, the manager's
 * FindCortices runs on a background task, and the outcome is marshalled back with
 * Application.Invoke to fill the results list and status line. The matches are kept in _found,
 * which UseFound later passes to the manager while the dialog refuses to close. A key built from
 * all criteria controls the Find and accept buttons, so a result set can only be accepted while
 * the criteria that produced it are unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Ai;
using WelreLio.Diagnostics;
using WelreLio.Engine;
using Xwt;

namespace WelreLio.Desktop {

    public class ExistingCorticesForm : DialogWindow {

        #region Static Fields
        /// <summary>
        /// Cap on rows put into the results list; the search may return more, and the status text
        /// then says the list was cut.
        /// </summary>
        public const int MaxShownResults = 50;

        /// <summary>
        /// Logger used only for failures of the background search and apply steps.
        /// </summary>
        private static readonly Logging.ILogger _log = Logging.LogManager.GetLogger(Decode("VauUlDE]\u0014\u0005-<=)\u000B\u001B\\?ééêÔòÇøÔÈÓ§®±\u009F\u008B\u0088\u009C\u0098\u0099", "dBvä\u000EnM@¾\u0007Ï"));
        #endregion

        #region Fields
        private CorticeManager _manager;
        /// <summary>
        /// Last search results, written on a worker thread by Find and read on the UI thread by its
        /// completion callback and by UseFound; an empty list replaces it when the search throws.
        /// </summary>
        private List<CorticeFound> _found;

        /// <summary>
        /// _mainPanel and _progressView are stacked in the same box and are switched so that only
        /// one is visible while work runs.
        /// </summary>
        private Widget _mainPanel;
        private Widget _progressView;
        private TextEntry _queryEntry;
        private TextEntry _secondEntry;
        private ComboBox _scopeCombo;
        private Button _findButton;
        private Label _statusLabel;
        private Label _resultsLabel;
        private ListView _resultsList;
        private CheckBox _filtersCheck;
        private CheckBox _secondCheck;
        private CheckBox _likeCheck;
        private ListStore _resultsStore;

        /// <summary>
        /// Scope labels are translated once per form; Find maps the combo's selected text back to a
        /// search scope by string comparison against these fields, so the combo items must be these
        /// same strings.
        /// </summary>
        private string _scopeAll = Localizer.Translate(Decode("ÓõÍÎðÖÛ\u0094¨¤·\u0083\u008A\u0095³\u0097ga{|\u000C}XXK\"$'\u0014\0\u0005\n\u0005", "DR\u0012ì`ÅZ¼\u009EbWK"), 0, false);
        private string _scopeCache = Localizer.Translate(Decode("\u0008<2\u0007+\u001F\u001C-ãýøúÁÌôÞß©£´ôµ\u0080\u0080\u0083\u009Amx_{CMCE", "¶·\u0086Y@£\u0018çàª"), 0, false);
        private string _scopeListed = Localizer.Translate(Decode("Gaar\\JO`\\0+/69'\u0003\u0010\u0014\u0010á£ØòÌÂüÖÜ\u00A0\u00A0\u00A0", "õ%¡Dr3{uO\u0017zT"), 0, false);
        private string _scopeFilled = Localizer.Translate(Decode("\r;7\u0004&\0\u0011.æúýùüÃéÝÚ®¦·ù\u009B\u009D\u0098\u0096\u0088lh|[qFMGS.&<", "§\u008F\u0015þR'³O-"), 0, false);
        private string _scopeSplit = Localizer.Translate(Decode("", "´Ìø¢ºû"), 0, false);
        /// <summary>
        /// Starts empty, so the first criteria change with a non-empty query always differs from it
        /// and enables Find.
        /// </summary>
        private string _lastCriteria = "";

        /// <summary>
        /// Read by OnCloseRequested; cleared while UseFound is applying results so the window
        /// cannot be closed mid-operation.
        /// </summary>
        private bool _canClose = true;

        /// <summary>
        /// Column keys shared by the list store and the two text cell views; rows are written
        /// through these same instances.
        /// </summary>
        private readonly DataField<string> _nameField = new DataField<string>();
        private readonly DataField<string> _detailField = new DataField<string>();
        #endregion

        #region Constructors
        public ExistingCorticesForm(CorticeManager manager) {
            _manager = manager;

            // BuildLayout must run first: WireEvents subscribes to widgets that BuildLayout
            // creates, and they are null before it.
            BuildLayout();
            WireEvents();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Routes every criteria widget to OnCriteriaChanged, so any edit, scope switch or toggle
        /// can re-enable Find and invalidate earlier results.
        /// </summary>
        private void WireEvents() {
            _queryEntry.Changed += (sender, e) => OnCriteriaChanged();
            _secondEntry.Changed += (sender, e) => OnCriteriaChanged();

            _scopeCombo.SelectionChanged += (sender, e) => {
                // The listed scope does not allow the like option, so it is switched off as well
                // as disabled and a hidden checked state cannot leak into the search.
                if (_scopeCombo.SelectedText == _scopeListed) {
                    _likeCheck.Sensitive = false;
                    _likeCheck.State = CheckBoxState.Off;
                } else {
                    // Outside the listed scope the like option is available only when the manager
                    // already holds at least one cortex, matching the initial state set in
                    // BuildLayout.
                    _likeCheck.Sensitive = _manager.Cortices.Count > 0;
                }
                OnCriteriaChanged();
            };

            _filtersCheck.Toggled += (sender, e) => OnCriteriaChanged();
            _secondCheck.Toggled += (sender, e) => OnCriteriaChanged();
            _likeCheck.Toggled += (sender, e) => OnCriteriaChanged();

            _findButton.Clicked += (sender, e) => Find();
        }

        /// <summary>
        /// Picks the search scope, switches to the progress view, runs the search on a worker
        /// thread and then rebuilds the results list and status on the UI thread.
        /// </summary>
        private void Find() {
            Cortex.SearchScope _type;
            if (_scopeCombo.SelectedText == _scopeAll) {
                _type = Cortex.SearchScope.All;
            } else if (_scopeCombo.SelectedText == _scopeCache) {
                _type = Cortex.SearchScope.Cache;
            } else if (_scopeCombo.SelectedText == _scopeListed) {
                _type = Cortex.SearchScope.FoundListed;
            } else if (_scopeCombo.SelectedText == _scopeFilled) {
                _type = Cortex.SearchScope.FoundFilled;
            } else if (_scopeCombo.SelectedText == _scopeSplit) {
                _type = Cortex.SearchScope.FoundSplit;
            } else {
                // Combo text that matches none of the scope labels leaves the form untouched and
                // starts no search.
                return;
            }

            // Find stays disabled after a search; only a criteria change that yields a new key
            // enables it again.
            _findButton.Sensitive = false;
            _mainPanel.Visible = false;
            _progressView.Visible = true;

            var task = BackgroundTask.Create(
                Localizer.Translate(Decode("", "\u0014¼öÛ=ÙÛ+|>î"), 0, false),
                _manager.Source,
                _manager.Session.Brain,
                BackgroundTask.State.Running,
                TaskKind.Search);

            DesktopHost.Ui.UpdateTask(task);

            // Widget values are copied here, on the UI thread, so the worker below never touches
            // the widgets.
            var query = _queryEntry.Text;
            var secondText = _secondEntry.Text;
            var findFilters = _filtersCheck.State == CheckBoxState.On;
            var findSecond = _secondCheck.State == CheckBoxState.On;
            var findLike = _likeCheck.State == CheckBoxState.On;

            Task.Run(() => {
                var isProblem = false;
                try {
                    // On success this replaces _found; on an exception the catch block sets an
                    // empty list, so _found is never null when the UI callback runs.
                    _found = _manager.FindCortices(_type, query, secondText, findFilters, findSecond, findLike);
                } catch (Exception x) {
                    _log.Error(Logging.Text.Format(
                        Decode("\u0081³±¼\u0090\u0093\u0087\u009A\u0092$ogkIII\u0015l1/'1:\u0011+\u001D\u0015æÈþóÌÀÜßÛ¢\u00ADïûý", "Ú\u001EH\u0083®{|")
                        + x.Message
                        + Decode("@\u007F", "")
                        + $"{x}", Array.Empty<object>()), 113);
                    isProblem = true;
                    _found = new List<CorticeFound>();
                }

                // The background task is marked done whether or not the search threw.
                task.Status = BackgroundTask.State.Done;
                DesktopHost.Ui.UpdateTask(task);

                Xwt.Application.Invoke(() => {
                    _mainPanel.Visible = true;
                    _progressView.Visible = false;

                    var total = _found.Count;
                    _resultsStore.Clear();
                    List<CorticeFound> shown;
                    // Any result that is not Ready takes over the list: only those rows are shown
                    // and accept stays disabled, so the user sees what blocks the apply step.
                    var notReady = _found.Where(v => v.Status != Cortex.FoundStatus.Ready).ToList();
                    var hasNotReady = notReady.Count > 0;
                    if (hasNotReady) {
                        shown = notReady;
                        _resultsLabel.Text = Localizer.Translate(Decode(
                            "ZJDUyQ\"\u001F1+\u000E\u0008\u0013\u0012:ìíÿõÆ\u0086êÄÏ«¹¡", "\u00195Ò¶Ë¡Ñ§Ç¾§±Ò"), 0, false)
                            + Decode("ò", "ñ}ÉÝ");
                    } else {
                        shown = _found;
                        _resultsLabel.Text = Localizer.Translate(Decode(
                            "Ã¾¼àîúì«\x0087\x007FÐë\x0091·¦Ç½", "o\u0081Ñfª\u001Fwàä"), 0, false)
                            + Decode("Ñ", "³h}RbM¿#");
                    }

                    // count is the size of the shown subset and total the size of the full result;
                    // the two differ only when some results are not ready.
                    var count = shown.Count;
                    var added = 0;
                    foreach (var result in shown) {
                        var row = _resultsStore.AddRow();
                        _resultsStore.SetValue(row, _nameField, result.Name);
                        _resultsStore.SetValue(row, _detailField, result.Details);

                        added++;
                        // Stops after MaxShownResults rows; with 120 ready results, 50 rows are
                        // added.
                        if (added == MaxShownResults) break;
                    }

                    string status;
                    // Three outcomes: all ready and no error shows the total; an error shows a
                    // fixed message (its empty list gives zero rows); otherwise both the not-ready
                    // count and the total are shown, e.g. 3 of 120.
                    if (!hasNotReady && !isProblem) {
                        status = Localizer.Translate(Decode(
                            "Ñ÷ËÈòÔ¥\u009Aª¦±\u0085\u0088\u0097½hicyz\nfSM#/+&\u001A\u000C\u001F\u001F\u001C", "JéÏÚÖÝÙÁúâÇ"),
                            new[] { total.ToString(Decode("\u000B|", "Î$\u0082ÏÐò]ñ=\u0095w2©")) });
                    } else if (isProblem) {
                        status = Localizer.Translate(Decode("¹", "Ö~f\u0089çMÀ\u0002ê"), 0, false);
                    } else {
                        status = Localizer.Translate(Decode(
                            "Ã¼±êä¸ÔÿÎÎ³¶¦®¢¤\x0098\x0099mi{;\x0010\x000C\x0019$6(+)¦²¬¨", "¶:]S\u0016J"),
                            new[] {
                                count.ToString(Decode("Î·", "b\rÓ=\u008B")),
                                total.ToString(Decode("ü\u0089", "{\u0091þ¦±¯ª"))
                            });
                    }
                    // With 120 ready results count is 120, which exceeds 50, so the cap note is
                    // appended; with 3 not-ready results of 120 it is not.
                    if (count > MaxShownResults) {
                        status = status + Decode("?", "ë'n\u009D\u0012VÖwÒøg")
                            + Localizer.Translate(Decode(
                                "ÿ©©ª\u0094²\u0087¸\u0094\u0088lfmpXJK]WXh\u000B=)\u0011\u001D=\u0016\u0006ÖäüíÏ", "\u0088B¹Ê{åð²\x00042"),
                                new[] { MaxShownResults.ToString(Decode("\u0013T", "I\\qF+8\u0098É\u0085")) });
                    }
                    _statusLabel.Text = status;

                    // Accept needs at least one result and no result that is not ready; an error
                    // leaves total at zero, so accept stays off.
                    AcceptButton.Sensitive = !hasNotReady && total > 0;

                    _resultsLabel.Visible = true;
                    _resultsList.Visible = true;
                }, true);
            });
        }

        /// <summary>
        /// Applies the found results through the manager on a worker thread, reporting progress to
        /// the task view, and closes the dialog when it ends.
        /// </summary>
        private void UseFound() {
            AcceptButton.Sensitive = false;
            CancelButton.Sensitive = false;

            _mainPanel.Visible = false;
            _progressView.Visible = true;
            // While false, OnCloseRequested rejects close requests until the worker reaches its UI
            // callback.
            _canClose = false;

            var task = BackgroundTask.Create(
                Localizer.Translate(Decode("", "3)©C_4÷"), 0, false),
                _manager.Source,
                _manager.Session.Brain,
                BackgroundTask.State.Running,
                TaskKind.Create);

            DesktopHost.Ui.UpdateTask(task);

            Task.Run(() => {
                var isProblem = false;
                try {
                    // The progress callback runs on the worker thread, copying each progress value
                    // into the task and pushing it to the UI host.
                    _manager.UseFound(_found, progress =>
                    {
                        task.Progress = progress;
                        DesktopHost.Ui.UpdateTask(task);
                    });
                } catch (Exception x) {
                    _log.Error(Logging.Text.Format(
                        Decode("rF&)#.\u0008\u0007\u0001V\u0019ñùû÷Ç\u0087ëÍÙ\u00A0¿¥½\u0099\u008F\u0083\u0090ºmnC}oJLW^bdp", "ETr+Î\u0090¬F¹K")
                        + x.Message
                        + Decode("\u0001<", "ÇN1ç\\g")
                        + $"{x}", Array.Empty<object>()), 190);
                    isProblem = true;
                }

                task.Status = BackgroundTask.State.Done;
                DesktopHost.Ui.UpdateTask(task);

                Xwt.Application.Invoke(() => {
                    // Must be reset before Close, otherwise OnCloseRequested would reject this
                    // close too.
                    _canClose = true;
                    Close();

                    // The error dialog comes after the form has closed, so it is shown even though
                    // the form is already gone.
                    if (isProblem) {
                        DesktopHost.Ui.ShowError(
                            Localizer.Translate(Decode("ø¶¹½«Î¢\u009C\u0087\u0093v_{mLB", "?sÃG`q\u009CÏ\u00ADu\u008B5¦A"), 0, false),
                            Localizer.Translate(Decode("¦ª¨µÀÂ¥´õ\x009B\x0084\x008B\x008E\x0092", "¾bº'¶@\t\u001CUØ°¹\u009D.\u008E¨"), 0, false));
                    }
                }, true);
            });
        }

        protected override bool OnCloseRequested() {
            return _canClose;
        }

        /// <summary>
        /// Builds one string key from every search input and compares it with the previous key to
        /// decide whether Find and accept should change.
        /// </summary>
        private void OnCriteriaChanged() {
            var criteria = _queryEntry.Text
                + Decode("\u008F", "¢±¸æ\u0015\u0080éo")
                + _secondEntry.Text
                + Decode("\u0019", "¿¬½ç×\x0001\x001D\x002Ò¸")
                + _scopeCombo.SelectedIndex.ToString()
                + Decode("Ó", "\u0013koÁ¹Ê§ae\u0097")
                + (_filtersCheck.State == CheckBoxState.On).ToString()
                + Decode("\u0016", "÷ÁÎëçÀìè×Å")
                + (_secondCheck.State == CheckBoxState.On).ToString()
                + Decode("®", "*.|ýQÃ\u0093")
                + (_likeCheck.State == CheckBoxState.On).ToString();

            // An empty query always disables Find, whatever else changed.
            if (_queryEntry.Text.Length == 0) {
                _findButton.Sensitive = false;
            } else if (criteria != _lastCriteria) {
                _findButton.Sensitive = true;
                AcceptButton.Sensitive = false;
            }

            // Stored even when the query is empty, so typing a query back in produces a new key
            // and re-enables Find.
            _lastCriteria = criteria;
        }

        /// <summary>
        /// Builds the criteria grid, the progress view and the results list; the grid and the
        /// progress view are packed into one vertical box, with the progress view hidden until a
        /// task runs.
        /// </summary>
        private void BuildLayout() {
            Title = Localizer.Translate(Decode(
                "±¾¼ÑãÝßô\x0084ö¦¨µ¿°ÄÈÏÝ½¹µ½¨¬¯¤", "\u00ADz1W\u000Esx\u0001ó"), 0, false);

            var table = new Table();
            _mainPanel = table;

            var progressView = new ProgressPanel.TaskView(
                _manager.Session.Brain,
                _manager,
                false,
                false,
                4,
                null);
            // Fixed height and wide side margins keep the progress view narrow and centred while
            // it replaces the grid.
            progressView.HeightRequest = 100;
            _progressView = progressView;
            _progressView.MarginTop = 25;
            _progressView.MarginLeft = _progressView.MarginRight = 200;
            _progressView.Visible = false;

            var box = new VBox();
            this.Content = box;
            box.PackStart(_mainPanel);
            box.PackStart(_progressView);

            table.Add(new UiLabel(Localizer.Translate(Decode("H|rGk_\\m#=8:\u0001\u000C4\u001E\u001Féãô´çÁÁÒ", "]\u008B§}\u00071¤z¾}"), 0, false)
                + Decode("Ê", ",ð£0µ®\u001B>°º")), 0, 0);

            _queryEntry = new UiTextEntry { WidthRequest = 300 };
            table.Add(_queryEntry, 1, 0, vpos: WidgetPlacement.Center);

            table.Add(new UiLabel(Localizer.Translate(Decode("îñ\u008CäòÚòêúïÌ·\u00ADäﻩ­ÉÌɱ... «", "\u0097²M\u001A!"), 0, false)
                + Decode("H", "\u0084_&h2\u0002]")), 0, 1);

            _secondEntry = new UiTextEntry();

            table.Add(_secondEntry, 1, 1);

            table.Add(new UiLabel(Localizer.Translate(Decode("\u008Aº´\u0085©\u0081\u0092¯`|\u007F{BMk_\\($5w)\t", "$âÚ«¯¾Ä\u0085¸Ì\u0081"), 0, false)
                + Decode("G", "")), 2, 0);

            _scopeCombo = new UiComboBox { WidthRequest = 300 };
            _scopeCombo.Items.Add(_scopeAll);
            _scopeCombo.Items.Add(_scopeCache);
            _scopeCombo.Items.Add(_scopeListed);
            _scopeCombo.Items.Add(_scopeFilled);
            _scopeCombo.Items.Add(_scopeSplit);
            // The first scope is selected before WireEvents attaches handlers, so this does not
            // trigger OnCriteriaChanged.
            _scopeCombo.SelectedIndex = 0;
            table.Add(_scopeCombo, 3, 0);

            var checksBox = new HBox();
            _filtersCheck = new UiCheckBox(Localizer.Translate(Decode("ÌøöûçÃÐé§¹¼¶½\u0080¨\u009A\u009Bnfw9WBB\\H$\u000B.%8", "Ó8¶ÇdäÚ_,\u000Cí"), 0, false));
            _filtersCheck.State = CheckBoxState.Off;
            _secondCheck = new UiCheckBox(Localizer.Translate(Decode("ºmevXNC|PL/+2=\u001B\u000F\u000C\u0018\u0014å§ÂòùÀÔ", "8}iÝ\u001C¿î§¬\u009A"), 0, false));
            _secondCheck.State = CheckBoxState.Off;
            checksBox.PackStart(_filtersCheck);
            checksBox.PackStart(_secondCheck);
            table.Add(checksBox, 3, 1);

            var likeBox = new HBox();
            _likeCheck = new UiCheckBox(Localizer.Translate(Decode("\u0004 >3\u001F\u000B\u0008!\u001FñäîõøàÂÓÕ¯\u00A0à\u009A²\u008F\u0093¢\u009DlbmauLD", "©õ½ÃÀÊ°§¡ø±Ó"), 0, false));
            // Same rule as the scope handler: the like option needs at least one existing cortex.
            _likeCheck.Sensitive = _manager.Cortices.Count > 0;
            _likeCheck.State = CheckBoxState.Off;
            likeBox.PackStart(_likeCheck);
            table.Add(likeBox, 3, 2);

            var findBox = new HBox();
            // Find starts disabled because the query is empty; OnCriteriaChanged enables it.
            _findButton = new WelreLio.___xxxxx___x____x_______.CustomButton(Localizer.Translate(Decode("³¹±¿\u0005¶¹±±", "gÆ\u000Bb\u008E\u0004ÒÌý"), 0, false))
            {
                Sensitive = false
            };

            _statusLabel = new UiLabel();

            findBox.PackStart(_findButton);
            findBox.PackStart(_statusLabel);
            table.Add(findBox, 1, 2, 1, 2, hpos: WidgetPlacement.Start, vpos: WidgetPlacement.Center);

            _resultsLabel = new UiLabel(Localizer.Translate(Decode("ÓõÍÎðÖÛ\u0094¨¤·\u0083\u008A\u0095³\u0097ga{|\u000C{UDK)8 ", "MÁw\u000F24JL"), 0, false)
                + Decode("ù", "õ¥\u0083¤ü!¥/3?"));
            table.Add(_resultsLabel, 0, 3);

            _resultsList = new Xwt.ListView { HeightRequest = 180 };
            table.Add(_resultsList, 1, 3, 1, 3);

            _resultsStore = new ListStore(_nameField, _detailField);
            _resultsList.DataSource = _resultsStore;
            _resultsList.Columns.Add(new ListViewColumn(Localizer.Translate(Decode("", ""), 0, false), new TextCellView(_nameField)));
            _resultsList.Columns.Add(new ListViewColumn(Localizer.Translate(Decode("·\u0091ncO{xqOAT^%(\u00102\u0003\u0005\u001F\u0010PÄêçÿÓ", "Ag`èC\u0012\u008Cv#"), 0, false), new TextCellView(_detailField)));

            // The results label and list stay hidden until the first search completes and makes
            // them visible.
            _resultsLabel.Visible = false;
            _resultsList.Visible = false;

            var infoLabel = new UiLabel(Localizer.Translate(Decode("çÕÿüæÒÚœž§©²­­¶", "f\u000C½\u0011"), 0, false))
            {
                Wrap = WrapMode.Word,
            };
            table.Add(infoLabel, 1, 4, 1, 3);

            // This button starts UseFound with whatever _found holds at that moment.
            AddButton(Localizer.Translate(Decode("±\u0097hiUuF{UGR$/6\u001E\u0008\t\u0003\u0019\u001AªÙ÷éÌÆÍÐ", "\u0097Ûå˽ÝéÏÈËÒàƹ"), 0, false),
                () => UseFound());

            // Accept is enabled only by a completed search whose results are all ready.
            AcceptButton.Sensitive = false;

            // FinishLayout runs last, after every widget and button has been added.
            FinishLayout();
        }

        /// <summary>
        /// Turns text into a string by XOR-ing each character with a mask derived from the first
        /// four characters of key; since XOR undoes itself, the same call with the same key gives
        /// back the input.
        /// </summary>
        private static string Decode(string text, string key) {
            // The four character codes are added as integers and the cast to char keeps the sum's
            // low 16 bits; key needs at least four characters or the indexing throws.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                // Because % binds tighter than ^, the mask is (seed + 7i) mod 255, which lies
                // between 0 and 254; for example, a seed of 300 at index 2 gives (300 + 14) mod
                // 255 = 59.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        #endregion
    }
}
