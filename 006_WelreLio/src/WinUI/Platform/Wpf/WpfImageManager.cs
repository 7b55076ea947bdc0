/*
 * Loads images into WPF ImageSource objects for the base image manager: from streams, from files,
 * or through a GDI path. It also produces resized, background-flattened and average-color results.
 * Decoded bitmaps use only their first frame and are rotated according to an orientation value
 * read from their metadata. Each load fills the ImageLoadResult's image, size and bits per pixel
 * only when an image was obtained. Rendered outputs are drawn into a DrawingVisual, rasterized at
 * 96 DPI and frozen.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing.Imaging;
using System.Windows;
using Matrix = CoreFx.System.Windows.Media.Matrix;
using SizeF = CoreFx.System.Drawing.SizeF;
using WelreLio.Rendering;
using WelreLio.Rendering.Images;
using WelreLio.Common.Diagnostics;

namespace WelreLio.WinUI.Platform.Wpf
{
    internal class WpfImageManager :
        ImageManagerBase<ImageSource>
    {
        /// <summary>
        /// Decoder exceptions are not caught here, unlike in LoadImageFromFile, and the returned
        /// bitmap is not frozen.
        /// </summary>
        protected override ImageLoadResult<ImageSource> LoadImage(Stream stream)
        {
            var theSource = DecodeStream(stream);

            var theResult = new ImageLoadResult<ImageSource>();
            if (theSource != null)
            {
                theResult.Image = theSource;
                theResult.IsLoaded = true;
                theResult.Size = new SizeF(theSource.PixelWidth,
                    theSource.PixelHeight);
                theResult.BitsPerPixel = theSource.Format.BitsPerPixel;
            }

            return theResult;
        }

        protected override ImageLoadResult<ImageSource> LoadImageFromFile(string path)
        {
            BitmapSource theSource = null;
            var theResult = new ImageLoadResult<ImageSource>();
            try
            {
                BitmapSource theSource2 = null;
                using (var theFileStream = File.OpenRead(path))
                {
                    // OnLoad copies the pixels during decoding, so the image stays valid after the
                    // using block closes the file. IgnoreImageCache makes WPF read the file again
                    // instead of reusing a cached image for the same path.
                    var theDecoder = BitmapDecoder.Create(theFileStream,
                        BitmapCreateOptions.IgnoreImageCache,
                        BitmapCacheOption.OnLoad);
                    theSource2 = ApplyOrientation(theDecoder.Frames[0]);
                }

                theSource = theSource2;
                // Freezing makes the bitmap read-only, so threads other than the decoding one can
                // use it.
                theSource.Freeze();
            }
            catch (NotSupportedException)
            {
                // An unsupported format is logged with the path and yields an unloaded result. A
                // missing file or folder below is handled the same way, while any other exception
                // reaches the caller.
                Logger.Warning(Decode("", "H¾àÇ\u00958?O\u0092T\u00ADÆ").FormatWith(path));
                theSource = null;
            }
            catch (FileNotFoundException)
            {
                Logger.Warning(Decode("\u0089¿±\u0081¥\u009D\u008DGgzxyaSQ\\03':2C\t\u0010\r\u0018îù´ïÐÐÙÙÙå¸¼ú\u008D\u0087\u008E\u0092ÝGegw@Xf[\\#.r\u0002\u001BW\u0013(", "").FormatWith(path));
                theSource = null;
            }
            catch (DirectoryNotFoundException)
            {
                Logger.Warning(Decode("", "").FormatWith(path));
                theSource = null;
            }

            if (theSource != null)
            {
                theResult.Image = theSource;
                theResult.IsLoaded = true;
                theResult.Size = new SizeF(theSource.PixelWidth,
                    theSource.PixelHeight);
                theResult.BitsPerPixel = theSource.Format.BitsPerPixel;
            }

            return theResult;
        }

        /// <summary>
        /// Returns text unchanged when key has fewer than four characters. Otherwise the first four
        /// key characters are summed and truncated to 16 bits, and character i is XORed with (sum +
        /// 7i) modulo 255. For a sum of 100, characters 0, 1 and 2 are XORed with 100, 107 and 114.
        /// Running it again with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            if (key.Length < 4) return text;
            var theKey = (char)(key[0] + key[1] +
                                key[2] + key[3]);
            var theString = text.ToCharArray();
            for (var i = 0; i < theString.Length; ++i)
                theString[i] = (char)(theString[i] ^ (theKey + i * 7) % 255);
            return new string(theString);
        }

        /// <summary>
        /// Reads an orientation value from the frame's metadata. When that value is present and not
        /// 1, the frame is wrapped in a TransformedBitmap rotated clockwise: 6 gives 90 degrees, 3
        /// gives 180 and 8 gives 270.
        /// </summary>
        private BitmapSource ApplyOrientation(BitmapSource source)
        {
            ushort? theOrientation = null;
            if (source.Metadata != null)
            {
                // The metadata is frozen and queried on a clone. A result that is not a ushort
                // leaves the orientation null, and the frame stays unrotated.
                source.Metadata.Freeze();
                theOrientation = (source.Metadata.Clone() as BitmapMetadata)
                    .GetQuery(Decode("", "Kë\u0015,*c\u009DÙþÚ")) as ushort?;
            }

            if (theOrientation != null)
            {
                var theValue = (uint?)theOrientation;
                if (theValue != 1) // Normal
                {
                    int theAngle = 0;
                    switch (theOrientation)
                    {
                        case 6:
                            theAngle = 90;
                            break;
                        case 3:
                            theAngle = 180;
                            break;
                        case 8:
                            theAngle = 270;
                            break;
                    }

                    source =
                        new TransformedBitmap(source, new RotateTransform(theAngle));
                }
            }

            return source;
        }

        /// <summary>
        /// Runs the GDI load synchronously on the application's dispatcher, so theResult is set
        /// before Invoke returns, and a current Application must exist. Size comes from Width and
        /// Height in device-independent units. Bits per pixel comes from the GDI pixel format, for
        /// example 32 for a 32-bit ARGB bitmap.
        /// </summary>
        protected override ImageLoadResult<ImageSource> LoadImageWithGdi(
            string path)
        {
            ImageSource theSource = null;
            Logger.Warning(
                Decode("\u00AD\u0087\u008E\u0092\u0094kk3XH\\BWM\r&3>\u0005G5\u000ELþ×", "\u009FF#Ø¤Ò)ß6Q±ÜQ¤\u00A0")
                    .FormatWith(path));
            ImageLoadResult<ImageSource> theResult = null;
            Application.Current.Dispatcher.Invoke(() =>
            {
                int theBpp = 0;
                using (var theBitmap = GdiBitmapLoader.Load(path))
                {
                    theBpp = System.Drawing.Image.GetPixelFormatSize(theBitmap.PixelFormat);
                    theSource = GdiImageConverter.ToImageSource(theBitmap);
                }

                theResult = new ImageLoadResult<ImageSource>();
                if (theSource != null)
                {
                    theResult.Image = theSource;
                    theResult.IsLoaded = true;
                    theResult.Size = new SizeF((float)theSource.Width, (float)theSource.Height);
                    theResult.BitsPerPixel = theBpp;
                }
            });
            return theResult;
        }

        private BitmapSource DecodeStream(Stream stream)
        {
            var theDecoder = BitmapDecoder.Create(stream, BitmapCreateOptions.None,
                BitmapCacheOption.OnLoad);
            return ApplyOrientation(theDecoder.Frames[0]);
        }

        /// <summary>
        /// Draws the image stretched into a size.Width by size.Height rectangle and rasterizes it
        /// at 96 DPI. The float size is truncated, so 99.7 by 50.2 gives a 99 by 50 bitmap.
        /// </summary>
        protected override ImageSource ResizeImage(ImageSource image,
            SizeF size)
        {
            var theDrawingVisual = new DrawingVisual();
            var theRectangle = new Rect(0, 0, size.Width, size.Height);
            using (var theDC = theDrawingVisual.RenderOpen())
            {
                theDC.DrawImage(image, theRectangle);
            }

            var theResult = new RenderTargetBitmap((int)size.Width,
                (int)size.Height,
                96, 96, PixelFormats.Default);
            theResult.Render(theDrawingVisual);
            theResult.Freeze();
            return theResult;
        }

        /// <summary>
        /// Fills the image's bounds with the background color first and then draws the image over
        /// it, so transparent areas take on that color. Bounds use Width and Height in
        /// device-independent units, truncated to integers.
        /// </summary>
        protected override ImageSource FlattenImage(ImageSource image,
            ColorValue background)
        {
            var theDrawingVisual = new DrawingVisual();
            using (var theDC = theDrawingVisual.RenderOpen())
            {
                var theRectangle = new Rect(0, 0, (int)image.Width,
                    (int)image.Height);
                Brush theBackground = new SolidColorBrush(Color.FromArgb(background.A,
                    background.R,
                    background.G,
                    background.B));

                theDC.DrawRectangle(theBackground, null, theRectangle);
                theDC.DrawImage(image, theRectangle);
            }

            var theResult = new RenderTargetBitmap((int)image.Width,
                (int)image.Height,
                96, 96, PixelFormats.Default);
            theResult.Render(theDrawingVisual);
            theResult.Freeze();
            return theResult;
        }

        /// <summary>
        /// Fetches the referenced image through the base class and forwards it to the ImageSource
        /// overload.
        /// </summary>
        public override ColorValue GetAverageColor(ImageReference imageReference)
        {
            return GetAverageColor(base.GetImage(imageReference));
        }

        /// <summary>
        /// Downsamples the image to 10 by 10 Pbgra32 pixels, then averages red, green and blue
        /// weighted by each pixel's alpha. For example, with one red-200 pixel at alpha 255 and one
        /// pixel at alpha 0, red is 200 × 255 / 255 = 200, and the transparent pixel adds nothing.
        /// A null image or a fully transparent one returns ColorValue.Empty.
        /// </summary>
        public override ColorValue GetAverageColor(ImageSource image)
        {
            if (image == null)
                return ColorValue.Empty;

            const int theDownSampleSize = 10;
            int theWidth = theDownSampleSize;
            int theHeight = theDownSampleSize;

            DrawingVisual theDrawingVisual = new DrawingVisual();
            using (DrawingContext theDC = theDrawingVisual.RenderOpen())
            {
                Rect theRectangle = new Rect(0, 0, theWidth, theHeight);
                theDC.DrawImage(image, theRectangle);
            }

            RenderTargetBitmap theRenderTargetBitmap = new RenderTargetBitmap(
                theWidth, theHeight, 96, 96, PixelFormats.Pbgra32);
            theRenderTargetBitmap.Render(theDrawingVisual);
            theRenderTargetBitmap.Freeze();

            long theRed = 0;
            long theGreen = 0;
            long theBlue = 0;
            long theAlpha = 0;

            int thePixelsCount = theWidth * theHeight;
            byte[] thePixels = new byte[thePixelsCount * 4];
            // Each row holds 10 pixels of 4 bytes in B, G, R, A order, so the stride is 40 bytes
            // and the buffer holds 400.
            const int theStride = theDownSampleSize * 4;
            theRenderTargetBitmap.CopyPixels(thePixels, theStride, 0);
            for (int i = 0; i < thePixelsCount; ++i)
            {
                int theAlpha_i = thePixels[i * 4 + 3];
                theBlue += thePixels[i * 4 + 0] * theAlpha_i;
                theGreen += thePixels[i * 4 + 1] * theAlpha_i;
                theRed += thePixels[i * 4 + 2] * theAlpha_i;
                theAlpha += theAlpha_i;
            }

            if (theAlpha == 0)
                return ColorValue.Empty;

            var theAverageColor = ColorValue.FromRgb((int)(theRed / theAlpha),
                (int)(theGreen / theAlpha),
                (int)(theBlue / theAlpha));

            return theAverageColor;
        }

        /// <summary>
        /// One logger is shared by all instances, and its name is built with Decode when the type
        /// is initialized.
        /// </summary>
        private static readonly ILogger Logger =
            LogManager.GetLogger(Decode("¡\u0094aI`xII\0bU-.>/,H,\u0004\u000B¬ÍâöéÌÂÔ\u0094\u0096¡¡²²\u0093\u0098»\u0094`oj[|JJU\\2", "fú\u0008\u008C\u00AD"));
    }
}
