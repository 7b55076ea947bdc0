/*
 * Lays out and draws a calendar-style time header. The scale value ___x___x__x_xxx____x_x_ is
 * turned into heights for four stacked bands (year, month, day, hour), and the bands are placed
 * before or after the chart area depending on _xx__xx_x__xx_xxx_x_x__. The visible date range is
 * then walked once per band to draw ticks, separators and labels. The range bounds come from
 * mapping x = 0 and the width value back to dates through _x__xxx_xx__x___xxx_x_x, and every date
 * is mapped forward again through _x___x_xxxxxxxx___x_x_. All drawing goes through the shared
 * ___xxx_xx___xx____xxxx_x object, whose color and weight properties are set just before each
 * stroke or label, so statement order inside each block decides the style of what follows.
 */
using System;
using CoreFx.System.Drawing;
using WelreLio.__x__xxxxx_x_xx__x______;
namespace WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx__x__xxxx_x__xxxxxx
{
    public partial class ____x________xxx__xxx__x : IStageController
    {
        /// <summary>
        /// Every encoded format string below passes through this helper, which forwards its text
        /// and key to EncodedStringTable.Decode; the results are used as DateTime.ToString format
        /// strings.
        /// </summary>
        private static string _xxx_x__x____x___xxxx_x(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Runs the whole pass in a fixed order: band sizes, chart and header rectangles, chart
        /// side lines, then year, month, day and hour bands, band borders and the final line at
        /// _______xx__x__xx__xxx_xx. Every loop reads the two range bounds assigned at the start,
        /// so those assignments must come before anything else.
        /// </summary>
        private void __xxxxxxx_xxxx_x____x___()
        {
            // Initial style for the pass; these properties stay set on the shared object until a
            // later block overwrites them, so any block that sets no color inherits the last one
            // assigned.
            ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx =
                ___x_xx__x__xxx_xxx_x__x.____xxxx__xxxxxxx___xx_x;
            ___xxx_xx___xx____xxxx_x._xx_x__x____xxxxxxxxx =
                ___x_xx__x__xxx_xxx_x__x.__xx__xxxxx__xx_x_xx_;
            ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = (float)2.0;
            // Converts x = 0 and the width back into dates; __xx__xx_x__x_x_xx_xxxx is the
            // starting point and _x_xxxx__x__x_xxx_xx_xxx the exclusive upper bound for every date
            // loop below.
            __xx__xx_x__x_x_xx_xxxx = _x__xxx_xx__x___xxx_x_x(0f);
            _x_xxxx__x__x_xxx_xx_xxx = _x__xxx_xx__x___xxx_x_x(___xxx_xx___xx____xxxx_x.__x_x___x_x_____x__);
            // Each band height comes from the same helper, applied to the scale value minus a
            // band-specific offset (4 for year and day, 75 for month and hour) with different
            // constant arguments. bandsHeight, their sum, is used only when the flag places the
            // bands after the chart.
            float yearHeight = (float)__x___x___x_xxx_x____x_._____x__xxx_x___x__xxxx_(
                ___x___x__x_xxx____x_x_ - 4d, 12d, -12d, 11d);
            float monthHeight = (float)__x___x___x_xxx_x____x_._____x__xxx_x___x__xxxx_(
                ___x___x__x_xxx____x_x_ - 75d, 12d, -12d, 75d);
            float dayHeight = (float)__x___x___x_xxx_x____x_._____x__xxx_x___x__xxxx_(
                ___x___x__x_xxx____x_x_ - 4d, 0d, 12d, 11d);
            float hourHeight = (float)__x___x___x_xxx_x____x_._____x__xxx_x___x__xxxx_(
                ___x___x__x_xxx____x_x_ - 75d, 0d, 12d, 75d);
            float bandsHeight = yearHeight + monthHeight + dayHeight + hourHeight;
            float chartTop;
            // With the flag set, chartTop is ___xxx_xx___xx____xxxx_x._x___x_xx_xx_x__xxxx__ minus
            // bandsHeight minus the ____x__xxx__xx_x__x__ value; for example 600 - 80 - 1 gives
            // 519. Otherwise chartTop is just that ____x__xxx__xx_x__x__ value.
            if (_xx__xx_x__xx_xxx_x_x__)
            {
                chartTop = ___xxx_xx___xx____xxxx_x._x___x_xx_xx_x__xxxx__ - bandsHeight -
                           ____x__xxx__xx_x__x__.__x_xxxxxx__xxxxxxxx_x;
            }
            else
            {
                chartTop = ____x__xxx__xx_x__x__.__x_xxxxxx__xxxxxxxx_x;
            }
            // chartArea starts at x 0, its width is reduced by _x_xxxxxx_xxx___xxx_, and its
            // height is whatever remains after chartTop.
            _x_x_x____xx_xx__x___x_ chartArea = new _x_x_x____xx_xx__x___x_(0f, chartTop,
                ___xxx_xx___xx____xxxx_x.__x_x___x_x_____x__ - _x_xxxxxx_xxx___xxx_,
                ___xxx_xx___xx____xxxx_x._x___x_xx_xx_x__xxxx__ - chartTop);
            __xx____xxxx_xxxxx__xx = chartArea;
            // All four bands start from chartArea; the branches below set only their
            // __x___xx____xx__x____x_x and _xx_xx_xxxxxxx_x____x_xx fields.
            _x_x_x____xx_xx__x___x_ yearBand = chartArea;
            _x_x_x____xx_xx__x___x_ monthBand = chartArea;
            _x_x_x____xx_xx__x___x_ dayBand = chartArea;
            _x_x_x____xx_xx__x___x_ hourBand = chartArea;
            _x_x_x____xx_xx__x___x_ headerArea = new _x_x_x____xx_xx__x___x_(0f, 0f,
                ___xxx_xx___xx____xxxx_x.__x_x___x_x_____x__,
                ___xxx_xx___xx____xxxx_x._x___x_xx_xx_x__xxxx__);
            // The two branches chain the bands in opposite orders, each band taking its
            // __x___xx____xx__x____x_x from the previous band's _x_x_xxxx__x_xxx____x_x_. With the
            // flag set the hour band comes first and day, month and year follow. Otherwise year
            // comes first, hour last, and the header follows the hour band. In both branches the
            // header's size is the distance left between it and the hour band.
            if (_xx__xx_x__xx_xxx_x_x__)
            {
                hourBand._xx_xx_xxxxxxx_x____x_xx = hourHeight;
                dayBand.__x___xx____xx__x____x_x = hourBand._x_x_xxxx__x_xxx____x_x_;
                dayBand._xx_xx_xxxxxxx_x____x_xx = dayHeight;
                monthBand.__x___xx____xx__x____x_x = dayBand._x_x_xxxx__x_xxx____x_x_;
                monthBand._xx_xx_xxxxxxx_x____x_xx = monthHeight;
                yearBand.__x___xx____xx__x____x_x = monthBand._x_x_xxxx__x_xxx____x_x_;
                yearBand._xx_xx_xxxxxxx_x____x_xx = yearHeight;
                headerArea._xx_xx_xxxxxxx_x____x_xx = hourBand._x_xx_______xx__xx__xx - headerArea._x_xx_______xx__xx__xx;
            }
            else
            {
                yearBand._xx_xx_xxxxxxx_x____x_xx = yearHeight;
                monthBand.__x___xx____xx__x____x_x = yearBand._x_x_xxxx__x_xxx____x_x_;
                monthBand._xx_xx_xxxxxxx_x____x_xx = monthHeight;
                dayBand.__x___xx____xx__x____x_x = monthBand._x_x_xxxx__x_xxx____x_x_;
                dayBand._xx_xx_xxxxxxx_x____x_xx = dayHeight;
                hourBand.__x___xx____xx__x____x_x = dayBand._x_x_xxxx__x_xxx____x_x_;
                hourBand._xx_xx_xxxxxxx_x____x_xx = hourHeight;
                headerArea.__x___xx____xx__x____x_x = hourBand._x_x_xxxx__x_xxx____x_x_;
                headerArea._xx_xx_xxxxxxx_x____x_xx = headerArea._x_x_xxxx__x_xxx____x_x_ - hourBand._x_x_xxxx__x_xxx____x_x_;
            }
            // headerSize keeps a floor of 12 and scales the rest by _____xxxxx_xx_x___x_. With a
            // header size of 100 and a factor of 0.5 it is (100 - 12) * 0.5 + 12 = 56; a factor of
            // 0 gives 12 and a factor of 1 keeps 100.
            const float minSectionWidth = (float)12;
            float headerSize = ((headerArea._xx_xx_xxxxxxx_x____x_xx - minSectionWidth) * (float)_____xxxxx_xx_x___x_) +
                               minSectionWidth;
            // With the flag set, the header's __x___xx____xx__x____x_x is set headerSize back from
            // its _x_x_xxxx__x_xxx____x_x_, so it keeps that side fixed while shrinking. Otherwise
            // only its size field changes.
            if (_xx__xx_x__xx_xxx_x_x__)
            {
                headerArea.__x___xx____xx__x____x_x = headerArea._x_x_xxxx__x_xxx____x_x_ - headerSize;
                headerArea._xx_xx_xxxxxxx_x____x_xx = headerSize;
            }
            else
            {
                headerArea._xx_xx_xxxxxxx_x____x_xx = headerSize;
            }
            ___xxxx__x_xxxxxxx_xxx__ = headerArea;
            // Weight 0 and the _x_xx_x__xx_________x_xx color are in effect for the chartArea call
            // that follows; both are replaced before the chart side lines.
            ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = (float)0.0;
            ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx =
                ____x________xxx__xxx__x.___xx_______xx___x_xxx.__x____x___xxxx_xxxx_x__;
            ___xxx_xx___xx____xxxx_x.____xx_x___xx_xxxx_xxx__(chartArea, (float)0, 0f)._x___x_x__x_x_xx__x_x_xx(
                0);
            ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = (float).5;
            ___xxx_xx___xx____xxxx_x._xx_x__x____xxxxxxxxx =
                ____x________xxx__xxx__x.___xx_______xx___x_xxx.__xx____xx__x_x___x_____;
            ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx =
                ___x_xx__x__xxx_xxx_x__x.____xxxx__xxxxxxx___xx_x;
            // Two segments at weight 0.5, each at a constant first coordinate (chartArea's
            // __xx_x_x_x___x________ and _x__x__xxx____xxxx fields), spanning chartArea from its
            // __x___xx____xx__x____x_x to its _x_x_xxxx__x_xxx____x_x_ field.
            ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(
                _xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_()
                    .__x_x__xxxxx__x__x_xx_x(chartArea.__xx_x_x_x___x________, chartArea.__x___xx____xx__x____x_x)
                    ._x_xx____xxx_______x_xx_(chartArea.__xx_x_x_x___x________, chartArea._x_x_xxxx__x_xxx____x_x_)
                    .__x_x__xxxxx__x__x_xx_x(chartArea._x__x__xxx____xxxx, chartArea.__x___xx____xx__x____x_x)
                    ._x_xx____xxx_______x_xx_(chartArea._x__x__xxx____xxxx, chartArea._x_x_xxxx__x_xxx____x_x_)
                    ._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(14);
            // A separator across the full width at chartTop, drawn only when the
            // ____x__xxx__xx_x__x__ value is positive, with that value as its weight.
            if (____x__xxx__xx_x__x__.__x_xxxxxx__xxxxxxxx_x > 0f)
            {
                ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = ____x__xxx__xx_x__x__.__x_xxxxxx__xxxxxxxx_x;
                ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(
                    _xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_()
                        .__x_x__xxxxx__x__x_xx_x(0f, chartTop)
                        ._x_xx____xxx_______x_xx_(___xxx_xx___xx____xxxx_x.__x_x___x_x_____x__, chartTop)
                        ._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(6);
            }
            // yearFade trades year labels in yearBand against a year suffix on month labels. Below
            // 1, the year band is drawn with strength (1 - yearFade) * 255, and the suffix later
            // uses yearFade * 255. At yearFade 0.25 these truncate to 191 and 63.
            float yearFade = (float)__x___x___x_xxx_x____x_._____x__xxx_x___x__xxxx_(
                ___x___x__x_xxx____x_x_ - 5.800000190734863, 0d, 1d, 5d);
            if (yearFade < 1f)
            {
                DateTime date = __xx__xx_x__x_x_xx_xxxx.Date;
                ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx = ___x_xx__x__xxx_xxx_x__x.____x_xx_x______xx_x__(
                    (int)((1f - yearFade) * 255f), ____x________xxx__xxx__x.___xx_______xx___x_xxx._xx__xxx__x___x_x__xx_);
                // Steps back to January 1 of the starting year. On March 5 of a non-leap year
                // DayOfYear is 64, so 63 days are removed. That first year may begin before x 0,
                // which the clamps below handle.
                date += TimeSpan.FromDays(-(date.DayOfYear - 1));
                while (date < _x_xxxx__x__x_xxx_xx_xxx)
                {
                    float yearStart = _x___x_xxxxxxxx___x_x_(date);
                    // December 31 plus one day is January 1 of the next year, so leap years need
                    // no special case.
                    DateTime nextDate = new DateTime(date.Year, 12, 31) + TimeSpan.FromDays(1);
                    float yearEnd = _x___x_xxxxxxxx___x_x_(nextDate);
                    // Labels are inset by 2 on each side and clamped to 2 and width - 2, so a year
                    // that began off view starts its label at 2 rather than at a negative x.
                    float yearStartPadded = Math.Max(yearStart + (float)2, (float)2);
                    float yearEndPadded = Math.Min(yearEnd - 2f, ___xxx_xx___xx____xxxx_x.__x_x___x_x_____x__ - 2f);
                    // This flag picks between alignment -1 at the padded start and alignment 0 at
                    // the midpoint of the padded span; the same switch recurs for month, day and
                    // hour labels.
                    if (____x________xxx__xxx__x.___xx_x___x_xxxxxx______._x_xxxx_x_xx_x_x_x__x__)
                    {
                        _xxx_xxxx__x_x_xxx__xx($"{date.Year}", yearStartPadded,
                                               __xx__x__xxx_xxxx__xxx_._x_x__xx_xxxx_x_xx__x__(yearBand)._xx_x_____x__x___xx_xx,
                                               -1, 0,
                                               yearBand._xx_xx_xxxxxxx_x____x_xx * 1f,
                                               ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__.___x____xxxxxx_xxxx__x__,
                                               yearEndPadded - yearStartPadded, true, true, 0f, null);
                    }
                    else
                    {
                        _xxx_xxxx__x_x_xxx__xx($"{date.Year}",
                                               (yearStartPadded + yearEndPadded) / 2f,
                                               __xx__x__xxx_xxxx__xxx_._x_x__xx_xxxx_x_xx__x__(yearBand)._xx_x_____x__x___xx_xx,
                                               0, 0,
                                               yearBand._xx_xx_xxxxxxx_x____x_xx * 1f,
                                               ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__.___x____xxxxxx_xxxx__x__,
                                               yearEndPadded - yearStartPadded, true, true, 0f, null);
                    }
                    date = nextDate;
                }
            }
            // Month labels and their loop run only once the scale value reaches 0.522.
            if (___x___x__x_xxx____x_x_ >= 0.5220000147819519)
            {
                DateTime date = __xx__xx_x__x_x_xx_xxxx.Date;
                // Moves back to the first of the month; the 17th loses 16 days.
                date += TimeSpan.FromDays(-(date.Day - 1));
                while (date < _x_xxxx__x__x_xxx_xx_xxx)
                {
                    float monthStart = _x___x_xxxxxxxx___x_x_(date);
                    // Adding DaysInMonth lands on the next month's first day; from February 1,
                    // 2024, 29 days lead to March 1.
                    DateTime nextDate = date + TimeSpan.FromDays(DateTime.DaysInMonth(date.Year, date.Month));
                    float monthEnd = _x___x_xxxxxxxx___x_x_(nextDate);
                    ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx =
                        ____x________xxx__xxx__x.___xx_______xx___x_xxx._x___xx__x_xxx_xxxxxxx_;
                    // Unlike the year band, these clamps use chartArea's side fields, so month
                    // labels stay within the chart rather than the whole width.
                    float monthStartPadded = Math.Max(monthStart + (float)2, chartArea.__xx_x_x_x___x________ + (float)2);
                    float monthEndPadded = Math.Min(monthEnd - 2f, chartArea._x__x__xxx____xxxx - 2f);
                    float monthWidthPadded = monthEndPadded - monthStartPadded;
                    string monthText;
                    // Below 1.392, only the first character of the formatted month is drawn, with
                    // no width limit (null). From 1.392 up, the full text is drawn at the padded
                    // start within the padded width, and 4.64 switches to a second format.
                    if (___x___x__x_xxx____x_x_ < 1.3920001983642578)
                    {
                        monthText = date.ToString(_xxx_x__x____x___xxxx_x("úó\u0088", ""));
                        monthText = monthText.Substring(0, 1);
                        if (____x________xxx__xxx__x.___xx_x___x_xxxxxx______._x_xxxx_x_xx_x_x_x__x__)
                        {
                            _xxx_xxxx__x_x_xxx__xx(monthText, monthStartPadded,
                                                   __xx__x__xxx_xxxx__xxx_._x_x__xx_xxxx_x_xx__x__(monthBand)._xx_x_____x__x___xx_xx,
                                                   -1, 0,
                                                   monthBand._xx_xx_xxxxxxx_x____x_xx * 1f,
                                                   ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__._x_xxx__xx___xxxx___xx__,
                                                   null, false, true, 0f, null);
                        }
                        else
                        {
                            _xxx_xxxx__x_x_xxx__xx(monthText,
                                                   (monthStartPadded + monthEndPadded) / 2f,
                                                   __xx__x__xxx_xxxx__xxx_._x_x__xx_xxxx_x_xx__x__(monthBand)._xx_x_____x__x___xx_xx,
                                                   0, 0,
                                                   monthBand._xx_xx_xxxxxxx_x____x_xx * 1f,
                                                   ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__._x_xxx__xx___xxxx___xx__,
                                                   null, false, true, 0f, null);
                        }
                    }
                    else
                    {
                        if (___x___x__x_xxx____x_x_ >= 4.640000343322754)
                        {
                            monthText = date.ToString(_xxx_x__x____x___xxxx_x("\u0011.'<5", ""));
                        }
                        else
                        {
                            monthText = date.ToString(_xxx_x__x____x___xxxx_x("", ""));
                        }
                        // The returned label object is kept so the year suffix can be placed right
                        // after it.
                        _x_xx__xx_____x_x__x__x_ monthLabel = _xxx_xxxx__x_x_xxx__xx(monthText, monthStartPadded,
                                               __xx__x__xxx_xxxx__xxx_._x_x__xx_xxxx_x_xx__x__(monthBand)._xx_x_____x__x___xx_xx,
                                               -1, 0,
                                               monthBand._xx_xx_xxxxxxx_x____x_xx * 1f,
                                               ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__._x_xxx__xx___xxxx___xx__,
                                               monthWidthPadded, false, true, 0f, null);
                        // The suffix is drawn only while yearFade is positive and the label's
                        // __x___x__xx_x_x_x_x_ is false. It starts at monthStartPadded plus the
                        // label's measured width and gets the remaining width; a padded width of
                        // 120 with a 50-wide label leaves 70.
                        if (yearFade > 0f && !monthLabel.__x___x__xx_x_x_x_x_)
                        {
                            ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx = ___x_xx__x__xxx_xxx_x__x.____x_xx_x______xx_x__(
                                (int)(yearFade * 255f), ____x________xxx__xxx__x.___xx_______xx___x_xxx._x___xx__x_xxx_xxxxxxx_);
                            string yearSuffix = string.Concat(_xxx_x__x____x___xxxx_x("d", ""), $"{date.Year}");
                            float labelWidth = monthLabel.__xx_xxxx____x__xx__xx_x._xxx______xx__x__xx__;
                            _xxx_xxxx__x_x_xxx__xx(yearSuffix,
                                                   monthStartPadded + labelWidth,
                                                   __xx__x__xxx_xxxx__xxx_._x_x__xx_xxxx_x_xx__x__(monthBand)._xx_x_____x__x___xx_xx,
                                                   -1, 0,
                                                   monthBand._xx_xx_xxxxxxx_x____x_xx * 1f,
                                                   ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__._x_xxx__xx___xxxx___xx__,
                                                   monthWidthPadded - labelWidth, false, true, 0f, null);
                        }
                    }
                    date = nextDate;
                }
            }
            // Walks one day at a time from the start date. Weekend and weekday days get different
            // colors, and that color stays in effect for this day's label and ticks.
            DateTime day = __xx__xx_x__x_x_xx_xxxx.Date;
            while (day < _x_xxxx__x__x_xxx_xx_xxx)
            {
                float dayStart = _x___x_xxxxxxxx___x_x_(day);
                DateTime nextDate = day + TimeSpan.FromDays(1);
                float dayEnd = _x___x_xxxxxxxx___x_x_(nextDate);
                if (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
                {
                    ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx =
                        ____x________xxx__xxx__x.___xx_______xx___x_xxx._x__x_x_x_x_xxxxxxx_xx__;
                }
                else
                {
                    ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx =
                        ____x________xxx__xxx__x.___xx_______xx___x_xxx.__xxxx_xx_xxx___x_xxxx;
                }
                // The day start is inset by 2 and clamped to chartArea's left field plus 2. The
                // end is not inset, only clamped to 2 short of chartArea's right field.
                float dayStartPadded = Math.Max(dayStart + (float)2, chartArea.__xx_x_x_x___x________ + 2f);
                float dayEndPadded = Math.Min(dayEnd, chartArea._x__x__xxx____xxxx - 2f);
                // Day labels need a scale of at least 17.4. Formats change at 232, 116 and 58, and
                // below 58 just the day number is written.
                if (___x___x__x_xxx____x_x_ >= 17.400001525878906)
                {
                    float dayY = dayBand._xx_xx_xxxxxxx_x____x_xx * 1f;
                    float dayW = dayEndPadded - dayStartPadded;
                    float dayCenterY = __xx__x__xxx_xxxx__xxx_._x_x__xx_xxxx_x_xx__x__(dayBand)._xx_x_____x__x___xx_xx;
                    string text;
                    if (___x___x__x_xxx____x_x_ >= 232.00001525878906)
                    {
                        text = day.ToString(_xxx_x__x____x___xxxx_x("ÖÝ¤£âõ\u0091®§¼Ød+.leZS", ""));
                        _xxx_xxxx__x_x_xxx__xx(text, dayStartPadded, dayCenterY, -1, 0, dayY,
                                               ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__._x_xxxx_x_xxxx__x_____x_,
                                               dayW, false, true, 0f, null);
                    }
                    else if (___x___x__x_xxx____x_x_ >= 116.00000762939453)
                    {
                        text = day.ToString(_xxx_x__x____x___xxxx_x("bñáñïüæýì, b. b. èèèè",
                                                                      "*Îòú\u007F¹|Å\u009D\u0007¸E½½ü±="));
                        _xxx_xxxx__x_x_xxx__xx(text, dayStartPadded, dayCenterY, -1, 0, dayY,
                                               ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__._x_xxxx_x_xxxx__x_____x_,
                                               dayW, false, true, 0f, null);
                    }
                    else if (___x___x__x_xxx____x_x_ >= 58.000003814697266)
                    {
                        if (____x________xxx__xxx__x.___xx_x___x_xxxxxx______._x_xxxx_x_xx_x_x_x__x__)
                        {
                            text = day.ToString(_xxx_x__x____x___xxxx_x("¹ÄÆÒ\u009Del", "rïÜ\u009E¢T\u001DeÑÂ"));
                            _xxx_xxxx__x_x_xxx__xx(text, dayStartPadded, dayCenterY, -1, 0, dayY,
                                                   ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__._x_xxxx_x_xxxx__x_____x_,
                                                   dayW, false, true, 0f, null);
                        }
                        else
                        {
                            text = day.ToString(_xxx_x__x____x___xxxx_x("L\u000F\u001B\u001D /6", "\u0080\u0002ÝÇüÒñ"));
                            // The centered label is placed at dayStart plus half the scale value
                            // instead of the clamped padded midpoint; with dayStart 300 and scale
                            // 60 that is 330.
                            _xxx_xxxx__x_x_xxx__xx(text, dayStart + (___x___x__x_xxx____x_x_ / 2d), dayCenterY, 0, 0, dayY,
                                                   ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__._x_xxxx_x_xxxx__x_____x_,
                                                   dayW, false, true, 0f, null);
                        }
                    }
                    else if (____x________xxx__xxx__x.___xx_x___x_xxxxxx______._x_xxxx_x_xx_x_x_x__x__)
                    {
                        _xxx_xxxx__x_x_xxx__xx($"{day.Day}",
                                               dayStartPadded,
                                               dayCenterY,
                                               -1,
                                               0,
                                               dayY,
                                               ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__._x_xxxx_x_xxxx__x_____x_,
                                               dayW, false, true, 0f, null);
                    }
                    else
                    {
                        _xxx_xxxx__x_x_xxx__xx($"{day.Day}",
                                               dayStart + (___x___x__x_xxx____x_x_ / 2d),
                                               dayCenterY,
                                               0,
                                               0,
                                               dayY,
                                               ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__._x_xxxx_x_xxxx__x_____x_,
                                               dayW, false, true, 0f, null);
                    }
                }
                // A tick is drawn for every day once the scale reaches 9.28, for Sundays from
                // 2.32, and for the first of a month at any scale.
                if ((___x___x__x_xxx____x_x_ >= 9.280000686645508) ||
                    (day.DayOfWeek == DayOfWeek.Sunday && ___x___x__x_xxx____x_x_ >= 2.320000171661377) ||
                    day.Day == 1)
                {
                    // Weights: 1 for January 1 and month starts, 0.75 for Sundays, 0.5 otherwise,
                    // all halved below 9.28. At scale 5 a Sunday gets 0.375 and a month start 0.5.
                    float weight;
                    if (day.DayOfYear == 1)
                    {
                        weight = 1;
                    }
                    else if (day.Day == 1)
                    {
                        weight = 1;
                    }
                    else if (day.DayOfWeek == DayOfWeek.Sunday)
                    {
                        weight = (float).75;
                    }
                    else
                    {
                        weight = (float).5;
                    }
                    if (___x___x__x_xxx____x_x_ < 9.280000686645508)
                    {
                        weight *= (float).5;
                    }
                    ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = weight;
                    // The tick sits at x = dayStart and spans the day band between its
                    // _x_xx_______xx__xx__xx and _x_x_xxxx__x_xxx____x_x_ fields.
                    ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(
                        _xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_()
                            .__x_x__xxxxx__x__x_xx_x(dayStart, dayBand._x_xx_______xx__xx__xx)
                            ._x_xx____xxx_______x_xx_(dayStart, dayBand._x_x_xxxx__x_xxx____x_x_)
                            ._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(4);
                    // Year and month starts also get a full-weight line through the year or month
                    // band. January 1 gets both, since its Day is also 1.
                    if (day.DayOfYear == 1)
                    {
                        ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = 1f;
                        ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(
                            _xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_()
                                .__x_x__xxxxx__x__x_xx_x(dayStart, yearBand.__x___xx____xx__x____x_x)
                                ._x_xx____xxx_______x_xx_(dayStart, yearBand._x_x_xxxx__x_xxx____x_x_)
                                ._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(4);
                    }
                    if (day.Day == 1)
                    {
                        ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = (float)1.0;
                        ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(
                            _xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_()
                                .__x_x__xxxxx__x__x_xx_x(dayStart, monthBand.__x___xx____xx__x____x_x)
                                ._x_xx____xxx_______x_xx_(dayStart, monthBand._x_x_xxxx__x_xxx____x_x_)
                                ._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(4);
                    }
                }
                // From 9.28 up, weekend days get a half-weight stroke in the
                // _x__x_x_x_x_xxxxxxx_xx__ color, 0.5 into the hour band, from this day's x to the
                // next day's. The other color property is restored afterward so later strokes keep
                // their usual color.
                if (___x___x__x_xxx____x_x_ >= 9.280000686645508)
                {
                    if (day.DayOfWeek == DayOfWeek.Sunday || day.DayOfWeek == DayOfWeek.Saturday)
                    {
                        ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = (float)0.5;
                        ___xxx_xx___xx____xxxx_x._xx_x__x____xxxxxxxxx =
                            ____x________xxx__xxx__x.___xx_______xx___x_xxx._x__x_x_x_x_xxxxxxx_xx__;
                        ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(
                            _xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_()
                                .__x_x__xxxxx__x__x_xx_x(dayStart, hourBand._x_xx_______xx__xx__xx + (float)0.5)
                                ._x_xx____xxx_______x_xx_(_x___x_xxxxxxxx___x_x_(day + TimeSpan.FromDays(1)),
                                                          hourBand._x_xx_______xx__xx__xx + (float)0.5)
                                ._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(4);
                        ___xxx_xx___xx____xxxx_x._xx_x__x____xxxxxxxxx =
                            ____x________xxx__xxx__x.___xx_______xx___x_xxx.__xx____xx__x_x___x_____;
                    }
                }
                day += TimeSpan.FromDays(1);
                // When the day band has zero height, the loop jumps ahead to the next first of a
                // month, so only month starts are visited after the first iteration. From March 14
                // the next day handled is April 1.
                if (dayBand._xx_xx_xxxxxxx_x____x_xx == 0f)
                {
                    while (day.Day != 1)
                    {
                        day += TimeSpan.FromDays(1);
                    }
                }
            }
            // Hour ticks exist only when the hour band has height. Each hour gets a tick across
            // the band at weight 0.25, or 1 at hours 0 and 12.
            if (hourBand._xx_xx_xxxxxxx_x____x_xx > 0f)
            {
                for (DateTime date = __xx__xx_x__x_x_xx_xxxx.Date; date < _x_xxxx__x__x_xxx_xx_xxx;
                     date = date + TimeSpan.FromHours(1))
                {
                    float hourStart = _x___x_xxxxxxxx___x_x_(date);
                    DateTime nextDate = date + TimeSpan.FromHours(1);
                    float hourEnd = _x___x_xxxxxxxx___x_x_(nextDate);
                    float weight = (float).25;
                    if (date.Hour % 12 == 0)
                    {
                        weight *= 4f;
                    }
                    ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = weight;
                    float bandHeight = hourBand._xx_xx_xxxxxxx_x____x_xx;
                    ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(
                        _xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_()
                            .__x_x__xxxxx__x__x_xx_x(hourStart, hourBand._x_xx_______xx__xx__xx)
                            ._x_xx____xxx_______x_xx_(hourStart, hourBand._x_xx_______xx__xx__xx + bandHeight)
                            ._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(5);
                    // Hour labels start at scale 174. With the flag set, night hours (before 6 or
                    // from 22) are judged at 30% of the scale. At scale 1000 a day hour gets the
                    // widest format (at least 812), while a night hour sees 300 and falls below
                    // 348: half font height, padding 0.7, and the short format.
                    if (___x___x__x_xxx____x_x_ >= 174.00001525878906)
                    {
                        bool nightHour = ____x________xxx__xxx__x.__xxxx_xxxxxxx_xxxx_xx._x_xx__xx_x__xxxx_x__x__ &&
                                         (date.Hour < 6 || date.Hour >= 22);
                        float labelHeight = hourBand._xx_xx_xxxxxxx_x____x_xx * 1f;
                        float hourWidth = hourEnd - hourStart;
                        ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx =
                            ____x________xxx__xxx__x.___xx_______xx___x_xxx._xx__xxx_xxxx_xxxxx_x__;
                        double animation = nightHour ? ___x___x__x_xxx____x_x_ * 0.3 : ___x___x__x_xxx____x_x_;
                        float fontHeight = labelHeight;
                        float padding = (float)2;
                        string hourText;
                        if (animation >= 812.0000610351562)
                        {
                            hourText = date.ToString(_xxx_x__x____x___xxxx_x("¯î¡¨",
                                                                             "HU\r\u001Då6º¦Gf\u0088Á\"S")).ToLower();
                        }
                        else if (animation >= 464.0000305175781)
                        {
                            hourText = date.ToString(_xxx_x__x____x___xxxx_x("¤§", "½|S?4÷å")).ToLower();
                        }
                        else
                        {
                            if (animation < 348.0000305175781)
                            {
                                fontHeight *= (float).5;
                                padding *= (float).35;
                            }
                            hourText = date.ToString(_xxx_x__x____x___xxxx_x("\u0017ò", ""));
                            // The last character of the short format's result is dropped.
                            hourText = hourText.Substring(0, hourText.Length - 1);
                        }
                        float hourStartPadded = Math.Max(hourStart + padding, chartArea.__xx_x_x_x___x________ + padding);
                        float hourEndPadded = Math.Min(hourEnd - padding, chartArea._x__x__xxx____xxxx - padding);
                        float hourCenterY = __xx__x__xxx_xxxx__xxx_._x_x__xx_xxxx_x_xx__x__(hourBand)._xx_x_____x__x___xx_xx;
                        if (____x________xxx__xxx__x.___xx_x___x_xxxxxx______._x_xxxx_x_xx_x_x_x__x__)
                        {
                            _xxx_xxxx__x_x_xxx__xx(hourText, hourStartPadded, hourCenterY, -1, 0,
                                                   fontHeight,
                                                   ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__._xx_x_xxx__x_x___x_,
                                                   hourEndPadded - hourStartPadded, false, true, 0f, null);
                        }
                        else
                        {
                            _xxx_xxxx__x_x_xxx__xx(hourText,
                                                   hourStart + (hourWidth / 2f), hourCenterY, 0, 0,
                                                   fontHeight,
                                                   ____x________xxx__xxx__x._xxxx__x_xx__x_x_xxxxx__._xx_x_xxx__x_x___x_,
                                                   hourEndPadded - hourStartPadded, false, true, 0f, null);
                        }
                    }
                }
            }
            // Closing borders along the _x_x_xxxx__x_xxx____x_x_ field of each band with positive
            // height, across chartArea's side fields, using the ____x__xxx__xx_x__x__ value as
            // weight.
            if (____x________xxx__xxx__x.____x__xxx__xx_x__x__.__x_xxxxxx__xxxxxxxx_x > 0f)
            {
                ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ =
                    ____x________xxx__xxx__x.____x__xxx__xx_x__x__.__x_xxxxxx__xxxxxxxx_x;
                if (yearBand._xx_xx_xxxxxxx_x____x_xx > 0f)
                {
                    ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(
                        _xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_()
                            .__x_x__xxxxx__x__x_xx_x(chartArea.__xx_x_x_x___x________, yearBand._x_x_xxxx__x_xxx____x_x_)
                            ._x_xx____xxx_______x_xx_(chartArea._x__x__xxx____xxxx, yearBand._x_x_xxxx__x_xxx____x_x_)
                            ._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(4);
                }
                if (monthBand._xx_xx_xxxxxxx_x____x_xx > 0f)
                {
                    ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(
                        _xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_()
                            .__x_x__xxxxx__x__x_xx_x(chartArea.__xx_x_x_x___x________, monthBand._x_x_xxxx__x_xxx____x_x_)
                            ._x_xx____xxx_______x_xx_(chartArea._x__x__xxx____xxxx, monthBand._x_x_xxxx__x_xxx____x_x_)
                            ._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(4);
                }
                if (dayBand._xx_xx_xxxxxxx_x____x_xx > 0f)
                {
                    ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(
                        _xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_()
                            .__x_x__xxxxx__x__x_xx_x(chartArea.__xx_x_x_x___x________, dayBand._x_x_xxxx__x_xxx____x_x_)
                            ._x_xx____xxx_______x_xx_(chartArea._x__x__xxx____xxxx, dayBand._x_x_xxxx__x_xxx____x_x_)
                            ._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(4);
                }
                if (hourBand._xx_xx_xxxxxxx_x____x_xx > 0f)
                {
                    ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(
                        _xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_()
                            .__x_x__xxxxx__x__x_xx_x(chartArea.__xx_x_x_x___x________, hourBand._x_x_xxxx__x_xxx____x_x_)
                            ._x_xx____xxx_______x_xx_(chartArea._x__x__xxx____xxxx, hourBand._x_x_xxxx__x_xxx____x_x_)
                            ._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(4);
                }
            }
            // A full-weight line at the constant x of _______xx__x__xx__xxx_xx, from the header's
            // __x___xx____xx__x____x_x to chartArea's _x_x_xxxx__x_xxx____x_x_, drawn last so it
            // lies over the bands.
            float legendWidth = _x___x_xxxxxxxx___x_x_(_______xx__x__xx__xxx_xx);
            ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = 1;
            ___xxx_xx___xx____xxxx_x._xx_x__x____xxxxxxxxx =
                ____x________xxx__xxx__x.___xx_______xx___x_xxx.__x__x__x_xxxx_xxxx_x_xx;
            ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(
                _xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_()
                    .__x_x__xxxxx__x__x_xx_x(legendWidth, headerArea.__x___xx____xx__x____x_x)
                    ._x_xx____xxx_______x_xx_(legendWidth, chartArea._x_x_xxxx__x_xxx____x_x_)
                    ._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(15);
        }
    }
}
