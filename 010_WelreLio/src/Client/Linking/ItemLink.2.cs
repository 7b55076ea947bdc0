/*
 * Builds and parses item links, each a link type plus an array of string parameters. The params
 * constructor stringifies its values, and the string constructor splits a link apart. ToString
 * joins the Prefix, the type name and the parameters back into one string. Every literal string is
 * stored XOR-scrambled and is restored at run time by Unscramble.
 */
using Ixlerio;
using Ixlerio.Common;
using System;
using WelreLio.Core;

namespace WelreLio.Client.Linking
{
    public class ItemLink
    {
        public readonly ItemLinkType LinkType;
        public readonly string[] Parameters;

        public bool IsAttachment => LinkType == ItemLinkType.Attachment;

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the char sum of key[0] to
        /// key[3], so the key needs at least four characters; for example, a seed of 100 gives 114
        /// at i = 2. Running it twice with the same key gives back the input, and the output keeps
        /// the input's length.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);

            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^
                    ((seed + i * 7) % 255));

            return new string(chars);
        }

        public LinkContext Context { get; set; }

        public bool IsCalendarEvent => LinkType == ItemLinkType.CalendarEvent;
        /// <summary>
        /// Needs Parameters[0] to hold a GUID string; otherwise Guid.Parse, or the array index,
        /// throws.
        /// </summary>
        public Guid? AttachmentId => IsAttachment ? Guid.Parse(Parameters[0]) : null;
        public Guid? CalendarEventId => IsCalendarEvent ? Guid.Parse(Parameters[0]) : null;

        public ItemLink(ItemLinkType linkType, params object[] values)
        {
            LinkType = linkType;
            Parameters = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // A null value throws here, because ToString is called on it.
                Parameters[i] = values[i].ToString();
                if (Parameters[i].Contains(Unscramble("\u0083", "hpÂ\u0011Zã\u0018")))
                    throw new Exception(Unscramble("t4B\tYY\u001E$l#;\u0013\t\u0002\u0013\táù²ðÓ\u0087ÀÚÈã¹¤¨¯\u0089\u009F\u0080\u009Eg*sa?hB@^1\u001C9\u001B7\u000B\u0007", "|§òü"));
            }
        }

        public ItemLink(string link)
        {
            if (!link.StartsWith(Prefix))
                throw new Exception(Unscramble("TJ]SU)#n%.\u000C\u001E\u001E\u001B\u0010ê", "R\u0086qÒË"));

            // Skips the five characters of Prefix; Unscramble keeps the length of its
            // five-character input.
            link = link.Substring(5);

            string[] parts = link.Split('/');

            // The TryParse result is ignored, so text that does not parse leaves LinkType at the
            // enum's default value.
            Enum.TryParse(parts[0], out LinkType);
            Parameters = new string[parts.Length - 1];

            for (int i = 0; i < Parameters.Length; i++)
                Parameters[i] = parts[i + 1];
        }

        public override string ToString()
        {
            return Prefix + LinkType.ToString() + Unscramble(",", "-Ù¤W\u008DT\u0088") + string.Join(Unscramble("\u0015", ""), Parameters);
        }

        public static readonly string Prefix = Unscramble("þû£\u008F\u0088", "\u00AD¬½s\u0013");
    }
}
