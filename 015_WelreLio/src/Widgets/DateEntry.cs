/*
 * A text entry that holds a date, which the user can type or pick from a calendar popup, and that
 * raises DateChanged when the day changes. Gaining focus builds a fresh popup below the entry, or
 * above it near the screen bottom. Losing focus closes the popup, reparses the text and reformats
 * it. Clicks toggle the popup, a global mouse monitor hides it on clicks outside both entry and
 * popup, and Up/Down shift the calendar selection. Reading Date parses the current text first, so
 * typed input counts only when it parses and lies within the margin range.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using Xwt.Motion;

namespace WelreLio.Widgets
{
#nullable enable
public class DateEntry : CustomTextEntry
{
    private DateTime date;
    /// <summary>
    /// Lets the first Date assignment set the text without raising DateChanged, and forces that
    /// first assignment through even when it equals the default value.
    /// </summary>
    private bool dateInitialized;
    private PopupWindow? popup;
    private CalendarView? calendar;

    public event EventHandler<DateChangedEventArgs>? DateChanged;
    public DateTime Date 
    {
        get 
        { 
            // Because reading parses the text, the getter itself can raise DateChanged after the
            // text was edited.
            ParseText();
            return date;
        }
        set 
        {
            // Only the day is compared and stored; setting 10:30 and then 18:00 on the same day
            // counts as no change.
            if (!dateInitialized || date != value.Date)
            {
                date = value.Date;
                UpdateText();
                if (dateInitialized)
                    RaiseDateChanged();
                dateInitialized = true;
            }
        }
    }
    /// <summary>
    /// Days cut from both ends of the DateTime range when typed text is accepted; 0 accepts the
    /// full range.
    /// </summary>
    public double RangeMarginDays { get; set; }
    public DateEntry()
    {
        GotFocus += HandleGotFocus;
        LostFocus += HandleLostFocus;
        KeyPressed += HandleKeyPressed;
        MouseClicked += HandleMouseClicked;
        // A global monitor is used so that clicks anywhere, not only on this entry, can hide the
        // popup.
        MouseMonitor.ButtonPressed += HandleGlobalButtonPressed;
    }
    public Rectangle? PopupScreenBounds { get
        {
            if (PopupVisible)
                return popup!.ScreenBounds;
            return null;
        }
    }
    private void HandleGotFocus(object sender, EventArgs e)
    {
        var entry = sender as TextEntry;
        // Any earlier popup is disposed first, so repeated focus never leaves two popups open.
        ClosePopup();
        popup = new PopupWindow(entry, 180, 180)
        {
            BackgroundColor = ThemeColors.PopupBackground,
            BorderColor = ThemeColors.PopupBorder
        };
        var entryBounds = DesktopIntegration.Native.GetScreenBounds(entry);
        var location = entryBounds.Location; 
        // Centres the 180-wide popup on the entry, 5 below it; a 100-wide entry at X 400 gives X
        // 400 + (100 - 180) / 2 = 360.
        location.X += (entryBounds.Width - 180) / 2;
        location.Y += entryBounds.Height + 5;
        var screenBounds = ParentWindow.Screen.VisibleBounds;
        // If the popup would pass the bottom of the visible screen, it is placed above the entry
        // with the same 5 gap.
        if (location.Y + 180 > screenBounds.Bottom)
            location.Y = entryBounds.Location.Y - 180 - 5;
        // The week start follows the regional setting; the calendar starts at the stored date
        // without parsing the text.
        calendar = new CalendarView(DesktopIntegration.Regional.WeekStartsOnMonday ? DayOfWeek.Monday : DayOfWeek.Sunday)
        {
            SelectedDate = date
        };
        // Picking a day goes through the Date setter, which rewrites the text and raises
        // DateChanged when the day differs.
        calendar.DateSelected += (object calendarSender, CalendarView.DateEventArgs args) =>
        {
            Date = args.Date;
            return;
        };
        popup.Content = calendar; 
        popup.Location = location; 
        popup.Show(); 
        DesktopIntegration.Native.AttachToParent(popup, Parent); 
    }
    private void HandleLostFocus(object sender, EventArgs e)
    {
        ClosePopup();
        // Parsing and then reformatting normalizes the typed text; unparsable text is replaced by
        // the last accepted date.
        ParseText();
        UpdateText();
    }
    private void HandleKeyPressed(object sender, KeyEventArgs e)
    {
        // Up moves one day back and Down one day forward; other keys are not handled here.
        if (e.Key == Key.Up || e.Key == Key.Down)
        {
            int directionDiff = 0;
            if (e.Key == Key.Up)
                directionDiff = -1;
            if (e.Key == Key.Down)
                directionDiff = 1;
            // calendar is created on the first focus and is not cleared by ClosePopup.
            calendar!.SelectedDate += TimeSpan.FromDays(directionDiff); 
            // The select-all is scheduled through UiTimer instead of running inline.
            UiTimer.Schedule(1, () =>
            {
                SelectionStart = 0;
                SelectionLength = Text.Length;
                return false;
            });
        }
    }
    private void HandleMouseClicked(object sender, MouseActivityEventArgs e)
    {
        // Toggles the current popup; when none exists the setter does nothing.
        PopupVisible = !PopupVisible;
    }
    private void HandleGlobalButtonPressed(object sender, MouseActivityEventArgs e)
    {
        if (!PopupVisible)
            return;
        var entryBounds = DesktopIntegration.Native.GetScreenBounds(this); 
        var popupBounds = popup!.ScreenBounds; 
        var point = new Point(e.ScreenX, e.ScreenY);
        // Hides the popup but does not dispose it, so a later click can show it again.
        if (!entryBounds.Contains(point) && !popupBounds.Contains(point))
            PopupVisible = false;
    }
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        ClosePopup();
    }
    /// <summary>
    /// Only ClosePopup disposes the popup; this setter just changes its visibility.
    /// </summary>
    bool PopupVisible
    {
        get
        {
            return popup != null && popup.Visible;
        }
        set
        {
            if (popup != null)
                popup.Visible = value;
        }
    }
    void ClosePopup()
    {
        if (popup != null)
        {
            popup.Dispose(); 
            popup = null;
        }
    }
    void UpdateText()
    {
        // Converts to local time before formatting, passing the three flags to DateText.Format as
        // given.
        Text = WelreLio.AppInfo.DateText.Format(date.ToLocalTime(), true, false, false);
    }
    void ParseText()
    {
        // With RangeMarginDays 1, minDate is 2 January of year 1, so typed text for 1 January of
        // year 1 is rejected.
        var minDate = DateTime.MinValue + TimeSpan.FromDays(RangeMarginDays);
        var maxDate = DateTime.MaxValue - TimeSpan.FromDays(RangeMarginDays);
        var previousDate = date;
        // Trimmed text is parsed with the current culture and treated as local time; a failed or
        // out-of-range parse leaves date unchanged.
        if (DateTime.TryParse(Text.Trim(), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out var parsed) && !(parsed < minDate) && !(parsed > maxDate))
        {
            date = parsed.Date;
            // Only the day part is kept, and DateChanged is raised only when it differs from the
            // previous value.
            if (date != previousDate)
                RaiseDateChanged();
        }
    }
    void RaiseDateChanged()
    {
        // No event args are built when nobody is subscribed.
        if (DateChanged != null)
        {
            var args = new DateChangedEventArgs(); 
            args.Date = date;
            DateChanged(this, args);
        }
    }
    public class DateChangedEventArgs : EventArgs
    {
        public DateTime Date { get; set; }
    }
}
#nullable disable
}
