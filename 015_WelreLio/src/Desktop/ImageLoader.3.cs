/*
 * Loads Xwt images from files and embedded resources, and uses SkiaSharp where Xwt cannot decode a
 * format. FromFile picks a decoder by file extension. One extension goes straight through Skia,
 * another is decoded by Skia and re-encoded as PNG, and all others use Xwt with a Skia fallback on
 * NotSupportedException. FromFileOrIcon and GetFileIcon fall back to file-type icons. The icon for
 * brain-link files is loaded once and cached in a static field.
 */
using System;
using System.IO;
using SkiaSharp;
using WelreLio.Core;
using WelreLio.Sys.Logging;
using WelreLio.SkiaCommon;
using Xwt.Drawing;
using Font = Xwt.Drawing.Font;
using Point = Xwt.Point;
using Size = Xwt.Size;

namespace WelreLio.Desktop {
    public class ImageLoader {
        static Image brainLinkIcon;
        /// <summary>
        /// The same XOR routine as in DesktopPlatform, applied to the string literals in this
        /// class.
        /// </summary>
        static string Decrypt(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
        public Image FromFile(string path, int width = -1, int height = -1) {
            if (path.EndsWith(Decrypt("=iWO", ""), StringComparison.OrdinalIgnoreCase)) {
                using (SKBitmap skBitmap = SkiaImageLoader.Load(path, width, height)) {
                    // Converted by the platform before the bitmap is released.
                    Image returnImage = App.Platform.ToImage(skBitmap);
                    skBitmap.Dispose();
                    return returnImage;
                }
            }
            if (path.EndsWith(Decrypt("\u0018J!)\"", "0RßÓ\u000C°\u0017"), StringComparison.OrdinalIgnoreCase)) {
                logger.Write(LogMessages.Format(Decrypt("¡\u0088jdv8lJBC\u001B2;?4;\u0016\u001FS\u000Eî¨ãùüÀ\u008BÓ\u0099î°«·¬Ã\u0083\u009C\u0099gb ", "d¶Ã\u0016+"), Array.Empty<object>()), 37);
                using (SKBitmap bitmap = SKBitmap.Decode(path)) {
                    using (MemoryStream stream = new MemoryStream()) {
                        // Re-encoding to PNG at quality 100 gives Xwt a format it reads. The
                        // stream is rewound because Encode leaves the position at the end.
                        bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
                        stream.Seek(0, SeekOrigin.Begin);
                        return Image.FromStream(stream);
                    }
                }
            }
            Image image;
            try {
                image = Image.FromFile(path);
            } catch (NotSupportedException) {
                using (SKBitmap skBitmap2 = SkiaImageLoader.Load(path, width, height)) {
                    if (skBitmap2 != null) {
                        return App.Platform.ToImage(skBitmap2);
                    }
                }
                return null;
            }
            // Box sizing applies only when both dimensions are given; if either is -1, the image
            // keeps its own size.
            if (width != -1 && height != -1) {
                return image.WithBoxSize(width, height);
            }
            return image;
        }
        static readonly ILogger logger = LogManager.GetLogger(Decrypt("", ""));
        public Image FromResource(string resourceName) {
            // Names with this prefix are read from the assembly of CloudClient; all others use
            // Xwt's default resource lookup.
            if (resourceName.StartsWith(Decrypt("MHBlG]*$\u007F\u001B0\u0014\u0008Z", ""))) {
                return Image.FromResource(typeof (Core.Cloud.CloudClient).Assembly, resourceName);
            }
            return Image.FromResource(resourceName);
        }
        public Image FromResource(System.Reflection.Assembly assembly, string resourceName) {
            return Image.FromResource(assembly, resourceName);
        }
        public Image FromFileOrIcon(string path, long maxFileSize = 200000L) {
            // A missing file, or one larger than maxFileSize bytes, shows an icon instead. For
            // example, a 250000-byte file exceeds the default limit of 200000.
            if (File.Exists(path) && new FileInfo(path).Length <= maxFileSize) {
                return FromFile(path, -1, -1);
            }
            return GetFileIcon(path, default(int?));
        }
        public Image GetFileIcon(string path, int? size) {
            if (System.IO.Path.GetExtension(path) == Core.FileTypes.BrainLink) {
                // Loaded on first use and reused, then resized on each call to a square of the
                // requested size.
                if (brainLinkIcon == null) {
                    brainLinkIcon = App.Images.FromResource(Decrypt("óÆÐþ±«¸¶ñ¢\u0088\u0087\u0090wea6VKLS^1g\u001428\u0004\u0019\u001F\u000EÈëàøî\u008AîÜÚ²¾¾¡¹\u0087Ä\u0081\u0096g", "fÝúh\u000F\u0013É±r)d"));
                }
                int value = size.Value;
                return brainLinkIcon.WithSize(value, value);
            }
            return App.Platform.GetFileIcon(path, size);
        }
    }
}
