/*
 * Defines the timeline and calendar commands: dismissing a reminder, showing an event's properties
 * popup, creating a one-hour event for the active thought, scrolling and zooming the timeline,
 * opening calendar sync settings, and choosing how thoughts are arranged. Most handlers derive
 * from CalendarCmd, which resolves the current event from the timeline's selection or, failing
 * that, from the last shown event popup. Compute or ComputeVisible gates each command, and OnRun
 * then acts on the desktop's TimelineView or sends updates through BrainClient. ArrangeCmd is a
 * separate base whose subclasses supply only the arrangement value they write to the brain
 * settings.
 */
using System;
using WelreLio.Client;
using WelreLio.Client.Timeline;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Desktop.Framework;
using CommandAttribute = WelreLio.Desktop.Framework.CommandAttribute;
#nullable enable
namespace WelreLio.Desktop.Workbench.Timeline
{
    /// <summary>
    /// Visible only when a current event exists and BrainClient reports open alert notifications
    /// for it at the local current time.
    /// </summary>
    [Command("Timeline.DismissEvent")]
    public class DismissAlarmCmd : CalendarCmd
    {
        public override bool ComputeVisible(CmdCtx ctx)
        {
            if (!CurrentCalendarEventId.HasValue)
                return false;
            var eventId = CurrentCalendarEventId.Value;
            return BrainClient.HasOpenAlertNotifications(((BrainClient)_chainClient).GetEvent(eventId).CalendarEvent, DateTime.Now);
        }

        public override bool PromptIsVisible => false;

        public override bool MustBeVisibleInContextMenu => false;

        /// <summary>
        /// The `!` relies on ComputeVisible having found a current event before the command can
        /// run.
        /// </summary>
        protected override void OnRun(CmdCtx ctx)
        {
            DismissAlarm(CurrentCalendarEventId!.Value, _chain);
        }

        /// <summary>
        /// For a virtual event, the dismiss time is stamped on that instance in UTC, and the update
        /// is then sent for the occurrence returned by GetNextEventOccurrence instead. Otherwise
        /// the fetched event itself is updated. The scope limits the change to the reminder.
        /// </summary>
        public void DismissAlarm(Guid eventId, ChainContext chain)
        {
            var calendarEvent = ((BrainClient)chain.Client).GetEvent(eventId).CalendarEvent;
            if (calendarEvent.IsVirtual)
            {
                calendarEvent.ReminderDismissDateTime = DateTime.UtcNow;
                calendarEvent = ((BrainClient)chain.Client).GetNextEventOccurrence(calendarEvent);
            }

            ((BrainClient)chain.Client).UpdateCalendarEvent(calendarEvent, EventUpdate.DismissReminder, UpdateScope.CancelReminderOnly);
        }
    }

    [Command("Timeline.ShowEventProperties")]
    public class ShowEventPropertiesCmd : CalendarCmd
    {
        public override bool ComputeVisible(CmdCtx ctx)
        {
            return CurrentCalendarEventId.HasValue;
        }

        public override bool MustBeVisibleInContextMenu => false;

        protected override void OnRun(CmdCtx ctx)
        {
            ShowEventProperties(CurrentCalendarEventId!.Value, _chain, ctx);
        }

