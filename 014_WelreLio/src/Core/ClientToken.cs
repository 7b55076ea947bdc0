/*
 * Builds and reads an encrypted client token: a JSON record of request and session GUIDs, a MAC, a
 * machine id, version numbers and OS details. CreateEncrypted draws a new request GUID and hands
 * it to ComputeMac together with the method, URI, timestamp and body. It fills the token from a
 * client-info object, serializes it with Newtonsoft.Json and passes the JSON and encryptionKey to
 * an external routine. Decrypt sends text and the same key to a companion routine. Two static
 * values are shared by these calls: encryptionKey is set first, and the static constructor extends
 * it into the HMAC key, macKey.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

namespace WelreLio.Core
{
    public sealed class ClientToken
    {
        [JsonProperty(
              Required = Required.Always,
              PropertyName = "RequestId"
        )]
        public Guid RequestId { get; set; }

        [JsonProperty(
              Required = Required.Always,
              PropertyName = "SessionId"
        )]
        public Guid SessionId { get; set; }

        [JsonProperty(
              Required = Required.Always,
              PropertyName = "Mac"
        )]
        public string Mac
        {
            get; set;
        }


        [JsonProperty(
              Required = Required.Always,
              PropertyName = "MachineId"
        )]
        public Guid MachineId
        {
            get; set;
        }

        /// <summary>
        /// The JSON form of ApplicationVersion. Deserializing runs Version.Parse, so a malformed
        /// string throws. Serializing calls ToString, so ApplicationVersion must be set first.
        /// </summary>
        [JsonProperty(
              Required     = Required.Always,
              PropertyName = "ApplicationVersion"
        )]
        public string ApplicationVersionText
        {
            get { return ApplicationVersion.ToString(); } 
            set => ApplicationVersion 
                   = System.Version.Parse(value);              
        }

        /// <summary>
        /// Has a private setter, so only JSON (through ApplicationVersionText) or this class can
        /// set it.
        /// </summary>
        [JsonIgnore]
        public Version ApplicationVersion
        {
            get; private set;
        }

		[JsonProperty(
              Required = Required.Always,
              PropertyName = "OsType"
        )]
		public ___x_x____xxx_____x_x   OsType
		{
			get; set;
		}

		/// <summary>
		/// Works like ApplicationVersionText: it parses on set and formats OsVersion on get.
		/// </summary>
		[JsonProperty(
              Required = Required.Always,
              PropertyName = "OsVersion"
        )]
		public string OsVersionText
        {
            get { return OsVersion.ToString(); } 
            set => OsVersion 
                   = System.Version.Parse(value);              
        }

        [JsonIgnore]
        public Version OsVersion
        {
            get; private set;
        }

		[JsonProperty(
              Required     = Required.Always,
              PropertyName = "OsDescription"
        )]
		public string OsDescription
		{
			get; set;
		}

        /// <summary>
        /// Static field initializers run before the static constructor body, so this value is ready
        /// when the constructor copies it into the builder.
        /// </summary>
        private static readonly string encryptionKey
            = Decode(
                  "\u0084\u008c\u0096¯»\u0094\u00AD¹\u008c«¸¸\u00AD¬¢"
                , ".aD[&o«ô\u009Dy~"
            );

        private static readonly byte[] macKey;
        /// <summary>
        /// XORs each char with (seed + index * 7) % 255, where seed is the sum of the first four
        /// key chars, so key needs at least four chars. For example, seed 300 at index 2 gives (300
        /// + 14) % 255 = 59. Because XOR undoes itself, calling Decode again with the same key
        /// gives back the input.
        /// </summary>
        private static string Decode(string data, string key)
        {
            var seed = (char)(key[0] + 
                              key[1] + 
                              key[2] + 
                              key[3]);
            char[]    chars      = data.ToCharArray();

            for(var index = 0; index < chars.Length; index++)
            {
               chars[index] = (char) (chars[index] ^ 
                                      ((seed) + (index * 7)) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// The loop runs for 5425, 5096, 4767, 4438 and 4109, then stops at 3780. It appends each
        /// number and one separator char, so five separators are read. The UTF-8 bytes of the
        /// extended string become the HMAC key.
        /// </summary>
        static ClientToken()
        {
            var builder    = new StringBuilder(encryptionKey);
            var position   = 0;
            var separators = Decode("ΐkδ\u0308\u009c\u2002*S", "i7´\u0008èdQ");

            for(var number = 5425; number > 4000; number -= 329)
            {
                builder.Append(number.ToString());
                builder.Append(separators[position]);

                position++;
            }

            macKey
                = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Builds one string from the request id, method, URI path, invariant-formatted timestamp
        /// and body, then hashes it with HMAC-SHA256 under macKey. Only AbsolutePath is used, so a
        /// query string does not affect the result. A null method or body adds nothing to the
        /// string.
        /// </summary>
        public static string ComputeMac(
              Guid    requestId
            , string  method
            , Uri     uri
            , DateTimeOffset timestamp
            , string  body
        )
        {
            using var hmac
                = new HMACSHA256(macKey);

            var payload = requestId
                .ToString() +
                method +
                uri.AbsolutePath +
                timestamp.ToString(
                    Decode("\u008F\u0084|u^WELg~P)8!", "\u0085§üÌi9î\u0093©") , 
                    CultureInfo.InvariantCulture
                ) +
                body;

            // Lowercasing the whole payload makes the MAC ignore letter case in every field.
            payload
                = payload.ToLower(CultureInfo.InvariantCulture);

            byte[] bytes = Encoding.UTF8.GetBytes(payload);
 
            // The 32 hash bytes become hex pairs from BitConverter.ToString. A decoded substring
            // is then removed, and the result is lowercased.
            string mac = BitConverter.ToString(hmac.ComputeHash(bytes)).Replace(Decode("\u008E", "¤ü¨Y\u0015"), "").ToLower(CultureInfo.InvariantCulture);
            
            return mac;
        }

        public static string Decrypt(string text)
        {
            return
                _xxxxx___xx__xx_xxxx_xxx.___xx_x_x____xx_xx___xx_(
                    text, encryptionKey
                );
        }

        /// <summary>
        /// The same new requestId goes into both the MAC and the token, so they always match. The
        /// timestamp and body affect only the MAC and are not stored in the token. The version
        /// properties are set directly, which is possible here because their private setters are
        /// inside this class.
        /// </summary>
        public static string CreateEncrypted(__xxx_xxx___x_x_____xxx_ clientInfo, string method, Uri uri, Guid sessionId, DateTimeOffset timestamp, string body)
        {
            Guid requestId = Guid.NewGuid();

            string mac 
                = ComputeMac(
					  requestId
                    , method
                    , uri
                    , timestamp
                    , body);

            var token = new ClientToken
            {
                  RequestId
                    = requestId,

                  SessionId
                    = sessionId,

                  Mac
                    = mac,

                  MachineId
                    = clientInfo._x_x_x___xx__x_xx_xx__xx,

                  ApplicationVersion
                    = clientInfo.________xxxxx_x_xxxxx_x,

                  OsType
                    = clientInfo.__x_xx___xx__x___x_xx_,

                  OsVersion
                    = clientInfo.______xx__x_x_xx__x__xxx,

                  OsDescription
                    = clientInfo._xxx__x___x__xxxx__x_x,
            };

            return _xxxxx___xx__xx_xxxx_xxx
                .__x_xxx_____x__x__x_x_x_(
                     JsonConvert.SerializeObject(token)
                   , encryptionKey
                );
        }
    }
}
