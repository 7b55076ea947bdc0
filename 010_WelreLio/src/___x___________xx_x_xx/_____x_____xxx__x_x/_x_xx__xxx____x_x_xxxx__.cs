/*
 * Draws a marker at a current time with its date and time labels and, when an end time is set, a
 * box reaching to that time with a duration label. It also formats durations and date ranges as
 * text and keeps one pending item that callers create or clear through public methods. The row
 * rebuild reads a time window, shifts the selected item by an offset, adds the pending item and
 * sorts everything by start time, numbering and laying out one row per item. The row lookups, the
 * pending accessors and the drawing all work on the same drawing object and row list. The pending
 * accessors need an item to exist first, so call the create method before reading them.
 */
using CoreFx.System.Drawing;
using WelreLio._xx__xx__xxxx_xxxxx_xxx_;
using System;
using System.Collections.Generic;
using System.Linq;



namespace WelreLio.___x___________xx_x_xx._____x_____xxx__x_x
{
    public partial class _x_xx__xxx____x_x_xxxx__ : IStageController
    {
        /// <summary>
        /// Draws the marker and its labels in three stages: first the labels, then a padded
        /// background behind each label, then the lines. All label backgrounds use 1005 and all
        /// lines use 1007 as the value passed to the final call.
        /// </summary>
        void _x__x___xx__x__xxxxxxx_x()
        {
            // When this flag is off, the method draws nothing.
            if (!_xx___x___xxx_xx_x__x__)
                return;

            // The line starts at the higher of the two top edges, because Math.Min picks the
            // smaller Y.
            float topY = Math.Min(_x___xxxxxxx____x__x_.__xxx_xxxx_x___x__x___x_, _____x____x_x_xx__x_x_xx.__xxx_xxxx_x___x__x___x_);
            float baseX = ___xx______xx_xx__xxx___(_xx_x__x_x__x__xxx__x__);

            _xxxx_xxxxx_x___xx_xxx_x._xxxx_x__x__xx____x___ = __x_xx_xxxxx_xx_xxxx__._xx_xx_x_____xxxxx_xx;
            var date = ___x__xx_xx_xxx_xx___xx_(
                _xx_x__x_x__x__xxx__x__.ToString(_xx___xx__xxxx_x_x_x____("", "Ô\u000CjØñ¦¨\tp\u0010")),
                baseX - 2f, topY, 1, -1, 10.799999f, _xxx_x__xx_xx______._xx_x_x_xx_x_______xxx_);
            _x__xxxxx_x_x_xxx__xxx_x timeLabel = null;
            _x__xxxxx_x_x_xxx__xxx_x timeAgoLabel = null;
            // 24 * 60 is 1440. The time label is created only when this value is below that, so at
            // 1440 or more only the date label is shown.
            if (_xxxx_x___xx_xx__xx_x__x < 24 * 60)
                timeLabel = ___x__xx_xx_xxx_xx___xx_(
                    _xx_x__x_x__x__xxx__x__.ToString(_xx___xx__xxxx_x_x_x____("$;`\u000C\u0005O\u0002\t", "")),
                    baseX - 2f, topY + date.____xxx____x_xx_x_._x__x_x___x__xx____x___x, 1, -1, 10.799999f,
                    _xxx_x__xx_xx______._xx_x_x_xx_x_______xxx_);

            // y starts at the same edge of the date label that the Math.Max below takes from its
            // two objects. If a time label exists, y moves to that label's edge, so y ends at the
            // edge of the last label drawn.
            var y = date._x___xxxxx_xxx_x_xx__x_.____xxxxx_xx___xx_x_xxx;
            var rect = date._x___xxxxx_xxx_x_xx__x_;
            // Moving X left by 2 and widening by 4 adds 2 units of padding on each side. For
            // example, a label from X 100 to 140 gets a background from 98 to 142.
            rect._x_xx_x_x_xxx_x__x__xxxx -= 2f;
            rect.___x_x____x______x_x_ += 4f;

            _xxxx_xxxxx_x___xx_xxx_x.____x____xxx____xxxx_x__ = 0f;
            _xxxx_xxxxx_x___xx_xxx_x._xxxx_x__x__xx____x___ = __x_xx_xxxxx_xx_xxxx__.__xxx__xx_x_x_x_xxx__;
            _xxxx_xxxxx_x___xx_xxx_x._xxx_____x_____x_____(rect, 0f, 0f)._xxxxx_x_x_xxx_____xxxx(1005);

            if (timeLabel != null)
            {
                y = timeLabel._x___xxxxx_xxx_x_xx__x_.____xxxxx_xx___xx_x_xxx;
                rect = timeLabel._x___xxxxx_xxx_x_xx__x_;
                rect._x_xx_x_x_xxx_x__x__xxxx -= 2f;
                rect.___x_x____x______x_x_ += 4f;
                _xxxx_xxxxx_x___xx_xxx_x._xxx_____x_____x_____(rect, 0f, 0f)._xxxxx_x_x_xxx_____xxxx(1005);

            }

            _xxxx_xxxxx_x___xx_xxx_x.____x____xxx____xxxx_x__ = 1f;
            _xxxx_xxxxx_x___xx_xxx_x._x__xxxxxxx_x_xx___xx_xx = __x_xx_xxxxx_xx_xxxx__.___xxxx__x_xx__xx_xx__;
            _xxxx_xxxxx_x___xx_xxx_x._xxxx_x__x__xx____x___ = _x_x_xxxxx___x_xx_xx____.__x__xxx_xxx_x_xx___x__x;

            // With no end value, the line runs to the larger of the two bottom edges. With an end
            // value, it stops 10.799999 below the labels, where the box below begins.
            if (__x_x_xx__xx__x___x_xx__ == null)
                y = Math.Max(_x___xxxxxxx____x__x_.____xxxxx_xx___xx_x_xxx, _____x____x_x_xx__x_x_xx.____xxxxx_xx___xx_x_xxx);
            else
                y += 10.799999f;

            // Draws a vertical line at baseX from topY down to y.
            _xxxx_xxxxx_x___xx_xxx_x.______x__x_xxx__xx__x_xx(_____xx_x__xx__xxxxx_xx_._xx__x___xxxxxxx____x___._x___x_x__x_x_x___xx____().___xxxx_x_xx___xxxxxx_(baseX, topY).
                _xx__xx__xx_xx_x__xx__(baseX, y)._x__x____xx__xx___x_xxx())._xxxxx_x_x_xxx_____xxxx(1007);

            if (__x_x_xx__xx__x___x_xx__ != null)
            {
                // The end value goes through two conversions to become a DateTime, and lastX is
                // its horizontal position. Both are worked out the same way as baseX.
                var date1 = ___x_xxxxx_x_x__x_x__x_x(_x_xx__x_x__x_x___xx___(__x_x_xx__xx__x___x_xx__.Value._xx__x__x_xxxxxxxxxxxxx));
                float lastX = ___xx______xx_xx__xxx___(date1);

                // The box starts where the vertical line ended and reaches down to the same
                // Math.Max bottom used when there is no end value.
                topY = y;
                y = Math.Max(_x___xxxxxxx____x__x_.____xxxxx_xx___xx_x_xxx, _____x____x_x_xx__x_x_xx.____xxxxx_xx___xx_x_xxx);

                _xxxx_xxxxx_x___xx_xxx_x.____x____xxx____xxxx_x__ = 1f;
                _xxxx_xxxxx_x___xx_xxx_x._x__xxxxxxx_x_xx___xx_xx = __x_xx_xxxxx_xx_xxxx__.___xxxx__x_xx__xx_xx__;
                // Passes the points (baseX, topY), (lastX, topY), (lastX, y) and then (baseX,
                // topY) again, so the box edges go along the top and down at lastX.
                _xxxx_xxxxx_x___xx_xxx_x.______x__x_xxx__xx__x_xx(_____xx_x__xx__xxxxx_xx_._xx__x___xxxxxxx____x___._x___x_x__x_x_x___xx____().___xxxx_x_xx___xxxxxx_(baseX, topY).
                    _xx__xx__xx_xx_x__xx__(lastX, topY).
                    _xx__xx__xx_xx_x__xx__(lastX, y).
                    ___xxxx_x_xx___xxxxxx_(baseX, topY).
                    _x__x____xx__xx___x_xxx())._xxxxx_x_x_xxx_____xxxx(1007);

                // The 2-unit offset keeps the end labels from touching the top edge of the box.
                topY += 2f;

                _xxxx_xxxxx_x___xx_xxx_x._xxxx_x__x__xx____x___ = __x_xx_xxxxx_xx_xxxx__._xx_xx_x_____xxxxx_xx;
                _x__xxxxx_x_x_xxx__xxx_x date2 = null;
                // No end labels appear when the end time equals the current time.
                if (date1 != _xx_x__x_x__x__xxx__x__)
                {
                    float ssss = 0;
                    // The end date label appears only when the end falls on a different calendar
                    // day. ssss then holds its height, so the end time label goes below it.
                    // Otherwise ssss stays 0 and the time label takes the date label's place.
                    if (date1.Date != _xx_x__x_x__x__xxx__x__.Date)
                    {
                        date2 = ___x__xx_xx_xxx_xx___xx_(
                            date1.ToString(_xx___xx__xxxx_x_x_x____("", "")),
                            lastX - 2f, topY, 1, -1, 10.799999f, _xxx_x__xx_xx______._xx_x_x_xx_x_______xxx_);
                        ssss = date2.____xxx____x_xx_x_._x__x_x___x__xx____x___x;
                    }

                    TimeSpan diff = date1 - _xx_x__x_x__x__xxx__x__;
                    // The difference is made positive because the duration formatter skips
                    // negative components. For example, an end 90 minutes before the current time
                    // gives -90 minutes, which becomes 1 hour 30 minutes.
                    if (diff.TotalSeconds < 0)
                        diff = TimeSpan.FromSeconds(-diff.TotalSeconds);
                    string timeAgoText = ___xxxx_xx__xx__x(diff);
                    // This label goes at lastX + 2 with -1 in place of the 1 used by the other
                    // labels, so it sits on the opposite side of the box edge from the end date
                    // and time labels.
                    timeAgoLabel = ___x__xx_xx_xxx_xx___xx_(timeAgoText, lastX + 2f, topY, -1, -1, 10.799999f, _xxx_x__xx_xx______._xx_x_x_xx_x_______xxx_);

                    // Clearing the reference drops the earlier time label, so the background loop
                    // below pads only the end time label.
                    timeLabel = null;
                    if (_xxxx_x___xx_xx__xx_x__x < 24 * 60)
                        timeLabel = ___x__xx_xx_xxx_xx___xx_(
                            date1.ToString(_xx___xx__xxxx_x_x_x____("", "Ú\u009F\u0015UäÔ")),
                            lastX - 2f, topY + ssss, 1, -1, 10.799999f, _xxx_x__xx_xx______._xx_x_x_xx_x_______xxx_);
                }

                // The fill settings are set again here because the box lines above left the
                // settings used for lines in effect.
                _xxxx_xxxxx_x___xx_xxx_x.____x____xxx____xxxx_x__ = 0f;
                _xxxx_xxxxx_x___xx_xxx_x._xxxx_x__x__xx____x___ = __x_xx_xxxxx_xx_xxxx__.__xxx__xx_x_x_x_xxx__;

                if (date2 != null)
                {
                    rect = date2._x___xxxxx_xxx_x_xx__x_;
                    rect._x_xx_x_x_xxx_x__x__xxxx -= 2f;
                    rect.___x_x____x______x_x_ += 4f;
                    _xxxx_xxxxx_x___xx_xxx_x._xxx_____x_____x_____(rect, 0f, 0f)._xxxxx_x_x_xxx_____xxxx(1005);

                }

                if (timeLabel != null)
                {
                    var rect3 = timeLabel._x___xxxxx_xxx_x_xx__x_;
                    rect3._x_xx_x_x_xxx_x__x__xxxx -= 2f;
                    rect3.___x_x____x______x_x_ += 4f;
                    _xxxx_xxxxx_x___xx_xxx_x._xxx_____x_____x_____(rect3, 0f, 0f)._xxxxx_x_x_xxx_____xxxx(1005);
                }

                if (timeAgoLabel != null)
                {
                    var rect2 = timeAgoLabel._x___xxxxx_xxx_x_xx__x_;
                    rect2._x_xx_x_x_xxx_x__x__xxxx -= 2f;
                    rect2.___x_x____x______x_x_ += 4f;
                    _xxxx_xxxxx_x___xx_xxx_x._xxx_____x_____x_____(rect2, 0f, 0f)._xxxxx_x_x_xxx_____xxxx(1005);
                }
            }
        }

