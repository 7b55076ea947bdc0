using System;

using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace WelreLio.Client.BLL
{
    [DataContract]
    public sealed class UserInfo
    {
        
        [DataMember(Name = "UserId")]
        public Guid UserId { get; set; } = Guid.Empty;

        [DataMember(Name = "Username")]
        public String Username { get; set; }

        [DataMember(Name = "FirstName")]
        public String FirstName { get; set; }

        [DataMember(Name = "LastName")]
        public String LastName { get; set; }

        [DataMember(Name = "EmailAddress")]
        public String EmailAddress { get; set; }

        [IgnoreDataMember]
        public int Number { get; private set; }

        public void SetNumber(int number)
        {
            Number = number;
        }

        private static String DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] =
                    (char)(chars[index] ^ (seed + (index) * 7) % 255);
            }

            return new string(chars);
        }

        public static readonly string HiddenText =
            DecodeString("", "þøZõ\u0089oYEQ´;®");
    }
}
