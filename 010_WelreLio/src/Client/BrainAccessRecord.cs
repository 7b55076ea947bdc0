/*
 * Serializes a brain id and a Guid-to-int dictionary through data-contract attributes, while the
 * access level and user id stay out of the serialized form and change only through their setter
 * methods. A private helper transforms a string by XOR with a key-derived sequence.
 */
namespace WelreLio.Client
{
    [System.Runtime.Serialization.DataContract]
    public sealed class BrainAccessRecord
    {
        public static readonly string Identifier = Decode("", "\u0005DÐ»");

        [System.Runtime.Serialization.DataMember(Name = "BrainId")]
        public System.Guid BrainId { get; set; }

        /// <summary>
        /// Because it is ignored during serialization, a deserialized record holds zero here until
        /// SetAccessLevel is called.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public int AccessLevel { get; private set; }

        public void SetAccessLevel(int accessLevel)
        {
            this.AccessLevel = accessLevel;
        }

        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Guid UserId { get; private set; }

        /// <summary>
        /// The first four key characters are summed into a 16-bit seed, so a shorter key throws and
        /// any later characters are ignored. Each data character is XORed with (seed + index * 7) %
        /// 255; for example, seed 10 at index 2 gives mask 24.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] +
                               key[
                                   1] +
                               key[
                                   2] +
                               key[
                                   3]);
            char[] chars = data.ToCharArray();
            for (int index = 0;
                 index < chars.Length;
                 index++)
            {
                chars[index] =
                    (char)(chars[
                               index] ^
                           (seed +
                            index * 7) % 255);
            }

            return new string(chars);
        }

        public void SetUserId(System.Guid userId)
        {
            this.UserId = userId;
        }

        [System.Runtime.Serialization.DataMember(Name = "BrainAccess")]
        public System.Collections.Generic.Dictionary<System.Guid, int>
            BrainAccess
        { get; set; } = new System.Collections.Generic.Dictionary<System.Guid,
            int>();

        public BrainAccessRecord()
        {
        }
    }
}