        /// <summary>
        /// Any previously shown popup is hidden first, so only one properties window is open.
        /// Placement then follows the first matching case. For a default-source call with a
        /// focused, labelled thought, the popup goes at that thought's label X and body Y and is
        /// fitted to the screen. For a keyboard call it is centered. Otherwise it is anchored above
        /// the timeline at the event.
        /// </summary>
        public void ShowEventProperties(Guid eventId, ChainContext chain, CmdCtx ctx)
        {
            var popup = _lastShownEventPopup;
            if (popup != null)
                popup.HidePopup(false);

            popup = new CalendarEventWindow(ChainDesktop.MainWindow.Content, chain.Client, chain.Desktop, eventId);
            if (ctx.Source == CommandSource.Default && FocusedThought != null && !string.IsNullOrEmpty(FocusedThought.Label))
            {
                var thoughtLocation = DesktopUi.Geometry.GetScreenLocation(FocusedThought);
                var popupLocation = new Xwt.Point();
                popupLocation.X = thoughtLocation.X + PlexView.GetElementBounds(PlexView.ActiveElements.Label).Location.X;
                popupLocation.Y = thoughtLocation.Y + PlexView.GetElementBounds(PlexView.ActiveElements.Body).Location.Y;
                popup.Location = popupLocation;
                popup.FitToScreen(ChainDesktop.MainWindow.Screen);
                popup.Show();
                return;
            }

            if (ctx.Source == CommandSource.Keyboard)
            {
                popup.ShowCentered();
                return;
            }

            var desktopLocation = DesktopUi.Geometry.GetScreenLocation(chain.Desktop);
            var eventOffset = chain.Desktop.TimelineView.GetEventOffset(eventId);
            // Without an on-screen offset for the event, or with the timeline hidden, there is no
            // anchor point, so the popup is centered.
            if (!eventOffset.HasValue || !chain.IsTimelineVisible)
            {
                popup.ShowCentered();
                return;
            }

            // Centers the popup on the event, then clamps it inside the desktop width. With
            // desktop X 0, width 1000 and popup width 300, offset 500 gives 350, offset 100 gives
            // max(0, -50) = 0, and offset 950 gives min(800, 700) = 700.
            desktopLocation.X = Math.Min(Math.Max(desktopLocation.X, desktopLocation.X + eventOffset.Value - popup.Width / 2), desktopLocation.X + chain.Desktop.ScreenBounds.Width - popup.Width);
            // Subtracting the popup height puts its bottom edge on the desktop's top edge.
            desktopLocation.Y = desktopLocation.Y - popup.Height;
            popup.Location = desktopLocation;
            popup.Show();
        }
    }

    [Command("Timeline.CreateEventForActionItem")]
    public class CreateEventForActionItemCmd : CalendarCmd
    {
        public override bool Compute(CmdCtx ctx)
        {
            return IsBrainOpen && DesktopUi.IsTimelineOpen;
        }

        protected override void OnRun(CmdCtx ctx)
        {
            // Starts at the next full hour. At 14:35 this is today + 15h = 15:00, and at 23:10
            // today + 24h gives midnight of the next day.
            var start = DateTime.Now.Date + TimeSpan.FromHours(DateTime.Now.Hour + 1);
            var evtId = _timelineView.AddEvent(Localization.GetText(DecodeString("Wc|}sOCQ\u0015\u000C,'\u0012(\0\u0002\u0007", ""), 0, false), null, start, start + TimeSpan.FromHours(1), false);
            // Recorded as the newly created event before the dialog opens, and the dialog is then
            // bound to the active thought.
            _timelineView.CurrentCreatedEventId = evtId;
            var dlg = new CalendarEventWindow(_chain, _chainClient, _chain.Desktop, evtId);
            dlg.BindActionItem(ActiveThought.Id, ActiveThought.Name);
            dlg.ShowCentered();
        }

        /// <summary>
        /// XORs each char with (seed + i*7) % 255, since % binds tighter than ^. The seed is the
        /// sum of the key's first four chars truncated to 16 bits, so a key shorter than four chars
        /// throws IndexOutOfRangeException. With seed 100 and i = 2, the mask is 114.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    public abstract class CalendarCmd : ChainCommandHandler
    {
        /// <summary>
        /// True only when the timeline feature is enabled and the chain currently shows it.
        /// </summary>
        protected bool _isTimelineShown
        {
            get { return IsTimelineEnabled && _chain.IsTimelineVisible; }
        }

        /// <summary>
        /// Prefers the timeline's selected event and falls back to the last shown popup's event. It
        /// is null only when neither exists.
        /// </summary>
        protected Guid? CurrentCalendarEventId
        {
            get
            {
                var eventId = _chain.Desktop.TimelineView.CurrentEventId;
                if (!eventId.HasValue)
                {
                    var editor = _lastShownEventPopup;
                    if (editor != null)
                        eventId = editor.EventId;
                }

                return eventId;
            }
        }

        protected TimelineView _timelineView => _chain.Desktop.TimelineView;
        protected UiThreadContext _uiThreadContext => _chain.Desktop.UiThreadContext;
        protected CalendarEventWindow? _lastShownEventPopup => CalendarEventWindows.LastShown;

        /// <summary>
        /// Returns the last popup only when it shows the current event. The `!` holds because an
        /// existing popup always supplies a fallback id. When the timeline has no selection, the
        /// popup is compared with its own id and is returned.
        /// </summary>
        protected CalendarEventWindow? _currentEventPopup
        {
            get
            {
                var popup = _lastShownEventPopup;
                if (popup != null)
                {
                    if (popup.EventId != CurrentCalendarEventId!.Value)
                        popup = null;
                }

                return popup;
            }
        }

        /// <summary>
        /// Binds the item both in an open popup for this event and in the stored event. The stored
        /// update uses the AllEvents scope, and it is skipped when the fetched CalendarEvent is
        /// null.
        /// </summary>
        protected void BindItemToCurrentEvent(Guid itemId, CalendarEvent.LinkType linkType)
        {
            var chainEvt = ((BrainClient)_chainClient).GetEvent(CurrentCalendarEventId!.Value).CalendarEvent;
            var currentEventPopup = _currentEventPopup;
            if (currentEventPopup != null)
                currentEventPopup.BindActionItem(itemId, linkType);
            if (chainEvt != null)
            {
                var update = EventUpdate.ForLink(itemId, linkType);
                ((BrainClient)_chainClient).UpdateCalendarEvent(chainEvt, update, UpdateScope.AllEvents);
            }
        }
    }

