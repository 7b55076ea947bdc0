/*
 * Lists every calendar of every account returned by the calendar client in a single-selection
 * list, headed by a row 0 whose selection calls __x_x___x_x_x_x_x___x___ instead of choosing a
 * calendar, and applies the user's pick after a confirmation dialog. LoadCalendars fetches data on
 * a worker task, then rebuilds the ListStore and the row-to-selection map together on the UI
 * thread, marking the row whose calendar Id matches the current one. OnCalendarSelectionChanged
 * compares the new row with _selectedRow, asks for confirmation, calls the client on a worker task
 * and only then commits or reverts _selectedRow. The list reloads on construction, after the
 * add-account button runs and on every Xwt application activation.
 */
using System; 
using System.Collections.Generic;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
    public class SelectCalendarWindow : _xxx__xxx___xx___x_xxx
    {
        private Button _addAccountButton;
        private ListView _calendarListView;
        private ListStore _calendarStore;
        private Label _infoLabel;
        /// <summary>
        /// The only column of _calendarStore; every row, row 0 included, holds just its display
        /// text here.
        /// </summary>
        private DataField<string> _nameField = new DataField<string>();
        /// <summary>
        /// Index of the row last loaded as current or last applied; 0 is the leading row, which has
        /// no entry in _rowSelections. The selection handler compares against it and moves it only
        /// after the client call succeeds.
        /// </summary>
        private int _selectedRow = 0;
        /// <summary>
        /// Pairs an account's OAuth2 authorization id with a calendar Id, the two values passed to
        /// the client when that calendar is chosen.
        /// </summary>
        private struct CalendarSelection
        {
            public Guid AuthorizationId;
            public string CalendarId;
        }
        /// <summary>
        /// Keyed by ListStore row index and rebuilt together with _calendarStore so the indices
        /// stay aligned; row 0 is never a key.
        /// </summary>
        private Dictionary<int, CalendarSelection> _rowSelections = new Dictionary<int, CalendarSelection>();
        private WelreLio.__x__x_xx____x______x_x_._x_xx_x____x__xxx_xxxx._x_xx__xxxxxx__x_x_x_xx _calendarClient;
        private WelreLio.__x__x_xx____x______x_x_.______x____xx_xx_xx__xxx _brain;
        private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger _log =
            WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger(
                DecodeString(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¬\u009D\u0096fdjU|HN\\]!5\u001D0(\u0017\u0003\u001F\u001F\u000CÂäõ÷ÍÎ", "Q¹E$6\u0082SÌ¦"));


        /// <summary>
        /// Reloads the list each time the static Xwt.Application.Activated event fires, so the rows
        /// are rebuilt whenever the application is activated.
        /// </summary>
        private void OnApplicationActivated(object sender, EventArgs e)
        {
            LoadCalendars();
        }

        public SelectCalendarWindow(WelreLio.__x__x_xx____x______x_x_.______x____xx_xx_xx__xxx brain)
        {
            _brain = brain;
            // BuildLayout must come before LoadCalendars, which writes to _calendarStore,
            // _infoLabel and _calendarListView; _calendarClient is created from _brain before the
            // first load uses it.
            BuildLayout();
            _calendarClient = __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.___x_xxx___x_xx__xxxx(_brain._x__x_x____xxxx_xxx_x_xx);
            LoadCalendars();
            // Activated is static, so this subscription keeps the window reachable and reloading
            // until Dispose removes it.
            Xwt.Application.Activated += OnApplicationActivated;
        }

        protected override void Dispose(bool disposing)
        {
            Xwt.Application.Activated -= OnApplicationActivated;
            base.Dispose(disposing);
        }

        private void BuildLayout()
        {
            Title = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                DecodeString("/\u001B\u0018ìèé»ÛÌÅÖÔÚ\u0085¬¸¾\u008C\u008D\u0091\u0085\u00ADcy`rLNC\u0019j,8??", "®\u001Bt-x"), 0, false);
            Padding = 0;

            VBox outerBox = new VBox();        
            Content = outerBox;

            var innerBox = new VBox();
            innerBox.Margin = 15;
            outerBox.PackStart(innerBox);

            _infoLabel = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                DecodeString("®\u0098\u0099lhi;[LEVTZ\u0005,8>\u000C\r\u0011\u0005-àøçóÏÏÜ\u0098ñ«ª¶°\u008E\u0080", "L}ÛE[\u000B1\u0082f\u0005"), 0, false));
            _infoLabel.Wrap = WrapMode.Word;
            innerBox.PackStart(_infoLabel);

            _calendarListView = new ListView();
            // Single selection keeps SelectedRow a single index, which the handler maps through
            // _rowSelections.
            _calendarListView.SelectionMode = SelectionMode.Single;
            _calendarListView.SelectionChanged += OnCalendarSelectionChanged;

            _calendarListView.WidthRequest = 400;
            _calendarListView.HeightRequest = 260;

            _calendarStore = new ListStore(_nameField);
            _calendarListView.DataSource = _calendarStore;
            // The column title is never shown because HeadersVisible is set to false below.
            _calendarListView.Columns.Add(DecodeString("»\u009Din", "<ØU\u008B$Zé"), _nameField);
            _calendarListView.HeadersVisible = false;
            innerBox.PackStart(_calendarListView, true);
            _calendarListView.SetFocus();
    
            _addAccountButton = new _xxxx__xx_xx_x__x_x____x(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                DecodeString("\u0080¢³µ\u008F\u0080À²\u0093kl~|cFBPR'+#\u000B:\u0012\u0019\u001D\u0015åú¾ÚÿËÍÔß\u0084°»³¯\u008A\u008A\u009E¸bk`csPX", "?x¬`¼öh²t"), 0, false));
            innerBox.PackStart(_addAccountButton);
            // The authorizer is built from the same _brain member as the calendar client; after
            // its call returns the list is reloaded so calendars of a newly added account appear.
            _addAccountButton.Clicked += (sender, e) =>
            {
                _xx_xxx__x______xxxx_xx_ authorizer = new _xx_xxx__x______xxxx_xx_(_brain._x__x_x____xxxx_xxx_x_xx);
                authorizer.___xx_x_xxx_xx_x___x_xxx(__x_xx__xxxx_x___xxxx__.Current);

                LoadCalendars();
            };
        }

    /// <summary>
    /// Runs the client queries on a thread-pool task so the UI thread is not blocked, then posts
    /// the result back with Xwt.Application.Invoke, since the store and widgets are touched only
    /// there. The task is handed to EnableExceptionLogging rather than awaited, so the method
    /// returns at once and the list fills in later.
    /// </summary>
    private void LoadCalendars()
        {
            WelreLio.__x__x_xx_xx_xx___x__x_.__xxxx___xxxx__xx_xxx__.EnableExceptionLogging(
                Task.Run(
                    () =>
                    {
                        var accounts = _calendarClient._x__x__xx__xxx____x____x();

                        // The current calendar Id is read on the worker thread so the UI step can
                        // mark the matching row without another client call.
                        string currentCalendarId = _calendarClient.___x__x_xx__xx_xx_xx_x_(_brain.__xxxxxxx_x__x___x_xxxxx).CalendarId;

                        Xwt.Application.Invoke(
                            () =>
                            {
                                // When this check on the cast result is true, the list is left as
                                // it was, a one-button dialog is shown and the first entry of
                                // Errors is logged.
                                if (((WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_x_x____xxxx_xxx__xx_>>>)accounts)._x__x____x___x___x__xx_())
                                {
                                    __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(
                                        WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                                            DecodeString("", "\u0011¡s\u0013[.Å"),
                                            0, false),
                                        WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                                            DecodeString("\u00068#7-H*\u0011\u0015çûùôÛ×ÞÜÈ\u0085\u00AD»·´\u0088\u0098¾\u0096fojr", "\u0080sw×\u0095"),
                                            0, false),
                                        new string[]
                                        {
                                            WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                                                DecodeString("ÈäìëÉÃ\u009Aø®¦£²", "Bjàü\u001E"),
                                            0, false)
                                        });

                                    _log.__xxx_x_xx__xxxxxx_(
                                        WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                                            DecodeString("", "") + ((WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_x_x____xxxx_xxx__xx_>>>)accounts).Errors[0]),
                                        100);
                                }
                                else
                                {
                                    // Both collections are cleared together so the indices AddRow
                                    // hands out below start again at 0 and match the keys put into
                                    // _rowSelections.
                                    _calendarStore.Clear();
                                    _rowSelections.Clear();

                                    bool hasCalendars = false;

                                    // Row 0 is added first and gets no _rowSelections entry; the
                                    // selection handler treats index 0 as the choice that calls
                                    // __x_x___x_x_x_x_x___x___.
                                    _calendarStore.SetValue(_calendarStore.AddRow(), _nameField,
                                        WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                                            DecodeString("", ""), 0, false));
                                    // Starting at 0 means the leading row stays selected when no
                                    // calendar matches currentCalendarId.
                                    _selectedRow = 0;

                                    foreach (var account in accounts.Item)
                                    {
                                        string email = account.EmailAddress;

                                        foreach (var calendar in account.Calendars)
                                        {
                                            // AddRow returns the new row's index, used both to set
                                            // its text and as the dictionary key.
                                            int row = _calendarStore.AddRow();
                                            _calendarStore.SetValue(
                                                row, _nameField, calendar.Summary + DecodeString(
                                                    "Ø(", "") + email +
                                                    DecodeString("5", ""));

                                            _rowSelections[row] = new CalendarSelection
                                            {
                                                AuthorizationId = account.OAuth2AuthorizationId,
                                                CalendarId = calendar.Id
                                            };

                                            hasCalendars = true;

                                            // If several rows share currentCalendarId, the last
                                            // one wins. Example: account A's calendars at rows 1
                                            // and 2 and account B's at row 3, with a match only on
                                            // row 2, leave _selectedRow at 2.
                                            if (calendar.Id == currentCalendarId)
                                                _selectedRow = row;
                                        }
                                    }
                                    // If this programmatic select raises SelectionChanged, the
                                    // handler returns early because the selected row now equals
                                    // _selectedRow, so no dialog appears.
                                    _calendarListView.SelectRow(this._selectedRow);
                                    // hasCalendars stays false when no account returned a
                                    // calendar, leaving only row 0 in the list.
                                    if (hasCalendars)
                                    {
                                        _infoLabel.Text = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                                            DecodeString("\u001A\u000C\r\u001F\u0015æ¦ÈùòÃÇ×ú¡««»¸\u0082\u0098¢\u009Dtsg{{P\u0004y]S6\u00191#\u0016", ""), 0, false);
                                    }
                                    else
                                    {
                                        _infoLabel.Text = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                                            DecodeString("ÕñþÊÂÓ\u0095\u0085¦¿°²\u0080¯\u0092\u0096ggtvlvIGN(&(%s,\u000E\u001E\tÔâöáÒÌéÐÔÚ¨©µ©\u0091", "\u0092ÃÁynü"), 0, false);
                                    }
                                }
                            }, true);
                    }));
        }

        /// <summary>
        /// Ignores events that do not move away from _selectedRow, confirms the move with the user,
        /// then calls the client off the UI thread and commits or reverts in a continuation.
        /// </summary>
        private void OnCalendarSelectionChanged(object sender, EventArgs e)
        {
            // An empty store has nothing to compare against or restore.
            if (_calendarListView.DataSource.RowCount == 0)
                return;

            // Catches events raised by the window's own SelectRow calls that set or restore
            // _selectedRow, so they do not reopen the dialog.
            if (_selectedRow == _calendarListView.SelectedRow)
                return;

            // SelectedRow is -1 when the selection was cleared; the previous row is reselected so
            // one row stays marked.
            if (_calendarListView.SelectedRow == -1)
            {
                _calendarListView.SelectRow(this._selectedRow);
                return;
            }

            var disableSync = false;

            string message = "";

            // The message follows the transition: from row 0 to a calendar, from a calendar to row
            // 0 (which also sets disableSync), or from one calendar to another.
            if (_selectedRow == 0)
            {
                message = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                    DecodeString("\\vGA[\\l\u000E?89\t\t0\u001BííáòüÖø×Í´®\u00A0²¯Í¬\u0098\u008AssMzrMORLZ\"\u000E57\u0007\u0007\u0014\u0016\u000CÒíáôÈÆÈ", ""), 0, false);
            }
            else if (_calendarListView.SelectedRow == 0)
            {
                message =
                    WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                        DecodeString("ÞÈÉÃÙÚê\u008C½¶\u0087\u008B\u008B¶\u009Dhn|}AU}PH7#??,H)\u001D\u0008áæþùûÆØÚÔ¦\u008B®º¸\u008A\u008F\u0093\u008BVi}xtJL", ""), 0, false);
                disableSync = true;
            }
            else
            {
                message =
                    WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                        DecodeString("¶\u0090`d`q3cD]^,\"\r40\u0006\u0004\u0015\u0019\rÕèàïËÇ×Ä\u0090\u0086¤²´\u0086\u0081\u0081\u0091¾d`vtEI]a\\6%;7\u0007", "UäkM \u0095WãÓIã"), 0, false);
            }

            // Kept in a variable because the dialog's result is compared with this exact text to
            // detect a cancel.
            string cancelText = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                DecodeString("¸w}dxp\u000BoRT\"-#", "ÈôbÚÀ¼"), 0, false);

            // The call's result is compared with cancelText; a match puts the selection back on
            // _selectedRow without calling the client.
            if (__x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__x__x__xxxxxx___xxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                DecodeString("«\u009F\u009Cict4fG@QQ!\u000835\u0005\t\n\u0014\u000EÐïåìöÈÊÇ\u0095\u0096\u00A0¤»»", ""), 0, false), message, 
                new string[]
                {
                    cancelText,
                    WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                        DecodeString("XT\\[YSj\u0004\u0019", "Üß¥·cs¾"), 0, false)
                }) == cancelText)
            {
                _calendarListView.SelectRow(_selectedRow);
                return;
            }

            // Captured on the UI thread so the worker lambda uses a fixed index instead of reading
            // the list view from another thread.
            int newRow = _calendarListView.SelectedRow;

            Task.Run(() =>
            {
                // Row 0 disables through __x_x___x_x_x_x_x___x___; any other row passes its
                // authorization id and calendar Id from _rowSelections, which LoadCalendars fills
                // for every row above 0.
                if (disableSync)

                    return _calendarClient.__x_x___x_x_x_x_x___x___(
                        _brain.__xxxxxxx_x__x___x_xxxxx);
                else
                    return _calendarClient.__xx_x_x___xxx____xx___x(
                        _brain.__xxxxxxx_x__x___x_xxxxx,
                                                 _rowSelections[newRow].
                                                     AuthorizationId,
                                                 _rowSelections[newRow].
                                                     CalendarId);
            }).ContinueWith((task =>
            {
                // FromCurrentSynchronizationContext, taken while the handler runs on the UI
                // thread, schedules this continuation there, so widgets and _selectedRow are
                // touched from one thread. A faulted task's exception is logged first.
                if (task.IsFaulted)
                {
                    _log.__xxx_x_xx__xxxxxx_(
                        WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                            task.Exception.ToString()),
                        183);
                }

                // When the check on the result is true, a one-button dialog is shown, Errors[0] is
                // logged and the list returns to _selectedRow, which still holds the previous row.
                if (((WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>)task.Result)._x__x____x___x___x__xx_())
                {
                    __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(
                        WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                            DecodeString("Ìæ÷ñËÌ\u009Cþ¯¨©¹¹\u00A0\u008B\u009D\u009DncogOF^EQQ!>z\u000F\u000B\u001D\u001C\u0012", "\u0086À}Ãï\u0002*W7\r8"),
                            0, false),
                        WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                            DecodeString("\u0081¹\u00A0¶\u0092É©\u0090\u0092ay{zeU\\ZN\u0007/%96\n\u001E8\u0014åîõó", ""),
                            0, false),
                        new string[]
                        {
                            WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                                DecodeString("ÊúâéËÅ\u009Cú¬¨½°", "\u009FHÄÛ©8X½7<]"),
                            0, false)
                        });

                    _log.__xxx_x_xx__xxxxxx_(
                        WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                            DecodeString("èÝÌ¬£\u00A0ò¨Ã\u008D\u0094\u008C doyyMNPJLf!=(\u0016GP%\u001Bäÿüô\u009B\u0088", "·![wvsÇ\u00191X") + ((WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>)task.Result).Errors[0]),
                        187);

                    _calendarListView.SelectRow(
                        this._selectedRow);

                    return;
                }

                // Committed only after success, so _selectedRow names the last applied row.
                // Example: from row 2, picking row 3 and confirming sets it to 3 only here; a
                // cancel or failure leaves it at 2.
                _selectedRow = newRow;
            }), System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// XORs each character with a mask derived from the key; XOR is its own inverse, so running
        /// the result through again with the same key gives back the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // Only key[0] to key[3] contribute; their sum is cast to char, which wraps modulo
            // 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
