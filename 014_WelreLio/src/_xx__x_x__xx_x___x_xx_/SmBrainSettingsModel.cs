/*
 * Builds the encrypted header that goes with each outgoing request, and holds a small record for a
 * pending named request. The static constructor derives two keys once: a text key that
 * StringCipher uses in Encrypt and Decrypt, and an HMAC key made by extending that text.
 * BuildHeader draws a fresh request id, signs the request with ComputeMac, fills a header from the
 * ApplicationInfo, serializes it to JSON and encrypts the JSON with the text key. The version
 * properties travel through JSON as strings by way of their Text twins.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreLio._xx__x_x__xx_x___x_xx_
{
    /// <summary>
    /// Pairs a named request and its arguments with a task that a caller can await until a result
    /// is supplied.
    /// </summary>
    public sealed class SmPendingRequest
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public List<string> Arguments { get; set; }
        public string Answer
        {
            get; set;
        }
        /// <summary>
        /// Completion exposes the task of the private source, so awaiting it waits until that
        /// source receives a result. Setting Answer does not complete the task.
        /// </summary>
        public System.Threading.Tasks.Task<string> Completion => _completionSource.Task;
        readonly System.Threading.Tasks.TaskCompletionSource<string> _completionSource = new System.Threading.Tasks.TaskCompletionSource<string>();
        public SmPendingRequest(string name, string description, params string[] arguments)
        {
            Name = name;
            Description = description;
            // Copies the params array into a new list, so later changes to the caller's array do
            // not reach Arguments.
            Arguments = new List<string>(arguments);
        }
    }
    public sealed class SmRequestHeader
    {
        /// <summary>
        /// Both keys are assigned only in the static constructor, so they are ready before any
        /// static method or instance of this class is used.
        /// </summary>
        static readonly string EncryptionKey;
        static readonly byte[] MacKey;
        [JsonProperty(Required = Required.Always, PropertyName = "RequestId")]
        public System.Guid RequestId { get; set; }
        [JsonProperty(Required = Required.Always, PropertyName = "SessionId")]
        public System.Guid SessionId { get; set; }
        [JsonProperty(Required = Required.Always, PropertyName = "Mac")]
        public string Mac { get; set; }
        [JsonProperty(Required = Required.Always, PropertyName = "MachineId")]
        public System.Guid MachineId { get; set; }
        [JsonProperty(Required = Required.Always, PropertyName = "ApplicationVersion")]
        public string ApplicationVersionText { get => ApplicationVersion.ToString(); set => ApplicationVersion = System.Version.Parse(value); }
        [JsonIgnore]
        public System.Version ApplicationVersion { get; private set; }
        [JsonProperty(Required = Required.Always, PropertyName = "OsType")]
        public OperatingSystemKind OsType { get; set; }
        /// <summary>
        /// Unscrambles a literal with a rolling XOR. The seed is the char sum of the first four key
        /// characters, and character i is XORed with (seed + 7·i) % 255, so the output always has
        /// the same length as the input.
        /// </summary>
        static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0]
                           + key[1]
                           + key[2]
                           + key[3]);
            char[] data = encoded.ToCharArray();
            for (int i = 0; i < data.Length; i++)
            {
                // Here % binds tighter than ^. For a seed of 300, index 2 is XORed with (300 + 14)
                // % 255 = 59.
                data[i] = (char)(data[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(data);
        }
        [JsonProperty(Required = Required.Always, PropertyName = "OsVersion")]
        public string OsVersionText { get => OsVersion.ToString(); set => OsVersion = System.Version.Parse(value); }
        [JsonIgnore]
        public System.Version OsVersion { get; private set; }
        [JsonProperty(Required = Required.Always, PropertyName = "OsDescription")]
        public string OsDescription { get; set; }
        static SmRequestHeader()
        {
            EncryptionKey = Decode("", "7\"\u000BÆï[I\u008D\u00AD");

            System.Text.StringBuilder builder = new System.Text.StringBuilder(EncryptionKey);
            int index = 0;
            string suffix = Decode("ç÷õöÉÞ\u008D\u0088äþâä¶×\u008D×", "");

            // Runs for 5425, 5096, 4767, 4438 and 4109 and stops at 3780. That makes five passes,
            // each adding one number and the next suffix character, so suffix needs at least five
            // characters.
            for (int number = 5425; number > 4000; number -= 329)
            {
                builder.Append(number.ToString());
                builder.Append(suffix[index]);
                index++;
            }
            MacKey = System.Text.Encoding.UTF8.GetBytes(builder.ToString());
        }
        public static string ComputeMac(
            System.Guid requestId, string method, Uri uri,
            System.DateTimeOffset timestamp, string body
            )
        {
            using (System.Security.Cryptography.HMACSHA256 hmac = new System.Security.Cryptography.HMACSHA256(MacKey))
            {
                // The canonical string joins the request id in Guid default text form, the method,
                // only the path of the URI (no query or host), the formatted timestamp and the
                // body.
                string canonical = requestId
                    + method
                    + uri.AbsolutePath
                    + timestamp.ToString(Decode("úóèáÒëÉÐó\u008A¤½¤\u00AD", ""), System.Globalization.CultureInfo.InvariantCulture)
                    + body;
                // Lowercasing the whole string means case differences in the method, path or body
                // never change the MAC. The other side must build the string the same way.
                canonical = canonical.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                byte[] message = System.Text.Encoding.UTF8.GetBytes(canonical);
                // HMAC-SHA256 gives 32 bytes. BitConverter.ToString renders them as uppercase hex
                // pairs joined by hyphens, the Replace strips a decoded sequence from that text,
                // and the result is lowercased.
                return BitConverter.ToString(hmac.ComputeHash(message)).Replace(Decode("Ú", "íê\u000B\u0014ì¶Y>)\u0002"), "").ToLower(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        public static string Decrypt(string payload)
        {
            return global::WelreLio.___xx_xxx_________xx_x__.StringCipher.Decrypt(payload, EncryptionKey);
        }
        public static string BuildHeader(
            ApplicationInfo environment, string method,
            Uri uri, System.Guid sessionId,
            System.DateTimeOffset timestamp, string body
        )
        {
            // A new id on every call means identical inputs still give a different MAC and header
            // each time.
            System.Guid requestId = System.Guid.NewGuid();
            string mac = ComputeMac(
                requestId, method, uri, timestamp, body
            );
            return global::WelreLio.___xx_xxx_________xx_x__.StringCipher.Encrypt(JsonConvert.SerializeObject(new SmRequestHeader()
            {
                RequestId = requestId,
                SessionId = sessionId,
                Mac = mac,
                MachineId = environment.___x_x___x_x__xxxx_x_x__,
                ApplicationVersion = environment._x___xxx_xx_x_xx_x_x____,
                OsType = environment.Platform,
                OsVersion = environment.OsVersion,
                OsDescription = environment.OsDescription,
            }), EncryptionKey);
        }
    }
}
