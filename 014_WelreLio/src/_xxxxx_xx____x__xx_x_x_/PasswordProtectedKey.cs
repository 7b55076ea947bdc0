/*
 * Keeps a generated key locked under a password. The constructor creates the key, a salt and an
 * IV, derives a password key from the password and salt, and stores that key's hash together with
 * the key encrypted under it. VerifyPassword repeats the derivation and compares hashes, and
 * UnlockKey verifies before decrypting, so Salt and InitializationVector must persist unchanged.
 */
using System;

using Newtonsoft.Json;
using System.Linq;

using WelreLio._xx___x___xxxxxx_xxxxxx;


namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
	public class PasswordProtectedKey
	{
        /// <summary>
        /// The JSON names differ from the field names: renaming a field is harmless, but changing a
        /// name string leaves that field unset when existing data is read.
        /// </summary>
        [JsonProperty("Message")]
        public string Message;

        [JsonProperty("Data1")]
        public byte[] EncryptedKey;

        [JsonProperty("Data2")]
        public byte[] PasswordHash;
        
        [JsonProperty("Data3")]
        public byte[] Salt;

        [JsonProperty("Data4")]
        public byte[] InitializationVector;

        [JsonProperty("Version")]
        public int Version = 1;

        /// <summary>
        /// Leaves every array null and Version at 1 until the fields are filled in.
        /// </summary>
        public PasswordProtectedKey()
        {
        }

        private static string Unscramble(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {                
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(chars);
        }

        public PasswordProtectedKey(string message, string password)
        {
            Message = message;

			var key = _xx_xx_xx_x_xx_x___xxxx._xx__x____x_xxx_xx___xx();
                        
            Salt = _xx_xx_xx_x_xx_x___xxxx.___x____x_x____x_x__xx();
            
            InitializationVector = _xx_xx_xx_x_xx_x___xxxx._x_____xxx_xxxx__x__x_();

			var passwordKey = _xx_xx_xx_x_xx_x___xxxx._xx___xxxx_____xx_x_xx__(password, Salt);

            PasswordHash =  _xx_xx_xx_x_xx_x___xxxx.___x__xx___x_xx_xx_xx_x_(passwordKey);

			EncryptedKey = _xx_xx_xx_x_xx_x___xxxx._xxxx_xx__xx___xxxx_x__x(key, passwordKey, InitializationVector);
        }
        
        public byte[] UnlockKey(string password)
        {
            // The hash is checked before decrypting, so a wrong password raises an exception
            // instead of returning bytes decrypted with the wrong key.
            if(!VerifyPassword(password))
            {
                throw new Exception(Unscramble("", ""));
            }

            return _xx_xx_xx_x_xx_x___xxxx.__x__x__x_x__x_xx_x__xxx(EncryptedKey, DeriveKey(password), InitializationVector);
        }

        private byte[] DeriveKey(string password)
        {
            return _xx_xx_xx_x_xx_x___xxxx._xx___xxxx_____xx_x_xx__(password, Salt);
        }
        
		public bool VerifyPassword(string password)
		{
			var passwordKey = _xx_xx_xx_x_xx_x___xxxx._xx___xxxx_____xx_x_xx__(password, Salt);
			
			// SequenceEqual compares length and every byte, so any difference in the recomputed
			// hash rejects the password.
			return PasswordHash.SequenceEqual(_xx_xx_xx_x_xx_x___xxxx.___x__xx___x_xx_xx_xx_x_(passwordKey));
		}
	}
}
