/*
 * Builds a modal dialog that searches the session's brain for text and replaces every match in the
 * background. BuildLayout creates the form and progress widgets, AttachEvents wires them, and
 * UpdateSearchState enables Find only when the inputs change. Search runs FindMatches on a worker
 * task, stores the list in matches, and fills the results list back on the UI thread. Replace
 * passes that same list to ReplaceMatches, reporting progress through OperationMonitor. The
 * Replace (primary) button is enabled only after a search that found matches with no conflicts.
 * Any input change disables it again, so Replace always works on results that match the current
 * form.
 */
namespace WelreLio.Desktop
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio.Client;
    using WelreLio.Core;
    using WelreLio.Desktop.Widgets;
    using WelreLio.Sys.Logging;
    using Xwt;

    public class FindReplaceView : AbstractModal
    {
        /// <summary>
        /// Upper limit on the rows added to the results list. The full count still appears in the
        /// summary text.
        /// </summary>
        public const int MaxDisplayedMatches = 50;
        private BrainSession session;
        /// <summary>
        /// Written by Search's worker task and read by the UI callback and by Replace. It stays
        /// null until the first search finishes.
        /// </summary>
        private List<FindReplaceMatch> matches;
        private Xwt.Widget formPanel;
        private Xwt.Widget progressPanel;
        private TextEntry findEntry;
        private TextEntry replaceEntry;
        private ComboBox scopeComboBox;
        private Button findButton;
        private Label findSummaryLabel;
        private Label resultsHeaderLabel;
        private ListView resultsListView;
        private CheckBox matchCaseCheckBox;
        private CheckBox wholeWordCheckBox;
        private CheckBox selectedOnlyCheckBox;
        private ListStore resultsStore;
        /// <summary>
        /// The five scope captions are filled into the combo box and later compared with its
        /// selected text to pick a FindReplace.SearchScope. Each caption must therefore be distinct
        /// for Search to map it correctly.
        /// </summary>
        private readonly string thoughtsScope = Localization.GetText(Decode("\u009B\u008D\u0085\u0096¸ol]smHJQ\\\u0004./93\u0004D%\u0010\u0010óêüïìÈÝÒÍ", "úÏ\u000B\u0008äÝ|(ü+\u0014\u0006Y\"¡Æî"), 0, false);
        private readonly string labelsScope = Localization.GetText(Decode("", ""), 0, false);
        private readonly string tagsScope = Localization.GetText(Decode("\u001D\u000B\u0007\u00146\u0010áÞöêÍÉÌÓù\u00ADª¾¶\u0087É¢\u009C\u0092oGs{EK]", "À^\u0015'nª\\P"), 0, false);
        private readonly string linksScope = Localization.GetText(Decode("¯\u0099\u0099\u009AGcpIGY\\V] \u0008:;\r\u0007\u0008X8üÿ÷ëÎÆÂùÓ\u00A0«¥±°\u0088\u009E", ""), 0, false);
        private readonly string notesScope = Localization.GetText(Decode("îÆØÙ\u0085¥¶\u008B\u0085\u0097\u0082\u0094\u009FaO{xLHI\u001B}7>0;7\u0003\t!\tîú", "ÓëQ\u0097S.ô8"), 0, false);
        /// <summary>
        /// Holds the joined form inputs from the previous UpdateSearchState call. Comparing against
        /// it detects real changes.
        /// </summary>
        private string lastSearchState = "";

        /// <summary>
        /// Returned by OnCloseRequested. It is false while Replace runs, so the dialog cannot be
        /// closed mid-operation.
        /// </summary>
        private bool canClose = true;
        /// <summary>
        /// The two DataFields are the columns of resultsStore: the matched text and the text that
        /// replaces it.
        /// </summary>
        private readonly DataField<string> currentTextField = new DataField<string>();
        private readonly DataField<string> newTextField = new DataField<string>();
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("\u008F\u008A\u008C²\u0085\u009Foc:_GZ[CQ5b\u00153\u000F\u000C.\u0018\u0019ÖîâõÁÄËñÕ¢¦¾¿", "M`kÂ$tÌ«"));

        /// <summary>
        /// Initializes a new instance of the <see cref="FindReplaceView"/> class.
        /// </summary>
        public FindReplaceView(BrainSession brainSession)
        {
            session = brainSession;
            // BuildLayout must run first, because AttachEvents subscribes to widgets it creates.
            BuildLayout();
            AttachEvents();
        }

        private void AttachEvents()
        {
            findEntry.Changed += (sender, e) => { UpdateSearchState(); };
            replaceEntry.Changed += (sender, e) => { UpdateSearchState(); };
            scopeComboBox.SelectionChanged += (sender, e) =>
            {
                // The selected-only option does not apply to the tags scope, so it is disabled and
                // also cleared. That keeps a hidden On state from reaching Search.
                if (scopeComboBox.SelectedText == tagsScope)
                {
                    selectedOnlyCheckBox.Sensitive = false;
                    selectedOnlyCheckBox.State = CheckBoxState.Off;
                }
                else
                {
                    // For any other scope, the option is usable only while the session has
                    // selected thoughts.
                    selectedOnlyCheckBox.Sensitive = session.SelectedThoughts.Count > 0;
                }

                UpdateSearchState();
            };

            matchCaseCheckBox.Toggled += (sender, e) => { UpdateSearchState(); };
            wholeWordCheckBox.Toggled += (sender, e) => { UpdateSearchState(); };
            selectedOnlyCheckBox.Toggled += (sender, e) => { UpdateSearchState(); };

            findButton.Clicked += (sender, e) => { Search(); };
        }

        /// <summary>
        /// Builds each output char by XORing the input char with (seed + i*7) % 255. The seed is
        /// the sum of the first four key chars. For example, with seed 100, index 2 uses (100 + 14)
        /// % 255 = 114. The % binds tighter than ^, so the modulo applies to the mask, not the XOR
        /// result.
        /// </summary>
        private static string Decode(string text, string key)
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
        /// Maps the combo selection to a scope and runs FindMatches off the UI thread. It then
        /// shows the result on the UI thread. A selected text matching none of the five captions
        /// throws before any UI state changes.
        /// </summary>
        private void Search()
        {
            FindReplace.SearchScope scope;
            if (scopeComboBox.SelectedText == thoughtsScope)
            {
                scope = FindReplace.SearchScope.Thoughts;
            }
            else if (scopeComboBox.SelectedText == labelsScope)
            {
                scope = FindReplace.SearchScope.Labels;
            }
            else if (scopeComboBox.SelectedText == tagsScope)
            {
                scope = FindReplace.SearchScope.Tags;
            }
            else if (scopeComboBox.SelectedText == linksScope)
            {
                scope = FindReplace.SearchScope.Links;
            }
            else if (scopeComboBox.SelectedText == notesScope)
            {
                scope = FindReplace.SearchScope.Notes;
            }
            else
            {
                throw new System.NotImplementedException();
            }

            // Find stays disabled after this. Only UpdateSearchState re-enables it, once an input
            // differs from the searched state.
            findButton.Sensitive = false;

            formPanel.Visible = false;
            progressPanel.Visible = true;

            // Registers the search with OperationMonitor as Running. The worker marks it Completed
            // whether the search succeeds or fails.
            BackgroundOperation searchOperation = BackgroundOperation.Create(Localization.GetText(Decode("Ag{xbDUjZ6!58\u0007-\u0019\u0016\u0012êë½ÜÈÆËßÓ£", "ù®ðm\u000E~w2ñ\u00AD"), 0, false), session.UserId, session.Brain.Id, BackgroundOperation.OperationState.Running, OperationKind.Search);
            OperationMonitor.Instance.Update(searchOperation);

            // The form values are read here on the UI thread and captured, so the worker task
            // never touches widgets.
            string findText = findEntry.Text;
            string replaceText = replaceEntry.Text;
            bool matchCase = matchCaseCheckBox.State == CheckBoxState.On;
            bool wholeWord = wholeWordCheckBox.State == CheckBoxState.On;
            bool selectedOnly = selectedOnlyCheckBox.State == CheckBoxState.On;
            
            System.Threading.Tasks.Task.Run(() =>
            {
                bool failed = false;
                
                try
                {
                    matches = session.FindMatches(scope, findText, replaceText, matchCase, wholeWord, selectedOnly);
                }
                catch (Exception ex)
                {
                    Logger.Error(LogEntry.Create(Decode("ôÀÜ£½\u00A0²\u008D\u0087Ð\u0093\u008Btdz|\u0002yBRH,)$\u001C\u0008\u0006\u000B7\u0013àÙ÷éÌÆÍÐ\u009Cîê", "Ì+\u009B\u001Eù6d÷vÒxø,") + ex.Message + Decode("ìÃ", "V3\u000F*Xß.") + $"{ex}"), 123);
                    failed = true;
                    // After a failure, matches is an empty list rather than null. The UI callback
                    // can count it, and Replace stays disabled because totalCount is 0.
                    matches = new List<FindReplaceMatch>();
                }

                searchOperation.State = BackgroundOperation.OperationState.Completed;
                OperationMonitor.Instance.Update(searchOperation);
                
                // Widget updates are marshalled back to the UI thread.
                Application.Invoke(() =>
                {
                    formPanel.Visible = true;
                    progressPanel.Visible = false;

                    int totalCount = matches.Count;

                    this.resultsStore.Clear();

                    List<FindReplaceMatch> shownMatches;
                    // A match whose Status is not Ok counts as a conflict. When any exist, only
                    // the conflicts are listed, so the user sees what blocks the replace.
                    List<FindReplaceMatch> conflicts = matches.Where(match => match.Status != FindReplace.MatchStatus.Ok).ToList();
                    bool hasConflicts = conflicts.Count > 0;
                    if (hasConflicts)
                    {
                        shownMatches = conflicts;
                        resultsHeaderLabel.Text = Localization.GetText(Decode("", ""), 0, false) + Decode("\u008A", "\u0094|A^íb");
                    }
                    else
                    {
                        shownMatches = matches;
                        resultsHeaderLabel.Text = Localization.GetText(Decode("_IIJtR'\u00184(3\u0007\u000E\u0011?ëèüøù\u008BþÖÉ´¤»¥", "\u001B0^o>¢À¤ªP¼Æ"), 0, false) + Decode("\u0085", "");
                    }

                    int shownCount = shownMatches.Count;
                    int addedRows = 0;

                    // Rows stop at MaxDisplayedMatches. For example, 120 conflicts add 50 rows,
                    // then the loop breaks.
                    foreach (var match in shownMatches)
                    {
                        var row = this.resultsStore.AddRow();
                        this.resultsStore.SetValue(row, this.currentTextField, match.CurrentText);
                        this.resultsStore.SetValue(row, this.newTextField, match.NewText);
                        addedRows++;

                        if (addedRows == MaxDisplayedMatches)
                        {
                            break;
                        }
                    }

                    string summary;
                    // There are three summaries: a total count on success, a failure message, or
                    // shown/total counts when conflicts exist. After a failure, hasConflicts is
                    // false because matches is empty, so the failed branch is the one taken.
                    if (!hasConflicts && !failed)
                    {
                        summary = Localization.GetText(Decode("", ""), new string[] { totalCount.ToString(Decode("Ú«", "")) ?? "" });
                    }
                    else if (failed)
                    {
                        summary = Localization.GetText(Decode("ÐôÊÏó×¤\u0095«¥°\u0082\u0089\u0094¼ifbz{\roI[Z69=4\u000C*\u0011\u0002\u0019íø", "{d.\u0088Ã¡"), 0, false);
                    }
                    else
                    {
                        summary = Localization.GetText(Decode("9ïãðÚÌÍâÒÎ©\u00AD°¿¥\u0081\u008E\u009A\u0092b\"VhSG]E{+><=", "\u0013²ÝÛ0Ïâ"), new string[] { shownCount.ToString(Decode("\u009Fè", "O\u001A£Äùº\u0017±")) ?? "", totalCount.ToString(Decode("R\u0013", "×ÂU,uüVBß")) ?? "" });
                    }

                    // shownCount is the full length of the shown list, not the rows added. With
                    // 120 conflicts, 120 > 50 appends the note naming the 50-row limit.
                    if (shownCount > MaxDisplayedMatches)
                    {
                        summary = summary + Decode("{", "`ä4á\u00AD4\u0093Ä/\u0085") + Localization.GetText(Decode("ÌøöûçÃÐé§¹¼¶½\u0080¨\u009A\u009Bnfw9XL^@N\u000C)7\u00055\u000B\u001C\u001C", ""), new string[] { MaxDisplayedMatches.ToString(Decode("£Ä", "M¥@ºÒÕ")) ?? "" });
                    }

                    findSummaryLabel.Text = summary;
                    // Replace becomes available only for a non-empty, conflict-free result. This
                    // is the guard that lets Replace use matches unchecked.
                    PrimaryButton.Sensitive = !hasConflicts && totalCount > 0;

                    resultsHeaderLabel.Visible = true;
                    resultsListView.Visible = true;
                }, true);
            });
        }

        /// <summary>
        /// Applies the stored matches in the background and closes the dialog when finished. Both
        /// dialog buttons and closing are blocked while it runs.
        /// </summary>
        private void Replace()
        {
            PrimaryButton.Sensitive = false;
            CancelButton.Sensitive = false;

            formPanel.Visible = false;
            progressPanel.Visible = true;

            canClose = false;
            
            BackgroundOperation replaceOperation = BackgroundOperation.Create(Localization.GetText(Decode("\u0090´\u008A\u008F³\u0097eZjfqEHW})&\":;M8\u0014\u0008\u0013çîýõÅ", "\u0005\u001C¸üt)ØB!"), 0, false), session.UserId, session.Brain.Id, BackgroundOperation.OperationState.Running, OperationKind.Replace);
            OperationMonitor.Instance.Update(replaceOperation);

            System.Threading.Tasks.Task.Run(() =>
            {
                bool failed = false;
                
                try
                {
                    // The callback forwards each progress value to the operation, so the progress
                    // panel and OperationMonitor follow the replace.
                    session.ReplaceMatches(matches, (int progress) =>
                    {
                        replaceOperation.Progress = progress;
                        OperationMonitor.Instance.Update(replaceOperation);
                    });
                }
                catch (System.Exception ex)
                {
                    Logger.Error(LogEntry.Create(Decode("`TP_1<&93D\u000F\u0007\u000BéééµÙÛÏÒÍË£\u008B½µ\u0086¨\u009E\u0093¬c}xzAL\u0010\u001A\u001E", "4rÕ¨ê~\u008D") + ex.Message + Decode("Ãþ", "~:{¹Ê") + $"{ex}"), 200);
                    // Errors are only logged and flagged here. The user is told after the dialog
                    // closes.
                    failed = true;
                }
                
                replaceOperation.State = BackgroundOperation.OperationState.Completed;
                OperationMonitor.Instance.Update(replaceOperation);

                Application.Invoke(() =>
                {
                    // canClose is set back to true before Close, so OnCloseRequested reports true
                    // when the dialog is asked to close.
                    canClose = true;
                    this.Close();
                    
                    // The error dialog goes through OperationMonitor because this modal has
                    // already been closed.
                    if (failed)
                    {
                        OperationMonitor.Instance.ShowError(Localization.GetText(Decode("", "ñ´ûl Øà%Çöd|>\u0018c°1"), 0, false), Localization.GetText(Decode("\u0094°\u008E\u0083¯\u009B\u0098VnbuADKqU\"&>?q#\u0015\u0017\u001EòýùøðæÍÆÝ©¼", "`Í8l\u001B\u0099\u0008UÎNw,æ9£8\u0003"), 0, false));
                    }
                }, true);
            });
        }

        /// <inheritdoc/>
        protected override bool OnCloseRequested()
        {
            return canClose;
        }

        /// <summary>
        /// Handles every form change. It joins the find and replace texts, the scope index and the
        /// three check states into one string, then compares it with the previous one.
        /// </summary>
        private void UpdateSearchState()
        {
            string state = findEntry.Text + Decode("i", "ïU\u000CÃ\u0006/ê") + replaceEntry.Text + Decode("\u0017", "") + scopeComboBox.SelectedIndex.ToString() + Decode("À", "\u007FºX*äÅL") + (matchCaseCheckBox.State == CheckBoxState.On).ToString() + Decode("Ç", "nà\u0085æ") + (wholeWordCheckBox.State == CheckBoxState.On).ToString() + Decode("Ñ", "Ûú\u0099=i;H§<") + (selectedOnlyCheckBox.State == CheckBoxState.On).ToString();
            
            // An empty find text always disables Find, whatever else changed.
            if (findEntry.Text.Length == 0)
            {
                findButton.Sensitive = false;
            }
            else if (state != lastSearchState)
            {
                // A real change re-enables Find and disables Replace, so stale matches from an
                // earlier search cannot be applied.
                findButton.Sensitive = true;
                PrimaryButton.Sensitive = false;
            }

            // The state is stored even when Find stays disabled. The next comparison is then
            // against the latest inputs.
            lastSearchState = state;
        }

        /// <summary>
        /// Lays out the form as a table, with labels in columns 0 and 2 and inputs in columns 1 and
        /// 3. The progress view shares a vertical box with the form, and the two are swapped by
        /// visibility.
        /// </summary>
        private void BuildLayout()
        {
            Title = Localization.GetText(Decode("M{wDf@Qn&:=9<\u0003)\u001D\u001Aîæ÷¹ÊÌØßß", "SÝçñÈ´"), 0, false);

            Table table = new Table();
            formPanel = table;

            // The progress view starts hidden. Search and Replace show it in place of the form
            // while their operation runs.
            OperationProgressView progressView = new OperationProgressView(session.Brain.Id, session, false, false, 4, null);
            progressView.HeightRequest = 100;
            progressPanel = progressView;
            progressPanel.MarginTop = 25;
            progressPanel.MarginLeft = progressPanel.MarginRight = 200;
            progressPanel.Visible = false;

            VBox mainBox = new VBox();
            Content = mainBox;
            mainBox.PackStart(formPanel);
            mainBox.PackStart(progressPanel);

            table.Add(new StyledLabel(Localization.GetText(Decode("@dz\u007FcGTe[5 29\u0004,\u0006\u0017\u0011ëì¼ßÉÉÊ", "ýõ/âV}"), 0, false) + Decode("\u0013", "¼ï¯Ì\u000C\u009EÑÖØ\u0086¡")), 0, 0);
            findEntry = new StyledTextEntry { WidthRequest = 300 };
            table.Add(findEntry, 1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Center);

            table.Add(new StyledLabel(Localization.GetText(Decode("\\HFKwS \u00197)\u000C\u0006\r\u00108êëý÷ø\u0088ÿÑË®¨³²", "\u0016F3\u008A°Ö_"), 0, false) + Decode("Õ", "DyèIí§Â\u0091")), 0, 1);
            replaceEntry = new StyledTextEntry();
            table.Add(replaceEntry, 1, 1);

            table.Add(new StyledLabel(Localization.GetText(Decode("ÂâüýáÉÊçÙ³¦°»º¢\u0084\u0095\u0097lm?Qq", "\"G\u0088\u0092¶´¹"), 0, false) + Decode("³", "@\\ysnê")), 2, 0);
            scopeComboBox = new StyledComboBox { WidthRequest = 300 };
            scopeComboBox.Items.Add(thoughtsScope);
            scopeComboBox.Items.Add(labelsScope);
            scopeComboBox.Items.Add(tagsScope);
            scopeComboBox.Items.Add(linksScope);
            scopeComboBox.Items.Add(notesScope);
            // Index 0 makes thoughts the default scope. The Add order here is also the
            // SelectedIndex used in the search state string.
            scopeComboBox.SelectedIndex = 0;
            table.Add(scopeComboBox, 3, 0);

            HBox optionsBox = new HBox();
            matchCaseCheckBox = new StyledCheckBox(Localization.GetText(Decode("¦\u008E\u0080\u0091½jo@|PKOVY\u0007#040\u0001C=\u001CìæâòÝÄßÖ", "\t\u007F\u001B=¡â ü\u0083"), 0, false));
            matchCaseCheckBox.State = CheckBoxState.Off;
            wholeWordCheckBox = new StyledCheckBox(Localization.GetText(Decode("gAAR|*/\0<\u0010\u000B\u000F\u0016\u0019ÇãðôðÁ\u0083æÞ¥¬¨", "\u000C\u00ADa\u0006Ôtï!6"), 0, false));
            wholeWordCheckBox.State = CheckBoxState.Off;
            optionsBox.PackStart(matchCaseCheckBox);
            optionsBox.PackStart(wholeWordCheckBox);
            table.Add(optionsBox, 3, 1);

            HBox selectionBox = new HBox();
            selectedOnlyCheckBox = new StyledCheckBox(Localization.GetText(Decode("\u001C\u0008\u0006\u000B7\u0013àÙ÷éÌÆÍÐøª«½·¸È¢\u009A\u0097zYttzEY]T,", ""), 0, false));
            // The initial enabling rule matches the SelectionChanged handler for non-tag scopes.
            selectedOnlyCheckBox.Sensitive = session.SelectedThoughts.Count > 0;
            selectedOnlyCheckBox.State = CheckBoxState.Off;
            selectionBox.PackStart(selectedOnlyCheckBox);
            table.Add(selectionBox, 3, 2);

            HBox findBox = new HBox();
            // Find starts disabled until UpdateSearchState sees non-empty find text.
            findButton = new StyledButton(Localization.GetText(Decode("", "á1|Ë{E(£Ç\u0010"), 0, false)) { Sensitive = false };
            findSummaryLabel = new StyledLabel();
            findBox.PackStart(findButton);
            findBox.PackStart(findSummaryLabel);
            table.Add(findBox, 1, 2, 1, 2, false, false, WidgetPlacement.Start, WidgetPlacement.Center);

            resultsHeaderLabel = new StyledLabel(Localization.GetText(Decode("ÊúôÅéÁÒï¡»¾¸\u0083\u0082ª\u009C\u009Dhdu7rB]@P79", "kòGæ\"=®H"), 0, false) + Decode("Ó", "*«ÄO'Åz\u008FIÜg\u0002\u008A"));
            table.Add(resultsHeaderLabel, 0, 3);

            resultsListView = new ListView { HeightRequest = 180 };
            table.Add(resultsListView, 1, 3, 1, 3);
            resultsStore = new ListStore(currentTextField, newTextField);
            resultsListView.DataSource = resultsStore;
            resultsListView.Columns.Add(new ListViewColumn(Localization.GetText(Decode("ZJDUyQ\"\u001F1+\u000E\u0008\u0013\u0012:ìíÿõÆ\u0086íÓÛ«¹·", "\u0097¯\u001Fµ</S@"), 0, false), new TextCellView(currentTextField)));
            resultsListView.Columns.Add(new ListViewColumn(Localization.GetText(Decode("", ""), 0, false), new TextCellView(newTextField)));
            // The results header and list stay hidden until the first search completes.
            resultsHeaderLabel.Visible = false;
            resultsListView.Visible = false;

            Label hintLabel = new StyledLabel(Localization.GetText(Decode("¨\u009C\u0092`J|}rB^Y] /\u00151>\n\u0002\u0013UÕèâù÷ËË", "oõ¼Ì«=*"), 0, false)) { Wrap = WrapMode.Word };
            table.Add(hintLabel, 1, 4, 1, 3);

            // This added button becomes PrimaryButton, the one that triggers Replace. It starts
            // disabled because no search has run yet.
            AddButton(Localization.GetText(Decode("ÉÿóÀêÜÝ\u0092¢¾¹½\u0080\u008Fµ\u0091akar2qOAT^%(", "\u00ADg³ÆÆû\u009A3"), 0, false), () => { Replace(); });
            PrimaryButton.Sensitive = false;
            // Called last, after every widget and button exists.
            FinishLayout();
        }
    }
}
