/*
 * A data contract carrying a user's id, names and email under fixed serialized names, plus a
 * LoginState that stays out of serialization. A static Signature is built once at type
 * initialization through the private XOR routine Decode.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio
{
	namespace Chat
	{
        [DataContract]
        public sealed class UserLoginInfo
        {
            /// <summary>
            /// User Id
            /// </summary>
            [DataMember(Name="UserId")]
            public Guid UserId { get; set; }

            /// <summary>
            /// Name of user
            /// </summary>
            [DataMember(Name = "Username")]
            public string Username { get; set; }

            /// <summary>
            /// FirstName of user
            /// </summary>
            [DataMember(Name = "FirstName")]
            public string FirstName { get; set; }

            /// <summary>
            /// LasttName of user
            /// </summary>
            [DataMember(Name = "LastName")]
            public string LastName { get; set; }


            /// <summary>
            /// Email Address
            /// </summary>
            [DataMember(Name = "EmailAddress")]
            public string EmailAddress { get; set; }


            /// <summary>
            /// Excluded from serialization, so a deserialized instance leaves LoginState at 0 until
            /// SetLoginState is called.
            /// </summary>
            [IgnoreDataMember]
            public int LoginState { get; private set; }

            /// <summary>
            /// Accepts any int without range checks.
            /// </summary>
            public void SetLoginState(int state) =>
                LoginState = state;


            /// <summary>
            /// Key needs at least four chars or indexing throws; applying Decode again with the
            /// same key restores the input.
            /// </summary>
            private static string Decode(string text, string key) {
				char[] chars = text.ToCharArray();
    		    for (int index=0; index<chars.Length; index++) {
					// Mask is (sum of first four key chars + index*7) % 255; sum 100 at index 2
					// gives 114.
					chars[index] = (char)(chars[index] ^ ((char)(key[0] + key[1]
                              + key[2] + key[3]) + index * 7) % 255);
					};return new string(chars);
			}




            public static readonly string Signature = Decode("","¼ä\u0001²mënç;æö");
        }
	}
}
