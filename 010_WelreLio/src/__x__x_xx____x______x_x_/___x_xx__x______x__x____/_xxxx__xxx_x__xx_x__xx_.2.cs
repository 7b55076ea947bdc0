/*
 * Draws a current-time marker on a timeline: a vertical line at the present moment with a date
 * label and, for short spans, a time label. When a target value is set, it also draws a connector
 * to a target time with that time and the distance to it. It also rebuilds one volume per event in
 * a range, sorted by start, and lets each volume lay itself out and draw in the given bounds.
 * Static helpers turn a TimeSpan into joined day, hour and minute parts, and a start and end into
 * single-date, same-day or multi-day range text. A pending event can be created or cleared, and
 * each change calls _xx_x_xx_x___x__xx_xx_x.
 */
namespace WelreLio.__x__x_xx____x______x_x_.___x_xx__x______x__x____
{
    using CoreFx.System.Drawing;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio;
    using WelreLio.__xx____x____xxxx_____xx;
    using WelreLio._xx__xx__x_x_x___x__xxx_;

    public partial class _xxxx__xxx_x__xx_x__xx_ : IStageController
    {
        /// <summary>
        /// Every encoded literal in this class, except the range separators in
        /// ____xx__x____x_xxxx_x__, goes through this call, which hands the text and key to
        /// EncodedStringTable.Decode.
        /// </summary>
        private static string __x____xxxxxxxx_xx_____x(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        #region Private methods

        /// <summary>
        /// Returns a string of the same length in which each character is XOR-ed with a mask built
        /// from the key and the character's position. Running it again with the same key restores
        /// the input, because XOR with the same mask undoes itself.
        /// </summary>
        private static string ____x___x___xxx_xx__x__(string encoded, string key)
        {
            // The key needs at least four characters, or indexing throws IndexOutOfRangeException.
            // The four values are added as ints and the cast keeps the sum modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] characters = encoded.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                // The mask grows by 7 per position and wraps modulo 255, so it stays in 0..254.
                // For example, a seed of 300 at index 2 gives (300 + 14) % 255 = 59.
                characters[index] = (char)(characters[index] ^ ((seed + (index * 7)) % 255));
            }
            return new string(characters);
        }

