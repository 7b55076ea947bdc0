/*
 * Loads Xwt images from files, embedded resources and file-type icons. LoadImage picks one of
 * three paths by file suffix. The first converts a helper-rendered bitmap to an image. The second
 * decodes the file with SkiaSharp and re-encodes it as PNG in memory. The third uses
 * Image.FromFile, falling back to the same helper when Xwt rejects the format. LoadThumbnail loads
 * small files in full and otherwise falls back to GetFileIcon, which shares one lazily built link
 * icon across all instances.
 */
using System;
using System.IO;
using SkiaSharp;
using WelreLio.__x__xx____x_xx__xxx__xx;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using WelreLio._x_xx__xx_____xxx___x__x;
using Xwt.Drawing;

namespace WelreLio.___xxxxx___x____x_______
{
    public class ImageLoader
    {
        private static readonly ILogger Logger =
            _x_x_xxxx_x__xxxxx____x_.GetLogger(
                DecodeString("^y}]TL]Ul\r5$5\u0011\u0003\u0003TÅíüýéËÛûÔ¡\u00A0«\u0098½\u008D\u008B\u0096\u009Dr",
                    "¢\u009AXtÚ"));

        /// <summary>
        /// Static, so the link icon is built on first use and then reused by every ImageLoader.
        /// </summary>
        private static Image _linkIcon;

        public Image LoadImage(string path, int width = -1,
            int height = -1)
        {
            if (path.EndsWith(
                    DecodeString("\u001EDH\"", "§e$þ"),
                    StringComparison.OrdinalIgnoreCase))
            {
                // Width and height are passed to the helper here; the bitmap is disposed when the
                // method returns, after the conversion.
                using var svgBitmap = _x_xx__x__x_x_xx____x_x.______xx___x__x_xx__xx__(
                    path,
                    width, height);
                var svgImage = _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.__xxx______xx_x_x__x___(svgBitmap);
                return svgImage;
            }

            if (path.EndsWith(
                    DecodeString("l>55.", "_Ç\\¾ô\u000Boi:\u0005½ò"),
                    StringComparison.OrdinalIgnoreCase))
            {
                Logger._x___xxx__xxxxxxx____xx_(
                    _xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        DecodeString("Vyxvx\u0006^XT5i %1\u0006\t\0\t¡üà¶ñËÊÖ\u0099¡çà¢¹\u0081\u009AÑ\u0091mfip2",
                            "¹¾÷\u0092E\t.")),
                    28);

                // Width and height are ignored on this path: the file is decoded, written as PNG
                // at quality 100 into memory and read back.
                using var bitmap = SKBitmap.Decode(path);
                using var stream = new MemoryStream();
                bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
                // Rewinds the stream so Image.FromStream reads from the first byte rather than
                // from the end where the encoder stopped.
                stream.Seek(0, SeekOrigin.Begin);
                var pngImage = Image.FromStream(stream);
                return pngImage;
            }

            try
            {
                var image = Image.FromFile(path);
                // Resizing needs both dimensions; if only one is given, the image is returned at
                // its own size.
                if (width != -1 && height != -1)
                {
                    return image.WithBoxSize(width, height);
                }

                return image;
            }
            catch (NotSupportedException)
            {
                // Only NotSupportedException reaches this fallback; other exceptions from FromFile
                // propagate. A null bitmap from the helper yields a null image.
                using var fallbackBitmap = _x_xx__x__x_x_xx____x_x.______xx___x__x_xx__xx__(
                    path,
                    width, height);
                if (fallbackBitmap is not null)
                {
                    var fallbackImage = _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.__xxx______xx_x_x__x___(fallbackBitmap);
                    return fallbackImage;
                }

                return null;
            }
        }


        public Image LoadResource(string resourceName)
        {
            if (resourceName.StartsWith(
                    DecodeString("ùÜÞ\u0080»±¾°Ë¯\u009C\u0088g'", " Ü;u²ª\u0084é^=\u0098ì")))
            {
                return Image.FromResource(typeof(_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x).Assembly,
                    resourceName);
            }

            return Image.FromResource(resourceName);
        }

        public Image LoadResource(System.Reflection.Assembly assembly,
            string resourceName)
        {
            return Image.FromResource(assembly, resourceName);
        }

        public Image LoadThumbnail(string path,
            long maxFileSize = 200 * 1000)
        {
            if (File.Exists(path))
            {
                var fileInfo = new FileInfo(path);
                // The limit is inclusive. With the default of 200 * 1000 = 200000 bytes, a file of
                // exactly 200000 bytes still loads in full, while missing or larger files get an
                // icon.
                if (fileInfo.Length <= maxFileSize)
                {
                    // Called without dimensions, so the image keeps its native size.
                    return LoadImage(path);
                }
            }

            return GetFileIcon(path);
        }

        public Image GetFileIcon(string path,
            int? size = null)
        {
            // Path.GetExtension returns only the last extension with its dot, and == compares it
            // case-sensitively.
            if (Path.GetExtension(path) ==
                _x_xx__xx_____xxx___x__x.__xxxx_____________xxx__._xx____xxxxx__x_x_x_x_xx)
            {
                _linkIcon ??=
                    _xx__xx__x_x_xxx_xx_x_x_._xxxxxxx__xxxx__xx___x__._xxx__xxxxx_x_xxx_x__x__(
                        DecodeString(
                            "\u0089\u008C\u008E°\u008B`aa8YAXYM/7`\u001C1\u0002\r\u0014\u000BQÂèòú×ÅÄþÝª¢\u00A0ô¤\u0086\u008C\u0084\u0084uxv~\u000FXAQ",
                            "¯R\u000BÐà\u0015Æ&@Öx"));
                // size must be non-null on this branch because its Value is read. The shared icon
                // is scaled on each call rather than rebuilt.
                return _linkIcon.WithSize(size!.Value);
            }


            return _xx__xx__x_x_xxx_xx_x_x_
                .____x_____xx_x____xxxx__.__xxx__xx___x_xx_xx_x_xx(
                    path,
                    size);
        }

        private static string DecodeString(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
