/*
 * Holds a link kind and its path segments as strings. It is built from parts or parsed from a
 * prefixed address string, and ToString writes the same shape back. The two id properties read the
 * first segment as a Guid, but only for their own kind.
 */
using _x__x_xxx_x__x__x_xx_xx_ = WelreLio.Client.Linking.ItemLinkType; // the link kind under this copy's name
using System;


namespace WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx
{
    public class ResourceAddress
    {
        public bool IsAttachment
        {
            get
            {
                return this.Kind == _x__x_xxx_x__x__x_xx_xx_.Attachment;
            }
        }

        public Ixlerio.TextModel.TextPosition Context { get; set; }

        public bool IsCalendarEvent
        {
            get
            {
                return this.Kind == _x__x_xxx_x__x__x_xx_xx_.CalendarEvent;
            }
        }

        

        public Guid? AttachmentId
        {
            get
            {
                if (!this.IsAttachment) return null;
                // Guid.Parse throws if the first segment is not a GUID, and indexing throws if
                // there are no segments.
                return Guid.Parse(this.Segments[0]);
            }
        }


        public Guid? CalendarEventId
        {
            get
            {
                if (!this.IsCalendarEvent) return null;
                return Guid.Parse(this.Segments[0]);
            }
        }

        
        public readonly _x__x_xxx_x__x__x_xx_xx_ Kind;

        public readonly string[] Segments;

        public ResourceAddress(_x__x_xxx_x__x__x_xx_xx_ kind,
                params object[] parts)
        {
            this.Kind = kind;
            this.Segments = new string[parts.Length];

            for (int i = 0; i < parts.Length; i++)
            {
                this.Segments[i] = parts[i].ToString();
                // Each part is stringified and rejected if it contains the decoded character, so a
                // segment cannot include it.
                if (this.Segments[i].Contains(DecodeString("\u0008", "")) == true)
                {
                    throw new Exception(DecodeString("\u0019¯ç®üò\u0083Ë\u0091ÈÞ´¬¹¾\u0096\u008C\u0082×\u0097u-ztV\tCBN5#!.\u0004\u000CO\u0014\u0004¤ÅýíÅÔûÜðª¤º", "·'ïª\u001E×¨ÍÄ\u0099"));
                }
            }
        }

        public ResourceAddress(string address)
        {
            if (address.StartsWith(Prefix) == false)
            {
                throw new Exception(DecodeString("", "\u00ADM\u0096\u0017È`PÀv"));
            }
            // Drops the first five characters. A remainder of "Attachment/abc" then splits into
            // Kind Attachment and Segments ["abc"].
            address = address.Substring(5);

            string[] parts = address.Split('/');
            // The TryParse result is ignored, so an unknown kind leaves Kind at the enum's default
            // value.
            Enum.TryParse(parts[0], out this.Kind);
            this.Segments = new string[parts.Length - 1];

            for (int i = 0; i < this.Segments.Length; i++)
            {
                this.Segments[i] = parts[i + 1];
            }
        }

        private static string DecodeString(string text, string key)
        {
            var seed = ((char)(key[0] + key[1] + key[2] + key[3]));
            char[] result = text.ToCharArray();
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (char)(result[i] ^ (seed + i * 7) % 255);
            }

            return new string(result);
        }

        public override string ToString()
        {
            return Prefix + this.Kind.ToString() + DecodeString("ó", "<UWóú\u0003") + string.Join(DecodeString("\u0081", ""), this.Segments);
        }

        /// <summary>
        /// Static, so it is decoded once per type initialization, and the parsing constructor reads
        /// it through StartsWith.
        /// </summary>
        public static readonly string Prefix = DecodeString("*\u000FW[T", "}º\u000B\u001C÷CGz>");
    }
}
