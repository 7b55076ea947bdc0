/*
 * A dialog that searches the workspace for links through the BrainFacade, previews the matches in
 * a list and then packages them as a background activity. The constructor builds the widgets and
 * wires their events. Each edit calls UpdateSearchState, which decides whether Search may run
 * again. Search reads the inputs on the UI thread, runs FindLinks on a worker task and stores the
 * result in _foundLinks, then marshals back with Application.Invoke to fill the list and status
 * text. Package later hands that same list to PackageLinks and keeps the dialog from closing until
 * the worker ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Links;
using WelreLio.Sys.Logging;
using WelreLio.Widgets.Activities;

using Xwt;

namespace WelreLio.Widgets
{
    /// <summary>
    /// Switches between a form panel and a progress panel. Only one is visible at a time: Search
    /// and Package hide the form while their worker runs, and Search's callback shows the form
    /// again when it finishes.
    /// </summary>
    public class LinkPackagerDialog : DialogBoxBase
	{
        /// <summary>
        /// Caps the number of rows put into the results list. It also sets the threshold above
        /// which a note about the cap is added to the status text.
        /// </summary>
        public const int MaxListedLinks = 50;

		private static readonly ILogger _logger = LogManager.GetLogger(Unscramble("ÈËÏóÊÞ¯£ú\u009F\u0087\u009A\u009B\u0083\u0091v#RrLMqYZ\u0017)#6\0\u000B\n2\u0014åçýþ", ""));

        private BrainFacade _facade;

        /// <summary>
        /// Written by the worker task in Search, then read by that search's UI callback and later
        /// by Package. Package therefore uses whatever the most recent search produced.
        /// </summary>
        private List<FoundLink> _foundLinks;

        private Widget _formPanel;
        private Widget _progressPanel;

        private TextEntry _searchEntry;
        private TextEntry _pathEntry;
        private ComboBox _typeCombo;
        private Button _searchButton;
        private Label _statusLabel;
        private Label _resultsLabel;
        private ListView _resultsList;
        private CheckBox _firstOptionCheck;
        private CheckBox _secondOptionCheck;
        private CheckBox _sourcesCheck;
        private ListStore _resultsStore;

		/// <summary>
		/// The five item texts are added to the type combo in BuildDialog. Search maps the selected
		/// text back to a LinkSearchType by comparing it with these fields, so a combo item and its
		/// field must be the same string.
		/// </summary>
		private string _notesItem = Localizer.GetText(Unscramble("¤\u0080\u009E\u0093¿hiF~REQT[\u0001%26\u000E\u000FA\"\u0015ëþõñÔéÏØÙ°", "\u008B1ÌYÈLn\u0098ã"), 0, false);
		private string _youTubeItem = Localizer.GetText(Unscramble("ÖþðÁíÝÞ\u0093\u00AD¿º¼\u0087\u008E¶\u0090`d`q3pC]L'/:\u0019=\u0001\u000F\u001D\u000B", "\u001Do\u0091rö@¨7h"), 0, false);
		private string _linksItem = Localizer.GetText(Unscramble("ÔÓáé(3;2D98", "\u001E%2Í"), 0, false);
		private string _mapsItem = Localizer.GetText(Unscramble("òÒ¬\u00AD\u0091¹º·\u0089\u0083\u0096cjuSwD@\\]o\r7\"8\u0016\u0005\u0013\u0015ÌèíôèÊÅßË", "\\é¿®dyºº"), 0, false);
		private string _urlFilesItem = Localizer.GetText(Unscramble("K}uFh^Sl <?;\u0002\r+\u001F\u001Cèäõ·áÓÚÔß«¯µ\u008D\u00AD\u008A\u009E", ""), 0, false);
		/// <summary>
		/// Fingerprint of every search input as of the last UpdateSearchState call. It starts
		/// empty, so the first non-empty search text always counts as a change.
		/// </summary>
		private string _lastSearchKey = "";

        /// <summary>
        /// Read by OnCloseRequested. It is false only while Package's worker is running.
        /// </summary>
        private bool _canClose = true;

        /// <summary>
        /// Together with _locationField, forms the two columns of _resultsStore. Each is bound to a
        /// TextCellView column of the results list.
        /// </summary>
        private readonly DataField<string> _nameField = new DataField<string>();

		private readonly DataField<string> _locationField = new DataField<string>();

        public LinkPackagerDialog(BrainFacade tFacade)
		{
            _facade = tFacade;

            // BuildDialog must run first, because HookUpControlEvents subscribes to widgets that
            // BuildDialog creates.
            BuildDialog();
            HookUpControlEvents();
        }

        /// <summary>
        /// Every input change goes through UpdateSearchState, so the Search button and OK button
        /// always follow the current inputs. Only the Search button actually starts a search.
        /// </summary>
        void HookUpControlEvents()
        {
            _searchEntry.Changed += delegate {
                UpdateSearchState();
            };

            _pathEntry.Changed += delegate {
                UpdateSearchState();
            };

            _typeCombo.SelectionChanged += delegate {

                // The sources option does not apply to the links search type, so it is turned off
                // and disabled. For other types it is enabled only when the facade has at least
                // one source. Setting State here fires Toggled, which calls UpdateSearchState once
                // before the call below does.
                if (_typeCombo.SelectedText == _linksItem) {
                    _sourcesCheck.Sensitive = false;
                    _sourcesCheck.State = CheckBoxState.Off;
                } else {
                    _sourcesCheck.Sensitive = _facade.Sources.Count > 0;
                }

                UpdateSearchState();
            };

            _firstOptionCheck.Toggled += delegate {
                UpdateSearchState();
            };
            _secondOptionCheck.Toggled += delegate {
                UpdateSearchState();
            };
            _sourcesCheck.Toggled += delegate {
                UpdateSearchState();
            };
            _searchButton.Clicked += delegate {
                Search();
            };
        }

        /// <summary>
        /// Starts a search in three phases. First it chooses the search type and swaps the form for
        /// the progress view. Next a worker task calls FindLinks. Last a UI-thread callback lists
        /// the results and sets the status text and OK button.
        /// </summary>
        void Search()
        {
            LinkSearchType searchType;
            if (_typeCombo.SelectedText == _notesItem) {
                searchType = LinkSearchType.Notes;
            } else if (_typeCombo.SelectedText == _youTubeItem) {
                searchType = LinkSearchType.YouTube;
            } else if (_typeCombo.SelectedText == _linksItem) {
                searchType = LinkSearchType.Links;
            } else if (_typeCombo.SelectedText == _mapsItem) {
                searchType = LinkSearchType.Maps;
            } else if (_typeCombo.SelectedText == _urlFilesItem) {
                searchType = LinkSearchType.UrlFiles;
            } else {
                // Reached only if the selected text matches none of the five items added in
                // BuildDialog.
                throw new InvalidOperationException();
            }
            // The Search button stays disabled after the search ends. UpdateSearchState enables it
            // again only once an input differs from the stored fingerprint.
            _searchButton.Sensitive = false;
            _formPanel.Visible = false;
            _progressPanel.Visible = true;

            BackgroundActivity activity = BackgroundActivity.Create(Localizer.GetText(Unscramble("Î\u00B2¯Ñ×·ÌÅü", "oã\u0016W±\u009Cmu"), 0, false), _facade.Session, _facade.Workspace.Activities, BackgroundActivity.ActivityState.Running, ActivityKind.Search);
            DesktopApp.Host.UpdateActivity(activity);

            // Widget values are read here on the UI thread. The worker task then uses only these
            // locals.
            string searchText = _searchEntry.Text;
            string searchPath = _pathEntry.Text;

            bool firstOption = _firstOptionCheck.State == CheckBoxState.On;
            bool secondOption = _secondOptionCheck.State == CheckBoxState.On;
            bool includeSources = _sourcesCheck.State == CheckBoxState.On;

            Task.Run(delegate {
                bool failedLinks = false;

                try {
                    _foundLinks = _facade.FindLinks(
                        searchType,
                        searchText,
                        searchPath,
                        firstOption,
                        secondOption,
                        includeSources);
                } catch (Exception ex) {
                    // A failed search is logged and becomes an empty result plus a flag. The UI
                    // callback can then count the list and choose the failure message rather than
                    // the empty-result one.
                    _logger.Error(LogMessage.Format(string.Concat(Unscramble("\t+9\u0004\u0018\u001B\u001F\u0012ê«öìÒÎÀÒ\u009C\u0093¸´®¶\u0083\u009A²\u0092mnPv{tHDW#*5wsE", "útãøS÷H0Þ¾"), ex.Message, Unscramble("2)", "\u0083O7\u0012É´ï"), $"{ex}"), Array.Empty<object>()), 113);

                    failedLinks = true;
                    _foundLinks = new List<FoundLink>();
                }

                // The activity is marked finished whether FindLinks succeeded or threw.
                activity.CurrentState = BackgroundActivity.ActivityState.Finished;
                DesktopApp.Host.UpdateActivity(activity);

                // Widget updates must run on the UI thread, so everything after the search is sent
                // back through Application.Invoke.
                Xwt.Application.Invoke(delegate {

                    _formPanel.Visible = true;
                    _progressPanel.Visible = false;

                    int totalFoundCount = _foundLinks.Count;

                    _resultsStore.Clear();

                    List<FoundLink> results;

                    // Despite its name, this list holds every link that is not an attachment, with
                    // no cap. The row loop below applies the cap of MaxListedLinks.
                    var firstFifty = _foundLinks.Where((FoundLink link) => link.Kind != LinkKind.Attachment).ToList();

                    // Decides which results are shown. Non-attachment links are shown if there are
                    // any; otherwise every found link, which can only be attachments, is shown
                    // with a different heading.
                    bool hasNonAttachments = firstFifty.Count() > 0;
                    if (hasNonAttachments) {
                        results = firstFifty;
                        _resultsLabel.Text = Localizer.GetText(Unscramble("ðèð\u00A2¯å²¹¬«u^b`Rc", "tÍtÀÏ?}«\u0011K"), 0, false) + Unscramble("Ä", "©âÅ¬áLÃ°*¿l9");
                    } else {
                        results = _foundLinks;
                        _resultsLabel.Text = Localizer.GetText(Unscramble("ØÚ×òÓççÖݪùÇîòïé\u0089~ÞPË&){tÑÌÇÕÇÊÇÏ¤@^Õ", "\u009DèÆìwc\u0088"), 0, false) + Unscramble("å", "f×\u00ADóHÂ\u0012¦9N@Óú");
                    }

                    // Counts the results chosen for display, before the row cap. The status text
                    // and the overflow note are based on this count.
                    int resultCount = results.Count;

                    int soFar = 0;
                    string stuff;
                    // Rows are added until soFar reaches MaxListedLinks. For example, 73 results
                    // produce 50 rows, and because 73 > 50 the overflow note is added below.
                    foreach (var link in results) {
                        int row = _resultsStore.AddRow();

                        _resultsStore.SetValue(row, _nameField, link.Name);
                        _resultsStore.SetValue(row, _locationField, link.Location);

                        soFar++;
                        if (soFar == MaxListedLinks) break;
                    }

                    // Three status cases. Only attachments or nothing were found without an error,
                    // so the total count is shown. The search failed. Or non-attachment links were
                    // found, so the shown count and the total count are both reported.
                    if (!hasNonAttachments && !failedLinks) {
                        stuff = Localizer.GetText(Unscramble("ÖíØÛ²\u009BâÑÆ¯®³´¬û^pb|Fj\u007fu7cu.)\u001D<BH~KKKKKcchg`((33\0", ""), new string[] { totalFoundCount.ToString(Unscramble("\u0012S", "Ê¿ìäÌR\u0012\n*S")) ?? "" });
                    } else if (failedLinks) {
                        stuff = Localizer.GetText(Unscramble("(\u001C\u0012çËÿüÍÃÝØÚ¡¬\u0094¾¿\u0089\u0083\u0094ÔGqsrnQE\\T\u0002):15\u0010", "\u00A0{»\u0096\\à³,\u008Eâ"), 0, false);
                    } else {
                        stuff = Localizer.GetText(Unscramble(">\u0016èéÕõÆûÕÇÒ¤¯¶\u009E\u0088\u0089\u0083\u0099\u009A+IahNZ\\pR1%6", "¥Ò\u008Cs¢P2M"), new string[] {
                            resultCount.ToString(Unscramble("5²", "æÌ\u008E§ßò\u0081§ìí")) ?? "",
                            totalFoundCount.ToString(Unscramble("Q\u0016", "Òýßn\u0092=ù\u001D")) ?? "" });
                    }

                    if (resultCount > MaxListedLinks)
                        stuff = stuff + Unscramble("Å", "") +
                            Localizer.GetText(Unscramble("©\u00B1ã\u009E¡ðÎÒÏ»²ÈÔ×êàøÿ±¯´°Éý°ÖíológøüÎÚ×É´²¯âÞê¦´±¶Ì\u008Fö", "_\u008BXgÔu8\u0085C"), new string[] { MaxListedLinks.ToString(Unscramble("\u0005b", "Ì¤¹ >ªìÙ3")) ?? "" });

                    _statusLabel.Text = stuff;

                    // OK is enabled only when at least one link was found and every found link is
                    // an attachment.
                    OkButton.Sensitive = !hasNonAttachments && totalFoundCount > 0;

                    _resultsLabel.Visible = true;
                    _resultsList.Visible = true;

                }, true);

            });
        }

        /// <summary>
        /// Packages the current _foundLinks, attachments included. It disables both footer buttons
        /// and clears _canClose, so the dialog cannot be closed or packaged twice while the worker
        /// runs.
        /// </summary>
        void Package()
        {
            // Do the packaging
            OkButton.Sensitive = false;
            CancelButton.Sensitive = false;
            _formPanel.Visible = false;
            _progressPanel.Visible = true;
            _canClose = false;

            BackgroundActivity activity = BackgroundActivity.Create(Localizer.GetText(Unscramble("<èæë×óÀù×É¬¦\u00AD°\u0098\u008A\u008B\u009D\u0097g)\\plOKRQQ!", "·W\\\u000Fì)<"), 0, false), _facade.Session, _facade.Workspace.Activities, BackgroundActivity.ActivityState.Running, ActivityKind.Export);
			DesktopApp.Host.UpdateActivity(activity);

            Task.Run(delegate
            {
                bool failedLinks = false;

                try {
                    // Each progress value from PackageLinks is copied into the activity and pushed
                    // to the host. This happens on the worker thread, not through
                    // Application.Invoke.
                    _facade.PackageLinks(_foundLinks, progress =>
                    {
                        activity.Progress = progress;
                        DesktopApp.Host.UpdateActivity(activity);
                    });
                } catch (Exception ex) {
                    _logger.Error(LogMessage.Format(string.Concat(Unscramble("¶ÎÍË¥Ååëåºä~jjhtoiV*CH\\OG]PM[Þ°íÈ£¬®­»¡í³âÞ¶ªÍÖÄ\u008Eâì°\u0095\u0095\u00F0é³ÂÍÍ", "\u0081Ê¢*Á0Ó\u008E¼÷þ£\u001Ac"), ex.Message, Unscramble("hG", "¬¸\nÖß\u0016¢Ú"), $"{ex}"), Array.Empty<object>()), 190);
                    failedLinks = true;
                }

                activity.CurrentState = BackgroundActivity.ActivityState.Finished;
                DesktopApp.Host.UpdateActivity(activity);

                Xwt.Application.Invoke(delegate {
                    // _canClose must be set back before Close(), because OnCloseRequested would
                    // otherwise refuse the close.
                    _canClose = true;

                    Close();

                    // The error is reported after the dialog has closed. The failure is known only
                    // from the flag set by the catch block.
                    if (failedLinks) {
                        DesktopApp.Host.ShowError(Localizer.GetText(Unscramble("\u0086¸£·\u00ADÈ¨\u0086\u0089lxEqkJH", "~\u009B\u000B\u009Eä¤Vkª"), 0, false), Localizer.GetText(Unscramble("\u0094°\u008E\u0083¯\u009B\u0098VnbuADKqU\"&>?q#\u0015\u0017\u001EòýùøðæÍÆÝ©¼", "Â¸¡Ç"), 0, false));
                    }
                }, true);

            });
        }

        /// <summary>
        /// Returning false cancels a close request, which holds the dialog open while Package's
        /// worker runs.
        /// </summary>
        protected override bool OnCloseRequested()
        {
            return _canClose;
        }

        /// <summary>
        /// Decides whether Search may run by comparing a fingerprint of all inputs with the one
        /// from the previous call.
        /// </summary>
        void UpdateSearchState()
        {
            // Joins the search text, path, combo index and the three check states with separator
            // characters. Any change to any input yields a different key.
            string searchKey = _searchEntry.Text + Unscramble("\u001E", "½°\u009CWz\u008Cë") + _pathEntry.Text + Unscramble("+", "b©\u0002Iï¸Û\u0095YÌÚù¦g") + _typeCombo.SelectedIndex.ToString() +
                                Unscramble("Û", "Ï\u0092\u001F&4Z¹") + (_firstOptionCheck.State == CheckBoxState.On).ToString() + Unscramble("\u000F", "çÉD}n") + (_secondOptionCheck.State == CheckBoxState.On).ToString() +
                                Unscramble("5", "Á²¨åËª¦ª") + (_sourcesCheck.State == CheckBoxState.On).ToString();

            // An empty search text always disables Search, whatever the key.
            if (_searchEntry.Text.Length == 0) {
                _searchButton.Sensitive = false;
            } else if (searchKey != _lastSearchKey) {
                _searchButton.Sensitive = true;
                OkButton.Sensitive = false;
            }
            // Stored on every call, including when the search text is empty. An edit that later
            // restores earlier inputs still differs from the key stored just before it.
            _lastSearchKey = searchKey;
        }

        /// <summary>
        /// Builds the form table of inputs, options, search button, status and results, plus the
        /// hidden progress view. It then adds the footer button that starts Package.
        /// </summary>
        void BuildDialog()
        {
            Title = Localizer.GetText(Unscramble("ã¦z%|I?:/\"&v%|M\u00849\u009A®¨º½8É`\u0005u+yQ0\u009B\u00E7½º2ÉÊ¿\tÖät\u00023", "ZÎË\u0007;`XÃØ"), 0, false);

            Table form = new Table();
            _formPanel = form;

            // The progress panel shows the workspace activities, which are the ones Search and
            // Package create and update.
            ActivityView activityView = new ActivityView(_facade.Workspace.Activities, _facade, false, false, 4, null);
            activityView.HeightRequest = 100;

            _progressPanel = activityView;
            _progressPanel.MarginTop = 25;
            _progressPanel.MarginLeft = _progressPanel.MarginRight = 200;
            _progressPanel.Visible = false;

            VBox by = new VBox();
            Content = by;

            by.PackStart(_formPanel);
            by.PackStart(_progressPanel);

            form.Add(new AppLabel(Localizer.GetText(Unscramble("8ìâ÷ÛÏÌýÓÍ¨ª±¼¤\u008E\u008F\u0099\u0093c%TpNC", "\u0007IÔYs"), 0, false) + Unscramble("\u0098", "\u0082#Æ6R")), 0, 0, 1, 1, false, false, WidgetPlacement.Start, WidgetPlacement.Start);
            _searchEntry = new AppTextEntry() { WidthRequest = 300 };
            form.Add(_searchEntry, 1, 0, 1, 1, false, false, WidgetPlacement.Start, WidgetPlacement.Center);
            form.Add(new AppLabel(Localizer.GetText(Unscramble("ÔýáÿÉ²Í²öÐ\u0083ŒƒqpÂñ\u00A6OÆu=rù* «é¶÷ñî<9}yrpKMTpÆÆ½Æ¬±º¨Í¿±¸«/£ñ¢åõü\n\"\u00101$S7.Z&\u001C\u0014\u0017\u0091", "7j5\u008E²"), 0, false) + Unscramble("h", "¤R\u008DÍG{>")), 0, 1, 1, 1, false, false, WidgetPlacement.Start, WidgetPlacement.Start);
			_pathEntry = new AppTextEntry();
            form.Add(_pathEntry, 1, 1, 1, 1, false, false, WidgetPlacement.Start, WidgetPlacement.Start);
            form.Add(new AppLabel(Localizer.GetText(Unscramble("ÑäÓÒ? ûù÷åìéÕæÖdboã\u001E·\"E:\"-ÊúÍ\u0013N@öùÊÞØ÷ú(z{ª±¬ºÏÌ¸µõØéøáñ¬ÒÓá¹", "«H\u0085Í¯.d"), 0, false) + Unscramble("Û", "Ä£U$\u009A\u000F")), 2, 0, 1, 1, false, false, WidgetPlacement.Start, WidgetPlacement.Start);
            _typeCombo = new AppComboBox() { WidthRequest = 300 };
            // The item order here gives the SelectedIndex used in UpdateSearchState's key. Search
            // compares texts, not indexes.
            _typeCombo.Items.Add(_notesItem);
            _typeCombo.Items.Add(_youTubeItem);
            _typeCombo.Items.Add(_linksItem);
            _typeCombo.Items.Add(_mapsItem);
            _typeCombo.Items.Add(_urlFilesItem);
            // The first item is selected at start. The sources check below therefore uses the rule
            // for types other than links.
            _typeCombo.SelectedIndex = 0;
            form.Add(_typeCombo, 3, 0, 1, 1, false, false, WidgetPlacement.Start, WidgetPlacement.Start);

            var layout = new HBox();

            _firstOptionCheck = new AppCheckBox(Localizer.GetText(Unscramble("Ec\u007F|^HIf^2%14;!\u0005\u0012\u0016îï¡ßúÊÄÀÜ\u0083¦½°", "\u0087\u0081í\u0081\u00AAÛ\u0085Ç"), 0, false));
            _firstOptionCheck.State = CheckBoxState.Off;
            _secondOptionCheck = new AppCheckBox(Localizer.GetText(Unscramble("}+'4\u00160\u0001>\u0016\níéìóÙÍÊÞÖ§é\u009C°»\u0086\u0092", "®ª×êÃ\u008Bý\u0096É\u001F"), 0, false));
            _secondOptionCheck.State = CheckBoxState.Off;

            layout.PackStart(_firstOptionCheck);
            layout.PackStart(_secondOptionCheck);

            form.Add(layout, 3, 1, 1, 1, false, false, WidgetPlacement.Start, WidgetPlacement.Start);

            var FrmLayout = new HBox();

            _sourcesCheck = new AppCheckBox(Localizer.GetText(Unscramble(",\u0018\u0016\u001BÇãðÉÇÙÜÖÝ\u00A0\u0088º»\u008D\u0087\u0088Ø²k`jIDDJUI-$<", "âò4¾ŰÁŒš"), 0, false));
            // Enabled only when the facade has at least one source. The type combo handler applies
            // the same rule.
            _sourcesCheck.Sensitive = _facade.Sources.Count > 0;
            _sourcesCheck.State = CheckBoxState.Off;

            FrmLayout.PackStart(_sourcesCheck);

            form.Add(FrmLayout, 3, 2, 1, 1, false, false, WidgetPlacement.Start, WidgetPlacement.Start);

            var HBox = new HBox();

            // Search starts disabled, and UpdateSearchState enables it once search text is
            // entered.
            _searchButton = new AppButton(Localizer.GetText(Unscramble("ÂÔÑÒtßöôöÍÓ¹ÑÏ\u008DÛ\u009e´ÌmŇfŽøæĚÅÈ×ÀæĆàŃ³ÖwÄ%:tø3ÔiċìĤ)^©", "A*µ\u00863\u0015\\rÖ¼"), 0, false)) { Sensitive = false };
            _statusLabel = new AppLabel();

            HBox.PackStart(_searchButton);
            HBox.PackStart(_statusLabel);

            form.Add(HBox, 1, 2, 1, 2, false, false, WidgetPlacement.End, WidgetPlacement.Center);

            _resultsLabel = new AppLabel(Localizer.GetText(Unscramble("kÆÉÊÈ³º¸Á¿¡ï\u00AD¢Â|æÀÒËÑüõÇÓè\u0099ìÖÌã\u00950.=?>LN뜨à\u0013ûúë@!*ç\u0081»~ed.ÇÑáÚIOIV&tssÒ", "1FåMC¦M\u001F\u001D0\u00933mý"), 0, false) + Unscramble("ä", "\u0099Qµ>_\u0005"));
            form.Add(_resultsLabel, 0, 3, 1, 1, false, false, WidgetPlacement.Start, WidgetPlacement.Start);

            _resultsList = new ListView() { HeightRequest = 180 };

            form.Add(_resultsList, 1, 3, 1, 3, false, false, WidgetPlacement.Start, WidgetPlacement.Start);

            _resultsStore = new ListStore(_nameField, _locationField);
            _resultsList.DataSource = _resultsStore;
            _resultsList.Columns.Add(new ListViewColumn(Localizer.GetText(Unscramble("ý«§´\u0096°\u0081¾\u0096\u008AnhsrZLM_U&f\r3;\u000B\u0019\u0017", "/Y"), 0, false), new TextCellView(_nameField)));
            _resultsList.Columns.Add(new ListViewColumn(Localizer.GetText(Unscramble("4\u0010îãÏûøñÏÁÔÞ¥¨\u0090²\u0083\u0085\u009F\u0090ÐGk`~P", "Áü\u009Fã÷Å"), 0, false), new TextCellView(_locationField)));

            // The results heading and list stay hidden until the first search's UI callback shows
            // them.
            _resultsLabel.Visible = false;
            _resultsList.Visible = false;

            Label infoLabel = new AppLabel(Localizer.GetText(Unscramble("Ec\u007F|^HIf^2%14;!\u0005\u0012\u0016îï¡ÁüÖÅÛ×§", "#\tº\u001C\u008DT`\"%}æª)"), 0, false)) { Wrap = WrapMode.Word };
            form.Add(infoLabel, 1, 4, 1, 3, false, false, WidgetPlacement.Start, WidgetPlacement.Start);

            // This footer button starts packaging and does not itself check whether a search has
            // run.
            AddFooterButton(Localizer.GetText(Unscramble("ÓõÍÎðÖÛ\u0094¨¤·\u0083\u008A\u0095³\u0097ga{|\u000C{UGR$/6", "\u0008ø\t\u008B"), 0, false), delegate {
                Package();
            });

            // OK starts disabled. Search's result callback enables it and UpdateSearchState
            // disables it again.
            OkButton.Sensitive = false;
            BuildFooter();
        }

        /// <summary>
        /// Turns each character of text into a new one by XOR with a mask built from key. The
        /// output has the same length as text, and because XOR undoes itself, running the result
        /// through again with the same key restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the first four key characters, cast to char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // Because % binds tighter than ^, the mask for position i is (seed + 7·i) % 255.
                // For example, a seed of 300 gives masks 45, 52 and 59 for the first three
                // characters.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
	}
}