        /// <summary>
        /// Draws the marker with paint settings applied in order: first the labels, then padded
        /// backgrounds tagged 1005, then lines tagged 1007. Each fill or stroke uses whatever
        /// width, style and color were set on the shared painter just before it.
        /// </summary>
        private void _x__xx_x_xx_x___x____x__()
        {
            // When this flag is off, nothing is drawn.
            if (!_x_x____xx_x_xx__xxxxx__)
            {
                return;
            }
            // The marker starts at the smaller of the two objects' _x__xx_xxxxx_xx___x_x__x
            // values, so it begins at whichever area starts first.
            float top = System.Math.Min(_x________xx_x_x_____x._x__xx_xxxxx_xx___x_x__x, ____xxx_xxx__xx__x___x_x._x__xx_xxxxx_xx___x_x__x);
            // The x position of the stored current time. It is reused as the anchor for the labels
            // and the lines.
            float nowX = _x____xx__x__x___x___(__x__xx_x______x__xx__x);
            _xx_____xxx__xxx___x__xx._x_x_xx____x__x__xx____x = _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__._x___x_x_x_x_xx____xx_x_;
            // The date label is anchored 2 units left of the marker. Its flags 1, -1 differ from
            // the duration label's -1, -1, and it uses a font size of 10.799999.
            _xxxx__xxx_x__xx_x__xx_.__x_xx_xx_x_x__xx_xxx__ dateLabel = _xx___x_xxx_x__xxx_xx__x(
                __x__xx_x______x__xx__x.ToString(__x____xxxxxxxx_xx_____x(string.Empty, "\u008BG'\u009A8r;\u00AD£N?")),
                nowX - 2f, top, 1, -1, 10.799999f, _xxxx__xxx_x__xx_x__xx_._x__x___xx_x_xx___xxxxxx._x__xxx_xx__xxx__xxxxx__, null, false, true, 0f, null);
            _xxxx__xxx_x__xx_x__xx_.__x_xx_xx_x_x__xx_xxx__ timeLabel = null;
            _xxxx__xxx_x__xx_x__xx_.__x_xx_xx_x_x__xx_xxx__ durationLabel = null;
            // The time label is only made when this value is below 1440 (24 * 60). It is placed
            // directly under the date label, offset by the date label's height.
            if (_x_xxx_____x____x_xx_xxx < 24 * 60)
            {
                timeLabel = _xx___x_xxx_x__xxx_xx__x(
                    __x__xx_x______x__xx__x.ToString(__x____xxxxxxxx_xx_____x(string.Empty, "㔶＾μ㌲ê")),
                    nowX - 2f, top + dateLabel._xxxxxxxx__xxxxxxx__x__x._x___x_xx_x_xx____x__xx_, 1, -1, 10.799999f, _xxxx__xxx_x__xx_x__xx_._x__x___xx_x_xx___xxxxxx._x__xxx_xx__xxx__xxxxx__, null, false, true, 0f, null);
            }
            float bottom = dateLabel.__x_xxxx_xx__xxxxxxx__x._xx_xxx____x_x___x_xxxx_;
            // Each background is the label's bounds grown by 2 units on each side: shifting the
            // left edge by -2 and adding 4 to the width keeps the right edge 2 units out as well.
            CoreFx.System.Drawing._xx__xxx__xx_xx____xx labelBounds = dateLabel.__x_xxxx_xx__xxxxxxx__x;
            labelBounds._x_x__x__x___x___x_xx -= 2f;
            labelBounds._x_xxx_____x__x_xxx___x_ += 4f;
            _xx_____xxx__xxx___x__xx._xx_xxx_x__x_xxxxx__x_ = 0f;
            _xx_____xxx__xxx___x__xx._x_x_xx____x__x__xx____x = _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__._xxxxx_x____xxxx_xx_xx__;
            // Fill width is set to 0 before the fills. Width 1 is restored before the lines are
            // stroked.
            _xx_____xxx__xxx___x__xx.__x__x___x_x_xxx_xx_xx(labelBounds, 0f, 0f)._xxx__xx_xxxxxxx_xxx__(1005);

            if (timeLabel != null)
            {
                bottom = timeLabel.__x_xxxx_xx__xxxxxxx__x._xx_xxx____x_x___x_xxxx_;
                CoreFx.System.Drawing._xx__xxx__xx_xx____xx timeBounds = timeLabel.__x_xxxx_xx__xxxxxxx__x;
                timeBounds._x_x__x__x___x___x_xx -= 2f;
                timeBounds._x_xxx_____x__x_xxx___x_ += 4f;
                _xx_____xxx__xxx___x__xx.__x__x___x_x_xxx_xx_xx(timeBounds, 0f, 0f)._xxx__xx_xxxxxxx_xxx__(1005);
            }

            _xx_____xxx__xxx___x__xx._xx_xxx_x__x_xxxxx__x_ = 1f;
            _xx_____xxx__xxx___x__xx._____x__xx_xx__xxx = _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__.___xxx_xx_xxx__xx_xxxx;
            _xx_____xxx__xxx___x__xx._x_x_xx____x__x__xx____x = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
            // With no target, the line runs to the larger of the two areas' bottoms. With a
            // target, it stops 10.799999 units (the label font size) below the last label, and the
            // connector continues from there.
            if (!_xx_xxx_____x__xxxx___xx.HasValue)
            {
                bottom = System.Math.Max(_x________xx_x_x_____x._xx_xxx____x_x___x_xxxx_, ____xxx_xxx__xx__x___x_x._xx_xxx____x_x___x_xxxx_);
            }
            else
            {
                bottom += 10.799999f;
            }
            // The vertical marker line runs from top to bottom at nowX and is tagged 1007.
            _xx_____xxx__xxx___x__xx
                ._____x_x_xx_xx__xx__x_x_(WelreLio.__xx____x____xxxx_____xx.__xx_xxx_xx_xx_x__x__xx_.__x_x_x_xx_x_x_xxxx_____.___xxx___x__x_x_x_xxx__()
                    .____x_xx_x_x__x____x_xx_(nowX, top)
                    ._x_x_x_x_xxx_xx__x_xxxx_(nowX, bottom)
                    .__xx_xx__xx_x_x_x_x__x_())
                ._xxx__xx_xxxxxxx_xxx__(1007);

            // Target section: the target's _x_xxxxx__xx__x_xx__xx_ value is converted to a
            // DateTime through two helpers and then mapped to an x position the same way as the
            // current time.
            if (_xx_xxx_____x__xxxx___xx.HasValue)
            {
                System.DateTime targetTime = ___xxx__xx_xx_xxx___x__x(_xxxx______xxx___xx_x(_xx_xxx_____x__xxxx___xx.Value._x_xxxxx__xx__x_xx__xx_));
                float targetX = _x____xx__x__x___x___(targetTime);
                // The connector starts where the marker line ended and reaches down to the larger
                // area bottom.
                top = bottom;
                bottom = System.Math.Max(_x________xx_x_x_____x._xx_xxx____x_x___x_xxxx_, ____xxx_xxx__xx__x___x_x._xx_xxx____x_x___x_xxxx_);
                _xx_____xxx__xxx___x__xx._xx_xxx_x__x_xxxxx__x_ = 1f;
                _xx_____xxx__xxx___x__xx._____x__xx_xx__xxx = _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__.___xxx_xx_xxx__xx_xxxx;
                // The path goes from (nowX, top) across to (targetX, top) and down to (targetX,
                // bottom). The final call with (nowX, top) uses the same method that opened the
                // path.
                _xx_____xxx__xxx___x__xx
                    ._____x_x_xx_xx__xx__x_x_(WelreLio.__xx____x____xxxx_____xx.__xx_xxx_xx_xx_x__x__xx_.__x_x_x_xx_x_x_xxxx_____.___xxx___x__x_x_x_xxx__()
                        .____x_xx_x_x__x____x_xx_(nowX, top)
                        ._x_x_x_x_xxx_xx__x_xxxx_(targetX, top)
                        ._x_x_x_x_xxx_xx__x_xxxx_(targetX, bottom)
                        .____x_xx_x_x__x____x_xx_(nowX, top)
                        .__xx_xx__xx_x_x_x_x__x_())
                    ._xxx__xx_xxxxxxx_xxx__(1007);
                // Target labels start 2 units below the connector's horizontal segment.
                top += 2f;
                _xx_____xxx__xxx___x__xx._x_x_xx____x__x__xx____x = _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__._x___x_x_x_x_xx____xx_x_;
                dateLabel = null;
                // When the target equals the current time, no date or duration label is made, and
                // timeLabel still holds the label made for the current time.
                if (targetTime != __x__xx_x______x__xx__x)
                {
                    float dateLabelHeight = 0f;
                    // The date is repeated only when the target falls on another calendar day.
                    // Otherwise dateLabelHeight stays 0 and the time label takes the top slot.
                    if (targetTime.Date != __x__xx_x______x__xx__x.Date)
                    {
                        dateLabel = _xx___x_xxx_x__xxx_xx__x(
                            targetTime.ToString(__x____xxxxxxxx_xx_____x(string.Empty, string.Empty)),
                            targetX - 2f, top, 1, -1, 10.799999f, _xxxx__xxx_x__xx_x__xx_._x__x___xx_x_xx___xxxxxx._x__xxx_xx__xxx__xxxxx__, null, false, true, 0f, null);
                        dateLabelHeight = dateLabel._xxxxxxxx__xxxxxxx__x__x._x___x_xx_x_xx____x__xx_;
                    }
                    // The difference is made non-negative, because the formatter adds nothing for
                    // negative components. A target 90 minutes in the past becomes +90 minutes,
                    // which gives hour and minute parts.
                    System.TimeSpan difference = targetTime - __x__xx_x______x__xx__x;
                    if (difference.TotalSeconds < 0d)
                    {
                        difference = System.TimeSpan.FromSeconds(-difference.TotalSeconds);
                    }
                    string durationText = _x_xxx_xxxxx_xxx_xxxx__x(difference);
                    // The duration sits 2 units right of targetX with flags -1, -1, on the
                    // opposite side from the date and time labels, which sit 2 units to the left.
                    durationLabel = _xx___x_xxx_x__xxx_xx__x(
                        durationText,
                        targetX + 2f, top, -1, -1, 10.799999f, _xxxx__xxx_x__xx_x__xx_._x__x___xx_x_xx___xxxxxx._x__xxx_xx__xxx__xxxxx__, null, false, true, 0f, null);
                    timeLabel = null;
                    // Uses the same below-1440 rule as the current-time label.
                    if (_x_xxx_____x____x_xx_xxx < 24 * 60)
                    {
                        timeLabel = _xx___x_xxx_x__xxx_xx__x(
                            targetTime.ToString(__x____xxxxxxxx_xx_____x("ÆÝ\u0086®§ñ¬«", string.Empty)),
                            targetX - 2f, top + dateLabelHeight, 1, -1, 10.799999f, _xxxx__xxx_x__xx_x__xx_._x__x___xx_x_xx___xxxxxx._x__xxx_xx__xxx__xxxxx__, null, false, true, 0f, null);
                    }
                }
                // Backgrounds are drawn only for the labels that exist, each padded by 2 units on
                // both sides and tagged 1005.
                _xx_____xxx__xxx___x__xx._xx_xxx_x__x_xxxxx__x_ = 0f;
                _xx_____xxx__xxx___x__xx._x_x_xx____x__x__xx____x = _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__._xxxxx_x____xxxx_xx_xx__;
                if (dateLabel != null)
                {
                    labelBounds = dateLabel.__x_xxxx_xx__xxxxxxx__x;
                    labelBounds._x_x__x__x___x___x_xx -= 2f;
                    labelBounds._x_xxx_____x__x_xxx___x_ += 4f;
                    _xx_____xxx__xxx___x__xx.__x__x___x_x_xxx_xx_xx(labelBounds, 0f, 0f)._xxx__xx_xxxxxxx_xxx__(1005);
                }
                if (timeLabel != null)
                {
                    CoreFx.System.Drawing._xx__xxx__xx_xx____xx timeBounds = timeLabel.__x_xxxx_xx__xxxxxxx__x;
                    timeBounds._x_x__x__x___x___x_xx -= 2f;
                    timeBounds._x_xxx_____x__x_xxx___x_ += 4f;
                    _xx_____xxx__xxx___x__xx.__x__x___x_x_xxx_xx_xx(timeBounds, 0f, 0f)._xxx__xx_xxxxxxx_xxx__(1005);
                }
                if (durationLabel != null)
                {
                    CoreFx.System.Drawing._xx__xxx__xx_xx____xx durationBounds = durationLabel.__x_xxxx_xx__xxxxxxx__x;
                    durationBounds._x_x__x__x___x___x_xx -= 2f;
                    durationBounds._x_xxx_____x__x_xxx___x_ += 4f;
                    _xx_____xxx__xxx___x__xx.__x__x___x_x_xxx_xx_xx(durationBounds, 0f, 0f)._xxx__xx_xxxxxxx_xxx__(1005);
                }
            }
        }

