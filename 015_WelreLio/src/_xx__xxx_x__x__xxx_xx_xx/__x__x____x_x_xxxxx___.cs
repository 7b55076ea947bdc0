/*
 * Builds one string from a calendar event: the summary, then a date range made from the local
 * start and end times and the all-day flag, then the location and the description when present.
 * Each value passes through _x_xxxx_x_x__x__xx___._____x___x_xxx__x___x_ with false, and a
 * separator produced by Decode follows it.
 */
using System.Text;
using Newtonsoft.Json;
using Ixlerio;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.__xx__x___x_xxxx____x_x.__x_xx_xx__x_x___xxx___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	internal static class __x__x____x_x_xxxxx___
	{
		public static string _xx_xx____xx_x_xx_x__xx(this __x_____xx___xx___x__x__ calendarEvent)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(Decode("hr", "Â6\u001C6\u0082ã") + _x_xxxx_x_x__x__xx___._____x___x_xxx__x___x_(calendarEvent.Summary, false) + Decode("ô", "è; º+&©ªJw¨Ø"));
			builder.Append(Decode("»¼\u0086", "Ù\u0094Há") + _x_xxxx_x_x__x__xx___._____x___x_xxx__x___x_(_x_xx_xxx_x_x_x__xx___._xxx___xx_x__xx_xx___xxx(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, true, true, false), false) + Decode("Û", "\u001C<;>"));
			// Location and Description are skipped when null or empty, so neither their text nor
			// their trailing separator appears.
			if (!string.IsNullOrEmpty(calendarEvent.Location))
			{
				builder.Append(_x_xxxx_x_x__x__xx___._____x___x_xxx__x___x_(calendarEvent.Location, false) + Decode("\u008B\u0082", "e²³µUòô"));
			}
			if (!string.IsNullOrEmpty(calendarEvent.Description))
			{
				builder.Append(_x_xxxx_x_x__x__xx___._____x___x_xxx__x___x_(calendarEvent.Description, false) + Decode("M", "~ê#º$eÁÎR\u0016Ê"));
			}
			return builder.ToString();
		}
		
		/// <summary>
		/// XORs each char with (seed + 7·i) % 255, where seed is the sum of the first four key
		/// chars; with seed 300 the masks are 45, 52, 59. Applying it twice with the same key gives
		/// back the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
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
