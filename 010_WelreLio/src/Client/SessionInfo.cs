/*
 * Holds a user's session identity (id, username, names, email) for data-contract serialization
 * under fixed member names, plus a LocalState value kept out of serialization and changed only
 * through SetLocalState. A static XOR helper produces ProtectedText.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio.Client
{
    [DataContract]
    public sealed class SessionInfo
    {
        private static string DecodeText(string value, string key)
        {
            // The key needs at least four characters; their sum, truncated to a char, seeds the
            // mask.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // % binds before ^, so each character is XORed with (seed + 7 * index) mod 255;
                // for example, seed 400 at index 2 gives 414 mod 255 = 159. Running it again with
                // the same key restores the input.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
        public static readonly string ProtectedText = DecodeText("", "");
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

        /// <summary>
        /// Not serialized, so a deserialized instance carries the int default 0 until SetLocalState
        /// is called.
        /// </summary>
        [IgnoreDataMember]
        public int LocalState { get; private set; }
        public void SetLocalState(int localState) => LocalState = localState;
    }
}
