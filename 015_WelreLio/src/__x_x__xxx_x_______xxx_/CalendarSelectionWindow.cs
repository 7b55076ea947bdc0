#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using WelreLio;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x__x_xx___x___xxx__xxx_;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_;

using Xwt;

#endregion // Using Directives

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class CalendarSelectionWindow :
        _x__x_x__x__xx___xx_xxx_
    {
        #region PRIVATE STRUCTS

        private struct CalendarEntry
        {
            public Guid AuthorizationId;
            public string CalendarId;
        }
        #endregion // PRIVATE STRUCTS

        #region PRIVATE FIELDS

        private Button _accountButton;
        private ListView _calendarListView;

        private ListStore _calendarStore;
        private Label _statusLabel;
        private DataField<string> _nameField = new DataField<string>();
        private int _selectedRow;

        private _x_x_xxxxx___xxx_x__xxxx
        _calendarService
            ;
        private Dictionary<int, CalendarEntry>
        _rowCalendars = new Dictionary<int, CalendarEntry>();
        private _x_x_x_xxxx_xxxxx__xx_xx._x_x___xxx__xx_x_x_xx__
        _context
            ;
        #endregion // PRIVATE FIELDS

        #region PUBLIC CONSTRUCTORS

        public CalendarSelectionWindow(
            _x_x_x_xxxx_xxxxx__xx_xx._x_x___xxx__xx_x_x_xx__
            context)
        {
            _context =
                context;
            BuildContent();

            _calendarService =
            _x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx._x_x__xxx_xxx_xxx_xxxx_x(
                context._xxxx___x__x___xx_x
            );

            RefreshCalendars();
            Application.Activated += OnApplicationActivated;
        }
        #endregion // PUBLIC CONSTRUCTORS

        #region PRIVATE METHODS

        private void OnApplicationActivated(
            object sender,
            EventArgs e)
        {
            RefreshCalendars();
        }

        protected override void Dispose(bool disposing)
        {
            Application.Activated -= OnApplicationActivated;

            base.Dispose(disposing);
        }

        private void BuildContent()
        {
            Title = Translator.GetText(
                DecodeString("âÄÕ×\u00AD®þ\u0090±\u008A\u008B\u009F\u009FAh|rpAMAi$<;?3\u0003\u0018\\-éóâð", "¤Ö\u008F\u009B<jL"),
                0,
                false
            );
            Padding = 0;
            var box = new VBox();
            Content = box;

            var content = new VBox(){Margin = 15};
            box.PackStart(content);

            _statusLabel =
                new _x_xx___xxx___xx__xx_x(
                    Translator.GetText(
                        DecodeString("aERV./a\u00112\u000B\u000C\u001E\u001CÃæâðòÇËÃëÚ²¹½µ\u0085\u009AÞ»\u0091gi}uE", ""),
                        0,
                        false
                    )
                );

            _statusLabel.Wrap = WrapMode.Word;

            content.PackStart(_statusLabel);

            _calendarListView = new ListView();
            _calendarListView.SelectionMode = SelectionMode.None;

            _calendarListView.SelectionChanged += OnSelectionChanged;

            _calendarListView.WidthRequest = 400;
            _calendarListView.HeightRequest = 260;

            _calendarStore = new ListStore(
                _nameField
            );
            _calendarListView.DataSource =
                _calendarStore;

            _calendarListView.Columns.Add(
                DecodeString("\u0085³´\u0085", "\"Ñin\u000F\u0011Í"),
                _nameField
            );
            _calendarListView.HeadersVisible = false;

            content.PackStart(
                _calendarListView,
                true
            );
            _calendarListView.SetFocus();

            _accountButton = new ____xx_xxxxxx_____xxxxx(
                Translator.GetText(
                    DecodeString("!\u0005\u0012\u0016îï¡ÑòËÌÞÜ\u0083¦¢°²\u0087\u008B\u0083«esz|rDY\u001Fu^(,3>'\u0011\u0004\u0012\u000CëíÿÛÂËÀÃÓ°¸", "\u0095ú\u00AD'÷"),
                    0,
                    false
                )
            );
            content.PackStart(
                _accountButton
            );

            _accountButton.Clicked += (sender, e) =>
            {
                var window =
                new ______xx_xxxxxxxx_xx_xxx(
                    _context._xxxx___x__x___xx_x
                );
                window.___xx_x_x___x__xx__xx_(___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx);
                RefreshCalendars();
            };
        }

        private void RefreshCalendars()
        {
            ____x_x_xx_xxx_x_x_xx.EnableExceptionLogging(
            Task.Run(() =>
            {
                var result = _calendarService.__xxx__xxx__xx___x_xx_xx();
                var currentCalendarId = _calendarService._xx_x__x__xxxxxxx___xx(_context.___xxxxx______x_xx__xxx_).CalendarId;
                Application.Invoke(
                () =>
                {
                    if (((__x__x_x_x___x__xx_x_xx_<_xxx_x__x_x__x_xx_______<List<_x__x_x___xxx___x__xxxxx>>>)result).__xx_xx_xx__x___x_____x_())
                    {
                        _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(
                            Translator.GetText(DecodeString("ñÕ¢¦¾¿ñ¡\u0082\u009B\u009CooRysCCPZ0\u001A5#*\u000C\u0002\u0014\t¯ÜæâñÁ", "£V/\u008C"), 0, false),
                            Translator.GetText(DecodeString("G{bxl\u000BkVT$:&5\u0018\u0016\u0019\u001D\u000BÄâúôõÏÙý×Ø¡¨°", ""), 0, false),
                            new string[]
                            {
                                Translator.GetText(DecodeString("", ""), 0, false)
                            });
                        Logger._xx_x___xx_xxxx_xx_x__x(
                            ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                                DecodeString("", "bÉ¥¶$Ã\u0088Æ=\u008CkÍH") + ((__x__x_x_x___x__xx_x_xx_<_xxx_x__x_x__x_xx_______<List<_x__x_x___xxx___x__xxxxx>>>)result).Errors[0])
                        , 100);
                        return;
                    }

                    _calendarStore.Clear();   // This raises SelectionChanged

                    _rowCalendars.Clear();

                    bool hasCalendars = false;

                    _calendarStore.SetValue(
                        _calendarStore.AddRow(),
                        _nameField,
                        Translator.GetText(DecodeString("`BSU/ `\u00123\u000C\r\u001D\u001D<çáñõÆÈÂäÛ±¸º´\u0086\u009BÁ¸\u0092Vu}yIZ@XT>*&0\u000F\t", ""), 0, false)
                    );
                    _selectedRow = 0;

                    foreach (var account in result.Item)
                    {
                        var emailAddress = account.EmailAddress;

                        foreach (var calendar in account.Calendars)
                        {
                            var row = _calendarStore.AddRow();

                            _calendarStore.SetValue(
                                row,
                                _nameField,
                                calendar.Summary + DecodeString("öõ", "Áõè63\u0019ìçÂÚ") + emailAddress + DecodeString("¼", "")
                            );

                            var entry =
                            new CalendarEntry();

                            entry.AuthorizationId = account.OAuth2AuthorizationId;
                            entry.CalendarId = calendar.Id;

                            _rowCalendars[row] = entry;

                            hasCalendars = true;

                            if (calendar.Id == currentCalendarId)
                            {
                                _selectedRow = row;
                            }

                        }
                    }

                    _calendarListView.SelectRow(_selectedRow);

                    if (hasCalendars)
                    {
                        _statusLabel.Text = Translator.GetText(DecodeString("aERV./a\u00112\u000B\u000C\u001E\u001CÃæâðòÇËÃëÚ²¹½µ\u0085\u009AÞ¿\u009Bj}@~Z]", ""), 0, false);
                    }
                    else
                    {
                        _statusLabel.Text = Translator.GetText(DecodeString("1\u0015âæþÿ±áÂÛÜ®¬\u0093¶²\u0080\u0082\u0097\u009BpZucjLBTIo\0*:-0\u000E\n\rÎèÍôðÆÄÕÙÍµ", "9\u009Fk1Y©"), 0, false);
                    }
                    return;
                }, true);
                return;
            }));
        }

        private void OnSelectionChanged(
            object sender,
            EventArgs e)
        {
            if (_calendarListView.DataSource.RowCount == 0) return;
            if (_selectedRow == _calendarListView.SelectedRow) return;
            if (_calendarListView.SelectedRow == -1)
            {
                _calendarListView.SelectRow(_selectedRow);
                return;
            }

            var disconnect = false;

            string message;
            if (_selectedRow == 0)
            {
                message = Translator.GetText(
                    DecodeString("ÀâóõÏÀ\u0080òÓ¬\u00AD½½\u009C\u0087\u0081\u0091\u0095gkcKzRY]U%:~\u00117\u0017\u001F\u00079îæáóþÐÎÖú¡««»¸\u0082\u0098¦\u0099rig{{", "®\u009A\u00A0\u009A/$"),
                    0,
                    false
                );
            }
            else if (_calendarListView.SelectedRow == 0)
            {
                message = Translator.GetText(
                    DecodeString("wS $ 1s#\u0004\u001D\u001EìâÍôðÆÄÕÙÍ\u0095¨\u00A0¯\u008B\u0087\u0097\u0084ÐBdgxMG^R]1%==\"\t\u0003\u0013\u0013àêàÎÁÕÀÜÒ¤", ""),
                    0,
                    false
                );
                disconnect = true;
            }
            else
            {
                message = Translator.GetText(
                    DecodeString("", "S\u009FLEõPdºéÅÉ"),
                    0,
                    false
                );
            }

            var cancelText = Translator.GetText(
                DecodeString("²\u0082\u008Arbz5aH^T[)", "¿V\"¸G"),
                0,
                false
            );
            var answer = _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(
                Translator.GetText(DecodeString("", ""), 0, false),
                message,
                new string[]
                {
                    cancelText,
                    Translator.GetText(
                        DecodeString(")\u0007\rôèà»Óè", "(w!ªamâi_\u0086"),
                        0,
                        false
                    )
                }
            );
            if (answer == cancelText)
            {
                _calendarListView.SelectRow(_selectedRow);
                return;
            }

            var row = _calendarListView.SelectedRow;

            Task.Run(() =>
                disconnect
                    ? _calendarService._x_xx_x___x__x__x____x_x(
                        _context.___xxxxx______x_xx__xxx_
                    )

                    : _calendarService.__xx____x_xxxxxx_____x__(
                        _context.___xxxxx______x_xx__xxx_,
                        _rowCalendars[row].AuthorizationId,
                        _rowCalendars[row].CalendarId
                    )
            ).ContinueWith(
            task =>
            {
                if (task.IsFaulted)
                {
                    Logger._xx_x___xx_xxxx_xx_x__x(
                        ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(task.Exception.ToString())
                    , 183);

                    _calendarListView.SelectRow(_selectedRow);
                    return;
                }

                if (((__x__x_x_x___x__xx_x_xx_<_xxxx_xxxx_x_x__x_xxx_x>)task.Result).__xx_xx_xx__x___x_____x_())
                {
                    _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(
                        Translator.GetText(DecodeString("\u00A0\u0082\u0093\u0095no!QrKL^\\\u0003&\"02\u0007\u000B\u0003+\u001AòùýõÅÚ\u009Eã×±\u00A0¶", ""), 0, false),
                        Translator.GetText(DecodeString("OcjpT\u0003s^,,\">= \u001E\u0001\u0015óÌêâüÍÇÁõ¯\u00A0©°¸", "\u000E¨þTw\u0092"), 0, false),
                        new string[]
                        {
                            Translator.GetText(DecodeString("*\u001A\u0002\tëå¼ÚÌÈÝÐ", "¹]Ó}\u0006|\u00AD#"), 0, false)
                        });
                    Logger._xx_x___xx_xxxx_xx_x__x(
                        ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                            DecodeString("¤\u0081\u0080\u0090`e5m\0@KA\u001C +==1\u0002\u000C\u0006\u0008¢åùäê\u008B\u008Cáß\u00A0»\u00A0¸çÄ", "ü yQAÚ°\u0017v*èa") + ((__x__x_x_x___x__xx_x_xx_<_xxxx_xxxx_x_x__x_xxx_x>)task.Result).Errors[0])
                    , 187);

                    _calendarListView.SelectRow(_selectedRow);
                    return;
                }

                _selectedRow = row;
                return;
            },
            TaskScheduler.FromCurrentSynchronizationContext()
            );
        }
        #endregion // PRIVATE METHODS

        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (((seed + (index * 7)) % 255)));
            return new string(chars);
        }

        private readonly static ILogger Logger =
        _x___xxxx_x_____xxx.GetLogger(DecodeString("ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FïÀÙÚ¨®\u0091¸\u008C\u0082\u0080\u0091\u009DvXwmTN@RO\u0007#040\u0001", ":_\u008B\u000C\\O¯Éñ_"));
    }
}
