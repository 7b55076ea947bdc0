/*
 * Maps dates to horizontal positions on a scrolling, zooming timeline and back, animates zoom,
 * scroll, opacity and a highlighted span, and loads calendar events from the _brain supplied
 * through SetBrain. Position is linear in days: x = _originX + (days from now + ScrollOffset) *
 * _zoom, so ScrollOffset is in days and _zoom is units per day. When a static flag is set, DateToX
 * instead compresses the 22:00–06:00 hours and XToDate searches for the matching date. The
 * Animate, ScrollTo and Highlight methods record a start value, target, duration and UTC start
 * time and raise a flag, without changing the displayed value themselves.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using WelreLio.__xx____x____xxxx_____xx;
using WelreLio.__x__x_xx____x______x_x_;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio.__x__x_xx____x______x_x_.___x_xx__x______x__x____
{
    public partial class _xxxx__xxx_x__xx_x__xx_ : IStageController
    {
        /// <summary>
        /// Source of calendar events and thoughts; LoadCalendarEvents dereferences it, so SetBrain
        /// has to run first.
        /// </summary>
        private _xxx_x_xx_xxxx_x_xxxxxx _brain;
        /// <summary>
        /// Margin kept at both ends of the DateTime range when ScrollOffset is clamped, so dates
        /// within 36500 days of DateTime.MinValue or MaxValue can never be brought to _originX.
        /// </summary>
        public const int ScrollMarginDays = 36500;
        /// <summary>
        /// _zoom is x units per day, as DateToX multiplies days by it; _zoomFrom and _zoomTo are
        /// the ends of the current zoom animation.
        /// </summary>
        double _zoomFrom, _zoomTo, _zoom;
        DateTime _zoomStartTime;
        double _zoomDuration;
        bool _isZooming;
        /// <summary>
        /// ScrollOffset is in days: the date that many days before now sits at _originX, so
        /// positive offsets look into the past.
        /// </summary>
        double _scrollFrom, _scrollTo;
        double _scrollOffset;
        DateTime _scrollStartTime;
        double _scrollDuration;
        bool _isScrolling;
        /// <summary>
        /// Clamp limits for ScrollOffset; zero means not yet computed, and the setter fills them in
        /// on first use.
        /// </summary>
        double _minScrollOffset, _maxScrollOffset;
        double _opacityFrom, _opacityTo, _opacity;
        DateTime _opacityStartTime;
        double _opacityDuration;
        bool _isFading;
        DateTime _highlightStart, _highlightEnd, _highlightStartTime;
        bool _isHighlighting;
        double _highlightDuration;
        double _highlightOpacity;
        float _originX;
        _xxxx__xxx_x__xx_x__xx_.__xxx_x__x_xx___x___xx_x _activeEvent;
        Guid? _hoveredEventId;
        TimeSpan _dragOffset;
        bool _isDragging;
        readonly __xxx_xxx_xxx__xx___xxxx _graphics;
        Guid? _pressedEventId;
        Guid? _selectedEventId;
        _xxxx____x_xxx___xx_xxxx _mouseDownPoint;
        DateTime _mouseDownTime;
        _xxxx____x_xxx___xx_xxxx? _lastMousePoint;
        _xxxx____x_xxx___xx_xxxx _mousePoint;
        DateTime _dragStartDate, _dragEndDate;
        int _dragMode;
        _xxxx__xxx_x__xx_x__xx_._xx_xxx_xx__x_x__xx_x__x _dragState;
        double _scrollVelocity, _lastDragX, _dragStartOffset, _dragDelta;
        DateTime _visibleStart, _visibleEnd, _loadedStart, _loadedEnd;
        bool _isLoading;
        /// <summary>
        /// Half-open range tested by IsInRange.
        /// </summary>
        DateTime _rangeStart, _rangeEnd;

        public static void InitializeResources() { _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__._x_x__xx____xxx______xxx(); }

        bool AutoFade { get; set; }

        bool NeedsLayout { get; set; }

        public bool ShowCalendarEvents
        {
            get => _showCalendarEvents;
            set
            {
                // Only a real change triggers the follow-up call, so assigning the same value
                // again does nothing.
                if (_showCalendarEvents == value) return;
                _showCalendarEvents = value;
                __xxxxx___x_xx_x_xxxxx_x();
            }
        }

        public TimelineUiHelper UiHelper { get; set; }

        bool _showCalendarEvents = true;
        List<_xxxx__xxx_x__xx_x__xx_._______xxxxxx__x_xx__> _items = new();

        public _xxxx__xxx_x__xx_x__xx_(IGraphicsManager graphicsManager)
        {
            // Drawing goes through the object obtained here, kept for the controller's lifetime;
            // the two properties set below receive one shared value.
            _graphics = graphicsManager.___xx_xxx____xxx___x_x_();
            _xx_x_xx_x___x__xx_xx_x();
            _x_x____xx_x_xx__xxxxx__ = false;
            _graphics._xx____x_x_xx__xxxx__x = _graphics.__xxxx_x_xxx___xxxx_x_x_ = __x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
            NeedsLayout = true;
        }

        /// <summary>
        /// Zoom is reset to 1 and then animated to 150 units per day over 2; with autoFade the
        /// opacity starts at 1 and fades to 0 over the same duration.
        /// </summary>
        public void SetBrain(_xxx_x_xx_xxxx_x_xxxxxx brain, bool autoFade)
        {
            _brain = brain;
            _zoom = 1;
            AnimateZoom(150, 2);
            _opacity = 1;
            AutoFade = autoFade;
            if (AutoFade) AnimateOpacity(0, 2);
        }

        _xx__xxx__xx_xx____xx ViewBounds { get; set; }

        _xx__xxx__xx_xx____xx HeaderBounds { get; set; }

        public float DisplayScale { get; set; }

        /// <summary>
        /// Queries _brain for events between start and end and converts each into the class's own
        /// event record. Events with a SourceId get a source reference even when the thought lookup
        /// returns null.
        /// </summary>
        List<__xxx_x__x_xx___x___xx_x> LoadCalendarEvents(DateTime start, DateTime end)
        {
            var events = new List<__xxx_x__x_xx___x___xx_x>();
            foreach (var calendarEvent in _brain._xx_x_xx____x____x_xx__x(start, end, false).CalendarEvents)
            {
                WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxx_xx_x_x_xxxxxxx___? source = null;
                if (calendarEvent.SourceId.HasValue)
                {
                    var thought = _brain._xxx_x_____x_x__x_x____x(calendarEvent.SourceId.Value).Thought;
                    if (thought != null)
                    {
                        // Events whose linked thought is excluded by welrelio's current flags are
                        // dropped entirely, not just left unlinked.
                        if (thought.ACType == 1 && _brain.__x_xx__xx__x_x_____x_x_) continue;
                        if (thought.ForgottenDateTime != null && !_brain.__x__xx_xx__x__x_xx____) continue;
                    }
                    source = new(calendarEvent.SourceId.Value, calendarEvent.SourceType, WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x.______x_x__xxxx_xx__x__x.__xxxxxx_xxxx___x__xx_x);
                }
                var item = new __xxx_x__x_xx___x___xx_x(calendarEvent.Id, calendarEvent.Summary, calendarEvent.Description, calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, source, calendarEvent.IsAllDay, calendarEvent.Color, calendarEvent.IsDismissed);
                events.Add(item);
            }
            return events;
        }

        /// <summary>
        /// Converts a date to x relative to the current time. In night-compressed mode whole days
        /// count fully, but within the leftover hours the 22:00–06:00 hours weigh 0.375 and the
        /// rest 1.3125, so a full 24 hours still sums to 8*0.375 + 16*1.3125 = 24.
        /// </summary>
        float DateToX(DateTime date)
        {
            var days = (date - CurrentTime).TotalDays;
            if (!_xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x.______x_x__x_xxx_x_x__) return (float)(_originX + (days + ScrollOffset) * _zoom);
            // Truncates toward zero so restHours keeps the sign of days.
            var wholeDays = days > 0 ? (int)Math.Floor(days) : (int)Math.Ceiling(days);
            var restHours = (days - wholeDays) * 24;
            var nowHour = (CurrentTime - CurrentTime.Date).TotalHours;
            var dateHour = (date - date.Date).TotalHours;
            // Moves one hour-of-day forward by 24 so the later moment always has the larger value,
            // letting GetNightHours work on an increasing interval across midnight.
            if (days > 0) { if (nowHour > dateHour) dateHour += 24; }
            else if (dateHour > nowHour) nowHour += 24;
            double nightHours;
            if (days > 0) nightHours = GetNightHours(nowHour, dateHour);
            else nightHours = -GetNightHours(dateHour, nowHour);
            // Example: now 20:00, date tomorrow 02:00: days 0.25, wholeDays 0, restHours 6,
            // dateHour 26, nightHours 4, so adjustedHours = 2*1.3125 + 4*0.375 = 4.125 instead of
            // 6.
            var adjustedHours = (restHours - nightHours) * 1.3125 + nightHours * 0.375;
            return (float)(_originX + (wholeDays + ScrollOffset + adjustedHours / 24) * _zoom);
        }

        /// <summary>
        /// Counts hours falling in the night windows [0,6), [22,30) and [46,…) between fromHour and
        /// toHour, where toHour may exceed 24 to mean the next day. Examples: 20 to 26 yields 4; 23
        /// to 47 yields 7 + 1 = 8.
        /// </summary>
        double GetNightHours(double fromHour, double toHour)
        {
            double hours = 0;
            if (fromHour < 6)
            {
                if (toHour < 6) hours += toHour - fromHour;
                else
                {
                    hours += 6 - fromHour;
                    if (toHour >= 22) hours += toHour - 22;
                }
            }
            else if (fromHour < 22)
            {
                if (toHour >= 22)
                {
                    if (toHour < 30) hours += toHour - 22;
                    else hours += 8;
                }
            }
            else if (toHour < 30) hours += toHour - fromHour;
            else if (toHour < 46) hours += 30 - fromHour;
            else
            {
                hours += 30 - fromHour;
                hours += toHour - 46;
            }
            return hours;
        }

        /// <summary>
        /// Inverts DateToX. The linear inverse is exact; in night-compressed mode it is only a
        /// first guess, walked back by hours while past x, forward by hours until reaching x, then
        /// back by minutes until at or left of x.
        /// </summary>
        DateTime XToDate(float x)
        {
            var days = (x - _originX) / _zoom - ScrollOffset;
            var date = CurrentTime.AddDays(days);
            if (!_xxxx__xxx_x__xx_x__xx_.___x___xxx_x_x_x__xxxx_x.______x_x__x_xxx_x_x__) return date;
            var dateX = DateToX(date);
            while (dateX > x) { date = date.AddHours(-1); dateX = DateToX(date); }
            while (dateX < x) { date = date.AddHours(1); dateX = DateToX(date); }
            while (dateX > x) { date = date.AddMinutes(-1); dateX = DateToX(date); }
            return date;
        }

        /// <summary>
        /// Read afresh on every call, so positions drift as real time passes and two calls in one
        /// frame can differ slightly.
        /// </summary>
        DateTime CurrentTime { get => DateTime.Now; }

        public double Zoom { get => _zoom; }

        public double ScrollOffset
        {
            get => _scrollOffset;
            private set
            {
                if (_scrollOffset == value) return;
                // The limits are computed from the time of the first change and not refreshed
                // afterwards.
                if (_minScrollOffset == 0)
                {
                    _maxScrollOffset = (DateTime.Now - DateTime.MinValue).TotalDays - ScrollMarginDays;
                    _minScrollOffset = -((DateTime.MaxValue - DateTime.Now).TotalDays - ScrollMarginDays);
                }
                _scrollOffset = Math.Min(Math.Max(_minScrollOffset, value), _maxScrollOffset);
            }
        }

        /// <summary>
        /// During a scroll animation this reports the destination rather than the current position.
        /// </summary>
        public double TargetScrollOffset { get => _isScrolling ? _scrollTo : ScrollOffset; }

        /// <summary>
        /// Zoom that fits the given number of days into a ViewBounds measure, e.g. 700 over 7 days
        /// gives 100 per day; AnimateZoom then clamps it.
        /// </summary>
        double DaysToZoom(double days) => ViewBounds._x_xxx_____x__x_xxx___x_ / days;

        public void ZoomToDays(double days, double duration) => AnimateZoom(DaysToZoom(days), duration);

        public void AnimateZoom(double zoom, double duration)
        {
            // Targets are clamped to 0.5–4000 units per day, and the animation starts from
            // whatever _zoom currently holds.
            zoom = Math.Min(Math.Max(zoom, 0.5), 4000);
            _zoomFrom = _zoom;
            _zoomTo = zoom;
            _zoomDuration = duration;
            _zoomStartTime = DateTime.UtcNow;
            _isZooming = true;
        }

        public void ScrollTo(DateTime date, double duration)
        {
            // A date three days ago gives an offset of 3, which brings that date to _originX.
            double offset = (DateTime.Now - date).TotalDays;
            ScrollTo(offset, duration);
        }

        public void ScrollTo(double offset, double duration)
        {
            _scrollVelocity = 0;
            if (!_isScrolling)
            {
                _scrollFrom = ScrollOffset;
                _scrollTo = offset;
                _scrollDuration = duration;
                _scrollStartTime = DateTime.UtcNow;
                _isScrolling = true;
            }
            else
            {
                // Retargeting a running scroll keeps its start point and start time and stretches
                // the duration so that duration seconds remain from now; e.g. 0.3 s in with
                // duration 0.5 gives 0.8 in total.
                _scrollTo = offset;
                var elapsed = (DateTime.UtcNow - _scrollStartTime).TotalSeconds;
                _scrollDuration = elapsed + duration;
            }
        }

        /// <summary>
        /// DrawHighlight does nothing until _isHighlighting is set here, and takes its alpha from
        /// _highlightOpacity.
        /// </summary>
        public void Highlight(DateTime start, DateTime end, double duration)
        {
            _highlightStart = start;
            _highlightEnd = end;
            _highlightDuration = duration;
            _isHighlighting = true;
            _highlightStartTime = DateTime.UtcNow;
        }

        public bool IsInRange(DateTime date) => date >= _rangeStart && date < _rangeEnd;

        public void AnimateOpacity(double opacity, double duration)
        {
            _opacityFrom = _opacity;
            _opacityTo = opacity;
            _opacityDuration = duration;
            _opacityStartTime = DateTime.UtcNow;
            _isFading = true;
        }

        string EncodedLabel
        {
            get
            {
                // Null on macOS; elsewhere produced by Decode from fixed inputs.
                if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS) return null;
                return Decode("ÚÐÀÑÛ", "öê\u00818ø_¥¢");
            }
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, truncated to a char, so the key
        /// needs at least four characters. Each text character is XORed with (seed + 7*i) % 255, as
        /// % binds before ^. Applying it twice with the same key returns the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new(chars);
        }

        /// <summary>
        /// Coarser steps as zoom drops: pixelsPerHour is _zoom/24, e.g. zoom 960 gives 40 and
        /// 15-minute steps; below 1.5 (zoom under 36) it snaps to whole days.
        /// </summary>
        public int SnapMinutes
        {
            get
            {
                var pixelsPerHour = _zoom / 24;
                if (pixelsPerHour > 60) return 5;
                if (pixelsPerHour > 30) return 15;
                if (pixelsPerHour > 15) return 30;
                if (pixelsPerHour >= 1.5) return 60;
                return 1440;
            }
        }

        DateTime Snap(DateTime date) => Snap(date, SnapMinutes);

        /// <summary>
        /// Rounds the time of day to the nearest multiple of minutes counted from midnight, which
        /// can land on the next midnight. Math.Round rounds halves to even: with 1440, exactly
        /// 12:00 gives 0.5, rounds to 0 and stays on the same midnight, while 12:01 goes to the
        /// next.
        /// </summary>
        DateTime Snap(DateTime date, int minutes)
        {
            var day = date.Date;
            var timeOfDay = date - day;
            var steps = (int)Math.Round(timeOfDay.TotalMinutes / minutes);
            day = day.AddMinutes(steps * minutes);
            return day;
        }

        /// <summary>
        /// Draws vertical lines at the highlight's start and end across the combined vertical
        /// extent of ViewBounds and HeaderBounds, then fills the span between them. Line alpha is
        /// _highlightOpacity scaled to 0–255 and the fill uses a tenth of it, e.g. 0.8 gives 204
        /// and 20.
        /// </summary>
        void DrawHighlight()
        {
            if (!_isHighlighting) return;
            float startX = DateToX(_highlightStart), endX = DateToX(_highlightEnd);
            // Set to 1 for the two lines and back to 0 before the fill.
            _graphics._xx_xxx_x__x_xxxxx__x_ = 1;
            _graphics._____x__xx_xx__xxx = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx((int)(_highlightOpacity * 255), _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__.___xxx_xx_xxx__xx_xxxx);
            _graphics._x_x_xx____x__x__xx____x = __x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
            var top = Math.Min(ViewBounds.___xx__xxxx______xxx____, HeaderBounds.___xx__xxxx______xxx____);
            var bottom = Math.Max(ViewBounds._xx_xxx____x_x___x_xxxx_, HeaderBounds._xx_xxx____x_x___x_xxxx_);
            _graphics._____x_x_xx_xx__xx__x_x_(__xx_xxx_xx_xx_x__x__xx_.__x_x_x_xx_x_x_xxxx_____.___xxx___x__x_x_x_xxx__().____x_xx_x_x__x____x_xx_(startX, top)._x_x_x_x_xxx_xx__x_xxxx_(startX, bottom).__xx_xx__xx_x_x_x_x__x_())._xxx__xx_xxxxxxx_xxx__(1007);
            _graphics._____x_x_xx_xx__xx__x_x_(__xx_xxx_xx_xx_x__x__xx_.__x_x_x_xx_x_x_xxxx_____.___xxx___x__x_x_x_xxx__().____x_xx_x_x__x____x_xx_(endX, top)._x_x_x_x_xxx_xx__x_xxxx_(endX, bottom).__xx_xx__xx_x_x_x_x__x_())._xxx__xx_xxxxxxx_xxx__(1007);
            _graphics._x_x_xx____x__x__xx____x = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx((int)(_highlightOpacity * 255 * .1), _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__.___xxx_xx_xxx__xx_xxxx);
            _graphics._xx_xxx_x__x_xxxxx__x_ = 0;
            _graphics.__x__x___x_x_xxx_xx_xx(new _xx__xxx__xx_xx____xx(startX, top, endX - startX, bottom - top), 0, 0)._xxx__xx_xxxxxxx_xxx__(1005);
        }
    }
}
