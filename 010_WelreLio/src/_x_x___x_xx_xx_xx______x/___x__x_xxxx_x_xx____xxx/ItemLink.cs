/*
 * Holds a typed link made of a kind and string parts. It is built either from values or by parsing
 * a prefixed link string, and ToString writes it back as the prefix, the kind name, a separator
 * and the joined parts. Both constructors set the readonly Kind and Parts once, and the ID
 * properties read only Parts[0].
 */
using System;

namespace WelreLio._x_x___x_xx_xx_xx______x.___x__x_xxxx_x_xx____xxx
{
    public class ItemLink
    {
        public readonly WelreLio.Client.Linking.ItemLinkType Kind;
        public readonly string[] Parts;
        public bool IsAttachment { get { return Kind == WelreLio.Client.Linking.ItemLinkType.Attachment; } }
        public Ixlerio.Data.LinkMetadata Details { get; set; }
        public bool IsCalendarEvent { get { return Kind == WelreLio.Client.Linking.ItemLinkType.CalendarEvent; } }
        /// <summary>
        /// When Kind is Attachment, Parts[0] must hold a GUID string, or Guid.Parse throws.
        /// </summary>
        public Guid? AttachmentId { get { return IsAttachment ? (Guid?)Guid.Parse(Parts[0]) : null; } }
        public Guid? CalendarEventId { get { return IsCalendarEvent ? (Guid?)Guid.Parse(Parts[0]) : null; } }
        public static readonly string Prefix = Decode("\x16\x03KWP", "}F]B\u009CF");
        public ItemLink(WelreLio.Client.Linking.ItemLinkType kind, params object[] values)
        {
            Kind = kind;
            Parts = new string[values.Length];
            for (int index = 0; index < values.Length; index++)
            {
                // Each value is stored through its ToString, so a null value throws here. A part
                // that contains the decoded reserved string is rejected with an exception.
                Parts[index] = values[index].ToString();
                if (Parts[index].Contains(Decode("Î", "")))
                {
                    throw new Exception(Decode("", "oPý\u0082\"¦Ä\u0018"));
                }
            }
        }

        public ItemLink(string link)
        {
            if (!link.StartsWith(Prefix))
            {
                throw new Exception(Decode("", "Ç\u008EWõNÏ9R\u0090"));
            }
            // Drops the first five characters and splits the rest on '/'. Segment 0 names the kind
            // and the remaining segments become Parts. An unrecognised kind name leaves Kind at
            // the enum's default value.
            link = link.Substring(5);
            string[] segments = link.Split('/');
            Enum.TryParse<WelreLio.Client.Linking.ItemLinkType>(segments[0], out Kind);
            Parts = new string[segments.Length - 1];
            for (int index = 0; index < Parts.Length; index++)
            {
                Parts[index] = segments[index + 1];
            }
        }

        public override string ToString()
        {
            return Prefix + Kind.ToString() + Decode("\u001A", "\u00A0Â^s|$") + String.Join(Decode("\u008F", "Ð×\u00ADJîIÍ\u007F?ý"), Parts);
        }
        private static string Decode(string text, string seed)
        {
            // The key is the sum of the first four seed characters, and each character is XORed
            // with (key + i*7) % 255. For a key of 100, the masks run 100, 107, 114.
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
