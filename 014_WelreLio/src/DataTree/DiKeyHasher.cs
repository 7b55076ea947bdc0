/*
 * Produces and checks SHA-256 keys from a timestamp, a mutate id and a salt value, wrapped between
 * a per-instance secret and a pepper. The constructor builds the pepper once. CreateKey and
 * IsValidKey then share the same secret + value + pepper hashing path.
 */
using System;
using WelreLio.DataTree.Model;

namespace WelreLio.DataTree
{
    public sealed class DiKeyHasher
    {
        private readonly string _pepper;

        private readonly string _secret;

        public DiKeyHasher(string secret)
        {
            _secret = secret;
            var stringBuilder = new System.Text.StringBuilder(PepperSeed);

            var j = 0;
            var key = Decrypt("\u009a\u0086\u008aöùãïéÓÙÇÍ:8$,", "");

            // The loop runs five times, for i = 5425, 5096, 4767, 4438 and 4109. It appends each
            // number followed by the next character of key, so it uses key[0] to key[4].
            for (int i = 5425; i > 4000; i -= 329)
            {
                stringBuilder.Append(i.ToString());
                stringBuilder.Append(key[j]);
                j++;
            }
            _pepper = stringBuilder.ToString();
        }

        public bool IsValidKey(DateTime dt, int mutateId, DiCryptoSault salt, string keyToTest)
        {
            // The first check accepts the full key. The second accepts a key hashed from
            // dt.ToBinary() alone, without the mutate id or salt.
            if (CreateKey(dt, mutateId, salt) == keyToTest) { return true; }
            if (CreateKey(dt.ToBinary().ToString()) == keyToTest) { return true; }
            return false;
        }

        public string CreateKey(DateTime dateTime, int mutateId, DiCryptoSault salt)
        {
            // For example, if ToBinary is 123, mutateId is 45 and salt is 6, the hashed value is
            // "123456". ToBinary includes the DateTime Kind, so the same moment with a different
            // Kind gives a different key.
            return CreateKey($"{dateTime.ToBinary()}{mutateId}{(int)salt}");
        }

        private string CreateKey(string value)
        {
            return ComputeSha256Hex(_secret + value + _pepper);
        }

        private static string ComputeSha256Hex(string text)
        {
            var hash = new System.Security.Cryptography.SHA256Managed();

            var result = new System.Text.StringBuilder();

            // SHA-256 gives 32 bytes. Each byte is formatted with the decoded format string and
            // appended in order.
            foreach (var z in hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text), 0, System.Text.Encoding.UTF8.GetByteCount(text)))
            {
                result.Append(z.ToString(Decrypt("\u0014A", "")));
            }

            return result.ToString();
        }

        private static string Decrypt(string value, string key)
        {
            var key1 = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (((key1 + (i * 7)) % 255)));
            }
            return new string(chars);
        }

        private static readonly string PepperSeed = Decrypt("4áûáÏä\u0082\u008C\u0092ù\u008Eêê²¤ÑÝ\u0099¯\\? (", "\u0096Î ø\u0015ÁÌcÙÀ\u0082JEÔ\u0018i0÷");
    }
}