        /// <summary>
        /// Builds up to three parts (days, hours, minutes), each with a separate single and plural
        /// form. Seconds are ignored. Hours and Minutes are the parts left over, not totals: 1 day
        /// 2 hours 0 minutes gives two parts and leaves out minutes. A span under one minute gives
        /// no parts, so string.Join returns an empty string.
        /// </summary>
        public static string ___xxxx_xx__xx__x(TimeSpan _x__x_xx_x_x_x___xx__xx)
        {
            var r = new List<string>();
            // Days >= 1 and the > 0 checks below skip negative parts, so callers should pass a
            // positive span.
            if (_x__x_xx_x_x_x___xx__xx.Days >= 1)
            {
                if (_x__x_xx_x_x_x___xx__xx.Days == 1)
                    r.Add(_xx___xx__xxxx_x_x_x____("RJ", "") + ___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xxxx_x_x_x____("®kdu{wKI\u001D~ 1", "è$Ï\u001E»ïÇ\u0082jnÅÕ"), 0, false));
                else
                    r.Add(_x__x_xx_x_x_x___xx__xx.Days.ToString(_xx___xx__xxxx_x_x_x____("B#", "")) + _xx___xx__xxxx_x_x_x____("\"", "\u009DIÚ@7;¾Uú\u009B[M") + ___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xxxx_x_x_x____("qE^_-!!3s \n\u000B\n", ""), 0, false));
            }
            if (_x__x_xx_x_x_x___xx__xx.Hours > 0)
            {
                if (_x__x_xx_x_x_x___xx__xx.Hours == 1)
                    r.Add(_xx___xx__xxxx_x_x_x____("\u008Dã", ":ç\u009BþM") + ___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xxxx_x_x_x____("ÐâÿüÌÎÀÐ\u0092\u008B¥¤ª", "O\u00A0b2\u009Apªá"), 0, false));
                else
                    r.Add(_x__x_xx_x_x_x___xx__xx.Hours.ToString(_xx___xx__xxxx_x_x_x____("1¶", "\u0097Åç:!ªr\u0084\t")) + _xx___xx__xxxx_x_x_x____("\u0087", "dc£<ü%\u009D\u0097ï\u009EP-{") + ___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xxxx_x_x_x____("D~s@@ZT$f\u00079(\u0016\u0018", "°»»ç[³ö_LÛ¿~"), 0, false));
            }
            if (_x__x_xx_x_x_x___xx__xx.Minutes > 0)
            {
                if (_x__x_xx_x_x_x___xx__xx.Minutes == 1)
                    r.Add(_xx___xx__xxxx_x_x_x____("½³", "ýP¿~f h7\u009E\u009C'") + ___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xxxx_x_x_x____("9\u001D\u0016çåùùû\u008BáÚÔ´¼ª", "oNIf«"), 0, false));
                else
                    r.Add(_x__x_xx_x_x_x___xx__xx.Minutes.ToString(_xx___xx__xxxx_x_x_x____("´2", "¸9\u0090x8.Ço¡")) + _xx___xx__xxxx_x_x_x____("Ü", "R¥½G,") + ___xx_xxx_________xx_x__.Localization.GetText(_xx___xx__xxxx_x_x_x____("1\u0005\u001E\u001Fíááó³éÂÜÌ´¢½", ""), 0, false));
            }

            return string.Join(_xx___xx__xxxx_x_x_x____("_Z", ",<~\u008CHrÞ"), r);
        }

        /// <summary>
        /// XORs each character with (b + i * 7) % 255, where b is the sum of the key's first four
        /// characters, cast to char. The % binds tighter than ^. For example, if that sum is 100,
        /// characters 0, 1 and 2 are XORed with 100, 107 and 114. Running the method a second time
        /// with the same key gives back the input.
        /// </summary>
        static string _xx___xx__xxxx_x_x_x____(string text, string key)
        {
            char b = (char)(key[0] + key[1] + key[2] + key[3]);
            var bytes = text.ToCharArray();
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = (char)(bytes[i] ^ (b + i * 7) % 255);

            return new string(bytes);
        }

        /// <summary>
        /// Formats a range from the first DateTime to the second. The first bool treats the range
        /// as whole days. The last bool picks Localization.FormatShortDate instead of the other
        /// formatter. The bool before it allows the year to be shown, but on the second part only
        /// when the two years differ.
        /// </summary>
        public static string ____x_xx_x_x__xx_xx___(DateTime _____xx_x_x___x__x___xx, DateTime _x____xxxxxx__x_xxx_x_x_, bool ____xx_xxx_x__xx___xx_, bool _xx_xx_xxxx___xx_xxx_xxx = true, bool ____x_____x___x_____xx_x = false, bool _xx_xx_xxxx___xx_x__x_xx = false)
        {
            if (____xx_xxx_x__xx___xx_)
            {
                var ts = _x____xxxxxx__x_xxx_x_x_ - _____xx_x_x___x__x___xx;
                // In whole-day mode, an end exactly one day later shows a single date. Any other
                // span shows the start and the day before the end. For example, a start of the 3rd
                // and an end of the 6th shows the 3rd and the 5th. The check is for an exact
                // match, so 1 day and 1 second takes the range path.
                if (ts.TotalDays == 1)
                {
                    if (_xx_xx_xxxx___xx_x__x_xx)
                        return ___xx_xxx_________xx_x__.Localization.FormatShortDate(_____xx_x_x___x__x___xx, true, ____x_____x___x_____xx_x);
                    return _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._______x____xxx____xx__x(_____xx_x_x___x__x___xx, _xx_xx_xxxx___xx_xxx_xxx, true, ____x_____x___x_____xx_x);
                }
                // The year comparison uses the start year and the shifted end date ts1, not the
                // original end.
                var ts1 = _x____xxxxxx__x_xxx_x_x_ - TimeSpan.FromDays(1);
                if (_xx_xx_xxxx___xx_x__x_xx)
                    return ___xx_xxx_________xx_x__.Localization.FormatShortDate(_____xx_x_x___x__x___xx, true, ____x_____x___x_____xx_x) + ___x__x__xx_xxx_x___xx__("b⁚p", "") + ___xx_xxx_________xx_x__.Localization.FormatShortDate(ts1, true, (____x_____x___x_____xx_x && (_____xx_x_x___x__x___xx.Year != ts1.Year)));
                return _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._______x____xxx____xx__x(_____xx_x_x___x__x___xx, _xx_xx_xxxx___xx_xxx_xxx, true, ____x_____x___x_____xx_x) + ___x__x__xx_xxx_x___xx__("8\u200C\u0006", "1\"Òñ&:\u009DÏ±¥\u0099Ô'\u0002") + _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._______x____xxx____xx__x(ts1, _xx_xx_xxxx___xx_xxx_xxx, true, (____x_____x___x_____xx_x && (_____xx_x_x___x__x___xx.Year != ts1.Year)));
            }
            // A range inside one calendar day keeps the start part in full and passes false, false
            // for the end part, so the second date is shortened.
            if (_____xx_x_x___x__x___xx.Year == _x____xxxxxx__x_xxx_x_x_.Year && _____xx_x_x___x__x___xx.DayOfYear == _x____xxxxxx__x_xxx_x_x_.DayOfYear)
            {
                if (_xx_xx_xxxx___xx_x__x_xx)
                    return ___xx_xxx_________xx_x__.Localization.FormatShortDate(_____xx_x_x___x__x___xx, true, ____x_____x___x_____xx_x, true) + ___x__x__xx_xxx_x___xx__("ä⃘ò", "") + ___xx_xxx_________xx_x__.Localization.FormatShortDate(_x____xxxxxx__x_xxx_x_x_, false, false, true);
                return _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._______x____xxx____xx__x(_____xx_x_x___x__x___xx, _xx_xx_xxxx___xx_xxx_xxx, true, ____x_____x___x_____xx_x, true) + ___x__x__xx_xxx_x___xx__("%‟3", "ii4ýO") + ___xx_xxx_________xx_x__.Localization.FormatShortDate(_x____xxxxxx__x_xxx_x_x_, false, false, true);
            }
            if (_xx_xx_xxxx___xx_x__x_xx)
                return ___xx_xxx_________xx_x__.Localization.FormatShortDate(_____xx_x_x___x__x___xx, true, ____x_____x___x_____xx_x, true) + ___x__x__xx_xxx_x___xx__("r⁊@", "e?Ëáw\u0098Ë\u009AÜr98") + ___xx_xxx_________xx_x__.Localization.FormatShortDate(_x____xxxxxx__x_xxx_x_x_, true, (____x_____x___x_____xx_x && (_____xx_x_x___x__x___xx.Year != _x____xxxxxx__x_xxx_x_x_.Year)), true);
            return _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._______x____xxx____xx__x(_____xx_x_x___x__x___xx, _xx_xx_xxxx___xx_xxx_xxx, true, ____x_____x___x_____xx_x, true) + ___x__x__xx_xxx_x___xx__("_ₕ\u00AD", "\u008E¦Á\u0088\\Ûl;¿þF5") + _xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx._______x____xxx____xx__x(_x____xxxxxx__x_xxx_x_x_, _xx_xx_xxxx___xx_xxx_xxx, true, (____x_____x___x_____xx_x && (_____xx_x_x___x__x___xx.Year != _x____xxxxxx__x_xxx_x_x_.Year)), true);
        }

        /// <summary>
        /// Replaces any pending item with a new one that has a fresh Guid, no values in the two
        /// null slots and false for the last flag. It then runs the refresh call and returns the
        /// new id so callers can find the item later.
        /// </summary>
        public Guid ___x_xxxxx___x__x__xx__x(string _xxxxxx_x_xx_x__x__xx___, string __x_xx__x____x_x__xxxxx_, DateTime _xxxxx_x___xxxx__xx__xx_, DateTime ___xx_xx__xx__xx_____x_, bool _xx_xxxx_xxxx__xx____x__)
        {
            ____x__xx________x__x___ = new _____x_x___x_xxxx_x__x(Guid.NewGuid(), _xxxxxx_x_xx_x__x__xx___, __x_xx__x____x_x__xxxxx_, _xxxxx_x___xxxx__xx__xx_, ___xx_xx__xx__xx_____x_, null, _xx_xxxx_xxxx__xx____x__, null, false);
            _x__x_xxxx_xxx__xxxxxxx_();
            return ____x__xx________x__x___.__x__xx__x__xx_xxxx__xx_;
        }

        /// <summary>
        /// Drops the pending item and refreshes, so the next row rebuild no longer adds it.
        /// </summary>
        public void __x__xx_x__x__x_x_x_x_xx()
        {
            ____x__xx________x__x___ = null;
            _x__x_xxxx_xxx__xxxxxxx_();
        }

        /// <summary>
        /// This accessor and the two below read the pending item directly. They throw
        /// NullReferenceException when no item has been created, or after it is cleared.
        /// </summary>
        public DateTime _xxx_xxx_x___x____xx__xx()
        {
            return ____x__xx________x__x___.____xx_x______xxxx__x__;
        }

        public DateTime _x__xx__x_x_x__x_x____()
        {
            return ____x__xx________x__x___._xx___x_xxx___xxx_x_x__;
        }

        public bool _xx_x__xxx___x__x_xx__x_()
        {
            return ____x__xx________x__x___._xxxx_xxx_xx_xxxxxx_xxx_;
        }

        /// <summary>
        /// Uses the same XOR scheme as the helper above, character for character.
        /// </summary>
        static string ___x__x__xx_xxx_x___xx__(string text, string key)
        {
            char b = (char)(key[0] + key[1] + key[2] + key[3]);
            var bytes = text.ToCharArray();
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = (char)(bytes[i] ^ (b + i * 7) % 255);
            return new string(bytes);
        }

        /// <summary>
        /// Rebuilds the rows for a time window. The list is always cleared first, so when the value
        /// is 2.5 or less the result is an empty list.
        /// </summary>
        void __xxxx_xx____x_xxx_x__x_(DateTime from,
            DateTime to,
            _x______xxx_x______xx bounds)
        {
            __x__x__x_x__xxx__x_x_x.Clear();

            if (__xxxxxxxxx_x_x_xxxx__x > 2.5)
            {
                // Both ends are converted to UTC before the query, so callers can pass local
                // times.
                var rs = _____x_______xx__xxx_x_x(from.ToUniversalTime(), to.ToUniversalTime());
                _____x_x___x_xxxx_x__x selectedT = null;

                if (___xxxx_x_xxx_xx_xxx_x != null)
                {
                    // SingleOrDefault throws if two items share the selected id. When one matches,
                    // both of its DateTime members move by the same offset, which keeps its length
                    // the same.
                    selectedT = rs.SingleOrDefault(t => t.__x__xx__x__xx_xxxx__xx_ == ___xxxx_x_xxx_xx_xxx_x);
                    if (selectedT != null)
                    {
                        selectedT.____xx_x______xxxx__x__ += _xx__xx_x_xxxx____x__x__;
                        selectedT._xx___x_xxx___xxx_x_x__ += _xx__xx_x_xxxx____x__x__;
                    }
                }

                // The pending item is added after the shift, so it is never moved, and it is then
                // sorted along with the others.
                if (____x__xx________x__x___ != null)
                    rs.Add(____x__xx________x__x___);

                // Rows are numbered 0, 1, 2 and so on in start-time order, and each row is laid
                // out against bounds as it is created.
                var rs1 = rs.OrderBy(t => t.____xx_x______xxxx__x__);
                int rowI = 0;
                foreach (var add in rs1)
                {
                    var row = new _x_xx__xx____x_xxxx_x(add, this);
                    __x__x__x_x__xxx__x_x_x.Add(row);
                    row.____x_x_x__x_xx__x_x___ = rowI;

                    row._xxxxxxx_x___x_x_____x_x(bounds);

                    rowI++;
                }
            }
        }

        /// <summary>
        /// Fills rect first, then draws a 0.5-thick line across its full width at half a unit below
        /// its top edge. Both draws use 0.
        /// </summary>
        private void __xxxxxxx__x_____xx_x__x(_x______xxx_x______xx rect)
        {
            _xxxx_xxxxx_x___xx_xxx_x.____x____xxx____xxxx_x__ = 0f;
            _xxxx_xxxxx_x___xx_xxx_x._xxxx_x__x__xx____x___ = __x_xx_xxxxx_xx_xxxx__.__x__xxx__x___x__x__x___;
            _xxxx_xxxxx_x___xx_xxx_x._xxx_____x_____x_____(rect, 0f, 0f)._xxxxx_x_x_xxx_____xxxx(0);

            _xxxx_xxxxx_x___xx_xxx_x.____x____xxx____xxxx_x__ = .5f;
            _xxxx_xxxxx_x___xx_xxx_x._x__xxxxxxx_x_xx___xx_xx = __x_xx_xxxxx_xx_xxxx__._x__x____xx_xx__xx_x__x_;
            _xxxx_xxxxx_x___xx_xxx_x.______x__x_xxx__xx__x_xx(_____xx_x__xx__xxxxx_xx_._xx__x___xxxxxxx____x___._x___x_x__x_x_x___xx____().___xxxx_x_xx___xxxxxx_(rect._x_xx_x_x_xxx_x__x__xxxx, rect.__xxx_xxxx_x___x__x___x_ + .5f).
                _xx__xx__xx_xx_x__xx__(rect._x_xx_x_x_xxx_x__x__xxxx + rect.___x_x____x______x_x_, rect.__xxx_xxxx_x___x__x___x_ + .5f).
                _x__x____xx__xx___x_xxx())._xxxxx_x_x_xxx_____xxxx(0);
        }

        /// <summary>
        /// Draws the rows in list order, which is start-time order from the rebuild.
        /// </summary>
        void _x_xxxx___x_xxxxx____x__(_x______xxx_x______xx bounds)
        {
            foreach (var row in __x__x__x_x__xxx__x_x_x)
                row._xxxx___xx_xxx___xx_x___(bounds);
        }

        /// <summary>
        /// Returns the midpoint of the matching row's two members, for example 40 and 60 gives 50.
        /// It returns null when no row matches and throws if more than one row has that id.
        /// </summary>
        public float? ____xxx_x__xx_____x_____(Guid _xx____x_x_xx_xxxx__x__)
        {
            var so = __x__x__x_x__xxx__x_x_x.SingleOrDefault(s => s._x__xx_xxx__x_x___x__x__.__x__xx__x__xx_xxxx__xx_ == _xx____x_x_xx_xxxx__x__);
            if (so == null)
                return null;
            return (so.___x_____x_xxx_x_xx___xx + so._x__x__xxxx____x_xx_xx__) / 2;
        }

        /// <summary>
        /// This property and the method below both return the same drawing object used for all the
        /// drawing above.
        /// </summary>
        internal __x__x_xx_xx_xxx_x_xx__ __x_x_xxx___x_xx_x___x_ => _xxxx_xxxxx_x___xx_xxx_x;

        public __x__x_xx_xx_xxx_x_xx__ ____x__x__x__x_x__xx___x()
        {
            return _xxxx_xxxxx_x___xx_xxx_x;
        }

        /// <summary>
        /// Returns the first field that is not null. The next property adds a third fallback after
        /// these two.
        /// </summary>
        public Guid? __xx_xx_x_x__x____x_xx => __xxxxxxx_x___x_x__x___ ?? __xx__x__xx_x_xxxxx_x__x;

        public Guid? _x__x__x__x_x_xxxx___xxx => __xx_xx_x_x__x____x_xx ?? _x___xx___xx_x__;
    }
}
