/*
 * Cleans up imported text in three ways: it flattens a summary onto one line of at most 1024
 * characters, shortens a file name to a length limit with the option of keeping its extension, and
 * capitalizes the words of an all-lowercase title while leaving listed middle words lowercase. The
 * list of middle words is read from an embedded resource on the first title call and kept in a
 * static field for later calls. A private XOR helper turns the literals passed to it into the
 * logger key, the resource suffix, a line prefix, the word separator and the log message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using WelreLio._x_x_xxx__x____x_xx_xx;

using ILogger = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger;
using LoggerFactory = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    /// <summary>
    /// This contains various helper functions used to import data.
    /// </summary>
    public class ImportHelpers
    {
        /// <summary>
        /// Shared by all calls and created once, when the class is first used, from a key that the
        /// XOR helper produces.
        /// </summary>
        static readonly ILogger ____xx___x_xx_x_xx_xxx = LoggerFactory.GetLogger(_x__x_xx__x_x___x_xx("aT&\u0008#96\u0008C7\u0014ðì¾ÙÿÈÅÝÝ\u0089\u00AD£¦¸\u0096", " UnQJä"));

        /// <summary>
        /// Sanitize text to be used as a summary
        /// </summary>
        /// <param name="_x__x__xxxx____x___x_x"></param>
        /// <returns></returns>
        public static string _xxx______xxxx_x______(string __x__x__xxxx____x___x_x)
        {
            // Newlines and tabs become spaces before trimming, so a multi-line text collapses to
            // one line; the input must not be null, because Replace is called on it directly.
            __x__x__xxxx____x___x_x = __x__x__xxxx____x___x_x.Replace('\n', ' ');
            __x__x__xxxx____x___x_x = __x__x__xxxx____x___x_x.Replace('\t', ' ');
            __x__x__xxxx____x___x_x = __x__x__xxxx____x___x_x.Trim();
            // A text over 1024 characters is logged and cut to its first 1024. For example, 1500
            // characters become 1024, while a text of exactly 1024 passes untouched.
            if (__x__x__xxxx____x___x_x.Length > 1024)
            {
                ____xx___x_xx_x_xx_xxx.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_x__x_xx__x_x___x_xx("þÇÓ³¥¢½»Æ\u0083\u0095\u0096f*t`|CHP^&i=6&E\0\u0016\u0014æüç¸½âÙÝ×´¢\u00A0±ü\u0090\u0082\u009E\u008Dlc.}}UO\u0011[^3*</B\u001D\u0018\u001E\r«", "I\u0008\u0017F\"ûMK")));
                __x__x__xxxx____x___x_x = __x__x__xxxx____x___x_x.Substring(0, 1024);
            }
            return __x__x__xxxx____x___x_x;
        }

        /// <summary>
        /// Truncate a file name if it is too long, while preserving extension
        /// </summary>
        /// <param name="____xx_xx_x__xx_x___x__"></param>
        /// <param name="__x______x__x_xxx___xx"></param>
        /// <param name="__xx_x____xx_x_x__x_____"></param>
        /// <returns></returns>
        public static string _xx_x__xx_xxxxxxx_x_x__(string ____xx_xx_x__xx_x___x__, int __x______x__x_xxx___xx, bool __xx_x____xx_x_x__x_____)
        {
            // A name already within the limit comes back unchanged, with no extension handling.
            if (____xx_xx_x__xx_x___x__.Length <= __x______x__x_xxx___xx)
            {
                return ____xx_xx_x__xx_x___x__;
            }

            string _______xx___xxx__xxx_x;
            if (__xx_x____xx_x_x__x_____)
            {
                // Path.GetExtension includes the dot, so the stem is cut to the limit minus the
                // extension length and the extension is put back. For example, "report.final.docx"
                // (17 characters) with a limit of 10 gives "repor" + ".docx" = "repor.docx". An
                // extension longer than the limit gives Substring a negative length, and it throws
                // ArgumentOutOfRangeException.
                string extension = Path.GetExtension(____xx_xx_x__xx_x___x__);
                _______xx___xxx__xxx_x = ____xx_xx_x__xx_x___x__.Substring(0, __x______x__x_xxx___xx - extension.Length) + extension;
            }
            else
            {
                // Without extension preservation the name is simply cut to its first limit
                // characters, which can drop the extension.
                _______xx___xxx__xxx_x = ____xx_xx_x__xx_x___x__.Substring(0, __x______x__x_xxx___xx);
            }

            return _______xx___xxx__xxx_x;
        }

        /// <summary>
        /// Fixes camel case naming issue.
        /// </summary>
        /// <param name="_______x_____xx__xxx_"></param>
        /// <returns></returns>
        public static string _______xxxxxxxx___x_xx(string _x_______x_____xx__xxx_)
        {
            // Change is somehow done
            if (!_x_______x_____xx__xxx_.ToLower().Equals(_x_______x_____xx__xxx_))
            {
                // Any uppercase letter means the text is returned as it is; only fully lowercase
                // input gets recapitalized.
                return _x_______x_____xx__xxx_;
            }

            // Splitting on single spaces keeps an empty entry for each repeated space; these are
            // skipped later because their length is zero, so runs of spaces collapse.
            string[] arr = _x_______x_____xx__xxx_.Split(' ');
            if (_xxx____xx_x___xx_x_xxx == null)
            {
                // The list is built only on the first call and reused by every later call. If no
                // matching resource yields text, the list stays empty and every word is
                // capitalized.
                _xxx____xx_x___xx_x_xxx = new List<string>();
                string str = "";

                Assembly assembly = Assembly.GetExecutingAssembly();
                // Resources are scanned in manifest order. The first one whose name ends with the
                // helper-produced suffix and whose text is non-empty is used, and the loop stops
                // there.
                foreach (string resource in assembly.GetManifestResourceNames())
                    if (resource.EndsWith(_x__x_xx__x_x___x_xx("", "Q\u0013Ô\u0093ÅU\u0091'6¼i9®F")))
                    {
                        using (Stream stream = assembly.GetManifestResourceStream(resource))
                        {
                            if (stream != null)
                            {
                                using (StreamReader textStream = new StreamReader(stream))
                                {
                                    str = textStream.ReadToEnd();
                                }
                            }
                        }
                        if (str != "")
                        {
                            break;
                        }
                    }

                // Each line is trimmed, which also removes a trailing carriage return. Blank lines
                // and lines starting with the helper-produced prefix are skipped, and the words of
                // the remaining lines are added to the list.
                string[] lines = str.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                for (int counter = 0; counter < lines.Length; counter++)
                {
                    lines[counter] = lines[counter].Trim();
                }

                foreach (string line in lines)
                {
                    if (!String.IsNullOrWhiteSpace(line) && !line.StartsWith(_x__x_xx__x_x___x_xx("\u001B\u001C", "")))
                    {
                        _xxx____xx_x___xx_x_xxx.AddRange(line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    }
                }
            }


            string result = "";
            for (int counter = 0; counter < arr.Length; counter++)
            {
                string currentString = arr[counter];
                bool useString = false;

                // Only words that are neither first nor last are looked up, so the first and last
                // words are always capitalized. For example, with "of" and "the" listed, "lord of
                // the rings" checks only indexes 1 and 2 and keeps those lowercase. The lookup is
                // a case-sensitive linear scan.
                if (counter != 0 && counter < arr.Length - 1)
                {
                    for (int i = 0; i < _xxx____xx_x___xx_x_xxx.Count; i++)
                    {
                        if (_xxx____xx_x___xx_x_xxx[i].Equals(currentString))
                        {
                            useString = true;
                            break;
                        }
                    }
                }

                if (currentString.Length > 0)
                {
                    if (!useString)
                    {
                        // Only the first character is uppercased; the rest of the word stays as
                        // given.
                        currentString = Char.ToUpper(currentString[0]) + currentString.Substring(1);
                    }
                    // Each kept word is followed by the helper-produced separator, and the final
                    // Trim strips surrounding whitespace from the joined result.
                    result += currentString + _x__x_xx__x_x___x_xx("6", "\u0082]`Õûøé?");
                }
            }

            return result.Trim();
        }

        static string _x__x_xx__x_x___x_xx(string ___x_x__xx_x_x_xx___xx_, string __xxx__xxxxxxx___xx___x_)
        {
            // The key is the sum of the first four characters of the second argument, cast to
            // char, so the sum wraps modulo 65536.
            char num = (char)(__xxx__xxxxxxx___xx___x_[0] + __xxx__xxxxxxx___xx___x_[1] + __xxx__xxxxxxx___xx___x_[2] + __xxx__xxxxxxx___xx___x_[3]);
            char[] array = ___x_x__xx_x_x_xx___xx_.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // Each character is XORed with (key + 7·i) mod 255. For example, a key of 300
                // gives masks 45, 52 and 59 at positions 0, 1 and 2. XOR undoes itself, so the
                // same call both encodes and decodes.
                array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
            }
            return new string(array);
        }

        /// <summary>
        /// Cache for the middle-word list; null means it has not been loaded yet.
        /// </summary>
        static List<string> _xxx____xx_x___xx_x_xxx = null;
    }
}
