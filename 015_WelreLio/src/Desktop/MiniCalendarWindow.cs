/*
 * Shows a dialog where the user picks a date range, sees how many events the session's calendar
 * account has in that range, and imports those events. ButtonDialog adds helpers on top of
 * DialogBase for the default, cancel, right-side and left-side buttons. MiniCalendarWindow builds
 * on it. Each date change recounts events through CountEvents. The default button fetches the
 * range again, starts the import on a worker task and closes the window without waiting. Label and
 * button texts come from Localization.GetText, applied to strings passed through a local XOR
 * routine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using WelreLio.Core;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop;

public class ButtonDialog : DialogBase
{
    public ButtonDialog()
    {
    }

    public void SetDefaultButton(Action onClick)
    {
        SetDefaultButton(Localization.GetText(DecodeString("", "©{\u001A\u0095·m¬1"), 0, false), onClick);
    }

    /// <summary>
    /// Sums the first four key characters into one char c, then XORs character i of text with (c +
    /// i*7) % 255. For example, if c were 300, the mask would be 45 at index 0 and 52 at index 1.
    /// The key must have at least four characters.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }

        return new string(array);
    }

    /// <summary>
    /// The new button is not put in the buttons list. The callback is kept both as the Clicked
    /// handler and in defaultAction.
    /// </summary>
    public void SetDefaultButton(string label, Action onClick)
    {
        defaultButton = new DialogButton(label);
        // The button is flagged as default only on Windows, or on macOS when the OS major version
        // is 14 or higher. On other platforms it stays an ordinary button.
        if (PlatformInfo.IsWindows || (PlatformInfo.IsMac && Environment.OSVersion.Version.Major >= 14))
        {
            defaultButton.IsDefault = true;
        }

        defaultButton.Clicked += delegate
        {
            onClick();
        };
        defaultAction = onClick;
    }

    public void AddCancelButton()
    {
        cancelButton = new DialogButton(Localization.GetText(DecodeString("", "n\u0094·áÆW\""), 0, false));
        cancelButton.Clicked += delegate
        {
            // cancelAction is read when the button is clicked, not when it is added, so it can be
            // assigned after this call.
            cancelAction.Invoke();
        };
        buttons.Add(cancelButton);
    }

    public void AddButton(string label, Action onClick)
    {
        Button button = new DialogButton(label);
        button.Clicked += delegate
        {
            onClick();
        };
        buttons.Add(button);
    }

    public void AddLeftButton(string label, Action onClick)
    {
        Button button = new DialogButton(label);
        button.Clicked += delegate
        {
            onClick();
        };
        // The button goes into leftButtons, a separate group from the buttons list that AddButton
        // and AddCancelButton fill.
        leftButtons.Add(button);
    }
}

public class MiniCalendarWindow : ButtonDialog
{
    private readonly Canvas canvas;

    private readonly VBox layoutBox;

    private readonly DatePicker startDatePicker;

    private readonly DatePicker endDatePicker;

    private readonly DialogLabel eventCountLabel;

    public MiniCalendarWindow()
    {
        AddCancelButton();
        // The default button runs ImportAndClose over the range that is selected at the moment of
        // the click.
        SetDefaultButton(Localization.GetText(DecodeString("\u00022:!3\rD5\u001D\u0013ãùñ", "\u0088·Ã<Ù!ü\r"), 0, false), ImportAndClose);
        layoutBox = new VBox();
        DialogLabel headerLabel = new DialogLabel(Localization.GetText(DecodeString("NxysIJ\u001A\u007F'%5#; \u001A\u0016\u0014õû¡ÞøÅÏ×Ë", "1\u0096UìÃG\u000EÊqQs"), 0, false));
        headerLabel.MarginTop = 10.0;
        headerLabel.MarginLeft = 10.0;
        layoutBox.PackStart(headerLabel);
        HBox hBox = new HBox();
        DateTime today = DateTime.Today;
        startDatePicker = new DatePicker
        {
            WidthRequest = 75.0
        };
        // The range starts one month back. AddMonths clamps the day, so if today is March 31 the
        // start becomes the last day of February.
        startDatePicker.SelectedDate = today.AddMonths(-1);
        startDatePicker.Changed += OnDateChanged;
        endDatePicker = new DatePicker
        {
            WidthRequest = 75.0
        };
        // The range ends tomorrow, so today's events fall inside it.
        endDatePicker.SelectedDate = today + TimeSpan.FromDays(1.0);
        endDatePicker.Changed += OnDateChanged;
        hBox.PackStart(startDatePicker);
        hBox.PackStart(new DialogLabel(Localization.GetText(DecodeString("", "\u000C\":ï<öóN\u0091Gy"), 0, false)));
        hBox.PackStart(endDatePicker);
        hBox.MarginLeft = 20.0;
        hBox.MarginTop = 10.0;
        layoutBox.PackStart(hBox);
        eventCountLabel = new DialogLabel("")
        {
            MarginTop = 10.0,
            MarginLeft = 10.0
        };
        layoutBox.PackStart(eventCountLabel);
        canvas = new Canvas();
        canvas.AddChild(layoutBox);
        canvas.BoundsChanged += OnCanvasBoundsChanged;
        base.Height = 170.0;
        base.Width = 300.0;
        Content = canvas;
        base.Title = Localization.GetText(DecodeString("", "í\u0081È¥\u0001³$C,F2`Âé"), 0, false);
        // Fills the count label once so it is not blank when the window opens.
        UpdateEventCount();
    }

    private void OnDateChanged(object sender, EventArgs e)
    {
        UpdateEventCount();
    }

    /// <summary>
    /// Returns 0 when there is no account or the fetch fails. Each recurring series counts once,
    /// keyed by RecurringEventId, and each non-recurring event counts once. For example, three
    /// instances of series A, one of series B and two single events give 2 + 2 = 4.
    /// </summary>
    private int CountEvents(DateTime from, DateTime to)
    {
        Calendars.CalendarAccount account = Session.CalendarAccount;
        if (account == null)
        {
            return 0;
        }

        List<CalendarModel.CalendarEvent> list = new List<CalendarModel.CalendarEvent>();
        CalendarApi.EventListResult result = account.GetEvents(from, to, autoDowngradeDateToDay: true);
        if (result.HasFailed())
        {
            return 0;
        }

        foreach (CalendarModel.CalendarEvent calendarEvent in result.CalendarEvents)
        {
            // Keeps only the first instance seen of each recurring series.
            if (calendarEvent.HasRecurrence && !list.Any((CalendarModel.CalendarEvent other) => other.RecurringEventId == calendarEvent.RecurringEventId))
            {
                list.Add(calendarEvent);
            }
        }

        // Drops recurring instances so that only the single events remain to be added to the
        // series count.
        result.CalendarEvents = result.CalendarEvents.Where((CalendarModel.CalendarEvent other) => !other.HasRecurrence).ToList();
        return result.CalendarEvents.Count + list.Count;
    }

    private void UpdateEventCount()
    {
        int num = 0;
        if (Session.CalendarAccount != null)
        {
            // The count queries the account, so it runs on every date change.
            num = CountEvents(startDatePicker.SelectedDate, endDatePicker.SelectedDate);
        }

        eventCountLabel.Text = Localization.GetText(DecodeString("CgtpLM\u001F|Z*( >'\u001F\u0015\u0019\nö¢ÖìÄÆÛÅû«¾¼½", ""), new string[1] { num.ToString(DecodeString("7°", "ïÊ©\u0015é²úÕæ1û\u0012(")) });
    }

    private void ImportAndClose()
    {
        Calendars.CalendarAccount account = Session.CalendarAccount;
        if (account != null)
        {
            // Fetches the events again rather than reusing the counted list, so the import gets
            // every recurring instance, not one per series.
            CalendarApi.EventListResult result = account.GetEvents(startDatePicker.SelectedDate, endDatePicker.SelectedDate, autoDowngradeDateToDay: true);
            int importedCount = 0;
            // If the fetch fails or returns no events, nothing is imported and the window just
            // closes.
            if (result.HasSucceeded() && result.CalendarEvents.Count > 0)
            {
                // The import runs on a worker task wrapped for exception logging. The task posts a
                // progress message, imports the events, shows an error if the import fails,
                // refreshes the search index and posts a summary with the imported count.
                Async.TaskLogging.EnableExceptionLogging(Task.Run(delegate
                {
                    Guid activityId = AppServices.Activity.Begin(Localization.GetText(DecodeString("\u0019\r\n\u001E\u0016ç©ÊððÆÞÔýÉ££\u00A0¨Ì\u00AD\u0095\u009B\u009Brdz|", "Ï+É\u0098D"), 0, false));
                    NotificationCenter notifications = AppServices.Notifications;
                    StatusMessage message = StatusMessage.Create(Localization.GetText(DecodeString("", "\"'b\u0090\r"), 0, false), account.DisplayName, account.Provider.IconName, StatusMessage.MessageState.Running, MessageKind.Progress);
                    notifications.Post(message);
                    // The progress callback updates the same message object and posts it again, so
                    // one status entry advances rather than new ones piling up.
                    CalendarApi.ValueResult<int> importResult = account.ImportEvents(result.CalendarEvents, delegate(int progress)
                    {
                        message.Progress = progress;
                        AppServices.Notifications.Post(message);
                    });
                    message.State = StatusMessage.MessageState.Finished;
                    notifications.Post(message);
                    if (importResult.HasFailed())
                    {
                        AppServices.Notifications.ShowError(Localization.GetText(DecodeString("¦\u0080\u0091\u009B\u0091a#P~NLDR{3)=.\u0012F;\u001F\tèî", ""), 0, false), Localization.GetText(DecodeString("6\u0010áëáò²çÏÝÝË£\u0088¢¾\u008C\u009D\u0083Ù«hfztUGuEL*>", ""), 0, false));
                    }

                    // The summary is still posted after a failure and uses whatever count
                    // importResult.Item holds.
                    importedCount = importResult.Item;
                    Session.Current.Brain.SearchIndex.Refresh();
                    AppServices.Notifications.Post(StatusMessage.Create(Localization.GetText(DecodeString("", "\u0098÷°Þê|¶\u0084â¼Ü|\u000C¹w\u0018"), new string[1] { importedCount.ToString(DecodeString("\u0099î", "")) }), account.DisplayName, account.Provider.IconName, StatusMessage.MessageState.Summary, MessageKind.Standard));
                    AppServices.Activity.End(activityId);
                }));
            }
        }

        // Runs right after the task is started, so the window closes while the import continues.
        Close();
    }

    private void OnCanvasBoundsChanged(object sender, EventArgs e)
    {
        // Refits layoutBox to the canvas whenever the canvas is resized.
        CanvasLayout.FitChild(canvas, layoutBox, canvas.Bounds);
    }

    /// <summary>
    /// Same XOR scheme as ButtonDialog.DecodeString. This class calls its own private copy.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }

        return new string(array);
    }
}
