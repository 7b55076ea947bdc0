/*
 * Builds and reads a signed request envelope. ComputeMac hashes the request id, method, URI path,
 * timestamp and body with HMAC-SHA256, and CreateEncryptedHeader puts that MAC, a fresh request id
 * and machine and OS details into JSON, which it passes with PayloadKey to an outside helper. Both
 * keys are set in the static constructor, which runs before any static method, and PayloadKey is
 * assigned first because HmacKey is derived from it. Version fields travel as text and are parsed
 * back on deserialization.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio._x_x___xxx_xx___xxx__x_
{
    public sealed class SignedRequest
    {
        [JsonProperty(Required = Required.Always, PropertyName = "RequestId")]
        public Guid RequestId { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "SessionId")]
        public Guid SessionId { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "Mac")]
        public string Mac { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "MachineId")]
        public Guid MachineId { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "ApplicationVersion")]
        public string ApplicationVersionText
        {
            // Serialization calls ToString on ApplicationVersion, so a null version throws;
            // Version.Parse in the setter throws on text it cannot parse, which fails
            // deserialization.
            get => ApplicationVersion.ToString();
            set => ApplicationVersion = Version.Parse(value);
        }

        [JsonIgnore]
        public Version ApplicationVersion { get; private set; }

        [JsonProperty(Required = Required.Always, PropertyName = "OsType")]
        public ___x___xxx_x_x__x_____x_._x__x____x_xx____x____x_ OsType { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "OsVersion")]
        public string OsVersionText
        {
            get => OsVersion.ToString();
            set => OsVersion = Version.Parse(value);
        }

        private static string Unscramble(string text, string key)
        {
            // Sums the first four key characters into a char seed and XORs character i with (seed
            // + 7i) % 255, so masks stay within 0..254; a seed of 300 gives masks 45, 52 and 59.
            // Applying the same masks again restores the input, so one routine both scrambles and
            // unscrambles.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

        [JsonIgnore]
        public Version OsVersion { get; private set; }

        [JsonProperty(Required = Required.Always, PropertyName = "OsDescription")]
        public string OsDescription { get; set; }

        private static readonly string PayloadKey;

        private static readonly byte[] HmacKey;

        public static string ComputeMac(Guid requestId, string method, Uri uri, DateTimeOffset timestamp, string body)
        {
            using HMACSHA256 hmac = new(HmacKey);
            string message = requestId.ToString() + method + uri.AbsolutePath + timestamp.ToString(Unscramble("qvodifV]\u0008\u000F#8/\u0010", "\u0010¡yÜ\u009F\r¤_4"), CultureInfo.InvariantCulture) + body;
            // The whole message, body included, is lowercased with the invariant culture, so
            // inputs that differ only in case share a MAC and a verifier must lowercase the same
            // way.
            message = message.ToLower(CultureInfo.InvariantCulture);
            byte[] bytes = Encoding.UTF8.GetBytes(message);
            // BitConverter.ToString yields uppercase hex byte pairs joined by hyphens; one
            // replacement and a lowercase pass turn that into the returned text.
            return BitConverter.ToString(hmac.ComputeHash(bytes)).Replace(Unscramble("È", "\u0084\r|×e*%1\u0008¼"), "").ToLower(CultureInfo.InvariantCulture);
        }

        public static string DecryptPayload(string payload) => ____xx_x_x_x______xxxx._x_____xx___xxx__xxxx__(payload, PayloadKey);

        static SignedRequest()
        {
            PayloadKey = Unscramble("\t>^5ÏÈÂá°\u009EØõÊ©\u0098\u0088\u008D©ÝÆ¤«uL(_x\u000EJrj\u0011l\u001B\0j\".\u0002!±¶ôþä\u0096æ", "");
            var builder = new StringBuilder(PayloadKey);
            var index = 0;
            string separators = Unscramble(">88>;=", "99)8;;");
            // Appends 5425, 5096, 4767, 4438 and 4109, each followed by the next separator
            // character; the loop stops at 3780, so five separators are used.
            for (var number = 5425; number > 4000; number -= 329)
            {
                builder.Append(number.ToString());
                builder.Append(separators[index]);
                index++;
            }
            HmacKey = Encoding.UTF8.GetBytes(builder.ToString());
        }

        public static string CreateEncryptedHeader(_______x_xx__xx_x environment, string method, Uri uri, Guid sessionId, DateTimeOffset timestamp, string body)
        {
            // Because the request id is part of the MAC input and is new on every call, two
            // headers for the same method, path and body still carry different MACs.
            Guid requestId = Guid.NewGuid();
            string mac = ComputeMac(requestId, method, uri, timestamp, body);
            return ____xx_x_x_x______xxxx._x___x_xx_xxx__x___xxx(JsonConvert.SerializeObject(new SignedRequest
            {
                RequestId = requestId,
                SessionId = sessionId,
                Mac = mac,
                MachineId = environment.__x_____xxxxx__xxx_x_x_x,
                ApplicationVersion = environment.____xxxx____xxxx___xxx__,
                OsType = environment._xxx____xx_xxx_x_xxxxxxx,
                OsVersion = environment._xxx_xx_x_xxxxx__xxx,
                OsDescription = environment.___x_x_x____xxx__xxxx_x_
            }), PayloadKey);
        }
    }
}
