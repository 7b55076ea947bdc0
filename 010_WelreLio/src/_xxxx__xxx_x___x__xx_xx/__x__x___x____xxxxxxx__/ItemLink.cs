/*
 * Represents a link to an item as a string made of a prefix, a link type name and a list of
 * arguments, and converts in both directions. The argument constructor turns each argument into
 * text and rejects any argument containing a certain character. The string constructor checks the
 * prefix, drops it and splits the rest on '/'. ToString rebuilds the text from the prefix, the
 * type name and the joined arguments. The Id properties read the first argument as a GUID for the
 * matching link type.
 */
using System;
using Exception = System.Exception;
using String = System.String;

namespace WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__
{
    public class ItemLink
    {
        /// <summary>
        /// Decoded once when the type loads; its encoded form has five characters and Decode keeps
        /// the length, which the string constructor relies on when it drops exactly five
        /// characters.
        /// </summary>
        public static readonly string Prefix = Decode("ðå©µ\u008E", "8ñ\u0007T\u0097Þ]Gà");

        public readonly WelreLio.Client.Linking.ItemLinkType LinkType;

        public readonly String[] Arguments;

        public bool IsAttachment => LinkType == WelreLio.Client.Linking.ItemLinkType.Attachment;

        public Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ Context { get; set; }

        /// <summary>
        /// XORs each character with (seed + 7·i) mod 255, where seed is the sum of the key's first
        /// four characters; with a seed of 100, index 2 gets mask 114, and applying the same key
        /// again restores the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (var i = 0; i < chars.Length; ++i)
                chars[i] =
                    (char)(chars[i] ^ (seed + i * 7) % 255);

            return new String(chars);
        }

        public bool IsCalendarEvent => LinkType == WelreLio.Client.Linking.ItemLinkType.CalendarEvent;

        /// <summary>
        /// Null for any other link type; for attachments Guid.Parse throws when the first argument
        /// is not a GUID.
        /// </summary>
        public Guid? AttachmentId => IsAttachment ? Guid.Parse(Arguments[0]) : null;

        public Guid? CalendarEventId => IsCalendarEvent ? Guid.Parse(Arguments[0]) : null;

        public ItemLink(WelreLio.Client.Linking.ItemLinkType linkType, params object[] arguments)
        {
            LinkType = linkType;
            Arguments = new String[arguments.Length];
            for (var i = 0;
                 i < arguments.Length;
                 ++i)
            {
                Arguments[i] = arguments[i].ToString();
                // Every argument must be free of this decoded character, so no stored argument
                // contains it.
                if (Arguments[i]
                    .Contains(Decode("J", "ß\u000B\u009CÝ_|")))
                    throw new Exception(Decode("·ñ\u0085Ì\u009A\u0094\"h0g\u007FWM^_5-=v4\u0017K\u001C\u0016ô§ýàìÓÅÃÌÚ¢í¶¢Â§\u009F\u0083\u009BuX}WKG[", "!%!p¬"));
            }
        }

        public ItemLink(String link)
        {
            if (!link.StartsWith(Prefix)) throw new Exception(Decode("", ""));
            link = link.Substring(5);
            var parts = link.Split('/');
            // The TryParse result is not checked, so a type name that does not parse leaves
            // LinkType at its default value.
            Enum.TryParse(parts[0], out LinkType);

            // Every segment after the type becomes an argument; a link with no '/' gives an empty
            // array.
            Arguments = new String[parts.Length - 1];
            for (var i = 0;
                 i < Arguments.Length;
                 ++i)
                Arguments[i] = parts[i + 1];
        }

        public override String ToString()
        {
            return Prefix + LinkType.ToString() + Decode("}", "\u001B§Ð¾ÀH0\u0013¥½") +
                   String.Join(Decode("ß", "à\tß':Z"), Arguments);
        }
    }
}
