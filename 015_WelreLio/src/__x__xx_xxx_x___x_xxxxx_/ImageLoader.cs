/*
 * Turns a file path or resource name into an Xwt image, using SkiaSharp where Xwt cannot read the
 * file directly. LoadFromFile picks one of three decoding paths from the path's ending, and
 * LoadThumbnail and LoadFileIcon build on it by choosing between the real image and an icon. A
 * placeholder icon is loaded once into a static field and reused by every instance. Literal
 * strings are stored XOR-masked and restored by Unscramble when each call runs.
 */
using System;
using System.IO;
using System.Reflection;
using SkiaSharp;
using WelreLio._x____xx_x__x_____x__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio.__xx_____x___x__xx___x;
using _xx_xxx__x_xx__x__x__x__ = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public class ImageLoader
    {
        /// <summary>
        /// Filled on the first LoadFileIcon call for a path with the special extension, then shared
        /// by all instances.
        /// </summary>
        private static Xwt.Drawing.Image placeholderIcon;

        /// <summary>
        /// A width or height of -1 means unspecified. The box size is applied only on the Xwt path,
        /// and only when both values are given. For example, 64 and -1 returns the image at its own
        /// size.
        /// </summary>
        public Xwt.Drawing.Image LoadFromFile(string path, int width = -1, int height = -1)
        {
            // First path: a helper decodes the file straight to an SKBitmap using the requested
            // size, and the result is converted to an Xwt image.
            if (path.EndsWith(Unscramble("\u0001EK#", ""), StringComparison.OrdinalIgnoreCase))
            {
                SKBitmap bitmap = WelreLio._x_x___xxx_xxx___x_xxx_x._xxx__x__x___xx__x______.__xxxxxxxxx_x_xx____xxx(path, width, height);
                Xwt.Drawing.Image image = _xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_._x___xxxx__xx___xxxxx(bitmap);
                // The bitmap is disposed by hand here, so the conversion must not keep using it
                // after it returns.
                bitmap.Dispose();
                return image;
            }
            // Second path: the file is decoded with SkiaSharp and re-encoded as PNG in memory. The
            // width and height arguments are ignored here.
            if (path.EndsWith(Unscramble("O\u001F\n\u0014\r", "\u000C)¤\u0087ó"), StringComparison.OrdinalIgnoreCase))
            {
                Logger._x_x__xxx_x_xxx_____xxxx(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Unscramble("Ôûæøú\u0084ØÞÖ·ç¾§³\u0080\u008F\u0082\u008B sa5pLKU\u0018^fc#>\0\u0019P\u001E\u0013äëö´", ""), Array.Empty<object>()), 27);
                using (SKBitmap bitmap = SKBitmap.Decode(path))
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
                        // Encode leaves the stream position at the end. Without rewinding,
                        // FromStream would start reading past the data.
                        stream.Seek(0L, SeekOrigin.Begin);
                        return Xwt.Drawing.Image.FromStream(stream);
                    }
                }
            }
            Xwt.Drawing.Image loaded;
            try
            {
                // Third path: Xwt reads the file itself.
                loaded = Xwt.Drawing.Image.FromFile(path);
            }
            catch (NotSupportedException)
            {
                using (SKBitmap fallback = WelreLio._x_x___xxx_xxx___x_xxx_x._xxx__x__x___xx__x______.__xxxxxxxxx_x_xx____xxx(path, width, height))
                {
                    if (fallback != null)
                    {
                        return _xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_._x___xxxx__xx___xxxxx(fallback);
                    }
                }
                return null;
            }
            if (width != -1 && height != -1)
            {
                return loaded.WithBoxSize(width, height);
            }
            return loaded;
        }

        public Xwt.Drawing.Image LoadFromResource(string resourceName)
        {
            // Names with this prefix are looked up in the assembly that defines the referenced
            // type. Any other name goes to the single-argument Xwt overload.
            if (resourceName.StartsWith(Unscramble("<\u0007\u0013?öêû÷\u008EäÁÇÙí", "\u0088`M2^C")))
            {
                return Xwt.Drawing.Image.FromResource(typeof(_xx_xxx__x_xx__x__x__x__.______x_x_x_xxxxx_x__x_x).Assembly, resourceName);
            }
            return Xwt.Drawing.Image.FromResource(resourceName);
        }

        public Xwt.Drawing.Image LoadFromResource(Assembly assembly, string resourceName)
        {
            return Xwt.Drawing.Image.FromResource(assembly, resourceName);
        }

        /// <summary>
        /// The default limit is 200000 bytes. A 150000-byte file is loaded in full, while a
        /// 250000-byte or missing file gets its icon with no size. File.Exists is checked first
        /// because FileInfo.Length throws for a missing file.
        /// </summary>
        public Xwt.Drawing.Image LoadThumbnail(string path, long maxFileSize = 200000L)
        {
            if (File.Exists(path) && new FileInfo(path).Length <= maxFileSize)
            {
                return LoadFromFile(path, -1, -1);
            }
            return LoadFileIcon(path, null);
        }

        public Xwt.Drawing.Image LoadFileIcon(string path, int? size)
        {
            // Files with this extension all share one placeholder icon instead of a per-file icon.
            if (Path.GetExtension(path) == __xx__xxx__x__xxx_x_xxx_.__xx__xx_x___xxxx_x_x)
            {
                if (placeholderIcon == null)
                {
                    placeholderIcon = _xx_xxx__x_xx__x__x__x__.___x_xx__xxxx__xx_xxx__.LoadFromResource(Unscramble("¾\u0099\u009DBuo|r\rnTKT2\"$u+\u0004\u0011\u0010\u001Bö¢×ÿÇÉÚÚÉ\u008D¨½·\u0093É«\u009B\u009FvrbmEC\0ER$", "üãIÀU\u001E\u008AE"));
                }
                // WithSize is applied to the shared icon, so the cached field itself stays
                // unsized.
                return size.HasValue ? placeholderIcon.WithSize(size.Value) : placeholderIcon;
            }
            return _xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_.________xx__xx_x_____(path, size);
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, truncated to a char. Each
        /// character is XORed with (seed + 7*i) % 255; the modulo binds before the XOR. For
        /// example, with a seed of 10, character 2 is XORed with 24. Applying the same key twice
        /// gives back the input, because XOR undoes itself.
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

        private static readonly ILogger Logger = _xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(Unscramble("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tjPO(>>(\u0016\u000B\u000C\u0013\u001EÏèþöùÀÞ", "ÄÊIÝNü"));
    }
}
