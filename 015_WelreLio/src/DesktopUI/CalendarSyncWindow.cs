/*
 * Lets the user choose which calendar, if any, a synced brain is connected to. The constructor
 * builds a one-column list, creates the sync service from the brain's client and fills the list.
 * The list is filled again whenever the application is activated and after the accounts window is
 * opened from the button. Row 0 is a fixed entry for the disconnected state, and each later row
 * maps through calendarsByRow to an authorization id and a calendar id. A selection change is
 * confirmed in a dialog and applied on a background task; on cancel or failure the list goes back
 * to selectedRow.
 */
using System;
using Xwt;
using WelreLio.Sync;
using WelreLio.Core;
using WelreLio.Core.Calendars;
using WelreLio.DesktopUI.Services;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.DesktopUI
{
    public class CalendarSyncWindow : UIWindow
    {
        private WelreLio.Sync.CalendarSync.ICalendarSyncService calendarSync;
        private Xwt.DataField<string> nameField = new Xwt.DataField<string>();
        private Xwt.ListStore calendarStore;
        /// <summary>
        /// Row shown as the current connection, where 0 means none and any other value is a key of
        /// calendarsByRow. It changes only on a refresh or after Connect or Disconnect succeeds,
        /// and it is the row restored on cancel or failure.
        /// </summary>
        private int selectedRow;
        private Xwt.ListView calendarList;
        private Xwt.Button accountsButton;
        private Xwt.Label messageLabel;
        /// <summary>
        /// Rebuilt along with the store on every refresh, so a row number is valid only until the
        /// next refresh.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, CalendarEntry> calendarsByRow = new System.Collections.Generic.Dictionary<int, CalendarEntry>();
        private WelreLio.Sync.SyncedBrain brain;

        public CalendarSyncWindow(SyncedBrain syncedBrain)
        {
            brain = syncedBrain;
            // BuildUI has to run first because the refresh callback writes to calendarStore,
            // messageLabel and calendarList.
            BuildUI();
            calendarSync = CalendarSyncServices.Create(syncedBrain.Client);
            RefreshCalendars();
            // Subscribes to a static event, which keeps a reference to this window until Dispose
            // removes the handler.
            Xwt.Application.Activated += OnApplicationActivated;
        }
        private void OnApplicationActivated(object sender, EventArgs e)
        {
            RefreshCalendars();
        }

        protected override void Dispose(bool disposing)
        {
            Xwt.Application.Activated -= OnApplicationActivated;
            base.Dispose(disposing);
        }

        private void BuildUI()
        {
            Title = Localizer.GetText(DecodeString("Ìæ÷ñËÌ\u009Cþ¯¨©¹¹\u00A0\u008B\u009D\u009DncogOF^EQQ!>z\u000F\u000B\u001D\u001C\u0012", "ª£Yà0°&\nV>u\tè\u0098\u0015"), 0, false);
            Padding = 0;
            var root = new Xwt.VBox();
            Content = root;
            var box = new Xwt.VBox();
            box.Margin = 15;
            root.PackStart(box);
            messageLabel = new UILabel(Localizer.GetText(DecodeString("þ¨©£¹ºÊ¬\u009D\u0096fdjU|HN\\]!5\u001D0(\u0017\u0003\u001F\u001F\u000C¨ÁûúÆÀÞÐ", "Ï>\u0005§â«=\u009Ej"), 0, false));
            messageLabel.Wrap = WrapMode.Word;
            box.PackStart(messageLabel);
            calendarList = new Xwt.ListView();
            calendarList.SelectionMode = SelectionMode.None;
            calendarList.SelectionChanged += OnSelectionChanged;
            calendarList.WidthRequest = 400;
            calendarList.HeightRequest = 260;
            calendarStore = new Xwt.ListStore(nameField);
            calendarList.DataSource = calendarStore;
            calendarList.Columns.Add(DecodeString("\r+<=", "\u008E(,`òjË\u00A0M/Õ"), nameField);
            calendarList.HeadersVisible = false;
            box.PackStart(calendarList, true);
            calendarList.SetFocus();
            accountsButton = new UIButton(Localizer.GetText(DecodeString("", ""), 0, false));
            box.PackStart(accountsButton);
            accountsButton.Clicked += delegate
            {
                AccountSettingsWindow settingsWindow = new AccountSettingsWindow(brain.Client);
                settingsWindow.ShowPage(SettingsPage.Accounts);
                // Runs right after ShowPage returns, so account changes made there show up in the
                // list.
                RefreshCalendars();
            };
        }

        /// <summary>
        /// Sums the first four key characters into a char seed, wrapping modulo 65536. It then XORs
        /// each character i with (seed + 7*i) % 255, so running it twice with the same key gives
        /// back the input. For example, key codes 1, 2, 3 and 4 give seed 10 and masks 10, 17, 24
        /// and so on. The key needs at least four characters, and only the first four count.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        private void RefreshCalendars()
        {
            // The service calls run on a thread-pool task. Every widget change is posted back to
            // the UI thread through Application.Invoke.
            TaskLogging.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
            {
                var accountsResult = calendarSync.GetCalendarAccounts();
                string syncedCalendarId = calendarSync.GetSyncSettings(brain.Id).CalendarId;
                Xwt.Application.Invoke(() =>
                {
                    // On error the dialog is shown and the old list contents are kept, because
                    // clearing happens only after this check.
                    if (accountsResult.HasErrors())
                    {
                        Dialogs.ShowMessage(Localizer.GetText(DecodeString("", ""), 0, false), Localizer.GetText(DecodeString("", "mæÖ~å\u008FsV/"), 0, false), new string[] { Localizer.GetText(DecodeString("UkQX\\To\u000B#9.\u0001", ""), 0, false) });
                        Logger.Error(LogMessage.Format(DecodeString("ÌùèÈÏÜ\u009E´ç©°¨Ã\u0089\u0090\u0094eijtnP\n]QL2ct\t\u0007\u0008\u0003\u0018\u0010¿¬", "") + accountsResult.Errors[0]));
                        return;
                    }
                    calendarStore.Clear();
                    calendarsByRow.Clear();
                    bool hasCalendars = false;
                    // Row 0 is added first and selectedRow is reset to 0, so if no calendar
                    // matches the synced id, the disconnected entry is selected. For example,
                    // account A with two calendars and account B with one fill rows 1 to 3; if B's
                    // calendar id equals syncedCalendarId, selectedRow becomes 3.
                    calendarStore.SetValue(calendarStore.AddRow(), nameField, Localizer.GetText(DecodeString("t^_)#4t&\u0007\0\u0011\u0011áÈóõÅÉÊÔÎ\u0090¯¥¬¶\u0088\u008A\u0087ÕMeBaqEEFT, *6*\u000C\u0003\u001D", "\u0085 CG!\r\u0095"), 0, false));
                    selectedRow = 0;
                    foreach (CalendarAccount account in accountsResult.Item)
                    {
                        string email = account.EmailAddress;
                        foreach (CalendarInfo calendar in account.Calendars)
                        {
                            int row = calendarStore.AddRow();
                            calendarStore.SetValue(row, nameField, calendar.Summary + DecodeString("ED", "Ð¬\u008C[") + email + DecodeString("Ü", "~\u0006k\u0006§y£¤Îý"));
                            calendarsByRow[row] = new CalendarEntry
                            {
                                AuthorizationId = account.OAuth2AuthorizationId,
                                CalendarId = calendar.Id
                            };
                            hasCalendars = true;
                            // If the same calendar id appears under more than one account, the
                            // last matching row wins.
                            if (calendar.Id == syncedCalendarId)
                            {
                                selectedRow = row;
                            }
                        }
                    }
                    calendarList.SelectRow(selectedRow);
                    if (hasCalendars)
                    {
                        messageLabel.Text = Localizer.GetText(DecodeString("pR#%?0p\"\u0003\u001C\u001DííÌ÷ñÁÅÖØ²\u0094«¡¨\u008A\u0084\u0096\u008B.OkylwOIL", "âã\u0015X8Zu!"), 0, false);
                    }
                    else
                    {
                        messageLabel.Text = Localizer.GetText(DecodeString("?ëèüøù\u008BëÜÕ¦¤ª\u0095¼\u0088\u008E\u009C\u009D`z\\siPB\\^3i\u000600\u0013>\u0014\0\u000BÈâ×úÎÌÞÓß·¿", "\u00040yÍÞm5\u0014áà»"), 0, false);
                    }
                }, true);
            }));
        }

        /// <summary>
        /// Compares the newly chosen row with selectedRow and asks for confirmation. On yes it runs
        /// Connect or Disconnect in the background and only then records the new row.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (calendarList.DataSource.RowCount == 0)
            {
                return;
            }
            // A SelectRow(selectedRow) call made by this class arrives here with equal values and
            // returns without asking.
            if (selectedRow == calendarList.SelectedRow)
            {
                return;
            }
            // A value of -1 means the selection was cleared, so the confirmed row is selected
            // again.
            if (calendarList.SelectedRow == -1)
            {
                calendarList.SelectRow(selectedRow);
                return;
            }
            bool disconnect = false;
            string message = "";
            // Leaving row 0 is checked first, so going from the disconnected entry to a calendar
            // counts as a first connection. Moving to row 0 means disconnecting, and moving
            // between two calendars is a switch.
            if (selectedRow == 0)
            {
                message = Localizer.GetText(DecodeString("dNOYS$d\u001670\u0001\u0001\u00118ãåõùúÄÞàßµ¼¦¸º\u0097Å´\u0090s{{UrJEWZ4\"*\u0016=\u000F\u000F\u001F\u001C\u001EôÚõéÌÀÞÐ", "\",áïð"), 0, false);
            }
            else if (calendarList.SelectedRow == 0)
            {
                message = Localizer.GetText(DecodeString("", "i\u0018Û\r\u007FßÓ¿`ÇÉæâ\nk"), 0, false);
                disconnect = true;
            }
            else
            {
                message = Localizer.GetText(DecodeString("ÍùöòÊË\u009Dý®§¨º¸§\u008A\u009E\u009ColndNA_FP. ={\u001F\u000B\u000B\u001F\u001F\u0016èê×úÎÌÞÓß·\u009B²¨\u008F\u0081\u0081\u0091", "y$Ñ\u001A5º\u009F."), 0, false);
            }
            string cancelText = Localizer.GetText(DecodeString("7\t÷þþö±åÌÚØ§¥", "\u0005ú\u0010e«UÞ"), 0, false);
            // The dialog's answer is matched against the cancel button's text, so any other answer
            // proceeds.
            if (Dialogs.Ask(Localizer.GetText(DecodeString("¨\u009A\u009Bnfw9YJCTV$\u000B.:8\n\u000F\u0013\u000BÓâúáõÍÍÂ\u0096ë¯¹¸¾", "\rð*ÄõE\u009A"), 0, false), message, new string[]
            {
                cancelText,
                Localizer.GetText(DecodeString("", "p\u0017\u000C½\u000BñÚ]x"), 0, false)
            }) == cancelText)
            {
                calendarList.SelectRow(selectedRow);
                return;
            }
            // Captured on the UI thread before the task starts, so the background lambda never
            // reads the list widget.
            int newRow = calendarList.SelectedRow;
            // The calendarsByRow lookup runs on the worker thread. Because the continuation is
            // scheduled on the captured synchronization context, SelectRow and the update of
            // selectedRow happen on the UI thread.
            System.Threading.Tasks.Task.Run(() => disconnect ? calendarSync.Disconnect(brain.Id) : calendarSync.Connect(brain.Id, calendarsByRow[newRow].AuthorizationId, calendarsByRow[newRow].CalendarId)).ContinueWith(task =>
            {
                // An exception is logged and the selection goes back to the last confirmed row.
                if (task.IsFaulted)
                {
                    Logger.Error(LogMessage.Format(task.Exception.ToString()));
                    calendarList.SelectRow(selectedRow);
                    return;
                }
                if (task.Result.HasErrors())
                {
                    Dialogs.ShowMessage(Localizer.GetText(DecodeString("\u001C6\u0007\u0001\u001B\u001C¬ÎÿøùÉÉðÛ\u00AD\u00AD¡²¼\u0096¸\u0097\u008Duaaqn\n\u007F[M,\"", ""), 0, false), Localizer.GetText(DecodeString("ÜÒÕÁÇ\u0092\u0084¯¿½\u00AD\u008F\u008E±\u0089qec\\zRL]W1\u0005?09\0\u0008", ""), 0, false), new string[] { Localizer.GetText(DecodeString("", "{\u009EÍe9ÄÎ¬;ö@²'Æ"), 0, false) });
                    Logger.Error(LogMessage.Format(DecodeString("h]L,# r(C\r\u0014\u000C_åìøþÌÍÑÅÍå\u00A0º©\u0095ÆÏ¤\u0098d\u007F|t\u001B\u0008", "ÖA§kT") + task.Result.Errors[0]));
                    calendarList.SelectRow(selectedRow);
                    return;
                }
                // Only a successful service result moves the confirmed row.
                selectedRow = newRow;
            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("ÓæðÞÑËØÖ\u0091\u0082¨§°\u0096\u0086\u0080Ù¹ibswGjQ[[+(2(2\r\u001B\u0002\u0014êìáÝÉÆÂÚÛ", ""));

        /// <summary>
        /// Holds the two values Connect needs for one list row.
        /// </summary>
        private struct CalendarEntry
        {
            public Guid AuthorizationId;

            public string CalendarId;
        }
    }
}
