/*
 * Builds a text summary of a calendar item: the escaped title, then the formatted local date
 * range, then location and description only when they are non-empty, each followed by a separator
 * fragment produced by Decode.
 */
using WelreLio.Core.Calendar;
using WelreLio.Client.Formatting;
using Ixlerio.Text;
using System.Linq;
using System.Text;
using WelreLio;

namespace WelreLio.Desktop
{
    static class CalendarItemSummarizer
    {
        /// <summary>
        /// Every field goes through TextEscaper.Escape before it is appended; the date range uses
        /// the item's local start, end and all-day flag.
        /// </summary>
        public static string Summarize(this ICalendarItemReadOnly item)
        {
            var summary = new System.Text.StringBuilder();
            summary.Append(Decode("rx", "") + 
                                         TextEscaper.Escape(item.Summary, false) + Decode("?", ""));

            summary.Append(Decode("ST^", "ruEC+\u0014+mP") + 
                                         TextEscaper.Escape(DateRangeFormatter.Format(item.LocalStartDateTime, item.LocalEndDateTime, item.IsAllDay, true, true, false), false) + Decode("û", ""));

            if (string.IsNullOrEmpty(item.Location) == false)
                summary.Append(TextEscaper.Escape(item.Location, false)  +  Decode("Wn", ""));
            if (string.IsNullOrEmpty(item.Description) == false)
                summary.Append(TextEscaper.Escape(item.Description, false) + Decode("î", "W\u0006\u000Fxí"));

            return summary.ToString();
        }

        /// <summary>
        /// Uses the same transform as the widget's Decode: each character is XORed with (sum of the
        /// key's first four characters + 7·index) mod 255.
        /// </summary>
        private static string Decode(string data, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = data.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^
                (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }

}
