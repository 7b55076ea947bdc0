/*
 * Loads images for the Xwt UI from files, embedded resources and file icons. LoadImage picks a
 * route by file extension. One extension goes through BitmapLoader and DesktopApp.Ui conversion,
 * another is decoded with SkiaSharp and re-encoded as PNG for Xwt. Any other file is opened by Xwt
 * directly, with BitmapLoader as fallback when Xwt rejects the format. LoadPreview and
 * LoadFileIcon choose between the image itself and an icon, and the backup-file icon is cached in
 * a static field.
 */
using System;
using System.IO;
using System.Reflection;
using SkiaSharp;
using WelreLio.Core;
using WelreLio.SkiaCommon;
using WelreLio.Sys;
using xwt = Xwt;

namespace WelreLio.Desktop
{
    public class ImageLoader
    {
        private static xwt.Drawing.Image backupFileIcon = null;

        public Xwt.Drawing.Image LoadImage(string path, int width = -1, int height = -1)
        {
            if (path.EndsWith(Unscramble("", "çjÖ½0w¹);'\u0085"), StringComparison.OrdinalIgnoreCase))
            {
                var bitmap = BitmapLoader.Load(path, width, height);
                var image = DesktopApp.Ui.ToXwtImage(bitmap);
                // The Skia bitmap is disposed right after conversion; only the Xwt image is
                // returned.
                bitmap.Dispose();
                return image;
            }


            if (path.EndsWith(Unscramble("\u0007GR\\5", "ªGú<Ú®\u0088]ãåê·\u001Azw"), StringComparison.OrdinalIgnoreCase))
            {
                logger.Write(Logging.LogText.Format(Unscramble("", ""), Array.Empty<object>()), 27);

                using (SKBitmap original = SKBitmap.Decode(path))
                using (MemoryStream stream = new MemoryStream())
                {
                    original.Encode(stream, SKEncodedImageFormat.Png, 100);
                    // Encoding leaves the stream positioned at its end, so it is rewound before
                    // Xwt reads it.
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    return xwt.Drawing.Image.FromStream(stream);
                }
            }

            xwt.Drawing.Image loaded;
            try
            {
                loaded = xwt.Drawing.Image.FromFile(path);
            }
            catch (NotSupportedException)
            {
                // Reached only when Xwt throws NotSupportedException. The requested size is passed
                // on, and null is returned if BitmapLoader yields nothing.
                using (SKBitmap fallback = BitmapLoader.Load(path, width, height))
                {
                    if (fallback != null)
                    {
                        return DesktopApp.Ui.ToXwtImage(fallback);
                    }
                }
                return null;
            }

            // The default -1 keeps the natural size; both dimensions must be given for resizing.
            if (width != -1 && height != -1)
            {
                return loaded.WithBoxSize(width, height);
            }
            return loaded;
        }



        public xwt.Drawing.Image LoadResource(string resourceName)
        {
            // Names with this prefix are looked up in the assembly containing ApiClient, others
            // through Xwt's default resource lookup.
            if (resourceName.StartsWith(Unscramble("", "")))
            {
                return xwt.Drawing.Image.FromResource(typeof(WelreLio.Core.Client.ApiClient).Assembly, resourceName);
            }
            return xwt.Drawing.Image.FromResource(resourceName);
        }

        public xwt.Drawing.Image LoadResource(Assembly assembly, string resourceName)
        {
            return xwt.Drawing.Image.FromResource(assembly, resourceName);
        }

        public xwt.Drawing.Image LoadPreview(string filePath, long maxFileSize = 200000)
        {
            // A full image is loaded only for an existing file of at most maxFileSize bytes. For
            // example, a 250000-byte file gets its icon at default size.
            if (File.Exists(filePath) && new FileInfo(filePath).Length <= maxFileSize) return LoadImage(filePath);
            else return LoadFileIcon(filePath, null);
        }


        public xwt.Drawing.Image LoadFileIcon(string filePath, int? size)
        {
            // Exact, case-sensitive match on the extension Path.GetExtension returns.
            if (Path.GetExtension(filePath) == Constants.BackupExtension)
            {
                // Loaded once and shared by every instance, with a size applied per call when one
                // is given.
                if (backupFileIcon == null)
                    backupFileIcon = DesktopApp.ImageLoader.LoadResource(Unscramble("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u0098\u0086\u008C\u0090\u008DlsGvsMY\u001F}Q%?-+\u0016\u000C\u0014Y\u000Eëë", ""));
                return size.HasValue ? backupFileIcon.WithSize(size.Value) : backupFileIcon;
            }
            else
            {
                return DesktopApp.Ui.GetFileIcon(filePath, size);
            }
        }

        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four characters; each character is XORed with
            // (seed + i*7) % 255.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] cs = text.ToCharArray();

            for (int i = 0; i < cs.Length; i++) cs[i] = (char)(cs[i] ^ (seed + i * 7) % 255);

            return new string(cs);
        }

        private static readonly Logging.ILogger logger = Logging.LogManager.GetLogger(Unscramble("", "ýÛWd²\u009BÄZrou\u00851"));
    }
}
