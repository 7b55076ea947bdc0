using System;
using System.Text;
using System.Security.Cryptography;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    /// <summary>
    /// Hashing utility that builds salted SHA256 hashes of time based values.
    /// </summary>
    public sealed class Encryption
    {
        #region Properties

        private readonly string suffix;
        private readonly string prefix;

        private static readonly string SuffixSeed = Decode("ïÈÄÈ\u0094\u008Dåõù\u00A0¡ÓÁjL9%qws\u0006\u000Bq", "cO\u000Fã-ù\u008D");

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the Encryption class.
        /// </summary>
        public Encryption(string prefix)
        {
            this.prefix = prefix;

            StringBuilder builder = new StringBuilder(SuffixSeed);

            int index = 0;
            String letters = Decode("", "bË\u0007Å\u0006n");
            for (int i = 5425; i > 4000; i -= 329)
            {
                builder.Append(i.ToString());
                builder.Append(letters[index]);
                index++;
            }
            this.suffix = builder.ToString();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Checks if the provided time, value and type match the given hash.
        /// </summary>
        /// <param name="time">The time to be verified.</param>
        /// <param name="value">The number hashed with the time.</param>
        /// <param name="type">The type hashed with the time.</param>
        /// <param name="hash">The hash to compare against.</param>
        /// <returns>Returns true if the hash matches the hashed data or the hashed time alone.</returns>
        public bool IsValidHash(DateTime time, int value, WelreLio.Storage.Model.SourceOrigin type, string hash)
        {
            if (Hash(time, value, type) == hash)
            {
                return true;
            }

            //.................................................... Check if the data is the time data since some fields are saved using DateTime.ToBinary()
            if (Hash(time.ToBinary().ToString()) == hash)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///  Hashes a time together with a number and a type.
        /// </summary>
        /// <param name="time">The time to be hashed.</param>
        /// <param name="value">The number hashed with the time.</param>
        /// <param name="type">The type hashed with the time.</param>
        /// <returns>Returns the final hashed string with time.</returns>
        public string Hash(System.DateTime time, int value, WelreLio.Storage.Model.SourceOrigin type)
        {
            return Hash($"{time.ToBinary()}{value}{(int)type}");
        }

        #endregion

        #region Private Methods

        private string Hash(string value)
        {
            return Sha256Hex(this.prefix + value + this.suffix);
        }

        private static string Sha256Hex(string text)
        {
            var hash = System.Security.Cryptography.SHA256.Create();
            var hashBuilder = new System.Text.StringBuilder();

            var hashBytes = hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text), 0, System.Text.Encoding.UTF8.GetByteCount(text));

            foreach (byte curByte in hashBytes)
            {
                hashBuilder.Append(curByte.ToString(Decode("Áò", "6XèB")));
            }
            return hashBuilder.ToString();
        }

        private static string Decode(string text, string key)
        {
            // XOR дешифрування

            char Key = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] Chars = text.ToCharArray();
            for (int i = 0; i < Chars.Length; i++)
            {
                Chars[i] = (char)(Chars[i] ^ ((Key + i * 7) % 255));
            }
            return new string(Chars);
        }
        #endregion
    }
}
