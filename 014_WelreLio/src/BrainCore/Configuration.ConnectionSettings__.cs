using System;

namespace WelreLio.BrainCore
{
    public sealed class SecretToken
    {
        private readonly string _suffix;
        private readonly string _secret;

        /// <summary>
        /// Creates a token generator for the given secret.
        /// </summary>
        /// <param name="secret">The `secret` you have registered with all your brains.</param>
        public SecretToken(string secret)
        {
            _secret = secret;

            System.Text.StringBuilder builder = new(SuffixBase);
            
            int index = 0;

            string pattern = Unscramble("\u0019\u0007\rwzb`hPX@L¸ºº¢", "");

            for (int step = 5425; step > 4000; step -= 329)
            {
                builder.Append(step.ToString());
                builder.Append(pattern[index]);
                index++;
            }

            _suffix = builder.ToString();
        }

        /// <summary>
        /// Checks a token against the given time, second and scope.
        /// </summary>
        /// <param name="time">The time the token was made for.</param>
        /// <param name="second">The `second` you restart a brain.</param>
        /// <param name="scope">The scope of the token.</param>
        /// <param name="token">The token to check.</param>
        /// <returns>True if the token is valid.</returns>
        public bool IsValid(System.DateTime time, int second, Configuration.Scope scope, string token)
        {
            // .... Compute the hash for the current time
            if (Matches(Compute(time, second, scope), token))
            {
                return true; // token is valid

            }

            // .... Legacy method
            if (Matches(Compute(time.ToBinary().ToString()), token))
            {
                return true; // token is valid
            }

            return false;
        }

        /// <summary>
        /// Compares two tokens in constant time.
        /// </summary>
        private static bool Matches(string expected, string token)
        {
            if (token == null)
            {
                return false;
            }
            return System.Security.Cryptography.CryptographicOperations.FixedTimeEquals(
                System.Text.Encoding.UTF8.GetBytes(expected),
                System.Text.Encoding.UTF8.GetBytes(token));
        }

        /// <summary>
        /// Generate the token based upon the secret, the time, the second and the scope.
        /// </summary>
        /// <param name="time">Time of the token.</param>
        /// <param name="second">Second.</param>
        /// <param name="scope">Scope of the token.</param>
        /// <returns>A hash of the SHA256 computation.</returns>
        public string Compute(System.DateTime time, int second, Configuration.Scope scope)
        {
            return Compute($"{time.ToBinary()}{second}{(int)scope}");
        }

        /// <summary>
        /// Hashes the value between the secret and the suffix.
        /// </summary>
        private string Compute(string value)
        {
            return Hash(_secret + value + _suffix);
        }

        /// <summary>
        /// SHA256 hash as a string.
        /// </summary>
        private static string Hash(string value)
        {
            System.Security.Cryptography.SHA256Managed crypt = new();
            System.Text.StringBuilder builder = new();
            foreach (byte theByte in crypt.ComputeHash(System.Text.Encoding.UTF8.GetBytes(value), 0, System.Text.Encoding.UTF8.GetByteCount(value)))
            {
                builder.Append(theByte.ToString(Unscramble("°ý", "\u008F¨ï\u00A0ª\u001D\tt")));
            }
            return builder.ToString();
        }

        private static string Unscramble(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly string SuffixBase = Unscramble("", "r\u0082¤ÝÆ");
    }
}
