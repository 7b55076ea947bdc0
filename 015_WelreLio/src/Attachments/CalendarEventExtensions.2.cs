/*
 * Turns a calendar event into display text by appending, in order, the escaped summary, a
 * formatted start-to-end date range, and the location and description when present. Each value is
 * escaped and joined to fixed text pieces through a local copy of the same character-wise XOR
 * routine.
 */
using System.Text;

namespace WelreLio.Attachments {
    internal static class CalendarEventExtensions {
        public static string ToDisplayText(this WelreLio.Sys.Calendar.CalendarEvent calendarEvent) {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(Unscramble("ai", "TäBI¦H") + Ixlerio.Text.TextUtils.Escape(calendarEvent.Summary, false) + Unscramble("%", "%ÉöIÃ\u009BÁßËÄoÀ"));
            stringBuilder.Append(Unscramble("\r\u0016\u001C", ":\u0013\u0098H<¥q") + Ixlerio.Text.TextUtils.Escape(WelreLio.Services.Calendar.DateRangeFormatter.Format(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, true, true, false), false) + Unscramble("0", "W½bÂC\\\u001DÂ"));
            // A null or empty location or description adds nothing, not even its fixed separator.
            if (!string.IsNullOrEmpty(calendarEvent.Location)) {
                stringBuilder.Append(Ixlerio.Text.TextUtils.Escape(calendarEvent.Location, false) + Unscramble("5L", " Ù\0´ÂÖö\u0002É\u008C"));
            }
            if (!string.IsNullOrEmpty(calendarEvent.Description)) {
                stringBuilder.Append(Ixlerio.Text.TextUtils.Escape(calendarEvent.Description, false) + Unscramble("\u0098", "\u0010r3ÜèÍÎ"));
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Seeds from the sum of the first four key characters and XORs character i with (seed + 7
        /// * i) % 255.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++) {
                array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
            }
            return new string(array);
        }
    }
}
