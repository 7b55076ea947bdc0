/*
 * Lists the calendars of every account returned by calendarService in a single-column list headed
 * by one fixed first row, and lets the user switch which calendar is used. Loading runs on a
 * worker task and then fills the list on the UI thread through Application.Invoke. It happens at
 * construction, each time the application is activated, and after the button's connector call.
 * rowEntries maps each calendar row index to its authorization and calendar ids, and selectedRow
 * remembers the committed row. A selection change asks for confirmation, runs the matching service
 * call on a worker task, and then commits or restores selectedRow in a continuation on the UI
 * context.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Linq;
using WelreLio.___x_xxxxxx__x_x__x_xx_x_x;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
    public class CalendarSelectionDialog : ___x____x_____x_xxxxxx_
    {
        /// <summary>
        /// One logger shared by all instances, used for the failure paths of loading and switching.
        /// </summary>
        private static readonly ILogger Log = WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(Decode(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¬\u009D\u0096fdjU|HN\\]!5\u001D0(\u0017\u0003\u001F\u001F\u000CÂäõ÷ÍÎ", "\u0015ñòzÑC"));

        private Button connectButton;
        private ListView calendarList;
        private ListStore calendarStore;
        private Label infoLabel;
        private DataField<string> nameField = new DataField<string>();
        /// <summary>
        /// Row index of the last committed choice. Every rejected, cancelled or failed change
        /// selects this row again, and it only moves forward after a successful service call.
        /// </summary>
        private int selectedRow;

        /// <summary>
        /// Carries the two ids the service needs when a calendar row is chosen. Only calendar rows
        /// get one; the fixed first row has none.
        /// </summary>
        private struct CalendarEntry
        {
            public System.Guid AuthorizationId;
            public string CalendarId;
        }

        /// <summary>
        /// Keyed by the row index that calendarStore.AddRow returned. It is rebuilt together with
        /// the store on each refresh, so an index is valid only until the next refresh.
        /// </summary>
        private Dictionary<int, CalendarEntry> rowEntries = new Dictionary<int, CalendarEntry>();

        private WelreLio.__xxx_x__xxx_x____x_x___._xx__xxx__xx_____xxxxx brain;
        private WelreLio.__xxx_x__xxx_x____x_x___._x_xx__x___x__x_x___x_x_.__x_____xxxx_xxxxxx_x___ calendarService;

        /// <summary>
        /// The order matters. BuildUi must create calendarStore, calendarList and infoLabel before
        /// RefreshCalendars writes to them, and calendarService must exist before the refresh task
        /// calls it.
        /// </summary>
        public CalendarSelectionDialog(WelreLio.__xxx_x__xxx_x____x_x___._xx__xxx__xx_____xxxxx brain) : base()
        {
            this.brain = brain;
            BuildUi();
            calendarService = _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_._xx_xxxxx_xx__xx_x_xx__x(brain.__x___xx_xx_xxxx_x__xxx_);
            RefreshCalendars();

            // Application.Activated is static, so this subscription keeps the dialog reachable and
            // refreshing until Dispose removes it.
            Xwt.Application.Activated += OnApplicationActivated;
        }

        private void OnApplicationActivated(object sender, System.EventArgs e)
        {
            RefreshCalendars();
        }

        /// <summary>
        /// Detaches the static activation handler so a disposed dialog is no longer kept alive or
        /// asked to refresh.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Xwt.Application.Activated -= OnApplicationActivated;
            base.Dispose(disposing);
        }

        private void BuildUi()
        {
            Title = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("¸mj~vG\tiZS$&4\u001B>\n\u0008\u001A\u001FãûÃòêÑÅÝÝ²æ\u009B¿©\u0088\u008E", "L¦S¶Ë\u008B£"), 0, false);
            Padding = 0;
            var box = new VBox();
            Content = box;

            var innerBox = new VBox();
            innerBox.Margin = 15;
            box.PackStart(innerBox);

            infoLabel =
                new __xx___xxx__x___x__xx__x(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "\u001C0»R²ý<Ä*"), 0, false));
            infoLabel.Wrap = WrapMode.Word;
            innerBox.PackStart(infoLabel);

            calendarList = new ListView();
            calendarList.SelectionMode = SelectionMode.None;
            calendarList.SelectionChanged += OnSelectionChanged;
            calendarList.WidthRequest = 400;
            calendarList.HeightRequest = 260;

            calendarStore = new ListStore(nameField);
            calendarList.DataSource = calendarStore;
            calendarList.Columns.Add(Decode("Fn{x", ""), nameField);
            calendarList.HeadersVisible = false;
            // The true argument lets the list take the spare vertical space of innerBox.
            innerBox.PackStart(calendarList, true);
            calendarList.SetFocus();

            connectButton = new __x__x__x___x______xxxx_(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("BduwMN\u001EpQ*+??\"\t\u0003\u0013\u0013àêàÊÅÓÚÜÒ¤¹ÿ\u0095¾\u0088\u008C\u0093\u009EFre}mHLXz!*?\"0\u0011\u001F", ""), 0, false));
            innerBox.PackStart(connectButton);

            // The connector call runs synchronously on the UI thread. The refresh afterwards
            // reloads the list so it reflects whatever that call changed.
            connectButton.Clicked += (sender, e) =>
            {
                var connector = new _xx___x__xx__x__xx__xxxx(brain.__x___xx_xx_xxxx_x__xxx_);
                connector._x_____x___x_xx__x____x(__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___);
                RefreshCalendars();
            };
        }

        /// <summary>
        /// Each output char is the input char XORed with (seed + i * 7) % 255, where seed is the
        /// sum of the first four key chars truncated to a char. The % binds to the sum before the
        /// XOR, so only the low byte changes. For example, seed 10 at i = 2 gives the mask 24.
        /// Applying it twice with the same key restores the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0]
                + key[1]
                + key[2]
                + key[3]);

            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

            return new string(chars);
        }

        private void RefreshCalendars()
        {
            // Both service calls run on the thread pool so the UI is not blocked. Every control
            // update is sent back through Application.Invoke, because the controls may only be
            // touched on the UI thread.
            System.Threading.Tasks.Task.Run(() =>
            {
                __x_xxx___x_x_xxxxx__xx<List<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.OAuthCalendarAccount>> result = calendarService.____xx_x__xx_x___x_x_x();
                // The current calendar id is read before marshaling so the rebuilt list can
                // preselect its row.
                string currentCalendarId = calendarService.__x_x__x__xx_xx_xx_x_xx_(brain.___x__x_xxx__xx_x__xxxx_).CalendarId;
                Xwt.Application.Invoke(() =>
                {
                    // When this check on the result is true, a message dialog is shown and the
                    // first entry of Errors is logged. The method then returns, leaving the
                    // existing rows and selectedRow as they were.
                    if (((__x_xx_x_xxx__xx_x_xx_xx<__x_xxx___x_x_xxxxx__xx<List<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.OAuthCalendarAccount>>>)result).___x__xx______x_xxx___())
                    {
                        _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("\u0095±¾\u008A\u0082\u0093ÕDe~\u007FsCnUW''46,6\t\u0007\u000Eèæèå³ðÂÆÕ¥", "êz@,\u000Fyüç\u0085"), 0, false), _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("Ay`vR\tiPR&88;\u001A\u0014\u001F\u001B\tÆìäö÷ÉßÿÕ¦¯ª²", "5Jâ¡ðO÷-`IzÁ\u001E)=\u008C"), 0, false), new string[] { _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("\u00AD\u0083\u0089qc}4bD@EX", ""), 0, false) });
                        Log.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(Decode("·\u0094vfuv8R\rS^6i362\0\u0002\u0017\u001Bóû¯úô×ß\u009C\u0099\u0092¢¯¦³\u008DÐÑ", "") + ((__x_xx_x_xxx__xx_x_xx_xx<__x_xxx___x_x_xxxxx__xx<List<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.OAuthCalendarAccount>>>)result).Errors[0]));
                        return;
                    }

                    // Clearing both collections together makes row indices restart at 0 and drops
                    // mappings to rows that no longer exist.
                    calendarStore.Clear();
                    rowEntries.Clear();
                    bool hasCalendars = false;
                    // The fixed row is always index 0 and has no rowEntries entry.
                    // OnSelectionChanged relies on index 0 to choose the createNew path.
                    calendarStore.SetValue(calendarStore.AddRow(), nameField, _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("mYVR*+}\u001D\u000E\u0007\u0008\u001A\u0018ÇêþüÎÃÏÇï¦¾¥±±\u0081\u009EÚµlYhv|N_[U+31#7\n\u0002", "34§\u001A\u0085"), 0, false));
                    // Defaults to the fixed row unless a calendar matching the current id is found
                    // below. If several calendars share that id, the last one wins.
                    selectedRow = 0;

                    foreach (_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.OAuthCalendarAccount account in result.Item)
                    {
                        string email = account.EmailAddress;
                        foreach (_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx___x_xxxx_xx__xx___ calendar in account.Calendars)
                        {
                            var row = calendarStore.AddRow();
                            calendarStore.SetValue(row, nameField, calendar.Summary + Decode("CB", "x\u0085yës\u0006¼n") + email + Decode(";", "¶6î6\u0080pº"));
                            rowEntries[row] = new CalendarEntry()
                            {
                                AuthorizationId = account.OAuth2AuthorizationId,
                                CalendarId = calendar.Id
                            };

                            hasCalendars = true;

                            if (calendar.Id == currentCalendarId)
                                selectedRow = row;
                        }
                    }

                    // selectedRow is assigned before the row is selected. If this raises
                    // SelectionChanged, OnSelectionChanged sees equal values and returns without
                    // asking anything.
                    calendarList.SelectRow(selectedRow);

                    if (hasCalendars)
                        infoLabel.Text = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("¨\u009A\u009Bnfw9YJCTV$\u000B.:8\n\u000F\u0013\u000BÓâúáõÍÍÂ\u0096÷£¡¤\u008F\u0087\u0091\u0084", "jcë3ï"), 0, false);
                    else
                        infoLabel.Text = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("MyvrJK\u001D}.'(:8'\n\u001E\u001CîãïçÏÆÞÅÑÑ¡¾ú\u0093\u0087\u0085\u0080£\u009B~yZtaH\\RP!-!)", "k\u0089y\u009AÆu\u000Cè"), 0, false);
                }, true);
            }).EnableExceptionLogging();
        }

        /// <summary>
        /// The handler returns early in three cases: when the list is empty, when the change only
        /// repeats the committed row (as a programmatic SelectRow does), and when nothing is
        /// selected, in which case it selects the committed row again.
        /// </summary>
        private void OnSelectionChanged(object sender, System.EventArgs e)
        {
            if (calendarList.DataSource.RowCount == 0)
                return;

            if (selectedRow == calendarList.SelectedRow)
                return;

            if (calendarList.SelectedRow == -1)
            {
                calendarList.SelectRow(selectedRow);
                return;
            }

            bool createNew = false;
            string question;

            // There are three cases. From the fixed row to a calendar, or between two calendars,
            // the handler switches using rowEntries. From a calendar onto row 0, it sets
            // createNew. For example, selectedRow 2 with a click on row 0 takes the middle branch.
            if (selectedRow == 0)
            {
                question = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "X/\u000Cm<¾K)â-"), 0, false);
            }
            else if (calendarList.SelectedRow == 0)
            {
                question = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "\\+$× Ø@½\u0001å\u000E~5"), 0, false);
                createNew = true;
            }
            else
            {
                question = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("Ws@D@Q\u0013\u0003$=>\u000C\u0002-\u0014\u0010æäõùíõÈÀÏ«§·¤ð¦\u0084\u0092\u0094e`~p]D@VT%)=\u0001<\u0016\u0005\u001B\u0017ç", "¨Ðf3\u0087\rúG¥\r\u0017xi\u0088"), 0, false);
            }

            string firstButton = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("]SY@T,g\u001360\u0006\t\u001F", ""), 0, false);
            // The dialog returns the text of the pressed button. Pressing the first button
            // restores the committed row and calls no service.
            if (_xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx.___xx_x______x___x__x_x_(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", ""), 0, false), question, new[] { firstButton, _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("qO5< 8s+ ", "\u000E*ø\u0002\u00AD\"c"), 0, false) }) == firstButton)
            {
                calendarList.SelectRow(selectedRow);
                return;
            }

            // The new index is captured now because SelectedRow can change before the worker task
            // reads rowEntries.
            int newRow = calendarList.SelectedRow;
            System.Threading.Tasks.Task.Run(() =>
            {
                ___x_xxx___x___xx_x_x___ result = null;

                if (createNew)
                    result = calendarService.__xxxx__x__x_xx_x_x_x(brain.___x__x_xxx__xx_x__xxxx_);
                else
                    result = calendarService.____x__xxxxx____x_x_x_x(
                        brain.___x__x_xxx__xx_x__xxxx_,
                        rowEntries[newRow].AuthorizationId,
                        rowEntries[newRow].CalendarId);

                return result;
            }).ContinueWith(task =>
            {
                // An exception thrown by either service call ends up here. It is logged and the
                // list returns to the committed row.
                if (task.IsFaulted)
                {
                    Log.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(task.Exception.ToString()));
                    calendarList.SelectRow(selectedRow);
                    return;
                }

                // This is the same result check as in RefreshCalendars. On true, a dialog is
                // shown, the first error is logged and the selection is restored.
                if (((__x_xx_x_xxx__xx_x_xx_xx<___x_xxx___x___xx_x_x___>)task.Result).___x__xx______x_xxx___())
                {
                    _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("ìÆ×Ñ«¬ü\u009E\u008F\u0088\u0089\u0099\u0099Gj~|NCOGo&>%11\u0001\u001EZ/ëýüò", "\u0012êáÉ`"), 0, false), _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", ""), 0, false), new string[] { _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("y7=$80K/\u001F\u0015òí", "[\u0093\u0005Gï,2ÚË>"), 0, false) });
                    Log.__x__xx_xx_xx__x__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(Decode("", "") + ((__x_xx_x_xxx__xx_x_xx_xx<___x_xxx___x___xx_x_x___>)task.Result).Errors[0]));
                    calendarList.SelectRow(selectedRow);
                    return;
                }

                // The choice is committed only after success, so later selection guards compare
                // against the new row.
                selectedRow = newRow;
            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
