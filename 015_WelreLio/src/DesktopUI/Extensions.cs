/*
 * Builds display text for a calendar event from its escaped summary, its formatted start–end time,
 * and its location and description when present, each followed by a decoded literal. The private
 * helper turns the stored literals back into text by reversing a per-character XOR.
 */
using System.Text;
using Ixlerio.Text;
using WelreLio.Core.Events;

namespace WelreLio.DesktopUI {
    internal static class Extensions {
        #region common

        public static string ToDisplayText(this CalendarEvent calendarEvent)
        {
            StringBuilder sb = new System.Text.StringBuilder();

            sb.Append(DecodeString("±¹", "¿\u0090Rïti\u001C0\n(Û2") + calendarEvent.Summary.EscapeText(false) + DecodeString("\u001A", "êâ\u009D¤xÆ\u0012"));
            sb.Append(DecodeString("8\u0001\t", "\u0095³ª'") + WelreLio.DesktopCore.Calendar.EventTimeFormat.Format(calendarEvent.LocalStartDateTime,
                calendarEvent.LocalEndDateTime,
                calendarEvent.IsAllDay,
                true, true, false).EscapeText(false) + DecodeString("É", "\tôqT\u0015dn\u001AP"));
            // Location and description are skipped when null or empty, so their trailing literals
            // are left out too.
            if (!string.IsNullOrEmpty(calendarEvent.Location))
                sb.Append(calendarEvent.Location.EscapeText(false) + DecodeString("\u009E\u0091", "Z¨LEF\u008CKìQNb\u000B"));
            if (!string.IsNullOrEmpty(calendarEvent.Description))
                sb.Append(calendarEvent.Description.EscapeText(false) + DecodeString("\u001A", ""));
            return sb.ToString();
        }
        #endregion
        private static string DecodeString(string text, string key)
        {
            // The sum of the first four key characters is cast to char, so it wraps modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is (seed + 7*i) % 255, so at i = 3 it is (seed + 21) % 255. XOR is its
                // own inverse, so the same key encodes and decodes.
                chars[i] =
                    (char)(chars[i] ^
                    ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
