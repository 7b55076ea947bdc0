/*
 * Loads Xwt images from files and embedded resources, picking a decoding path by file suffix.
 * LoadImage sends one suffix to an external bitmap loader, another through SkiaSharp re-encoding
 * to PNG, and everything else to Image.FromFile with that loader as a fallback.
 * LoadImageOrThumbnail chooses between LoadImage and LoadThumbnail by file size. LoadThumbnail
 * shows a shared placeholder icon for files whose extension matches the extracted-attachment
 * suffix.
 */
using System;
using System.IO;
using System.Reflection;
using SkiaSharp;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    ///<summary>Some helper methods to help ImageHandling.</summary>
    public class ImageHelper
    {
        static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Logger = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(Decode("2\u0005\u00119ðèùù°áÉÀÑµ§¿ø\u0099\u0081\u0098\u0099\u008DnxF{|CN\u007FX.&)0.", "Y?@\u008DRÝ\u001B¶'3~ÐË"));

        /// <summary>
        /// This is static, so every instance shares the placeholder, and it stays null until
        /// LoadThumbnail first needs it.
        /// </summary>
        static Image extractedFileIcon;

        ///<summary>Get an image from a file, working with whatever makes sens.</summary>
        public Image LoadImage(string path, int width = -1, int height = -1)
        {
            // Suffix tests are ordinal and ignore case. width and height, -1 by default, go to the
            // loader unchanged.
            if (path.EndsWith(Decode("Óvzt", " \n\u0093@\u0002a|\"ØÃëV%\u0094"), StringComparison.OrdinalIgnoreCase))
            {
                using var bitmap = WelreLio._x___x__xxx_x_x_x____x_x._x__x__x___xxx__xxxx_x._x___x_xx_____x___xx__(path, width, height);

                return _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.______x__x__x_x_xxx_x(bitmap);
            }
            else if (path.EndsWith(Decode("î°«·¬", "'©\u008DbüÕ*\u0084"), StringComparison.OrdinalIgnoreCase))
            {
                Logger._xxxx_xx_x_x__x_x(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("Vyxvx\u0006^XT5i %1\u0006\t\0\t¡üà¶ñËÊÖ\u0099¡çà¢¹\u0081\u009AÑ\u0091mfip2", "\u009ExË Ç\u008BÅ"), Array.Empty<object>()), 27);

                using var bitmap = SkiaSharp.SKBitmap.Decode(path);
                using var stream = new MemoryStream();
                bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
                // Encoding leaves the stream position at the end, so this rewinds it; otherwise
                // Image.FromStream would start reading past the data. width and height are not
                // applied in this branch.
                stream.Seek(0, SeekOrigin.Begin);

                return Image.FromStream(stream);
            }
            else
            {
                Image image;
                try
                {
                    image = Image.FromFile(path);
                }
                catch (NotSupportedException)
                {
                    // This is reached when Xwt cannot read the format. This path returns directly
                    // and skips the WithBoxSize step, leaving sizing to the loader.
                    using var bitmap = WelreLio._x___x__xxx_x_x_x____x_x._x__x__x___xxx__xxxx_x._x___x_xx_____x___xx__(path, width, height);
                    if (bitmap != null)
                    {
                        return _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.______x__x__x_x_xxx_x(bitmap);
                    }
                    else { return null; }
                }

                // Resizing needs both dimensions; with only one given, for example width 64 and
                // height -1, the image keeps its own size.
                if (width != -1 && height != -1)
                {
                    return image.WithBoxSize(width, height);
                }
                return image;
            }
        }

        ///<summary>Retrieves an embedded image, either from WelreLio's core assembly or from the calling one.</summary>
        public Image GetResourceImage(string resourceName)
        {
            // The prefix test uses the default culture-sensitive StartsWith, and matching names
            // load from the assembly that holds that core type.
            if (resourceName.StartsWith(Decode("Y|~`[Q^Pk\u000F<(\u0004F", "Ù\u000C,ú\u0010Æó0\u007Fë"))) return Image.FromResource(typeof(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__).Assembly, resourceName);
            else return Image.FromResource(resourceName);
        }

        ///<summary>
        ///<para>Retrieves an image from an assembly. The assembly passed doesn't have to be WelreLio's.</para>
        ///<para>This only returns local resources specific to the resource name passed.</para>
        ///</summary>
        public Image GetResourceImage(Assembly assembly, string resourceName)
        {
            return Image.FromResource(assembly, resourceName);
        }

        ///<summary>Get an image from a file, resizing if deemed too large or invalid.</summary>
        public Image LoadImageOrThumbnail(string path, long maxFileSize = 200000)
        {
            // A missing file, or one larger than maxFileSize, goes to LoadThumbnail. With the
            // default of 200000 bytes, a 200000-byte file still loads in full while a 200001-byte
            // one does not.
            if (System.IO.File.Exists(path) && new FileInfo(path).Length <= maxFileSize)
            {
                return LoadImage(path, -1, -1);
            }
            else
            {
                return LoadThumbnail(path, null);
            }
        }

        ///<summary>Get a thumbnail for a file, using a placeholder icon for extracted attachments.</summary>
        public Image LoadThumbnail(string path, int? size)
        {
            // GetExtension keeps the leading dot, and the comparison is exact and case-sensitive.
            if (System.IO.Path.GetExtension(path) == WelreLio._xx__xx___xxxx_x___x____.___xx_x_x____xx_________._____xx_x__x_x_x__xx_xxx)
            {
                extractedFileIcon ??= _x__x_x__x_xxxx________x._x_xx__xxxx__xx_x__xx.GetResourceImage(Decode("", "+ÁHæ\u0082ça¬Rgò"));

                // WithSize yields a resized image, which leaves the cached icon at its own size
                // for later calls.
                return size.HasValue ? extractedFileIcon.WithSize(size.Value) : extractedFileIcon;
            }
            else
            {
                return _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._xx_xx______x_x__xxxxx__(path, size);
            }
        }

        /// <summary>
        /// This is the same XOR routine as in DesktopServices, with the key taken as the sum of the
        /// first four seed characters.
        /// </summary>
        static string Decode(string text, string seed)
        {
            var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);

            var textCpy = text.ToCharArray();
            for (var i = 0; i < textCpy.Length; i++)
                textCpy[i] = (char)(textCpy[i] ^ (key + i * 7) % 255);

            return new string(textCpy);
        }
    }
}
