/*
 * Resolves URIs to a stream and MIME type from embedded assembly resources, local files or content
 * built from a version number, and also reads or extracts embedded resources. Every string literal
 * goes through Unscramble before use. TryOpenUri wraps OpenUri, logging misses and turning
 * exceptions into false. ComposeResourceText joins two embedded texts read through
 * ReadResourceText.
 */
using System;
using System.IO;
using System.Net;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public static class ResourceReader
    {
        private static readonly WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.ILogger
            Log = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.___x__xx_x_____x__x_x.GetLogger(Unscramble("WbtZmGDZ\u0015\u0006,#<*\n\u001C]?ìêêòùÁÏåÜ¢\u0095«¦³\u0096\u0098\u0092\u009DHbbeyQ", "ÄØ\u000FV@a"));

        public static string ComposeResourceText(string name)
        {
            // The result is a shared text followed by a per-name text. A missing part contributes
            // an empty string instead of failing.
            return ReadResourceText(Unscramble("\t\u0013\nå©íæï", "(æA\u001B\u000BÌ¿3a+\u0006Î")) + ReadResourceText(Unscramble("b|nD[pEI='7*N", "£8®\u0081ôÛ×ZC$\u0082") + name + Unscramble("G\u0013\u0004\r", ""));
        }

        private static bool OpenUri(Uri uri, out Stream stream, out string mimeType)
        {
            stream = null;
            mimeType = null;
            // Any other scheme is rejected before the host is checked, leaving both outs null.
            if (uri.Scheme != Unscramble("LBG_3&.:", "jÑzn\u0012à\u001F,@S4="))
                return false;

            // This starts a manifest resource name. The first three host branches append a
            // subfolder and fall through to the embedded lookup below, while the other branches
            // return directly.
            string resourcePath = Unscramble("¥", "\u0094\u000Bv1¹Ã\u0005¦ßG©");
            if (uri.Host == Unscramble("~u{}JAV", "ÏH±?õ\u0007\u0016¼ikÏä;ã¶"))
            {
                resourcePath += Unscramble("ceĜ", "\u0008\u0082Ô>º°");
            }
            else if (uri.Host == Unscramble("ÑÌÉ", "uv"))
            {
                resourcePath += Unscramble("Ƌreì", "¾¢ÛÛÛ");
            }
            else if (uri.Host == Unscramble("b|nD[", "Ýý\u0015\u001BÖ\u008Caý9´©[VªY"))
            {
                resourcePath += Unscramble("\0{S7/\"\u001D;\u000F\u0019\u001B\tÐìãøë×ÏÖÉ", "=\u0018I\u008F±=±é|K");
            }
            else if (uri.Host == Unscramble("?\t\u000B\u000B", "ôÏòô"))
            {
                // Drops the leading slash and URL-decodes the rest to get a local path, opened
                // read-only. The caller must dispose the returned FileStream.
                var path = uri.AbsolutePath.Substring(1);
                path = WebUtility.UrlDecode(path);
                if (File.Exists(path))
                {
                    mimeType = WelreLio.garvabex._xxx_______x______x_x_._xxx_x_x_x__x_x___x_xxxx(path);
                    stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                    return true;
                }
                return false;
            }
            else if (uri.Host == Unscramble("ÓÇ«\u00AD¾³\u0082", "i±¤÷"))
            {
                // Expects a path of the form /<version>/...: for "/3/x", separatorIndex is 2 and
                // version is 3. A non-numeric or unterminated version throws, and TryOpenUri
                // catches it.
                var separatorIndex = uri.AbsolutePath.IndexOf('/', 1);
                var version = int.Parse(uri.AbsolutePath.Substring(1, separatorIndex - 1));
                stream = __x___x_x_xx_x_______x_._xx___x_xx___xx_x_xxx_x_(version);
                mimeType = __x___x_x_xx_x_______x_._x__xxxx_xx____x_xx_x(version);
                return true;
            }
            else
            {
                return false;
            }
            // Slashes become dots to match manifest naming: "/a/b.css" appends ".a.b.css".
            resourcePath = resourcePath + uri.AbsolutePath.Replace('/', '.');
            // A null stream means no resource has that name, and the method returns false.
            stream = typeof(ResourceReader).Assembly.GetManifestResourceStream(resourcePath);
            if (stream != null)
            {
                mimeType = WelreLio.garvabex._xxx_______x______x_x_._xxx_x_x_x__x_x___x_xxxx(resourcePath);
                return true;
            }
            return false;
        }

        public static void ExtractResources(string targetFolder)
        {
            // Only resources under this prefix are copied, each written directly into targetFolder
            // under the remainder of its name. FileMode.Create overwrites existing files.
            var prefix = Unscramble("¬hbLg}JD\u001F|Z5& 4\u0012G>\u0018\nàÿÖþÈÜÀÄï¡¸½¬\u0092\u0084\u008B\u0086Òmfs~ET\0", "¹\u00842\u0088ÏM£ýt");
            foreach (var resourceName in typeof(ResourceReader).Assembly.GetManifestResourceNames())
            {
                if (resourceName.StartsWith(prefix))
                {
                    var name = resourceName.Substring(prefix.Length);
                    using (var input = typeof(ResourceReader).Assembly.GetManifestResourceStream(resourceName))
                    using (var output = new FileStream(Path.Combine(targetFolder, name), FileMode.Create))
                    {
                        input.CopyTo(output);
                    }
                }
            }
        }

        /// <summary>
        /// A missing resource is logged and yields an empty string.
        /// </summary>
        private static string ReadResourceText(string name)
        {
            var resourcePath = Unscramble("¨lnPkAN@\u001Bx&9:,0\u0016C:\u0014öìãÒúÌØÜÈ\u0093\u00AD¼¹¨\u0096\u0088\u0097\u008A/", "óÊ:\u0004-_\u008E¨É") + name;
            using (var stream = typeof(ResourceReader).Assembly.GetManifestResourceStream(resourcePath))
            {
                if (stream == null)
                {
                    Log.__xxx__xx_x____xx__x_xx(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(Unscramble("ùúùëù", "l¸¿¯\u0080ò\n^\rd¬2\u001Bà\u0010â") + resourcePath));
                    return "";
                }
                using (var sr = new StreamReader(stream))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        public static bool TryOpenUri(Uri uri, out Stream stream, out string mimeType)
        {
            try
            {
                var r = OpenUri(uri, out stream, out mimeType);
                // A miss is logged unless the URI equals this one fixed string.
                if (!r && uri.ToString() != Unscramble("YYJ >=;\rR@Y\ràí½îÅÅ\u0081ÙÓ\u00A0«½½ð\u008A\u0082\u0097\u009Aoo?hmI]QI6 5$", "\tg±\u000Eë (tL"))
                {
                    Log._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(Unscramble("ÊÿâòÁ\u008CÝÕµè©¿³\u0080Ë\u009B\u0097um}x|H\u000BE\\\"g<0/\u000C\u001F\u0003\u001B\u001A¦þàéÇÈÝ\u0097Øª¾ó¯\u0093\u0081Ï", "\u0080V}5wç") + uri));
                }

                return r;
            }
            catch (Exception ex)
            {
                // Exceptions from opening, such as a bad version or an unreadable file, are logged
                // with the URI and reported as false with null outs.
                Log._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(Unscramble("ØÜÈ×É´®¡»ü\u0097\u0098\u0088\u0091n`.as\u0003MTL\u001F1(6{\u0010\u000C\u0003\u0018\u000B÷ïöºÒÜÝÓÜ©ë\u0089", "!\u0093£Ez©") + uri + Unscramble("!¹ª", "ÌĬ¿Ä") + ex));
                stream = null;
                mimeType = null;
                return false;
            }
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, truncated to a char. Character i
        /// is XORed with (seed + 7i) mod 255, since % binds tighter than ^: with seed 300 and i =
        /// 2, the mask is 314 % 255 = 59. XOR is its own inverse, so the same call both scrambles
        /// and restores a string.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
