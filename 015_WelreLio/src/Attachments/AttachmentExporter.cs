/*
 * Builds a plain-text export of a calendar event, one segment per field. The summary comes first,
 * then a date range formatted from the event's local start, local end and all-day flag. Location
 * and description follow only when they are present. Each value goes through the same text helper
 * and is followed by a separator string that DecodeString produces, and a StringBuilder joins the
 * segments in that fixed order.
 */
using Ixlerio;
using System.Linq;
using System.Text;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;

namespace WelreLio.Attachments
{
	internal static class AttachmentExporter
	{
		public static string ToExportText(this ___xxx___xx_x_x____x_x_ calendarEvent)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(DecodeString("hr", "L9E\u0080ðx") + ____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x._xxx__xx_x__xx_xxx__xx__(calendarEvent.Summary, false) + DecodeString("q", "¯èüå¥ÃÖP²"));
			stringBuilder.Append(DecodeString("ÁÊÐ", "") + ____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x._xxx__xx_x__xx_xxx__xx__(WelreLio._x_x___x_xx_xx_xx______x._xxxx_xx_x___xxxx___x.___x_x_x_______xx_xx____._xxx__xxxxxxx_xxx_xx_xxx(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, true, true, false), false) + DecodeString("\u0093", "K\u008Bc_\u0090\u000C±"));
			// Location and description are skipped when null or empty, so an event with neither
			// produces only the summary and date segments.
			if (!string.IsNullOrEmpty(calendarEvent.Location))
			{
				stringBuilder.Append(____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x._xxx__xx_x__xx_xxx__xx__(calendarEvent.Location, false) + DecodeString("¥¼", "\u0008M\\ý\u008DTn©ßz"));
			}
			if (!string.IsNullOrEmpty(calendarEvent.Description))
			{
				stringBuilder.Append(____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x._xxx__xx_x__xx_xxx__xx__(calendarEvent.Description, false) + DecodeString("ã", "\u0017 \u00811"));
			}
			return stringBuilder.ToString();
		}
		private static string DecodeString(string encoded, string key)
		{
			// The first four key characters are summed into a seed, so the key must be at least
			// four characters long. Each character is XORed with (seed + 7*i) % 255; for example,
			// seed 300 at i = 2 gives (300 + 14) % 255 = 59. Because XOR undoes itself, the same
			// routine maps in both directions.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] ^= (char)((c + (char)i * '\a') % '\u00ff');
			}
			return new string(array);
		}
	}
}