    [Command("Timeline.ScrollToNow")]
    public class ScrollToNowCmd : CalendarCmd
    {
        public override bool Compute(CmdCtx ctx)
        {
            return _isTimelineShown;
        }

        protected override void OnRun(CmdCtx ctx)
        {
            // The timestamp is stored first because both the refresh window start and end are
            // taken from it.
            _uiThreadContext.CurrentTimelineCalcTimestamp = DateTime.Now;
            _timelineView.SelectTime(0, 1);
            _timelineView.RefreshAsync(_uiThreadContext.CurrentTimelineCalcTimestamp,
                _uiThreadContext.CurrentTimelineCalcTimestamp + TimeSpan.FromDays(1), 4);
        }
    }

    [Command("Timeline.ScrollLeft")]
    public class ScrollLeftCmd : CalendarCmd
    {
        public override bool Compute(CmdCtx ctx)
        {
            return _isTimelineShown;
        }

        protected override void OnRun(CmdCtx ctx)
        {
            // Converts the desktop width into the minutes it spans. At 1200 pixels and 2 pixels
            // per minute that is 600 minutes, so the center moves by 300.
            var offsetInMinutes = (float)(_chain.Desktop.Bounds.Width / _timelineView.PixelPerMinute);
            _timelineView.SelectTime(_timelineView.CenterOffsetInMinutes + offsetInMinutes / 2, 1);
        }
    }

    [Command("Timeline.ScrollRight")]
    public class ScrollRightCmd : CalendarCmd
    {
        public override bool Compute(CmdCtx ctx)
        {
            return _isTimelineShown;
        }

        protected override void OnRun(CmdCtx ctx)
        {
            var offsetInMinutes = (float)(_chain.Desktop.Bounds.Width / _timelineView.PixelPerMinute);
            // Same as ScrollLeftCmd but with the half-width subtracted from the center offset.
            _timelineView.SelectTime(_timelineView.CenterOffsetInMinutes - offsetInMinutes / 2, 1);
        }
    }

    [Command("Timeline.DayView")]
    public class DayViewCmd : CalendarCmd
    {
        public override bool Compute(CmdCtx ctx)
        {
            return _isTimelineShown;
        }

        protected override void OnRun(CmdCtx ctx)
        {
            // The day, week, month and year views differ only in the span passed here: 1, 7, 31 or
            // 365 days.
            _timelineView.SelectTimeForDays(1, 1);
        }
    }

    [Command("Timeline.WeekView")]
    public class WeekView : CalendarCmd
    {
        public override bool Compute(CmdCtx ctx)
        {
            return _isTimelineShown;
        }

        protected override void OnRun(CmdCtx ctx)
        {
            _timelineView.SelectTimeForDays(7, 1);
        }
    }

    [Command("Timeline.MonthView")]
    public class MonthView : CalendarCmd
    {
        public override bool Compute(CmdCtx ctx)
        {
            return _isTimelineShown;
        }

        protected override void OnRun(CmdCtx ctx)
        {
            _timelineView.SelectTimeForDays(31, 1);
        }
    }

    [Command("Timeline.YearView")]
    public class YearView : CalendarCmd
    {
        public override bool Compute(CmdCtx ctx)
        {
            return _isTimelineShown;
        }

