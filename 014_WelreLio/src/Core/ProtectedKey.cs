/*
 * Stores a random key encrypted under a password, in a form Newtonsoft.Json can round-trip. The
 * constructor generates the key, salt and IV, derives a key from the password and salt, and keeps
 * a hash of that derived key. GetKey and VerifyPassword derive it again from the stored Salt.
 */
using Newtonsoft.Json;
using System.Linq;
using WelreLio.Services;

namespace WelreLio.Core
{
    public class ProtectedKey
    {
        /// <summary>
        /// The JSON names differ from the field names (Data1 to Data4), so renaming a field here
        /// leaves stored data readable, but changing a JsonProperty name does not.
        /// </summary>
        [JsonProperty("Version")]
        public int Version = 1;

        [JsonProperty("Message")]
        public string Message;

        [JsonProperty("Data1")]
        public byte[] EncryptedKey;

        [JsonProperty("Data2")]
        public byte[] PasswordHash;

        [JsonProperty("Data3")]
        public byte[] Salt;

        [JsonProperty("Data4")]
        public byte[] Iv;

        public ProtectedKey() { }

        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] inputChars = text.ToCharArray();
            for (int i = 0; i < inputChars.Length; i++)
            {
                inputChars[i] = (char)(inputChars[i] ^ ((c + i * 7) % 255));
            }
            return new string(inputChars);
        }

        /// <summary>
        /// Salt must be set before DeriveKey, because the derived key depends on it and the stored
        /// hash and ciphertext both rest on that result.
        /// </summary>
        public ProtectedKey(string message, string password)
        {
            Message = message;

            var keyBytes = CryptoHelper.GenerateKey();

            Salt = CryptoHelper.GenerateSalt();

            Iv = CryptoHelper.GenerateIV();

            byte[] bytesEncrypted = CryptoHelper.DeriveKey(password, Salt);

            // Only a hash of the derived key is kept, and VerifyPassword compares against it.
            PasswordHash = CryptoHelper.ComputeHash(bytesEncrypted);

            EncryptedKey = CryptoHelper.Encrypt(keyBytes, bytesEncrypted, Iv);
        }

        #region Public Methods

        /// <summary>
        /// Throws if the password fails verification. Otherwise it derives the key from the
        /// password and the stored Salt and decrypts EncryptedKey with the stored Iv.
        /// </summary>
        public byte[] GetKey(string password)
        {
            if (!VerifyPassword(password))
            {
                throw new System.Exception(Decode("ÚæôÌÎ\u0090Çß¶¿¤µ\u0093\u008C", "ð\u0014¸ÏÜÔ>O£Ë×"));
            }

            return CryptoHelper.Decrypt(EncryptedKey, DeriveKey(password), Iv);
        }

        private byte[] DeriveKey(string password) { return CryptoHelper.DeriveKey(password, Salt); }

        /// <summary>
        /// Derives again from the stored Salt, hashes the result and compares it byte by byte with
        /// PasswordHash.
        /// </summary>
        public bool VerifyPassword(string password)
        {
            byte[] bytesEncrypted = CryptoHelper.DeriveKey(password, Salt);

            return PasswordHash.SequenceEqual(CryptoHelper.ComputeHash(bytesEncrypted));
        }

        #endregion
    }
}
