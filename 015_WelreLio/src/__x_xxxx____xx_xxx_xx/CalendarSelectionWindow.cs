/*
 * Shows the user every calendar their connected accounts can reach, below a first row that stands
 * for no calendar, and lets them pick the one to sync. The constructor builds the widgets, gets a
 * calendar service from the context and loads the list. The list is loaded again whenever the
 * application is activated and after the add-account dialog call returns. Loading runs on a worker
 * task, and the store is filled on the UI thread, with a record of which authorization and
 * calendar each row stands for. A change of selection is confirmed with the user and then sent to
 * the service on a worker task; _selectedRow holds the last confirmed row and is where the list
 * goes back to on cancel or failure.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using Image = Xwt.Drawing.Image;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio.___x_xx_xx_xx_xx_x___x__;

namespace WelreLio.__x_xxxx____xx_xxx_xx;

public class CalendarSelectionWindow : _xxx_xx_x_x_xxxxxxx__x__ {

    private static readonly _x_xx_x_xx__x_x_xx_x_x_.ILogger Log =
        _x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(DecodeString("", "¹\u008DÕ&ÂG»sç\u0085"));

    private Button _addAccountButton;
    private ListView _calendarList;
    private DataField<string> _nameField = new DataField<string>();
    private ListStore _calendarStore;
    private Label _statusLabel;

    /// <summary>
    /// Maps a store row index to the authorization and calendar it shows. Row 0 never has an entry,
    /// so a lookup is only valid for rows 1 and up.
    /// </summary>
    private Dictionary<int, CalendarEntry> _calendarsByRow = new();

    /// <summary>
    /// Holds the two values the service needs to switch syncing to one calendar.
    /// </summary>
    private struct CalendarEntry {
        public Guid AuthorizationId;
        public string CalendarId;
    }

    /// <summary>
    /// The last confirmed row, or after a refresh the row whose calendar matches the current one.
    /// Cancel and failure paths select it again.
    /// </summary>
    private int _selectedRow;
    private _x____x_xx__xxxx_x_x_x.___xxxx____x_____xx_x__ _calendarService;
    private ___xx_xxxxx__x____xx_xx _context;

    public CalendarSelectionWindow(___xx_xxxxx__x____xx_xx context) {

        _context = context;
        // Must run before RefreshCalendars, because the refresh writes into the store, list and
        // status label created here.
        BuildContent();

        _calendarService =
            __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_._xxx_xxx_x____xx_xx_xxx_(_context.____xxxxx_xx_xx_xxxx_x_);

        RefreshCalendars();
        // Each activation starts a full reload. Dispose detaches the handler, so a disposed window
        // is not refreshed.
        Xwt.Application.Activated += OnApplicationActivated;
    }

    /// <summary>
    /// Character i is XORed with (seed + 7·i) mod 255, where seed is the sum of the key's first
    /// four characters. For example, seed 10 and i 2 give mask 24. XOR undoes itself, so the same
    /// call maps text both ways. Characters after the fourth do not affect the result.
    /// </summary>
    private static string DecodeString(string text, string key) {
        var seed = (char) (key[0] + key[1] +
                           key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char) (chars[i] ^ ((seed + (i * 7)) % 255));
        return new string(chars);
    }

    private void OnApplicationActivated(object sender, EventArgs e) {
        RefreshCalendars();
    }

    protected override void Dispose(bool disposing) {
        Xwt.Application.Activated -= OnApplicationActivated;
        base.Dispose(disposing);
    }

    /// <summary>
    /// Stacks the status label, a single-selection list bound to a one-column store, and the
    /// add-account button inside a box with a 15-unit margin.
    /// </summary>
    private void BuildContent() {
        Title = _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
            DecodeString("", "\u0099ªÒ(PQ\u000C¿÷ýêU"),
            0, false);

        Padding = 0;

        var outerBox = new VBox();
        Content = outerBox;

        var innerBox = new VBox();
        innerBox.Margin = 15;
        outerBox.PackStart(innerBox);

        _statusLabel = new _x___xx__x_xx_____(_xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
            DecodeString("\u0006 1;1\u0002B4\u0015îïãóÞÅÇ××¤¦¼\u0086¹\u0097\u009E\u0098\u0096gt YsBNXVX", "±â\u0092\u001B¿íÚ\u000Bæ"),
            0, false));
        _statusLabel.Wrap = WrapMode.Word;
        innerBox.PackStart(_statusLabel);

        _calendarList = new ListView();
        _calendarList.SelectionMode = SelectionMode.Single;
        // The handler is attached before any rows exist. It returns early while the store is
        // empty.
        _calendarList.SelectionChanged += OnCalendarSelectionChanged;
        _calendarList.WidthRequest = 400;
        _calendarList.HeightRequest = 260;
        _calendarStore = new ListStore(_nameField);
        _calendarList.DataSource = _calendarStore;
        _calendarList.Columns.Add(DecodeString("BrwD", "þÌ»\u0084rß\u0092ªq82:"),
            _nameField);
        _calendarList.HeadersVisible = false;
        innerBox.PackStart(_calendarList, true);

        _calendarList.SetFocus();

        _addAccountButton = new _x_xx__xxxxxx_x_x_x_xx_x(_xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
            DecodeString("µ\u0091akar2dE^_S#\u000E57\u0007\u0007\u0014\u0016\u000CÖéçîÈÆÈÅ\u0093\u0089ª¼¸\u0087\u0082«\u008D\u0088ay|xLfMVS6$%+", "à\u0016\u000Bïîµ"),
            0, false));
        innerBox.PackStart(_addAccountButton);
        // The list is reloaded once the dialog call returns, so an account added there appears in
        // it.
        _addAccountButton.Clicked += (sender, e) => {
            var accountDialog = new _xx_x____x_xxx__x__x__x(_context.____xxxxx_xx_xx_xxxx_x_);
            accountDialog._xxxx____xx___xxx_xx__xx(_x___x__x_xxx_xxx__x__xx.Current);

            RefreshCalendars();
        };
    }

    /// <summary>
    /// Both service calls run on a pool thread, and every widget change is posted back through
    /// Application.Invoke. On a failed result it shows a message, logs the first error and leaves
    /// the rows already shown as they were.
    /// </summary>
    private void RefreshCalendars() {
        _xxxxxxxx_x__xx_xx__xxx_.EnableExceptionLogging(Task.Run(() => {

            var calendarsResult =
                _calendarService.____xx_____xxx___xxx___x();

            // The current calendar id is read here on the worker, so each new row can be compared
            // with it without another service call.
            var currentCalendarId =
                _calendarService.___xxxx__xx___xx______x_(_context._xxx_xx__xxxxxx_xx_xx_xx)
                    .CalendarId;

            Xwt.Application.Invoke(() => {

                if (calendarsResult.__xxx______x_x__xxx_x()) {
                    __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(
                        _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                            DecodeString("", ""), 0, false),
                        _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                            DecodeString("7\u000Bòèü»ÛÆÄÔÊÖ¥\u0088¦©\u008D\u009B´\u0092\u008AgdxhnFWP[!", "¿\u008B@æí{°\u009D\\"), 0,
                            false),
                        new[] {
                            _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                                DecodeString("HdlkIC\u001Ax.&#2", "Cç\u0086Xvm"), 0, false)
                        });
                    Log._x_xxx_xx__x__x____x___x(
                        _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                            DecodeString("§\u0084\u0087\u0095ef(b=CNF\u0019#&\"02\u0007\u000B\u0003\u000B_êäçï\u008C\u0089âÒß¶£½àÁ", "")
                            + calendarsResult.Errors[0]));

                    return;

                }

                // The store and the map are cleared together, so the row indices in the map match
                // the new rows.
                _calendarStore.Clear();
                _calendarsByRow.Clear();

                var hasCalendars = false;

                // Row 0 is the no-calendar entry on every successful refresh. The selection
                // handler treats choosing it as turning sync off.
                var noneRow = _calendarStore.AddRow();

                _calendarStore.SetValue(
                    noneRow,
                    _nameField,
                    _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                        DecodeString("", "\u0089T³It"), 0, 
                        false)
                );


                // Stays 0 when no listed calendar matches the current id.
                _selectedRow = 0;

                foreach (var accessControl in calendarsResult.Item) {

                    var emailAddress = accessControl.EmailAddress;

                    foreach (var calendar in accessControl.Calendars) {

                        var row = _calendarStore.AddRow();

                        // The label is the calendar summary, then the account's email address
                        // placed between two short decoded strings.
                        _calendarStore.SetValue(
                            row,
                            _nameField,
                            calendar.Summary 
                            + DecodeString(".=", "sû?_¡\u008EÅÁ") 
                            + emailAddress 
                            + DecodeString("\u0085", "\u0005'B>X¼·Ò\u0015")
                        );

                        _calendarsByRow[row] = 
                            new() {
                                AuthorizationId = accessControl.OAuth2AuthorizationId,
                                CalendarId = calendar.Id
                            };

                        hasCalendars = true;

                        // If the same calendar id appears under two accounts, the later row is the
                        // one selected.
                        if (calendar.Id == currentCalendarId)
                            _selectedRow = row;
                    }
                }

                // If this raises SelectionChanged, the handler finds the row equal to _selectedRow
                // and returns without asking the user.
                _calendarList.SelectRow(_selectedRow);

                // The status text depends only on whether any account returned at least one
                // calendar.
                if (hasCalendars)
                    _statusLabel.Text = _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                        DecodeString("ÒôÅÇÝÞî\u0080¡º»\u008F\u008F²\u0099lb`q}QyTLK/#3(L!\u0015\u001B\u000EÑéëî", "'´ñÈ\u008Ac\näCz"),
                        0, false);
                else
                   _statusLabel.Text = _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                        DecodeString("", "\u00ADaòÙÒý:\u008F"), 0,
                        false);
            }, true);
        }));
    }

    private void OnCalendarSelectionChanged(object sender, EventArgs e) {

        // The store is empty while it is being cleared or before the first load; nothing is done
        // then.
        if (_calendarList.DataSource.RowCount == 0) {
            return;
        }

        // Selecting the confirmed row again is a no-op. This is also why the rollbacks done with
        // SelectRow do not prompt the user again.
        if (_selectedRow == _calendarList.SelectedRow) {
            return;
        }

        // A deselection of -1 is undone by selecting the confirmed row again, so the list always
        // keeps one row selected.
        if (_calendarList.SelectedRow == -1) {
            _calendarList.SelectRow(_selectedRow);
            return;
        }

        var disableSync = false;
        string confirmMessage;

        // There are three cases: moving away from row 0, moving onto row 0 (which turns sync off),
        // or moving from one calendar to another.
        if (_selectedRow == 0) {
            confirmMessage =
                _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                    DecodeString("", ""), 
                    0, false);

        } else if (_calendarList.SelectedRow == 0) {

            confirmMessage =
                _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                    DecodeString(
                        "ãÇÔÐ¬\u00ADÿ\u009F°\u0089\u008A\u0098\u009E@k}}qBLFh'=$>0\u0002\u001F]>èûìùóÊÎÑÍ©©©\u0096½\u008F\u008F\u009F\u009CauYtnMC__", ""),
                    0, false);

            disableSync = true;

        } else {

            confirmMessage =
                _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                    DecodeString(
                        "\u0098\u008A\u008B\u009D\u0097g)IzsDFT{^*(:?\u0003\u001B#\u0012\nñåýýÒ\u0086ìÞÜª¬»·\u0087¤\u008F\u0099\u0099joskwF\\[U--", ""),
                    0, false);
        }

        var cancelLabel = _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
            DecodeString("E{ahLD\u001F{^(.17", "`\u009E&áëIú\u0016S7"), 0, false);

        // The dialog returns the label of the button that was pressed. Matching it with
        // cancelLabel detects Cancel.
        if (__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._x_xx__xx___xxx_xx__x_x_(
                _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                    DecodeString(
                        "rT%'=>N \u0001\u001A\u001BïïÒùóÃÃÐÚ°\u009Aµ£ª\u008C\u0082\u0094\u0089,]ycr@", "u\t©\u000E\u008E8~åG"),
                    0, false),
                confirmMessage,
                new[] {
                    cancelLabel,
                    _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                        DecodeString("ÄøàïÍÇ\u009Eøõ", ""), 0, false)
                })
            == cancelLabel) {

            _calendarList.SelectRow(_selectedRow);
            return;
        }

        // Read before the worker starts, so the row used in the continuation is the one the user
        // confirmed.
        var newRow = _calendarList.SelectedRow;

        // The call that turns sync off takes only the context value. Otherwise the map supplies
        // the new row's authorization and calendar id. That row is never 0 here, because choosing
        // 0 sets disableSync.
        Task.Run(
            () =>
                disableSync 
                    ? _calendarService._x_x_x_x__x_x_xx__xxx_(_context._xxx_xx__xxxxxx_xx_xx_xx) 
                    : _calendarService._x_x____x_xx____x__x__(_context._xxx_xx__xxxxxx_xx_xx_xx, _calendarsByRow[newRow].AuthorizationId, _calendarsByRow[newRow].CalendarId))
            .ContinueWith(task => {
                    // The continuation runs on the synchronization context of the UI thread that
                    // raised the event, so it can change widgets directly. An exception from the
                    // service selects the confirmed row again.
                    if (task.IsFaulted) {
                        Log._x_xxx_xx__x__x____x___x(_x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(task.Exception.ToString()));
                        _calendarList.SelectRow(_selectedRow);
                        return;
                    }
                    // A failed result shows a message, logs the first error and selects the
                    // previous row again.
                    if (task.Result.__xxx______x_x__xxx_x()) {
                        __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(
                            _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                                DecodeString(
                                    "[OLXT%g\u001781\u0002\0\u00169àäêøùÅÙáÜ´³§»»\u0090Ä¥\u0091tkk", ""),
                                0, false),
                            _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                                DecodeString(
                                    "x69=+N \u000B\u001B\u0019ñãòÝíÔÂÆÿ§½±¾²\u0096\u00A0\u009C\u009Delt", "ãÊ\u0014z\u0090Qõµ"), 0,
                                false),
                            new[] {
                                _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                                    DecodeString("", ""), 0, false)
                            });
                        Log._x_xxx_xx__x__x____x___x(
                            _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                                DecodeString("ü©¸¸¿\u008CÎ\u0084×\u0099cy4xCEUYZ$> z\r\u0001\u001C\u0002S¤Ù÷øÓÈÀ\u008F\u009C", "")
                                + task.Result.Errors[0]));
                        _calendarList.SelectRow(_selectedRow);
                    } 
                    else {
                        // The confirmed row moves forward only on success.
                        _selectedRow = newRow;
                    }
                }, 
                TaskScheduler.FromCurrentSynchronizationContext());
    }
}
