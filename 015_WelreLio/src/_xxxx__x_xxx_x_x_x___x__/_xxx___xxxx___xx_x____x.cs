/*
 * Dialog that lets the user choose a date range, shows how many calendar events CurrentBrain holds
 * in that range, and imports them when accepted. Both the count and the import query the brain
 * with the picker dates and true. The count is refreshed on every picker change. Accepting starts
 * a background import that reports progress through notifications and wraps its work in a tracked
 * operation. The dialog closes at once without waiting for the import. The canvas keeps the
 * content box filling its bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio._x__x_x__xxx___xxx_x.xxx._xxxxxxx_x__x_x_x_x__x;
using WelreLio._x____x_xxx.___xxxxxx__xx;
using WelreLio._________x_x_x_xx_xx_x.xx;
using WelreLio._xxx______xxx____x.xxx;
using WelreLio._x__x_x__xxx___xxx_x.xxx;
using WelreLio._x__x_x__xxx___xxx_x.xxx._xxx_x___x_xxxxx_x___x;
using WelreLio._xx____xxxxx______xx.x_x__x_x_xx_xx_xxx_;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using Task = System.Threading.Tasks.Task;
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _xxx___xxxx___xx_x____x : _xx__x___xx____xx__x_x
    {
        /// <summary>
        /// Hosts contentBox and is kept so OnCanvasBoundsChanged can resize the box.
        /// </summary>
        Canvas canvas;
        VBox contentBox;
        __x_xx__xx_x_xx_xx__ startDatePicker;
        __x_xx__xx_x_xx_xx__ endDatePicker;
        ______x_x_xxx______x__x countLabel;

        public _xxx___xxxx___xx_x____x()
        {
            // Adds the extra button first, then the accept button, whose click and stored callback
            // both run OnImport.
            _x_xx_x___xxxxxxxx_xxx();
            ___x___xx____xxxx___x_(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false), new Action(OnImport));
            contentBox = new global::Xwt.VBox();
            ______x_x_xxx______x__x headerLabel = new ______x_x_xxx______x__x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\xa8\xd9\xcf\x7c", "\u00A7\u008F\u00CF|"), 0, false));
            headerLabel.MarginTop = 10.0;
            headerLabel.MarginLeft = 10.0;
            contentBox.PackStart(headerLabel);
            global::Xwt.HBox dateRow = new global::Xwt.HBox();
            DateTime today = DateTime.Today;
            // The default range runs from one month before today to tomorrow, so events later
            // today fall inside it.
            startDatePicker = new __x_xx__xx_x_xx_xx__
            {
                WidthRequest = 75.0
            };
            startDatePicker._x__x_xxx_x_x____xxxx__x = today.AddMonths(-1);
            startDatePicker.Changed += OnDateChanged;
            endDatePicker = new __x_xx__xx_x_xx_xx__
            {
                WidthRequest = 75.0
            };
            endDatePicker._x__x_xxx_x_x____xxxx__x = today + TimeSpan.FromDays(1.0);
            endDatePicker.Changed += OnDateChanged;
            dateRow.PackStart(startDatePicker);
            dateRow.PackStart(new ______x_x_xxx______x__x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", " \u008D\u00CF\u00D2~\u00CE{\u00CF\u00B4\u008D\u001BE\u00AB"), 0, false)));
            dateRow.PackStart(endDatePicker);
            dateRow.MarginLeft = 20.0;
            dateRow.MarginTop = 10.0;
            contentBox.PackStart(dateRow);
            countLabel = new ______x_x_xxx______x__x("");
            countLabel.MarginTop = 10.0;
            countLabel.MarginLeft = 10.0;
            contentBox.PackStart(countLabel);
            canvas = new global::Xwt.Canvas();
            canvas.AddChild(contentBox);
            canvas.BoundsChanged += OnCanvasBoundsChanged;
            // Sets a fixed size of 300 by 170.
            base.Height = 170.0;
            base.Width = 300.0;
            base.Content = canvas;
            base.Title = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false);
            // Runs last because it reads both pickers and writes countLabel, so all three must
            // already exist.
            UpdateCount();
        }

        void OnDateChanged(object sender, EventArgs e)
        {
            UpdateCount();
        }

        int CountEvents(DateTime startDate, DateTime endDate)
        {
            // Returns 0 when there is no brain, or when the query result's
            // _x_xx_x______xxxxx__x___ returns true.
            WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain = DesktopMainWindow.CurrentBrain;
            if (brain == null)
            {
                return 0;
            }

            List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x> recurringEvents = new List<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x>();
            WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.________x_xx_x__x__xxx_x result = brain._x___x__x_xx__xx___x__(startDate, endDate, true);
            if (result._x_xx_x______xxxxx__x___())
            {
                return 0;
            }

            // Counts each recurring series once, keyed by RecurringEventId. Two events with no ID
            // compare as equal, so all of those collapse into one entry.
            foreach (WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x calendarEvent in result.CalendarEvents)
            {
                if (calendarEvent.HasRecurrence && !recurringEvents.Any(other =>
                {
                    Guid? recurringEventId = other.RecurringEventId;
                    Guid? recurringEventId2 = calendarEvent.RecurringEventId;
                    return (recurringEventId.HasValue == recurringEventId2.HasValue) && (!recurringEventId.HasValue || recurringEventId.GetValueOrDefault() == recurringEventId2.GetValueOrDefault());
                }))
                {
                    recurringEvents.Add(calendarEvent);
                }
            }

            // Replaces result.CalendarEvents with its non-recurring events only. For example, one
            // plain event plus three events from series X and one from series Y gives 1 + 2 = 3.
            result.CalendarEvents = (from i in result.CalendarEvents
                where !i.HasRecurrence
                select i).ToList();
            return result.CalendarEvents.Count + recurringEvents.Count;
        }

        void UpdateCount()
        {
            int num = 0;
            // Also checked here, so without a brain the label still shows 0.
            if (DesktopMainWindow.CurrentBrain != null)
            {
                num = CountEvents(startDatePicker._x__x_xxx_x_x____xxxx__x, endDatePicker._x__x_xxx_x_x____xxxx__x);
            }

            // The count is the single format argument of the localized text.
            countLabel.Text = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\u00A7\u0083\u0090\u0094o` QyOOE]z0(:/\u0011G5\u0001\u001B\u00EB\u00F8\u00E0\u00DC\u00CE\u00DD\u00C1\u00D2", "\u00B4\u0015\u00B7b\u00C9\u00A4\u0011"), new string[] { num.ToString(Decode("Q\u0016", "\u00E1F\u0004\u00F2=\u00CBll\u00BA%")) });
        }

        /// <summary>
        /// Sums the first four key characters; this version has no short-key case. Each character
        /// is XORed with (sum + 7 × i) modulo 255, as in the base class.
        /// </summary>
        static string Decode(string encoded, string key)
        {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] ^= (char)(((int)num + i * 7) % 255);
            }

            return new string(array);
        }

        void OnImport()
        {
            WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain = DesktopMainWindow.CurrentBrain;
            if (brain != null)
            {
                // Queries again with the current picker dates, so the imported set matches the
                // range on screen.
                WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.________x_xx_x__x__xxx_x queryResult = brain._x___x__x_xx__xx___x__(startDatePicker._x__x_xxx_x_x____xxxx__x, endDatePicker._x__x_xxx_x_x____xxxx__x, true);
                // No import starts when the query is unsuccessful or returns no events. The dialog
                // still closes.
                if (queryResult.IsSuccess() && queryResult.CalendarEvents.Count > 0)
                {
                    // Runs the import on a thread-pool task whose exceptions go through
                    // EnableExceptionLogging. Nothing awaits the task.
                    WelreLio._____x__x__x_xx___x_x_.__xx___x_____xxx_xx__xx_.EnableExceptionLogging(Task.Run(() =>
                    {
                        // The Guid returned here is passed to the matching call at the end of the
                        // task.
                        Guid operationId = _x_xx__xx__x_xxx___x_xx_.__x_x_x__xxx__x__x__xxx._xxx_x_x____x_x_x__x__x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\u00C2\u00E4\u00F5\u00F7\u00CD\u00CE\u009E\u00F3\u00DB\u00A9\u00A9\u00A7\u00BF\u00A4\u009E\u008A\u0098\u0089v\"W\u007FMM[_S#", "Y7T\u00A1C\u00ED\u00CFq\u0086\u0005\r6Y"), 0, false));
                        WelreLio._____x__x__x__xxx_______.___x____xx_____x_____x_x statusBar = _x_xx__xx__x_xxx___x_xx_.Dialogs;
                        // A single status object is shown as persistent and in progress, updated
                        // by each progress report, then switched to Completed and shown again.
                        WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ status = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.___xxxx_x_xx_xx_____x_x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("AervNO\u0001rX(.&<%\u0011\u000B\u001B\u0008\u00F0\u00A4\u00D5\u00FD\u00F3\u00C3\u00D9\u00DD\u00D5\u00A5", "j\u00A6.\u00C5U\u0017W\u008Ca\u00DA"), 0, false), brain.___x__x_xxxx__x__xxx__x_, brain._xx_x_xx___xx____xxxxx.UserId, WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.InProgress, WelreLio._____x__x__x__xxx_______.NotificationPriority.Persistent);
                        statusBar.ShowNotification(status);
                        WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int> importResult = brain._x__x__xx__xxx____xx_x_x(queryResult.CalendarEvents, progress =>
                        {
                            // Each progress report changes the shared status and shows it again.
                            status.__xxxx___x_x__xx_____x_x = progress;
                            _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(status);
                        });
                        status._xxx___xx_xx_xxx___xx_xx = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.Completed;
                        statusBar.ShowNotification(status);
                        // When this returns true, a message is shown as well, and execution
                        // continues below.
                        if (importResult._x_xx_x______xxxxx__x___())
                        {
                            _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("@bsuO@\0qY//%=\u001A\u0010\u0008\u001A\u000F\u00F1\u00A7\u00C4\u00FE\u00EA\u00C9\u00C9", "z\u00AB\u00B0-\u0016"), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("0\u0012\u00E3\u00E5\u00FF\u00F0\u00B0\u00E1\u00C9\u00DF\u00DF\u00B5\u00AD\u008A\u00A0\u00B8\u008A\u009F\u0081\u00D7TfdxrSEwK2(<", "\u009E\u00B5\u00F2-65\u00CCb\u008D{\u009D{\u00EA"), 0, false));
                        }

                        int importedCount = importResult.Item;
                        DesktopMainWindow.___x___xxxxxx_x_xxx_xx__._xx_x_xx__xx______xxx_x.__x__xx__x___xxxxxx_x___._x_____xx_x__xx__x____();
                        // A transient success notification carries importedCount as its single
                        // format argument.
                        _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.___xxxx_x_xx_xx_____x_x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", "w+a'$W"), new string[] { importedCount.ToString(Decode("\u00AB\u00DC", "\u00AD\u00C3]\u0017\u0007f2k`")) }), brain.___x__x_xxxx__x__xxx__x_, brain._xx_x_xx___xx____xxxxx.UserId, WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.Success, WelreLio._____x__x__x__xxx_______.NotificationPriority.Transient));
                        _x_xx__xx__x_xxx___x_xx_.__x_x_x__xxx__x__x__xxx._xx_xx_x__x_xx_xx__xx___(operationId);
                    }));
                }
            }

            // Close runs whether or not an import started, and does not wait for the task.
            base.Close();
        }

        void OnCanvasBoundsChanged(object sender, EventArgs e)
        {
            // Keeps contentBox sized to the full canvas whenever the canvas bounds change.
            canvas.SetChildBounds(contentBox, canvas.Bounds);
        }
    }
}