        /// <summary>
        /// Fills the whole bounds with one color at stroke width 0, then draws a 0.5-wide line
        /// across the top edge. Both draws are tagged 0.
        /// </summary>
        private void _x_____xxx__xxxx_xx__x__(CoreFx.System.Drawing._xx__xxx__xx_xx____xx bounds)
        {
            _xx_____xxx__xxx___x__xx._xx_xxx_x__x_xxxxx__x_ = 0f;
            _xx_____xxx__xxx___x__xx._x_x_xx____x__x__xx____x = _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__._______x__x___x_xxxx___;
            _xx_____xxx__xxx___x__xx.__x__x___x_x_xxx_xx_xx(bounds, 0f, 0f)._xxx__xx_xxxxxxx_xxx__(0);

            _xx_____xxx__xxx___x__xx._xx_xxx_x__x_xxxxx__x_ = 0.5f;
            _xx_____xxx__xxx___x__xx._____x__xx_xx__xxx = _xxxx__xxx_x__xx_x__xx_.___xxx_x_xx___xxx__x_x__.__x__xxx__x__x_xx___x_x;
            // The line spans the full width from the left edge. It is moved 0.5 below the top edge
            // so that it stays inside the filled area.
            _xx_____xxx__xxx___x__xx
                ._____x_x_xx_xx__xx__x_x_(WelreLio.__xx____x____xxxx_____xx.__xx_xxx_xx_xx_x__x__xx_.__x_x_x_xx_x_x_xxxx_____.___xxx___x__x_x_x_xxx__()
                    .____x_xx_x_x__x____x_xx_(
                        bounds._x_x__x__x___x___x_xx,
                        bounds._x__xx_xxxxx_xx___x_x__x + 0.5f)
                    ._x_x_x_x_xxx_xx__x_xxxx_(
                        bounds._x_x__x__x___x___x_xx + bounds._x_xxx_____x__x_xxx___x_,
                        bounds._x__xx_xxxxx_xx___x_x__x + 0.5f)
                    .__xx_xx__xx_x_x_x_x__x_())
                ._xxx__xx_xxxxxxx_xxx__(0);
        }

