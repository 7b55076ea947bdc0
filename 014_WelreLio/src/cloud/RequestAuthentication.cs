/*
 * Builds the encrypted authentication header for cloud requests. CreateAuthenticationHeader
 * computes an HMAC-SHA256 code over the request's details, then packs it with session and client
 * data into a RequestAuthentication object. That object is serialized to JSON and encrypted with
 * the secret key string. The HMAC key bytes are assembled once in the static constructor, and
 * ComputeMac depends on them. Versions travel in JSON as text and are parsed back through
 * Version.Parse.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using WelreLio.Cloud.Models;

namespace WelreLio.Cloud
{
    public sealed class RequestAuthentication
    {
        /// <summary>
        /// Decoded once when the type loads; this string also serves as the key for Encrypt and for
        /// header encryption.
        /// </summary>
        private static readonly string _secretKey = DecodeString("34@;5ÂÔ÷º¤ÖëÀÓî\u009E\u0097£ãÈ¾¡\u0080»>Er0Dh`g\u001A\u0011\u001Ad\u001C$\u00187GLþàê¬ì", "");
        private static readonly byte[] _keyBytes;

        static RequestAuthentication()
        {
            var keyBuilder = new StringBuilder(_secretKey);
            var suffix = DecodeString("", "");
            var suffixIndex = 0;
            // Runs five times, for 5425, 5096, 4767, 4438 and 4109; the next value, 3780, fails
            // the test. Each pass appends the number's digits and then the next suffix character,
            // so the suffix must hold at least five characters.
            for (int number = 5425; number > 4000; number -= 329)
            {
                keyBuilder.Append(number.ToString());
                keyBuilder.Append(suffix[suffixIndex]);
                suffixIndex++;
            }
            // The UTF-8 bytes of the combined string become the HMAC key; any character above 0x7F
            // takes more than one byte.
            _keyBytes = Encoding.UTF8.GetBytes(keyBuilder.ToString());
        }

        [JsonProperty(Required = Required.Always, PropertyName = "RequestId")]
        public Guid RequestId { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "SessionId")]
        public Guid SessionId { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "Mac")]
        public String Mac { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "MachineId")]
        public Guid MachineId { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "ApplicationVersion")]
        public String ApplicationVersionText
        {
            // Reading this before ApplicationVersion is set throws, because ToString is called on
            // a null Version.
            get { return ApplicationVersion.ToString(); }
            // Version.Parse throws on malformed text, so a bad version in incoming JSON fails
            // deserialization.
            set { ApplicationVersion = Version.Parse(value); }
        }
        [JsonIgnore]
        public Version ApplicationVersion { get; private set; }


        [JsonProperty(Required = Required.Always, PropertyName = "OsType")]
        public OperatingSystemType OsType { get; set; }


        [JsonProperty(Required = Required.Always, PropertyName = "OsVersion")]
        public String OsVersionText
        {
            get { return OsVersion.ToString(); }
            set { OsVersion = Version.Parse(value); }
        }

        [JsonIgnore]
        public Version OsVersion { get; private set; }
    
    
        private static string DecodeString(string encoded, string key)
        {
            // The seed is the sum of the key's first four characters, so the key needs at least
            // four. Each character is XORed with (seed + 7·i) mod 255; for example, seed 100 at
            // index 2 gives mask 114. Running it again with the same key restores the input.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] val = encoded.ToCharArray();

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = (char)(val[i] ^ (seed + (i * 7)) % 255);
            }

            return new string(val);
        }

        [JsonProperty(Required = Required.Always, PropertyName = "OsDescription")]
        public String OsDescription { get; set; }

        public static String ComputeMac(
            Guid requestId,
            String method,
            Uri requestUri,
            DateTimeOffset timestamp,
            String body)
        {
            using (HMACSHA256 hmac = new HMACSHA256(_keyBytes))
            {
                // Request id, method, URI path (no host or query), formatted timestamp and body
                // are joined with no separators and then lowercased. A verifier must build the
                // same string in the same order for the codes to match.
                var message = requestId.ToString() + method +
                                              requestUri.AbsolutePath +
                                              timestamp.ToString(
                                                  DecodeString("ÂÔ÷º¤ÖëÀÓî\u009E\u0097£ãÈ¾¡\u0080»>", "\u0092xÑIìjÉ-"), CultureInfo.InvariantCulture) +
                                              body;
                var lowerMessage = message.ToLower(CultureInfo.InvariantCulture);
                var messageBytes = System.Text.Encoding.UTF8.GetBytes(lowerMessage);
                return
                    System.BitConverter.ToString(hmac.ComputeHash(messageBytes)).Replace(DecodeString("¢", ""), "").ToLower(CultureInfo.InvariantCulture);
            }
        }

        public static String Encrypt(String text)
        {
            return Utilities.Encrypt(text, _secretKey);
        }

        public static String CreateAuthenticationHeader(
            ClientInfo
                clientInfo,
            String method,
            Uri requestUri,
            Guid sessionId,
            DateTimeOffset timestamp,
            String body)
        {
            // A fresh id on every call makes each header unique, and the same id goes into both
            // the MAC and the JSON so the two can be matched.
            var requestId = Guid.NewGuid();
            var mac = ComputeMac(requestId, method,
                                                                          requestUri,
                                                                          timestamp,
                                                                          body);

            // The initializer sets ApplicationVersion and OsVersion directly, and the serializer
            // writes them through their text properties. The JSON is encrypted with the same
            // secret key string that Encrypt uses.
            return Utilities.EncryptForHeader(JsonConvert.SerializeObject(
                                      new
                                          RequestAuthentication
                                      {
                                          RequestId = requestId,
                                          SessionId =
                                              sessionId,
                                          Mac =
                                              mac,
                                          MachineId = clientInfo.
                                                                                      MachineId,
                                          ApplicationVersion = clientInfo.
                                                                                      ApplicationVersion,
                                          OsType = clientInfo.
                                                                                      OsType,
                                          OsVersion =
                                              clientInfo.
                                                  OsVersion,
                                          OsDescription = clientInfo.
                                                                                      OsDescription
                                      }), _secretKey);
        }
    }
}
