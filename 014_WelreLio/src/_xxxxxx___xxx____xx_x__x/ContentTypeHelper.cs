using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public partial class ContentTypeHelper
    {
        /// <summary>
        /// Dictionary of file extensions and their corresponding MIME types.
        /// </summary>
        private static readonly Dictionary<string, string> MimeTypes = new Dictionary<string, string>()
        {
            {"..VU\\S\\\u001a\u000b\b\u0014\u0011", "X`h/DDD+##\u001f"},
            {"YmhoN\u000e\u001c", "=_]_L\u0018:U*"},
            {"D{esA\u0013\u0010\u001a\u0000\u001a", ">[X>%,)7=\u001f"},
            {"D|h`\u0018\u001b\u0013\u001a\u0010\u001c", "<@w9b~~"},
            {"\u001c",                 "Zee\a-!&s"},
            {"&\u001e+",                 "0N?H\u0017"},
            {"2p#",                 "[nb]"},
            {"R\u001c4",                 "6R+E\u0003"},
            {"H7VYD&\f",                 "`U<Rf^="},
            {"_$_Nk",                 "8YOE"},
            {"+w",                 "oh\v"},
            {">;",                 "c\bX"}
        };
        /// <summary>
        /// Dictionary of programming languages and their corresponding SyntaxHighlighterBrushes.
        /// Used for Highlighting in the Editor.
        /// </summary>
        private static readonly Dictionary<string, string> HighlighterBrushes = new Dictionary<string, string>()
        {
            {
                "\\\f",
                "x\u001f@\u001d*+}\u000eb;\"z"
            },
            {
                "\a\u001a\a\u001a\u0001",
                "qDpEGYb`1286"
            },
            {
                "\u001b~~\u001b\u0011~\r",
                "wq2y~-I,_"
            },
            {
                "\v\u0010\a\u0015",
                "\u007faBgdF"
            },
            {
                "1\u000b\u001d\u0000\u000e",
                "csW|~zwcn"
            },
            {
                "\u0013VW)'ZG)",
                "\0\\`\\ADB+"
            },
            {
                "6#H$\t!）:q)>",
                "\r\r\rclk\ra&\b"
            },
            {
                "v\\GI7\\$!",
                "=x&*xB3',%"
            },
            {
                "~t#",
                "\rk$"
            },
            {
                "we\\",
                "\u001ctc,Qb"
            },
            {
                "<.?DI",
                "SC`\t%g:@<"
            },
            {
                "®\u009F¢\u008F\u008D\u008C\u009D\u0096”§¬­",
                "Ã£“Ç¦ÌÏËÔöÃëÂ"
            },
            {
                "?,(iBT",
                "\u001akEª\t/ìW?Z:"
            },
            {
                "[OH,\u0019",
                "0,9O[xKa"
            },
            {
                "0 %#3\u001c\u0011*",
                "^option^A1B1PML"
            },
            {
                "?47/=$',5",
                "AIEK\u001aPRUSP"
            }
        };

        /// <summary>
        /// Returns the MIME (Multipurpose Internet Mail Extensions) type for the given file name.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <returns>The MIME type corresponding to the file extension.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the file name is null.</exception>
        public static string GetMimeType(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException(Decode("áçùùíËÜÝ", "u¸1(\u008ABÎW®Z¥²\u009A"));
            }

            string extension = Path.GetExtension(fileName);
            if (!string.IsNullOrEmpty(extension) && MimeTypes.TryGetValue(extension, out string mimeType))
            {
                return mimeType;
            }

            return Decode("kahsONUO+&>x1\u0006\u0018\u0016\u000E¬ûûäøÅÆ", "ûM:\u0086¢.e±5.\u0081\u0084«");
        }

        /// <summary>
        /// Returns the highlighter brush name of source code language.
        /// </summary>
        /// <param name="language">The programming language.</param>
        /// <returns>The name of the highlighter brush for the specified language, or an empty string if not found.</returns>
        /// <exception cref="ArgumentNullException">Thrown when the language parameter is null.</exception>
        public static string GetHighlighterBrush(string language)
        {
            if (language == null)
            {
                throw new ArgumentNullException(Decode("IB_\\\u0014>>0", "P.\u0096\u000Fåºä_Èø§«\u0093%"));
            }

            if (HighlighterBrushes.TryGetValue(language, out string brush))
            {
                return brush;
            }

            return string.Empty;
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
