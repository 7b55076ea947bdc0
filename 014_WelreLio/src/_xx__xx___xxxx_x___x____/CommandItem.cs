/*
 * Wraps an Attachment and a display text, and most properties read straight through to the
 * attachment, so it must be set by the constructor or Item before they are used. Text returns an
 * override when one is set and the base text otherwise, while OriginalText always gives the base.
 */
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

namespace WelreLio._xx__xx___xxxx_x___x____
{
    public class CommandItem
    {
        private WelreLio.Core.Model.Attachment item;

        private string text;

        private string overrideText;

        public WelreLio.Core.Model.Attachment Item
        {
            get => item;
            set => item = value;
        }

        public WelreLio.Core.Model.AttachmentType ItemType => item.Type;

        public System.Guid Id { get => item.Id; }

        public System.Guid SourceId { get => item.SourceId; }

        public string Name { get => item.Name; }

        public string Location { get => item.Location; }

        /// <summary>
        /// URL attachments show their Location, and every other type shows Text with any override
        /// applied.
        /// </summary>
        public string DisplayValue
        {
            get
            {
                if (ItemType != WelreLio.Core.Model.AttachmentType.Url)
                {
                    return Text;
                }

                return Location;
            }
        }

        public WelreLio.Core.Model.Attachment.SourceKind SourceType { get => item.SourceType; }

        /// <summary>
        /// The setter changes only the base text, so an active override keeps hiding it until
        /// SetOverrideText(null) clears it.
        /// </summary>
        public string Text { get => this.overrideText ?? text; set => text = value; }

        public string OriginalText { get => text; }

        public void SetOverrideText(string value)
            => overrideText = value;

        /// <summary>
        /// Alternates decoded labels with the item's values in a fixed order and ends with a
        /// closing label, using the same Decode scheme as ClientInfo.
        /// </summary>
        public override string ToString() => string.Concat(new string[]
        {
            Decode("ÐÀüÓÈÂÃÙ§\u008B¥¬¾\u0085\u0085\u0099\u009Em~+8^RYUX*$59*X", ""), $"{Item}",
            Decode("\u00AD¨ÛïíÁ\u0096", "i£V\u001EM[/"), $"{ItemType}",
            Decode("àó\u0093\u0085Õ", "\u0094y-\u0091·ç"), $"{Id}",
            Decode("", "¿¹i^R"), $"{SourceId}",
            Decode("", ""), Name,
            Decode("GR5ïäïáõÌÄ\u008C", ""), Location,
            Decode("Ô Ta`n@OeAO#p", "{WKÚ+Ý[2Óë<\u0014\u0013"), $"{SourceType}",
            Decode("u@+\u0001\u0016\u001DïÌøôúöÌÀÓÿ", ""), Text,
            Decode("Þ", "\u009EF|\"¶°\u008F")
        });

        public CommandItem()
        {
        }

        public CommandItem(WelreLio.Core.Model.Attachment item, string text)
        {
            this.item = item;
            Text = text;
        }

        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
