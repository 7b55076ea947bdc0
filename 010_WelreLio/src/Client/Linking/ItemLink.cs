/*
 * Represents an item link as a type plus string arguments, built either from values or by parsing
 * a string that begins with Prefix. ToString rebuilds the same shape: Prefix, the type name, a
 * separator and the arguments joined together. AttachmentId and CalendarEventId read the first
 * argument as a Guid when the type matches and return null otherwise.
 */
using System;

namespace WelreLio.Client.Linking
{
    public class ItemLink
    {
        public readonly ItemLinkType Type;

        public readonly string[] Arguments;

        public bool IsAttachment => Type == ItemLinkType.Attachment;

        public global::Ixlerio.Data.LinkMetadata Metadata { get; set; }

        public bool IsCalendarEvent => Type == ItemLinkType.CalendarEvent;

        /// <summary>
        /// For an attachment link, Guid.Parse throws if the first argument is not a Guid, and
        /// indexing throws if there are no arguments.
        /// </summary>
        public Guid? AttachmentId
        {
            get
            {
                if (!IsAttachment)
                {
                    return null;
                }
                return Guid.Parse(Arguments[0]);
            }
        }

        public Guid? CalendarEventId
        {
            get
            {
                if (!IsCalendarEvent)
                {
                    return null;
                }
                return Guid.Parse(Arguments[0]);
            }
        }

        /// <summary>
        /// Each argument is stored through ToString, so a null argument throws. Any argument
        /// containing one fixed string is rejected with an exception.
        /// </summary>
        public ItemLink(ItemLinkType type, params object[] args)
        {
            Type = type;
            Arguments = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                Arguments[i] = args[i].ToString();
                if (Arguments[i].Contains(Decode("¸", "ÒøÒøíðâ\u0006\u001F\u000E&äD³")))
                {
                    throw new Exception(Decode("P\u0018^e%=z\0H\u001F\u0017\u000Fåæ÷íÅÕ\u008EÜÏã¤¾¬ÿ\u0095\u0098\u0084\u008Blxe}{\u0006OM\u001B\u000C&$2-0\u0005?\u0013ïã", ""));
                }
            }
        }

        public ItemLink(string link)
        {
            if (!link.StartsWith(Prefix))
            {
                throw new Exception(Decode("¤\u009A\u008Dbfx|?V_[O-*?;", "\"D\u000FxÊÌfS`½"));
            }
            // Prefix decodes from five characters, so skipping five removes exactly the prefix
            // checked above.
            link = link.Substring(5);
            string[] parts = link.Split(new char[1] { '/' });
            // The TryParse result is ignored, so an unknown type name leaves Type at the enum's
            // default value.
            Enum.TryParse<ItemLinkType>(parts[0], out Type);
            // For a remainder of "Attachment/x", Type is Attachment and Arguments is ["x"]. An
            // empty remainder gives no arguments.
            Arguments = new string[parts.Length - 1];
            for (int i = 0; i < Arguments.Length; i++)
            {
                Arguments[i] = parts[i + 1];
            }
        }

        public override string ToString()
        {
            return Prefix + Type.ToString() + Decode("³", "\t4¯¯\u0006H«\u0082C") + string.Join(Decode("®", "\u008EPUM\u0086"), Arguments);
        }

        /// <summary>
        /// Identical to the decoder in the word match strategy; the key needs at least four
        /// characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (((seed + i * 7) % 255)));
            }
            return new string(chars);
        }

        public static readonly string Prefix = Decode("\0\u0015¹¥¾", "V_ËóD\u001FK×\u000B)\u0019");
    }
}
