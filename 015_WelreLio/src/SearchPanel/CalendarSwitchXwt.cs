/*
 * Lets the user choose which calendar a session's brain uses. The constructor builds the window,
 * gets the calendar service for the session's client and loads the list, then reloads it each time
 * the application is activated until Dispose unsubscribes. LoadCalendars fetches accounts and the
 * stored calendar ID on a background task and rebuilds the list on the UI thread. Row 0 is a fixed
 * default entry, each later row maps through _rowSelections to an authorization and calendar ID,
 * and _selectedRow holds the committed row. Picking another row asks for confirmation, saves the
 * choice in the background, and commits _selectedRow only on success, otherwise restoring the
 * previous row.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Desktop;
using WelreLio.Desktop.Accounts;
using WelreLio.Desktop.Controls;
using Xwt;

namespace WelreLio.SearchPanel;

public class CalendarSwitchXwt : BaseWindow {
    private Button _addAccountButton;
    private ListView _calendarList;
    private ListStore _calendarStore;
    /// <summary>
    /// Single string column holding each row's display text.
    /// </summary>
    private DataField<string> _labelField = new DataField<string>();
    /// <summary>
    /// Keyed by store row index; row 0, the default entry, never has an entry, and lookups happen
    /// only for rows 1 and up.
    /// </summary>
    private readonly Dictionary<int, CalendarSelection> _rowSelections = new Dictionary<int, CalendarSelection>();
    private Label _infoLabel;
    /// <summary>
    /// Row that matches the saved setting; the list is reselected to it after a cancel, a deselect
    /// or a failed save.
    /// </summary>
    private int _selectedRow;
    private WelreLio.Sync.Calendar.CalendarService _calendarService;
    private WelreLio.Sync.SyncSession _session;
    private static readonly Core.Logging.ILogger Log = Core.Logging.LogManager.GetLogger("CalendarSwitchXwt.cs");

    public CalendarSwitchXwt(WelreLio.Sync.SyncSession session) {
        _session = session;
        BuildUi();
        _calendarService = DesktopApp.Services.GetCalendarService(session.Client);
        LoadCalendars();
        // Application.Activated is static, so this subscription keeps the window reachable until
        // Dispose removes it.
        Xwt.Application.Activated += OnApplicationActivated;
    }

    private void OnApplicationActivated(object? sender, EventArgs e) {
        LoadCalendars();
    }

    protected override void Dispose(bool disposing) {
        Xwt.Application.Activated -= OnApplicationActivated;
        base.Dispose(disposing);
    }

    /// <summary>
    /// Pairs the account authorization with the calendar ID that SetCalendar needs for one row.
    /// </summary>
    private struct CalendarSelection {
        public Guid AuthorizationId;
        public string CalendarId;
    }

    /// <summary>
    /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first four
    /// characters; for seed 100 and i = 2 the mask is 114, and applying it twice gives back the
    /// input.
    /// </summary>
    private static string DecodeString(string text, string key) {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++) {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    private void BuildUi() {
        Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "T`ÓQ?"), 0);
        Padding = 0;
        VBox mainBox = new VBox();
        Content = mainBox;
        VBox contentBox = new VBox() {
            Margin = 15,
        };
        mainBox.PackStart(contentBox);
        _infoLabel = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ìÆ×Ñ«¬ü\u009E\u008F\u0088\u0089\u0099\u0099Gj~|NCOGo&>%11\u0001\u001EZ7íèôþðÂ", "\u009CèAáük\u0005"), 0)) {
            Wrap = WrapMode.Word
        };
        contentBox.PackStart(_infoLabel);
        _calendarList = new ListView();
        _calendarList.SelectionMode = SelectionMode.None;
        _calendarList.SelectionChanged += OnSelectionChanged;
        _calendarList.WidthRequest = 400;
        _calendarList.HeightRequest = 260;
        _calendarStore = new ListStore(_labelField);
        _calendarList.DataSource = _calendarStore;
        // One column bound to _labelField with headers hidden, so each row shows only its label.
        _calendarList.Columns.Add("a", _labelField);
        _calendarList.HeadersVisible = false;
        contentBox.PackStart(_calendarList, expand: true);
        _calendarList.SetFocus();

        _addAccountButton = new ThemedButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 0));
        contentBox.PackStart(_addAccountButton);
        // Reloads the list right after Connect returns so a newly connected account's calendars
        // appear.
        _addAccountButton.Clicked += delegate {
            AccountConnector connector = new AccountConnector(_session.Client);
            connector.Connect(AccountProvider.Calendar);
            LoadCalendars();
        };
    }

    private void LoadCalendars() {
        // Service calls run off the UI thread, and every store, label and dialog update below
        // happens inside Application.Invoke.
        Core.TaskHelper.EnableExceptionLogging(Task.Run(delegate {
            Common.Results.Result<List<Common.Calendars.CalendarAccount>> accountsResult = _calendarService.GetCalendarAccounts();
            string currentCalendarId = _calendarService.GetCalendarSettings(_session.BrainId).CalendarId;
            Application.Invoke(delegate {
                // On failure a message is shown and the first error logged, leaving the current
                // list and selection untouched.
                if (accountsResult.HasErrors()) {
                    DesktopApp.Dialogs.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("z,-?5\u0006F(\u0019\u0012ãç÷ÚÁËËÛØ¢¸\u0082½«\u0092\u0084\u009A\u009Cp$EqkJH", ""), 0), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("KgnLX\u001F\u007FZ((&2\u0001,\u0002\u0005\u0011÷ÈöîÀÁÃÅñ«¬µ¼\u0084", ""), 0), new string[1] {
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÓíëÒÂÚ\u0095\u0081¥¿¤»", "³\u0012·\u0014é@@«µ"), 0)
                    });
                    Log.Error(Core.Logging.LogMessage.Create(DecodeString("pU4$+8z\u0010K\u0015\u001Cô§íôðÆÄÕÙÍµí¸²\u0091\u009DÞ×¬clgtL\u0013\u0010", "") + accountsResult.Errors[0]));
                }
                else {
                    // Both are cleared together so the indices in _rowSelections match the rows
                    // rebuilt below.
                    _calendarStore.Clear();
                    _rowSelections.Clear();
                    bool flag = false;
                    // Row 0 is always the default option, and _selectedRow starts there so it
                    // stays selected unless a calendar matches the stored ID.
                    _calendarStore.SetValue(_calendarStore.AddRow(), _labelField, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0096°\u0081\u008B\u0081\u0092ÒCd}~LBmTP&$59-5\u0008\0\u000Fëç÷ä°ëÃàÃ¯«§¤²\u008A\u0082\u0088\u0098ua`x", "ñËÊJw\rä_\u009Aáu"), 0));
                    _selectedRow = 0;
                    foreach (Common.Calendars.CalendarAccount account in accountsResult.Item) {
                        string email = account.EmailAddress;

                        // Rows are numbered in order across accounts: with two accounts holding 2
                        // and 1 calendars, rows 1 to 3 are used, and if the stored ID is on row 3
                        // then _selectedRow becomes 3; if the ID appears more than once the last
                        // match wins.
                        foreach (Common.Calendars.CalendarListEntry calendarListEntry in account.Calendars) {
                            int num = _calendarStore.AddRow();
                            _calendarStore.SetValue(num, _labelField, calendarListEntry.Summary + DecodeString("éø", "") + email + DecodeString("\u0006", "ßÕÞ\u009A\u00141jþ"));
                            CalendarSelection selection = default;
                            selection.AuthorizationId = account.OAuth2AuthorizationId;
                            selection.CalendarId = calendarListEntry.Id;
                            _rowSelections[num] = selection;
                            flag = true;
                            if (calendarListEntry.Id == currentCalendarId) {
                                _selectedRow = num;
                            }
                        }
                    }
                    // If this raises SelectionChanged, the handler stops at its equality check
                    // because SelectedRow now equals _selectedRow.
                    _calendarList.SelectRow(_selectedRow);
                    // flag is true when at least one calendar row was added, choosing which info
                    // text is shown.
                    if (flag) {
                        _infoLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("wS $ 1s#\u0004\u001D\u001EìâÍôðÆÄÕÙÍ\u0095¨\u00A0¯\u008B\u0087\u0097\u0084ÐNhxkvLHC", "üÌÖ\u0092l"), 0);
                        return;
                    }
                    _infoLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 0);
                }
            });
        }));
    }

    private void OnSelectionChanged(object? sender, EventArgs e) {
        // Ignores events while the store is empty, such as during a rebuild.
        if (_calendarList.DataSource.RowCount == 0) return;
        // Returns when the row is unchanged, including reselections made by this class.
        if (_selectedRow == _calendarList.SelectedRow) return;
        // A deselection is undone so one row always stays selected.
        if (_calendarList.SelectedRow == -1) {
            _calendarList.SelectRow(_selectedRow);
            return;
        }

        bool isDefaultAccount = false;
        string question;
        // Three prompts: default to calendar, calendar to default, which alone sets
        // isDefaultAccount, and calendar to calendar.
        if (_selectedRow == 0) {
            question = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("YMJ^V'i\t:3\u0004\u0006\u0014;\u001EêèúÿÃÛãÒÊ±¥½½\u0092Æ©\u009F\u008FvxPuOFJUI!/\u00118\u000C\u0002\0\u0011\u001DñÝðêñÏÃÓ", "{e\u0092©"), 0);
        }
        else if (_calendarList.SelectedRow == 0) {
            question = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÔþÿÉÃÔ\u0094\u0086§\u00A0±±\u0081¨\u0093\u0095dfkwowNFM)))&r'\u0003\u0002\u001B\u0010èãñøÖÀÞÐý¤\u00A0¶´\u0085\u0089\u009D¡\u009CwbztF", ""), 0);
            isDefaultAccount = true;
        }
        else question = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("öÐ¡«¡²ò¤\u0085\u009E\u009FlbMtpFDUYM\u0015( /\u000B\u0007\u0017\u0004PÆäòôÆÁÁÑþ¥§··\u0084\u0086\u009C¢\u009Dve{wG", "*\u007F&âb¤Ww®"), 0);

        string cancel = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 0);
        string selectedAccount = DesktopApp.Dialogs.Ask(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u008E¸¹³\u0089\u008AÚ¼levtzeLX^,-1%\r\0\u0018\u0007\u0013ïïü¸ÉÍßÞÜ", "Ä\u0082W,4Ô"), 0), question, cancel, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÊúâéËÅ\u009Cö\u008B", "°\u0090¢¤2*zRk¢"), 0));
        // Ask returns the chosen button's text, so a match with the cancel text means the user
        // backed out.
        if (selectedAccount == cancel) {
            _calendarList.SelectRow(_selectedRow);
            return;
        }

        // Captured before the task starts so the save uses the row the user confirmed even if the
        // selection changes meanwhile.
        int selectedRow = _calendarList.SelectedRow;

        // UseDefaultCalendar handles row 0; any other row sends its stored authorization and
        // calendar ID.
        Task.Run<Common.Results.Result>(() => {
            return isDefaultAccount
                ? _calendarService.UseDefaultCalendar(_session.BrainId)
                : _calendarService.SetCalendar(_session.BrainId, _rowSelections[selectedRow].AuthorizationId, _rowSelections[selectedRow].CalendarId);
        }).ContinueWith(t => {
            // A faulted task's exception is logged before its result is read.
            if (t.IsFaulted) {
                Log.Error(Core.Logging.LogMessage.Create(t.Exception.ToString()));
            }
            // A failed save shows a message, logs the first error and reselects the previous
            // committed row.
            if (t.Result.HasErrors()) {
                DesktopApp.Dialogs.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u0008#íæ\u001A Îyc"), 0), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0081¹\u00A0¶\u0092É©\u0090\u0092ay{zeU\\ZN\u0007/%96\n\u001E8\u0014åîõó", "\t`Q\nÛÐ"), 0), new string[1] {
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ÃFLÊMo"), 0)
                });
                Log.Error(Core.Logging.LogMessage.Create(DecodeString("\u008C¹¨\u0088\u008F\u009CÞu(hsi\u0004HSU%)*4.\u0010J\u001D\u0011\u000Cò£´ÉÇÈÃØÐÿì", "m\u009E\u0089:æÀÓ?»Àem\u0085J") + t.Result.Errors[0]));
                _calendarList.SelectRow(_selectedRow);
                return;
            }

            // Committed only after a successful save, so until then _selectedRow still points at
            // the old row for reverts.
            _selectedRow = selectedRow;
        }, TaskScheduler.FromCurrentSynchronizationContext());
    }
}
