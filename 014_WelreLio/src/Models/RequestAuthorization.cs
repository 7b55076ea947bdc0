/*
 * Builds and protects the per-request authorization payload a client sends.
 * CreateAuthorizationHeader makes a fresh request id and signs the method, path, timestamp and
 * body with ComputeMac. It packs that MAC with session and client details into a
 * RequestAuthorization, serializes it with Json.NET and encrypts it through CryptoHelper with
 * EncryptionKey. Decrypt passes a value and the same key to CryptoHelper.Decrypt. Both keys are
 * produced at type initialization by Unscramble, and the static constructor extends EncryptionKey
 * into MacKey.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Globalization;
using WelreLio.Utilities;

namespace WelreLio.Models
{
    public sealed class RequestAuthorization
    {
        /// <summary>
        /// Required.Always makes Json.NET reject deserialization when this property is missing or
        /// null; the same holds for every property marked this way below.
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
        public string ApplicationVersionString
        {
            // Throws NullReferenceException when ApplicationVersion was never assigned, so
            // serialization needs it set first.
            get { return ApplicationVersion.ToString(); }
            // Version.Parse needs at least major and minor parts, e.g. "2.1"; "2" or a non-numeric
            // part throws, which fails the whole deserialization.
            set { ApplicationVersion = Version.Parse(value); }
        }

        [JsonIgnore]
        public Version ApplicationVersion { get; private set; }

        [JsonProperty(Required = Required.Always, PropertyName = "OsType")]
        public ModelTypes.OsType OsType { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "OsVersion")]
        public string OsVersionString
        {
            get { return OsVersion.ToString(); }
            set { OsVersion = Version.Parse(value); }
        }

        [JsonIgnore]
        public Version OsVersion { get; private set; }

        [JsonProperty(Required = Required.Always, PropertyName = "OsDescription")]
        public string OsDescription { get; set; }

        /// <summary>
        /// Static field initializers run before the static constructor body, so this value is ready
        /// when the constructor copies it into the StringBuilder.
        /// </summary>
        static readonly string EncryptionKey = Unscramble("", "");
        static readonly byte[] MacKey;

        private static string Unscramble(string text, string key)
        {
            // Sums the first four key characters into a base offset, so the key must have at least
            // four characters; each text character is then XORed with (offset + 7·i) mod 255, e.g.
            // offset 300 gives masks 45, 52, 59 for positions 0, 1, 2, and applying the same key
            // again restores the input.
            char offset = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((offset + (i * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// This only needs to obfuscate the key in an attempt to ward off hackers that try to analyze strings in the compiled binary.
        /// By no means a secure approach to protecting the key.
        /// </summary>
        static RequestAuthorization() {
            const string flipKey = "5^hFóõ-Ìö\u0011";
            const int start = 5425;
            const int end = 4000;
            const int step = 329;
            var sb = new System.Text.StringBuilder(EncryptionKey);
            var i = 0;
            var flip = Unscramble("//=>1\u0016U@\\¶º¼þ¯Å\u008F", flipKey);
            // Runs for n = 5425, 5096, 4767, 4438 and 4109 (the next value, 3780, fails n > 4000),
            // so five number-and-character pairs follow EncryptionKey and flip needs at least five
            // characters.
            for (var n = start; n > end; n -= step) {
                sb.Append(n.ToString());
                sb.Append(flip[i++]);
            }
            MacKey = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
        }
        public static string ComputeMac(System.Guid requestId, string method, System.Uri uri, System.DateTimeOffset timestamp, string content) {
			using (var digest = new System.Security.Cryptography.HMACSHA256(MacKey)) {
				// Uses the request id in Guid's default form, the URI path without its query
				// string, and the timestamp formatted with invariant culture; a null content joins
				// as an empty string.
				var elements = new string[] { requestId.ToString(), method, uri.AbsolutePath, timestamp.ToString(Unscramble("\u0015\n\u0003øÅÂòùìãßÔ³´", "õñ)[@²Ëú9\u0010P\u000C"), System.Globalization.CultureInfo.InvariantCulture), content };
				var elementsString = string.Concat(elements);
				// Lowercasing the joined text makes the MAC ignore case, so method "GET" and
				// "get", or paths differing only in case, sign identically.
				elementsString = elementsString.ToLower(System.Globalization.CultureInfo.InvariantCulture);
				var bytes = System.Text.Encoding.UTF8.GetBytes(elementsString);
				// BitConverter renders the 32-byte hash as uppercase hex pairs with separators;
				// the Replace strips the decoded string and the result is lowercased.
				return System.BitConverter.ToString(digest.ComputeHash(bytes)).Replace(Unscramble("\u0012", "ò\u0083;\u008DùZ5"), "").ToLower(System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		public static string Decrypt(string value) {
			return CryptoHelper.Decrypt(value, EncryptionKey);
		}

        /// <summary>
        /// Creates an Authorization header
        /// </summary>
        public static string CreateAuthorizationHeader(ClientInfo clientInfo, string method, System.Uri uri, System.Guid sessionId, System.DateTimeOffset timestamp, string content)
		{
			// A new id per call gives every header its own RequestId and therefore a different MAC
			// even for identical requests.
			var requestId = Guid.NewGuid();

			var mac = ComputeMac(requestId, method, uri, timestamp, content);

			// The timestamp enters only the MAC and is not a field of the serialized object;
			// ApplicationVersion and OsVersion are written through their string properties.
			return CryptoHelper.Encrypt(JsonConvert.SerializeObject(new  RequestAuthorization
			{ RequestId = requestId,
			  SessionId = sessionId,
			  Mac = mac,
			  MachineId = clientInfo.MachineId,
			  ApplicationVersion = clientInfo.ApplicationVersion,
			  OsType = clientInfo.OsType,
			  OsVersion = clientInfo.OsVersion,
			  OsDescription = clientInfo.OsDescription}), EncryptionKey);
		}
    }
}
