/*
 * Adds a ToHtml extension that renders a calendar event as an HTML fragment assembled in one
 * StringBuilder. The summary and a formatted start-to-end date range always come first, each
 * passed through the same conversion call and wrapped in literal markup; location and description
 * are added only when non-empty. The string literals are produced by the private Decode, which
 * works the same as the one in AttachmentEditorView.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    using System.Linq;
    using System.Text;
    using WelreLio;
    using Image = Xwt.Drawing.Image;

    internal static class CalendarEventExtensions
    {
        public static string ToHtml(this WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xx_x__x___xx____x_ calendarEvent)
        {
            StringBuilder output = new StringBuilder();
            output.Append(Decode("«¯", "\u0081k{ Ø%©\u009C") + Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.____x___x__xxx__x_x____x(calendarEvent.Summary, false) + Decode("Ù", "þ\u00A0Kè\u0011nhÔB\u008F"));
            // The date range is built from the local start and end times and the all-day flag,
            // then converted like the summary.
            output.Append(Decode("(19", "Ï%-è]qÌ\u0010ª¹®") + Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.____x___x__xxx__x_x____x(WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx__x__xxxx_x__xxxxxx.____x________xxx__xxx__x._x_xx__x_xxx__x_____x__(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, true, true, false), false) + Decode("j", "Ðð?_Èm"));
            // An empty or null location leaves no text and no trailing rule; when present it is
            // followed by a literal horizontal rule.
            if (!string.IsNullOrEmpty(calendarEvent.Location))
            {
                output.Append(Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.____x___x__xxx__x_x____x(calendarEvent.Location, false) + "<hr/>");
            }
            if (!string.IsNullOrEmpty(calendarEvent.Description))
            {
                output.Append(Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.____x___x__xxx__x_x____x(calendarEvent.Description, false) + Decode("Å", "\u001FË=§Ì¸åö"));
            }
            return output.ToString();
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, the seed being the sum of the key's
        /// first four characters as a char.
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
