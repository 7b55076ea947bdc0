/*
 * Collects a name, a family name, one of five domain options and two check-box options, runs a
 * search through the session on a background task, and lists the results, capped at
 * MaxDisplayedRows rows. ApplyResults can then pass those results to the session. BuildUi must run
 * before AttachEvents, because the handlers attach to widgets that BuildUi creates. Every input
 * change goes through OnCriteriaChanged, which controls the search button. Search fills
 * _searchResults and decides whether __xxx_x__xxx_xxx_x_x_x is enabled, and ApplyResults consumes
 * _searchResults. Both long steps swap the form for a spinner, report a progress object, and
 * return to the UI thread with Application.Invoke before touching widgets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    /// <summary>
    /// Dialog used to help on search entity
    /// </summary>
    public class SearchDialog : _xxxx_x____x_xx_x____x_x
    {
        /// <summary>
        /// Caps the rows added to _resultStore, and decides whether the result message gets the
        /// extra note about the limit.
        /// </summary>
        public const int MaxDisplayedRows = 50; // maximum number of row to display

        private _x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx _session;
        /// <summary>
        /// Null until the first Search completes, then replaced on each search; on a failed search
        /// it becomes an empty list, so later Count calls still work. ApplyResults passes it to the
        /// session as it stands.
        /// </summary>
        private List<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x_xx___xx_xx__xxxx__> _searchResults;
        /// <summary>
        /// The form and the spinner share one VBox and are toggled by visibility, so at most one of
        /// them is visible during a search or apply.
        /// </summary>
        private Widget _formWidget;
        private Widget _spinnerWidget;
        private TextEntry _nameEntry;
        private TextEntry _familyNameEntry;
        private ComboBox _domainCombo;
        private Button _searchButton;
        private Label _resultLabel;
        private Label _legendLabel;
        private ListView _resultList;
        private CheckBox _firstOptionCheckBox;
        private CheckBox _secondOptionCheckBox;
        private ListStore _resultStore;
        /// <summary>
        /// These five localized labels serve both as the combo items and as the keys that Search
        /// compares SelectedText against, so the mapping is by text, not by index.
        /// </summary>
        private string _domainOption1 = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("M{wDf@Qn&:=9<\u0003)\u001D\u001Aîæ÷¹ÊÍÃÆÝ©¼\u0081·°\u0081\u0098", ""), 0, false);
        private string _domainOption2 = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u0080%z\u0004E¸"), 0, false);
        private string _domainOption3 = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("3\u0015íîÐöûôÈÄ×£ªµ\u0093·\u0084\u0080\u009C\u009D,EyyuiMQ_-;", "ð@\u0094¯àÅ\u0082ø"), 0, false);
        private string _domainOption4 = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("k]U&\u0008>3\u000C\0\u001C\u001F\u001BâíËÿüÈÄÕ\u0097\u0085¿º°®\u008D\u008B\u009D´odoauLDB", "Ý\u001ETÜ\u000C\u00A0]\u0088Ð÷"), 0, false);
        private string _domainOption5 = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("M{wDf@Qn&:=9<\u0003)\u001D\u001Aîæ÷¹ßÑØÒÙ©\u00AD«\u0083¯\u0088\u0098", ";Óö\u0005-\rëbf"), 0, false);

        /// <summary>
        /// Holds the criteria string built at the previous change event, so OnCriteriaChanged can
        /// tell whether anything really changed.
        /// </summary>
        private string _lastCriteria = "";

        /// <summary>
        /// False only while ApplyResults is running, which makes OnCloseRequested refuse to close
        /// the dialog until the background work ends.
        /// </summary>
        private bool _canClose = true;
        /// <summary>
        /// The same field instances key both the ListStore columns and the TextCellView bindings; a
        /// new instance would not match the store's columns.
        /// </summary>
        private readonly DataField<string> _nameField = new DataField<string>(); // name
        private readonly DataField<string> _typeField = new DataField<string>(); // type
        
        /// <summary>
        /// The session is stored first because BuildUi reads it for the spinner, and AttachEvents
        /// runs last because its handlers need the widgets BuildUi creates.
        /// </summary>
        public SearchDialog(_x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx session)
        {
            _session = session;
            BuildUi();
            AttachEvents();
        }

        /// <summary>
        /// Every criteria widget routes to OnCriteriaChanged, so the enabled state of the search
        /// and action widgets is decided in one place; only the search button starts work.
        /// </summary>
        private void AttachEvents()
        {
            _nameEntry.Changed += (sender, e) =>
            {
                OnCriteriaChanged();
            };

            _familyNameEntry.Changed += (sender, e) =>
            {
                OnCriteriaChanged();
            };

            //domain
            _domainCombo.SelectionChanged += (sender, e) =>
            {
                OnCriteriaChanged();
            };

            _firstOptionCheckBox.Toggled += (sender, e) =>
            {
                OnCriteriaChanged();
            };

            _secondOptionCheckBox.Toggled += (sender, e) =>
            {
                OnCriteriaChanged();
            };

            //search
            _searchButton.Clicked += (sender, e) =>
            {
                Search();
            };
        }

        /// <summary>
        /// Turns a coded string into text by XORing each character with a mask derived from the
        /// key; the same call also encodes, since XOR is its own inverse.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The seed is the sum of the first four key characters, cast to char, so a sum above
            // 65535 wraps around.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask for position i is (seed + 7i) mod 255, so it stays in 0..254 and only
                // the low eight bits of each character change; for example, seed 100 at i = 2
                // gives a mask of 114.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Maps the selected domain, locks the form behind the spinner, queries the session off the
        /// UI thread, and then fills the list and the messages back on the UI thread.
        /// </summary>
        private void Search()
        {
            _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xxx_xx___x__x_x_x domain;
            if (_domainCombo.SelectedText == _domainOption1)
            {
                domain = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xxx_xx___x__x_x_x.__xx_xxx_xx_xxx_xx;
            }
            else if (_domainCombo.SelectedText == _domainOption2)
            {
                domain = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xxx_xx___x__x_x_x.___xx_x____x_xxxxx;
            }
            else if (_domainCombo.SelectedText == _domainOption3)
            {
                domain = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xxx_xx___x__x_x_x.__x_x_x_xxx_x_x__x_x;
            }
            else if (_domainCombo.SelectedText == _domainOption4)
            {
                domain = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xxx_xx___x__x_x_x._xx__x_xx_xxx_x_x_x;
            }
            else if (_domainCombo.SelectedText == _domainOption5)
            {
                domain = _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x__xxx_xx___x__x_x_x._xx___xxx_x___x_xx_;
            }
            else
            {
                // Thrown before any widget is changed, so an unmatched selection leaves the form
                // as it was; the combo starts at index 0, so a match exists by default.
                throw new InvalidOperationException();
            }
            // The search button stays disabled after the search ends; only a later criteria change
            // through OnCriteriaChanged can enable it again.
            _searchButton.Sensitive = false;
            _formWidget.Visible = false;
            _spinnerWidget.Visible = true;

            var progress = __x__xxx_____xxxx_x__xx.___xxx_xxxx_xx____x___xx
            (
                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ìÓ\u0003ü\u0002A\\è"), 0, false),
                _session.___x_x______x_x__x,
                _session._x_xxx___xxx_xx_xx_x___.__x__xxx__xxx__xxxx___x,
                __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.________x_xxx_xx__x___x,
                _x_xx_x___xx_xx___x_x__.________xxxxxxx__x_x___x
            );
            // Reported once at the start; the same object is updated and reported again when the
            // task ends, whether the query succeeded or failed.
            ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(progress);

            // Fetch the data
            string name = _nameEntry.Text;
            string familyName = _familyNameEntry.Text;
            // All inputs are read here on the UI thread, so the background task works only on
            // these local copies and never reads widgets.
            bool firstOption = _firstOptionCheckBox.State == CheckBoxState.On;
            bool secondOption = _secondOptionCheckBox.State == CheckBoxState.On;
            Task.Run(() =>
            {
                bool failed = false;
                try
                {
                    // Runs on a thread-pool thread; the results are read later inside the
                    // Application.Invoke callback, after this assignment has finished.
                    _searchResults = _session.__xx_xx__xx_x__x____xx_(domain, name, familyName, firstOption, secondOption);
                }
                catch (Exception ex)
                {
                    Logger._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("\u0092¦\u0086\u0089\u0083\u008Ekf~7zP^ZT&h\u001F$8\u0012\u0002\u0017\u000EÆîàñÝÍÎãÝÏª¬·¾ÂÄÐ", "Í@ìÜËhºn-*\u001B´z") + ex.Message + DecodeString("¤\u009B", "\u0085î³bw\u0093kY[") + $"{ex}"));
                    failed = true;
                    // An empty list keeps the UI code below uniform: totalCount becomes 0, nothing
                    // passes the filter, and the failure message is chosen.
                    _searchResults = new List<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x_xx___xx_xx__xxxx__>();
                }

                // This status is set on both the success and the failure path, before the UI is
                // updated.
                progress._xx___xx__x__x____x_xxx_ = _xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.________xx__xx__x_x_x;
                ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(progress);

                // Widget changes must happen on the UI thread, so the whole display update is
                // posted here.
                Application.Invoke(() =>
                {
                    _formWidget.Visible = true;
                    _spinnerWidget.Visible = false;

                    int totalCount = _searchResults.Count;
                    _resultStore.Clear();
                    // Keeps only results whose _xx___x________x_x___ differs from one specific
                    // value; these are preferred for display when at least one exists.
                    List<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x_xx___xx_xx__xxxx__> filtered = _searchResults.Where(result => result._xx___x________x_x___ != _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x____xx__x_x_xx__x_x_.___x_x__________x___x_x).ToList();

                    bool hasFiltered = filtered.Count() > 0;
                    List<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x_xx___xx_xx__xxxx__> displayed;
                    if (hasFiltered)
                    {
                        displayed = filtered;
                        _legendLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u0094®\u007FsZ8¡ea-Ç"), 0, false) + DecodeString("g", "d.G\u0083ÒÏ1¾G¾");
                    }
                    else
                    {
                        // When nothing passes the filter, every result is shown instead, under a
                        // different legend.
                        displayed = _searchResults;
                        _legendLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "Û\u0086£É|ò"), 0, false) + DecodeString("\u007F", "ä.[ÖÂI\u009CVÞä4");
                    }

                    // Fill list
                    int displayedCount = displayed.Count;
                    int addedRows = 0;
                    // With 120 displayed results, the loop adds rows 1 to 50 and breaks, so the
                    // store never holds more than MaxDisplayedRows rows.
                    foreach (var result in displayed)
                    {
                        int row = _resultStore.AddRow();
                        _resultStore.SetValue(row, _nameField, result._________x__x_xxxx_x_xx);
                        _resultStore.SetValue(row, _typeField, result.____x__x_xxx_xx______xxx);
                        addedRows++;
                        if (addedRows == MaxDisplayedRows)
                            break;
                    }

                    string message;
                    // A failed search always has an empty list and so no filtered results; testing
                    // !failed here makes a failure fall through to its own message.
                    if (!hasFiltered && !failed)
                    {
                        message = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("½jduYqB\u007FQK.(32\u001A\u000C\r\u001F\u0015æ¦Â÷éÇÃ×Ê\u0086¨»»¸", "¢ÂIMÏ\u009A.g¥\u0003\u0010Ç1"), totalCount.ToString(DecodeString("Ó\u0094", "\u0081ú\u000C\u0015")));
                    }
                    else if (failed)
                    {
                        message = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "$\u00A0\u0007`hO\u0091iv\""), 0, false);
                    }
                    else
                    {
                        message = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("×ññÂìÚß\u0090¬\u00A0»¿\u0086\u0089·\u0093ce\u007Fp0`^AU3;\t9(\n\u000F", "yÊ÷U\u0018Ç¶\u001E"), displayedCount.ToString(DecodeString("®×", "\u0004\r\u0092=ºÄÃhË\u0015½PPÌv^")), totalCount.ToString(DecodeString("\u0003d", "B¿üN\u00172")));
                    }

                    // Uses displayedCount, not the number of rows added: with 73 results, 50 rows
                    // are shown and the note is appended, while exactly 50 results add no note.
                    if (displayedCount > MaxDisplayedRows)
                    {
                        message = message + DecodeString("Á", "¤\u0086¿ö-Ý\u000Ck") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("Ce}~`FKdX4'3:\u0005#\u0007\u0014\u0010ìí¿ÞöÔÞÀö£±\u0083¿±\u0092\u0082", "Kq\n>µ\u00AD\u0090Ïqe"), MaxDisplayedRows.ToString(DecodeString("\u0002c", "")));
                    }

                    _resultLabel.Text = message;
                    // Enabled only when results exist but none pass the filter; for example, 3
                    // results that are all excluded enable it, while a failed or empty search
                    // leaves it disabled.
                    __xxx_x__xxx_xxx_x_x_x.Sensitive = !hasFiltered && totalCount > 0;

                    // The legend and the list are hidden by BuildUi and become visible only after
                    // the first search completes.
                    _legendLabel.Visible = true;
                    _resultList.Visible = true;
                }, true);
            });
        }

        /// <summary>
        /// Hands _searchResults to the session with determinate progress, and blocks closing until
        /// it finishes, then closes the dialog in every case.
        /// </summary>
        private void ApplyResults()
        {
            __xxx_x__xxx_xxx_x_x_x.Sensitive = false;
            sy.Sensitive = false;
            _formWidget.Visible = false;
            _spinnerWidget.Visible = true;
            // From here until the completion callback, OnCloseRequested returns false, so the user
            // cannot close the dialog while the session works on the results.
            _canClose = false;

            _xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx progress = __x__xxx_____xxxx_x__xx.___xxx_xxxx_xx____x___xx
            (
                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u00140\u000E\u0003/\u001B\u0018ÑïáôþÅÈðÒ£¥¿°ð·\u0089\u0083\u0096cjyyy", "s¡\u0095§\u008Aäfú\u0099ù¿\u00AD¡¼"), 0, false),
                _session.___x_x______x_x__x,
                _session._x_xxx___xxx_xx_xx_x___.__x__xxx__xxx__xxxx___x,
                __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.________x_xxx_xx__x___x,
                _x_xx_x___xx_xx___x_x__.Determinate
            );

            ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(progress);

            Task.Run(() =>
            {
                bool failed = false;
                try
                {
                    // The callback runs on whatever thread the session calls it from; each value
                    // is written to the progress object and reported immediately.
                    _session._xx_xxxxxxx___x__x__x__x(_searchResults, progressValue =>
                    {
                        progress._x_x__xx_x___x___x_x_x = progressValue;
                        ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(progress);
                    });
                }
                catch (Exception ex)
                {
                    Logger._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("ÁóñüÐÓÇÚÒã®¤ª¶\u0088\u008AÔ¾{ormkCk]U&\u0008>3\u000C\0\u001C\u001F\u001Bâí¯»½", "Dß9'Z2{\\³.") + ex.Message + DecodeString("|S", "") + $"{ex}"));
                    failed = true;
                }

                // Reached on both success and failure, so the progress display always gets a final
                // status.
                progress._xx___xx__x__x____x_xxx_ = _xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.________xx__xx__x_x_x;
                ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(progress);
                Application.Invoke(() =>
                {
                    // Restored before Close, because OnCloseRequested returns this flag and would
                    // otherwise refuse the close.
                    _canClose = true;
                    Close();

                    // The error message is shown after the dialog has closed; on success nothing
                    // more is shown.
                    if (failed)
                    {
                        ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("x69=+N\"\u001C\u0007\u0013ñÞøìóÃ", ""), 0, false),
                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÕóÏÌîØÙ\u0096®¢µ\u0081\u0084\u008B±\u0095eg}~\u000EbVVY3>871%\u000C\u0001\u001Cêý", "Ùg1!\u0018j\u0091("), 0, false));
                    }
                }, true);
            });
        }

        protected override bool OnCloseRequested()
        {
            return _canClose;
        }

        /// <summary>
        /// Rebuilds a single string from all criteria, and enables the search button only for a
        /// non-empty name whose criteria differ from those at the previous change event.
        /// </summary>
        private void OnCriteriaChanged()
        {
            // The separators between parts keep different splits of the same characters from
            // producing an equal string when the two names are joined.
            string criteria = _nameEntry.Text + DecodeString("¼", "") + _familyNameEntry.Text + DecodeString("Õ", "5\u00AD2\u0094,Üof\u0087¬") + _domainCombo.SelectedIndex.ToString() + DecodeString("\u0090", "ÐF>\u0097") + (_firstOptionCheckBox.State == CheckBoxState.On).ToString() + DecodeString("I", "") + (_secondOptionCheckBox.State == CheckBoxState.On).ToString();
            // An empty name always disables searching, whatever the other criteria are.
            if (_nameEntry.Text.Length == 0)
            {
                _searchButton.Sensitive = false;
            }
            else if (criteria != _lastCriteria)
            {
                // Changed criteria make the shown results stale, so the action widget is disabled
                // until a new search enables it again.
                _searchButton.Sensitive = true;
                __xxx_x__xxx_xxx_x_x_x.Sensitive = false;
            }
            // Updated even when the name is empty, so the comparison is always against the
            // previous event, not against the criteria of the last search.
            _lastCriteria = criteria;
        }

        /// <summary>
        /// Lays out the form in a Table, with labels and inputs in the first rows, then the button
        /// row, legend, result list and info text below, and the spinner packed under the table.
        /// </summary>
        private void BuildUi()
        {
            Title = ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("çÁÁÒüª¯\u0080¼\u0090\u008B\u008F\u0096\u0099@bsuO@\0aU7&4", "Í*âÆ&ªT-O§m\u009C"), 0, false);

            var table = new Table();
            _formWidget = table;

            // The spinner is created hidden; Search and ApplyResults show it while the form is
            // hidden.
            _spinnerWidget = new _xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._x_xx__xxxxx____x_x_x__x(_session._x_xxx___xxx_xx_xx_x___.__x__xxx__xxx__xxxx___x, _session, false) { HeightRequest = 100 };
            _spinnerWidget.MarginTop = 25;
            _spinnerWidget.MarginLeft = _spinnerWidget.MarginRight = 200;
            _spinnerWidget.Visible = false;

            var content = new VBox();
            Content = content;
            content.PackStart(_formWidget);
            content.PackStart(_spinnerWidget);

            // NAME
            table.Add(new _x_xx__xx_x__xxx_xx_x_x(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÌøöûçÃÐé§¹¼¶½\u0080¨\u009A\u009Bnfw9XLBW", "Oãhîõb&>lì\u0092"), 0, false) + DecodeString("ê", "\\¸óÇ")), 0, 0);
            _nameEntry = new _x__x_xx_x_xx_xxxx______() {WidthRequest = 300};
            table.Add(_nameEntry, 1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Center);

            // FAMILLY NAME
            table.Add(new _x_xx__xx_x__xxx_xx_x_x(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false) + DecodeString("j", "J¯Ô\u00813yyÃãß\u0011ö")), 0, 1);
            _familyNameEntry = new _x__x_xx_x_xx_xxxx______();
            table.Add(_familyNameEntry, 1, 1);

            // DOMAIN
            table.Add(new _x_xx__xx_x__xxx_xx_x_x(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("D`~s_KHa_1$.58 \u0002\u0013\u0015ïà\u00A0Üò", ""), 0, false) + DecodeString("\u0089", "[\u0019¾\u0080")), 2, 0);
            _domainCombo = new ___xxxx__x___xx__x__x___() { WidthRequest = 300 };
            _domainCombo.Items.Add(_domainOption1);
            _domainCombo.Items.Add(_domainOption2);
            _domainCombo.Items.Add(_domainOption3);
            _domainCombo.Items.Add(_domainOption4);
            _domainCombo.Items.Add(_domainOption5);
            // Selecting the first option up front means SelectedText matches _domainOption1 until
            // the user changes it.
            _domainCombo.SelectedIndex = 0;
            table.Add(_domainCombo, 3, 0);

            // CHECKBOX
            var checkBoxes = new HBox();
            _firstOptionCheckBox = new __x__x_x______xxxxxxx__x(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("¼kgtVpA~VJ-),3\u0019\r\n\u001E\u0016ç©ÇòòÌØÔûÞµ¨", ")çm|fÑ\r\u0097÷\u0003Ü"), 0, false)) { State = CheckBoxState.Off };
            _secondOptionCheckBox = new __x__x_x______xxxxxxx__x(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "¤î\u0019Ä"), 0, false)) { State = CheckBoxState.Off };
            checkBoxes.PackStart(_firstOptionCheckBox);
            checkBoxes.PackStart(_secondOptionCheckBox);
            table.Add(checkBoxes, 3, 1);

            // BUTTONS
            var buttons = new HBox();
            // Starts disabled, because the name entry is empty; OnCriteriaChanged enables it once
            // a name is typed.
            _searchButton = new __x_xx___xx_x___x__x_xx_(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u00135\r\u000E0\u0016\u001BÔèä÷ÃÊÕó×¤\u00A0¼½Ï¸\u009D\u0093\u008Blid", "¸\u0096\u0093r^¶."), 0, false)) { Sensitive = false };
            _resultLabel = new _x_xx__xx_x__xxx_xx_x_x();
            buttons.PackStart(_searchButton);
            buttons.PackStart(_resultLabel);
            table.Add(buttons, 1, 2, 1, 3, false, false, WidgetPlacement.Start, WidgetPlacement.Center);

            // Legend
            _legendLabel = new _x_xx__xx_x__xxx_xx_x_x(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "Î>ì,6"), 0, false) + DecodeString("q", "õêe\u0005C\u001Cq"));
            table.Add(_legendLabel, 0, 3);

            // Results
            _resultList = new ListView() { HeightRequest = 180 };
            table.Add(_resultList, 1, 3, 1, 3);

            // The store's columns are the two DataField instances that the list columns below bind
            // to through TextCellView.
            _resultStore = new ListStore(_nameField, _typeField);
            _resultList.DataSource = _resultStore;

            _resultList.Columns.Add(new ListViewColumn(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("k]U&\u0008>3\u000C\0\u001C\u001F\u001BâíËÿüÈÄÕ\u0097\u0082¢¨º®\u0086", "É¡Xiñ"), 0, false), new TextCellView(_nameField)));

            // type
            _resultList.Columns.Add(new ListViewColumn(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÒòÌÍñÙÚ\u0097©£¶\u0080\u008B\u008A²\u0094d`|}\u000FiIBX6", "?ä¿°\u008DÊê"), 0, false), new TextCellView(_typeField)));


            // Hidden until a search fills them, so an empty list and legend are never shown.
            _legendLabel.Visible = false;
            _resultList.Visible = false;

            Label infoLabel = new _x_xx__xx_x__xxx_xx_x_x(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÊúôÅéÁÒï¡»¾¸\u0083\u0082ª\u009C\u009Dhdu7wF\\[U--", "\u00078\u001B2\u001Eð¢ßÛ¸ü"), 0, false)) { Wrap = WrapMode.Word };
            table.Add(infoLabel, 1, 4, 1, 3);

            // ApplyResults is run through this callback; the action widget stays disabled until
            // Search enables it.
            _x_xx__x___x_x__x__x__x_(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÁçûøâÄÕêÚ¶¡µ¸\u0087\u00AD\u0099\u0096\u0092ij:IGY\\V] ", "(æ\u0099ÞBü½\u008B6¨SU@=\u0087\u0097ô"), 0, false), () =>
            {
                ApplyResults();
            });
            __xxx_x__xxx_xxx_x_x_x.Sensitive = false;
            _xx___x__x_xx_xxxxx___x();
        }

        /// <summary>
        /// A static field initializer may call DecodeString, because it is a static method; the
        /// instance fields above also rely on it.
        /// </summary>
        private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Logger = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeString("\u00050:$\u001F\u0015\u0012ì§ÔòíÎØÜÊï\u008E¦¸¹¥\u0085\u0096«dxcw~Ao[X,()", "ÌSy·"));

    }
}
