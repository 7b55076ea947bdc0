/*
 * Represents an item link as a link type plus text parts. It is built either from typed parts or
 * by parsing an address string that starts with Prefix. ToString writes the string form back out.
 * AttachmentId and CalendarEventId read the first part as a GUID only when the type matches.
 */
using System;
using WelreLio.Core.Model;
using Ixlerio;
using WelreLio.Sys;

namespace WelreLio.Client.Links
{
    public class LinkAddress
    {
        public readonly WelreLio.Client.Linking.ItemLinkType Type;
        /// <summary>
        /// Text segments of the address; AttachmentId and CalendarEventId read the first one.
        /// </summary>
        public readonly string[] Parts;

       
        public bool IsAttachment => Type == WelreLio.Client.Linking.ItemLinkType.Attachment;

     
        public global::Ixlerio.Data.LinkMetadata Resource
        { get; set; }

        public bool IsCalendarEvent => Type == WelreLio.Client.Linking.ItemLinkType.CalendarEvent;

        /// <summary>
        /// Null unless the type is Attachment; otherwise Guid.Parse on Parts[0] throws if it is not
        /// a GUID, and indexing throws if there are no parts.
        /// </summary>
        public Guid? AttachmentId
        {
            get
            {
                if (!IsAttachment)
                    return null;
                return Guid.Parse(Parts[0]);
            }
        }
        public Guid? CalendarEventId
        {
            get
            {
                if (!IsCalendarEvent)
                    return null;
                return Guid.Parse(Parts[0]);
            }
        }
        /// <summary>
        /// The seed is the sum of the key's first four characters, and character i is XORed with
        /// (seed + 7·i) mod 255; the length is unchanged.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] +
                key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }
        public LinkAddress(WelreLio.Client.Linking.ItemLinkType type, params object[] parts)
        {
            Type = type;
            Parts = new string[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                // Each part is stored through ToString, so a null element throws; a part
                // containing the decoded string is rejected with an exception.
                Parts[i] = parts[i].ToString();
                if (Parts[i].Contains(Decode(",", "ÉÅ\u008Aè<'F")))
                    throw new Exception(Decode("\u001Eªì³óÏ\u0088Î\u0096Í¥¹³´\u0085\u0093\u008B\u0087Ümx" +
                        "2wOS\u000EFI3:>*+\u0003\tT\u0019û©ÞøêÀßæÓ\u008D¡¡½", "*Çé¢Óá%¹æì"));
            }
        }
        /// <summary>
        /// Requires the Prefix. The first five characters are dropped, since Decode keeps its
        /// input's length and Prefix comes from five. The rest is split on '/', and the first
        /// segment names the type while the others become Parts. If the type name fails to parse,
        /// Type keeps its default value.
        /// </summary>
        public LinkAddress(string address)
        {
            if (!address.StartsWith(Prefix))
                throw new Exception(Decode("", "\u0007\u0087Ã³Bcþf=j"));

            address = address.Substring(5);
            string[] segments = address.Split(new char[] { '/' });
            Enum.TryParse(segments[0], out Type);
            Parts = new string[segments.Length - 1];
            for (int i = 0; i < Parts.Length; i++)
                Parts[i] = segments[i + 1];
        }


        public static readonly string Prefix = Decode("sd.4\r", "");
        /// <summary>
        /// Joins Prefix, the type name, a decoded separator and the parts, which are joined by
        /// another decoded separator.
        /// </summary>
        public override string ToString()
        {
            return Prefix + Type.ToString() + Decode("\u0017", "") + string.Join(Decode("Ú", "§\u009EêÄz0Ñ3.qo"), Parts);
        }
    }
}
