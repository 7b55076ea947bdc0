/*
 * Builds an HTML-encoded description of a calendar event from its summary, its formatted date
 * range, and its location and description when these are not empty. Each event value is
 * HTML-encoded and then joined with fixed text fragments produced by a private character-transform
 * helper.
 */
using System.Text;
using Ixlerio;
using WelreLio.Core.Calendar;

namespace WelreLio.Desktop
{
	internal static class CalendarEventExtensions
	{
		public static string ToDescription(this CalendarEvent calendarEvent)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// The date range is formatted from the local start and end times, and the all-day flag
			// picks the all-day form.
			stringBuilder.Append(Decode("îô", "¼z\u0098ý\u0096k4Ìí") + HtmlText.Default.Encode(calendarEvent.Summary, false) + Decode("F", ""));
			stringBuilder.Append(Decode("yBH", "¶{s´8Ò\u009B\u0096") + HtmlText.Default.Encode(Client.Formatting.DateRangeFormatter.Format(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, true, true, false), false) + Decode("a", "§Üb\u0084e·ÕTS)\u0083x´"));
			// Location and description are optional, so a null or empty value adds nothing, not
			// even its trailing fragment.
			if (!string.IsNullOrEmpty(calendarEvent.Location))
			{
				stringBuilder.Append(HtmlText.Default.Encode(calendarEvent.Location, false) + Decode("md", "Nq\u0004£.ÑLuôþ"));
			}
			if (!string.IsNullOrEmpty(calendarEvent.Description))
			{
				stringBuilder.Append(HtmlText.Default.Encode(calendarEvent.Description, false) + Decode("=", "U4\u000E\u009FíÀëÏ\u000B\tè"));
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Reads the first four characters of key, so key must have at least four. Their sum gives
		/// a seed b, and each character at index i is XORed with (b + 7i) % 255. For example, with
		/// b = 10, index 0 is XORed with 10 and index 1 with 17.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char b = (char)(key[0] + key[1] + key[2] + key[3]);
			var array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (int)((b + (i * 7)) % 255));
			}
			return new string(array);
		}
	}
}
