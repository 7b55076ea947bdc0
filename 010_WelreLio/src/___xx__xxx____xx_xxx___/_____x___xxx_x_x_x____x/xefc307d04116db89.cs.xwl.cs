/*
 * Holds a link as an enum type plus string parameters and converts it to and from text. The object
 * constructor turns each argument into a string and rejects any that contains a decoded substring.
 * The text constructor checks for Prefix, strips its five characters and splits the rest on '/'.
 * ToString rebuilds the text from Prefix, the type name and the parameters using decoded
 * separators. AttachmentId and CalendarEventId read the first parameter as a Guid only when Type
 * matches.
 */
using System;

namespace WelreLio.___xx__xxx____xx_xxx___._____x___xxx_x_x_x____x
{
    /// <summary>
    /// A class defining a link to a resource hosted on WelreLio.
    /// </summary>
    public class ResourceLink
    {
        public readonly _xxx_x_x_xx______xxxx_x Type;
        /// <summary>
        /// Set once by either constructor. The array itself is readonly but its elements can still
        /// be replaced in place.
        /// </summary>
        public readonly string[] Parameters;

        public bool IsAttachment => Type == _xxx_x_x_xx______xxxx_x.Attachment;

        /// <summary>
        /// Tag is set by neither constructor and is not part of the text that ToString produces.
        /// </summary>
        public Ixlerio._x_x_xxxx______xx___x__x.___xxx__xx_x____x_xxx_xx Tag
        {
            get;
            set;
        }


        public bool IsCalendarEvent => Type == _xxx_x_x_xx______xxxx_x.CalendarEvent;

        /// <summary>
        /// Guid.Parse throws a FormatException when the first parameter is not a Guid, and an empty
        /// Parameters array throws on indexing.
        /// </summary>
        public Guid? AttachmentId => IsAttachment ? (Guid?)Guid.Parse(Parameters[0]) : null;

        public Guid? CalendarEventId => IsCalendarEvent ? (Guid?)Guid.Parse(Parameters[0]) : null;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceLink"/> class based on the specified type and parameters.
        /// </summary>
        /// <param name="type">The type of action.</param>
        /// <param name="parameters">The target of the action, based on its type.</param>
        /// <exception cref="Exception">Invalid identifier.</exception>
        public ResourceLink(_xxx_x_x_xx______xxxx_x type, params object[] parameters)
        {
            Type = type;
            // A null params array, or a null element, throws NullReferenceException here or at
            // ToString below.
            Parameters = new string[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
            {
                Parameters[i] = parameters[i].ToString();

                // The check runs on the converted string, so it applies whatever the argument's
                // type. The substring, the message and their seeds come from Decode, with the
                // message seed built from entries of the _xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_
                // table.
                if (Parameters[i].Contains(Decode("'", "åB¿ ¼\u0087\u0095"))) throw new Exception(Decode("\u0091×`'g{<B\nAYM' 1/\u0007\u001BP\u001E\r¥âüî\u0081ÛÚÆÍ«¹¦¼\u0084Ç\u008C\u008CÜJdf|SrGyU-!",_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[15].ToString()+((char)_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[17]).ToString()+((char)_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[27]).ToString()+((char)(_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[12]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[16]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[14]*_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[10]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[16]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[23]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[14]*_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[11]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[27]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[16]*_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[13]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[21]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[14]*_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[17]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[24]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[14]*_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[5]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[4]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[4]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[11]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[25]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[17]*_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[25]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[6]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[0]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[2]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[8]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[20]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[22]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[25]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[13]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[5]*_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[10]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[23]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[27]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[2]*_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[3]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[12]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[8]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[14]*_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[1]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[11]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[24]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[14]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[7]*_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[27]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[8]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[4]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[8]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[8]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[14]*_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[12]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[25])%255)));
            }
        }

        /// <summary>
        /// Parses the specified string into a ResourceLink.
        /// </summary>
        /// <param name="link">The string to parse.</param>
        /// <exception cref="Exception">Invalid string.</exception>
        public ResourceLink(string link)
        {
            // The single-argument StartsWith compares using the current culture.
            if (!link.StartsWith(Prefix)) throw new Exception(Decode("DzmCEYS\u001E5><.\u000E\u000B\0\u001A",((char)(_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[6]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[25])).ToString()+((char)(_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[12]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[6]%255)).ToString()+((char)(_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[13]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[21]%255)).ToString()+((char)(_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[0]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[20]%255)).ToString()+((char)(_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[9]+_xx__x__xx_x__x_xxx_x.__xxxxx_xx_x____x_[6]%255)).ToString()));
            // Prefix is five characters long, because Decode keeps its input's length and the
            // encoded literal has five characters.
            link = link.Substring(5);

            var parts = link.Split('/');
            // The TryParse result is ignored, so an unknown type name leaves Type at the enum's
            // default value without any error. For example, the text Attachment/1234 after the
            // prefix gives Type Attachment and Parameters ["1234"].
            Enum.TryParse(parts[0], out Type);

            // Every segment after the first becomes a parameter in order, empty ones included:
            // a/x//y yields ["x", "", "y"]. Text with no '/' yields an empty array.
            Parameters = new string[parts.Length - 1];
            for (var i = 0; i < Parameters.Length; i++)
            {
                Parameters[i] = parts[i + 1];
            }
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="ResourceLink"/>.
        /// </summary>
        /// <returns>A string that represents the current <see cref="ResourceLink"/>.</returns>
        public override string ToString()
        {
            // No escaping is applied to the parameters, so a parameter containing a separator
            // changes how the text splits when parsed again.
            return $"{Prefix}{Type.ToString()}{Decode("¦", "¤j\u0001y\\")}{string.Join(Decode("g", ""), Parameters)}";
        }

        /// <summary>
        /// Uses the same XOR scheme as the resolver: each character is XORed with (key + 7 * i) %
        /// 255, where key is the sum of the first four seed characters.
        /// </summary>
        private static string Decode(string value, string seed)
        {
            var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            var buffer = value.ToCharArray();
            for (var i = 0; i < buffer.Length; i++) buffer[i] = (char)(buffer[i] ^ ((key + (i * 7)) % 255));
            return new string(buffer);
        }
        /// <summary>
        /// Computed once when the type is initialized. Both the parsing constructor and ToString
        /// depend on it.
        /// </summary>
        public static readonly string Prefix = Decode("\u000Bì¶¼µ", "");
    }
}
