/*
 * Normalizes names and short texts. CleanName flattens newlines and tabs and caps length at 1024,
 * Truncate cuts to a maximum length and can keep the extension, and ToTitleCase capitalizes
 * all-lowercase text except minor words. The minor-word list is read once from an embedded
 * resource into the static minorWords and reused by every later call. DecodeString supplies the
 * logger name, the log text and the other literals.
 */
using System.IO;
using Newtonsoft.Json;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
    public class NameFormatter
    {
        /// <summary>
        /// name must not be null, or the first Replace throws. For example, a 1500-character name
        /// is logged and cut to its first 1024 characters.
        /// </summary>
        public static string CleanName(string name)
        {
            name = name.Replace('\n', ' ');
            name = name.Replace('\t', ' ');
            name = name.Trim();
            if (name.Length > 1024)
            {
                Logger.__x_xxxx__xxx___x__x____(
                    WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("x]YM+87=@\t\u000F\u0018\u0019£ïéûúÃÉÑßâ¤±¯þ\u0089\u0089\u009D\u009Dva>7XWC]N$&+v.\u000C\u0004\u0007\u0015ä§æôêÆ\u008AÒÙÊ¡¥\u00A0û\u0096\u0081\u0099\u0084Ð", "¬GÙZY·\u0001")), 26);
                name = name.Substring(0, 1024);
            }
            return name;
        }

        static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Logger = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeString("lW#\u000F&:\u000B\u0007^4\u0011÷é½ÔÀÅÆØÚ\u008C®¾©\u0085\u0095", "è2ÓI\u0096î8Ûø\u0080\nÓ"));

        /// <summary>
        /// Same XOR routine as in LinkRemapper: the seed is the sum of the first four key
        /// characters, and each character is XORed with (seed + 7*i) mod 255.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// maxLength must not exceed name's length, or Substring throws
        /// ArgumentOutOfRangeException. With keepExtension it must also be at least the extension's
        /// length. Path.GetExtension includes the dot, so "report.txt" with 6 gives "re" + ".txt" =
        /// "re.txt".
        /// </summary>
        public static string Truncate(string name, int maxLength, bool keepExtension)
        {
            string result;
            if (keepExtension)
            {
                string extension = Path.GetExtension(name);
                result = name.Substring(0, maxLength - extension.Length) + extension;
            }
            else
            {
                result = name.Substring(0, maxLength);
            }
            return result;
        }

        public static string ToTitleCase(string text)
        {
            // Any uppercase character makes ToLower differ, so existing capitalization is returned
            // as it is.
            if (!text.ToLower().Equals(text))
            {
                return text;
            }
            string[] words = text.Split(' ');
            // Loads the list only on the first call that gets past the case check.
            if (minorWords == null)
            {
                minorWords = new System.Collections.Generic.List<string>();
                string content = "";
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                foreach (var resourceName in assembly.GetManifestResourceNames())
                {
                    if (resourceName.EndsWith(DecodeString("", "AÇ\u0087Ol6")))
                    {
                        using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                        {
                            if (stream != null)
                            {
                                using (StreamReader reader = new StreamReader(stream))
                                {
                                    content = reader.ReadToEnd();
                                }
                            }
                        }
                        // The search stops at the first matching resource with non-empty content;
                        // empty ones let it continue.
                        if (content != "")
                        {
                            break;
                        }
                    }
                }
                string[] lines = content.Split(new[] { '\n' },
                                               System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < lines.Length; i++)
                {
                    lines[i] = lines[i].Trim();
                }
                foreach (var line in lines)
                {
                    // Lines starting with the decoded marker are skipped. Any other line may hold
                    // several space-separated words.
                    if (!string.IsNullOrWhiteSpace(line)
                        && !line.StartsWith(DecodeString("\u0018a", "«\u0081R»ÊPs\u0003")))
                    {
                        minorWords.AddRange(line.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
                    }
                }
            }
            string result = "";
            for (int i = 0; i < words.Length; i++)
            {
                string word = words[i];
                bool isMinorWord = false;
                // The first and last words are never checked against the list, so they are always
                // capitalized.
                if (i != 0 && i < words.Length - 1)
                {
                    for (int j = 0; j < minorWords.Count; j++)
                    {
                        if (minorWords[j].Equals(word))
                        {
                            isMinorWord = true;
                            break;
                        }
                    }
                }
                // Empty words from consecutive spaces are dropped rather than joined.
                if (word.Length > 0)
                {
                    if (!isMinorWord)
                    {
                        word = char.ToUpper(word[0]) +
                               word.Substring(1);
                    }
                    result += word + DecodeString("F", "·ÄP\u0099¹w0N\u009C");
                }
            }
            return result.Trim();
        }

        /// <summary>
        /// Null means not loaded yet. Once set, even to an empty list, the resources are never read
        /// again.
        /// </summary>
        private static System.Collections.Generic.List<string> minorWords = null;
    }
}
