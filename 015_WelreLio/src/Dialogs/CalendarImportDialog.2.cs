/*
 * A dialog lets the user pick a date range, shows how many calendar events fall in it, and on OK
 * imports them in the background. The constructor builds the layout and calls UpdateCount, and
 * every picker change recomputes the count through CountEvents. Import fetches the events again
 * for the chosen range and runs calendar.ImportEvents on a thread-pool task that posts progress
 * notifications. The dialog closes at once without waiting for that task. Canvas resizes refit the
 * content box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Calendar;
using WelreLio.Core.Results;
using WelreLio.Integrations;
using WelreLio.Threading;
using Xwt;

namespace WelreLio.Dialogs
{
    public class CalendarImportDialog : ButtonDialog
    {
        private readonly Canvas canvas;
        private readonly VBox contentBox;
        private readonly DatePicker startDatePicker;
        private readonly DatePicker endDatePicker;
        private readonly DialogLabel countLabel;

        public CalendarImportDialog()
        {
            AddCancelButton();
            // The cancel button is added first, so it comes before any later left buttons, and OK
            // runs Import.
            SetOkButton(Localization.Translate(Decrypt("", ""), 0, false), Import);
            contentBox = new VBox();
            DialogLabel titleLabel = new DialogLabel(Localization.Translate(Decrypt("8êëý÷ø\u0088éÑ×§½µ\u0092¨\u0080\u0082\u0087\u0089,Auvz@^", ""), 0, false));
            titleLabel.MarginTop = 10d;
            titleLabel.MarginLeft = 10d;
            contentBox.PackStart(titleLabel);
            HBox rangeBox = new HBox();
            DateTime today = DateTime.Today;
            startDatePicker = new DatePicker { WidthRequest = 75d };
            // The default range runs from one month before today's midnight to tomorrow's
            // midnight, so all of today is included.
            startDatePicker.Date = today.AddMonths(-1);
            startDatePicker.Changed += OnDateChanged;
            endDatePicker = new DatePicker { WidthRequest = 75d };
            endDatePicker.Date = today + TimeSpan.FromDays(1d);
            endDatePicker.Changed += OnDateChanged;
            rangeBox.PackStart(startDatePicker);
            rangeBox.PackStart(new DialogLabel(Localization.Translate(Decrypt("-ãýûéÖ\u0087ñÙÚ", "#QFÄA1=Å|9\u0001\u0008n"), 0, false)));
            rangeBox.PackStart(endDatePicker);
            rangeBox.MarginLeft = 20d;
            rangeBox.MarginTop = 10d;
            contentBox.PackStart(rangeBox);
            countLabel = new DialogLabel("") { MarginTop = 10d, MarginLeft = 10d };
            contentBox.PackStart(countLabel);
            canvas = new Canvas();
            canvas.AddChild(contentBox);
            canvas.BoundsChanged += OnCanvasBoundsChanged;
            Height = 170d;
            Width = 300d;
            Content = canvas;
            Title = Localization.Translate(Decrypt("", "\u0004«\u001B3ï\u0087ï®©½L¦ñ"), 0, false);
            // This must come last because it reads both pickers and countLabel, which are assigned
            // above.
            UpdateCount();
        }

        private void OnDateChanged(object sender, EventArgs e)
        {
            UpdateCount();
        }

        /// <summary>
        /// Returns 0 when there is no service or the query fails. For example, 3 single events plus
        /// 4 occurrences of one series count as 3+1=4.
        /// </summary>
        private int CountEvents(DateTime start, DateTime end)
        {
            CalendarService calendar = DesktopApp.CalendarService;
            if (calendar == null)
            {
                return 0;
            }
            List<CalendarEvent> recurringEvents = new List<CalendarEvent>();
            CalendarEventsResult result = calendar.GetEvents(start, end, true);
            if (result.IsFailure())
            {
                return 0;
            }
            foreach (CalendarEvent calendarEvent in result.CalendarEvents)
            {
                // Only the first occurrence seen for each RecurringEventId is kept, so a series
                // counts once.
                if (calendarEvent.HasRecurrence && !recurringEvents.Any(e => e.RecurringEventId == calendarEvent.RecurringEventId))
                {
                    recurringEvents.Add(calendarEvent);
                }
            }
            // Recurring occurrences are dropped here so they are not counted again alongside their
            // series representative.
            result.CalendarEvents = result.CalendarEvents.Where(e => !e.HasRecurrence).ToList();
            return result.CalendarEvents.Count + recurringEvents.Count;
        }

        /// <summary>
        /// This copy works the same way as ButtonDialog's private Decrypt, which is not reachable
        /// from here.
        /// </summary>
        private static string Decrypt(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void UpdateCount()
        {
            int count = 0;
            if (DesktopApp.CalendarService != null)
            {
                count = CountEvents(startDatePicker.Date, endDatePicker.Date);
            }
            // The count is formatted with a format string and passed as the single argument to the
            // translated template.
            countLabel.Text = Localization.Translate(Decrypt("\"\u0004\u0015\u0017íî¾ÓûÉÉÇß\u0084¾ª¸©\u0097Å·\u008Fdf{e[K^\\]", "ÂWOük×\u0007"), new string[] { count.ToString(Decrypt("\u009Aë", "Ü\u000FÈ `ñºæÙ19¡æ")) });
        }

        private void Import()
        {
            CalendarService calendar = DesktopApp.CalendarService;
            if (calendar != null)
            {
                CalendarEventsResult result = calendar.GetEvents(startDatePicker.Date, endDatePicker.Date, true);
                int importedCount = 0;
                // The task starts only when the fetch succeeds and returns at least one event;
                // otherwise nothing is imported, but the dialog still closes.
                if (result.IsSuccess() && result.CalendarEvents.Count > 0)
                {
                    // Task.Run keeps the import off the UI thread, and the task is handed to
                    // TaskHelper.EnableExceptionLogging instead of being awaited.
                    TaskHelper.EnableExceptionLogging(Task.Run(() =>
                    {
                        Guid operationId = BrainContext.Operations.Begin(Localization.Translate(Decrypt("", ""), 0, false));
                        NotificationCenter notifications = BrainContext.Notifications;
                        Notification notification = Notification.Create(Localization.Translate(Decrypt("", ")?Á\u0087\u00085ênÖ="), 0, false), calendar.BrainId, calendar.Account.Name, Notification.NotificationStatus.InProgress, NotificationDisplay.Progress);
                        notifications.Post(notification);
                        // The callback updates the Progress of the same notification object and
                        // posts it again each time.
                        ValueResult<int> importResult = calendar.ImportEvents(result.CalendarEvents, progress =>
                        {
                            notification.Progress = progress;
                            BrainContext.Notifications.Post(notification);
                        });
                        // The notification is marked Completed whether the import succeeded or
                        // failed.
                        notification.Status = Notification.NotificationStatus.Completed;
                        notifications.Post(notification);
                        if (importResult.IsFailure())
                        {
                            BrainContext.Notifications.ShowError(Localization.Translate(Decrypt("", "î^½ÑöÙL,¦"), 0, false), Localization.Translate(Decrypt("", "8på 0\u001Bï©ö\u0087ÓH\rO÷"), 0, false));
                        }
                        // This is read after the error branch, so the imported-count message below
                        // is posted in both cases.
                        importedCount = importResult.Item;
                        // The Plex of the active brain view is refreshed so imported events
                        // appear.
                        DesktopApp.MainWindow.ActiveBrainView.Plex.Refresh();
                        BrainContext.Notifications.Post(Notification.Create(Localization.Translate(Decrypt("", ""), new string[] { importedCount.ToString(Decrypt("wp", "ky\u0004P\u0097")) }), calendar.BrainId, calendar.Account.Name, Notification.NotificationStatus.Information, NotificationDisplay.Message));
                        BrainContext.Operations.End(operationId);
                    }));
                }
            }
            // Close runs on every path, including when no service exists and while the import is
            // still running.
            Close();
        }

        private void OnCanvasBoundsChanged(object sender, EventArgs e)
        {
            // The content box is refitted to the canvas's new bounds on each resize.
            LayoutHelper.FitChild(canvas, contentBox, canvas.Bounds);
        }
    }
}
