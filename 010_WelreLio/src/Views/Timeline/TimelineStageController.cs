/*
 * Draws the timeline's time marker, formats durations and date ranges as text, and manages a
 * pending event and the list of event controls. drawCurrentTimeMarker adds labels, padded label
 * backgrounds and marker lines to the pane renderer exposed by Renderer and GetRenderer. When the
 * nullable rectangle field is set, it also draws a connector to the snapped time at that
 * rectangle's left edge. AddPendingEvent and ClearPendingEvent replace the pending event and call
 * refresh. loadEvents adds that pending event to the events in range and builds one positioned
 * control per event, in start order. ActiveEventID and FocusedEventID choose the first ID that has
 * a value.
 */
namespace WelreLio.Views.Timeline
{
    using CoreFx.System.Drawing;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio.Common;
    using WelreLio.Stage;

    public partial class TimelineStageController : IStageController
    {
        private void drawCurrentTimeMarker()
        {
            if (!this._____x_xx_xxx_xx_xx_xx_x)
            {
                return;
            }
            // The marker starts at whichever of the two rectangle fields has the smaller top, so
            // it covers both.
            float top = Math.Min(this._____xx_x____x_____x_xx_.top, this.___x__xxxx_xx_x_x_xx_xx.top);
            // The x position of the marker comes from converting the DateTime field to a
            // horizontal position.
            float num2 = this.getMinuteX(this.__xx____xxxx__x__xxx___x);
            this.__xxx_x_xx___xxxx_xxx__x.FillColor = StageColors.MarkerText;
            TextLabel o = this.createLabel(this.__xx____xxxx__x__xxx___x.ToString(decode("\\UR\u0006I\u0018\u001B;0).", "Ä\u008EuHcöÂC\u008EtÁqáÞÞ¹")), num2 - 2f, top, 1, -1, 10.799999f, FontStyle.Bold, null, false, true, 0f, null);
            TextLabel renderer2 = null;
            TextLabel renderer3 = null;
            // A second label goes directly under the first, at top plus the first label's height,
            // but only while the integer field is below 0x5a0.
            if (this._xxx__x__x__xxxx____ < 0x5a0)
            {
                renderer2 = this.createLabel(this.__xx____xxxx__x__xxx___x.ToString(decode("cz#MJ\u000EAH", "çHúß\t\u009D-")), num2 - 2f, top + o.size.height, 1, -1, 10.799999f, FontStyle.Bold, null, false, true, 0f, null);
            }
            // height first takes the first label's bounds height, and the second label's height
            // replaces it if that label exists. It is then used as the y where the vertical line
            // ends.
            float height = o.bounds.height;
            Rectangle bounds = o.bounds;
            bounds.x -= 2f;
            bounds.width += 4f;
            this.__xxx_x_xx___xxxx_xxx__x.StrokeWidth = 0f;
            this.__xxx_x_xx___xxxx_xxx__x.FillColor = StageColors.MarkerBackground;
            this.__xxx_x_xx___xxxx_xxx__x.AddObject(bounds, 0f, 0f).SetElementTag(0x3ed);
            if (renderer2 != null)
            {
                height = renderer2.bounds.height;
                Rectangle rectangle = renderer2.bounds;
                rectangle.x -= 2f;
                rectangle.width += 4f;
                this.__xxx_x_xx___xxxx_xxx__x.AddObject(rectangle, 0f, 0f).SetElementTag(0x3ed);
            }
            this.__xxx_x_xx___xxxx_xxx__x.StrokeWidth = 1f;
            this.__xxx_x_xx___xxxx_xxx__x.StrokeColor = StageColors.MarkerLine;
            this.__xxx_x_xx___xxxx_xxx__x.FillColor = Color.Transparent;
            // With no rectangle field, the line runs to the larger height of the two rectangle
            // fields. Otherwise it stops 10.8 below the label height, and the connector below
            // continues from there.
            if (!this._x__x___xxxx_xxx__xxx_x.HasValue)
            {
                height = Math.Max(this._____xx_x____x_____x_xx_.height, this.___x__xxxx_xx_x_x_xx_xx.height);
            }
            else
            {
                height += 10.799999f;
            }
            // Straight vertical line at x = num2, from top to height, in a 1-unit marker-line
            // stroke with transparent fill.
            this.__xxx_x_xx___xxxx_xxx__x.AddPath(ShapePath.Builder.Start().MoveTo(num2, top).LineTo(num2, height).Build())
                .SetElementTag(0x3ef);
            if (this._x__x___xxxx_xxx__xxx_x.HasValue)
            {
                // The rectangle's left edge is turned into a date and snapped, and left is then
                // recomputed from that snapped date. The connector therefore ends on the snapped
                // position, not on the raw left edge.
                DateTime time = this.snapDate(this.dateForXPosition(this._x__x___xxxx_xxx__xxx_x.Value.left));
                float left = this.getMinuteX(time);
                top = height;
                height = Math.Max(this._____xx_x____x_____x_xx_.height, this.___x__xxxx_xx_x_x_xx_xx.height);
                this.__xxx_x_xx___xxxx_xxx__x.StrokeWidth = 1f;
                this.__xxx_x_xx___xxxx_xxx__x.StrokeColor = StageColors.MarkerLine;
                // Path runs horizontally from the marker at the old line end to left, then down to
                // the larger rectangle height. The final MoveTo adds no segment.
                this.__xxx_x_xx___xxxx_xxx__x.AddPath(ShapePath.Builder.Start().MoveTo(num2, top).LineTo(left, top).LineTo(left, height).MoveTo(num2, top).Build())
                    .SetElementTag(0x3ef);
                top += 2f;
                this.__xxx_x_xx___xxxx_xxx__x.FillColor = StageColors.MarkerText;
                o = null;
                // Labels at the snapped time are created only when it differs from the marker's
                // DateTime.
                if (time != this.__xx____xxxx__x__xxx___x)
                {
                    float startFrame = 0f;
                    // A date label is added only when the snapped time falls on a different
                    // calendar day. Its height (startFrame) pushes the lower time label down. On
                    // the same day, startFrame stays 0.
                    if (time.Date != this.__xx____xxxx__x__xxx___x.Date)
                    {
                        o = this.createLabel(time.ToString(decode("", "")), left - 2f, top, 1, -1, 10.799999f, FontStyle.Bold, null, false, true, 0f, null);
                        startFrame = o.size.height;
                    }
                    // The difference is made positive, so a snapped time 90 minutes before or
                    // after the marker formats the same way.
                    TimeSpan span = time - this.__xx____xxxx__x__xxx___x;
                    if (span.TotalSeconds < 0.0)
                    {
                        span = TimeSpan.FromSeconds(-span.TotalSeconds);
                    }
                    string text = FormatDuration(span);
                    // The duration label is placed to the right of left (x + 2, anchor -1), while
                    // the time labels sit to its left (x - 2, anchor 1).
                    renderer3 = this.createLabel(text, left + 2f, top, -1, -1, 10.799999f, FontStyle.Bold, null, false, true, 0f, null);
                    renderer2 = null;
                    if (this._xxx__x__x__xxxx____ < 0x5a0)
                    {
                        renderer2 = this.createLabel(time.ToString(decode("i`5{p\u0004_F", "")), left - 2f, top + startFrame, 1, -1, 10.799999f, FontStyle.Bold, null, false, true, 0f, null);
                    }
                }
                // Backgrounds are drawn with no stroke, one per label that is not null, using the
                // same 2-unit padding as above.
                this.__xxx_x_xx___xxxx_xxx__x.StrokeWidth = 0f;
                this.__xxx_x_xx___xxxx_xxx__x.FillColor = StageColors.MarkerBackground;
                if (o != null)
                {
                    bounds = o.bounds;
                    bounds.x -= 2f;
                    bounds.width += 4f;
                    this.__xxx_x_xx___xxxx_xxx__x.AddObject(bounds, 0f, 0f).SetElementTag(0x3ed);
                }
                if (renderer2 != null)
                {
                    Rectangle rectangle2 = renderer2.bounds;
                    rectangle2.x -= 2f;
                    rectangle2.width += 4f;
                    this.__xxx_x_xx___xxxx_xxx__x.AddObject(rectangle2, 0f, 0f).SetElementTag(0x3ed);
                }
                if (renderer3 != null)
                {
                    Rectangle rectangle3 = renderer3.bounds;
                    rectangle3.x -= 2f;
                    rectangle3.width += 4f;
                    this.__xxx_x_xx___xxxx_xxx__x.AddObject(rectangle3, 0f, 0f).SetElementTag(0x3ed);
                }
            }
        }

