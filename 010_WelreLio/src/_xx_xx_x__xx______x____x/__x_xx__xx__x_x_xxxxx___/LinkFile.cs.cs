/*
 * Represents a typed link that is written as a fixed prefix, the link type's name, and parameter
 * strings joined by a separator. One constructor builds a link from a type and values and rejects
 * values that contain a reserved character. The other parses the string form back by checking the
 * prefix and splitting the rest on '/'. AttachmentId and CalendarEventId read the first parameter
 * as a GUID only when the link type matches.
 */
using ___x_xx_x__xx__xx_xx_x_x = WelreLio.Client.Linking.ItemLinkType; // the link kind under this copy's name
using Ixlerio;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using System;
using System.Linq;

namespace WelreLio._xx_xx_x__xx______x____x.__x_xx__xx__x_x_xxxxx___
{
    public class BrainLink
    {
        public readonly ___x_xx_x__xx__xx_xx_x_x LinkType;
        public readonly string[] Parameters;

        public bool IsAttachment
        {
            get { return LinkType == ___x_xx_x__xx__xx_xx_x_x.Attachment; }
        }

        public _xx___x_xx_x_x__xxxxxxx Data {get;set;}


        public bool IsCalendarEvent
        {
            get { return LinkType == ___x_xx_x__xx__xx_xx_x_x.CalendarEvent; }
        }

        /// <summary>
        /// Decoded once when the type is initialised; the encoded text has five characters, and XOR
        /// keeps the length.
        /// </summary>
        public static readonly string Prefix = DecodeString("\u0097\u0080ÊØÑ", "\\þ^)¡æ®C\u0082W*");

        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public Guid? AttachmentId
        {
            get
            {
                // Guid.Parse throws if the first parameter is not a GUID, and indexing throws if
                // there are no parameters.
                if (IsAttachment) return Guid.Parse(Parameters[0]);
                return null;
            }
        }
        public Guid? CalendarEventId
        {
            get
            {
                if (IsCalendarEvent) return Guid.Parse(Parameters[0]);
                return null;
            }
        }

        public BrainLink(___x_xx_x__xx__xx_xx_x_x linkType, params Object[] values)
        {
            LinkType = linkType;
            Parameters = new string[values.Length];
            for (int i=0; i < values.Length; i++)
            {
                // A null value throws here, because ToString is called on it.
                Parameters[i] = values[i].ToString();
                // A parameter containing the decoded reserved character aborts construction with
                // an exception, so no partly built link exists.
                if (Parameters[i].Contains(DecodeString("Ï", "\u000C\u0019iRssø0×^©A")))
                {
                    throw new Exception(DecodeString("i?w>LB\u0013[a8.$<\t\u000E\u0006\u001Cò§çæ¼ÍÅÅ\u0098Ì³½¤´\u0090\u009D\u0095\u0093Þdt4UM]UDk,\0:4\n", "¸\u0083ô×ü^óö¼\u001F4ä"));
                }
            }
        }

        public BrainLink(string link)
        {
            if (!link.StartsWith(Prefix)) throw new Exception(DecodeString("e]L $&2}\u0014\u0019\u001D\rïäáù", "ßÑÜ\u009DZjL"));
            // Skips five characters, which is the length of Prefix.
            link = link.Substring(5);
            string[] parts = link.Split(new char[] {'/'});
            // The TryParse result is ignored; on failure LinkType gets the enum's default value,
            // so a malformed type name does not throw.
            Enum.TryParse(parts[0], out LinkType);
            // Every segment after the type becomes a parameter, empty ones included, so "Prefix"
            // plus a type name with no separator gives zero parameters.
            Parameters = new string[parts.Length - 1];
            for (int i = 0; i < Parameters.Length; i++)
            {
                Parameters[i] = parts[i + 1];
            }
        }

        public override string ToString()
        {
            return Prefix + LinkType.ToString() + DecodeString("`","") + string.Join(DecodeString("Â", "Ï¦Ìªb\u007F.Ö"), Parameters);
        }
    }
}
