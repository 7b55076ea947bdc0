/*
 * Builds an HTML summary of a calendar event from its summary, its local date range and, when
 * present, its location and description. Each value is HTML-encoded, and the markup between values
 * comes from DecodeString.
 */
using System;
using System.Text;

namespace WelreLio.Attachments
{
    /// <summary>
    /// Extensions for calendar events.
    /// </summary>
    internal static class CalendarEventExtensions
    {
        /// <summary>
        /// Obtains the full HTML summary of an event.
        /// </summary>
        /// <returns></returns>
        public static String ToHtmlSummary(this WelreLio.Core.Calendar.CalendarEvent calendarEvent)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(DecodeString("\u000F\u0013", "\u0080ûÕÙ¯'") + Ixlerio.Web.HtmlEncoder.Encode(calendarEvent.Summary, false) + DecodeString("N", "P\u0087'E8\u001B\\k"));

            // The range uses the local start and end times and the all-day flag.
            sb.Append(DecodeString("\t\u0012\u0018", "") + Ixlerio.Web.HtmlEncoder.Encode(WelreLio.Client.Formatting.DateFormatter.FormatRange(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, true, true, false), false) + DecodeString("`", ""));

            // A null or empty location adds nothing, not even its trailing markup.
            if (!string.IsNullOrEmpty(calendarEvent.Location))
            {
                sb.Append(Ixlerio.Web.HtmlEncoder.Encode(calendarEvent.Location, false) + DecodeString("º½", "WG3Þâgê"));
            }

            if (!string.IsNullOrEmpty(calendarEvent.Description))
            {
                sb.Append(Ixlerio.Web.HtmlEncoder.Encode(calendarEvent.Description, false) + DecodeString("\u0090", "Î~\u0088Ä¥Ò£"));
            }

            return sb.ToString();
        }

        private static string DecodeString(string encoded, string key)
        {
            // The seed is the sum of the first four key characters, so a shorter key throws.
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // The mask grows by 7 per position, modulo 255; for example, seed 100 at index 2
                // gives 114.
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            }

            return new string(array);
        }
    }
}
