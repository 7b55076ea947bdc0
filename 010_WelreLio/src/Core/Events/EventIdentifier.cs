/*
 * Holds an event reference as a link type plus a list of string values, and converts it to and
 * from one delimited string. The values constructor checks each value against a fixed substring.
 * The string constructor strips the five-character prefix, splits the rest on '/' into a type name
 * and values, and ToString joins them back with decoded separators.
 */
using System;
using Ixlerio;

namespace WelreLio.Core.Events
{
    public class EventIdentifier
    {
        public readonly WelreLio.Client.Linking.ItemLinkType EventRefType;
        public readonly string[] Values;

        public bool IsAttachement => EventRefType == WelreLio.Client.Linking.ItemLinkType.Attachment;
        public global::Ixlerio.Data.LinkMetadata Attachement { get; set; }
        public bool IsCalendarEvent => EventRefType == WelreLio.Client.Linking.ItemLinkType.CalendarEvent;

        /// <summary>
        /// Both Guid accessors parse Values[0], so they throw if there are no values or if the
        /// first value is not a Guid. Each returns null unless the link type matches.
        /// </summary>
        public Guid? Tag1_Guid => IsAttachement
            ? Guid.Parse(Values[0])
            : ((Guid?)null);
        public Guid? Tag2_Guid => IsCalendarEvent
            ? Guid.Parse(Values[0])
            : ((Guid?)null);

        /// <summary>
        /// Each value is stored through ToString, so a null element throws. Any value containing
        /// the fixed decoded substring is rejected with an exception.
        /// </summary>
        public EventIdentifier(WelreLio.Client.Linking.ItemLinkType eventRefType, params object[] values)
        {
            EventRefType = eventRefType;
            Values = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                Values[i] = values[i].ToString();
                if (Values[i].Contains(Decode("E", "\u001C:µ^\u009B°+")))
                    throw new Exception(Decode("V\u0012$k;7@\u0006N\u0005\u001DñëüýëÃß\u0094Ò±é¾¸ªÅ\u009F\u0086\u008Arfbc{A\u000CQCa\u0006 \"8\u0017>\u001B5ééå", "´ëx\u001DBd\u0093"));
            }
        }

        public EventIdentifier(string evRefID)
        {
            if (!evRefID.StartsWith(Delimiter))
                throw new Exception(Decode("\"\u001C\u000Fáëçñ¼ÓØÞÌÐ¥¢¸", "'¶8U°ü9°F"));

            // Five is the length of Delimiter, because Decode keeps the length of its
            // five-character input.
            evRefID = evRefID.Substring(5);
            var codes = evRefID.Split('/');
            // The result of TryParse is ignored, so an unknown type name leaves EventRefType at
            // its default value and parsing continues.
            Enum.TryParse(codes[0], out EventRefType);

            Values = new string[codes.Length - 1];
            for (int i = 0; i < this.Values.Length; i++)
            {
                this.Values[i] = codes[i + 1];
            }
        }

        public override string ToString() => Delimiter + EventRefType.ToString() + Decode("L", "\u009AèfyúÈ\n") + string.Join(Decode("\n", "\rì/û\u009CÈ3ÛÖL'óT"), Values);

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Declared after the methods, but as a static field it is initialized before any instance
        /// uses it.
        /// </summary>
        public static readonly string Delimiter = Decode("\u0019\u001A@®§", "q^Gv");
    }
}
