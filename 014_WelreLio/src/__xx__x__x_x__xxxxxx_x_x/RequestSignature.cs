/*
 * Builds and checks signatures: a SHA-256 digest of an instance secret, the signed values and a
 * per-instance suffix, written out byte by byte. The constructor fixes the suffix once from the
 * static Prefix, so every later ComputeSignature and IsValid call on that instance hashes the same
 * trailing text.
 */
using System.Text;
using System.Security.Cryptography;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x {
    public sealed class RequestSignature {
        public RequestSignature(string secret) {
            _secret = secret;

            var stringBuilder = new StringBuilder(Prefix);
            var i = 0;
            var text = DecodeString("", "");

            // Runs five times, with length 5425, 5096, 4767, 4438 and 4109; at 3780 the test
            // fails, so only indexes 0 to 4 of the decoded text are read.
            for (var length = 5425; length > 4000; length -= 329) {
                stringBuilder.Append(length.ToString());
                stringBuilder.Append(text[i]);
                i++;
            }

            _suffix = stringBuilder.ToString();
        }

        private static string DecodeString(string encoded, string key) {
            // Needs a key of at least four characters; the seed is their sum, wrapped by the char
            // cast, and each character is XORed with (seed + 7i) mod 255, e.g. seed 300 at i = 2
            // gives 314 mod 255 = 59.
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = encoded.ToCharArray();

            for (var i = 0; i < array.Length; i++) {
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            }
            return new string(array);
        }

        public bool IsValid(System.DateTime time, int number, WelreLio.Storage.Model.SourceOrigin kind, string signature) {
            if (SignatureEquals(ComputeSignature(time, number, kind), signature))
                return true;

            // Falls back to a digest of the time alone, so a value signed without number and kind
            // still passes.
            if (SignatureEquals(ComputeSignature(time.ToBinary().ToString()), signature))
                return true;

            return false;
        }

        private static bool SignatureEquals(string expected, string actual) {
            if (expected == null || actual == null)
                return false;

            // Compares UTF-8 bytes in constant time for equal lengths; any length mismatch returns
            // false.
            return CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(expected), Encoding.UTF8.GetBytes(actual));
        }

        public string ComputeSignature(System.DateTime time, int number, WelreLio.Storage.Model.SourceOrigin kind) {
            return ComputeSignature(value: $"{time.ToBinary().ToString()}{number}{(int)kind}");
        }

        private string ComputeSignature(string value) {
            return Sha256Hex(_secret + value + _suffix);
        }

        private static string Sha256Hex(string input) {
            var sHA256Managed = new SHA256Managed();
            var stringBuilder = new StringBuilder();

            foreach (var b in sHA256Managed.ComputeHash(
                buffer: Encoding.UTF8.GetBytes(input),
                offset: 0,
                count: Encoding.UTF8.GetByteCount(input))) {
                stringBuilder.Append(b.ToString(DecodeString("i*", "")));
            }
            return stringBuilder.ToString();
        }

        private static readonly string Prefix = DecodeString("\u00034 ,0)YY¥ÌÅ·¥Ïï\u0084\u008A¬\u0094\u0096áîÒ", "");
        private readonly string _suffix;
        private readonly string _secret;
    }
}