        /// <summary>
        /// Builds up to three parts (days, hours, minutes) and joins them. Seconds are ignored. A
        /// zero or negative span adds no parts, so string.Join returns an empty string. Example: 1
        /// day 3 hours 0 minutes gives two parts, the singular day text and then "3" followed by
        /// the hour unit.
        /// </summary>
        public static string FormatDuration(TimeSpan ts)
        {
            List<string> list = new List<string>();
            // A count of exactly 1 uses a fixed prefix plus the localized unit. Larger counts
            // format the number, then add a separator and the localized unit.
            if (ts.Days >= 1)
            {
                if (ts.Days == 1)
                {
                    list.Add(decode("?5", "") + Helpers.Localize(decode("EqrCA]U'g\u00146'", "¶>ë0\u001A,¬"), 0, false));
                }
                else
                {
                    list.Add(ts.Days.ToString(decode("É¾", "ª\u001BoRâ>-¹½ÝÖ´")) + decode("\u0004", "è]Ö\u0007¡Æ\u0018") + Helpers.Localize(decode(":\u001C\u0011ææøöú\u0088éÕÂ±", ""), 0, false));
                }
            }
            if (ts.Hours > 0)
            {
                if (ts.Hours == 1)
                {
                    list.Add(decode("AW", "6ªEJÛ") + Helpers.Localize(decode("1\u0005\u001E\u001Fíááó³ìÄÇË", ""), 0, false));
                }
                else
                {
                    list.Add(ts.Hours.ToString(decode("ÿ\u0088", "v\u0006\u0008-¸")) + decode("Æ", "") + Helpers.Localize(decode("ÄþóÀÀÚÔ¤æ\u0087¹¨\u0096\u0098", ""), 0, false));
                }
            }
            if (ts.Minutes > 0)
            {
                if (ts.Minutes == 1)
                {
                    list.Add(decode("\u0080\u0098", "") + Helpers.Localize(decode("", ""), 0, false));
                }
                else
                {
                    list.Add(ts.Minutes.ToString(decode("¦ß", "´Mlz;")) + decode("©", "L\u0001¶\u0085ª¹±á\u001Bs") + Helpers.Localize(decode("\n\u000C\u0001\u0016\u0016èæê¸ÐÍÅÇÍ¥´", "s\u0082Å¢Ym\u0083àj¤¾ß¬É\u000F"), 0, false));
                }
            }
            // Parts are joined in the order days, hours, minutes.
            return string.Join(decode("bu", "\u0002=Tºv\u0082"), list);
        }

