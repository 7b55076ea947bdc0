/*
 * Builds and reads encrypted request envelopes. The static constructor decodes EncryptionKey and
 * derives MacKey from it. ComputeMac signs a lower-cased concatenation of request details with
 * HMAC-SHA256. CreateEncryptedRequest fills a SignedRequest from an environment object, serializes
 * it with Json.NET and encrypts the JSON with EncryptionKey through an external helper.
 * DecryptResponse passes text and the same key to a second helper of that type. Every JSON
 * property is marked Required.Always, so deserialization fails if any one is absent.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
   public sealed class SignedRequest
    {
        private static readonly string EncryptionKey;

        private static readonly byte[] MacKey;

        [JsonProperty(Required = Required.Always, PropertyName = "RequestId")]
        public Guid RequestId { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "SessionId")]
        public Guid SessionId { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "Mac")]
        public string Mac { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "MachineId")]
        public Guid MachineId { get; set; }

        /// <summary>
        /// Exposes ApplicationVersion as text for JSON. The getter needs ApplicationVersion to be
        /// set, and the setter throws through Version.Parse when the text is not a valid version.
        /// </summary>
        [JsonProperty(Required = Required.Always, PropertyName = "ApplicationVersion")]
        public string ApplicationVersionText
        {
            get
            {
                return ApplicationVersion.ToString();
            }

            set
            {
                ApplicationVersion = Version.Parse(value);
            }
        }

        [JsonIgnore]
        public Version ApplicationVersion { get; private set; }
        
        [JsonProperty(Required = Required.Always, PropertyName = "OsType")]
        public WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x__xx_xxxxx__x__xx_x OsType { get; set; }

        /// <summary>
        /// Same text-to-Version pairing as ApplicationVersionText, for OsVersion.
        /// </summary>
        [JsonProperty(Required = Required.Always, PropertyName = "OsVersion")]
        public string OsVersionText
        {
            get
            {
                return OsVersion.ToString();
            }

            set
            {
                OsVersion = Version.Parse(value);
            }
        }

        [JsonIgnore]
        public Version OsVersion { get; private set; }

        [JsonProperty(Required = Required.Always, PropertyName = "OsDescription")]
        public string OsDescription { get; set; }

        /// <summary>
        /// Runs once, before the type is first used. MacKey is EncryptionKey followed by five
        /// number-and-character pairs: i takes 5425, 5096, 4767, 4438 and 4109, and the next value,
        /// 3780, ends the loop. So only the first five characters of the decoded 16-character
        /// string are read.
        /// </summary>
        static SignedRequest()
        {
            EncryptionKey = Deobfuscate("H}\u001Fr\u000E\u000B\u0003.q]\u00192\u000BêÙ×Ìê\u009C\u0081åè·\u0082ö\u009DºÈ\u008C°¨P#ZC+eoA`\u000Ew7?#W%", "");
            var invariantAsciiBuilder = new StringBuilder(EncryptionKey);
            var count = 0;
            var base16_encode_chars = Deobfuscate("ðÂÆÛÖ³þýóëÑÙ\u0099Êa#", "");
            for (var i = 5425; i > 4000; i -= 329)
            {
                invariantAsciiBuilder.Append(i.ToString());
                invariantAsciiBuilder.Append(base16_encode_chars[count]);
                count++;
            }

            MacKey = Encoding.UTF8.GetBytes(invariantAsciiBuilder.ToString());
        }

        public static string ComputeMac(Guid requestId, string method, Uri uri, DateTimeOffset timestamp, string body)
        {
            using (var hmac = new HMACSHA256(MacKey))
            {
                // The request id uses the default hyphenated GUID form, and only the URI's
                // absolute path is included, so query strings are not signed. A null body adds
                // nothing to the string.
                var stringToSign = requestId.ToString() + method + uri.AbsolutePath + timestamp.ToString(Deobfuscate("\u0082zshURBI|s/$#$", "§lk|rú."), CultureInfo.InvariantCulture) + body;
                // Lower-casing the whole string means inputs that differ only in letter case, body
                // included, produce the same MAC.
                stringToSign = stringToSign.ToLower(CultureInfo.InvariantCulture);
                var binaryStringToSign = Encoding.UTF8.GetBytes(stringToSign);
                // BitConverter.ToString gives uppercase hex pairs with separators. The Replace
                // removes every occurrence of a decoded one-character string, and the hex is then
                // lower-cased.
                var mac = BitConverter.ToString(hmac.ComputeHash(binaryStringToSign)).Replace(Deobfuscate("·", "7è\u0086óLn"), "").ToLower(CultureInfo.InvariantCulture);

                return mac;
            }
        }

        public static string DecryptResponse(string encryptedText)
        {
            return _x_xx_x____xxx__xx_x___.___x___x____x_____x_xxx(encryptedText, EncryptionKey);
        }

        public static string CreateEncryptedRequest(
            _____x_xxxx__xxxxx__x__x environment,
            string method,
            Uri uri,
            Guid sessionId,
            DateTimeOffset timestamp,
            string body)
        {
            // A new id is made on every call, so two envelopes for the same body carry different
            // MACs.
            var requestId = Guid.NewGuid();
            var mac = ComputeMac(requestId, method, uri, timestamp, body);

            // Method, uri, timestamp and body reach the envelope only through the MAC; none of
            // them is serialized as its own field.
            var request = new SignedRequest
            {
                RequestId = requestId,
                SessionId = sessionId,
                Mac = mac,
                MachineId = environment.______xx_x_____xxxxx__x,
                ApplicationVersion = environment._xx_x___xx_____xxxx__x__,
                OsType = environment.__xx_x_xx_xxxx_x_x_xx,
                OsVersion = environment.________xxx_xx_x__x_____,
                OsDescription = environment._x_____x_xx__x_xxx__,
            };

            var jsonRequest = JsonConvert.SerializeObject(request);

            return _x_xx_x____xxx__xx_x___.__xxxx_________x__x____x(jsonRequest, EncryptionKey);
        }

        private static string Deobfuscate(string text, string key)
        {
            var consistentBase = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = text.ToCharArray();
            for (var j = 0; j < chars.Length; j++)
            {
                var c = chars[j];
                chars[j] = (char)(c ^ ((consistentBase + (j * 7)) % 255));
            }

            return new string(chars);
        }
    }
}
