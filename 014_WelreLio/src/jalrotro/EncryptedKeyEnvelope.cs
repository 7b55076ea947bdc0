using Newtonsoft.Json;

// ReSharper disable StringLiteralTypo
#pragma warning disable CS0169
// ReSharper disable UnassignedField.Global
// ReSharper disable CollectionNeverQueried.Global
// ReSharper disable ConvertToConstant.Global
// ReSharper disable InconsistentNaming

namespace WelreLio.jalrotro
{
    public class EncryptedKeyEnvelope
    {
        [JsonProperty("Message")] public string Message;
        [JsonProperty("Data1")] public byte[] EncryptedKey;
        [JsonProperty("Data2")] public byte[] KeyHash;
        [JsonProperty("Data3")] public byte[] Salt;
        [JsonProperty("Data4")] public byte[] Iv;
        [JsonProperty("Version")] public int Version = 1;

        public EncryptedKeyEnvelope()
        {
        }

        public EncryptedKeyEnvelope(string message, string password)
        {
            Message = message;
            var key = WelreLio.Services.CryptoHelper.GenerateKey();
            Salt = WelreLio.Services.CryptoHelper.GenerateSalt();
            Iv = WelreLio.Services.CryptoHelper.GenerateIV();

            var derivedKey = WelreLio.Services.CryptoHelper.DeriveKey(password,
                Salt);

            KeyHash = WelreLio.Services.CryptoHelper.ComputeHash(derivedKey);
            EncryptedKey = WelreLio.Services.CryptoHelper.Encrypt(key, derivedKey,
                Iv);
        }

        public byte[] DecryptKey(string password)
        {
            if (!IsPasswordValid(password))
            {
                throw new Exception(Decode("Q\u007F{uE\t@VM6;<(\u0005", ""));
            }

            return WelreLio.Services.CryptoHelper.Decrypt(EncryptedKey,
                DeriveKey(password), Iv);
        }

        private byte[] DeriveKey(string password)
        {
            return WelreLio.Services.CryptoHelper.DeriveKey(password,
                Salt);
        }

        public bool IsPasswordValid(string password)
        {
            var derivedKey = WelreLio.Services.CryptoHelper.DeriveKey(password,
                Salt);
            return KeyHash.SequenceEqual(WelreLio.Services.CryptoHelper.ComputeHash(derivedKey));
        }

        private static string Decode(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }
    }
}
