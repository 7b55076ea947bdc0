/*
 * Draws time markers: text labels on padded background rectangles, plus paths placed at horizontal
 * positions worked out from DateTime values. When a second time is set, it also draws a bracket
 * between the two times, with that time's labels and the duration between them. Separate static
 * helpers turn time spans and date pairs into text, and two identical character-mask transforms
 * produce the strings they use. The class holds one item built from two strings and two DateTimes,
 * and each change to it calls `___xxxxx__xxx_xx___x__xx`. `_xxx_____xx_x____x____x` rebuilds a
 * sorted wrapper list, which later lookups and draws use in the same order.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__x__xxxxx_x_xx__x______;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx__x__xxxx_x__xxxxxx
{
    public partial class ____x________xxx__xxx__x : IStageController
    {
        /// <summary>
        /// Nothing is drawn unless `_x_xx_x__x_xxxxx_x___xxx` is true. Each label is created before
        /// its background, because the background rectangle is read from the label's measured
        /// bounds. The drawing state is then switched twice: once for the backgrounds and again for
        /// the paths. If you add shapes, keep each one after the state it needs.
        /// </summary>
        private void ___x__x____x__x___xx__xx()
        {
            if (!_x_xx_x__x_xxxxx_x___xxx) return;
            
            // x is the top edge for the first label, the smaller of the two objects'
            // `__x___xx____xx__x____x_x` values. Later labels and the bracket are offset from it.
            float x = Math.Min(__xx____xxxx_xxxxx__xx.__x___xx____xx__x____x_x, ___xxxx__x_xxxxxxx_xxx__.__x___xx____xx__x____x_x);
            // The anchor for the primary time. Time labels are placed 2 units to its left, and the
            // vertical path runs exactly through it.
            float ____x_x_xxxxx__xxxxxx_ = _x___x_xxxxxxxx___x_x_(_____x__xxxxx_xxx__xx___);

            ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx = ___xx_______xx___x_xxx.__xxx_x_xxxxxxx__xx_;

            _x_xx__xx_____x_x__x__x_ __xxx = _xxx_xxxx__x_x_xxx__xx(_____x__xxxxx_xxx__xx___.ToString(_x___x___xx_x_____xxx_x("\u0094\u00ADªÎ\u0091Ð$rk`Y", "\u0091\u0014+\t\u000C\u0005G\nú¬Ô+Ê")), ____x_x_xxxxx__xxxxxx_ - 2, x, 1, -1, 10.8f, _xxxx__x_xx__x_x_xxxxx__.________xxxxx______xxxx, null, false, true, 0, null);
            // Both start as null so that the null checks below skip labels that were never built.
            _x_xx__xx_____x_x__x__x_ _xxx = null;
            _x_xx__xx_____x_x__x__x_ ____ = null;
            // The second label is only built while `__x__xxx__xx__xxxx___` is below 1440. Its top
            // is x plus the first label's `__x__x_x__x_xxxx_x____xx` value, so it stacks directly
            // under the first label.
            if (__x__xxx__xx__xxxx___ < 1440)
            {
                _xxx = _xxx_xxxx__x_x_xxx__xx(_____x__xxxxx_xxx__xx___.ToString(_x___x___xx_x_____xxx_x("\u0096n7yv\u0002]D", "\u001A=ö°0")), ____x_x_xxxxx__xxxxxx_ - 2, x + __xxx.__xx_xxxx____x__xx__xx_x.__x__x_x__x_xxxx_x____xx, 1, -1, 10.8f, _xxxx__x_xx__x_x_xxxxx__.________xxxxx______xxxx, null, false, true, 0, null);
            }

            // y starts from the first label's rectangle and becomes the top of the vertical path,
            // unless a second label replaces it below.
            float y = __xxx._x_xx_xxx____xx__xxxx_xx._x_x_xxxx__x_xxx____x_x_;
            _x_x_x____xx_xx__x___x_ __xx = __xxx._x_xx_xxx____xx__xxxx_xx;
            __xx.__xx_x_x_x___x________ -= 2;
            __xx._xx_x___x_____x____x__x += 4;

            ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = 0;
            ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx = ___xx_______xx___x_xxx.__xxxxxxxxx__x_x__x_xx__;

            // Every label background in this method passes 1005, and every path passes 1007. New
            // shapes of the same kind should pass the same arguments.
            ___xxx_xx___xx____xxxx_x.____xx_x___xx_xxxx_xxx__(__xx, 0, 0)._x___x_x__x_x_xx__x_x_xx(1005);


            if (_xxx != null)
            {
                // When the second label exists, the path starts from that label's rectangle, so
                // the line clears both labels.
                y = _xxx._x_xx_xxx____xx__xxxx_xx._x_x_xxxx__x_xxx____x_x_;
                _x_x_x____xx_xx__x___x_ ______ = _xxx._x_xx_xxx____xx__xxxx_xx;
                ______.__xx_x_x_x___x________ -= 2;
                ______._xx_x___x_____x____x__x += 4;

                ___xxx_xx___xx____xxxx_x.____xx_x___xx_xxxx_xxx__(______, 0, 0)._x___x_x__x_x_xx__x_x_xx(1005);
            }


            ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = 1;

            ___xxx_xx___xx____xxxx_x._xx_x__x____xxxxxxxxx = ___xx_______xx___x_xxx._xxx_xxxx_x_x_x_x_x__;

            ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx = ___x_xx__x__xxx_xxx_x__x.____xxxx__xxxxxxx___xx_x;

            // With no second time, the line runs down to the larger of the two objects'
            // `_x_x_xxxx__x_xxx____x_x_` values. With a second time, it stops 10.8 units (the
            // label size passed above) below the labels, and the bracket continues from there.
            if (_xxxxxxx_x___xx_x__x_ == null)
            {
                y = Math.Max(__xx____xxxx_xxxxx__xx._x_x_xxxx__x_xxx____x_x_, ___xxxx__x_xxxxxxx_xxx__._x_x_xxxx__x_xxx____x_x_);
            }
            else
            {
                y += 10.8f;
            }
            // This path is a single vertical segment at the primary anchor, from x down to y.
            ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(_xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_().__x_x__xxxxx__x__x_xx_x(____x_x_xxxxx__xxxxxx_, x)._x_xx____xxx_______x_xx_(____x_x_xxxxx__xxxxxx_, y)._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(1007);

            if (_xxxxxxx_x___xx_x__x_ != null)
            {
                // The second time comes from the item's value passed through two helpers. Its
                // horizontal position uses the same mapping as the primary anchor.
                DateTime otherTime = _xxx_x___xx___xxxx_x__xx(_x__xxx_xx__x___xxx_x_x(_xxxxxxx_x___xx_x__x_.Value.__xx_x_xx_xx__x__xx__xx_));
                float otherX = _x___x_xxxxxxxx___x_x_(otherTime);

                // The bracket starts where the vertical line ended: x takes the old y, and y drops
                // to the same lower bound as in the no-second-time case. Example: anchor 100,
                // otherX 160, x 40, y 300 gives segments from 100,40 to 160,40 and then from
                // 160,40 to 160,300. The last call moves back to 100,40.
                x = y;
                y = Math.Max(__xx____xxxx_xxxxx__xx._x_x_xxxx__x_xxx____x_x_, ___xxxx__x_xxxxxxx_xxx__._x_x_xxxx__x_xxx____x_x_);

                ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = 1;

                ___xxx_xx___xx____xxxx_x._xx_x__x____xxxxxxxxx = ___xx_______xx___x_xxx._xxx_xxxx_x_x_x_x_x__;

                ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(_xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_().__x_x__xxxxx__x__x_xx_x(____x_x_xxxxx__xxxxxx_, x)._x_xx____xxx_______x_xx_(otherX, x)._x_xx____xxx_______x_xx_(otherX, y).__x_x__xxxxx__x__x_xx_x(____x_x_xxxxx__xxxxxx_, x)._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(1007);

                // Labels for the second time begin 2 units below the horizontal bracket line.
                x += 2;

                ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx = ___xx_______xx___x_xxx.__xxx_x_xxxxxxx__xx_;

                __xxx = null;
                if (otherTime != _____x__xxxxx_xxx__xx___)
                {
                    float dateWidth = 0;
                    if (otherTime.Date != _____x__xxxxx_xxx__xx___.Date)
                    {
                        __xxx = _xxx_xxxx__x_x_xxx__xx(otherTime.ToString(_x___x___xx_x_____xxx_x("", "")), otherX - 2, x, 1, -1, 10.8f, _xxxx__x_xx__x_x_xxxxx__.________xxxxx______xxxx, null, false, true, 0, null);
                        // The time label goes below the date label by this amount. When no date
                        // label was built, it stays 0, so the time label sits at x.
                        dateWidth = __xxx.__xx_xxxx____x__xx__xx_x.__x__x_x__x_xxxx_x____xx;
                    }

                    // The difference is negative when the second time comes first, so the sign is
                    // flipped before formatting. Example: -90 minutes becomes 90 minutes, which
                    // the formatter shows as one hours part.
                    TimeSpan difference = otherTime - _____x__xxxxx_xxx__xx___;
                    if (difference.TotalSeconds < 0)
                    {
                        difference = TimeSpan.FromSeconds(-difference.TotalSeconds);
                    }
                    string durationText = _x_xx_xxxx_x__x_xxxxxx__(difference);
                    // The duration label is anchored 2 units right of otherX, while the time
                    // labels sit 2 units left of their anchor. It passes -1 where the time labels
                    // pass 1.
                    ____ = _xxx_xxxx__x_x_xxx__xx(durationText, otherX + 2, x, -1, -1, 10.8f, _xxxx__x_xx__x_x_xxxxx__.________xxxxx______xxxx, null, false, true, 0, null);

                    _xxx = null;
                    if (__x__xxx__xx__xxxx___ < 1440)
                    {
                        _xxx = _xxx_xxxx__x_x_xxx__xx(otherTime.ToString(_x___x___xx_x_____xxx_x("", "")), otherX - 2, x + dateWidth, 1, -1, 10.8f, _xxxx__x_xx__x_x_xxxxx__.________xxxxx______xxxx, null, false, true, 0, null);
                    }
                }

                ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = 0;
                ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx = ___xx_______xx___x_xxx.__xxxxxxxxx__x_x__x_xx__;

                if (__xxx != null)
                {
                    __xx = __xxx._x_xx_xxx____xx__xxxx_xx;
                    __xx.__xx_x_x_x___x________ -= 2;
                    __xx._xx_x___x_____x____x__x += 4;
                    ___xxx_xx___xx____xxxx_x.____xx_x___xx_xxxx_xxx__(__xx, 0, 0)._x___x_x__x_x_xx__x_x_xx(1005);
                }

                if (_xxx != null)
                {
                    _x_x_x____xx_xx__x___x_ timeBackground = _xxx._x_xx_xxx____xx__xxxx_xx;
                    timeBackground.__xx_x_x_x___x________ -= 2;
                    timeBackground._xx_x___x_____x____x__x += 4;
                    ___xxx_xx___xx____xxxx_x.____xx_x___xx_xxxx_xxx__(timeBackground, 0, 0)._x___x_x__x_x_xx__x_x_xx(1005);
                }

                if (____ != null)
                {
                    _x_x_x____xx_xx__x___x_ durationBackground = ____._x_xx_xxx____xx__xxxx_xx;
                    durationBackground.__xx_x_x_x___x________ -= 2;
                    durationBackground._xx_x___x_____x____x__x += 4;
                    ___xxx_xx___xx____xxxx_x.____xx_x___xx_xxxx_xxx__(durationBackground, 0, 0)._x___x_x__x_x_xx__x_x_xx(1005);
                }
            }

        }

        /// <summary>
        /// Builds one part per unit, in the order days, hours, minutes, and joins the parts with a
        /// separator. Days counts whole days and may exceed 30, while Hours and Minutes are
        /// components in 0–23 and 0–59. Seconds are dropped. A value of exactly 1 takes a branch
        /// that writes a fixed prefix instead of the number. Example: 1 day, 3 hours, 0 minutes, 45
        /// s gives two parts. Spans under one minute, or negative spans, produce an empty string.
        /// </summary>
        public static string _x_xx_xxxx_x__x_xxxxxx__(TimeSpan _x_x_x_xxxx___xxxx____x_)
        {
            List<string> _xxxx_xxxxx_xx_x__x_x = new List<string>();
            if (_x_x_x_xxxx___xxxx____x_.Days >= 1)
            {
                if (_x_x_x_xxxx___xxxx____x_.Days == 1)
                {
                    _xxxx_xxxxx_xx_x__x_x.Add(_x___x___xx_x_____xxx_x("i\u007F", "¿º<¡8Gí¶ý") + _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_x___x___xx_x_____xxx_x("Øú÷ÄÄÆØØê\u008F³\u00A0", "Ýì,\u0095\r\u001ANÑùÖ*"), 0, false));
                }
                else
                {
                    _xxxx_xxxxx_xx_x__x_x.Add(_x_x_x_xxxx___xxxx____x_.Days.ToString(_x___x___xx_x_____xxx_x("pu", "")) + _x___x___xx_x_____xxx_x("Þ", "H\u0091áCpeÑ") + _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_x___x___xx_x_____xxx_x("z\\Q&&86:H)\u0015\u0002ñ", ""), 0, false));
                }
            }

            if (_x_x_x_xxxx___xxxx____x_.Hours > 0)
            {
                if (_x_x_x_xxxx___xxxx____x_.Hours == 1)
                {
                    _xxxx_xxxxx_xx_x__x_x.Add(_x___x___xx_x_____xxx_x("ÕË", "kýÀº\u0095ô") + _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_x___x___xx_x_____xxx_x("-éêëùõÍÏ\u009FðÐ³¿", "Õ\\JüÇ<\u0015"), 0, false));
                }
                else
                {
                    _xxxx_xxxxx_xx_x__x_x.Add(_x_x_x_xxxx___xxxx____x_.Hours.ToString(_x___x___xx_x_____xxx_x("\u0010U", "N6+®R")) + _x___x___xx_x_____xxx_x("\u0019", "Ù{ìö") + _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_x___x___xx_x_____xxx_x("¯jgttvHH\u001As-<\"$", ""), 0, false));
                }
            }

            if (_x_x_x_xxxx___xxxx____x_.Minutes > 0)
            {
                if (_x_x_x_xxxx___xxxx____x_.Minutes == 1)
                {
                    _xxxx_xxxxx_xx_x__x_x.Add(_x___x___xx_x_____xxx_x("ðè", "2k-öå\nlÊÝÍ\u0082ï") + _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_x___x___xx_x_____xxx_x("\u000B\u000F\0\u0011\u0017ëçõ¹ÓÌÂÆÎ¤", "Ó@dæùÎ:\u0080\u0011NlÂZS"), 0, false));
                }
                else
                {
                    _xxxx_xxxxx_xx_x__x_x.Add(_x_x_x_xxxx___xxxx____x_.Minutes.ToString(_x___x___xx_x_____xxx_x("v\u000F", "")) + _x___x___xx_x_____xxx_x("ð", "") + _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_x___x___xx_x_____xxx_x("", "A¼\u0089\t0+âý¼\u0011"), 0, false));
                }
            }
            return string.Join(_x___x___xx_x_____xxx_x("DO", ""), _xxxx_xxxxx_xx_x__x_x);
        }

        /// <summary>
        /// The key is the sum of the first four characters of the second argument, cast to char
        /// (sums above 65535 wrap). Each character is XORed with (key + 7·index) % 255. The mask
        /// lies in 0–254, so only the low 8 bits change, and running the output through the same
        /// call restores the input. Example: key 300 gives masks 45, 52, 59. A second argument
        /// shorter than four characters throws IndexOutOfRangeException.
        /// </summary>
        private static string _x___x___xx_x_____xxx_x(string __x_x_xxxx___xxxxx_x_x, string _xxxx__x___xxxxxxxxxx__x)
        {
            char _xxx___xxx_____x_xx_xx = (char)(_xxxx__x___xxxxxxxxxx__x[0] + _xxxx__x___xxxxxxxxxx__x[1] + _xxxx__x___xxxxxxxxxx__x[2] + _xxxx__x___xxxxxxxxxx__x[3]);
            var ___x___x_x__x_xx_x__x__ = __x_x_xxxx___xxxxx_x_x.ToCharArray();
            for (int __x = 0; __x < ___x___x_x__x_xx_x__x__.Length; __x++)
            {
                ___x___x_x__x_xx_x__x__[__x] = (char)(___x___x_x__x_xx_x__x__[__x] ^ (_xxx___xxx_____x_xx_xx + __x * 7) % 255);
            }
            return new string(___x___x_x__x_xx_x__x__);
        }

        /// <summary>
        /// Joins two DateTimes into one string with a separator between them.
        /// `_xx____x__x__x_xx__x_` picks which of the two formatter methods is used, and only the
        /// other formatter receives `___x_xxxx___x_x_x_x_x__`. The year flag for the second part is
        /// passed only when `__xx__xx__x_xx__xx__x__x` is set and the two years differ.
        /// </summary>
        public static string _x_xx__x_xxx__x_____x__(DateTime _xxxxxxxx_xxxxxx__x_xx_x, DateTime __xx__xxx_x__x_x__xx__x_, bool __x__x_x__x_x_xx__xx, bool ___x_xxxx___x_x_x_x_x__ = true, bool __xx__xx__x_xx__xx__x__x = false, bool _xx____x__x__x_xx__x_ = false)
        {
            if (__x__x_x__x_x_xx__xx)
            {
                TimeSpan ___ = __xx__xxx_x__x_x__xx__x_ - _xxxxxxxx_xxxxxx__x_xx_x;
                // TotalDays is a double compared exactly, so only a gap of exactly 24 hours
                // collapses to the start alone. A gap of 24 h 1 min takes the range branch.
                if (___.TotalDays == 1)
                {
                    if (_xx____x__x__x_xx__x_)
                    {
                        return _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxx______________x___x(_xxxxxxxx_xxxxxx__x_xx_x, true, __xx__xx__x_xx__xx__x__x, false, false);
                    }
                    return _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxxx_x__x_xx_xx_x_xxxx(_xxxxxxxx_xxxxxx__x_xx_x, ___x_xxxx___x_x_x_x_x__, true, __xx__xx__x_xx__xx__x__x, false, false);
                }
                else
                {
                    // The end is treated as exclusive here, so the second part shows the day
                    // before it. Example: day 1 midnight to day 4 midnight shows day 1 to day 3.
                    DateTime _xxx_xx___xx_x_x = __xx__xxx_x__x_x__xx__x_.Subtract(TimeSpan.FromDays(1));
                    if (_xx____x__x__x_xx__x_)
                    {
                        return _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxx______________x___x(_xxxxxxxx_xxxxxx__x_xx_x, true, __xx__xx__x_xx__xx__x__x, false, false) + __x_x____x__x_xx__xxx_xx("à⃔î", "") + _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxx______________x___x(_xxx_xx___xx_x_x, true, (__xx__xx__x_xx__xx__x__x && _xxxxxxxx_xxxxxx__x_xx_x.Year != _xxx_xx___xx_x_x.Year), false, false);
                    }
                    else
                    {
                        return _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxxx_x__x_xx_xx_x_xxxx(_xxxxxxxx_xxxxxx__x_xx_x, ___x_xxxx___x_x_x_x_x__, true, __xx__xx__x_xx__xx__x__x, false, false) + __x_x____x__x_xx__xxx_xx("8\u200C\u0006", "") + _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxxx_x__x_xx_xx_x_xxxx(_xxx_xx___xx_x_x, ___x_xxxx___x_x_x_x_x__, true, (__xx__xx__x_xx__xx__x__x && _xxxxxxxx_xxxxxx__x_xx_x.Year != _xxx_xx___xx_x_x.Year), false, false);
                    }
                }
            }
            else if (_xxxxxxxx_xxxxxx__x_xx_x.Year == __xx__xxx_x__x_x__xx__x_.Year && _xxxxxxxx_xxxxxx__x_xx_x.DayOfYear == __xx__xxx_x__x_x__xx__x_.DayOfYear)
            {
                // Same calendar day (both Year and DayOfYear equal). Only the start part depends
                // on `_xx____x__x__x_xx__x_`. The end part always uses `__xxx______________x___x`
                // with both year flags false.
                if (_xx____x__x__x_xx__x_)
                {
                    return _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxx______________x___x(_xxxxxxxx_xxxxxx__x_xx_x, true, __xx__xx__x_xx__xx__x__x, true, false) + __x_x____x__x_xx__xxx_xx("\u0019⁓g", "ÓË=\\Á¨¼\u001D-\u001F") + _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxx______________x___x(__xx__xxx_x__x_x__xx__x_, false, false, true, false);
                }
                return _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxxx_x__x_xx_xx_x_xxxx(_xxxxxxxx_xxxxxx__x_xx_x, ___x_xxxx___x_x_x_x_x__, true, __xx__xx__x_xx__xx__x__x, true, false) + __x_x____x__x_xx__xxx_xx("\u0097₭å", "¿<\u001B\u00A0æ1") + _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxx______________x___x(__xx__xxx_x__x_x__xx__x_, false, false, true, false);
            }
            else if (_xx____x__x__x_xx__x_)
            {
                // Different days with the flag clear. Both parts use `__xxx______________x___x`,
                // and the fourth argument is true here, while the first branch passes false.
                return _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxx______________x___x(_xxxxxxxx_xxxxxx__x_xx_x, true, __xx__xx__x_xx__xx__x__x, true, false) + __x_x____x__x_xx__xxx_xx("ñ\u20CBÿ", "·¨h\t\u0097>t") + _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxx______________x___x(__xx__xxx_x__x_x__xx__x_, true, (__xx__xx__x_xx__xx__x__x && _xxxxxxxx_xxxxxx__x_xx_x.Year != __xx__xxx_x__x_x__xx__x_.Year), true, false);
            }
            return _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxxx_x__x_xx_xx_x_xxxx(_xxxxxxxx_xxxxxx__x_xx_x, ___x_xxxx___x_x_x_x_x__, true, __xx__xx__x_xx__xx__x__x, true, false) + __x_x____x__x_xx__xxx_xx("¥\u209F³", "n\u00ADÉ\u009F<Øóij¯") + _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.__xxxx_x__x_xx_xx_x_xxxx(__xx__xxx_x__x_x__xx__x_, ___x_xxxx___x_x_x_x_x__, true, (__xx__xx__x_xx__xx__x__x && _xxxxxxxx_xxxxxx__x_xx_x.Year != __xx__xxx_x__x_x__xx__x_.Year), true, false);
        }

        /// <summary>
        /// Replaces any held item with a new one that has a fresh Guid, null in two slots and false
        /// in the last. It then calls `___xxxxx__xxx_xx___x__xx`. The returned Guid matches the
        /// item's `__x___x___x___xxxxxxx`, which the list lookups compare against.
        /// </summary>
        public Guid ____xxx__xxx___x__xxxxx_(string _xx_xx___xx____x_x_x___x, string _xx_x__x__x_x_x_x____x_, DateTime __x__x_xxx_xxx_x__x_xx__, DateTime _x___x_xxxxx___x_x_x_xx, bool _x_xx_x_xx_xx______xx)
        {
            _xxxx_xxxx____xx__xxx__x = new _x__x__x_xx_xxxxx__xx___(Guid.NewGuid(), _xx_xx___xx____x_x_x___x, _xx_x__x__x_x_x_x____x_, __x__x_xxx_xxx_x__x_xx__, _x___x_xxxxx___x_x_x_xx, null, _x_xx_x_xx_xx______xx, null, false);
            ___xxxxx__xxx_xx___x__xx();
            return _xxxx_xxxx____xx__xxx__x.__x___x___x___xxxxxxx;
        }

        /// <summary>
        /// After this, the three getters that read the held item throw NullReferenceException until
        /// `____xxx__xxx___x__xxxxx_` creates a new one.
        /// </summary>
        public void _xx____x__xxx_x_xx_xx_x_()
        {
            _xxxx_xxxx____xx__xxx__x = null;
            ___xxxxx__xxx_xx___x__xx();
        }

        /// <summary>
        /// Requires a held item; with none, this dereferences null.
        /// </summary>
        public DateTime _x__xxxx____xx____x__x__()
        {
            return _xxxx_xxxx____xx__xxx__x._x_xxx_xx__x__xx__xx_x_;
        }

        /// <summary>
        /// Performs the same character-mask transform as `_x___x___xx_x_____xxx_x`, with the same
        /// four-character requirement on the second argument.
        /// </summary>
        private static string __x_x____x__x_xx__xxx_xx(string _xxx_x__x__xx____xxx__x, string _xxx__xxx_xxxx_____x_x)
        {
            char _xxx___xxx_____x_xx_xx = (char)(_xxx__xxx_xxxx_____x_x[0] + _xxx__xxx_xxxx_____x_x[1] + _xxx__xxx_xxxx_____x_x[2] + _xxx__xxx_xxxx_____x_x[3]);
            var ___x___x_x__x_xx_x__x__ = _xxx_x__x__xx____xxx__x.ToCharArray();
            for (int __x = 0; __x < ___x___x_x__x_xx_x__x__.Length; __x++)
            {
                ___x___x_x__x_xx_x__x__[__x] = (char)(___x___x_x__x_xx_x__x__[__x] ^ (_xxx___xxx_____x_xx_xx + __x * 7) % 255);
            }
            return new string(___x___x_x__x_xx_x__x__);
        }

        public DateTime _xxxx_xxxxx______x_()
        {
            return _xxxx_xxxx____xx__xxx__x._x__x___xxx__xx_xxxx_x_;
        }

        public bool _xx___x___xxx_xx_x_xxxx()
        {
            return _xxxx_xxxx____xx__xxx__x.___x_x___xxx_x____x__xx;
        }

        /// <summary>
        /// The list is always cleared, and it is refilled only while `___x___x__x_xxx____x_x_`
        /// exceeds 2.5. The range is converted to UTC before the items are fetched. Each wrapper
        /// gets this instance, a zero-based index equal to its position in the sorted order, and
        /// the rectangle.
        /// </summary>
        private void _xxx_____xx_x____x____x(DateTime _x__x_x_xxxx____xxx_x__, DateTime _____xxxx________x__xx_, _x_x_x____xx_xx__x___x_ __xx_xx_xx_x__xx__xxx_x_)
        {
            _____x_x_xx__x_xx_xx___x.Clear();

            if (___x___x__x_xxx____x_x_ > 2.5)
            {
                var _xxxx__xx___x_x_x____ = ____x_x_xx_x__x_xxx__(_x__x_x_xxxx____xxx_x__.ToUniversalTime(), _____xxxx________x__xx_.ToUniversalTime());

                _x__x__x_xx_xxxxx__xx___ ___x__x_xx________x_ = null;
                if (_xxxx__________xx__xxx_x != null)
                {
                    // SingleOrDefault throws InvalidOperationException if more than one fetched
                    // item has the Guid. No match skips the shift. A match has both times moved by
                    // `__x___x______x___x_xxx`, which keeps its length; the fetched object itself
                    // is changed.
                    ___x__x_xx________x_ = _xxxx__xx___x_x_x____.Where(___x__x_x__x_x_x__x__xxx => ___x__x_x__x_x_x__x__xxx.__x___x___x___xxxxxxx == _xxxx__________xx__xxx_x).SingleOrDefault();

                    if (___x__x_xx________x_ != null)
                    {
                        ___x__x_xx________x_._x_xxx_xx__x__xx__xx_x_ += __x___x______x___x_xxx;
                        ___x__x_xx________x_._x__x___xxx__xx_xxxx_x_ += __x___x______x___x_xxx;
                    }
                }

                // The held item joins the fetched ones, so the sort places it by its own
                // `_x_xxx_xx__x__xx__xx_x_`.
                if (_xxxx_xxxx____xx__xxx__x != null)
                {
                    _xxxx__xx___x_x_x____.Add(_xxxx_xxxx____xx__xxx__x);
                }
                // OrderBy is stable, so items with equal values keep their fetch order, and the
                // held item comes after them.
                var _x_x___x__x__x_x_x__x__x = _xxxx__xx___x_x_x____.OrderBy(_xx_x__x___xx_x_x__ => _xx_x__x___xx_x_x__._x_xxx_xx__x__xx__xx_x_);
                int ___xx_xx___x_x_xxx = 0;
                foreach (_x__x__x_xx_xxxxx__xx___ _xxx___x_x_x__xxxx_ in _x_x___x__x__x_x_x__x__x)
                {
                    ____xx_x___x__xx_xxxxxx_ ___xxx_xxxxxxxx___x_x = new ____xx_x___x__xx_xxxxxx_(_xxx___x_x_x__xxxx_, this);
                    _____x_x_xx__x_xx_xx___x.Add(___xxx_xxxxxxxx___x_x);
                    ___xxx_xxxxxxxx___x_x._xx_____xx_x_x_xxxxx_xx = ___xx_xx___x_x_xxx;
                    ___xxx_xxxxxxxx___x_x._x_x_x_x_x___xxxxx___xx_(__xx_xx_xx_x__xx__xxx_x_);
                    ___xx_xx___x_x_xxx++;
                }
            }
        }

        /// <summary>
        /// Fills the rectangle first. Then, at 0.5, it strokes a horizontal line across the
        /// rectangle's full width, from left to left plus width, 0.5 below its
        /// `__x___xx____xx__x____x_x`.
        /// </summary>
        private void __xx_xx_xxx___x__x_x__(_x_x_x____xx_xx__x___x_ _xx___xxx_xx___x____x___)
        {
            ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = 0;
            ___xxx_xx___xx____xxxx_x._x_xx_x__xx_________x_xx = ___xx_______xx___x_xxx._xxx_x______x_x_x_xx__x_;

            ___xxx_xx___xx____xxxx_x.____xx_x___xx_xxxx_xxx__(_xx___xxx_xx___x____x___, 0, 0)._x___x_x__x_x_xx__x_x_xx(0);

            ___xxx_xx___xx____xxxx_x._xxxxx___xxx_x___xx_x___ = 0.5f;

            ___xxx_xx___xx____xxxx_x._xx_x__x____xxxxxxxxx = ___xx_______xx___x_xxx.__xxxxx_xxxxxx_xx__xxx_x;

            ___xxx_xx___xx____xxxx_x._x_x_xx_xx_xxxxxxx_xx_xx(_xx__xx_xx_xx__xxx__x_x.___xxxx___xxxxx_x___.__x__x_x_x_x__x__x_xxxx_().__x_x__xxxxx__x__x_xx_x(_xx___xxx_xx___x____x___.__xx_x_x_x___x________, _xx___xxx_xx___x____x___.__x___xx____xx__x____x_x + 0.5f)._x_xx____xxx_______x_xx_(_xx___xxx_xx___x____x___.__xx_x_x_x___x________ + _xx___xxx_xx___x____x___._xx_x___x_____x____x__x, _xx___xxx_xx___x____x___.__x___xx____xx__x____x_x + 0.5f)._xxx___xx_x_xx____xx_x_())._x___x_x__x_x_xx__x_x_xx(0);
        }

        /// <summary>
        /// Visits the wrappers in the sorted order set by `_xxx_____xx_x____x____x`. The list is
        /// empty when that method skipped building it.
        /// </summary>
        private void _xx_____x_____xxx_x___(_x_x_x____xx_xx__x___x_ _xxx__xxx_x_x_____xxx__x)
        {
            foreach (____xx_x___x__xx_xxxxxx_ __xx_x_x___x_xxxxxxx_xxx in _____x_x_xx__x_xx_xx___x)
            {
                __xx_x_x___x_xxxxxxx_xxx.____x___xx_x__x_x_xx__x(_xxx__xxx_x_x_____xxx__x);
            }
        }

        /// <summary>
        /// Returns null when no wrapper holds an item with this Guid, and throws if more than one
        /// does. Otherwise it returns the midpoint of the wrapper's two values. Example: 100 and
        /// 140 give 120.
        /// </summary>
        public float? _x_x_xx_xxxx_xx_x_x_x(Guid _x_xx__xx_xxx__x_x____x)
        {
            var __xx_x_x___x_xxxxxxx_xxx = _____x_x_xx__x_xx_xx___x.Where(____x_x___xxxx_xxx_xxx_x => ____x_x___xxxx_xxx_xxx_x._x_xx__xxx__x_x_xxxxx___.__x___x___x___xxxxxxx == _x_xx__xx_xxx__x_x____x).SingleOrDefault();
            if (__xx_x_x___x_xxxxxxx_xxx == null)
            {
                return default(float?);
            }

            return (__xx_x_x___x_xxxxxxx_xxx._x_________x__xx___xxxx + __xx_x_x___x_xxxxxxx_xxx._xxxx__x_x____x____xxxxx) / 2f;
        }

        /// <summary>
        /// This property and the method below return the same field.
        /// </summary>
        internal __xx__xx_x_____xxx__x_xx __x__x_xx_x_x_xxx_x_x__ => ___xxx_xx___xx____xxxx_x;

        public __xx__xx_x_____xxx__x_xx __xxx_x_x____x_x_x_() => ___xxx_xx___xx____xxxx_x;

        /// <summary>
        /// A value assigned through `__x__xx__xx___xxx_` wins. Otherwise the result falls back to
        /// `___x___x_xxxx_xxxxx___xx`.
        /// </summary>
        public Guid? ________xxxx___x_x_xx__ 
        {
            get 
            {
                if (!___xxx___x_xxxxxxxxxx_xx.HasValue)
                {
                    return ___x___x_xxxx_xxxxx___xx;
                }
                return ___xxx___x_xxxxxxxxxx_xx;
            }
        }

        /// <summary>
        /// Adds a third fallback level. The result is null only when the setter's field,
        /// `___x___x_xxxx_xxxxx___xx` and `_x_x_xxxxx_x_x_x____xx_x` are all empty.
        /// </summary>
        public Guid? ___x___xx__xxxxxxxx__x__
        {
            get 
            {
                if (!________xxxx___x_x_xx__.HasValue)
                { 
                    return _x_x_xxxxx_x_x_x____xx_x;
                }
                return ________xxxx___x_x_xx__;
            }
        }
        /// <summary>
        /// The setter of `__x__xx__xx___xxx_` writes this together with the backing field.
        /// </summary>
        public Guid? _x_x_xxxxx_x_x_x____xx_x { get; private set; }

        /// <summary>
        /// Writes both fields before the refresh, so the fallback getters see the new value.
        /// Assigning null clears both, and the getters then fall back to
        /// `___x___x_xxxx_xxxxx___xx`.
        /// </summary>
        public Guid? __x__xx__xx___xxx_ 
        {
            get
            {
                return ___xxx___x_xxxxxxxxxx_xx;
            }
            set
            {
                ___xxx___x_xxxxxxxxxx_xx = value;
                _x_x_xxxxx_x_x_x____xx_x = value;

                ___xxxxx__xxx_xx___x__xx();
            }
        }
    }
}
