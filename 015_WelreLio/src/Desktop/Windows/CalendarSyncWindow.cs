/*
 * Lets the user pick which calendar, if any, syncs with the session's brain, through a one-column
 * list whose first row stands for no sync. LoadCalendars gets the accounts and the current setting
 * on a background task, then rebuilds the list on the UI thread, maps each calendar row to its ids
 * and selects the row now in use. OnSelectionChanged asks for confirmation and then enables,
 * switches or disables sync in the background. A failed change puts the selection back.
 * _selectedRow holds the row whose setting has been applied, and both methods use it to tell real
 * user changes from selections the code makes itself.
 */
using System;
using System.Collections.Generic;
using WelreLio.Common;
using WelreLio.Logging;
using WelreLio.Logging.Api;
using WelreLio.Sync;
using WelreLio.Sync.Calendar;
using Xwt;

namespace WelreLio.Desktop.Windows
{
    public class CalendarSyncWindow : BrainWindow
    {
        private static readonly ILogger Log = LogManager.GetLogger(Decrypt("M\u0001;e)\u007F", ""));
        private Button _addAccountButton;
        private ListView _calendarList;
        private ListStore _calendarStore;
        private Xwt.Label _infoLabel;
        /// <summary>
        /// Row index of the setting last loaded or applied; 0 is the fixed first row, meaning sync
        /// is off.
        /// </summary>
        private int _selectedRow;
        private BrainSession _session;
        private CalendarSyncService _syncService;
        private readonly DataField<string> _nameField = new DataField<string>();
        /// <summary>
        /// Keyed by the row index that AddRow returns, so it only lines up while the store and this
        /// map are rebuilt together; row 0 has no entry.
        /// </summary>
        private readonly Dictionary<int, CalendarRef> _rowCalendars = new Dictionary<int, CalendarRef>();

        public CalendarSyncWindow(BrainSession session)
        {
            _session = session;
            // Must run before LoadCalendars, whose UI callback writes to _calendarStore,
            // _infoLabel and _calendarList.
            BuildContent();
            _syncService = Platform.Services.CreateCalendarSyncService(session.Client);
            LoadCalendars();
            
            // Reloads whenever the application is activated, so the list picks up accounts or
            // settings changed elsewhere; Dispose removes this handler from the static event.
            Application.Activated += OnApplicationActivated;
        }

        private void OnApplicationActivated(object sender, EventArgs e)
        {
            LoadCalendars();
        }

        protected override void Dispose(bool disposing)
        {
            Application.Activated -= OnApplicationActivated;
            base.Dispose(disposing);
        }

        private void BuildContent()
        {
            Title = Localization.Translate(Decrypt("u3.8\u00141S3K\u001E+V9\u001EP0\u000E@3X4=\u000Fs.", ""), 0, false);
            Padding = 0;

            var box = new Xwt.VBox();
            Content = box;

            var innerBox = new Xwt.VBox();
            innerBox.Margin = 15;
            box.PackStart(innerBox);

            _infoLabel = new TextLabel(Localization.Translate(Decrypt("XJK]WXh\n;4\u0005\u0005\u00154\u001FééýþÀÚüÓÉ°¢¼¾\u0093É¢\u009A\u009D`b|~", "<¬8ú^.æé\u001BÇ"), 0, false));
            _infoLabel.Wrap = global::Xwt.WrapMode.Word;
            innerBox.PackStart(_infoLabel);

            _calendarList = new ListView();
            _calendarList.SelectionMode = SelectionMode.Single;
            _calendarList.SelectionChanged += OnSelectionChanged;
            _calendarList.WidthRequest = 400;
            _calendarList.HeightRequest = 260;
            _calendarStore = new ListStore(_nameField);
            _calendarList.DataSource = _calendarStore;
            _calendarList.Columns.Add(Decrypt("<\u0018íâ", "1\u000B}¸bîÂö\u0007i\u0015"), _nameField);
            _calendarList.HeadersVisible = false;

            innerBox.PackStart(_calendarList, true);
            _calendarList.SetFocus();

            _addAccountButton = new DialogButton(Localization.Translate(Decrypt("y-*>6\u0007I)\u001A\u0013äæôÛþÊÈÚß£»\u0083²ª\u0091\u0085\u009D\u009Dq']vpDKV\u007F9<*$3\u0005\u00073\u001AãèûûèÐ", "\" *Ð\u0097\u00A0ð©ó\u001A%<"), 0, false));
            innerBox.PackStart(_addAccountButton);
            // The reload starts only after Authorize returns, so a newly authorized account's
            // calendars appear without waiting for the next activation.
            _addAccountButton.Clicked += (sender, e) =>
            {
                AccountAuthorizer authorizer = new AccountAuthorizer(_session.Client);
                authorizer.Authorize(AccountProvider.Google);

                LoadCalendars();
            };
        }

