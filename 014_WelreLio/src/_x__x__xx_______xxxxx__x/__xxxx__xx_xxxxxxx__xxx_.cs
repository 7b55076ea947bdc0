/*
 * Produces and checks salted SHA-256 codes for transactions. The constructor keeps the caller's
 * prefix and builds a suffix once from fixed values. HashWithSalt wraps every input between the
 * two, and Sha256Hex turns the digest into text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio._x__x__xx_______xxxxx__x
{
    public sealed class __xxxx__xx_xxxxxxx__xxx_
    {
        private readonly string _suffix;
        private readonly string _prefix;

        public __xxxx__xx_xxxxxxx__xxx_(string prefix)
        {
            _prefix = prefix;
            var sb = new StringBuilder(SuffixStart);
            var index = 0;
            var suffixChars = Unscramble("=#!+\u0016\u001E\u0004\u000Ct||`dV^F", "AvÍ\u0083èn\u0018s");
            // Runs five times, for 5425, 5096, 4767, 4438 and 4109, appending each number and then
            // the next of the first five suffix characters.
            for (var number = 5425; number > 4000; number = number - 329)
            {
                sb.Append(number.ToString());
                sb.Append(suffixChars[index]);
                index++;
            }
            _suffix = sb.ToString();
        }

        /// <summary>
        /// Unlike the copy in Translator, this version has no length guard, so every key must have
        /// at least four characters.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i = i + 1)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        public bool __x_xx_xx___________xx(DateTime date, int count,
            WelreLio.Core.Models.TransactionType kind,
            string code)
        {
            if (__x__x_x_x__xxx_x_x__x_x(date, count, kind) == code)
                return true;

            // A code also passes when it equals the hash of the date alone, whatever the count and
            // kind are. Both comparisons are exact ordinal string matches.
            if (HashWithSalt(date.ToBinary()
                    .ToString()) == code)
                return true;

            return false;
        }


        public string __x__x_x_x__xxx_x_x__x_x(DateTime date, int count,
            WelreLio.Core.Models.TransactionType kind)
        {
            return HashWithSalt(string.Format("{0}{1}{2}",
                date.ToBinary(), count, (int)kind));
        }


        private string HashWithSalt(string value)
        {
            return Sha256Hex(
                _prefix + value + _suffix);
        }

        private static string Sha256Hex(string text)
        {
            var sha = new SHA256Managed();
            var result = new StringBuilder();

            byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text), 0,
                Encoding.UTF8.GetByteCount(text));
            // Each of the 32 digest bytes is appended using the same per-byte format string.
            foreach (byte b in hash)
                result.Append(b.ToString(Unscramble("&W", "ßÙ¦ýùGã$")));
            return result.ToString();
        }

        private static readonly string SuffixStart = Unscramble("", "DcFûy¨éÄî");
    }
}