        /// <summary>
        /// Lets every volume built by ___x__x____x__x_xx_xx draw itself in the same bounds, in list
        /// order, which is sorted by event start.
        /// </summary>
        private void __xx____xx_xxx_xxx_x__xx(CoreFx.System.Drawing._xx__xxx__xx_xx____xx bounds)
        {
            foreach (_xxxx__xxx_x__xx_x__xx_._______xxxxxx__x_xx__ volume in _xx_xxxxxx__x_x__x_xxxx_)
            {
                volume.__x___x________x_____x_x(bounds);
            }
        }

        /// <summary>
        /// Returns the midpoint of the two coordinates of the volume showing the given event, or
        /// null when no volume matches. For example, 100 and 140 give 120.
        /// </summary>
        public System.Nullable<float> __xx_x_xxxx__xxx__xx__(System.Guid eventId)
        {
            // SingleOrDefault throws InvalidOperationException if two volumes carry the same event
            // id. The list is empty, so the result is null, when ___x__x____x__x_xx_xx skipped
            // building.
            _______xxxxxx__x_xx__ volume = _xx_xxxxxx__x_x__x_xxxx_.SingleOrDefault(item => item._xxxx_x_____x_xxxx____xx._xx_x___xxx__x__xxxxx__x == eventId);
            if (volume == null)
            {
                return default(System.Nullable<float>);
            }

            return ((volume._x_xx_xx__xxxxx__x___x___ + volume.___x___xx___xx__x_x___x_) / (float)2);
        }

