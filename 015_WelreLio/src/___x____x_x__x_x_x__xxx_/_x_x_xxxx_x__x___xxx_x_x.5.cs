/*
 * Keeps start and end consistent and writes edits back through brain. ReadDateTimes turns the four
 * pickers and the all-day flag into startDateTime and endDateTime, and it runs before every
 * comparison. KeepDurationOnStartChange and UpdateEndTimeMinimum react to picker edits. SaveEvent
 * creates a new event with ApplyFields, or, for an existing event, collects the differing fields
 * into a change set and picks the scope for recurring occurrences. It hands these to brain, and
 * RefreshCalendar then updates the view.
 */
using System;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;
using Xwt.Drawing;
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class _x_x_xxxx_x__x___xxx_x_x
    {
        private void UpdateEndTimeMinimum()
        {
            // On a single day, the end time cannot be earlier than the start time; across days the
            // limit is removed.
            if (startDate._xx_x_xx__x_x__xx__xxx_ == endDate._xx_x_xx__x_x__xx__xxx_)
            {
                endTime._x_x___x__x_x_x_xxxx_x_x = startTime._xxxx__xxx__xxx____xxxx;
            }
            else
            {
                endTime._x_x___x__x_x_x_xxxx_x_x = null;
            }
        }
        private void KeepDurationOnStartChange()
        {
            // The duration comes from the cached values before they are re-read. For example,
            // 09:00–10:30 with the start moved to 14:00 gives an end of 15:30.
            var duration = endDateTime - startDateTime;
            ReadDateTimes();
            endDateTime = startDateTime + duration;
            endDate._xx_x_xx__x_x__xx__xxx_ = endDateTime;
            endTime._xxxx__xxx__xxx____xxxx = endDateTime.TimeOfDay;
            if (allDayCheck.Active)
            {
                // For example, for an all-day event on day 5 only, moving the start to day 8 gives
                // endDateTime day 9 00:00, and the end picker steps back to show day 8.
                if (endTime._xxxx__xxx__xxx____xxxx.TotalSeconds == 0)
                {
                    endDate._xx_x_xx__x_x__xx__xxx_ -= TimeSpan.FromDays(1);
                }
            }
        }
        /// <summary>
        /// Reads the pickers first so that every comparison below uses current values.
        /// </summary>
        private void SaveEvent()
        {
            ReadDateTimes();
            WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx calendarEvent;
            if (isNewEvent)
            {
                // A new event with a blank summary is not stored.
                if (summary.__x_x_____xx__xx_xx_xxx_.Trim().Length == 0)
                    return;
                // The new event gets a fresh Guid and every field applied, with full dates, then
                // the calendar refreshes and reveals it.
                calendarEvent = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx._xx_xxxxxx___xxx_xx__(Guid.NewGuid(), brain.____x_xxxx_____xxx_xxxx_);
                ApplyFields(calendarEvent, recurrence.____xxx_x__xxx_x_xxxx__x(), true);
                brain._x_____x____x_xxxxx_____(calendarEvent);
                RefreshCalendar(true);
                return;
            }
            calendarEvent = brain.___x___________xxx_x__x(eventId).CalendarEvent;
            if (calendarEvent == null)
            {
                // A vanished event is logged and nothing is saved.
                Log.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("", "cùÎ\u001B<µ7ø") + eventId.ToString(), Array.Empty<object>()), 664);
                return;
            }
            if (summary.__x_x_____xx__xx_xx_xxx_.Trim().Length == 0)
            {
                // A blank summary on an existing event is not saved. Instead a call with eventId
                // and calendar is scheduled, with DefaultReminderMinutes as the TimeoutInvoke
                // argument.
                _x_x_x__xxx__x___x_x_.TimeoutInvoke(DefaultReminderMinutes, new Func<bool>(() =>
                {
                    __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._xx___x_xxx__x__xx__xx_>()._x__xxx___xxx_xx_xxx_x_(eventId, calendar);
                    return false;
                }));
                return;
            }
            // While the recurrence flag is set, the stored rule data is kept unchanged; otherwise
            // the edited rule is serialized.
            string recurrenceData = recurrence._xxxxxx_x___xx_x_xx_x ? calendarEvent.RecurrenceData : recurrence.____xxx_x__xxx_x_xxxx__x();
            var changes = new WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___x____xx__xxx__x__x_();
            // A changed date is recorded as the full date-time. A change of only the time is
            // recorded as the picker's TimeSpan.
            if (calendarEvent.LocalStartDateTime.Date != startDateTime.Date)
            {
                changes.__xx____x_xx_xxx__x___x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx_x_x_x_x____xxx_x.StartDate, startDateTime);
            }
            else if (calendarEvent.LocalStartDateTime.TimeOfDay != startDateTime.TimeOfDay)
            {
                changes.__xx____x_xx_xxx__x___x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx_x_x_x_x____xxx_x.StartTime, startTime._xxxx__xxx__xxx____xxxx);
            }
            if (calendarEvent.LocalEndDateTime.Date != endDateTime.Date)
            {
                changes.__xx____x_xx_xxx__x___x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx_x_x_x_x____xxx_x.EndDate, endDateTime);
            }
            else if (calendarEvent.LocalEndDateTime.TimeOfDay != endDateTime.TimeOfDay)
            {
                changes.__xx____x_xx_xxx__x___x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx_x_x_x_x____xxx_x.EndTime, endTime._xxxx__xxx__xxx____xxxx);
            }
            if (calendarEvent.IsAllDay != allDayCheck.Active)
            {
                changes.__xx____x_xx_xxx__x___x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx_x_x_x_x____xxx_x.IsAllDay, allDayCheck.Active);
            }
            if (calendarEvent.Summary != summary.__x_x_____xx__xx_xx_xxx_)
            {
                changes.__xx____x_xx_xxx__x___x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx_x_x_x_x____xxx_x.Summary, summary.__x_x_____xx__xx_xx_xxx_);
            }
            if (calendarEvent.Description != description.__x_x_____xx__xx_xx_xxx_)
            {
                changes.__xx____x_xx_xxx__x___x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx_x_x_x_x____xxx_x.Description, description.__x_x_____xx__xx_xx_xxx_);
            }
            if (calendarEvent.Location != location.__x_x_____xx__xx_xx_xxx_)
            {
                changes.__xx____x_xx_xxx__x___x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx_x_x_x_x____xxx_x.Location, location.__x_x_____xx__xx_xx_xxx_);
            }
            if (calendarEvent.Color != color)
            {
                changes.__xx____x_xx_xxx__x___x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx_x_x_x_x____xxx_x.Color, color);
            }
            if (calendarEvent.ReminderMinutes != ____xxxxxxxx___x__xx__x_)
            {
                changes.__xx____x_xx_xxx__x___x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx_x_x_x_x____xxx_x.ReminderMinutes, ____xxxxxxxx___x__xx__x_);
            }
            if (calendarEvent.RecurrenceData != recurrenceData)
            {
                changes.__xx____x_xx_xxx__x___x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx_x_x_x_x____xxx_x.RecurrenceData, recurrenceData);
            }
            // When the change set's flag is set, brain is not called and the view is not
            // refreshed.
            if (changes.__x___xxxx_xx___x______x)
                return;
            // Non-recurring events use AllEvents. A recurrence edited on a later occurrence forces
            // ThisAndFollowing. Other recurring instances ask the user.
            var scope = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__xx______x_x__xx_x.AllEvents;
            if (recurrenceChangedOnInstance)
            {
                scope = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__xx______x_x__xx_x.ThisAndFollowing;
            }
            else if (calendarEvent.IsRecurringInstance)
            {
                string onlyThisOption = _x___xx__x_____x__xxxxxx.GetText(Decode("gS,-#?3\u0001E1\u0011áééðÓÍÆÈì×¯¾\u0091\u00AD\u0087\u0087\u0084", "Bz±Ä\u009EÃ}H"), 0, false);
                string followingOption = _x___xx__x_____x__xxxxxx.GetText(Decode("", "M\u0084\u0019°"), 0, false);
                string allOption = _x___xx__x_____x__xxxxxx.GetText(Decode("aU./=11\u0003C7\u0013ãç÷òßÉÀçÒ¤\u008D¹³³\u0090\u0098", "ºìÔ¸]\u0097¿vD"), 0, false);
                string cancelOption = _x___xx__x_____x__xxxxxx.GetText(Decode("/\u0001\u000Föæþ¹ÝÄÂÐß\u00AD", "Fá\u008B¹uë\u0099jÕíI\t"), 0, false);
                string applyAllOption = _x___xx__x_____x__xxxxxx.GetText(Decode("êÚÂÉ«¥ü\u0096«", ""), 0, false);
                string answer = cancelOption;
                // When the change set's flag is set, only apply-all and cancel are offered. The
                // apply-all answer matches none of the branches below, so scope stays AllEvents.
                if (changes._xx__xxxx____x_x_xxxx_xx)
                {
                    answer = _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxxx__x_xx__xx__(_x___xx__x_____x__xxxxxx.GetText(Decode("¨mfwuIIK\u001Bn&)$*-\u000F\u0003\u0013>ôìþã", ""), 0, false), _x___xx__x_____x__xxxxxx.GetText(Decode("cW()?3\u000F\rA3\u0019íÿû÷ÇõËÖÉ±¸¸¶¸¯\u0083\u0087\u008Fbdr}[GYQx*(>0;", "\u000F3Ã1Ë¹Tª\u0015&ßD\u009CÔ"), 0, false), new string[] { applyAllOption, cancelOption });
                }
                else
                {
                    answer = _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxxx__x_xx__xx__(_x___xx__x_____x__xxxxxx.GetText(Decode("", "ÎÎá\\ô]Þ0\u007F{\u008BR"), 0, false), _x___xx__x_____x__xxxxxx.GetText(Decode("ùÝÖ§¥¹¹»Ë©\u0097\u0093v`~pL@OFH3!!1\u0014\n\u0018\u0006\u0018îäë", "«§\u0080Ù7\u0002"), 0, false), new string[] { cancelOption, onlyThisOption, followingOption, allOption });
                }
                if (answer == cancelOption)
                    return;
                if (answer == onlyThisOption)
                {
                    scope = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__xx______x_x__xx_x.ThisEvent;
                }
                else if (answer == followingOption)
                {
                    scope = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__xx______x_x__xx_x.ThisAndFollowing;
                }
                else if (answer == allOption)
                {
                    scope = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__xx______x_x__xx_x.AllEvents;
                }
            }
            // The calendar jumps to the event only when the change set's flag says so.
            brain._x_xxxxx____xx_xxx_xxxx_(calendarEvent, changes, scope);
            RefreshCalendar(changes._x__x_x__xxx__xxxx____x_);
        }
        private void RefreshCalendar(bool revealEvent)
        {
            // Always refreshes. Only when asked, and only if startDateTime is not already in view,
            // it calls two further calendar methods with the event's times and the values 1.0 and
            // 4.0.
            calendar._____xxxxxxx__xx__x____x.__xx_xxxx_xx__xxxx___x__();
            if (revealEvent && !calendar._____xxxxxxx__xx__x____x._xx_x__x_x__x_xxxx__xx__(startDateTime))
            {
                calendar._____xxxxxxx__xx__x____x.__x__x_x____xx_xxxxxx_x(startDateTime, 1.0);
                calendar._____xxxxxxx__xx__x____x._xx_xxxxxxxxx_xx_xx_xx__(startDateTime, endDateTime, 4.0);
            }
        }
        private void ApplyFields(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx calendarEvent, string recurrenceData, bool useFullDates)
        {
            calendarEvent.IsAllDay = allDayCheck.Active;
            calendarEvent.Summary = summary.__x_x_____xx__xx_xx_xxx_;
            calendarEvent.Description = description.__x_x_____xx__xx_xx_xxx_;
            calendarEvent.Location = location.__x_x_____xx__xx_xx_xxx_;
            // With full dates, the cached values are copied. Otherwise the stored days are kept
            // and only hours and minutes are taken, with seconds at zero. For example, a stored
            // start on day 3 with a picker at 14:45 becomes day 3 14:45:00.
            if (useFullDates)
            {
                calendarEvent.LocalStartDateTime = startDateTime;
                calendarEvent.LocalEndDateTime = endDateTime;
            }
            else
            {
                calendarEvent.LocalStartDateTime = new DateTime(calendarEvent.LocalStartDateTime.Year, calendarEvent.LocalStartDateTime.Month, calendarEvent.LocalStartDateTime.Day, startDateTime.Hour, startDateTime.Minute, 0);
                calendarEvent.LocalEndDateTime = new DateTime(calendarEvent.LocalEndDateTime.Year, calendarEvent.LocalEndDateTime.Month, calendarEvent.LocalEndDateTime.Day, endDateTime.Hour, endDateTime.Minute, 0);
            }
            // With no source, the id is null and the type is None; otherwise both come from the
            // attached item.
            Guid? sourceId = sourceView._x_x_xx__xx____xxx_xxxxx == null ? (Guid?)null : sourceView._x_x_xx__xx____xxx_xxxxx.Id;
            calendarEvent.SourceId = sourceId;
            if (sourceId.HasValue)
            {
                calendarEvent.SourceType = sourceView._x_x_xx__xx____xxx_xxxxx.______x___xxxxxx____x_x_;
            }
            else
            {
                calendarEvent.SourceType = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_.None;
            }
            calendarEvent.Color = color;
            // ReminderDismissDateTime is cleared only when the reminder value actually changes.
            if (calendarEvent.ReminderMinutes != ____xxxxxxxx___x__xx__x_)
            {
                calendarEvent.ReminderMinutes = ____xxxxxxxx___x__xx__x_;
                calendarEvent.ReminderDismissDateTime = null;
            }
            calendarEvent.RecurrenceData = recurrenceData;
        }
        /// <summary>
        /// Combines the date pickers with the time pickers. For all-day events the times are
        /// ignored and one day is added to the end, so the end instant lies just past the last day.
        /// </summary>
        private void ReadDateTimes()
        {
            startDateTime = startDate._xx_x_xx__x_x__xx__xxx_;
            endDateTime = endDate._xx_x_xx__x_x__xx__xxx_;
            if (!allDayCheck.Active)
            {
                startDateTime += startTime._xxxx__xxx__xxx____xxxx;
                endDateTime += endTime._xxxx__xxx__xxx____xxxx;
            }
            else
            {
                endDateTime += TimeSpan.FromDays(1);
            }
            // An end before the start is pulled up to the start and written back to the pickers.
            // For example, a timed start of 10:00 and end of 09:00 on the same day give an end of
            // 10:00. For all-day events a midnight end is shown as the previous day, matching the
            // added day above.
            if (endDateTime < startDateTime)
            {
                endDateTime = startDateTime;
                endDate._xx_x_xx__x_x__xx__xxx_ = endDateTime;
                endTime._xxxx__xxx__xxx____xxxx = endDateTime.TimeOfDay;
                if (allDayCheck.Active)
                {
                    if (endTime._xxxx__xxx__xxx____xxxx.TotalSeconds == 0)
                    {
                        endDate._xx_x_xx__x_x__xx__xxx_ -= TimeSpan.FromDays(1);
                    }
                }
            }
        }
    }
}
