/*
 * Builds an HTML fragment for a calendar event from its summary, a formatted date range, and an
 * optional location and description. Each value is HTML-encoded and joined with fixed markup
 * pieces, which are recovered at run time by the character XOR routine below.
 */
using System.Text;

namespace WelreLio.AttachmentViews {
	internal static class CalendarEventHtmlExtensions {
		public static string ToHtml(this WelreLio.Core.Calendar.CalendarEvent calendarEvent) {
			var html = new StringBuilder();
			html.Append(Unscramble("CG", "\u000C\u009Eu@\u007FJ¼0") + Ixlerio.Html.HtmlText.Encode(calendarEvent.Summary, false) + Unscramble("É", "Ðü»:\n\u008CrxjÏ"));
			html.Append(Unscramble("`iq", "fÌû\u0014ÚnØ\u0005") + Ixlerio.Html.HtmlText.Encode(WelreLio.Client.Formatting.DateRange.Format(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, true, true, false), false) + Unscramble("%", "\n\u008F\n\u008B-ÄÀ¿Ë¶"));
			// Location and description are appended only when non-empty, so an event without them
			// adds no extra markup.
			if (!string.IsNullOrEmpty(calendarEvent.Location)) {
				html.Append(Ixlerio.Html.HtmlText.Encode(calendarEvent.Location, false) + Unscramble("25", "©\u00922Éµ@ë\\lüËZO\ngm"));
			}

			if (!string.IsNullOrEmpty(calendarEvent.Description)) {
				html.Append(Ixlerio.Html.HtmlText.Encode(calendarEvent.Description, false) + Unscramble("½", "LU«jå*Û)5¡\u000Cóþí"));
			}

            return html.ToString();
		}

		private static string Unscramble(string text, string key) {
			// The seed is the sum of the first four key characters, so every key needs at least
			// four. Each character i is then XORed with (seed + 7i) mod 255.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