        #endregion Private methods

        #region Public properties

        /// <summary>
        /// This property and the public method below return the same painter field that the drawing
        /// methods use.
        /// </summary>
        internal WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx _xxx__x___xx___x__x_x_
        {
            get { return _xx_____xxx__xxx___x__xx; }
        }

        public WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx __x_xxxx______x_xx_xxx_x()
        {
            return _xx_____xxx__xxx___x__xx;
        }

        /// <summary>
        /// Prefers __xx_xxx_xx_xx___xx___x and falls back to _xxx_xxxx_x__x__xx_ when the first has
        /// no value.
        /// </summary>
        public System.Nullable<System.Guid> _x_x__xx____xx_xxxxx_x_x
        {
            get
            {
                if (!__xx_xxx_xx_xx___xx___x.HasValue)
                {
                    return _xxx_xxxx_x__x__xx_;
                }

                return __xx_xxx_xx_xx___xx___x;
            }
        }

        /// <summary>
        /// Extends the fallback chain: the first field, then the second, then
        /// _xxx___x__x_xxxxxxxx_xx_. The result is null only when all three are empty.
        /// </summary>
        public System.Nullable<System.Guid> _x___________xx______x_
        {
            get
            {
                if (!_x_x__xx____xx_xxxxx_x_x.HasValue)
                {
                    return _xxx___x__x_xxxxxxxx_xx_;
                }

                return _x_x__xx____xx_xxxxx_x_x;
            }
        }

