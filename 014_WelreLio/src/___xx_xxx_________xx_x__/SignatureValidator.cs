/*
 * Builds and checks SHA-256 signatures over a date, a number and a kind, salted with a prefix
 * given by the caller and a suffix fixed at construction. IsValid recomputes the signature and
 * compares it with the expected string; it also accepts a signature computed over the date alone.
 */
using System;
using System.Security.Cryptography;
using System.Text;
namespace WelreLio.___xx_xxx_________xx_x__
{
    public sealed class SignatureValidator
    {
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        public SignatureValidator(string prefix)
        {
            _prefix = prefix;
            // The suffix is SuffixSeed followed by five number–character pairs, for 5425, 5096,
            // 4767, 4438 and 4109; the loop ends when 3780 falls below 4000.
            StringBuilder builder = new(SuffixSeed);
            int index = 0;
            string characters = Decode("", "");
            for (int number = 5425; number > 4000; number -= 329)
            {
                builder.Append(number.ToString());
                builder.Append(characters[index]);
                index += 1;
            }
            _suffix = builder.ToString();
        }
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        public bool IsValid(DateTime date, int number, _xx_xxxx___xx_x____xxx_.___x__x_xx__xx_xx___x__ kind, string expected)
        {
            // == compares ordinally and case-sensitively, so the expected string must match the
            // computed text exactly.
            if (ComputeSignature(date, number, kind) == expected) return true;
            if (ComputeSignature(date.ToBinary().ToString()) == expected) return true;
            return false;
        }
        public string ComputeSignature(DateTime date, int number, _xx_xxxx___xx_x____xxx_.___x__x_xx__xx_xx___x__ kind)
        {
            // The values are joined with no separators, so number 12 with kind 3 produces the same
            // text as number 1 with kind 23.
            return ComputeSignature($@"{date.ToBinary()}{number}{(int)kind}");
        }
        string ComputeSignature(string value)
        {
            return ComputeSha256Hex(_prefix + value + _suffix);
        }
        static string ComputeSha256Hex(string text)
        {
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            SHA256Managed sha = new();
            StringBuilder builder = new();
            // The text is hashed as UTF-8, and each of the 32 hash bytes is appended using a fixed
            // format string.
            foreach (byte value in sha.ComputeHash(Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text)))
            {
                builder.Append(value.ToString(Decode("á\u0092", "çÃ\u0019Ô")));
            }
            //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
            return builder.ToString();
        }
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        readonly string _suffix;
        readonly string _prefix;
        //-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-
        static readonly string SuffixSeed = Decode("¥\u0092\u008AwYV0\u0002\u000Ck|\u001C| \u0016oS\u000B=-H±»", "$\u0003ð×\u000F0!ìb¢");
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);

            return new string(characters);
        }
    }
}
