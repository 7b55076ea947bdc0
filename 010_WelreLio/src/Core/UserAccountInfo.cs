/*
 * Holds a user account's identity, names and email as a data contract; the five named members are
 * serialized, while State is excluded and changes only through SetState.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio.Core {
    [DataContract]
    public sealed class UserAccountInfo
{
        [DataMember(Name = "UserId")]
        public Guid UserId { get; set; }

        [DataMember(Name = "Username")]
        public string Username { get; set; }

        [DataMember(Name = "FirstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "LastName")]
        public string LastName { get; set; }

        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }

        private static string DecodeText(string encoded, string key) {
            // The key needs at least four characters; their sum, cut to 16 bits, seeds the mask.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                // Each character is XORed with (seed + 7·index) mod 255, so applying the same key
                // twice restores the input.
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }

        [IgnoreDataMember]
        public int State { get; private set; }
        public void SetState(int state) {
            State = state;
        }

        /// <summary>
        /// Computed once, when the type is initialized.
        /// </summary>
        public static readonly string DecodedText = DecodeText("", "");
    }
}
