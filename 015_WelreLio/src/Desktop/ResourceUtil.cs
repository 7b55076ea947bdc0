/*
 * Reads, extracts and opens resources embedded in this assembly, and turns custom URIs into a
 * stream plus MIME type. Resource names, the URI scheme and hosts, and log texts are built at run
 * time by Decode from a string and a key. TryOpenUri wraps TryOpenUriCore and logs misses and
 * exceptions. The core picks a resource prefix, a local file or an attachment by URI host.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;

namespace WelreLio.Desktop
{
    public static class ResourceUtil
    {
        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("±\u0084\u0096¸phyy0aI@Q5'?x\u0018\t\t\u0017\u001DäâêÂùÁøÔËÐ³¿·¾ª\u008C\u009C\u0087\u009Bt", "ÞÉÐl\u000EW\"_\u001C\u0090]u¹Ò"));

        public static string GetIconText(string iconName)
        {
            // Joins two resource texts: a fixed one, then one named from a prefix, the icon name
            // and a suffix; a missing resource adds an empty string.
            return ReadResourceText(Decode("+1$;K\u000F\0\t", "")) + ReadResourceText(Decode("og{sn{XF@,\"={", "") + iconName + Decode("°ÆßÀ", "\u001C7iá\u001EÚ"));
        }

        /// <summary>
        /// Sums the key's first four character codes, truncated to 16 bits by the char cast, into a
        /// base. It then XORs the character at index i with (base + 7*i) mod 255, e.g. base 300 at
        /// index 3 gives 321 mod 255 = 66. The same key applied again restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char result = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            var charArray = text.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
                charArray[i] = (char)((int)charArray[i] ^ (((int)result + i * 7) % 255));
            return new string(charArray);
        }

        /// <summary>
        /// Copies each manifest resource whose name starts with the prefix into targetDirectory,
        /// naming the file by the rest of the name; FileMode.Create overwrites existing files.
        /// </summary>
        public static void ExtractResources(string targetDirectory)
        {
            var prefix = Decode("ôÏË÷Î¢£¿ö\u009B\u0083\u009E\u009F\u008Flz?VpRHG~& $8,7\t\0\u0015ôúìóî\u008AÂßØ§¢½û", "\u008E:\u009F8òÒ)");
            foreach (var name in typeof(ResourceUtil).Assembly.GetManifestResourceNames())
            {
                if (name.StartsWith(prefix))
                {
                    var fileName = name.Substring(prefix.Length);
                    using var stream = typeof(ResourceUtil).Assembly.GetManifestResourceStream(name);
                    using var file = new FileStream(System.IO.Path.Combine(targetDirectory, fileName), FileMode.Create);
                    stream.CopyTo(file);
                }
            }
        }

        private static string ReadResourceText(string name)
        {
            var resourceName = Decode("pCW{2&';r'\u000F\u0002\u0013\u000BéýºÕÍÝÕÄû¡¥§µ\u0093º\u008A\u0085\u0092p~p\u007FR\u0006", "u_4\u001BùÚ2\tÚ.0,") + name;
            using var stream = typeof(ResourceUtil).Assembly.GetManifestResourceStream(resourceName);
            // A missing resource is logged and gives an empty string, not an exception, so callers
            // that concatenate still get text.
            if (stream == null)
            {
                Log.Error(WelreLio.Sys.Logging.LogText.Format(Decode("", "Zl\u001BïHùX") + resourceName));
                return "";
            }
            using var reader = new System.IO.StreamReader(stream);
            return reader.ReadToEnd();
        }

        /// <summary>
        /// Never throws. An exception from the core is logged with the URI and the exception, and
        /// the method returns false with null outputs. A plain miss logs a warning unless the URI
        /// equals one decoded string.
        /// </summary>
        public static bool TryOpenUri(Uri uri, out Stream stream, out string mimeType)
        {
            try
            {
                bool opened = TryOpenUriCore(uri, out stream, out mimeType);
                if (!opened && uri.ToString() != Decode("ÅÝÎ¤º¡·±ÞÄÝ\u0089en axF\u0004^V#&\"0s\u000F\u0005\u0012\u0019\u0013ã£äéÍÙÕÅÊ¬©\u00A0", "µQè¼B\u009Bê"))
                    Log.Warning(WelreLio.Sys.Logging.LogText.Format(Decode("¯\u009C\u008Fnm0yqQ\u000CUS/,o?3\u0010\u000E\0\u0017áë®âùÁ\u008AÃÝÌ©¸¦¸\u0087É\u0083\u0083\u008Ccly;DFB\u0017K7%s", "") + $"{uri}"));
                return opened;
            }
            catch (Exception ex)
            {
                Log.Warning(WelreLio.Sys.Logging.LogText.Format(Decode("¼ykjfiMD\\\u0019457<2\u0004J\u0005\u0017_áèà»ÕÌÒ\u0097Ì\u00A0¿¼¯\u0093\u008B\u008AÖ\u008Eq~v{L\u0008t", "\u0094\u0016ï_hÚ") + $"{uri}" + Decode("ªÄ&", "¯´AR\u0099¢×FûÏÍ") + $"{ex}"));
                stream = null;
                mimeType = null;
                return false;
            }
        }

        private static bool TryOpenUriCore(Uri uri, out Stream stream, out string mimeType)
        {
            stream = null;
            mimeType = null;
            // Only one scheme is served; any other returns false with null outputs.
            if (uri.Scheme != Decode("YYJ >=;\r", ""))
                return false;
            // The host either appends a prefix for the shared resource lookup at the end, or
            // handles a local file or attachment and returns early.
            var prefix = Decode("", "");
            string resourceName;
            if (uri.Host == Decode("", "¤áÇ\u0088(6ju"))
                prefix += Decode("", "Q:?Í%Û^Õ\u0086«\u0098Áw$");
            else if (uri.Host == Decode("", "Õ\u0088\u009Aj{¸ÌÊø"))
                prefix += Decode("", "");
            else if (uri.Host == Decode("KCG_2", ""))
                prefix += Decode("2mEE]L\u0003)=/\r\u001B\"\u0012\rêùáùÄÛ", "");
            else if (uri.Host == Decode("\u0010\u0014èî", ""))
            {
                // The path after the leading slash is URL-decoded and opened read-only if that
                // file exists; its MIME type comes from the path.
                string path =
                    uri.AbsolutePath.Substring(1);
                path = System.Net.WebUtility.UrlDecode(path);
                if (File.Exists(path))
                {
                    mimeType = WelreLio.Core.MimeTypes.GetMimeType(path);
                    stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                    return true;
                }
                return false;
            }
            else if (uri.Host == Decode("\r\t\u0019\u001Fèåð", "Ô(\u0004hMâïÒ"))
            {
                // Expects a path like /42/a.png, taking the number between the first two slashes
                // as the id, here 42. A missing second slash or a non-numeric id throws, which
                // TryOpenUri turns into false.
                var slashIndex = uri.AbsolutePath.IndexOf('/', 1);
                var id = int.Parse(uri.AbsolutePath.Substring(1, slashIndex - 1));
                stream = AttachmentStore.OpenAttachment(id);
                mimeType = AttachmentStore.GetMimeType(id);
                return true;
            }
            else
                return false;
            // Slashes become dots to match manifest naming; prefix P and path /img/a.png give
            // P.img.a.png.
            resourceName = prefix + uri.AbsolutePath.Replace('/', '.');
            stream = typeof(ResourceUtil).Assembly.GetManifestResourceStream(resourceName);
            if (stream != null)
            {
                mimeType = WelreLio.Core.MimeTypes.GetMimeType(resourceName);
                return true;
            }
            return false;
        }
    }
}
