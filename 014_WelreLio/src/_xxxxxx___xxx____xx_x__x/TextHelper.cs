using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public class TextHelper
    {
        /// <summary>
        /// Service logger.
        /// </summary>
        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger logger = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(
            Decode(
            "X{\u007FcZN_Sj\u0008=+\u0005I \u0014\u0011êäöÐúÊÝÑÉ", "Q#¼Ú\u009F.Á/Å"));

        /// <summary>
        /// Keywords read from the embedded language file.
        /// </summary>
        private static List<string> keywords = null;

        /// <summary>
        /// Adjusts the description to be within the maximum limit.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <returns>The adjusted description.</returns>
        public static string AdjustDescription(string description)
        {
            // replace newlines and tabs with empty space
            description = description.Replace('\n', ' ');
            description = description.Replace('\t', ' ');
            description = description.Trim();

            // trim to the first 1024 chars
            if (description.Length > 1024)
            {
                logger.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode(">\u0007\u0013óåâýû\u0086ÃÕÖ§éµ¯½\u0080\u0089\u0097\u009Ff)}vf\u0005@VT&<'x}\"\u0019\u001D\u0017ôâàñ¼ÐÂÞÍÓ¢í¼º\u0094\u008CÐ\u0094\u009Fsj|o\u0002]X^Mk",
                    ""), new object[] { }), 26);
                description = description.Substring(0, 1024);
            }
            return description;
        }

        /// <summary>
        /// Shortens the file name to the given length, optionally keeping its extension.
        /// </summary>
        /// <param name="fileName">The original file name.</param>
        /// <param name="maxLength">The length of the resulting file name.</param>
        /// <param name="keepExtension">A boolean value indicating whether the extension is kept at the end of the shortened name.</param>
        /// <returns>The corrected file name.</returns>
        public static string CorrectFileName(string fileName, int maxLength, bool keepExtension)
        {
            string result;

            if (keepExtension)
            {
                // cut the name and keep the extension at the end
                string extension = System.IO.Path.GetExtension(fileName);
                result = fileName.Substring(0, maxLength - extension.Length) + extension;
            }
            else
            {
                result = fileName.Substring(0,
                    maxLength);
            }

            return result;
        }

        /// <summary>
        /// Converts a variable name representation with all in lower case to camel case.
        /// </summary>
        /// <param name="name">The variable name representation with all in lower case.</param>
        /// <returns>The camel case representation of the variable name.</returns>
        public static string ToCamelCase(string name)
        {
            // skip names with upper caps
            if (!name.ToLower().Equals(name))
            {
                return name;
            }

            // try to restore the correct name using the language keywords
            string[] words = name.Split(' ');
            if (keywords == null)
            {
                keywords = new List<string>();

                // try grabbing the embedded language file
                string content = "";
                var assembly = Assembly.GetExecutingAssembly();
                foreach (var resourceName in assembly.GetManifestResourceNames())
                {
                    if (resourceName.EndsWith(Decode(
                            "", "ÙY¤Y\u00883zü:"))
                       )
                    {
                        using (var stream = assembly.GetManifestResourceStream(resourceName))
                        {
                            if (stream != null)
                            {
                                using var reader = new StreamReader(stream);
                                content = reader.ReadToEnd();
                            }
                        }

                        if (content != "")
                        {
                            break;
                        }
                    }
                }

                var lines = content.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries); // get all lines
                for (int index = 0; index < lines.Length;
                     index++)
                {
                    lines[index] =
                        lines[index].Trim(); //remove prefix whitespace and suffix \n\t
                }

                foreach (var line in lines)
                {
                    // skip all comment lines and empty lines
                    if (string.IsNullOrWhiteSpace(line) ||
                        line.StartsWith(Decode(
                            "øÁ", "")))
                    {
                        continue;
                    }

                    keywords.AddRange(line.Split(new[] { ' ' },
                        StringSplitOptions.RemoveEmptyEntries));
                }
            }

            // go over the words in the variable name and try to convert it to camel case using the language
            string result = "";
            for (int wordIndex = 0; wordIndex < words.Length; wordIndex++)
            {
                string word = words[wordIndex];

                // check 1: if the word is on the first or last place in the variable name, make it camel case
                bool isKeyword = false;

                // check 2: if the word is a reserved language keyword, don't bother fixing it
                if (wordIndex != 0 && wordIndex < words.Length - 1)
                {
                    for (int keywordIndex = 0; keywordIndex < keywords.Count; keywordIndex++)
                    {
                        if (keywords[keywordIndex]
                            .Equals(word))
                        {
                            isKeyword = true;
                            break;
                        }
                    }
                }

                if (word.Length > 0)
                {
                    if (!isKeyword)
                    {
                        // set the first char in the word to upper case
                        word = char.ToUpper(word[0]) + word.Substring(1);
                    }
                    result = result + word + Decode(">", "Ágò\u0002\u000BôÏ");
                }
            }
            return result.Trim();
        }

        /// <summary>
        /// Generates an XOR decoded string.
        /// </summary>
        /// <param name="data">The bytes to be decoded.</param>
        /// <param name="key">The key used for decoding.</param>
        /// <returns>The XOR decoded string.</returns>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for(int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (((seed + (index * 7)) % 255)));
            }
            return new string(chars);
        }
    }
}
