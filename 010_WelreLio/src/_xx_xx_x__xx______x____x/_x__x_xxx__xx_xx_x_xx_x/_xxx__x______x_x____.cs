/*
 * Draws a marker on the stage at a start time: a date label, an optional time label, a vertical
 * line and, when a second value is set, a path to an end position with its own date, time and
 * elapsed-span labels. The file also formats spans and date ranges as text, creates and clears a
 * pending item, and rebuilds one row per item in a range. Drawing goes through the single shared
 * object ___x__xx_x_xxxxxxx___x__, whose properties are reassigned before each fill or path call.
 * Creating or clearing the pending item, and setting _xxx_xxx_xx_xx_xx_____x_, all call
 * _x__xx_____x_x_xxxxx_xx_(). The range loader adds the pending item to the rows it builds, and
 * the per-row method and the midpoint lookup only see the rows from the latest rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using WelreLio.__xxxxx___xx____x__xx__;

namespace WelreLio._xx_xx_x__xx______x____x._x__x_xxx__xx_xx_x_xx_x
{
    public partial class _xxx__x______x_x____ : IStageController
    {
        /// <summary>
        /// Labels are created first so that their measured bounds can place the background boxes
        /// and set where the vertical line ends, and the end path starts only after the start
        /// labels have been measured.
        /// </summary>
        private void _x_x_xxxx_x_x_x_x_xxx_x()
        {
            // Nothing is drawn while this flag is false.
            if (!_xxx___xx__x__x_x__x__) return;

            // The marker starts at the higher of the two objects' tops, that is, the smaller y.
            float top = Math.Min(___xxxx___xx_xxxxx____x._xx_x_xx_x_x_xx____xx_, _____x__xx__xx_xxx____._xx_x_xx_x_x_xx____xx_);

            float startX = __xxxx__xx_x__x_x(_x_xx_xx__x_x__x_x_xxx);

            ___x__xx_x_xxxxxxx___x__._x____xxxxx___x_x____xxx = _xxx__x______x_x____.__x_x____x_x_xxx_xx__x_x.___x______xx_x___xx__xxx;

            // The date label is anchored 2 units left of the marker line. Its format string comes
            // from the XOR routine below.
            _xxxxx_xxx__x__xxxx__ dateLabel = _xxxxx_x_____x___x__x(_x_xx_xx__x_x__x_x_xxx.ToString(_x_x_xx__xxx_x_____xxx(@"+
/hNE*U!g80", "ã¬Ø,J\u0018u")), startX - 2f, top, 1, -1, 10.799999f, _____x_xx_x_x__xxxxxx__._xxx_xxx__xxxxxx________);

            _xxxxx_xxx__x__xxxx__ timeLabel = null;
            _xxxxx_xxx__x__xxxx__ spanLabel = null;
            // A time label is added only when this value is below 1440. It sits directly under the
            // date label, offset by the date label's measured height.
            if (_x__xx_xx_x_x_x____xx < 1440)
                timeLabel = _xxxxx_x_____x___x__x(_x_xx_xx__x_x__x_x_xxx.ToString(_x_x_xx__xxx_x_____xxx("R)r\";}\u0010\u001F", "û¤æ²\rr|")), startX - 2f, top + dateLabel.____xxxx__xx_xx___xx_xx.___xxx_xx_x___x___x_xx__, 1, -1, 10.799999f, _____x_xx_x_x__xxxxxx__._xxx_xxx__xxxxxx________);

            // The line's bottom starts at the date label's bottom and moves to the time label's
            // bottom if one exists.
            float bottom = dateLabel._xxxxx____x___xxxx___xx_.__xx___x__x_x_xxxxxx__x_;
            ___xx__x_x_x_x_x__x_____ labelBounds = dateLabel._xxxxx____x___xxxx___xx_;
            // This widens the box by 2 units on each side. For example, bounds at x 100 with width
            // 50 become x 98 with width 54.
            labelBounds._x___x_xx_x_x___x_x____ -= 2f;
            labelBounds._x_________xx__x_x_xx___ += 4f;
            // The width is zeroed and another property is set before the background fills.
            ___x__xx_x_xxxxxxx___x__.___x_xxxx_______xx_x__x_ = 0f;
            ___x__xx_x_xxxxxxx___x__._x____xxxxx___x_x____xxx = _xxx__x______x_x____.__x_x____x_x_xxx_xx__x_x._____x__x____x___xxxx_x_;
            ___x__xx_x_xxxxxxx___x__.___xxxx__xx_x___xx__x_(labelBounds, 0f, 0f)._xxx_xxxxxxx_x__x_xxx(1005);

            if (timeLabel != null)
            {
                bottom = timeLabel._xxxxx____x___xxxx___xx_.__xx___x__x_x_xxxxxx__x_;
                ___xx__x_x_x_x_x__x_____ timeBounds = timeLabel._xxxxx____x___xxxx___xx_;
                timeBounds._x___x_xx_x_x___x_x____ -= 2f;
                timeBounds._x_________xx__x_x_xx___ += 4f;
                ___x__xx_x_xxxxxxx___x__.___xxxx__xx_x___xx__x_(timeBounds, 0f, 0f)._xxx_xxxxxxx_x__x_xxx(1005);
            }

            // The width is set back to 1 with new properties before the marker line is drawn.
            ___x__xx_x_xxxxxxx___x__.___x_xxxx_______xx_x__x_ = 1f;
            ___x__xx_x_xxxxxxx___x__.__x___x_xx_xx_xx_xx___x = _xxx__x______x_x____.__x_x____x_x_xxx_xx__x_x._x_x_x___x_xx__x_x_x___x;
            ___x__xx_x_xxxxxxx___x__._x____xxxxx___x_x____xxx = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x._x__xx______xx_x_x__;

            // With no end value, the line runs the full height down to the lower of the two
            // objects' bottoms. Otherwise it stops 10.799999 units, the label size used here,
            // below the last label, and the end path begins there.
            if (!_x__x__x_x__xxxx_x___x__.HasValue)
                bottom = Math.Max(___xxxx___xx_xxxxx____x.__xx___x__x_x_xxxxxx__x_, _____x__xx__xx_xxx____.__xx___x__x_x_xxxxxx__x_);
            else
                bottom += 10.799999f;

            // The path has two points, (startX, top) and (startX, bottom).
            ___x__xx_x_xxxxxxx___x__.__xx_xx_x__xx_xxx__x___(WelreLio.__xxxxx___xx____x__xx__._____xx_x_x_x____x___xx._x__x__xxxxxxxx_x_x_____.__x__x_xx___x_x_x_____xx().__x_x_x__x______xxxxxx_(startX, top)._x_x______x____xxxxxxx(startX, bottom).__xxx__x___x_xxxx_x())._xxx_xxxxxxx_x__x_xxx(1007);

            if (_x__x__x_x__xxxx_x___x__.HasValue)
            {
                // The end time comes from a member of the optional value, passed through two
                // conversions. endX is then mapped the same way as startX.
                DateTime endTime = ____x_x__x_____x__x____x(_______xxx_x_xxxxx___x__(_x__x__x_x__xxxx_x___x__.Value.___x____xxxx___x__xxx_x_));
                float endX = __xxxx__xx_x__x_x(endTime);

                // The path spans from where the vertical line stopped to the full bottom.
                top = bottom;
                bottom = Math.Max(___xxxx___xx_xxxxx____x.__xx___x__x_x_xxxxxx__x_, _____x__xx__xx_xxx____.__xx___x__x_x_xxxxxx__x_);
                ___x__xx_x_xxxxxxx___x__.___x_xxxx_______xx_x__x_ = 1f;
                ___x__xx_x_xxxxxxx___x__.__x___x_xx_xx_xx_xx___x = _xxx__x______x_x____.__x_x____x_x_xxx_xx__x_x._x_x_x___x_xx__x_x_x___x;
                // The path runs (startX, top) to (endX, top) to (endX, bottom). The fourth call,
                // the same one used for the first point, is given (startX, top) again.
                ___x__xx_x_xxxxxxx___x__.__xx_xx_x__xx_xxx__x___(WelreLio.__xxxxx___xx____x__xx__._____xx_x_x_x____x___xx._x__x__xxxxxxxx_x_x_____.__x__x_xx___x_x_x_____xx().__x_x_x__x______xxxxxx_(startX, top)._x_x______x____xxxxxxx(endX, top)._x_x______x____xxxxxxx(endX, bottom).__x_x_x__x______xxxxxx_(startX, top).__xxx__x___x_xxxx_x())._xxx_xxxxxxx_x__x_xxx(1007);
                // The end labels sit 2 units below the path's top edge.
                top += 2f;
                ___x__xx_x_xxxxxxx___x__._x____xxxxx___x_x____xxx = _xxx__x______x_x____.__x_x____x_x_xxx_xx__x_x.___x______xx_x___xx__xxx;

                // Both label variables are reset so that the start labels' boxes are not filled a
                // second time below. The span and end labels are made only when the end differs
                // from the start.
                dateLabel = null;
                if (endTime != _x_xx_xx__x_x__x_x_xxx)
                {
                    float dateLabelHeight = 0f;
                    // An end date label appears only when the end falls on another calendar day.
                    // Its height then pushes the end time label down, and otherwise the time label
                    // starts at the top.
                    if (endTime.Date != _x_xx_xx__x_x__x_x_xxx.Date)
                    {
                        dateLabel = _xxxxx_x_____x___x__x(endTime.ToString(_x_x_xx__xxx_x_____xxx("JCX<G\u0006\u0011AF?4", @"ưw'T')c92+")), endX - 2f, top, 1, -1, 10.799999f, _____x_xx_x_x__xxxxxx__._xxx_xxx__xxxxxx________);
                        dateLabelHeight = dateLabel.____xxxx__xx_xx___xx_xx.___xxx_xx_x___x___x_xx__;
                    }

                    TimeSpan span = endTime - _x_xx_xx__x_x__x_x_xxx;
                    // A negative span is flipped, so an end 90 minutes before the start is
                    // captioned the same as one 90 minutes after.
                    if (span.TotalSeconds < 0)
                        span = TimeSpan.FromSeconds(-span.TotalSeconds);

                    string spanText = __x_x_____x_xx_____xxx_(span);
                    // The span label sits 2 units right of the end line and is passed -1 where the
                    // date and time labels pass 1.
                    spanLabel = _xxxxx_x_____x___x__x(spanText, endX + 2f, top, -1, -1, 10.799999f, _____x_xx_x_x__xxxxxx__._xxx_xxx__xxxxxx________);

                    timeLabel = null;
                    if (_x__xx_xx_x_x_x____xx < 1440)
                        timeLabel = _xxxxx_x_____x___x__x(endTime.ToString(_x_x_xx__xxx_x_____xxx("ÈÏ\u0094ØÑã¾¥", "Ó\u0090óH´=\u0087¶iÁj")), endX - 2f, top + dateLabelHeight, 1, -1, 10.799999f, _____x_xx_x_x__xxxxxx__._xxx_xxx__xxxxxx________);
                }

                ___x__xx_x_xxxxxxx___x__.___x_xxxx_______xx_x__x_ = 0f;
                ___x__xx_x_xxxxxxx___x__._x____xxxxx___x_x____xxx = _xxx__x______x_x____.__x_x____x_x_xxx_xx__x_x._____x__x____x___xxxx_x_;

                // Each end label that exists gets the same 2-unit padded background box as the
                // start labels.
                if (dateLabel != null)
                {
                    labelBounds = dateLabel._xxxxx____x___xxxx___xx_;
                    labelBounds._x___x_xx_x_x___x_x____ -= 2f;
                    labelBounds._x_________xx__x_x_xx___ += 4f;
                    ___x__xx_x_xxxxxxx___x__.___xxxx__xx_x___xx__x_(labelBounds, 0f, 0f)._xxx_xxxxxxx_x__x_xxx(1005);
                }

                if (timeLabel != null)
                {
                    ___xx__x_x_x_x_x__x_____ timeBounds = timeLabel._xxxxx____x___xxxx___xx_;
                    timeBounds._x___x_xx_x_x___x_x____ -= 2f;
                    timeBounds._x_________xx__x_x_xx___ += 4f;
                    ___x__xx_x_xxxxxxx___x__.___xxxx__xx_x___xx__x_(timeBounds, 0f, 0f)._xxx_xxxxxxx_x__x_xxx(1005);
                }

                if (spanLabel != null)
                {
                    ___xx__x_x_x_x_x__x_____ spanBounds = spanLabel._xxxxx____x___xxxx___xx_;
                    spanBounds._x___x_xx_x_x___x_x____ -= 2f;
                    spanBounds._x_________xx__x_x_xx___ += 4f;
                    ___x__xx_x_xxxxxxx___x__.___xxxx__xx_x___xx__x_(spanBounds, 0f, 0f)._xxx_xxxxxxx_x__x_xxx(1005);
                }
            }
        }

        /// <summary>
        /// Builds up to three parts (days, hours, minutes) and joins them with one separator.
        /// Seconds are dropped, so a span under one minute gives an empty list and an empty string.
        /// For example, 1 day 2 hours 0 minutes gives two parts, with minutes omitted.
        /// </summary>
        public static string __x_x_____x_xx_____xxx_(TimeSpan span)
        {
            List<String> parts = new List<string>();
            if (span.Days >= 1)
            {
                // A count of exactly 1 uses a fixed prefix in place of the formatted number and a
                // different localized text key from the plural case.
                if (span.Days == 1)
                    parts.Add(_x_x_xx__xxx_x_____xxx("wm", "ì\u008A}Q") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_x_x_xx__xxx_x_____xxx("*ìáööÈÆÊ\u0098ù¥²", "\u0085ñ\u0015ñ·ºa"), 0, false));
                else
                    parts.Add(span.Days.ToString(_x_x_xx__xxx_x_____xxx("é\u009E", "qæ\u0007Hãf0Pûó÷¾\u0097õ")) + _x_x_xx__xxx_x_____xxx("þ", "\u000F\u0004Â\tkûf") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_x_x_xx__xxx_x_____xxx("qE^_-!!3s \n\u000B\n", "átTzC1¥\u0089Æ¥Þ\u0092û"), 0, false));
            }

            if (span.Hours > 0)
            {
                if (span.Hours == 1)
                    parts.Add(_x_x_xx__xxx_x_____xxx("öî", "\u00ADü4è\u0092~") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_x_x_xx__xxx_x_____xxx("y]V'%99;K$\u001C\u000Fó", @"\̨7:"), 0, false));
                else
                    parts.Add(span.Hours.ToString(_x_x_xx__xxx_x_____xxx("æ\u009F", "ÄÜK»Ò\u008E:")) + _x_x_xx__xxx_x_____xxx("Ô", "úy-S(4 $Kl\n") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_x_x_xx__xxx_x_____xxx("\u000C6\u000B\u0008\u0018\u0012ìì¾ßñÐÞÀ", "N\u0099úu¿\u0088´uKÓ¡5Ð\u0092"), 0, false));
            }
            if (span.Minutes > 0)
            {
                if (span.Minutes == 1)
                    parts.Add(_x_x_xx__xxx_x_____xxx("ÇÝ", "Kaì]ä]cHÇX<(KÄ") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_x_x_xx__xxx_x_____xxx("sGXY/#?=q+\u0004\u001A\u000Eöì", "3e\u009EïÅ¡®ÍTü¬é"), 0, false));
                else
                    parts.Add(span.Minutes.ToString(_x_x_xx__xxx_x_____xxx("\u009Dê", "%\u0087w¯`\u00116/ez")) + _x_x_xx__xxx_x_____xxx("Ú", @"4[5bˏӪ") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_x_x_xx__xxx_x_____xxx(@"45bn։aK5r", @"ԍ̨7:"), 0, false));
            }
            return string.Join(_x_x_xx__xxx_x_____xxx("u@", "Õ\u0018%F"), parts);
        }

        /// <summary>
        /// Recovers a literal by XOR: the first four key characters are summed into a seed
        /// truncated to 16 bits. The key must have at least four characters, or indexing throws.
        /// </summary>
        private static string _x_x_xx__xxx_x_____xxx(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Modulo binds tighter than XOR, so each character is XORed with (seed + 7i) %
                // 255, which only changes its low byte. With a seed of 100, index 2 uses 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }


        /// <summary>
        /// With wholeDays, end is treated as exclusive. Otherwise the output depends on whether
        /// start and end share a calendar day. In every range form, the second date shows the year
        /// only when withYear is set and the two years differ.
        /// </summary>
        public static string ______xxxx__x_x_xxxx___(DateTime start, DateTime end, bool wholeDays, bool withWeekday = true, bool withYear = false, bool compact = false)
        {
            if (wholeDays)
            {
                var length = end - start;
                // An exact one-day length prints a single date. Any other length, including zero
                // or negative, prints a start to last-day range.
                if(length.TotalDays == 1)
                {
                    if (compact)
                        return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x_xx__xxxx___xx_x_xxxx_(start, true, withYear, false, false);
                    return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x___xx_x__x_x_xx___x__(start, withWeekday, true, withYear, false, false);
                }
                else
                {
                    // The last shown day is one day before end. For example, start Jan 1 and end
                    // Jan 4 show Jan 1 to Jan 3.
                    var lastDay = end - TimeSpan.FromDays(1);
                    if (compact)
                        return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x_xx__xxxx___xx_x_xxxx_(start, true, withYear, false, false) + ____x_x_____x__x__x__x__("R\u206A\u00A0", @"г͸牟ͺܺ񸶨7") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x_xx__xxxx___xx_x_xxxx_(lastDay, true, withYear && !(start.Year == lastDay.Year), false, false);
                    return
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x___xx_x__x_x_xx___x__(start, withWeekday, true, withYear, false, false)
                        + ____x_x_____x__x__x__x__("Ø–'", "\u0089\u0008iýj?»Y") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x___xx_x__x_x_xx___x__(lastDay, withWeekday, true, withYear && !(start.Year == lastDay.Year), false, false);
                }
            }
            // The same day is tested by Year and DayOfYear, so the time of day is ignored. In that
            // case the end is formatted with its first two flags false.
            if (start.Year == end.Year && start.DayOfYear == end.DayOfYear)
            {
                if (compact)
                    return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x_xx__xxxx___xx_x_xxxx_(start, true, withYear, true, false) + ____x_x_____x__x__x__x__("\n•\u0018", "Óãp\u0002(è") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x_xx__xxxx___xx_x_xxxx_(end, false, false, true, false);
                else
                    return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x___xx_x__x_x_xx___x__(start, withWeekday, true, withYear, true, false) + ____x_x_____x__x__x__x__("^ₖ¬", "9sboáæE\"\u0089ô9½") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x_xx__xxxx___xx_x_xxxx_(end, false, false, true, false);
            }
            else
            {
                if (compact)
                    return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x_xx__xxxx___xx_x_xxxx_(start, true, withYear, true, false) + ____x_x_____x__x__x__x__("\u0001※\u000F", @"홮ơ٨7:") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x_xx__xxxx___xx_x_xxxx_(end, true, withYear && !(start.Year == end.Year), true, false);
                else
                    return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x___xx_x__x_x_xx___x__(start, withWeekday, true, withYear, true, false) + ____x_x_____x__x__x__x__(":′\u0008", "\u000BåÕSA") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x___xx_x__x_x_xx___x__(end, withWeekday, true, withYear && !(start.Year == end.Year), true, false);
            }
        }

        /// <summary>
        /// Replaces any pending item with a new one under a fresh id and no value in its sixth
        /// argument, refreshes, and returns the new id.
        /// </summary>
        public Guid ___xxx_xx__x_xx_x____(string name, string notes, DateTime start,
            DateTime end,  bool allDay)
        {
            ___x__xx__xx___xxx__x__x = new _xx_x_xx__x_xxxx__x___x_(
                Guid.NewGuid(), name, notes, start, end,
                null, allDay);

            _x__xx_____x_x_xxxxx_xx_();

            return ___x__xx__xx___xxx__x__x.________xx_xx_________xx;
        }

        /// <summary>
        /// Drops the pending item and refreshes.
        /// </summary>
        public void _x_xx___x__xxxxxxxx_x__()
        {
            ___x__xx__xx___xxx__x__x = null;
            _x__xx_____x_x_xxxxx_xx_();
        }

        /// <summary>
        /// These three getters read the pending item's fields and throw NullReferenceException when
        /// no item is pending.
        /// </summary>
        public DateTime ___xxx__x_x__xxx_xx() => ___x__xx__xx___xxx__x__x._xx____xx_x___xxx____xx;

        public DateTime ____xx___xx_x_xxxxxx__() => ___x__xx__xx___xxx__x__x._xx__x_x___x_xx__x__x_x;

        public bool _x_x__xxxxxxx_x_xxxxx__() => ___x__xx__xx___xxx__x__x._x_xx___x__x_xx_xxx__xxx;

        /// <summary>
        /// Rebuilds the row list from scratch. When the threshold value is at or below 2.5, the
        /// list stays empty.
        /// </summary>
        private void _x___x_xx_xx__x_x____x__(DateTime rangeStart, DateTime rangeEnd, ___xx__x_x_x_x_x__x_____ bounds)
        {
            _xx___xxx_xx______x_x_xx.Clear();

            if (_x_xx_xx_xx_x___x__xx_ > 2.5)
            {
                // The range bounds are converted to UTC before the item query.
                var items = _______xx_xxxx__xxxxx(rangeStart.ToUniversalTime(), rangeEnd.ToUniversalTime());
                _xx_x_xx__x_xxxx__x___x_ shifted = null;

                // When an id is set, the item with that id has its start and end moved by the same
                // offset, so its length is kept. SingleOrDefault throws if the id matches more
                // than one item.
                if (___xxx_x_xxxxx_x__x_x___.HasValue) {
                    shifted = items.SingleOrDefault(delegate (_xx_x_xx__x_xxxx__x___x_ item) {
                        return item.________xx_xx_________xx == ___xxx_x_xxxxx_x__x_x___.Value;
                    });

                    if (shifted != null)
                    {
                        shifted._xx____xx_x___xxx____xx += _x_xxxxx____xxxx_;
                        shifted._xx__x_x___x_xx__x__x_x += _x_xxxxx____xxxx_;
                    }
                }

                // The pending item joins the loaded items, so it gets a row like any other.
                if(___x__xx__xx___xxx__x__x != null)
                    items.Add(___x__xx__xx___xxx__x__x);

                // OrderBy is stable, so items with equal starts keep their loaded order. Each
                // row's index is its position in start order, counted from 0.
                var ordered = items.OrderBy(delegate (_xx_x_xx__x_xxxx__x___x_ item) {
                    return item._xx____xx_x___xxx____xx;
                });

                var index = 0;
                foreach (_xx_x_xx__x_xxxx__x___x_ item in ordered)
                {
                    _x__xx__x_x_x_xxx_xxxxx_ row = new _x__xx__x_x_x_xxx_xxxxx_(item, this);
                    _xx___xxx_xx______x_x_xx.Add(row);
                    row._xxx_xxx_xx__x____xx_ = index;
                    row.__xx_x_____xx____x_x_xx_(bounds);
                    index++;
                }
            }
        }

        /// <summary>
        /// Fills the whole bounds with zero line width, then draws a 0.5-wide line across the top
        /// edge, offset 0.5 below it.
        /// </summary>
        private void _xx_x_xxxxxxxxx_xxx___x(___xx__x_x_x_x_x__x_____ bounds)
        {
            ___x__xx_x_xxxxxxx___x__.___x_xxxx_______xx_x__x_ = 0f;
            ___x__xx_x_xxxxxxx___x__._x____xxxxx___x_x____xxx = _xxx__x______x_x____.__x_x____x_x_xxx_xx__x_x._xx___xx_xx_____x___xx_x;
            ___x__xx_x_xxxxxxx___x__.___xxxx__xx_x___xx__x_(bounds, 0f, 0f)._xxx_xxxxxxx_x__x_xxx(0);

            ___x__xx_x_xxxxxxx___x__.___x_xxxx_______xx_x__x_ = 0.5f;
            ___x__xx_x_xxxxxxx___x__.__x___x_xx_xx_xx_xx___x = _xxx__x______x_x____.__x_x____x_x_xxx_xx__x_x.____xxxxxxx__xxxxx___x__;

            ___x__xx_x_xxxxxxx___x__.__xx_xx_x__xx_xxx__x___(WelreLio.__xxxxx___xx____x__xx__._____xx_x_x_x____x___xx._x__x__xxxxxxxx_x_x_____.__x__x_xx___x_x_x_____xx()
                .__x_x_x__x______xxxxxx_(bounds._x___x_xx_x_x___x_x____, bounds._xx_x_xx_x_x_xx____xx_ + 0.5f)
                ._x_x______x____xxxxxxx(bounds._x___x_xx_x_x___x_x____ + bounds._x_________xx__x_x_xx___, bounds._xx_x_xx_x_x_xx____xx_ + 0.5f)
                .__xxx__x___x_xxxx_x())._xxx_xxxxxxx_x__x_xxx(0);
        }

        /// <summary>
        /// Calls the per-row method with the given bounds on each row from the latest rebuild.
        /// </summary>
        private void _x___xx__xxx_xxx_x______(___xx__x_x_x_x_x__x_____ bounds)
        {
            foreach (_x__xx__x_x_x_xxx_xxxxx_ row in _xx___xxx_xx______x_x_xx)
            {
                row._xx_x____x____xxxx_xxx__(bounds);
            }
        }

        /// <summary>
        /// Returns null when no row holds the item with this id. SingleOrDefault throws if more
        /// than one does.
        /// </summary>
        public float? ___xx_xxxxx__x__xxxx__xx(Guid id)
        {
            var row = _xx___xxx_xx______x_x_xx.SingleOrDefault(delegate (_x__xx__x_x_x_xxx_xxxxx_ item) {
                return item._xx____x_xx_x_x__x__x.________xx_xx_________xx == id;
            });

            if (row == null)
            { 
                return null;
            }
            else
            { 
                // The result is the midpoint of the row's two values. For example, 40 and 60 give
                // 50.
                return (row.__x____xxxx____x__x___xx + row._x_x_xx_xx_xx___xxx__x__) / 2.0F;
            }
        }

        /// <summary>
        /// Uses the same XOR scheme as the routine above, with the same four-character key
        /// requirement.
        /// </summary>
        private static string ____x_x_____x__x__x__x__(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        internal _xxxx___xxx___xxx_xx_x ___x_______xx__x_x_xx_xx => ___x__xx_x_xxxxxxx___x__;

        public _xxxx___xxx___xxx_xx_x _xx_xx_x___xx_xxxx_x_x__() => ___x__xx_x_xxxxxxx___x__;

        /// <summary>
        /// Returns the backing field when it has a value and otherwise falls back to
        /// _xx__x_xx______xx_____.
        /// </summary>
        public Guid? _xxx_x_xx_xx_x_x____x_xx => __x__xx__x__xxx__xx_x_.HasValue ? __x__xx__x__xxx__xx_x_ : _xx__x_xx______xx_____;

        /// <summary>
        /// Falls back further, to _xxxx_x_x_xx_x_xx_____xx, when both earlier sources are null.
        /// </summary>
        public Guid? _x__xxx__x_x_____xx_x_xx => _xxx_x_xx_xx_x_x____x_xx.HasValue ? _xxx_x_xx_xx_x_x____x_xx : _xxxx_x_x_xx_x_xx_____xx;

        public Guid? _xxxx_x_x_xx_x_xx_____xx { get; private set; }

        public Guid? _xxx_xxx_xx_xx_xx_____x_
        {
            get => __x__xx__x__xxx__xx_x_;
            set
            {
                __x__xx__x__xxx__xx_x_ = value;
                // The setter also overwrites _xxxx_x_x_xx_x_xx_____xx, so assigning null clears
                // that fallback too, and then refreshes.
                _xxxx_x_x_xx_x_xx_____xx = value;
                _x__xx_____x_x_xxxxx_xx_();
            }
        }
    }
}
