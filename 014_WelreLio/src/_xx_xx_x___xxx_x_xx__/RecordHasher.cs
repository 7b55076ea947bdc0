using System;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    /**
     * WelreLio Cryptography
     */
    public sealed class RecordHasher
    {
        private static readonly string BaseSalt = Decode("ÅòêÖþ÷\u0093ãã\u008A\u009FýÛ\u0081µÎ3k]M(\u0011\u001B",
            "{u,ruªbc-");

        private readonly string _suffix;
        private readonly string _prefix;

        public RecordHasher(string prefix)
        {
            _prefix = prefix;
            var builder = new StringBuilder(BaseSalt);
            var index = 0;
            var separators = Decode("\u0010\u0018\u0004\u000CsuyciWYGAM³¹", "åU\u008EZ\rÕ«C");
            for (var value = 5425; value > 4000; value -= 329)
            {
                builder.Append(value.ToString());
                builder.Append(separators[index]);
                index++;
            }

            _suffix = builder.ToString();
        }

        public bool Verify(DateTime saveTime, int random,
            WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx___xx__xx__xxx______ type, string hash)
        {
            if (ComputeHash(saveTime, random,
                type) == hash) return true;
            if (ComputeHash(saveTime.ToBinary().ToString()) == hash)
                return true;
            return false;
        }

        // Save Time (DateTime), Random (int), Type (enum)
        public string ComputeHash(DateTime saveTime, int random,
            WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx___xx__xx__xxx______ type)
        {
            return ComputeHash(
                $"{saveTime.ToBinary()}{random}{(int) type}");
        }

        private string ComputeHash(string value)
        {
            return Sha256Hex(_prefix + value + _suffix);
        }

        private static string Sha256Hex(string text)
        {
            var sha = new SHA256Managed();
            var builder = new StringBuilder();

            foreach (var bit in sha.ComputeHash(Encoding.UTF8.GetBytes(text), 0,
                Encoding.UTF8.GetByteCount(text)))
                builder.Append(bit.ToString(Decode("ý¾", "óEhãù.\u0098Ðæ\u0018S·uñ\t")));
            return builder.ToString();
        }

        private static string Decode(string text, string key)
        {
            char seed =
                (char) (key[0] + key[1] + key[2] +
                        key[3]);
            var chars = text.ToCharArray();
            for (var t = 0; t < chars.Length; t++)
            {
                chars[t] =
                    (char) (chars[t] ^ (seed + t * 7) % 255);
            }

            return new string(chars);
        }
    }
}