        /// <summary>
        /// Only this class can set the value. It is the last fallback of _x___________xx______x_.
        /// </summary>
        public System.Nullable<System.Guid> _xxx___x__x_xxxxxxxx_xx_ { get; private set; }
        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Builds up to three parts (days, hours, minutes), each with one fixed text for the value
        /// 1 and a number-plus-text form otherwise, and joins them with a decoded separator.
        /// Seconds are ignored, so a span under one minute, or a negative span, returns an empty
        /// string.
        /// </summary>
        public static string _x_xxx_xxxxx_xxx_xxxx__x(System.TimeSpan duration)
        {
            List<string> parts = new List<string>();
            // Days is the whole-day count, so 1 day 3 hours 0 minutes yields a singular day part
            // and a plural hour part, and no minute part.
            if (duration.Days >= 1)
            {
                if (duration.Days == 1)
                {
                    parts.Add(__x____xxxxxxxx_xx_____x("\u009C\u0094", "ö-Ï¹°\u0014»ù*|") + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(__x____xxxxxxxx_xx_____x("AuNO]QQ#c\u0010:\u001B", "P%,s¸}bµj\u009E¡\u001C"), 0, false));
                }
                else
                {
                    parts.Add(duration.Days.ToString(__x____xxxxxxxx_xx_____x("9N", "Ëc~É\u0007Û")) + __x____xxxxxxxx_xx_____x("û", string.Empty) + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(__x____xxxxxxxx_xx_____x("Pb\u007F|LN@P\u0012\u0007+(+", "\t\u0003\u0017àáïï"), 0, false));
                }
            }
            if (duration.Hours > 0)
            {
                if (duration.Hours == 1)
                {
                    parts.Add(__x____xxxxxxxx_xx_____x("3)", string.Empty) + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(__x____xxxxxxxx_xx_____x(string.Empty, "m\u0004\u0002VU"), 0, false));
                }
                else
                {
                    parts.Add(duration.Hours.ToString(__x____xxxxxxxx_xx_____x("²4", string.Empty)) + __x____xxxxxxxx_xx_____x(",", "t\u007F¾Y") + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(__x____xxxxxxxx_xx_____x("òÄÙÞ®\u00A0¾²ð\u00AD\u0083\u0086\u0088q", string.Empty), 0, false));
                }
            }
            if (duration.Minutes > 0)
            {
                if (duration.Minutes == 1)
                {
                    parts.Add(__x____xxxxxxxx_xx_____x("N¦", string.Empty) + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(__x____xxxxxxxx_xx_____x(string.Empty, string.Empty), 0, false));
                }
                else
                {
                    parts.Add(duration.Minutes.ToString(__x____xxxxxxxx_xx_____x("P\u0015", string.Empty)) + __x____xxxxxxxx_xx_____x("ô", "è\n'ºülhíý") + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(__x____xxxxxxxx_xx_____x(string.Empty, "O&©¹\u001Dâ£\rÙ\u009F?"), 0, false));
                }
            }
            // With only one part, string.Join returns that part without any separator.
            return string.Join(__x____xxxxxxxx_xx_____x("¢µ", "\u009CëEÀ/\u009B"), parts);
        }

