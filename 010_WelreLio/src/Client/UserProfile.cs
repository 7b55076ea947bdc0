/*
 * Defines a data-contract user record whose identity and contact properties serialize under fixed
 * member names. It also holds an access-flags value kept out of serialization and a static text
 * built at type initialization by a per-character XOR transform.
 */
using System;

namespace WelreLio.Client
{
    [System.Runtime.Serialization.DataContract]
    public sealed class UserProfile
    {
        [System.Runtime.Serialization.DataMember(Name = "UserId")]
        public Guid UserId { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "Username")]
        public string? Username { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "FirstName")]
        public string? FirstName { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "LastName")]
        public string? LastName { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "EmailAddress")]
        public string? EmailAddress { get; set; }

        private static string Decode(string value, string key)
        {
            // The seed is the sum of the first four key characters, so a key shorter than four
            // characters throws IndexOutOfRangeException.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7*i) mod 255, so the mask shifts with
                // position; for example, seed 10 at i=2 gives mask 24.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Excluded from the contract, so it changes only through SetAccessFlags and is zero after
        /// deserialization.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int AccessFlags { get; private set; }

        public void SetAccessFlags(int value) => AccessFlags = value;

        public static readonly string ProtectedText = Decode("ØçþÐ\u0087ÝÒÊ¤", "^Æ\u0084ãÐ\u008C");
    }
}
