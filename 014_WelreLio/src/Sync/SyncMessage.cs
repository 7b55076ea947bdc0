using Newtonsoft.Json;
using System;
using System.Linq;
using WelreLio.Sync;
using PasswordSecurity = WelreLio.Services.CryptoHelper; // its copy Sync/PasswordSecurity.cs is listed out

namespace WelreLio.Sync
{
    /* SYNCRONIZACIJA
     */

    /// <summary>
    /// Ovo je klasa koja se prenosi od Servera do Desktop
    /// </summary>
    public class SyncMessage
    {
        /// <summary>
        /// Message ili Datum
        /// </summary>
        [JsonProperty("Message")]
        public string Message;

        /// <summary>
        /// Data1 je Key (koji je sifrovan Key-em dobijenim iz lozinke)
        /// </summary>
        [JsonProperty("Data1")]
        public byte[] EncryptedKey;

        /// <summary>
        /// Data2 je Hash Key-a dobijenog iz lozinke
        /// </summary>
        [JsonProperty("Data2")]
        public byte[] Hash;

        /// <summary>
        /// Data3 je Salt
        /// </summary>
        [JsonProperty("Data3")]
        public byte[] Salt;

        /// <summary>
        /// Data4 je InitializationVector
        /// </summary>
        [JsonProperty("Data4")]
        public byte[] InitializationVector;


        /// <summary>
        /// Verzija sa kojom se radi
        /// </summary>
        [JsonProperty("Version")]
        public int Version = 1;

        /// <summary>
        /// Prazan ctor
        /// </summary>
        public SyncMessage() { }

        /// <summary>
        /// Ctor sa nadjacajednim parametrima
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="password">Password</param>
        public SyncMessage(string message, string password)
        {
            // Message je Text poruka
            Message = message;
            // Nasumicni Key koji se sifruje
            var randomKey = PasswordSecurity.GenerateKey();
            // Salt se koristi uz Password za dobijanje Key
            Salt = PasswordSecurity.GenerateSalt();
            // InitizaliationVector nije tajna, samo mora biti 128 bita
            InitializationVector = PasswordSecurity.GenerateIV();
            // Kreira Key
            var passwordKey = PasswordSecurity.DeriveKey(password, Salt);
            // Hash se koristi za autentifikaciju, ali zvog veceg zastita u nekim situacijama
            Hash = PasswordSecurity.ComputeHash(passwordKey);
            // Enkriptuje Data_byte_array
            EncryptedKey = PasswordSecurity.Encrypt(randomKey, passwordKey, InitializationVector);
        }

        /// <summary>
        /// Desifrovanje Data_byte_array, ukoliko je ispravna lozinka
        /// </summary>
        /// <param name="password">Lozinka iz koje se dobija Key kojim se desifruje</param>
        /// <returns>Desfrovan Data_byte_array</returns>
        public byte[] DecryptKey(string password)
        {
            if (!IsPasswordValid(password))
                throw new Exception(Unscramble("!\u000Fëåõ¹ÐÆÝÆË¬¸µ", "Å\u000EÅÜ-Âs"));

            return PasswordSecurity.Decrypt(EncryptedKey, DeriveKey(password), InitializationVector);
        }

        private byte[] DeriveKey(string password)
        {
            return PasswordSecurity.DeriveKey(password, Salt);
        }

        /// <summary>
        /// Proverava da li je Hash Key-a dobijenog iz lozinke jednak sacuvanom Hash-u
        /// </summary>
        /// <param name="password">Lozinka</param>
        /// <returns>Da li se Hash-evi poklapaju</returns>
        public bool IsPasswordValid(string password)
        {
            var passwordKey = PasswordSecurity.DeriveKey(password, Salt);
            return Hash.SequenceEqual(PasswordSecurity.ComputeHash(passwordKey));
        }

        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            return new string(chars);
        }
    }
}