        protected override void OnRun(CmdCtx ctx)
        {
            _timelineView.SelectTimeForDays(365, 1);
        }
    }

    [Command("Timeline.GoogleCalendarSettings")]
    public class GoogleCalendarsModifyCmd : CalendarCmd
    {
        /// <summary>
        /// Always enabled, regardless of whether a brain or the timeline is open.
        /// </summary>
        public override bool Compute(CmdCtx ctx)
        {
            return true;
        }

        public override bool PromptIsVisible => false;

        protected override void OnRun(CmdCtx ctx)
        {
            // This first message is shown on every run, before the connection state is checked.
            DesktopUi.Messages.Show(
                Localization.GetText(DecodeString("\u008E¸¹³\u0089\u008AÚ¼levtzeLX^,-1%\r\0\u0018\u0007\u0013ïïü¸ÉÍßÞÜ", "¿k´ê¿\u000E6©o0"), 0, false),
                Localization.GetText(DecodeString("\u0085¡®º²\u0083Åµ\u0096nocs^EGWW$&<\u00069\u0017\u001E\u0018\u0016\u0018õ£ÐþÒÛÕÔß±©·", "縅迱糙糋氕公幧幁彅彘\u0939\u0957\u0950\u095f\u0955\u0959\u094a\u093f\u0950\u0951℗℉ⅇ⅖⅔⅚↗↜∹∖⊿①①①①①①①①①①①①①①①"), 0, false),
                new string[] { Localization.GetText(DecodeString("ÊúâéËÅ\u009Cö\u008B", "\u001Dn.Î¾\u0012"), 0, false) });
            // When sync is not connected, a second message is shown and the settings dialog is
            // skipped.
            if (((BrainClient)_chainClient).GoogleCalendar.State != GoogleSyncState.Connected)
            {
                DesktopUi.Messages.Show(
                    Localization.GetText(DecodeString("!\u0005\u0012\u0016îï¡ÑòËÌÞÜ\u0083¦¢°²\u0087\u008B\u0083«esz|rDY\u001FlV2!1", "Â5'FEþ!Õ¯g"), 0, false),
                    Localization.GetText(DecodeString(" \x0019*<:*<;.$/4039&$1,*&!K\x001F\x0001\x0011\x0018\x0013\x0019\x001B\x0001B\x0001\t\x0002\t\x0001\x0003", "\nKq¿\u0090ôe0\u0094k"), 0, false),
                    new string[] { Localization.GetText(DecodeString("âÒÚÁÓ\u00ADä\u009E\u0093", "Kè:2\rJ~"), 0, false) });
                return;
            }
            // Opened modally over the main window for the client's GoogleCalendar object.
            var dialog = new CalendarGoogleSyncSettingsDialog(((BrainClient)_chainClient).GoogleCalendar);
            dialog.ShowModal(ChainDesktop.MainWindow);
        }

        /// <summary>
        /// Same routine as in CreateEventForActionItemCmd. Only the first four key chars affect the
        /// seed, so the rest of a longer key is ignored.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Each subclass supplies only Arrangement. The menu check mark shows when the brain's stored
    /// arrangement equals that value.
    /// </summary>
    public abstract class ArrangeCmd : ChainCommandHandler
    {
        protected abstract ThoughtArrangement Arrangement { get; }

        public override string Title => base.Title + DecodeString("", "¢7§Ïªí&Æ");

        public override bool Compute(CmdCtx ctx)
        {
            return IsPlexActive && IsBrainOpen;
        }

        public override bool ComputeChecked(CmdCtx ctx)
        {
            return ((BrainClient)_chainClient).Settings.Arrangement == Arrangement;
        }

        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Stores the arrangement by its enum name, then refreshes the layout. The refresh runs
        /// after the write, so the layout is redrawn after the setting changes.
        /// </summary>
        protected override void OnRun(CmdCtx ctx)
        {
            ((BrainClient)_chainClient).SetSetting(BrainSettingKey.ThoughtArrangement, Arrangement.ToString());
            ((BrainClient)_chainClient).Layout.Refresh();
        }
    }

    [Command("View.Arrange.Name")]
    public class ArrangeByNameCmd : ArrangeCmd
    {
        /// <summary>
        /// Selects arrangement by name.
        /// </summary>
        protected override ThoughtArrangement Arrangement => ThoughtArrangement.Name;
    }
}
