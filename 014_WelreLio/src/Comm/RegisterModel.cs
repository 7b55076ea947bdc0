using System.Globalization;
using System.Text;
using Newtonsoft.Json;

namespace WelreLio.Comm
{
    public sealed class RegisterModel
    {
        private static readonly string obfuscatedConstant;
        private static readonly byte[] secretHmacKey;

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
            get => ApplicationVersion.ToString();
            set => ApplicationVersion = Version.Parse(value);
        }

        [JsonIgnore]
        public Version ApplicationVersion { get; private set; }

        [JsonProperty(Required = Required.Always, PropertyName = "OsType")]
        public Enums.OsType OsType { get; set; }

        [JsonProperty(Required = Required.Always, PropertyName = "OsVersion")]
        public string OsVersionString
        {
            get => OsVersion.ToString();
            set => OsVersion = Version.Parse(value);
        }

        [JsonIgnore]
        public Version OsVersion { get; private set; }

        [JsonProperty(Required = Required.Always, PropertyName = "OsDescription")]
        public string OsDescription { get; set; }

        static RegisterModel()
        {
            string a =
                "\u00f5\u00f2\u0082\u00f9\u00fb\u00fc\u0096\u00b5\u00fc\u00e2\u0094\u00a9\u009e\u009d\u00ac]Vd\"\u000B\u007F~Ax|\u00034r\u0006&>%X\u00d7\u00dc\u00a6\u00de\u00da\u00d6\u00f5\u0085\u008a\u00b8\u00a2\u00a8\u00e2\u0092";
            obfuscatedConstant = Decode(a, a);
            var built = new System.Text.StringBuilder(obfuscatedConstant);
            int j = 0, num = 5425;
            string mask = Decode("", ":\u00e4\u00bf\u00fe:\u00d0{");

            while (num > 4000)
            {
                built.Append(num.ToString());
                built.Append(mask[j]);
                num -= 329;
                j++;
            }

            string secretKeyStr = built.ToString();
            secretHmacKey = Encoding.UTF8.GetBytes(secretKeyStr);
        }

        private static string Decode(string encoded, string nonce)
        {
            char key = (char)(nonce[0] + nonce[1] + nonce[2] + nonce[3]);
            char[] data = encoded.ToCharArray();

            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (char)(data[i] ^ (key + i * 7) % 255);
            }

            return new string(data);
        }

        public static string ComputeHmacSha256(Guid requestId, string sig, Uri uri, DateTimeOffset timestamp, string method)
        {
            // Compute HMAC-SHA256 of message
            using (var hmac = new System.Security.Cryptography.HMACSHA256(secretHmacKey))
            {
                string messageString;
                messageString = requestId + sig + uri.AbsolutePath + timestamp.ToString(Decode("", "Ë\u0002åßðÁ"), CultureInfo.InvariantCulture) + method;
                messageString = messageString.ToLower(CultureInfo.InvariantCulture);
                byte[] messageBytes = Encoding.UTF8.GetBytes(messageString);
                string signature = BitConverter.ToString(hmac.ComputeHash(messageBytes)).Replace(Decode("#", ""), "").ToLower(CultureInfo.InvariantCulture);
                return signature;
            }
        }

        public static string Encode(string plaintText)
        {
            return Encryptor.Encrypt(plaintText, obfuscatedConstant);
        }

        public static string BuildJsonMsg(Encryption_level encryptionLevel, string method, Uri uri, Guid sessionId, DateTimeOffset timestamp, string contractName)
        {
            var requestId = Guid.NewGuid();
            var clientSideSignature = ComputeHmacSha256(requestId, method, uri, timestamp, contractName);

            string json = JsonConvert.SerializeObject(new RegisterModel
            {
                RequestId = requestId,
                SessionId = sessionId,
                Mac = clientSideSignature,
                MachineId = encryptionLevel.MachineId,
                ApplicationVersion = encryptionLevel.ApplicationVersion,
                OsType = encryptionLevel.OsType,
                OsVersion = encryptionLevel.OsVersion,
                OsDescription = encryptionLevel.OsDescription
            });

            return Encryptor.EncryptMessage(json, obfuscatedConstant);
        }
    }
}
