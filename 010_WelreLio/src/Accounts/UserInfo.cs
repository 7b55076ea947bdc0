/*
 * Holds a user's id, username, names and email as a data contract whose members serialize under
 * fixed names, while LocalId is left out of serialization. A static Marker string is built once,
 * when the type initializes, by passing a text and key to Unscramble.
 */
using System;
using System.Data.Common;

namespace WelreLio.Accounts
{
    [global::System.Runtime.Serialization.DataContract]
    public sealed class UserInfo
    {
        [global::System.Runtime.Serialization.DataMember(Name = "UserId")]
        public Guid UserId { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "Username")]
        public String Username { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "FirstName")]
        public String FirstName { get; set; }

        public static readonly String Marker = Unscramble("", "p{ª3Èô\u0006¬ñ*\t¸");
        /// <summary>
        /// The key needs at least four characters, and the output has the same length as the text.
        /// </summary>
        private static String Unscramble(String text, String key)
        {
            // The seed is the sum of the first four key characters, wrapped to 16 bits.
            char seed = (char)(key[0] + key[1]
        + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length;
        ++i)
                chars[i] = (char)(chars[i]
        ^ (seed + i * 7) % 255);
            return new String(chars);
        }


        [global::System.Runtime.Serialization.DataMember(Name = "LastName")]
        public String LastName { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "EmailAddress")]
        public String EmailAddress { get; set; }

        [global::System.Runtime.Serialization.IgnoreDataMember]
        public Int32 LocalId { get; private set; }
        /// <summary>
        /// LocalId has a private setter, so this is the only way to assign it from outside the
        /// class.
        /// </summary>
        public void SetLocalId(int localId)
        {
            LocalId = localId;
        }
    }
}
