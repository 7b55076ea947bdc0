/*
 * Keeps a key together with what is needed to recover it from a password. Newtonsoft.Json
 * serialises the fields under their attribute names. Construction derives a value from the
 * password and a new Salt, stores a hash of that value in KeyHash, and stores in EncryptedKey what
 * a helper returns for the key, the derived value and Iv. DecryptKey first repeats the check in
 * IsPasswordValid, then hands EncryptedKey, the re-derived value and Iv to the reverse helper.
 */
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
        /// <summary>
        /// Data1 to Data4 are the JSON names, so the attribute strings, not the field names, set
        /// the stored shape.
        /// </summary>
        [JsonProperty("Data1")] public byte[] EncryptedKey;
        [JsonProperty("Data2")] public byte[] KeyHash;
        [JsonProperty("Data3")] public byte[] Salt;
        [JsonProperty("Data4")] public byte[] Iv;
        [JsonProperty("Version")] public int Version = 1;

        /// <summary>
        /// Leaves every field but Version unset, for the JSON deserialiser to fill.
        /// </summary>
        public EncryptedKeyEnvelope()
        {
        }

        public EncryptedKeyEnvelope(string message, string password)
        {
            Message = message;
            var key = ________x__xxxxxx___xxxx.___xxxxx_____xx___xxxx();
            Salt = ________x__xxxxxx___xxxx._x__x__x__xxxx_x__xxx___();
            Iv = ________x__xxxxxx___xxxx.___xx___xx___x__x_xx_();

            var derivedKey = ________x__xxxxxx___xxxx.___x_xxx__x_x_____xxxxx(password,
                Salt);

            KeyHash = ________x__xxxxxx___xxxx._____x________x____x_(derivedKey);
            EncryptedKey = ________x__xxxxxx___xxxx._xx___xxxxxxx_x_xxxxxx__(key, derivedKey,
                Iv);
        }

        public byte[] DecryptKey(string password)
        {
            if (!IsPasswordValid(password))
            {
                throw new Exception(Decode("Q\u007F{uE\t@VM6;<(\u0005", ""));
            }

            return ________x__xxxxxx___xxxx.__xxxx____xxxx_xxxxx_x_(EncryptedKey,
                DeriveKey(password), Iv);
        }

        private byte[] DeriveKey(string password)
        {
            return ________x__xxxxxx___xxxx.___x_xxx__x_x_____xxxxx(password,
                Salt);
        }

        public bool IsPasswordValid(string password)
        {
            var derivedKey = ________x__xxxxxx___xxxx.___x_xxx__x_x_____xxxxx(password,
                Salt);
            // Re-derives from the stored Salt, hashes with the same helper the constructor used
            // for KeyHash, and compares the bytes one by one.
            return KeyHash.SequenceEqual(________x__xxxxxx___xxxx._____x________x____x_(derivedKey));
        }

        private static string Decode(string value, string key)
        {
            // XORs each char with (seed + index * 7) % 255, where seed is the first four key chars
            // summed, so a second pass with the same key restores the text.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }
    }
}