        private void LoadCalendars()
        {
            // The service calls run off the UI thread; any exception from this task is passed to
            // TaskLogging instead of the UI callback.
            TaskLogging.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
            {
                var accounts = _syncService.GetAccounts();

                var currentCalendarId = _syncService.GetSettings(_session.BrainId).CalendarId;

                // Widget updates must happen on the UI thread, so they are marshalled here with
                // Application.Invoke.
                Xwt.Application.Invoke(() =>
                {
                    // On error, the first error is shown and logged and the existing list is left
                    // as it was.
                    if (accounts.HasErrors())
                    {
                        Platform.Dialogs.ShowMessage(Localization.Translate(Decrypt("X/\u0003cw|n\u0006#A@\u0010d_'')+3.Tu)5#5u-/1/cy,>&>s%@>", "t?#§\u0095½"), 0, false),
                            Localization.Translate(Decrypt("¸w~|h\u000FoJXX6\"1\u001C\u0012\u0015\u0001\u00078æþðñóÕáÛÜ¥¬´", "!\u0093Õs_«"), 0, false),
                            new string[] { Localization.Translate(Decrypt("", "À]}²t¨B"), 0, false) });
                        Log.Error(LogFormat.Format(Decrypt("Ò÷êÊÉÚ\u009C¶é·²ªÅ\u008F\u0092\u0096ggtvlV\u000C_S2<av\u000F\u0001\n\u0001\u0016î½®", "Ááß\u000Ez3") + accounts.Errors[0], Array.Empty<object>()), 100);
                        return;
                    }

                    // Both are cleared together so row indexes in the new store match the keys
                    // added to the map below.
                    _calendarStore.Clear();
                    _rowCalendars.Clear();
                    bool hasCalendars = false;
                    _calendarStore.SetValue(_calendarStore.AddRow(), _nameField, Localization.Translate(Decrypt("ËÿüÈÄÕ\u0097\u0087¨¡²°\u0086©\u0090\u0094eijtnpOELV(*'u,\u0006#\u000E\u0010æäáõÏÁÕ×É\u00AD¤¼", "\u008A\u008FQ$í"), 0, false));
                    // Reset before the loop so that if no calendar matches the stored id, the
                    // first row (sync off) is selected. If several calendars share that id, the
                    // last one added wins.
                    _selectedRow = 0;
                    foreach (var account in accounts.Item)
                    {
                        var email = account.EmailAddress;

                        foreach (var calendar in account.Calendars)
                        {
                            var row = _calendarStore.AddRow();
                            _calendarStore.SetValue(row, _nameField, calendar.Summary + Decrypt("èç", "õ\u0006kaB:z\u0002<") + email + Decrypt("\u0083", "K\u008Fäê\u001C\u001B£\u0086\"»Mä\u000CÕ"));
                            CalendarRef calendarRef;
                            calendarRef = default(CalendarRef);
                            calendarRef.AuthorizationId = account.OAuth2AuthorizationId;
                            calendarRef.CalendarId = calendar.Id;
                            _rowCalendars[row] = calendarRef;
                            hasCalendars = true;
                            if (calendar.Id == currentCalendarId)
                            {
                                _selectedRow = row;
                            }
                        }
                    }
                    // _selectedRow already equals this row, so a SelectionChanged raised here
                    // returns at the equality check in OnSelectionChanged without asking the user.
                    _calendarList.SelectRow(_selectedRow);

                    if (hasCalendars)
                    {
                        _infoLabel.Text = Localization.Translate(Decrypt("\u001D\t\u0006\u0002\u001A\u001B\u00ADÍþ÷øÊÈ÷Ú®¬¾³¿\u0097¿\u0096\u008Ev`~pm\u000BdVV1\u001C*.)", "J`\u001D\u0091í¼"), 0, false);
                    }
                    else
                    {
                        _infoLabel.Text = Localization.Translate(Decrypt("ÑõÂÆÞß\u0091\u0081¢»¼\u008E\u008C³\u0096\u0092ccpzPzUCJ,\"4)O \n\u001A\rÐîêíîÈíÔÐ¦¤µ¹\u00AD\u0095", ""), 0, false);
                    }
                }, true);
            }));
        }


        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // An empty store has nothing to apply.
            if (_calendarList.DataSource.RowCount == 0)
            {
                return;
            }
            // Equal rows mean the selection came from code restoring or loading the applied row,
            // not from the user.
            if (_selectedRow == _calendarList.SelectedRow)
            {
                return;
            }
            // A cleared selection (-1) is not allowed; the applied row is selected again.
            if (_calendarList.SelectedRow == -1)
            {
                _calendarList.SelectRow(_selectedRow);
                return;
            }
            
            bool disableSync = false;
            string question;
            // Three cases. If sync is currently off (row 0), any other row enables it. Picking row
            // 0 disables it. Otherwise sync moves to another calendar. For example, with row 2
            // applied and row 0 picked, the second branch sets disableSync.
            if (_selectedRow == 0)
            {
                question = Localization.Translate(Decrypt("ÔþÿÉÃÔ\u0094\u0086§\u00A0±±\u0081¨\u0093\u0095dfkwowNFM)))&r%\u0003\u0003\u000B\u000BÅâúõÇÊÄÒÚ\u0086\u00AD¿¿\u008F\u008C\u008E\u0084ªd~}sOO", ""), 0, false);
            }
            else if (_calendarList.SelectedRow == 0)
            {
                question = Localization.Translate(Decrypt("cGTP,-\u007F\u001F0\t\n\u0018\u001EÁèüòðÁÍÁé¤¼»¿³\u0083\u0098Ü½h{lysJNQM)))\u0016=\u000F\u000F\u001F\u001C\u001EôÚõéÌÀÞÐ", ""), 0, false);
                disableSync = true;
            }
            else
            {
                question = Localization.Translate(Decrypt("GcptpA\u0003sT-.<2\u001D\u0004\0\u0016\u0014åéýÅøÐßÛ×§´à\u0096´\u0082\u0084\u0096\u0091n`MtpFDUYM\u0011,&5\u000B\u0007\u0017", "ü<\n¿eÜ"), 0, false);
            }
            string cancelText = Localization.Translate(Decrypt("lU$!(+64-b$+,+o!|e!o\b\u0007\u0001\u001B\"8§§ a:\"\"); h%L-L}\u0081+.8m34Y8pUf2-;u$?\u007f\u007f^G?\u0081&'S\"e,8\u007f)m@x`!z<'Z8Y)^o", "¬_¨*\u008BK ò\u0085'#"), 0, false);
            // Ask returns the text of the chosen button, so cancel is detected by comparing it
            // with cancelText.
            if (Platform.Dialogs.Ask(Localization.Translate(Decrypt("ñÕ¢¦¾¿ñ¡\u0082\u009B\u009CooRysCCPZ0\u001A5#*\u000C\u0002\u0014\t¯ÜæâñÁ", "q\u0099K_"), 0, false), question, 
                new string[] { cancelText, Localization.Translate(Decrypt("h\"^=). *\u000B\u0001\u001199*4s !\u001c,B$\u00054(\u0007&ro?\u0003\u0004#:$<;\u001C z \u001C\n\rh", "=S3\u0013ZôØðÒ`b"), 0, false)
                }) == cancelText)
            {
                _calendarList.SelectRow(_selectedRow);
                return;
            }

            // Captured on the UI thread before the task starts, so the background call and the
            // continuation use the row the user confirmed, even if the selection changes
            // meanwhile.
            int newRow = _calendarList.SelectedRow;

            System.Threading.Tasks.Task.Run(() =>
            {
                if (disableSync)
                {
                    return _syncService.DisableSync(_session.BrainId);
                }
                else
                {
                    return _syncService.EnableSync(_session.BrainId, 
                        _rowCalendars[newRow].AuthorizationId, 
                        _rowCalendars[newRow].CalendarId);
                }
            }).ContinueWith(task =>
            {
                // The continuation runs on the UI thread's synchronization context, so it can
                // touch the list. On failure the list goes back to _selectedRow, which was never
                // changed.
                if (task.IsFaulted)
                {
                    Log.Error(LogFormat.Format(task.Exception.ToString(), Array.Empty<object>()), 183);
                    _calendarList.SelectRow(_selectedRow);
                    return;
                }
                if (task.Result.HasErrors())
                {
                    Platform.Dialogs.ShowMessage(Localization.Translate(Decrypt("\u0080¢³µ\u008F\u0080À²\u0093kl~|cFBPR'+#\u000B:\u0012\u0019\u001D\u0015åú¾Ã÷ÑÀÖ", "CG~»\u008A[eTe\u0091q"), 0, false),
                        Localization.Translate(Decrypt("Ðÿôóéåüñ£±³}\u0004/S¬E&kE#%*=>\n=\t\b\tû÷Îï>J\u0012*ê\u00189,1<ê\u000e\u000ERS¿é!!\u0002\u0013\t¶·Ýû\t/Ëies¯ø\u0006Õ*s<}Å®ôú.=}­¹Ò>­¬/±§ø§à\u0004Ó ²¸\u0094¸:KRÆîãðçøòÜá", "$\u0096\n\u0086°"), 0, false),
                        new string[] { Localization.Translate(Decrypt("", "/\u0095e3\n\u0015ß°µ®¿ "), 0, false) });
                    Log.Error(LogFormat.Format(Decrypt("ÙÎÝÃÒÓã¿ò¾\u0085\u0093Î\u0096\u009Dhn|}AU]\u0015P*9%v\u007F4\u0008\u0015\u0008íçª·", "ºê¬H¹<~SH\u009F") + task.Result.Errors[0], Array.Empty<object>()), 187);
                    _calendarList.SelectRow(_selectedRow);
                    return;
                }
                // The new row becomes the applied one only after the service reports success.
                _selectedRow = newRow;
            },
            System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Each character is XORed with (seed + 7·i) % 255, where seed is the sum of the key's
        /// first four characters cast to char. Other key characters are ignored. With seed 100,
        /// index 2 is XORed with 114. XOR undoes itself, so applying the same key twice gives back
        /// the input.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i<chars.Length; i++)
            {
                Int32 value = seed + (Int32)(i * 7);
                chars[i] = (char)((Int32)chars[i] ^ (value % 0xff));
            }
            return new string(chars);
        }

        /// <summary>
        /// Pairs the authorization id with the calendar id that EnableSync needs for one list row.
        /// </summary>
        struct CalendarRef
        {
            public Guid AuthorizationId;
            public string CalendarId;
        }
    }
}
