/*
 * Builds a dialog with localized OK, cancel and extra buttons, and uses it for a dialog that
 * removes calendar events in a date range. The range comes from two date pickers. Each change
 * recounts the events of the current brain and shows the total in a label. On OK the events are
 * fetched again and deleted on a background task, which reports progress and completion through
 * the notification store and refreshes the calendar view. The dialog closes as soon as that task
 * is started, without waiting for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Model;
using WelreLio.Utilities;
using Xwt;

namespace WelreLio.Dialogs
{
    /// <summary>
    /// Dialog base that fills the inherited button fields and lists, and routes each button's
    /// Clicked event to a plain Action.
    /// </summary>
    public class ButtonDialog : DialogBase
    {
        public ButtonDialog()
        {
        }

        /// <summary>
        /// Sets up the OK button with its default localized caption; the actual setup is done by
        /// the two-argument overload.
        /// </summary>
        public void SetOkButton(Action okHandler)
        {
            SetOkButton(
                Localizer.GetString(
                    Decode("UkQX\\To\a\u0004",
                           "©ßV7_(Û\u0080RgUi"), 0,
                    false),
                okHandler);
        }
        
        /// <summary>
        /// Turns a stored string back into text before it is handed to the localizer. The same
        /// routine is repeated in the derived class.
        /// </summary>
        private static string Decode(string text, string key)
        {
            
                // The seed is the sum of the first four key characters, so a key must have at
                // least four characters. Characters after the fourth do not affect the result.
                char seed = (char)(key[0] + key[1] +
                             key[2] + key[3]);
            char[] chars = text.ToCharArray();
            
            // Each character is XORed with (seed + 7·i) mod 255, since % binds tighter than ^. For
            // example, with seed 300 the character at index 2 is XORed with (300 + 14) % 255 = 59.
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Creates the OK button and hooks its click to okHandler. The same handler is also stored
        /// in okAction for the base class.
        /// </summary>
        public void SetOkButton(string text,
                                Action okHandler)
        {
            okButton = new DialogButton(text);
            // The button is marked as default only on Windows, or on macOS when the OS major
            // version is 14 or higher; on other platforms IsDefault keeps its initial value.
            if (Platform.IsWindows ||
                Platform.IsMac && Environment.OSVersion.Version.Major >= 14)
                okButton.IsDefault = true;
            okButton.Clicked += (sender, args) => { okHandler(); };
            okAction = okHandler;
        }

        /// <summary>
        /// The click calls cancelAction, which is read when the click happens, not when the button
        /// is added, so it can be assigned later.
        /// </summary>
        public void AddCancelButton() 
        {
            cancelButton = new DialogButton(
                Localizer.GetString(Decode(".\u0006\u000Eõçá¸ÞÅÅÑÜ¬", "iñú\u00163>"), 0,
                                    false));
            cancelButton.Clicked += (sender, args) => { cancelAction(); };
            buttons.Add(cancelButton);
        }

        /// <summary>
        /// Regular buttons go into buttons and extra ones into extraButtons; how the base class
        /// places each list is up to DialogBase.
        /// </summary>
        public void AddButton(string text, Action clickHandler)
        {
            var button = new DialogButton(text);
            button.Clicked += (sender, args) => { clickHandler(); };
            buttons.Add(button);
        }

        public void AddExtraButton(string text, Action clickHandler)
        {
            var button = new DialogButton(text);
            button.Clicked += (sender, args) => { clickHandler(); };
            extraButtons.Add(button);
        }
    }

    /// <summary>
    /// Dialog that asks for a date range and deletes the current brain's calendar events in that
    /// range.
    /// </summary>
    public class DeleteCalendarEventsDialog : ButtonDialog
    {
        private readonly Canvas                              canvas;
        private readonly VBox                                layoutBox;
        private readonly DatePickerBox                       fromDateBox;
        private readonly DatePickerBox                       toDateBox;
        private readonly DialogLabel                         countLabel;

        public DeleteCalendarEventsDialog()
        {
            // Cancel is added first, then OK, whose handler is OnOkClicked.
            AddCancelButton();
            SetOkButton(
                Localizer.GetString(
                    Decode("\u0006>&-\u000F\t@1\u0019ïïåý",
                           "í\u0006øW\u009Bð}*Õ"), 0,
                    false), OnOkClicked);
            
            layoutBox = new VBox();
            
            var titleLabel = new DialogLabel(
                Localizer.GetString(
                    Decode("\u001A\u000C\r\u001F\u0015æ¦ËóñÁß×ü¶¢\u00A0¡¯Í¢\u0094\u0099db|",
                           "ôÙg(\u0002¨\u0080mIGÌ\u0014£\u000Bh"), 0,
                    false));
            titleLabel.MarginTop  = 10;
            titleLabel.MarginLeft = 10;
            layoutBox.PackStart(titleLabel);

            var dateRow = new HBox();

            DateTime today = DateTime.Today;

            fromDateBox             = new DatePickerBox()
                                    { WidthRequest = 75 };
            // The default range runs from one month before today to tomorrow.
            fromDateBox.Date  = today.AddMonths(-1);
            fromDateBox.Changed += OnDateChanged;

            toDateBox = new DatePickerBox()
                      { WidthRequest = 75 };
            toDateBox.Date = today + TimeSpan.FromDays(1);
            toDateBox.Changed += OnDateChanged;

            dateRow.PackStart(fromDateBox);
            dateRow.PackStart(
                new DialogLabel(
                    Localizer.GetString(
                        Decode("\x001A\f\r\x001F\x0015æ¦ËóñÁß×ü¶¢ ¡¯Í¢\x0094\x0099db|",
                               "ÝÍ\u0090\u009F¾\u0013Ìy\u008AáT§ÖÀu,d}C"), 0,
                        false)));
            dateRow.PackStart(toDateBox);

            dateRow.MarginLeft = 20;
            dateRow.MarginTop  = 10;
            layoutBox.PackStart(dateRow);

            // The label is created with placeholder text. UpdateCount at the end of the
            // constructor replaces it.
            countLabel =
                new DialogLabel(
                    Decode(
                        "\x0018\x0014\x0011\x001ałÐ®¶\x0095\x009cú£øÔ£\x0099\x008a×®\x009fÀä\x00adÄí",
                        "þÔÔ\x00B8\x0002Û¯þÏìòîÎÂµ¥·¿×²"))
                        {
                            MarginTop = 10,
                            MarginLeft = 10
                        };

            layoutBox.PackStart(countLabel);
			
            canvas = new Canvas();
            canvas.AddChild(layoutBox);
            // The layout box is re-centered inside the canvas whenever the canvas bounds change,
            // for example after a resize.
            canvas.BoundsChanged += OnCanvasBoundsChanged;
            
            Height = 170;
            Width = 300;
            
            Content = canvas;
            Title = Localizer.GetString(
                    Decode("pR#%?0p!\t\u001F\u001FõíÊàøÊßÁ\u0097\u0094®º¹¹", "ã¤ø²Yy9x"), 0,
                    false);
            
            // The first count is computed here because the date pickers only raise Changed after
            // the user edits them.
            UpdateCount();
        }

        private void OnDateChanged(object sender, EventArgs e)
        {
            UpdateCount();
        }

        /// <summary>
        /// Counts what a deletion would affect, with each recurring series counted once. For
        /// example, 3 single events plus 5 occurrences from 2 series give 3 + 2 = 5. It returns 0
        /// when there is no current brain or the query fails.
        /// </summary>
        private int CountEvents(DateTime from, DateTime to)
        {
            if (BrainApp.CurrentBrain is null) return 0;

            List<CalendarData.CalendarEvent> recurringEvents = new List<CalendarData.CalendarEvent>();

            Results.CalendarEventsResult result =
                BrainApp.CurrentBrain.GetCalendarEvents(from,
                    to, true);
            if (result.IsFailure()) return 0;
            foreach (var calendarEvent in result.CalendarEvents)
            {
                // Only the first occurrence of each RecurringEventId is kept. The Any scan makes
                // this step quadratic in the number of recurring occurrences.
                if (calendarEvent.HasRecurrence && !recurringEvents.Any(
                        other =>
                        other.RecurringEventId == calendarEvent.RecurringEventId))
                {
                    recurringEvents.Add(calendarEvent);
                }
            }


            // Replaces the result's list with its non-recurring events so that series are not
            // counted twice.
            result.CalendarEvents = result.CalendarEvents.Where(
                other => !other.HasRecurrence).ToList();

            return result.CalendarEvents.Count + recurringEvents.Count;
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Refreshes the count label from the current picker dates and shows 0 when no brain is
        /// open.
        /// </summary>
        private void UpdateCount()
        {
            int count = 0;
            if (BrainApp.CurrentBrain is not null)
            {
                count = CountEvents(
                    fromDateBox.Date, toDateBox.Date);
            }

            // The count is passed to the localizer as a format argument.
            countLabel.Text = Localizer.GetString(
                Decode("¾kh|xy\u000BhVV$<*\u0013+\u0001\u0005\u0006\n®Âøðò×Ù÷×Ê¨©",
                       "Ð¿\u007Fê\u00805ð"),
                    new[]
                    {
                        count.ToString(
                            Decode("³5", "óæu\u00AD\u008FU\u0084á\u0001\u009DñÑsÆGÔ¾]"))
                    });
        }

        /// <summary>
        /// The events are fetched again here and not reused from the count. The delete call
        /// receives every returned occurrence, not one per series.
        /// </summary>
        private void OnOkClicked()
        {
            var brain = BrainApp.CurrentBrain;
            if (brain is not null)
            {
                var result = brain.GetCalendarEvents(
                    fromDateBox.Date, toDateBox.Date,
                    true);
                int deletedCount = 0;
                // The background work is started only when the query succeeds and returns at least
                // one event. Otherwise the dialog just closes.
                if (result.IsSuccess() && result.CalendarEvents.Count > 0)
                {
                    // Task exceptions are passed to the logging helper, since nothing awaits this
                    // task.
                    TaskLogging.EnableExceptionLogging(Task.Run(() =>
                    {
                        // The operation begun here is ended by the Operations.End call at the end
                        // of the task.
                        Guid operationId = Services.Operations.Begin(
                            Localizer.GetString(
                                Decode("\x001dÁæüo÷ÑíÝæÙß²ÞíÖö\x0097´ÁìÌâ¦áÈßÞË®ÎÈèâá౪",
                                       "ÌbA\\åmü\u001D\u001C|"),
                                0, false));
                        NotificationStore store = Services.Notifications;
                        Notification notification = Notification.Create(
                            Localizer.GetString(
                                Decode(")\u001D\u001Aîæ÷¹ÚÀÀÖÎ¤\u008D¹³³\u0090\u0098Ü½ddjbtJL",
                                       "ãÜý®¨g\u001C²\u008D\u0080Ð\"»:¸ät"),
                                0, false),
                            brain.Id,
                            brain.Owner.Id,
                            Notification.NotificationState.Pending,
                            NotificationKind.Progress);
                        store.Save(notification);
                        // The progress callback writes each value into the same notification and
                        // saves it again, so the pending entry updates while the deletion runs.
                        Results.Result<int> deleteResult = brain.DeleteCalendarEvents(
                            result.CalendarEvents, progress =>
                            {
                                notification.Progress = progress;
                                Services.Notifications.Save(notification);
                            });
                        // The notification is marked Completed even when the deletion fails. The
                        // failure is reported through the separate error message below.
                        notification.Status = Notification.NotificationState.Completed;
                        store.Save(notification);

                        if (deleteResult.IsFailure())
                        {
                            Services.Notifications.ShowError(
                                Localizer.GetString(Decode("", "Óú¸Ì.\u008E"), 0, false),
                                Localizer.GetString(Decode("", ""), 0, false));
                        }

                        // The count and refresh happen after a failure too, so the message reports
                        // whatever Item the failed result holds.
                        deletedCount = deleteResult.Item;
                        BrainApp.MainWindow.BrainView.CalendarView.Refresh();
                        Services.Notifications.Save(
                            Notification.Create(
                                Localizer.GetString(
                                    Decode(
                                        "¸óí±ù«çèôýÄåÇÍÇäÁÂÔÃ¤ÃÉÉÌôù\u008c\u008f¦ÁÒÏÊáÆüÜÏ¿",
                                        "·Ë¡¢\u008fËáÓ\u0097ÇÀ¸Ôßâ®æ\u009eÀ½ç¡×³§¾Æ¦¿Áç"),
                                    new[]
                                    {
                                        deletedCount.ToString(
                                            Decode(
                                                ";L", "Ç\u0088q\u0091ñ§Ôà\u0012Ñ\u008fÉ°×Ö¯«õ©Äª¸Ú"))
                                    }),
                            brain.Id,
                            brain.Owner.Id,
                            Notification.NotificationState.Information,
                            NotificationKind.Message));
                        Services.Operations.End(
                            operationId);
                    }));
                }
            }
            // Close runs right after the task is queued, so deletion, refresh and notifications
            // happen after the dialog is gone.
            Close();
        }

        /// <summary>
        /// Keeps the layout box centered in the canvas's current bounds.
        /// </summary>
        private void OnCanvasBoundsChanged(object sender, EventArgs e)
        {
            LayoutHelper.CenterContent(canvas, layoutBox,
                canvas.Bounds);
        }
    }
}
