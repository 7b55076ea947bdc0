using System;
using System.IO;
using Xwt.Drawing;
using System.Reflection;
using SkiaSharp;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class ImageLoader
    {
        private static readonly __xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Logger = __xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(Decode("", "Ký\u00137\u0013DÁ\u0006:¡ßê:."));
        static Image _cachedImage;

        public Image ___xxxxx_xx_xxxxx_x_x_(string path, int width = -1, int height = -1)
        {
            if (path.EndsWith(Decode("\\\nöà", ""), StringComparison.OrdinalIgnoreCase))
            {
                var bittmap = ___xx_xxxxx__xx_xxxx_xx_._x__xx_x_xx_x_x_x__x_xx._xxxx_x_xx___xxx_x_xxx__(path, width, height);
                var tmp = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx____xx__x__x_xxx_xxx_(bittmap);
                bittmap.Dispose();
                return tmp;
            }
            if (path.EndsWith(Decode("¾àûÇÜ", ")Ìû\u009E]w\tâÐ¯"), StringComparison.OrdinalIgnoreCase))
            {
                Logger.Warn(__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("", "¶9¬½($\u0018\u0006\u001B"), Array.Empty<object>()), 27);
                using (var svgBitmap = SKBitmap.Decode(path))
                {
                    using (var mem = new MemoryStream())
                    {
                        svgBitmap.Encode(mem, SKEncodedImageFormat.Png, 100);
                        mem.Seek(0, SeekOrigin.Begin);
                        var result = Image.FromStream(mem);

                        return result;
                    }
                }
            }

            Image image;
            try
            {
                image = Image.FromFile(path);
            }
            catch (NotSupportedException)
            {
                using (var imgbytes = ___xx_xxxxx__xx_xxxx_xx_._x__xx_x_xx_x_x_x__x_xx._xxxx_x_xx___xxx_x_xxx__(path, width, height))
                {
                    if (imgbytes != null)
                    {
                        image = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx____xx__x__x_xxx_xxx_(imgbytes);
                        return image;
                    }
                }
                return null;
            }

            if (width != -1 && height != -1)
            {
                return image.WithBoxSize(width, height);
            }            
            return image;
        }

        public Image ___x___xx_xx_xxxxxx__xxx(string resourceName)
        {
            if (resourceName.StartsWith(Decode("®jlRe\u007FLB\u001Dy.:*x", "PT\u009C¹×.É")))
                return Image.FromResource(typeof(____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___).Assembly, resourceName);

            return Image.FromResource(resourceName);
        }

        public Image ___x___xx_xx_xxxxxx__xxx(Assembly assembly, string resourceName)
        {
            return Image.FromResource(assembly, resourceName);
        }

        public Image _x_x_________xx_x__xx(string path, long maxSize = 200000)
        {
            if (File.Exists(path) && new FileInfo(path).Length <= maxSize)
                return ___xxxxx_xx_xxxxx_x_x_(path);
            else return __x_x__x_x______x____xx(path, null);
        }

        public Image __x_x__x_x______x____xx(string path, int? size)
        {
            if (Path.GetExtension(path) == ____x___xxxxx_x_xx_xxxx._xx__x__x__xx___x_xx_x__._x_x_xxx_x_xxx_x____x_x)
            {
                if (_cachedImage == null)
                    _cachedImage = __x____x__x_xx_xxxx_xxx._x_x_xxxxxxxx__x__x_x_x.___x___xx_xx_xxxxxx__xxx(Decode("÷ÂÔúÍ§¤ºõ¦\u008C\u0083\u009C\u008Ai}:ROHWRMk\u00086<\0\u001D\u0003\u00024çäüê\u008EâÀÖÎºº¥½»È\u009D\u009A\u009C", ""));
                return _cachedImage.WithSize(size.Value);
            }
            return __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx___x_xxx__xx__x__x_x_(path, size);
        }

        static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = value.ToCharArray();
            for (int i = 0; i < s.Length; i++)
            {
                s[i] = (char)(s[i] ^ (seed + i * 7) % 255);
            }
            return new string(s);
        }
    }
}
