/*
 * Pairs an Attachment model with its text payload and lets a caller lay a temporary override over
 * that payload. Identity, name, location and kinds are read straight from the wrapped Attachment.
 * It must therefore be assigned, by the two-argument constructor or the Attachment setter, before
 * any of them is read. Data returns the override when one is set and the stored text otherwise,
 * while OriginalData always returns the stored text. ToString joins labelled segments from Decode
 * with each value.
 */
using System;
using WelreLio.Core.Model;

namespace WelreLio.Core
{
    public class AttachmentContent
    {
        private Attachment attachment;
        private string data;
        private string dataOverride;

        public Attachment Attachment {
            get { return attachment; }
            set { attachment = value; }
        }

        public AttachmentType Type => attachment.Type;

        public Guid Id => attachment.Id;
        public Guid SourceId => attachment.SourceId;

        public string Name => attachment.Name;
        public string Location => attachment.Location;
        /// <summary>
        /// Url attachments show their Location; every other type shows Data, which includes any
        /// override.
        /// </summary>
        public string DisplayValue => Type == AttachmentType.Url ? Location : Data;

        public Attachment.SourceKind SourceType => attachment.SourceType;

        public string Data {
            // A non-null override wins: with data "a" and override "b", Data reads "b", and
            // SetDataOverride(null) makes it read "a" again. The setter never touches the
            // override.
            get => dataOverride ?? data;
            set => data = value;
        }
        public string OriginalData => data;

        public void SetDataOverride(string value) => dataOverride = value;

        public override string ToString()
        {
            return Decode("ÓÝóîËÇÄÜ¤\u0086º¡½\u0080\u0082\u009C\u009Dns45]W^P[W+(:/_", "ÍÊ÷÷") + $"{Attachment}" +
                Decode("", "\u001B¿\u008EkpÁ6\u008D0\u00AD\u0099~\u000B") + $"{Type}" +
                Decode("{~,\u0008N", "#\u001B¢v³í\u0093") + $"{Id}" +
                Decode("GR*ïòüöùêÎ\u008C", "?¸n\u0005}2õk\u0095\u00AD$fÛ") + $"{SourceId}" +
                Decode("", "[\r¿\u0017") + Name +
                Decode("", "") + Location +
                Decode("", "") + $"{SourceType}" +
                Decode("", "") + Data +
                Decode("ª", "");
        }

        public AttachmentContent() { }

        public AttachmentContent(Attachment attachment, string data) {
            this.attachment = attachment;
            Data = data; 
        }

        /// <summary>
        /// Keys shorter than four chars return text unchanged. Otherwise the first four key chars
        /// are summed into a seed, and char i is XORed with (seed + 7*i) % 255, so applying it
        /// twice with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            if (key.Length < 4) return text;
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (((seed + (i * 7)) % 255)));
            }

            return new string(chars);
        }
    }
}
