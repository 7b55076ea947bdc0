/*
 * Loads Xwt images from files, embedded resources and file icons, using SkiaSharp where Xwt alone
 * does not fit. Files with one extension go through the scaled Skia decoder. Another extension is
 * logged and re-encoded to PNG in memory. Everything else goes through Image.FromFile and falls
 * back to the scaled decoder when the format is unsupported. Icons for one restricted extension
 * come from a resource image that is loaded once and cached statically. All other icons come from
 * the main window.
 */
using System;
using System.IO;
using SkiaSharp;
using Xwt.Drawing;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class ImageLoader
    {
        public ImageLoader()
        {
        }
        public Image LoadImage(string path, int width = -1, int height = -1)
        {
            if (path.EndsWith(DecodeString("#gmE", "OJã\u008FCK`ù3"), StringComparison.OrdinalIgnoreCase))
            {
                // The decoder receives the requested size, so the box resize at the end of the
                // method is not applied on this path.
                SKBitmap bitmap = WelreLio.___x___x_x__xxx_x_xx_xx.ScaledImageDecoder._xx_x___xx_x__xx_xx_xx_(path, width, height);
                Image image = App.MainWindow.ImageFromBitmap(bitmap);
                bitmap.Dispose();
                return image;
            }
            if (path.EndsWith(DecodeString("Å\u0085\u009Ccx", "ô6'\u0099û\tó"), StringComparison.OrdinalIgnoreCase))
            {
                Logger._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("(÷âüþ\u0080ÔÂÚËãº£·¼\u0083\u009E\u0087Ûwe1tpGI\u0014Zbg'2<\u0015L\u001A\u0017àïê¸", "7)+ñÐèÒ\u008Bn"), System.Array.Empty<object>()), 27);
                using (SKBitmap bitmap = SKBitmap.Decode(path))
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
                        // Encode leaves the stream positioned at its end, and FromStream would
                        // read nothing without this rewind.
                        stream.Seek(0L, SeekOrigin.Begin);
                        // Returning inside both using blocks disposes the stream and the bitmap
                        // once FromStream has returned.
                        return Image.FromStream(stream);
                    }
                }
            }
            Image loaded;
            try
            {
                loaded = Image.FromFile(path);
            }
            catch (NotSupportedException)
            {
                // The fallback decodes at the requested size. A null bitmap makes the method
                // return null instead of throwing.
                using (SKBitmap bitmap = WelreLio.___x___x_x__xxx_x_xx_xx.ScaledImageDecoder._xx_x___xx_x__xx_xx_xx_(path, width, height))
                {
                    if (bitmap != null)
                    {
                        return App.MainWindow.ImageFromBitmap(bitmap);
                    }
                }
                return null;
            }
            // Resizing needs both dimensions: width 64 with height -1 returns the image at its
            // original size.
            if (width != -1 && height != -1)
            {
                return loaded.WithBoxSize(width, height);
            }
            return loaded;
        }
        // Join: the callers name LoadImage Load (App.Images.Load(path, -1, -1)); the unbuilt twin Desktop/SkiaImages.cs writes it so.
        public Image Load(string path, int width = -1, int height = -1) => LoadImage(path, width, height);
        public Image LoadResourceImage(string resourceId)
        {
            // StartsWith without a comparison argument is culture-sensitive. Matching IDs are
            // loaded from the assembly that holds CoreSettings, and others use Xwt's default
            // lookup.
            if (resourceId.StartsWith(DecodeString("úÝÙ\u0081¸°±±È®\u009B\u0089f$", "×÷ks.\u0083")))
            {
                return Image.FromResource(typeof(WelreLio._xxxx__x__xxx_xx_xx_x_x_.CoreSettings).Assembly, resourceId);
            }
            return Image.FromResource(resourceId);
        }
        public Image LoadResourceImage(System.Reflection.Assembly assembly, string resourceId)
        {
            return Image.FromResource(assembly, resourceId);
        }
        public Image LoadImageOrIcon(string path, long maxFileSize = 200000L)
        {
            // A missing file, or one larger than maxFileSize, gets an icon instead. For example, a
            // 250000-byte file with the default 200000 limit falls through to LoadFileIcon with no
            // size.
            if (File.Exists(path) && new FileInfo(path).Length <= maxFileSize)
            {
                return LoadImage(path, -1, -1);
            }
            return LoadFileIcon(path, default(int?));
        }
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        public Image LoadFileIcon(string path, int? size)
        {
            // Path.GetExtension includes the leading dot, and == compares it case-sensitively.
            if (Path.GetExtension(path) == WelreLio.___xx_x_x_x_x__xx____x__.__x__xx__x_x_x__x_x_xxxx.RestrictedExtension)
            {
                // The cached icon is static, so it is shared by every ImageLoader and loaded on
                // first use only.
                if (_cachedIcon == null)
                {
                    _cachedIcon = App.Images.LoadResourceImage(DecodeString("", "\u0019\\<\u0019¨Ãnð1«"));
                }
                if (!size.HasValue)
                {
                    return _cachedIcon;
                }
                // WithSize is applied on each call, and the cached icon itself keeps its unsized
                // form.
                return _cachedIcon.WithSize(size.Value);
            }
            return App.MainWindow.GetFileIcon(path, size);
        }
        private static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Logger = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(DecodeString("", "èWËÕ\rë\u0004Ë'u"));
        private static Image _cachedIcon;
    }
}
