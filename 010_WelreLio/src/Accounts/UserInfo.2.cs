using System;

namespace WelreLio.Accounts
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public sealed  class UserInfo
    {
        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>
        /// The user identifier.
        /// </value>
        [DataMember(Name = "UserId")]
        public Guid UserId { get; set; }

        public static readonly string DecodedText = Decode("", "qÅí\u009D\u0086Ä");
        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        [DataMember(Name = "Username")]
        public string Username { get; set; }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[3] + key[2] + key[1] + key[0]);
            char[] chars = text.ToCharArray();
            int index = default(int);
            for (; index < chars.Length; ++index)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>
        /// The first name.
        /// </value>
        [DataMember(Name = "FirstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>
        /// The last name.
        /// </value>
        [DataMember(Name = "LastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>
        /// The email address.
        /// </value>
        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets the local identifier.
        /// </summary>
        /// <value>
        /// The local identifier.
        /// </value>
        [IgnoreDataMember]
        public int LocalId { get; private set; }

        /// <summary>
        /// Sets the local identifier.
        /// </summary>
        /// <param name="localId">The local identifier.</param>
        public void SetLocalId(int localId)
        {
            LocalId = localId;
        }
    }
}