        /// <summary>
        /// Applies a character-wise XOR, so applying it again with the same key gives back the
        /// input. The key needs at least four characters, because the seed is built from key[0] to
        /// key[3].
        /// </summary>
        private static string decode(string text, string key)
        {
            // The sum of four chars is cast to char, so it wraps at 16 bits.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each char is XORed with (seed + 7i) mod 255, a value
                // from 0 to 254. Example: with a seed of 100, char 0 uses 100, char 1 uses 107,
                // and char 40 uses (100 + 280) % 255 = 125.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// In hour_minute mode, endDate is treated as lying one day past the last day shown.
        /// Otherwise it is a point in time, and a same-day range prints the end as a time only. In
        /// every case, the end includes the date only when includeDate is set and the years differ.
        /// </summary>
        public static string FormatDateRange(DateTime startDate, DateTime endDate, bool hour_minute, bool includeTime = true, bool includeDate = false, bool dateGroupCaption = false)
        {
            if (hour_minute)
            {
                TimeSpan span = endDate - startDate;
                // Exact floating-point comparison: only a span of exactly one day prints a single
                // timestamp.
                if (span.TotalDays == 1.0)
                {
                    if (dateGroupCaption)
                    {
                        return Helpers.Timestamp(startDate, true, includeDate, false, false);
                    }
                    return Helpers.ShortTimestamp(startDate, includeTime, true, includeDate, false, false);
                }
                // The last day shown is endDate minus one day. Example: start Jan 3 and end Jan 6
                // print Jan 3 to Jan 5.
                DateTime time2 = endDate - TimeSpan.FromDays(1.0);
                if (dateGroupCaption)
                {
                    return Helpers.Timestamp(startDate, true, includeDate, false, false) + decodeRangeText("\u0083₹\u0091", "j©\u001BtÀ¹ì,ÁFÅ\u0005") + Helpers.Timestamp(time2, true, includeDate && (startDate.Year != time2.Year), false, false);
                }
                return Helpers.ShortTimestamp(startDate, includeTime, true, includeDate, false, false) + decodeRangeText("_ₕ\u00AD", "") + Helpers.ShortTimestamp(time2, includeTime, true, includeDate && (startDate.Year != time2.Year), false, false);
            }
            // Same calendar day is checked through Year and DayOfYear, so the time of day is
            // ignored.
            if ((startDate.Year == endDate.Year) && (startDate.DayOfYear == endDate.DayOfYear))
            {
                if (dateGroupCaption)
                {
                    return Helpers.Timestamp(startDate, true, includeDate, true, false) + decodeRangeText("×⃭&", "Oú'\u0086\u0081-´\u000BáL«") + Helpers.Timestamp(endDate, false, false, true, false);
                }
                return Helpers.ShortTimestamp(startDate, includeTime, true, includeDate, true, false) + decodeRangeText("Ó⃩\"", "ÄpàÝQÞ") + Helpers.Timestamp(endDate, false, false, true, false);
            }
            // Ranges across days print both ends with the same kind of timestamp.
            if (dateGroupCaption)
            {
                return Helpers.Timestamp(startDate, true, includeDate, true, false) + decodeRangeText("\u001C⁐j", "@`\u00A0ú@ý\u0080U") + Helpers.Timestamp(endDate, true, includeDate && (startDate.Year != endDate.Year), true, false);
            }
            return Helpers.ShortTimestamp(startDate, includeTime, true, includeDate, true, false) + decodeRangeText("o⁅}", "¸·¾ W\u000B\u0080") + Helpers.ShortTimestamp(endDate, includeTime, true, includeDate && (startDate.Year != endDate.Year), true, false);
        }

        /// <summary>
        /// Replaces any existing pending event with a new one under a fresh Guid, then refreshes.
        /// loadEvents adds it to the event list whether or not it falls in the range queried.
        /// </summary>
        public Guid AddPendingEvent(string title, string notes, DateTime startDate, DateTime endDate, bool allDay)
        {
            this.__x__xx_x_xx_xx__xx_____ = new TimelineEvent(Guid.NewGuid(), title, notes, startDate, endDate, null, allDay, null, false);
            this.refresh();
            return this.__x__xx_x_xx_xx__xx_____.EventID;
        }

        /// <summary>
        /// Removes the pending event. The GetPendingEvent* accessors must not be called after this
        /// until another event is added.
        /// </summary>
        public void ClearPendingEvent()
        {
            this.__x__xx_x_xx_xx__xx_____ = null;
            this.refresh();
        }

        /// <summary>
        /// Performs exactly the same transform as decode, with the same four-character key
        /// requirement.
        /// </summary>
        private static string decodeRangeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Requires a pending event. Without one, this and the two accessors below throw
        /// NullReferenceException.
        /// </summary>
        public DateTime GetPendingEventStart()
        {
            return this.__x__xx_x_xx_xx__xx_____.StartDate;
        }

        public DateTime GetPendingEventEnd()
        {
            return this.__x__xx_x_xx_xx__xx_____.EndDate;
        }

        public bool IsPendingEventAllDay()
        {
            return this.__x__xx_x_xx_xx__xx_____.AllDay;
        }

        /// <summary>
        /// Always clears the control list first. When the threshold below is not met, the list
        /// stays empty, and GetEventCenterX then returns null for every ID.
        /// </summary>
        private void loadEvents(DateTime currentDateTime, DateTime nextDateTime, Rectangle offset)
        {
            this._xx_____x___x_______xx_x.Clear();
            // Events are loaded only while this value is above 2.5.
            if (this._x________xxx_x__xx_x_ > 2.5)
            {
                // Both bounds are converted to UTC before the query.
                List<TimelineEvent> events = this.getEventsInRange(currentDateTime.ToUniversalTime(), nextDateTime.ToUniversalTime());
                TimelineEvent item = null;
                // The event whose ID matches the nullable Guid field has its start and end shifted
                // by the TimeSpan field before sorting. SingleOrDefault throws
                // InvalidOperationException if two events share that ID.
                if (this.__xxxx_x___xxx__xx_x_xxx.HasValue)
                {
                    item = events.SingleOrDefault(delegate (TimelineEvent timelineEvent) {
                        return timelineEvent.EventID == this.__xxxx_x___xxx__xx_x_xxx.Value;
                    });
                    if (item != null)
                    {
                        item.StartDate += this._______xxxxx___x__x_x_xx;
                        item.EndDate += this._______xxxxx___x__x_x_xx;
                    }
                }
                if (this.__x__xx_x_xx_xx__xx_____ != null)
                {
                    events.Add(this.__x__xx_x_xx_xx__xx_____);
                }
                // OrderBy is a stable sort, so events with equal start dates keep the order they
                // came in. The pending event, appended last, follows any others with the same
                // start.
                IEnumerable<TimelineEvent> enumerable = events.OrderBy(delegate (TimelineEvent timelineEvent) {
                    return timelineEvent.StartDate;
                });
                int num = 0;
                foreach (TimelineEvent event2 in enumerable)
                {
                    TimelineEventControl control = new TimelineEventControl(event2, this);
                    this._xx_____x___x_______xx_x.Add(control);
                    control.Index = num;
                    control.positionInLine(offset);
                    num++;
                }
            }
        }

        private void drawBaseline(Rectangle lineRect)
        {
            this.__xxx_x_xx___xxxx_xxx__x.StrokeWidth = 0f;
            this.__xxx_x_xx___xxxx_xxx__x.FillColor = StageColors.BaselineFill;
            this.__xxx_x_xx___xxxx_xxx__x.AddObject(lineRect, 0f, 0f).SetElementTag(0);
            this.__xxx_x_xx___xxxx_xxx__x.StrokeWidth = 0.5f;
            this.__xxx_x_xx___xxxx_xxx__x.StrokeColor = StageColors.BaselineLine;
            this.__xxx_x_xx___xxxx_xxx__x.AddPath(ShapePath.Builder.Start().MoveTo(lineRect.x, lineRect.top + 0.5f).LineTo(lineRect.x + lineRect.width, lineRect.top + 0.5f).Build())
                .SetElementTag(0);
        }

        /// <summary>
        /// Moves the controls already built by loadEvents without recreating them, so their order
        /// and Index values stay as they are.
        /// </summary>
        private void repositionEvents(Rectangle bounds)
        {
            foreach (TimelineEventControl control in this._xx_____x___x_______xx_x)
            {
                control.repositionInLine(bounds);
            }
        }

        /// <summary>
        /// Example: a control with left 100 and right 140 gives 120. Returns null when no control
        /// has that ID.
        /// </summary>
        public float? GetEventCenterX(Guid eventID)
        {
            TimelineEventControl control = this._xx_____x___x_______xx_x.SingleOrDefault<TimelineEventControl>(delegate (TimelineEventControl eventControl) {
                return eventControl.Event.EventID == eventID;
            });
            if (control == null)
            {
                return null;
            }
            return new float?((control.left + control.right) / 2f);
        }

        /// <summary>
        /// Renderer and GetRenderer return the same renderer field that every drawing method here
        /// writes to.
        /// </summary>
        internal PaneRenderer Renderer =>
            this.__xxx_x_xx___xxxx_xxx__x;

        public PaneRenderer GetRenderer() =>
            this.__xxx_x_xx___xxxx_xxx__x;

        /// <summary>
        /// The first Guid field takes precedence, and the second is used only when the first has no
        /// value.
        /// </summary>
        public Guid? ActiveEventID
        {
            get
            {
                if (!this._x_x_xxx_xx_xx__x_x_x.HasValue)
                {
                    return this.____xx____x_x__x__x____;
                }
                return this._x_x_xxx_xx_xx__x_x_x;
            }
        }

        /// <summary>
        /// Falls back to SelectedEventID only when there is no active event.
        /// </summary>
        public Guid? FocusedEventID
        {
            get
            {
                if (!this.ActiveEventID.HasValue)
                {
                    return this.SelectedEventID;
                }
                return this.ActiveEventID;
            }
        }

        public Guid? SelectedEventID { get; private set; }
    }
}
