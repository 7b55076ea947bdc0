/*
 * Loads text and streams embedded in the assembly, copies a group of embedded files out to disk,
 * and resolves custom URLs to streams with a MIME type. Every literal passes through DecodeString
 * at run time before use, so resource names, URL hosts and log messages are all built on the fly.
 * ReadString and TryGetResourceStream are the entry points. The first joins two embedded texts
 * through ReadResourceText. The second wraps TryOpenResource so that failures and exceptions are
 * logged and come back as false with null outputs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public static class Resources
    {
        /// <summary>
        /// Returns one fixed embedded text followed by the text for name, with name placed between
        /// a decoded prefix and suffix. Either part becomes an empty string if its resource is
        /// missing.
        /// </summary>
        public static string ReadString(string name)
        {
            return ReadResourceText(DecodeString("nriD\u0006LEN", "HþÑòP\u0095Q")) + ReadResourceText(DecodeString("\u001A\u0014öìãÈíÑÕßß²æ") + name + DecodeString("¬êãä", "\u0010)F\u0003\u0015{H5tNNÃ#8\u00A0"));
        }

        /// <summary>
        /// Every manifest resource whose name starts with the decoded prefix is written into
        /// directory under the rest of its name. Dots stay in the file name and no subfolders are
        /// made. FileMode.Create overwrites existing files, and the directory must already exist or
        /// the FileStream constructor throws.
        /// </summary>
        public static void ExtractWorkingDirectoryFiles(string directory)
        {
            string manifestFixture = DecodeString("VauUlDE]\u0014\u0005-<=)\u000B\u001B\\7ïóëæÙÇÃÅ×Í\u0094¨§´\u0097\u009B\u0093\u0092\u008D(dyzELC\u0019", "À§l-Q¹\u008Bâ");
            foreach (string item in typeof(Resources).Assembly.GetManifestResourceNames())
            {
                if (item.StartsWith(manifestFixture))
                {
                    string relativeFileName = item.Substring(manifestFixture.Length);
                    using (Stream input = typeof(Resources).Assembly.GetManifestResourceStream(item))
                    using (FileStream fileStream = new FileStream(Path.Combine(directory, relativeFileName), FileMode.Create))
                    {
                        input.CopyTo(fileStream);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up name under a decoded prefix. A missing resource is logged and yields an empty
        /// string rather than an exception.
        /// </summary>
        private static string ReadResourceText(string name)
        {
            string resName = DecodeString("Resources.", "·÷\u009CvÉî_") + name;
            using (Stream resourceStream = typeof(Resources).Assembly.GetManifestResourceStream(resName))
            {
                if (resourceStream == null)
                {
                    Log.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("ÔøÉËËÑ\u009C·¥ñ´°\u0087\u0089Ô\u0089fy~mmEH\u0014") + resName, Array.Empty<object>()), 45);
                    return "";
                }

                using (StreamReader streamReader = new StreamReader(resourceStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        public static bool TryGetResourceStream(Uri url, out Stream stream, out string mimeType)
        {
            try
            {
                bool result = TryOpenResource(url, out stream, out mimeType);
                // A miss is logged, except for one decoded address whose miss is never logged.
                if (!result && DecodeString("n`ayQDPT\u0005ib$?\u0004F\u0007\u0012\u001CªàüùÀÄÊ\u0099Ñ«¨³µ\u0085É\u009E\u0087\u0093tn`mIB]", "k1B(\u000BêöãR") != url.ToString())
                {
                    Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("»orbq<MEE\u0018Y/#0{\u000B\u0007\u0004\u0012\u000CëíÿºÖÍÍ\u0096Ï¡¸½¬\u0092\u0084\u008BÕ\u008FpywxM\u0007HZNc?#1\u007F", "©¤¹ð[3ªN") + url, Array.Empty<object>()), 63);
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any exception from TryOpenResource ends up here, such as a failed int.Parse on
                // an attachments path. The outputs are reset because TryOpenResource may already
                // have set them.
                Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("áÓÑÜ°³§º²Ã\u009E\u0083\u0081iii5hL\nV]Kf:19B\u001B\u0015\u0004\u0011ðþðÿ\u0081ÛÛÄØ¥¦ò\u0082", "='¸\u0087¿\u001EÁ") + url + DecodeString("Ï£\u0080") + ex, Array.Empty<object>()), 70);
                stream = null;
                mimeType = null;
                return false;
            }
        }

        /// <summary>
        /// Dispatches on the URL host. Three hosts only pick a resource-name prefix and fall
        /// through to the manifest lookup below. The file host and the attachments host return
        /// directly. An unknown scheme or host returns false with null outputs.
        /// </summary>
        private static bool TryOpenResource(Uri url, out Stream stream, out string mimeType)
        {
            stream = null;
            mimeType = null;
            if (url.Scheme != DecodeString("", "@\u008F2ÐW{ëÀ=Ö\u0087)æ±t?\u0081\u008E"))
            {
                return false;
            }

            string fileName = DecodeString("", "12à\u008FkPý0G");
            string resName;
            if (url.Host == DecodeString("byOI^UZ", "iî\u0010¬\u0010"))
            {
                fileName += DecodeString("\u000C~U[]*!6\u0008\u0004\u001B\0\u0003\u000Fçîá", "ë¨>OHv]");
            }
            else if (url.Host == DecodeString("a|y"))
            {
                fileName += DecodeString("t1,) \u0014áü÷ë", "¶=\u0011UÉ³");
            }
            else if (url.Host == DecodeString("~xj@_", "·.HáÌ=\u00A0¼µå:\u0085\u0008"))
            {
                fileName += DecodeString("!XrPNA|$.::.1\u000F\u0002\u0017\nôîñè", "±K\u009FrV\\áY,¿qò\u008F");
            }
            else if (url.Host == DecodeString("®¦º¸"))
            {
                // The path minus its leading slash is URL-decoded, used as a local file path and
                // opened read-only.
                string fname = url.AbsolutePath.Substring(1);
                fname = WebUtility.UrlDecode(fname);
                if (File.Exists(fname))
                {
                    mimeType = _x__xx_xxx___x_xxxxx__xx.FileTypeDetector._x_xx__xxxxxxxxx_x__x_xx(fname);
                    stream = new FileStream(fname, FileMode.Open, FileAccess.Read);
                    return true;
                }
                return false;
            }
            else if (url.Host == DecodeString("attachments"))
            {
                // The first path segment is the numeric id: for /42/x, secondSlash is 3 and
                // Substring(1, 2) gives 42. A path with no second slash makes the length negative,
                // and Substring throws.
                int secondSlash = url.AbsolutePath.IndexOf('/', 1);
                int neuronId = int.Parse(url.AbsolutePath.Substring(1, secondSlash - 1));
                stream = _xx__x_x_xxx___x_xxx_x._x__xxx___x_xx__x_x_xx_x(neuronId);
                mimeType = _xx__x_x_xxx___x_xxx_x._xxxx___x_xx__x__x__x_(neuronId);
                return true;
            }
            else
            {
                return false;
            }

            // Slashes become dots to match embedded resource naming, so a path of /a/b.css gives
            // the chosen prefix followed by .a.b.css.
            resName = fileName + url.AbsolutePath.Replace('/', '.');
            stream = typeof(Resources).Assembly.GetManifestResourceStream(resName);
            if (stream != null)
            {
                mimeType = _x__xx_xxx___x_xxxxx__xx.FileTypeDetector._x_xx__xxxxxxxxx_x__x_xx(resName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// XORs each char with (number + 7i) % 255, where number is the sum of the key's first four
        /// chars truncated to 16 bits. For a sum of 300, position 0 uses 45 and position 1 uses 52.
        /// Running it twice with the same key restores the input, and a key shorter than four chars
        /// throws.
        /// </summary>
        private static string DecodeString(string text, string key = "Vi8.0 Beta 0")
        {
            char number = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] charArray = text.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ ((number + (i * 7)) % 255));
            }
            return new string(charArray);
        }

        /// <summary>
        /// Shared by every method here for reporting misses and failures.
        /// </summary>
        private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Log = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(DecodeString("", ":¯\u0081×"));
    }
}
