/*
 * Builds, encrypts and decrypts a JSON request header that identifies the request, session,
 * machine, application and OS, and carries an HMAC-SHA256 over the request details. The static
 * constructor derives HmacKey from EncryptionKey before any member runs. Create generates a
 * request id, passes it to ComputeMac, fills the header from a machine object, then serializes the
 * header and encrypts it with StringCipher. Decrypt makes the inverse StringCipher call with the
 * same key.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using WelreLio;
using System.Security.Cryptography;
using System.Globalization;

namespace WelreLio.___xx_xxx_________xx_x__ {
    public sealed class RequestHeader {
        private static readonly string EncryptionKey = Unscramble("41C&:?×ò½¡ÕæßÞí\u009B\u0090¦àõ±¼\u0083¾;Bw3yg}d\u001F\u0016\u001Fg\u0011\u001B\u00154BKûã÷£Ñ", "÷À\u0002\u009FlÏÅàY");
        /// <summary>
        /// Set once by the static constructor and shared by every ComputeMac call.
        /// </summary>
        private static readonly byte[] HmacKey;

        /// <summary>
        /// Every JSON property is Required.Always, so deserializing text that lacks any of them
        /// fails.
        /// </summary>
        [JsonProperty(Required = Required.Always, PropertyName = "RequestId")]
        public Guid RequestId {
            get;
            set;
        }

        [JsonProperty(Required = Required.Always, PropertyName = "SessionId")]
        public Guid SessionId {
            get;
            set;
        }

        [JsonProperty(Required = Required.Always, PropertyName = "Mac")]
        public string Mac {
            get;
            set;
        }

        [JsonProperty(Required = Required.Always, PropertyName = "MachineId")]
        public Guid MachineId {
            get;
            set;
        }

        /// <summary>
        /// Serialized in place of ApplicationVersion; the getter needs ApplicationVersion to be
        /// set, and the setter throws on text that Version.Parse rejects.
        /// </summary>
        [JsonProperty(Required = Required.Always, PropertyName = "ApplicationVersion")]
        public string ApplicationVersionString {
            get {
                return ApplicationVersion.ToString();
            }
            set {
                ApplicationVersion = Version.Parse(value);
            }
        }

        [JsonIgnore]
        public Version ApplicationVersion {
            get;
            private set;
        }

        [JsonProperty(Required = Required.Always, PropertyName = "OsType")]
        public _xx_xxxx___xx_x____xxx_.OsType OsType {
            get;
            set;
        }

        /// <summary>
        /// Same round trip as ApplicationVersionString, for OsVersion.
        /// </summary>
        [JsonProperty(Required = Required.Always, PropertyName = "OsVersion")]
        public string OsVersionString {
            get {
                return OsVersion.ToString();
            }
            set {
                OsVersion = Version.Parse(value);
            }
        }

        [JsonIgnore]
        public Version OsVersion {
            get;
            private set;
        }

        /// <summary>
        /// Same XOR routine as in MediaFileClassifier: the seed is the sum of four key characters,
        /// and the mask for index i is (seed + 7*i) % 255.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char c_sum = (Char)(key[0] + key[1] + key[2] + key[3]);
            char[] cArray = text.ToCharArray();
            for(int counter = 0;counter < cArray.Length;counter++) {
                cArray[counter] = (Char)((int)cArray[counter] ^ (int)((c_sum + counter*7)%255));
            }
            string plainText = new String(cArray);
            return plainText;
        }

        [JsonProperty(Required = Required.Always, PropertyName = "OsDescription")]
        public string OsDescription {
            get;
            set;
        }

        /// <summary>
        /// The loop appends five numbers to EncryptionKey, 5425, 5096, 4767, 4438 and 4109 (step
        /// 329 while above 4000), each followed by one character of va. The UTF-8 bytes of the
        /// result become the HMAC key.
        /// </summary>
        static RequestHeader() {
            StringBuilder sb = new StringBuilder(EncryptionKey);
            int loop1 = 0;
            string va =Unscramble("", "&\u0006Sz\u001Bø");
            for(var i = 5425;i> 4000;i-=329) {
                sb.Append(i.ToString());
                sb.Append(va[loop1]);
                loop1++;
            }
            HmacKey = Encoding.UTF8.GetBytes(sb.ToString());
        }

        /// <summary>
        /// Signs the request id, method, URI path, timestamp and content, lowercased with the
        /// invariant culture, so case differences in method or content leave the MAC unchanged.
        /// AbsolutePath excludes the query string, so the query is not signed. BitConverter renders
        /// the 32-byte hash as hex pairs, and the string is returned in lowercase.
        /// </summary>
        public static string ComputeMac(Guid requestId, string method, Uri uri, DateTimeOffset timestamp, string content) {
            using(HMACSHA256 xip = new HMACSHA256(HmacKey)) {
                string uml = string.Concat(requestId.ToString(), method, uri.AbsolutePath, timestamp.ToString("", CultureInfo.InvariantCulture), content);
                uml = uml.ToLower(CultureInfo.InvariantCulture);
                byte[] clutter = Encoding.UTF8.GetBytes(uml);
                byte[] rando = xip.ComputeHash(clutter);
                return BitConverter.ToString(rando).Replace(Unscramble(";", ""), "").ToLower(CultureInfo.InvariantCulture);
            }
        }

        public static string Decrypt(string value) {
            return StringCipher.Decrypt(value, EncryptionKey);
        }

        /// <summary>
        /// Each call generates a new request id, so two calls with identical inputs still give
        /// different MACs and headers. Method, URI, timestamp and content enter only the MAC, not
        /// the header fields.
        /// </summary>
        public static string Create(_xxx_x__xxx________xxx_x machine, string method, Uri uri, Guid sessionId, DateTimeOffset timestamp, string content) {
            Guid rid = Guid.NewGuid();
            string qw =ComputeMac(rid, method, uri, timestamp, content);
            string res =StringCipher.Encrypt(JsonConvert.SerializeObject(new RequestHeader() {
                RequestId = rid,
                SessionId = sessionId,
                Mac = qw,
                MachineId = machine.___x_x___x_x__xxxx_x_x__,
                ApplicationVersion = machine._x___xxx_xx_x_xx_x_x____,
                OsType = machine.Platform,
                OsVersion = machine.OsVersion,
                OsDescription = machine.OsDescription
            }), EncryptionKey);
            return res;
        }
    }
}
