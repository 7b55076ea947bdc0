// Join: the localized text lookup as the files of this folder (54), of 010 (___x_xx_xx_xx_xx_x___x__, 11) and of 014 call it,
// WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(key, index, fallback) (380 calls, 7 files import
// it with using static), declared nowhere under this name. It is the built WelreLio.___xx_xxx_________xx_x__.Localization's
// GetText(key, index, useFallback): same arguments; the twins of these files (Dialogs/LinkInputDialog.cs ...) call
// Localizer.GetText(Decode(...), 0, false) in the same places. The language list, the default language (the preferences'
// language combo leaves it out of the list) and the date formatter (a date and five flags) are Localization's too.
namespace WelreLio._xxx_____xx_x_x_xx__x
{
    public static class _xxxxx__xxxxxxx_xx____xx
    {
        public static string GetText(string key, int index = 0, bool useFallback = false)
            => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, index, useFallback);

        public static System.Collections.Generic.List<string> Languages => WelreLio.___xx_xxx_________xx_x__.Localization.Languages;

        public static string FormatDate(System.DateTime date, bool showDay, bool showDayName, bool showYear, bool showTime, bool showSeconds)
            => WelreLio.___xx_xxx_________xx_x__.Localization.FormatDate(date, showDay, showDayName, showYear, showTime, showSeconds);
    }
}
