/*
 * Builds an HTML fragment for a calendar event from the escaped summary and date-range text,
 * followed by the location and description only when they are non-empty. Every event value passes
 * through HtmlUtil.Escape, so markup comes only from the strings produced by Decode.
 */
using System.Text;
using Ixlerio.Text;
using WelreLio.Core.Calendar;

namespace WelreLio.Gui
{
	static class CalendarEventExtensions
	{
		public static string ToHtml (this CalendarEvent calendarEvent)
		{
			var html = new StringBuilder ();
			html.Append (Decode ("¿\u0083", "") + HtmlUtil.Escape (calendarEvent.Summary, false) + Decode ("J", "áã7C"));
			
			html.Append (Decode ("ÃÄÎ", "H\tf)HBØ¡Ý\u001A ") +
			             HtmlUtil.Escape
			             (WelreLio.Model.Calendar.DateRangeText.Format
			              (calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, true, true, false), false) + Decode ("Ç", "\"|\u000B$¯%½\txj\u0080\u0017"));
			
			// Null or empty location and description are skipped along with their trailing markup.
			if (!string.IsNullOrEmpty (calendarEvent.Location))
				html.Append (
					HtmlUtil.Escape (calendarEvent.Location, false) + 
					Decode ("ÀÛ", "ªÃÐ\u008B8q\u0011"));
			
			if (!string.IsNullOrEmpty (calendarEvent.Description))
				html.Append (
					HtmlUtil.Escape (calendarEvent.Description, false) + 
					Decode ("£", "Î}\u0081Û|5\u0089f"));
			
			return html.ToString ();
		}
		/// <summary>
		/// This is the same XOR transform as AttachmentWebViewPanel.Decode, using a seed from the
		/// first four key characters and a mask of (seed + 7·i) % 255.
		/// </summary>
		static string Decode(string encoded, string key) {
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}
	}
}
