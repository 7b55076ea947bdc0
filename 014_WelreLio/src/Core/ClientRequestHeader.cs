/*
 * Builds and reads the encrypted header a client attaches to each request. The static constructor
 * derives two secrets from encoded literals: a string key for StringCipher and HMAC key bytes.
 * Create draws a new request id, signs the request through ComputeMac, fills a header from
 * SystemInfo, serializes it to JSON and encrypts the text. Decrypt undoes only the cipher step,
 * with the same key. Both keys are fixed once the type is initialised, so every call shares them.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace WelreLio.Core
{
    public sealed class ClientRequestHeader
    {
        /// <summary>
        /// Set once in the static constructor and used by both Create and Decrypt, so both
        /// directions of the cipher share one key.
        /// </summary>
        private static readonly string EncryptionKey;
        private static readonly byte[] HmacKey;

        /// <summary>
        /// Required.Always makes Json.NET reject a header where this property, or any other
        /// property marked the same way, is missing.
        /// </summary>
        [JsonProperty(Required = Required.Always, PropertyName = "RequestId")]
        public Guid RequestId { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "SessionId")]
        public Guid SessionId { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "Mac")]
        public string Mac { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "MachineId")]
        public Guid MachineId { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "ApplicationVersion")]
        public string ApplicationVersionText {
            get { return ApplicationVersion.ToString(); }
            set { ApplicationVersion = Version.Parse(value); }
        }

        [JsonIgnore]
        public Version ApplicationVersion { get; private set; }

        [JsonProperty(Required = Required.Always, PropertyName = "OsType")]
        public Enumerations.OperatingSystemType OsType { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "OsVersion")]
        public string OsVersionText {
            get { return OsVersion.ToString(); }
            set { OsVersion = Version.Parse(value); }
        }

        [JsonIgnore]
        public Version OsVersion { get; private set; }

        [JsonProperty(Required = Required.Always, PropertyName = "OsDescription")]
        public string OsDescription { get; set; }

        static ClientRequestHeader()
        {
            EncryptionKey =
                Decode(
                    ";\u000CH#=:,ÿ¢¬îãØÛææ\u009F»ëð¶¹\u0098³ÅMj8|`x\u007F\u0012i\u0012|\u0014\u001C\u0010?_D\u0006èò¤Ô",
                    "×öù\u008C\u008C0j´8¸«Ê");
            // The HMAC key starts from the cipher key text and is extended by the loop below.
            var builder = new StringBuilder(EncryptionKey);
            var index = 0;
            var suffix = Decode("øúÎÃÞË\u0086õëãéÑ\u0081Â\u0096Ú", "Ç\u0083\u001D-Ð");
            // The loop runs five times, for 5425, 5096, 4767, 4438 and 4109, and 3780 ends it.
            // Each pass appends the number and the next suffix character, so only the first five
            // suffix characters are used.
            for (var number = 5425; number > 4000; number -= 329)
            {
                builder.Append(number.ToString());
                builder.Append(suffix[index]);
                index++;
            }
            HmacKey = Encoding.UTF8.GetBytes(builder.ToString());
        }

        public static string ComputeMac(
            Guid requestId, string method, Uri uri, 
            DateTimeOffset timestamp, string body)
        {
           using (var hmac = new HMACSHA256(HmacKey))
           {
              // The parts are joined without separators and then lowercased, so a verifier must
              // rebuild exactly this string with the same key. A null body adds nothing, and a
              // null uri throws.
              var message = requestId.ToString() + method + 
                 uri.AbsolutePath + timestamp.ToString(Decode("", "Ú\u009Aa\u0013L"), CultureInfo.InvariantCulture) + 
                 body;
              
              message = message.ToLower(CultureInfo.InvariantCulture);

              var messageBytes = Encoding.UTF8.GetBytes(message);

              // BitConverter writes the 32-byte hash as hex pairs. Every occurrence of the decoded
              // text is removed and the result is lowercased.
              return BitConverter.ToString(hmac.ComputeHash(messageBytes))
                    .Replace(Decode("\u0010", "W\u0096öX"), "").ToLower(CultureInfo.InvariantCulture);
           }
        }

        public static string Decrypt(string encrypted)
        {
            return StringCipher.Decrypt(encrypted, EncryptionKey);
        }

        public static string Create(
            SystemInfo systemInfo, string method, Uri uri, 
            Guid sessionId, DateTimeOffset timestamp, string body)
        {
            // A fresh id on each call goes into both the MAC and the header, so two calls with
            // identical arguments still give different output.
            var requestId = Guid.NewGuid();

            var mac = ComputeMac(requestId,
                                                       method, uri,
                                                       timestamp, body);

            return
                StringCipher.Encrypt(
                    JsonConvert.SerializeObject(
                        new ClientRequestHeader
                        {
                           RequestId = requestId,
                           SessionId = sessionId,
                           Mac = mac,
                           MachineId = systemInfo.MachineId,
                           ApplicationVersion = systemInfo.ApplicationVersion,
                           OsType = systemInfo.OsType,
                           OsVersion = systemInfo.OsVersion,
                           OsDescription = systemInfo.OsDescription
                        }), EncryptionKey);
        }

        /// <summary>
        /// Each character is XORed with (k + 7i) mod 255, where k is the sum of the salt's first
        /// four characters, so salt needs at least four characters. For salt "ABCD", k is 266, so
        /// character 0 is XORed with 11 and character 1 with 18. Running the same salt over the
        /// output again restores the input.
        /// </summary>
        private static string Decode(string encoded, string salt)
        {
            var key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
