/*
 * Reads text and streams from resources embedded in this assembly, from local files and from an
 * image store. Resource names and log texts are held as scrambled literals that Unscramble turns
 * into strings at run time. LoadPage joins embedded texts around a page name, and ExtractResources
 * copies matching resources into a folder. TryOpenUri maps a URI's scheme and host to one of these
 * sources and logs failures instead of throwing.
 */
namespace WelreLio.Desktop {
    using System;
    using System.IO;
    using System.Net;
    using WelreLio.Diagnostics.Logging;
    using WelreLio.Media;

    public static class ResourceLoader {
        public static string LoadPage(string pageName) {
            // Concatenates a fixed embedded text with one whose name puts pageName between a fixed
            // prefix and suffix; a missing resource adds nothing because ReadResource returns
            // empty text.
            return ReadResource(Unscramble("RVM b0)\u0012", "")) + ReadResource(Unscramble("¬¦¤²\u00ADº\u009F\u0087\u0083nlc9", "#i\u0093¢ï§A") +
                       pageName + Unscramble("\u0083×È±", ""));
        }

        public static void ExtractResources(string targetFolder) {
            var prefix = Unscramble("", "îÔÍ´h°\u0091U#");
            foreach (var resourceName in typeof(ResourceLoader).Assembly.GetManifestResourceNames()) {
                if (resourceName.StartsWith(prefix)) {
                    // The part after the prefix becomes the file name; an existing file with that
                    // name is overwritten (FileMode.Create).
                    var fileName = resourceName.Substring(prefix.Length);
                    using (var source = typeof(ResourceLoader).Assembly.GetManifestResourceStream(resourceName))
                    using (var target = new FileStream(Path.Combine(targetFolder,
                               fileName), FileMode.Create))
                        source.CopyTo(target);
                }
            }
        }

        static string ReadResource(string name) {
            var fullName = Unscramble("»\u009E\u0098G~rsO\u0006kSN/?=)N)\u0001\u0001\u0019ðÏõñëÉßæÞ±¦¥¥½\u0080\u009FÝ", "ÐåpÈCv?hñ") + name;
            using var stream = typeof(ResourceLoader).Assembly.GetManifestResourceStream(fullName);
            if (stream == null) {
                // A missing resource is logged and yields empty text rather than an exception.
                Log.Error(LogMessage.Format(Unscramble("ZBC]][f9;{\u000E\u0006\u0011\u0013^÷éàõÔÚÌÓ\u009D", "æ×²ª=0l\u001A&\u009Er¢\u0091") + fullName, Array.Empty<object>()), 45);
                return "";
            }

            using var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }

        public static bool TryOpenUri(Uri uri,
            out Stream stream, out string mimeType) {
            try {
                var opened = TryOpenUriCore(uri,
                    out stream,
                    out mimeType);
                // A failed open is logged unless the URI equals one fixed string.
                if (!opened &&
                    uri.ToString() != Unscramble("", "2R\u0005íó^£"))
                    Log.Warning(LogMessage.Format(
                        $"{Unscramble("MziON\u0011VP2m22\u000C\rP\u001E\u0010ñéáôÀÄ\u008FÁØ¦ë\u00A0¼\u0093\u0088\u009B\u0087\u009Fa+amRBOX\u001C%%#x*\u0014\u0004T", "")}{uri}", Array.Empty<object>()), 63);

                return opened;
            }
            catch (Exception ex) {
                Log.Warning(LogMessage.Format(
                    $"{Unscramble("", "ëÈ=ì³ø\u00922\u0005")}{uri}{Unscramble("\u0097ëø", "")}{ex}", Array.Empty<object>()), 70);
                stream = null;
                mimeType = null;
                return false;
            }
        }

        static string Unscramble(string
            data, string key) {
            // Each char is XORed with (seed + 7*i) % 255, where seed is the sum of the key's first
            // four chars; e.g. seed 300 and i = 1 give 307 % 255 = 52. Running it again with the
            // same key restores the input.
            char seed = (char) (key[0] + key[1] + key[2] +
                                key[3]);
            var chars = data.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char) (chars[i] ^
                                   (seed + i * 7) %
                                   255);
            return new string(chars);
        }


        static bool TryOpenUriCore(Uri uri,
            out Stream stream, out string mimeType) {
            // Preset so that every false return leaves both outputs null.
            stream = null;
            mimeType = null;
            if (uri.Scheme != Unscramble("\u0094kxvhOIC", "Å¤[8ItÔä")) return false;

            var resourcePrefix = Unscramble("]xr\\WMZTo\u000C*%6\u0010\u0004\u0002", "k\u0095¨_mÞµ`\u0080É");
            string resourceName;
            if (uri.Host ==
                Unscramble("d\u007FMK@[X", "/8\u009C\u000FL"))
                resourcePrefix += Unscramble("w7\u0002\u0002\u0016\u0013îïÃýìÉØÆØ§º", "Ü`ß<=\u0085ÆÎCâ¼!´QÑ~Dri");
            else if (uri.Host ==
                     Unscramble("[V_", "Z\u008AôQ\u008A"))
                resourcePrefix += Unscramble("N7*3*êïæýí", "");
            else if (uri.Host ==
                     Unscramble("ëãçÿÒ", ""))
                resourcePrefix += Unscramble("\u0092\u008D¥¥½¬£\u0089\u009D\u008FlxC}lIXFX':", "¸Ý®wÜ\u009C=4¢º");
            else if (uri.Host ==
                     Unscramble("\u0012\u0012îì", "Ù£¡UÅÂÒ")) {
                // The path, without its leading slash and URL-decoded, is used directly as a local
                // file path.
                var filePath = uri.AbsolutePath.Substring(1);
                filePath = WebUtility.UrlDecode(filePath);

                if (File.Exists(filePath)) {
                    mimeType = MimeTypes.FromFileName(filePath);
                    stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    return true;
                }

                return false;
            }
            else if (uri.Host ==
                     Unscramble("ÍÉÙß¨¥°", "")) {
                // Expects a path like /42/...: the digits between the first two slashes are the
                // image id. A missing second slash or a non-numeric id throws, and TryOpenUri
                // catches it.
                var slashIndex = uri.AbsolutePath.IndexOf('/', 1);
                var imageId = int.Parse(uri.AbsolutePath.Substring(1, slashIndex - 1));
                stream = ImageStore.OpenImage(imageId);
                mimeType = ImageStore.GetImageMimeType(imageId);
                return true;
            }
            else return false;

            // Only the three prefix-extending hosts reach this point; slashes become dots to form
            // a manifest name, e.g. /css/a.css becomes prefix + ".css.a.css".
            resourceName = resourcePrefix + uri.AbsolutePath.Replace('/', '.');
            stream = typeof(ResourceLoader).Assembly.GetManifestResourceStream(resourceName);
            if (stream != null) {
                mimeType = MimeTypes.FromFileName(resourceName);
                return true;
            }

            return false;
        }

        static readonly ILogger Log = LogManager.GetLogger(Unscramble("3\u0006\u0010>ñëøö±âÈÇÐ¶¦\u00A0ù\u009B\u0088\u008E\u0096\u009Eflt@{G~VI.==58,\u000E\u001E\tåõ", "÷IUÐ\u0082\u0002>Åï"));
    }
}
