/*
 * Loads display images from files, embedded resources or file icons. LoadImage chooses a route by
 * path suffix. One suffix goes through a helper that returns an SKBitmap for the requested size,
 * which is then converted. A "$raw" path is decoded by SkiaSharp, re-encoded as PNG in memory and
 * read back. Any other file is opened with Image.FromFile, and on NotSupportedException the same
 * SkiaSharp helper serves as a fallback. LoadImageOrIcon loads small existing files and otherwise
 * asks GetFileIcon, which keeps one shared resource icon for stub files.
 */
using System;
using System.IO;
using WelreLio;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using SkiaSharp;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class NotebookImageResolver
    {
        private static readonly _x_____xxxx___xx__x_x.ILogger Logger = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger("");
        /// <summary>
        /// Static, so it is shared by all instances and filled on the first stub-icon request.
        /// </summary>
        private static Image? cachedStubIcon;

        public NotebookImageResolver()
        {
        }

        /// <summary>
        /// Uses the same XOR scheme as DecodeString in GlobalServiceAccess, and likewise needs a
        /// key of at least four chars.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        public Image LoadImage(string path, int width = -1, int height = -1)
        {
            Image? rawImage;
            // The suffix test ignores case.
            if (path.EndsWith(DecodeString("¼êÖÀ", "bE-½z\u007F\u0007z"), StringComparison.OrdinalIgnoreCase))
            {
                using SKBitmap bitmap = _xxxxxxxxx_xx________x__._xxxxx__xx____xx___x__._x_x_xx_x__xx___x__(path, width, height);
                // The bitmap is disposed when this block exits, right after the conversion.
                Image image = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.ToXwtImage(bitmap);

                #pragma warning disable CS8603
                return image;
                #pragma warning restore CS8603
            }

            if (path.EndsWith("$raw", StringComparison.OrdinalIgnoreCase))
            {
                Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(DecodeString("çÊ©©©õ¯\u008F\u0085\u0086ØpuavyPY\u0011LPf!;:\u0006I\u0011WPòéñê\u0081ÁÂ×Ú¡å", ",í4dj\u001Ezõyù`{ÍC"), Array.Empty<object>()), 37);

                using (SKBitmap? rawBitmap = SKBitmap.Decode(path))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        rawBitmap.Encode(memoryStream, SKEncodedImageFormat.Png, 100);
                        // Encode leaves the stream position at the end, so without this rewind
                        // FromStream would find no data.
                        memoryStream.Seek(0L, SeekOrigin.Begin);

                        #pragma warning disable CS8603
                        // The image is read while the memory stream is still open; width and
                        // height are not applied on this route.
                        rawImage = Image.FromStream(memoryStream);
                        #pragma warning restore CS8603
                        
                        return rawImage;
                    }
                }
            }

            try
            {
                Image fileImage = Image.FromFile(path);

                // Both dimensions must be given. With width 64 and height -1, the image comes back
                // at its original size.
                return (width != -1 && height != -1)
                    ? fileImage.WithBoxSize(width, height)
                    : fileImage;
            }
            catch (NotSupportedException)
            {
                using SKBitmap? fallbackBitmap = _xxxxxxxxx_xx________x__._xxxxx__xx____xx___x__._x_x_xx_x__xx___x__(path, width, height);

                // When the helper also returns null, LoadImage returns null despite its
                // non-nullable signature, so callers must check for it.
                if (fallbackBitmap != null)
                {
                    Image fallbackImage = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.ToXwtImage(fallbackBitmap);

                    #pragma warning disable CS8603
                    return fallbackImage;
                    #pragma warning restore CS8603
                }

                #pragma warning disable CS8603
                return null;
                #pragma warning restore CS8603
            }
        }

        /// <summary>
        /// Names with the decoded prefix are looked up in the assembly of the named type; all other
        /// names use the default Image.FromResource lookup.
        /// </summary>
        public Image LoadResourceImage(string resourceName) =>
            resourceName.StartsWith(DecodeString("Ðã÷ÛÒÆÇÛ\u0092\u0080¥£½ñ", "/xøãÁ")) ? Image.FromResource(typeof(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_).Assembly, resourceName) : Image.FromResource(resourceName);

        public Image LoadResourceImage(System.Reflection.Assembly assembly, string resourceName) =>
            Image.FromResource(assembly, resourceName);

        /// <summary>
        /// The limit is in bytes and inclusive: a file of exactly 200000 bytes is loaded. A missing
        /// or larger file gets an unsized icon instead.
        /// </summary>
        public Image? LoadImageOrIcon(string path, long maxFileSize = 200000L) =>
            File.Exists(path) && new FileInfo(path).Length <= maxFileSize ? LoadImage(path, -1, -1) : GetFileIcon(path, null);

        public Image? GetFileIcon(string path, int? size)
        {
            // Path.GetExtension keeps the leading dot, and the comparison is exact and
            // case-sensitive, unlike the EndsWith check in IsCacheStub.
            if (Path.GetExtension(path) == _x_x___xxx_xx___xxx__x_.__xxxx__x__xx_x______x_x._x_xx__x___x___xx_xxx_x)
            {
                cachedStubIcon ??= _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___.LoadResourceImage(DecodeString("\u000B\u000E\u00086\tãàþ¹ÚÀßØÎ®¸á\u009F°\u0085\u008C\u0097\u008A/Ljp|QGFp#( &r&\u0004\u0012\n\u0006öùñÿ\u008CÙÞÐ", "Ê0O\u0015u"));
                // With no size, the shared icon is returned as it is; with a size, a resized image
                // is returned.
                return size.HasValue ? cachedStubIcon.WithSize(size.Value) : cachedStubIcon;
            }
            // Every other path, including stub names with a different case, is handed to the
            // helper with the requested size.
            return _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.____x___xx_xxxx___x_xxx(path, size);
        }
    }
}
