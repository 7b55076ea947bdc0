using System;

using Newtonsoft.Json;
using System.Linq;

using WelreLio._xx___x___xxxxxx_xxxxxx;


namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
	public class PasswordProtectedKey
	{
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

			var key = WelreLio.Services.CryptoHelper.GenerateKey();
                        
            Salt = WelreLio.Services.CryptoHelper.GenerateSalt();
            
            InitializationVector = WelreLio.Services.CryptoHelper.GenerateIV();

			var passwordKey = WelreLio.Services.CryptoHelper.DeriveKey(password, Salt);

            PasswordHash =  WelreLio.Services.CryptoHelper.ComputeHash(passwordKey);

			EncryptedKey = WelreLio.Services.CryptoHelper.Encrypt(key, passwordKey, InitializationVector);
        }
        
        public byte[] UnlockKey(string password)
        {
            if(!VerifyPassword(password))
            {
                throw new Exception(Unscramble("", ""));
            }

            return WelreLio.Services.CryptoHelper.Decrypt(EncryptedKey, DeriveKey(password), InitializationVector);
        }

        private byte[] DeriveKey(string password)
        {
            return WelreLio.Services.CryptoHelper.DeriveKey(password, Salt);
        }
        
		public bool VerifyPassword(string password)
		{
			var passwordKey = WelreLio.Services.CryptoHelper.DeriveKey(password, Salt);
			
			return PasswordHash.SequenceEqual(WelreLio.Services.CryptoHelper.ComputeHash(passwordKey));
		}
	}
}
