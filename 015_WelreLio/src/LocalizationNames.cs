// Joins the scrambled name WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____ (about 330 calls in 010, 014, 015) to the built WelreLio.___xx_xxx_________xx_x__.Localization.
using System;
using System.Collections.Generic;
using Loc = WelreLio.___xx_xxx_________xx_x__.Localization;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public static class _xxxx_x_x__xx_x___x____
    {
        public static string GetText(string key, int index = 0, bool useFallback = false) => Loc.GetText(key, index, useFallback);
        public static string GetText(string key, params string[] args) => Loc.GetText(key, args);
        public static string GetText(string key, int index, params string[] args) => Loc.GetText(key, index, args);
        public static string FormatShortDate(DateTime date, bool showDate, bool showShortTime, bool showTime, bool showSeconds) => Loc.FormatShortDate(date, showDate, showShortTime, showTime, showSeconds);
    }
}
