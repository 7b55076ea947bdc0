/*
 * Builds a display string for a calendar event: the summary, then a time range formatted from its
 * local start, local end and all-day flag, then the location and description when present. Each
 * part goes through the same helper with false and is followed by a fixed suffix, most of them
 * produced by the local XOR routine.
 */
using System.Linq;
using System.Text;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._xxxxxxxx_xx__x______;
using WelreLio;
using WelreLio.___xxxx____x___x___xx_x_;

namespace WelreLio._xxxxx_xx____x___x_____
{
    internal static class CalendarEventExtensions
    {
        public static string ToDisplayText(this BrainCalendarEvent calendarEvent)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(NetworkUtils._xx_x_xxxxx___xx_xxx("<¦") + Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x._xxx__x_x__xxxx__x__x___(calendarEvent.Summary, false) + DecodeString("\u0099", "\u0008D\u0099\u00AD;ß¼m`\u001DLÞÚ"));
            stringBuilder.Append(NetworkUtils._xx_x_xxxxx___xx_xxx("") + Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x._xxx__x_x__xxxx__x__x___(___xxxx____x___x___xx_x_._xx_x_xx_xxx___xx__x_x_x.IBrainView.__xxx_____x__xx______(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, true, true, false), false) + NetworkUtils._xx_x_xxxxx___xx_xxx(""));
            // Location and description are skipped when null or empty, so neither their text nor
            // their suffix appears.
            if (!string.IsNullOrEmpty(calendarEvent.Location))
            {
                stringBuilder.Append(Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x._xxx__x_x__xxxx__x__x___(calendarEvent.Location, false) + DecodeString("ÆÙ", "þÑÊ1 â\u0094h8\u0013"));
            }
            if (!string.IsNullOrEmpty(calendarEvent.Description))
            {
                stringBuilder.Append(Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x._xxx__x_x__xxxx__x__x___(calendarEvent.Description, false) + DecodeString("}", "\u0014Frª^úÌH\u00A0²oÓ\u001E"));
            }
            return stringBuilder.ToString();
        }

        private static string DecodeString(string text, string key)
        {
            // The seed is the sum of the key's first four chars, so the key needs at least four.
            // Because % binds tighter than ^, a seed of 300 masks char 2 with (300 + 14) % 255 =
            // 59.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
