using _xx_xxxx_xx__x_x_x = WelreLio.Client.Linking.ItemLinkType; // the link kind under this copy's name
using System;
using Ixlerio._xxx_x__xxx___x___x_xxx;

namespace WelreLio._x__xx_____x____xx_xx_x_.LinkMatching
{
    /// <summary>
    ///     A token that links to other information in the WelreLio ecosystem.
    /// </summary>
    public class LinkToken
    {
        /// <summary>
        /// Type of the token.
        /// </summary>
        public readonly _xx_xxxx_xx__x_x_x TokenType;

        /// <summary>
        /// Tokenized values.
        /// </summary>
        public readonly string[] Values;

        /// <summary>
        /// Whether this token refers to an attachment.
        /// </summary>
        public bool IsAttachment =>
            TokenType == _xx_xxxx_xx__x_x_x.Attachment;

        /// <summary>
        /// Object that this references.
        /// </summary>
        public __xx___xxxx____x_x_xx_x_ Target { get; set; }

        /// <summary>
        /// Whether this token refers to a calendar event.
        /// </summary>
        public bool IsCalendarEvent =>
            TokenType == _xx_xxxx_xx__x_x_x.CalendarEvent;

        private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }

        /// <summary>
        /// Give access to the information inside the structure 
        /// </summary>
        public Guid? AttachmentId
        {
            get
            {
                if (!IsAttachment) return null;
                return Guid.Parse(Values[0]);
            }
        }

        /// <summary>
        /// Give access to the information inside the structure 
        /// </summary>
        public Guid? CalendarEventId
        {
            get
            {
                if (!IsCalendarEvent) return null;
                return Guid.Parse(Values[0]);
            }
        }

        /// <summary>
        /// Create a Token
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="values">Tokenized values</param>
        public LinkToken(_xx_xxxx_xx__x_x_x type, params object[] values)
        {
            TokenType = type;
            Values = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                Values[i] = values[i].ToString();
                if (Values[i]
                    .Contains(Decode("\u0013", "-"))) throw new Exception(Decode("", ""));
            }
        }

        /// <summary>
        /// Initialize from a string 
        /// </summary>
        /// <param name="token">A string token</param>
        public LinkToken(string token)
        {
            if (!token.StartsWith(Prefix)) throw new Exception(Decode("", ""));
            token = token.Substring(5);
            string[] parts = token.Split('/');
            Enum.TryParse(parts[0], out TokenType);
            Values = new string[parts.Length - 1];
            for (int i = 0; i < Values.Length; i++)
                Values[i] = parts[i + 1];
        }

        /// <summary>
        /// Convert to a string token.
        /// </summary>
        public override string ToString() => Prefix + TokenType.ToString() +
                                             Decode("|", "é") +
                                             string.Join(Decode("Ã", "lÛi;\u008C$;']çí\t(\u0084ß"), Values);

        /// <summary>
        /// We use this prefix to validate token integrity.
        /// </summary>
        public static readonly string
            Prefix = Decode("\u0007\u0010º¨¡", "1Ld\u0090ÕU\u008A¦\u001BcãC\u008Ch");
    }
}