        /// <summary>
        /// Formats an event's time range. All-day events treat end as exclusive and show a single
        /// date or a first-to-last-day range. Timed events on one calendar day show the full start
        /// followed by a shorter end. Timed events across several days show both ends in full. The
        /// compact flag switches every piece to the _xx___x__x__x_x_x__xx_xx formatter, which
        /// ignores longFormat.
        /// </summary>
        public static string ____xx__x____x_xxxx_x__(System.DateTime start, System.DateTime end, bool isAllDay, bool longFormat = true, bool showYear = false, bool compact = false)
        {
            if (isAllDay)
            {
                System.TimeSpan span = end - start;
                // The check needs exactly 24 hours. A 25-hour all-day span, for example, takes the
                // range branch instead.
                if (span.TotalDays == 1d)
                {
                    if (compact)
                    {
                        return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._xx___x__x__x_x_x__xx_xx(start, true, showYear, false, false);
                    }
                    return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx.___x_x__xx__xxxxxx_xx__(start, longFormat, true, showYear, false, false);
                }
                // End is exclusive here: a start at midnight of day 3 and an end at midnight of
                // day 6 give a last day of 5. The year is added to the last day only when showYear
                // is set and the two years differ.
                System.DateTime lastDay = end - System.TimeSpan.FromDays(1d);
                if (compact)
                {
                    return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._xx___x__x__x_x_x__xx_xx(start, true, showYear, false, false)
                        + ____x___x___xxx_xx__x__("Ù‒(", "w\u009FúçM\u000FO(ê")
                        + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._xx___x__x__x_x_x__xx_xx(lastDay, true, showYear && start.Year != lastDay.Year, false, false);
                }
                return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx.___x_x__xx__xxxxxx_xx__(start, longFormat, true, showYear, false, false)
                    + ____x___x___xxx_xx__x__("y\u2073G", "Ï\u0097\u0010áÒHµ@©¸")
                    + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx.___x_x__xx__xxxxxx_xx__(lastDay, longFormat, true, showYear && start.Year != lastDay.Year, false, false);
            }
            // Year plus DayOfYear is the same as comparing calendar dates, so two times on one day
            // take this branch whatever their hours.
            if (start.Year == end.Year && start.DayOfYear == end.DayOfYear)
            {
                if (compact)
                {
                    return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._xx___x__x__x_x_x__xx_xx(start, true, showYear, true, false)
                        + ____x___x___xxx_xx__x__("z\u2072H", "º\u008D\u000C\u0006æ½\u0019jK!ËVÒ0")
                        + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._xx___x__x__x_x_x__xx_xx(end, false, false, true, false);
                }
                // The end is always formatted with the compact formatter, with its second and
                // third flags false, even when compact is off.
                return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx.___x_x__xx__xxxxxx_xx__(start, longFormat, true, showYear, true, false)
                    + ____x___x___xxx_xx__x__("\u0004‸\u0012", "Ù¿?K2þæ\u0015¬ttj")
                    + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._xx___x__x__x_x_x__xx_xx(end, false, false, true, false);
            }
            // For multi-day timed ranges, the year on the end is shown only when showYear is set
            // and the years differ.
            if (compact)
            {
                return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._xx___x__x__x_x_x__xx_xx(start, true, showYear, true, false)
                    + ____x___x___xxx_xx__x__("\u008B₡\u0099", "92\u009C£eÊË~Öé\u008Ed")
                    + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._xx___x__x__x_x_x__xx_xx(end, true, showYear && start.Year != end.Year, true, false);
            }
            return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx.___x_x__xx__xxxxxx_xx__(start, longFormat, true, showYear, true, false)
                + ____x___x___xxx_xx__x__("ô\u20C8Â", "!ß!²r«¾N\u009D=Êðî|ç")
                + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx.___x_x__xx__xxxxxx_xx__(end, longFormat, true, showYear && start.Year != end.Year, true, false);
        }

