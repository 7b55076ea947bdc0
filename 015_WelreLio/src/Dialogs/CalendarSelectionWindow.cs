/*
 * Lets the user pick which calendar a brain syncs with, from the calendars of every account the
 * calendar sync service reports. Row 0 of the list is a fixed entry meaning "no calendar", and
 * every later row maps through calendarsByRow to an authorization and calendar id. selectedRow
 * holds the row last committed to the service. A new selection is confirmed with a question box,
 * applied on a background task, and undone by reselecting selectedRow if it fails. The list
 * reloads on construction, after the add-account dialog, and whenever the application is
 * activated.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Core.Results;
using Xwt;

namespace WelreLio.Dialogs
{
	public class CalendarSelectionWindow : BaseWindow
    {
        /// <summary>
        /// Pairs the account authorization with the calendar id that SetCalendar needs for one list
        /// row.
        /// </summary>
        private struct CalendarEntry
	    {
		    public System.Guid AuthorizationId;
			public string CalendarId;
		}

        private static readonly WelreLio.Common.Logging.ILogger Logger = WelreLio.Common.Logging.LogManager.GetLogger(Unscramble("øÛß\u0083º®¿³Ê¯\u0097\u008Aj|`f3cD]^,\"\r40\u0006\u0004\u0015\u0019\rÕèàïËÇ×Äú¬\u00AD¿µ\u0086", ""));

        private WelreLio.Brains.Calendar.CalendarSyncService calendarService;
        private WelreLio.Brains.BrainEntry brain;

        private Xwt.Button addAccountButton;
        private Xwt.ListView calendarListView;
        private Xwt.ListStore calendarStore;
        private Xwt.DataField<string> nameField = new Xwt.DataField<string>();

        private Xwt.Label infoLabel;

        /// <summary>
        /// Row whose calendar is currently saved for the brain; 0 means none, and the list is moved
        /// back here whenever a change is cancelled or fails.
        /// </summary>
        private int selectedRow;

        /// <summary>
        /// Keyed by ListStore row index and rebuilt with the store; row 0 never has an entry, while
        /// every other row added by LoadCalendars does.
        /// </summary>
        private Dictionary<int, CalendarEntry> calendarsByRow = new Dictionary<int, CalendarEntry>();

		public CalendarSelectionWindow(WelreLio.Brains.BrainEntry brain)
        {
            this.brain = brain;

            // Builds the widgets first, because LoadCalendars fills calendarStore,
            // calendarListView and infoLabel.
            InitializeComponent();

            // Assigned before LoadCalendars, whose background task calls this service.
            this.calendarService = DesktopApp.Services.CreateCalendarSyncService(brain.Client);

            LoadCalendars();

            // Application.Activated is a static event, so Dispose must detach this handler or the
            // window would stay referenced and keep reloading.
            Xwt.Application.Activated += OnApplicationActivated;
        }

        private void OnApplicationActivated(object sender, System.EventArgs e)
        {
            LoadCalendars();
        }

        /// <summary>
        /// XORs each character with a mask of (x + i * 7) % 255, where x is the sum of the first
        /// four key characters; for example, with x = 100 the character at i = 2 is XORed with 114.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char x = (char)(key[0] + key[1] + key[2] + key[3]);

            var r = text.ToCharArray();

            for (int i = 0; i < r.Length; i++)
            {
                r[i] = (char)(r[i] ^ ((x + i * 7) % 255));
            }

            return new string(r);
        }

        protected override void Dispose(bool disposing)
        {
            Xwt.Application.Activated -= OnApplicationActivated;

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("MyvrJK\u001D}.'(:8'\n\u001E\u001CîãïçÏÆÞÅÑÑ¡¾ú\u008F\u008B\u009D\u009C\u0092", ""), 0, false);

            this.Padding = 0;

            VBox root;
            Content = root = new VBox();
            VBox panel;
            root.PackStart(panel = new VBox() { Margin = 15 }, false);
            panel.PackStart(infoLabel = new AppLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0018\n\u000B\u001D\u0017\u0018¨ÊûôÅÅÕôß©©½¾\u0080\u009A¼\u0093\u0089qe}}R\u0006cY\\ \"<>", "\u001A ¨y+^;ng\u0010>ý É"), 0, false))
            {
                Wrap = WrapMode.Word
            }, false);
            panel.PackStart(calendarListView = new Xwt.ListView() 
            { 
                SelectionMode = SelectionMode.None, 
                WidthRequest = 400, 
                HeightRequest = 260 
            }, true);
            calendarListView.SelectionChanged += OnCalendarSelectionChanged;

            calendarListView.DataSource = calendarStore = new Xwt.ListStore(nameField);

            calendarListView.Columns.Add(Unscramble("v^+(", "Ë\u0083Û\r\u009Eî©A0R"), nameField);
            calendarListView.HeadersVisible = false;
            calendarListView.SetFocus();

            panel.PackStart(addAccountButton = new AppButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("7e\x03^@d~(9\0=EkRFZU^\x003.%0+,", "³âÍ8\u0083"), 0, false)), false);

            addAccountButton.Clicked += delegate (object sender, System.EventArgs e)
            {
                var dialog = new CalendarAccountDialog(brain.Client);

                dialog.Show(WindowManager.MainWindow);

                LoadCalendars();
            };
        }

        private void LoadCalendars()
        {
            // Service calls run on the thread pool, and the widget updates are marshalled back
            // through Application.Invoke.
            WelreLio.Common.TaskUtils.EnableExceptionLogging(Task.Run(delegate
            {
                var accounts = calendarService.GetAccounts();

                var currentCalendarId = calendarService.GetSettings(brain.Id).CalendarId;

                Xwt.Application.Invoke(delegate
                {
                    // On failure the message is shown and the current list is left as it was.
                    if (accounts.HasErrors())
                    {
                        DesktopApp.MessageBoxes.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÍùöòÊË\u009Dý®§¨º¸§\u008A\u009E\u009ColndNA_FP. ={\u0008\n\u001E\u001D\u001D", "\u0015Í?grAª"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ù±¸¾ªñ¡\u0088\u009A\u009Eqcr]mTBF\u007F'=1>2\u0016 \u001C\u001Dæíë", "§á\u00012iÁÆ\u0012"), 0, false), new string[1] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\x01\x01", "@$\u0093î#l3½Q\u0015ÍM\u0097"), 0, false) });

                        Logger.Log(WelreLio.Common.Logging.LogMessage.Format(Unscramble("&B\x02),*80\x0F\x02\x04\x0B;<\x0C\x0A P9>\x0E\x14\x06\x09<\0\x05\x17J?\a(i`i\nhHq", "") + accounts.Errors[0]), 110);

                        return;
                    }

                    // The store and the row map are cleared together so row indexes keep matching
                    // their entries.
                    calendarStore.Clear();

                    calendarsByRow.Clear();

                    bool hasCalendars = false;

                    // The first row gets index 0 and stands for "no calendar"; it is given no
                    // calendarsByRow entry.
                    calendarStore.SetValue(calendarStore.AddRow(), nameField, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("U:<C/edT`/0-csUkfYYc68", ""), 0, false));
                    
                    // Falls back to the "no calendar" row when the saved id matches none of the
                    // listed calendars.
                    selectedRow = 0;

                    foreach (var account in accounts.Item)
                    {
                        string email = account.EmailAddress;

                        foreach (var calendar in account.Calendars)
                        {
                            int row = calendarStore.AddRow();

                            calendarStore.SetValue(row, nameField, calendar.Summary + Unscramble("#\"", "\u0098z,Ã,") + email + Unscramble("Ë", "À\u0016ð\u001Bò\r'"));

                            calendarsByRow[row] = new CalendarEntry()
                            {
                                AuthorizationId = account.OAuth2AuthorizationId,
                                CalendarId = calendar.Id
                            };

                            hasCalendars = true;

                            // If two calendars share the saved id, the later row wins.
                            if (calendar.Id == currentCalendarId)
                            {
                                selectedRow = row;
                            }
                        }
                    }

                    // selectedRow is updated before this call, so the SelectionChanged it raises
                    // sees a matching row and returns early without asking the user.
                    calendarListView.SelectRow(selectedRow);

                    if (hasCalendars)
                    {
                        infoLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("äÎÏÙÓ¤ä\u0096·°\u0081\u0081\u0091¸bftv{G_g^6=999\u0016B;\u001FíøÛóåÐ", ",þÌ¨\u009D"), 0, false);
                    } else
                    {
                        infoLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("8êëý÷ø\u0088êÛÔ¥¥µ\u0094¿\u0089\u0089\u009D\u009Ec{CrjQE]]2f\u000731\u0014?\u0017\u0001ôÉáÖýÏÏßÜÞ´¾", ""), 0, false);
                    }

                    return;
                }, true);

                return;
            }));
        }

        private void OnCalendarSelectionChanged(object sender, System.EventArgs e)
        {
            // Skips events raised while the store is empty, for example during a reload.
            if (calendarListView.DataSource.RowCount == 0)
            {
                return;
            }

            if (selectedRow == calendarListView.SelectedRow)
            {
                return;
            }

            // Losing the selection entirely is undone by reselecting the committed row.
            if (calendarListView.SelectedRow == -1)
            {
                calendarListView.SelectRow(selectedRow);

                return;
            }

            var clearCalendar = false;
            string message;

            // Picks the prompt: moving away from "no calendar", moving to "no calendar" (which
            // clears the setting), or switching between two calendars.
            if (selectedRow == 0)
            {
                message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\x01$\x01$", "\u0093JI¾Â\u0004Ú"), 0, false);
            }
            else
            {
                if (calendarListView.SelectedRow == 0)
                {
                    message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\x01%", "]\u001CÍ¹%\u0001"), 0, false);

                    clearCalendar = true;
                }
                else
                {
                    message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("·\u0093ce\u007Fp0bC\\]--\u000C71\u0001\u0005\u0016\u0018òÔëáèÊÄÖË\u0091\u0085¥µµ\u0085\u0080\u009E\u0090½gaquFHB`_7\":4\u0006", "b@îb&§\u008A"), 0, false);
                }
            }

            var cancel = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("©\u0087\u008Duga8^EEQ\\,", "\u0015Ée§7\rU"), 0, false);

            // The answer is compared with the cancel label; any other button goes on to apply the
            // change.
            if (DesktopApp.MessageBoxes.AskQuestion(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("5/)9-(=\x02l\x01. 1*\x06?\x0B\x01", "W¥A=ü\u0081\u0015"), 0, false), message, new string[2]
            {
                cancel,
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("{53::2M%:", "«5È\u008F®©VÛõ"), 0, false)
            }) == cancel)
            {
                calendarListView.SelectRow(selectedRow);

                return;
            }

            // Captured now because the list's selection may change before the task runs. Row 0
            // only gets this far when clearCalendar is set, so the calendarsByRow lookup below
            // always finds an entry.
            int newRow = calendarListView.SelectedRow;

            Task.Run(delegate
            {
                if (clearCalendar)
                {
                    return calendarService.ClearCalendar(brain.Id);
                }

                return calendarService.SetCalendar(brain.Id, calendarsByRow[newRow].AuthorizationId, calendarsByRow[newRow].CalendarId);
            }).ContinueWith(delegate (Task<WelreLio.Core.Results.OperationResult> task)
            {
                if (task.IsFaulted)
                {
                    Logger.Log(WelreLio.Common.Logging.LogMessage.Format(task.Exception.ToString()), 193);

                    // An exception leaves the saved setting unchanged, so the previous row is
                    // selected again.
                    calendarListView.SelectRow(selectedRow);

                    return;
                }

                var result = task.Result;

                if (result.HasErrors())
                {
                    DesktopApp.MessageBoxes.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("sW$ <=O/\0\u0019\u001AèîÑøÌÂÀÑÝ±\u0099´¬«\u008F\u0083\u0093\u0088-^xlsC", "²s\r\u0004\u0007M"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("Ü×Ļŉőġ", ""), 0, false), new string[1] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\r", "}\u0096³õ·h"), 0, false) });

                    Logger.Log(WelreLio.Common.Logging.LogMessage.Format(Unscramble("^K^^].`:u;\u0006\u001EQ\u001B\u001EêèúÿÃÛÃ\u0097Ò¬¿§ôÁº\u008A\u0097\u008Ejb):", "«þF,HïÅ;Á«t\u0005¥") + result.Errors[0]), 197);

                    calendarListView.SelectRow(selectedRow);
                }
                else
                {
                    // Commits the change; for example, going from row 3 to row 0 calls
                    // ClearCalendar, and on success selectedRow becomes 0.
                    selectedRow = newRow;
                }

                return;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
