using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    /// <summary>
    /// File type detection and extension mapping utilities.
    /// Provides methods to determine file types by extension and MIME types.
    /// </summary>
    public partial class FileTypeUtilities
    {
        static string _x_x_xxx_x__x_x_xx_x_x__(string _x_xxxxxx__x_xxxxx_xxx_, string _xxx______x___x_xxx__)
        {
            char num = (char)(_xxx______x___x_xxx__[0] + _xxx______x___x_xxx__[1] + _xxx______x___x_xxx__[2] + _xxx______x___x_xxx__[3]);
            char[] array = _x_xxxxxx__x_xxxxx_xxx_.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
            }
            return new string(array);
        }

        static readonly Dictionary<string, string> _xx___x____xxxxxx_xx___x;

        static readonly Dictionary<string, string> __x_x___xx____x_xx___x;

        /// <summary>
        /// Get file type description from file extension.
        /// </summary>
        /// <typeparam name="string">The file path or name to get type description for.</typeparam>
        /// <returns>The mime type of the file based on extension.</returns>
        public static string ___xxxx_xxxxx_xx(string _xx____x_x_x__x_______x_)
        {
            if (_xx____x_x_x__x_______x_ == null)
            {
                throw new ArgumentNullException(_x_x_xxx_x__x_x_xx_x_x__(";\r\u0007\u00177áêë", "\r#u·("));
            }

            string extension = Path.GetExtension(_xx____x_x_x__x_______x_);
            string resultString;
            if (!String.IsNullOrEmpty(extension) && _xx___x____xxxxxx_xx___x.TryGetValue(extension, out resultString))
            {
                return resultString;
            }
            return _x_x_xxx_x__x_x_xx_x_x__("", "\u008E\u001Aâº");
        }

        /// <summary>
        /// Get file extension from file type description.
        /// </summary>
        /// <typeparam name="string">The file type description.</typeparam>
        /// <returns>The corresponding file extension for the given mime type.</returns>
        public static string __xxxx___x__x_xxx_x_____(string _xxxx______x_x_x_x_x_x_x)
        {
            if (_xxxx______x_x_x_x_x_x_x == null)
            {
                throw new ArgumentNullException(_x_x_xxx_x__x_x_xx_x_x__("", "GÃÁ\u001B´K\u0004"));
            }

            string resultString;
            if (__x_x___xx____x_xx___x.TryGetValue(_xxxx______x_x_x_x_x_x_x, out resultString))
            {
                return resultString;
            }

            return String.Empty;
        }
    }
}
