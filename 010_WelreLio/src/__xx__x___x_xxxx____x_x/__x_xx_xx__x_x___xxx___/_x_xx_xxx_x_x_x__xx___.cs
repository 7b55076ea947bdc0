/*
 * Draws a stage's background, its event views and a time indicator for the current moment, and
 * formats durations and date ranges as text. LoadEventViews rebuilds the view list from an event
 * query, the pending event and any drag offset, and lays each view out. DrawBackground and
 * DrawEventViews then paint into the canvas field that Canvas and GetCanvas expose, and
 * DrawTimeIndicator draws on top. Each draw step sets the canvas state fields just before its draw
 * call, because the call uses whatever state is current. The pending event lives in one field:
 * AddPendingEvent sets it, ClearPendingEvent nulls it, and its getters need it to be set.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using WelreLio._x_x__xx__x_x_x__xxxx_xx;
using CoreFx.System.Drawing;
namespace WelreLio.__xx__x___x_xxxx____x_x.__x_xx_xx__x_x___xxx___ {
    public partial class _x_xx_xxx_x_x_x__xx___ : IStageController {
        /// <summary>
        /// Returns at once when the `_x__xxxx_xxx___x__xx__xx` flag is false. Otherwise it draws
        /// labels to the left of the current-time x position, a box behind each label and a
        /// vertical line. When a hover point exists, it also draws a connector to the hovered time,
        /// with labels and a duration label beside it.
        /// </summary>
        private void DrawTimeIndicator() {
            if (this._x__xxxx_xxx___x__xx__xx == false) {
                return;
            }
            // The line starts at the smaller of the two rectangles' `_x_x_xx___x_x____x_____`
            // values, so it spans both areas.
            float top = Math.Min(this.__xx__x_x____xxxxx_____x._x_x_xx___x_x____x_____, this._xxxxx__xxxxx____x_x__xx._x_x_xx___x_x____x_____);
            float nowX = this.__x___xxx___xx_xx_xxx___(this._xxxx_x___x_xxxx_xx_xx_x);
            this.__x_x_x_xx__xxxx__xx.___x___x_x_x__xx__xxxx_ = ___x_x__x_x_xx_xx_x.___xx____xxx_xx_x___x_x_;
            __x_xxxxx_xxx____x___xx dateLabel = this._xx_xx_x____x__xxxxx_xx_(this._xxxx_x___x_xxxx_xx_xx_x.ToString(DecodeString("", "")), nowX - 2, top, 1, -1, 10.8f, ______xxx____xx_x_x____._xx_xxx__xxx_xx_xx_x_xx, (double?)null, false, true, 0, null); 
            __x_xxxxx_xxx____x___xx timeLabel = null;
            __x_xxxxx_xxx____x___xx durationLabel = null;
            // A second label is added only while `___x_xx__x___x__x_x_x__` is below 1440. It is
            // stacked under the first label, offset by the first label's height.
            if (this.___x_xx__x___x__x_x_x__ < 1440) {
                timeLabel = this._xx_xx_x____x__xxxxx_xx_(this._xxxx_x___x_xxxx_xx_xx_x.ToString(DecodeString("", "")), nowX - 2, top + dateLabel._x___x___xxx___x__x_x_x_._xxxx__xxx___xx__x__xxxx, 1, -1, 10.8f, ______xxx____xx_x_x____._xx_xxx__xxx_xx_xx_x_xx, (double?)null, false, true, 0, null);
            }
            // The labels' lowest edge: the first label's bottom, or the second label's when that
            // exists. With a hover point, the vertical line stops just below it.
            float bottom = dateLabel.___x_xxxxx____x__xxx___._xxxxxx_x__x_________xx_;
            _x_xx_x_xx_xxx___x___xx_ labelRect = dateLabel.___x_xxxxx____x__xxx___;
            // Each box is moved 2 units left and made 4 units wider, leaving 2 units of padding on
            // both sides. For example, x 100 and width 40 become x 98 and width 44.
            labelRect._xx______xx___xxxxx_xx_ -= 2;
            labelRect.__x_x_x__xx________ += 4;
            this.__x_x_x_xx__xxxx__xx._x_____x_xx__x_xxxxxxx_x = 0f;
            this.__x_x_x_xx__xxxx__xx.___x___x_x_x__xx__xxxx_ = ___x_x__x_x_xx_xx_x.__xx_x__xx_xxx__xxxx__x;
            this.__x_x_x_xx__xxxx__xx._x_x_x__xxxx___x___xxx_x(labelRect, 0, 0)._xx_x_xxx___xxx_x_x_xx(1005);
            if (timeLabel != null) {
                bottom = timeLabel.___x_xxxxx____x__xxx___._xxxxxx_x__x_________xx_;
                _x_xx_x_xx_xxx___x___xx_ timeRect = timeLabel.___x_xxxxx____x__xxx___;
                timeRect._xx______xx___xxxxx_xx_ -= 2;
                timeRect.__x_x_x__xx________ += 4;
                this.__x_x_x_xx__xxxx__xx._x_x_x__xxxx___x___xxx_x(timeRect, 0, 0)._xx_x_xxx___xxx_x_x_xx(1005);
            }
            this.__x_x_x_xx__xxxx__xx._x_____x_xx__x_xxxxxxx_x = 1f;
            this.__x_x_x_xx__xxxx__xx._xxx_x__xx_x__x_xx_xx___ = ___x_x__x_x_xx_xx_x._x_xx___xx_xx__xxx__x__x;
            this.__x_x_x_xx__xxxx__xx.___x___x_x_x__xx__xxxx_ = WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___._x_x___x_x_xxx_xx_xx____;
            // With no hover point, the line runs to the larger bottom of the two areas. With one,
            // it ends 10.8 below the labels, and the hover connector starts there and covers the
            // rest.
            if (this.__xx___x_xxxxxx_x_x_x___.HasValue == false) {
                bottom = Math.Max(this.__xx__x_x____xxxxx_____x._xxxxxx_x__x_________xx_, this._xxxxx__xxxxx____x_x__xx._xxxxxx_x__x_________xx_);
            } else {
                bottom += 10.8f;
            }
            this.__x_x_x_xx__xxxx__xx._xx_x_xx__xxx_xx_x__xx(WelreLio._x_x__xx__x_x_x__xxxx_xx.DrawingCommands._xxxxxx____x____xx__._x_____xx_x_xxxx___xxx_()._x_x_xxxxx_x____x__x_x(nowX, top)._______x__x__x_x_xxxx_x(nowX, bottom)._x__xx_xx__xxx__x__xx__())._xx_x_xxx___xxx_x_x_xx(1007);
            if (this.__xx___x_xxxxxx_x_x_x___.HasValue) {
                // The hover position is converted to a time and then mapped back to x. The
                // connector therefore lands where that time is drawn, not at the raw pointer
                // position.
                DateTime hoverTime = this._x_x______x_xxxx_x_x_x_(this._x__xx__x_x___xx_xxx__x(this.__xx___x_xxxxxx_x_x_x___.Value.___x_x__xx__xxxx__xxx_xx));
                float hoverX = this.__x___xxx___xx_xx_xxx___(hoverTime);
                top = bottom;
                bottom = Math.Max(this.__xx__x_x____xxxxx_____x._xxxxxx_x__x_________xx_, this._xxxxx__xxxxx____x_x__xx._xxxxxx_x__x_________xx_);
                this.__x_x_x_xx__xxxx__xx._x_____x_xx__x_xxxxxxx_x = 1f;
                this.__x_x_x_xx__xxxx__xx._xxx_x__xx_x__x_xx_xx___ = ___x_x__x_x_xx_xx_x._x_xx___xx_xx__xxx__x__x;
                // The points are (nowX, top), (hoverX, top), (hoverX, bottom), then (nowX, top)
                // again. This gives a horizontal step to the hover x and a drop to the areas'
                // bottom.
                this.__x_x_x_xx__xxxx__xx._xx_x_xx__xxx_xx_x__xx(WelreLio._x_x__xx__x_x_x__xxxx_xx.DrawingCommands._xxxxxx____x____xx__._x_____xx_x_xxxx___xxx_()._x_x_xxxxx_x____x__x_x(nowX, top)._______x__x__x_x_xxxx_x(hoverX, top)._______x__x__x_x_xxxx_x(hoverX, bottom)._x_x_xxxxx_x____x__x_x(nowX, top)._x__xx_xx__xxx__x__xx__())._xx_x_xxx___xxx_x_x_xx(1007);
                // Hover labels start 2 units below the connector's horizontal step.
                top = top + 2f;
                this.__x_x_x_xx__xxxx__xx.___x___x_x_x__xx__xxxx_ = ___x_x__x_x_xx_xx_x.___xx____xxx_xx_x___x_x_;
                // Clearing dateLabel here stops the box loop below from redrawing the current-time
                // date label.
                dateLabel = null;
                // When the hover time equals the current time, no hover labels are made. A hover
                // date label appears only when the calendar dates differ. Otherwise dateHeight
                // stays 0, and the time label sits directly at top.
                if (hoverTime != this._xxxx_x___x_xxxx_xx_xx_x) {
                    float dateHeight = 0f;
                    if (hoverTime.Date != this._xxxx_x___x_xxxx_xx_xx_x.Date) {
                        dateLabel = this._xx_xx_x____x__xxxxx_xx_(hoverTime.ToString(DecodeString("", "")), hoverX - 2, top, 1, -1, 10.8f, ______xxx____xx_x_x____._xx_xxx__xxx_xx_xx_x_xx, (double?)null, false, true, 0, null);
                        dateHeight = dateLabel._x___x___xxx___x__x_x_x_._xxxx__xxx___xx__x__xxxx;
                    }
                    TimeSpan difference = hoverTime - this._xxxx_x___x_xxxx_xx_xx_x;
                    // The difference is made positive so that earlier hover times read the same as
                    // later ones. For example, a current time of 10:00 and a hover time of 08:30
                    // give -1:30, which becomes 1:30.
                    if (difference.TotalSeconds < 0) {
                        difference = TimeSpan.FromSeconds(-1 * difference.TotalSeconds);
                    }
                    string durationText = FormatDuration(difference);
                    // The duration label is placed 2 units right of the hover line, while the date
                    // and time labels are placed 2 units left of it.
                    durationLabel = this._xx_xx_x____x__xxxxx_xx_(durationText, hoverX + 2, top, -1, -1, 10.8f, ______xxx____xx_x_x____._xx_xxx__xxx_xx_xx_x_xx, (double?)null, false, true, 0, null);
                    timeLabel = null;
                    if (this.___x_xx__x___x__x_x_x__ < 1440) {
                        timeLabel = this._xx_xx_x____x__xxxxx_xx_(hoverTime.ToString(DecodeString("", "")), hoverX - 2, top + dateHeight, 1, -1, 10.8f, ______xxx____xx_x_x____._xx_xxx__xxx_xx_xx_x_xx, (double?)null, false, true, 0, null);
                    }
                }
                this.__x_x_x_xx__xxxx__xx._x_____x_xx__x_xxxxxxx_x = 0f;
                this.__x_x_x_xx__xxxx__xx.___x___x_x_x__xx__xxxx_ = ___x_x__x_x_xx_xx_x.__xx_x__xx_xxx__xxxx__x;
                if (dateLabel != null) {
                    labelRect = dateLabel.___x_xxxxx____x__xxx___;
                    labelRect._xx______xx___xxxxx_xx_ -= 2;
                    labelRect.__x_x_x__xx________ += 4;
                    this.__x_x_x_xx__xxxx__xx._x_x_x__xxxx___x___xxx_x(labelRect, 0, 0)._xx_x_xxx___xxx_x_x_xx(1005);
                }
                if (timeLabel != null) {
                    _x_xx_x_xx_xxx___x___xx_ hoverTimeRect = timeLabel.___x_xxxxx____x__xxx___;
                    hoverTimeRect._xx______xx___xxxxx_xx_ -= 2;
                    hoverTimeRect.__x_x_x__xx________ += 4;
                    this.__x_x_x_xx__xxxx__xx._x_x_x__xxxx___x___xxx_x(hoverTimeRect, 0, 0)._xx_x_xxx___xxx_x_x_xx(1005);
                }
                if (durationLabel != null) {
                    _x_xx_x_xx_xxx___x___xx_ durationRect = durationLabel.___x_xxxxx____x__xxx___;
                    durationRect._xx______xx___xxxxx_xx_ -= 2;
                    durationRect.__x_x_x__xx________ += 4;
                    this.__x_x_x_xx__xxxx__xx._x_x_x__xxxx___x___xxx_x(durationRect, 0, 0)._xx_x_xxx___xxx_x_x_xx(1005);
                }
            }
        }
        /// <summary>
        /// Builds one part for days, one for hours and one for minutes, each only when its count is
        /// positive. A count of exactly 1 takes its own text path, which does not format the
        /// number. The parts are joined with a separator. Seconds are ignored, so a duration under
        /// one minute yields an empty list and an empty string. For example, 1 day, 2 hours and 0
        /// minutes gives two parts: the one-day text and "2" followed by the hour text.
        /// </summary>
        public static string FormatDuration(TimeSpan duration) {
            List<string> parts = new List<string>();
            if (duration.Days >= 1) {
                if (duration.Days == 1) {
                    parts.Add(DecodeString("", "") + WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", ""), 0, false));
                } else {
                    parts.Add(duration.Days.ToString(DecodeString("", "")) + DecodeString("", "") + WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", ""), 0, false));
                }
            }
            if (duration.Hours > 0) {
                if (duration.Hours == 1) {
                    parts.Add(DecodeString("", "") + WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", ""), 0, false));
                } else {
                    parts.Add(duration.Hours.ToString(DecodeString("", "")) + DecodeString("", "") + WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", ""), 0, false));
                }
            }
            if (duration.Minutes > 0) {
                if (duration.Minutes == 1) {
                    parts.Add(DecodeString("", "") + WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", ""), 0, false));
                } else {
                    parts.Add(duration.Minutes.ToString(DecodeString("", "")) + DecodeString("", "") + WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", ""), 0, false));
                }
            }
            return String.Join(DecodeString("", ""), parts);
        }
        /// <summary>
        /// Each character is XORed with (seed + index * 7) % 255, so applying it twice with the
        /// same key restores the input. The seed is the sum of the key's first four characters, so
        /// the key needs at least four characters. For example, a seed of 400 gives masks of 145 at
        /// index 0 and 152 at index 1.
        /// </summary>
        private static string DecodeString(string data, string key) { 
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int index = 0; index < chars.Length; ++index) {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new String(chars);
        }
        /// <summary>
        /// Takes the compact formatter when compact is set, and the other formatter otherwise. In
        /// either case, the year on the second part is requested only when includeYear is set and
        /// the two years differ.
        /// </summary>
        public static string FormatDateRange(DateTime start, DateTime end, bool allDay, bool includeDayName = true, bool includeYear = false, bool compact = false) {
            if (allDay) {
                TimeSpan length = end - start;
                // An all-day event lasting exactly one day shows a single date. Longer events
                // treat end as exclusive and show start through end minus one day. For example, an
                // event running from midnight at the start of its first day to midnight after its
                // third day shows its third day as the last day.
                if (length.TotalDays == 1) {
                    if (compact) {
                        return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x._xxx__x__xxx_xxxxxxx_x_(start, true, includeYear, false, false);
                    } else {
                        return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.__x___xx_x_x__xxx_x____(start, includeDayName, true, includeYear, false, false);
                    }
                } else {
                    DateTime lastDay = end - TimeSpan.FromDays(1);
                    if (compact) {
                        return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x._xxx__x__xxx_xxxxxxx_x_(start, true, includeYear, false, false) + DecodeText("", "") + WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x._xxx__x__xxx_xxxxxxx_x_(lastDay, true, includeYear && !(start.Year == lastDay.Year), false, false);
                    } else {
                        return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.__x___xx_x_x__xxx_x____(start, includeDayName, true, includeYear, false, false) + DecodeText("", "") + WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.__x___xx_x_x__xxx_x____(lastDay, includeDayName, true, includeYear && !(start.Year == lastDay.Year), false, false);
                    }
                }
            }
            // A timed event within one calendar day shows start in full, then only end's time part
            // (the second call turns off its day and year flags).
            if (start.Year == end.Year && start.DayOfYear == end.DayOfYear) {
                if (compact) {
                    return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x._xxx__x__xxx_xxxxxxx_x_(start, true, includeYear, true, false) + DecodeText("", "") + WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x._xxx__x__xxx_xxxxxxx_x_(end, false, false, true, false);
                } else {
                    return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.__x___xx_x_x__xxx_x____(start, includeDayName, true, includeYear, true, false) + DecodeText("", "") + WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x._xxx__x__xxx_xxxxxxx_x_(end, false, false, true, false);
                }
            } else if (compact) {
                return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x._xxx__x__xxx_xxxxxxx_x_(start, true, includeYear, true, false) + DecodeText("", "") + WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x._xxx__x__xxx_xxxxxxx_x_(end, true, includeYear && !(start.Year == end.Year), true, false);
            } else {
                return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.__x___xx_x_x__xxx_x____(start, includeDayName, true, includeYear, true, false) + DecodeText("", "") + WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.__x___xx_x_x__xxx_x____(end, includeDayName, true, includeYear && !(start.Year == end.Year), true, false);
            }
        }
        /// <summary>
        /// Replaces any earlier pending event with a new one under a fresh Guid, then calls
        /// `_x_x_x_xx____xx_x_xxxx__`. LoadEventViews appends this event to the queried events, so
        /// it is drawn with them.
        /// </summary>
        public Guid AddPendingEvent(string name, string label, DateTime start, DateTime end, bool allDay) {
            _xxx_xxxx___x_xxxxx_x_ = new ___xx_x___xxx__xx___xx_x(Guid.NewGuid(), name, label, start, end, null, allDay, default(WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___?), false);
            this._x_x_x_xx____xx_x_xxxx__();
            return _xxx_xxxx___x_xxxxx_x_.___xx__x_____x__x__xx___;
        }
        /// <summary>
        /// Nulls the pending event and then makes the same follow-up call as AddPendingEvent, so
        /// the view updates.
        /// </summary>
        public void ClearPendingEvent() {
            this._xxx_xxxx___x_xxxxx_x_ = null;
            this._x_x_x_xx____xx_x_xxxx__();
        }
        /// <summary>
        /// This getter and the next two read the pending event directly, so they are only valid
        /// between AddPendingEvent and ClearPendingEvent.
        /// </summary>
        public DateTime GetPendingEventStart() {
            return _xxx_xxxx___x_xxxxx_x_._xx__xxx__xxxxxx_x__x__;
        }
        public DateTime GetPendingEventEnd() {
            return _xxx_xxxx___x_xxxxx_x_.__xxxxxxx_x___xxxx___xx_;
        }
        public bool GetPendingEventAllDay() {
            return _xxx_xxxx___x_xxxxx_x_.__x__x___xx_xx_______x_;
        }
        /// <summary>
        /// The list is cleared first, so while `__x__x__xxxx__xxxxx_x_x` is 2.5 or less, no views
        /// exist and DrawEventViews and GetEventViewCenter find nothing.
        /// </summary>
        private void LoadEventViews(DateTime from, DateTime to, _x_xx_x_xx_xxx___x___xx_ bounds) {
            this.____xx___x___xxxxx__x_x_.Clear();
            if (this.__x__x__xxxx__xxxxx_x_x > 2.5) {
                // The query takes the range in UTC.
                List<___xx_x___xxx__xx___xx_x> events = this.___x___xx__x_xxx_____xx_(from.ToUniversalTime(), to.ToUniversalTime());
                ___xx_x___xxx__xx___xx_x movedEvent = null;
                if (this._xxx___x_____x__xxxx_xx_.HasValue) {
                    // SingleOrDefault throws if two queried events share the id. When none
                    // matches, no offset is applied.
                    movedEvent = events.SingleOrDefault(e => e.___xx__x_____x__x__xx___ == this._xxx___x_____x__xxxx_xx_.Value);
                    if (movedEvent != null) {
                        // Start and end are both shifted by the same offset, so the event moves
                        // without changing its length.
                        movedEvent._xx__xxx__xxxxxx_x__x__ += this._x_x____x___x_x_xx__x_;
                        movedEvent.__xxxxxxx_x___xxxx___xx_ += this._x_x____x___x_x_xx__x_;
                    }
                }
                if (this._xxx_xxxx___x_xxxxx_x_ != null) {
                    events.Add(this._xxx_xxxx___x_xxxxx_x_);
                }
                // Views are created in start order, and each gets its position in that order as an
                // index, starting at 0. Each view is laid out against bounds when it is added.
                IOrderedEnumerable<___xx_x___xxx__xx___xx_x> ordered = events.OrderBy(e => e._xx__xxx__xxxxxx_x__x__);
                int index = 0;
                foreach (___xx_x___xxx__xx___xx_x item in ordered) {
                    _x____xxx_x__xxx_x__x_x view = new _x____xxx_x__xxx_x__x_x(item, this);
                    this.____xx___x___xxxxx__x_x_.Add(view);
                    view._xxx__x_xxx_xxx__xx___ = index;
                    view._x__x_xxx__x__x__xxxxxxx(bounds);
                    index++;
                }
            }
        }
        private void DrawBackground(_x_xx_x_xx_xxx___x___xx_ bounds) {
            this.__x_x_x_xx__xxxx__xx._x_____x_xx__x_xxxxxxx_x = 0f;
            this.__x_x_x_xx__xxxx__xx.___x___x_x_x__xx__xxxx_ = ___x_x__x_x_xx_xx_x._x_____xx___x_x_xxxx__;
            this.__x_x_x_xx__xxxx__xx._x_x_x__xxxx___x___xxx_x(bounds, 0, 0)._xx_x_xxx___xxx_x_x_xx(0);
            this.__x_x_x_xx__xxxx__xx._x_____x_xx__x_xxxxxxx_x = 0.5f;
            this.__x_x_x_xx__xxxx__xx._xxx_x__xx_x__x_xx_xx___ = ___x_x__x_x_xx_xx_x.____x_x_x__x__xx_x_xx__x;
            this.__x_x_x_xx__xxxx__xx._xx_x_xx__xxx_xx_x__xx(WelreLio._x_x__xx__x_x_x__xxxx_xx.DrawingCommands._xxxxxx____x____xx__._x_____xx_x_xxxx___xxx_()._x_x_xxxxx_x____x__x_x(bounds._xx______xx___xxxxx_xx_, bounds._x_x_xx___x_x____x_____ + 0.5f)._______x__x__x_x_xxxx_x(bounds._xx______xx___xxxxx_xx_ + bounds.__x_x_x__xx________, bounds._x_x_xx___x_x____x_____ + 0.5f)._x__xx_xx__xxx__x__xx__())._xx_x_xxx___xxx_x_x_xx(0);
        }
        private void DrawEventViews(_x_xx_x_xx_xxx___x___xx_ bounds) {
            // Views are drawn in the start order that LoadEventViews built.
            foreach (_x____xxx_x__xxx_x__x_x view in this.____xx___x___xxxxx__x_x_) {
                view.__x__xxxx_xxx_x__x_xxxx_(bounds);
            }
        }
        /// <summary>
        /// Same transform as DecodeString, and it is used by FormatDateRange for the separator
        /// between the two parts.
        /// </summary>
        private static string DecodeText(string data, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int index = 0; index < chars.Length; ++index) {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new String(chars);
        }
        /// <summary>
        /// Returns null when no view has this id, including when the list is empty at low scale.
        /// Otherwise it returns the midpoint of the view's two coordinates; for example, 100 and
        /// 160 give 130. SingleOrDefault throws if two views share the id.
        /// </summary>
        public float? GetEventViewCenter(Guid eventId) {
            _x____xxx_x__xxx_x__x_x view = this.____xx___x___xxxxx__x_x_.SingleOrDefault(v => v.__x_x_xxx__x_x_xx__xx___.___xx__x_____x__x__xx___ == eventId);
            if (view == null) {
                return null;
            }
            return (view._x_xxxx___x_x__xx + view.___xx_x_xx_xx__x__xxxxx_) / 2;
        }
        internal __x__x_x__x_x____xxx_x Canvas => this.__x_x_x_xx__xxxx__xx;
        public __x__x_x__x_x____xxx_x GetCanvas() {
            return this.__x_x_x_xx__xxxx__xx;
        }
        /// <summary>
        /// Prefers `__xxxxx__x_xx_xxxxxx_x` and falls back to `__xxxxxxxx__xx____x_`. The result is
        /// null only when both are null.
        /// </summary>
        public Guid? ActiveEventId => this.__xxxxx__x_xx_xxxxxx_x ?? this.__xxxxxxxx__xx____x_;
    }
}