        /// <summary>
        /// Replaces any pending event with a new one that has a fresh Guid, then calls
        /// _xx_x_xx_x___x__xx_xx_x and returns the new id. The id is always new, so two calls with
        /// equal arguments give different ids.
        /// </summary>
        public System.Guid _x_x__x_xxx_xxxx_xx__x__(string title, string description, System.DateTime start, System.DateTime end, bool isAllDay)
        {
            __xx_x__x__x___xxx_xx__ = new _xxxx__xxx_x__xx_x__xx_.__xxx_x__x_xx___x___xx_x(System.Guid.NewGuid(), title, description, start, end, null, isAllDay, default(System.Nullable<WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_>), false);
            _xx_x_xx_x___x__xx_xx_x();
            return __xx_x__x__x___xxx_xx__._xx_x___xxx__x__xxxxx__x;
        }

        /// <summary>
        /// After this call the three accessors below throw NullReferenceException until a new
        /// pending event is created.
        /// </summary>
        public void __x_xx_x__x_x_xxxx_x_x_()
        {
            __xx_x__x__x___xxx_xx__ = null;
            _xx_x_xx_x___x__xx_xx_x();
        }

        /// <summary>
        /// Reads the pending event directly, so _x_x__x_xxx_xxxx_xx__x__ must have been called
        /// first.
        /// </summary>
        public System.DateTime ___x__xxx_x__xxx_x___xxx()
        {
            return __xx_x__x__x___xxx_xx__._x_x__xxxx_xx_x____xx_x;
        }

        public System.DateTime __x_xx__x_x_x_xxxxx_____()
        {
            return __xx_x__x__x___xxx_xx__._x_xx_xx__x__x_xx__x_xxx;
        }

        public bool __xx__x__xxx___x_____xx_()
        {
            return __xx_x__x__x___xxx_xx__.___x_xx_____xx__x_xxxx_;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Rebuilds the volume list for a time range. The list is cleared first and stays empty
        /// unless the value checked below is above 2.5, and then drawing and position lookups find
        /// nothing.
        /// </summary>
        private void ___x__x____x__x_xx_xx(System.DateTime from, System.DateTime to, CoreFx.System.Drawing._xx__xxx__xx_xx____xx bounds)
        {
            _xx_xxxxxx__x_x__x_xxxx_.Clear();
            if (___xxxx_____xx___x____x > (double)2.5)
            {
                // Both range ends are converted to UTC before the events are fetched.
                List<__xxx_x__x_xx___x___xx_x> events = _xx_____xxx_____x_xx_x__(from.ToUniversalTime(), to.ToUniversalTime());
                // When a moved-event id is set, that event is shifted by _x__x_x____x____xx_ on
                // both start and end, which keeps its length. SingleOrDefault throws if the id
                // occurs twice.
                __xxx_x__x_xx___x___xx_x movedEvent = __xxxxxx__xxxxxxx_xx_xx != null ? events.SingleOrDefault(item => item._xx_x___xxx__x__xxxxx__x == __xxxxxx__xxxxxxx_xx_xx.Value) : null;
                if (movedEvent != null)
                {
                    movedEvent._x_x__xxxx_xx_x____xx_x += _x__x_x____x____xx_;
                    movedEvent._x_xx_xx__x__x_xx__x_xxx += _x__x_x____x____xx_;
                }

                // The pending event is appended after the fetched ones. OrderBy is stable, so on
                // an equal start it follows them.
                if (__xx_x__x__x___xxx_xx__ != null)
                {
                    events.Add(__xx_x__x__x___xxx_xx__);
                }

                IOrderedEnumerable<__xxx_x__x_xx___x___xx_x> orderedEvents = events.OrderBy(item => item._x_x__xxxx_xx_x____xx_x);

                int index = 0;
                foreach (__xxx_x__x_xx___x___xx_x calendarEvent in orderedEvents)
                {
                    // Each volume gets its position in start order, then lays itself out in the
                    // bounds. Index 0 is the earliest start.
                    _______xxxxxx__x_xx__ volume = new _______xxxxxx__x_xx__(calendarEvent, this);
                    _xx_xxxxxx__x_x__x_xxxx_.Add(volume);
                    volume._xx__x_x_xxx_x_x____xx__ = index;
                    volume.___xxxxx_x_x__xxx__x_xxx(bounds);

                    index += 1;
                }
            }
        }
        #endregion Private methods
    }
}
