using System;
using System.IO;
using System.Reflection;
using SkiaSharp;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.SkiaCommon;
using WelreLio.Sys.Logging;
using Xwt.Drawing;

namespace WelreLio.Common
{
    /// <summary>
    /// Wrapper for Xwt image with Skia support.
    /// </summary>
    public class GraphicsEx
    {
        private static Image _cacheThumbNail;

        private static readonly ILogger Logger = LogManager.GetLogger(Decode("", "*©\u0001nZæ\u0089ô"));

        /// <summary>
        /// Loads an image from a file, using Skia for formats Xwt cannot read.
        /// When a width and height are given, the image is box-sized to them.
        /// </summary>
        /// <param name="imagePath"></param>
        /// <param name="imageWidth"></param>
        /// <param name="imageHeight"></param>
        /// <returns></returns>
        public Image GetImage(string imagePath, int imageWidth = -1, int imageHeight = -1)
        {
            if (imagePath.EndsWith(Decode("Pöúô", "×æ\u009C#·]p§í#Ü\u0092ü"), StringComparison.OrdinalIgnoreCase))
            {
                var img = SkiaExample.GetSkiaImage(imagePath, imageWidth, imageHeight);
                var imgWrap = App.Platform.ToXwtImage(img);
                img.Dispose();
                return imgWrap;
            }
            else if (imagePath.EndsWith(Decode("\u001AL'+ ", "o\u0011v=e@B_ÅÇïqô\u0002"), StringComparison.OrdinalIgnoreCase))
            {
                Logger.Log(LogMessage.Format(Decode("{FU--q+3\t\u001AT\u000BðæóòíÖ\u008CÇÕá¤\u00A0·¹Ä\u008AÒ×vmmf=MFS^%i", "t\u0018<e÷¾q\u0010#"), Array.Empty<object>()), 27);

                using (var skia = SKBitmap.Decode(imagePath))
                using (var ms = new MemoryStream())
                {
                    skia.Encode(ms, SKEncodedImageFormat.Png, 100);

                    ms.Seek(0, SeekOrigin.Begin);
                    return Image.FromStream(ms);
                }
            }

            // Blindly pass off to the Xwt decoder.
            Image image;
            try
            {
                image = Image.FromFile(imagePath);
            }
            catch (NotSupportedException)
            {
                using var bitmap = SkiaExample.GetSkiaImage(imagePath, imageWidth, imageHeight);
                if (bitmap != null)
                {
                    return App.Platform.ToXwtImage(bitmap);
                }
                return null;
            }
            return imageWidth != -1 && imageHeight != -1 ? image.WithBoxSize(imageWidth, imageHeight) : image;
        }

        /// <summary>
        /// Loads an image resource, from the model assembly when the path has its prefix.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public Image GetImageResource(string path)
        {
            if (path.StartsWith(Decode("", "")))
            {
                return Image.FromResource(typeof(ResourceAnchor).Assembly, path);
            }

            return Image.FromResource(path);
        }

        /// <summary>
        /// Loads an image resource from the specified assembly.
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public Image GetImageResource(Assembly assembly, string path)
        {
            return Image.FromResource(assembly, path);
        }

        /// <summary>
        /// Loads the image directly if the file exists and is no larger than maxSize (200kb by default);
        /// otherwise passes it on to the size-aware loader.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="maxSize"></param>
        /// <returns></returns>
        public Image GetImageAdv(string path, long maxSize = 200000)
        {
            if (File.Exists(path) && new FileInfo(path).Length <= maxSize)
            {
                return this.GetImage(path);
            }

            return this.GetImageAdv(path, null);
        }

        /// <summary>
        /// Gets an image at the given size; reference files get a shared thumbnail.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public Image GetImageAdv(string path, int? size)
        {
            if (Path.GetExtension(path) == Constants.IMG_EXT)
            {
                if (_cacheThumbNail == null)
                {
                    _cacheThumbNail = App.Graphics.GetImageResource(Decode("\u000B\u000E\u00086\tãàþ¹ÚÀßØÎ®¸á\u009F°\u0085\u008C\u0097\u008A/Ljp|QGFp#( &r&\u0004\u0012\n\u0006öùñÿ\u008CÙÞÐ", ""));
                }
                return size.HasValue ? _cacheThumbNail.WithSize(size.Value) : _cacheThumbNail;
            }

            return App.Platform.LoadImage(path, size);
        }

        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
