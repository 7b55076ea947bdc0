/*
 * Shows the session's calendar accounts in a single-choice list and lets the user connect one
 * calendar to the brain or disconnect it, with a dialog confirming each change. RefreshCalendars
 * fetches the accounts and the current setting on a worker thread, then rebuilds the list store
 * and the row-to-selection map on the UI thread. It runs at construction, whenever the application
 * is activated, and after an account is added. OnCalendarSelectionChanged makes the client call
 * off the UI thread and moves _selectedIndex only once that call succeeds; otherwise it puts the
 * list back on the previous row. All visible text comes from DecodeString and is passed through
 * the localizer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio.Client;
using WelreLio.Client.Calendars;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Core.Calendars;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Views
{
    public class CalendarSelectionWindow : DesktopWindow
    {
        private Button _addAccountButton;
        private ListView _calendarList;
        private ListStore _calendarStore;
        private Label _descriptionLabel;
        /// <summary>
        /// Row of the calendar this window treats as connected, where 0 means the first,
        /// non-calendar row. Only a refresh or a successful connect or disconnect changes it, and
        /// it is used to put the list back when a change is cancelled or fails.
        /// </summary>
        private int _selectedIndex;
        private CalendarClient _calendarClient;
        private BrainContext _brain;
        private DataField<string> _nameField = new DataField<string>();
        /// <summary>
        /// Maps a store row index to the account and calendar shown in that row. Row 0 never has an
        /// entry, and the map is cleared and rebuilt together with the store on every refresh.
        /// </summary>
        private Dictionary<int, CalendarSelection> _selections = new Dictionary<int, CalendarSelection>();

        public CalendarSelectionWindow(BrainContext brain)
        {
            _brain = brain;
            InitializeComponent();
            // The widgets are built and the client is created before the first refresh, because
            // RefreshCalendars uses both.
            _calendarClient = DesktopApp.ClientFactory.CreateCalendarClient(brain.Session);
            RefreshCalendars();
            Application.Activated += OnApplicationActivated;
        }

        private void OnApplicationActivated(object sender, EventArgs e)
        {
            RefreshCalendars();
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing from the static event stops later activations from refreshing this
            // window and keeps the event from holding a reference to it.
            Application.Activated -= OnApplicationActivated;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Title = Localizer.Translate(DecodeString("¹lm\u007FuF\u0006hYR#'7\u001A\u0001\u000B\u000B\u001B\u0018âøÂýëÒÄÚÜ±ç\u0084¾ª\u0089\u0089", "\u000B,Ìù\u008E¢\u001E"), 0, false);
            Padding = new WidgetSpacing(0, 0, 0, 0);
            var box = new VBox();
            Content = box;
            var innerBox = new VBox();
            innerBox.Margin = 15;
            box.PackStart(innerBox);
            _descriptionLabel = new DesktopLabel(Localizer.Translate(DecodeString("ðÒ£¥¿°ð¢\u0083\u009C\u009DnlSvr@BW[3\u001B*\")\r\u0005\u0015\n®ËáôøÊÄÖ", "ÀýZ\u009BýWNÛî\u00ADá"), 0, false));
            _descriptionLabel.Wrap = WrapMode.Word;
            innerBox.PackStart(_descriptionLabel);
            _calendarList = new ListView();
            _calendarList.SelectionMode = SelectionMode.Single;
            _calendarList.SelectionChanged += OnCalendarSelectionChanged;
            _calendarList.WidthRequest = 400;
            _calendarList.HeightRequest = 260;
            _calendarStore = new ListStore(_nameField);
            _calendarList.DataSource = _calendarStore;
            _calendarList.Columns.Add(DecodeString("ãÕÖ§", "\u0011±\u0085egvx\u000B)"), _nameField);
            _calendarList.HeadersVisible = false;
            innerBox.PackStart(_calendarList, true);
            _calendarList.SetFocus();
            _addAccountButton = new DesktopButton(Localizer.Translate(DecodeString("\u007F+(<89K+\u001C\u0015æäêÕüÈÎÜÝ¡µ\u009D°¨\u0097\u0083\u009F\u009Fs)CtrBMT}G2(&5\u0003\u00051\u0014\u001DêùýîÒ", "P$Ôñ}#Õ\u0083à1\u009A\u0017ò"), 0, false));
            innerBox.PackStart(_addAccountButton);
            _addAccountButton.Clicked += delegate(object sender, EventArgs e)
            {
                var authorizer = new OAuth2Authorizer(_brain.Session);
                authorizer.Authorize(AuthorizationProvider.Calendar);
                RefreshCalendars();
            };
        }

        private void RefreshCalendars()
        {
            // Both client calls run on a worker thread, and their results reach the widgets only
            // inside Application.Invoke, on the UI thread.
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                var accountsResult = _calendarClient.GetCalendarAccounts();
                var currentCalendarId = _calendarClient.GetBrainCalendarSettings(_brain.BrainId).CalendarId;

                Application.Invoke(() =>
                {
                    // On an account error the dialog is shown and only the first error is logged.
                    // The existing list and selection are left as they were.
                    if (accountsResult.HasErrors())
                    {
                        DesktopApp.Dialogs.ShowMessage(
                            Localizer.Translate(DecodeString(";\u001C >çÇ¡¥²¢ñìíÑÀ\u00AF¨ü»¬¶¦\u008A\u0090ºð\u008A¶î¹\u0097Îðöÿ²·¼\u00ADìäíîäðê¸ÚÌÂ", "ù\u0097«Ñ/k÷/Á"), 0, false),
                            Localizer.Translate(DecodeString("", "»1\u000FWËí+K5Ç/Q\u0088"), 0, false),
                            new[] { Localizer.Translate(DecodeString(" \"!\u0000-\u0000\bȦ¢¨ûØË\u0093fprGKC\u007Fs1%+3\u000B\u000F\n\u000E\\\u001B\u001Eïñø×ÜÛÓÔȺÀ¯«\u00ADÆÒÕÐ³¦©¬", "yØ\u00820.h×X\u00880\""), 0, false) });
                        Logger.Error(LogMessage.Format(DecodeString("\u0005\"!7\u0006\u0007W\u0003^âéçºÂÉÃÓÓ\u00A0ª\u00A0ªÀ\u008B\u0087\u0086\u0088*+@|ATA[\u0006c", "B\u009AÏ«ÎçõN") + accountsResult.Errors[0]), 100);
                        return;
                    }

                    _calendarStore.Clear();
                    _selections.Clear();

                    var hasCalendars = false;

                    // Row 0 is always added first and has no _selections entry. It stands for
                    // having no calendar connected and stays selected when no calendar id matches
                    // the current setting.
                    _calendarStore.SetValue(_calendarStore.AddRow(), _nameField, Localizer.Translate(DecodeString("àÂÓÕ¯\u00A0à\u0092³\u008C\u008D\u009D\u009DCfbprGKCkZ29=5\u0005\u001A^9\u0011ÖõýùÉÚÀØÔ¾ª¦°\u008F\u0089", "\u0096ü®b\u000Cè"), 0, false));
                    _selectedIndex = 0;
                    foreach (var account in accountsResult.Item)
                    {
                        string email = account.EmailAddress;
                        foreach (var calendar in account.Calendars)
                        {
                            // Rows are numbered in account order, then calendar order. With two
                            // calendars in the first account and one in the second, they get rows
                            // 1, 2 and 3; if the current calendar id equals the third one,
                            // _selectedIndex ends at 3.
                            int row = _calendarStore.AddRow();
                            _calendarStore.SetValue(row, _nameField, calendar.Summary + DecodeString("ÔÓ", "") + email + DecodeString("ã", "\u0004&q/\u0085Ï,6û^}R"));
                            var selection = new CalendarSelection()
                            {
                                AuthorizationId = account.OAuth2AuthorizationId,
                                CalendarId = calendar.Id
                            };
                            _selections[row] = selection;
                            hasCalendars = true;
                            if (calendar.Id == currentCalendarId)
                            {
                                _selectedIndex = row;
                            }
                        }
                    }

                    _calendarList.SelectRow(_selectedIndex);

                    if (hasCalendars)
                    {
                        _descriptionLabel.Text = Localizer.Translate(DecodeString("\u001A\u000C\r\u001F\u0015æ¦ÈùòÃÇ×ú¡««»¸\u0082\u0098¢\u009Dtsg{{P\u0004y]S6\u00191#\u0016", "𰀘𰀕\u0084󭭘󹷷ؕ؁\u07c6ދ"), 0, false);
                    }
                    else
                    {
                        _descriptionLabel.Text = Localizer.Translate(DecodeString(").\u000f<6ɪ¢ÞÜòÅéëâä·Ƥ¸×ãÒÑÕ¹°¤", "®kí3\u0090\u00A0ß"), 0, false);
                    }
                }, true);
            }));
        }

        /// <summary>
        /// Applies a character-wise XOR: the seed is the sum of the first four key chars, and char
        /// i is XORed with (seed + 7*i) % 255, since % binds tighter than ^. For a seed of 100, the
        /// char at index 2 is XORed with 114. Running it twice with the same key gives the input
        /// back.
        /// </summary>
        private static String DecodeString(String text, String key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new String(chars);
        }

        private void OnCalendarSelectionChanged(object sender, EventArgs e)
        {
            if (_calendarList.DataSource.RowCount == 0)
            {
                return;
            }

            // A selection equal to the committed row needs no dialog. This check also ends
            // handling when the list is set back to _selectedIndex.
            if (_selectedIndex == _calendarList.SelectedRow)
            {
                return;
            }

            // A cleared selection (-1) is not kept; the committed row is selected again.
            if (_calendarList.SelectedRow == -1)
            {
                _calendarList.SelectRow(_selectedIndex);
                return;
            }

            var disconnect = false;
            string message = "";
            // The message depends on the move: from row 0 to a calendar, from a calendar to row 0
            // (the only case that disconnects), or from one calendar to another.
            if (_selectedIndex == 0)
            {
                message = Localizer.Translate(DecodeString(":ìíÿõÆ\u0086èÙÒ£§·\u009A\u0081\u008B\u008B\u009B\u0098eyA|TSG[[0d\u00171-\u0015\u00197\u0014ìçõôêÀÈðÛ\u00AD\u00AD¡²¼\u0096¼\u0093\u008Boaaq", "z¡ퟡ쯬ᵕⴔ༃͔"), 0, false);
            }
            else
            {
                if (_calendarList.SelectedRow == 0)
                {
                    message = Localizer.Translate(DecodeString("\u0095±¾\u008A\u0082\u0093ÕDe~\u007FsCnUW''46,6\t\u0007\u000Eèæèå³àÂÁÚ¯©\u00A0°¿\u0097\u0083\u009F\u009FCfbprGKCo^4#=5\u0005", "\u0005c#F+pVR"), 0, false);
                    disconnect = true;
                }
                else
                {
                    message = Localizer.Translate(DecodeString("\u0000\t\u0007\u001D\u0019È\u008E·×ÀÌ£§à¨¨¾æ¼¥£¤\u008e\u0096¨£¢\u0096yt@L\u0015fs", "\u0010Ù\tF68"), 0, false);
                }
            }

            string cancelText = Localizer.Translate(DecodeString("¹v~ewq\u0008nUU!,<", "\u0093±Óâbd\t\ns,"), 0, false);

            // The answer is compared with the cancel label, and any other choice goes ahead with
            // the change.
            if (DesktopApp.Dialogs.AskQuestion(Localizer.Translate(DecodeString("öÐ¡«¡²ò¤\u0085\u009E\u009FlbMtpFDUYM\u0015( /\u000B\u0007\u0017\u0004PÑåçöÄ", "՟Õׁñº"), 0, false), message,
                new[] { cancelText, Localizer.Translate(DecodeString("Îð·Ú¡âÖ²ú|ÿÏžšÌÒÆ¨å¡µñßùé²Û·ÜÇù§©¥×ùÏÆÖ", "7ÖQ\u0083»»"), 0, false) })
                == cancelText)
            {
                _calendarList.SelectRow(_selectedIndex);
                return;
            }

            // The target row is captured here, so the background call and the continuation both
            // use the row that was confirmed in the dialog.
            var newSelectedRow = _calendarList.SelectedRow;

            Task.Run(() =>
            {
                ApiResult result;
                if (disconnect)
                {
                    result = _calendarClient.DisconnectCalendar(_brain.BrainId);
                }
                else
                {
                    // Connecting relies on _selections having an entry for every row other than 0.
                    result = _calendarClient.ConnectCalendar(_brain.BrainId, _selections[newSelectedRow].AuthorizationId, _selections[newSelectedRow].CalendarId);
                }
                return result;
            }).ContinueWith(task =>
            {
                // The continuation is scheduled on the synchronization context that is current in
                // this handler, so it may touch the list. A thrown exception is logged and the
                // list goes back to the committed row.
                if (task.IsFaulted)
                {
                    Logger.Error(LogMessage.Format(task.Exception.ToString()), 193);
                    _calendarList.SelectRow(_selectedIndex);
                    return;
                }

                if (task.Result.HasErrors())
                {
                    DesktopApp.Dialogs.ShowMessage(
                        Localizer.Translate(DecodeString("/\u001B\u0018ìèé»ÛÌÅÖÔÚ\u0085¬¸¾\u008C\u008D\u0091\u0085\u00ADcy`rLNC\u0019j,8??", "c-ëî"), 0, false),
                        Localizer.Translate(DecodeString("¨\u0086\u0089lx?_zHHFR!\u000C\"%1\u0017(\u0016\u000EàáãåÑËÌÕÜ¤", "\u0088îÕ\u00A0\rè¡úÜ"), 0, false),
                        new[] { Localizer.Translate(DecodeString("œÅƟȟ³", "Ú\t÷·~À¿F®Î\u0005tÔ"), 0, false) });
                    Logger.Error(LogMessage.Format(DecodeString("w'5ôżݴù¹ÅöŮ¸ÅƬ¬º¤À¹§\u0088\u008fŵĺ?;Ei_Nx-U", "%\u0012uÄË\u0081") + task.Result.Errors[0]), 197);

                    _calendarList.SelectRow(_selectedIndex);
                }
                else
                {
                    // Only a successful result commits the new row.
                    _selectedIndex = newSelectedRow;
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("4\u000F\u000B7\u000Eâãÿ¶ÛÃÞßÏ\u00AD¹þ\u0090±\u008A\u008B\u009F\u009FAh|rpAMAi$<;?3\u0003\u00186\u0010áëáò", "ÛÒEl££"));

        /// <summary>
        /// Pairs the authorization id and calendar id that ConnectCalendar needs for one list row.
        /// </summary>
        private struct CalendarSelection
        {
            public Guid AuthorizationId;
            public String CalendarId;
        }
    }
}
