using CoreFx.System.Drawing;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using WelreLio.__xx____x____xxxx_____xx;
using WelreLio.__xx____x____xxxx_____xx._xxxx_x__x__x__x_x__xx;
using SkiaSharp;

namespace WelreLio.Drawing.SkiaSharp
{
    public sealed class SkiaImageManager : _xx_x_x_x_xx_x___x_xx___<SKBitmap>
    {

        public const int __x__xx__x__x__xx_x_x = 64;
        private ISkiaNativeImageLoader _nativeImageLoader;

        SKPaint _roundRectPaint = new SKPaint() { IsAntialias = true };

        public SkiaImageManager(ISkiaNativeImageLoader nativeImageLoader)
        {
            _nativeImageLoader = nativeImageLoader;
        }

        public override __x_x__x_x_xx__xx_xxx_x_ ___x___xx_x_xx___xxxxxx_(SKBitmap bitmap)
        {
            if (bitmap == null)
            {
                return __x_x__x_x_xx__xx_xxx_x_.__xx_xx___x_xx______x_x_; // invalid color
            }

            const int sampleWidth = 10;
            const int sampleHeight = 10;

            // shrink image
            using (var sample = new SKBitmap(sampleWidth, sampleHeight, false))
            {
                using (var canvas = new SKCanvas(sample))
                {
                    canvas.DrawColor(TransparentColor);
                    canvas.DrawBitmap(bitmap, new SKRect(0, 0, bitmap.Width, bitmap.Height), new SKRect(0, 0, sampleWidth, sampleHeight));
                    long redSum, greenSum, blueSum, alphaSum = 0;
                    redSum = greenSum = blueSum = alphaSum;
                    for (int x = 0; x < sampleWidth; x++)
                    {
                        for (int y = 0; y < sampleHeight; y++)
                        {
                            SKColor pixel = sample.GetPixel(x, y);

                            int alpha = pixel.Alpha;
                            redSum += pixel.Red * alpha;
                            greenSum += pixel.Green * alpha;
                            blueSum += pixel.Blue * alpha;

                            alphaSum += alpha;
                        }
                    }

                    if (alphaSum < 1)
                    {
                        alphaSum = 1;
                    }

                    return __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(
                        (int)(redSum / alphaSum),
                        (int)(greenSum / alphaSum),
                        (int)(blueSum / alphaSum));
                }
            }
        }

        public override __x_x__x_x_xx__xx_xxx_x_ ___x___xx_x_xx___xxxxxx_(_______x_xx_x_x__xxxx image)
        {
            return ___x___xx_x_xx___xxxxxx_(_x_xxxxx____x_____(image));
        }

        protected override SKBitmap _x_x__xx___xx___x__xx_(SKBitmap bitmap, __x_x__x_x_xx__xx_xxx_x_ backgroundColor)
        {
            var result = new SKBitmap(bitmap.Width, bitmap.Height, false);
            using (var canvas = new SKCanvas(result))
            {
                canvas.DrawColor(TransparentColor);
                _roundRectPaint.Color = _xxxx___x_xxx_xx___xxxx.__xxx_xx____xxx__xx__x__(backgroundColor);
                canvas.DrawRoundRect(new SKRect(0, 0, bitmap.Width, bitmap.Height), new SKSize(bitmap.Width / 5, bitmap.Height / 5), _roundRectPaint);
                canvas.DrawBitmap(bitmap, 0, 0);
            }

            return result;
        }

        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[]
            chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        protected override __xxxx_x_x_x_xx__<SKBitmap> _xx_x_xxx_x_x_xx_x_x_x_(string name)
        {
            var bitmap = _nativeImageLoader._xxx_x_xx______xxxxx_x(name);
            if (bitmap != null)
            {
                // here we're trying to find the scale factor, which keeps the longest edge at most 64

                float longestEdge = System.Math.Max(bitmap.Width, bitmap.Height);
                float scale = 1; // iden
                if (longestEdge > __x__xx__x__x__xx_x_x)
                {
                    scale = (__x__xx__x__x__xx_x_x / longestEdge);
                }

                return new __xxxx_x_x_x_xx__<SKBitmap>
                {
                    __xxx_xxxxx_xxx_xxx___xx = true,
                    _______xx__x______xxxxx_ = bitmap,
                    _x__x__x_x_x_xxxx_xx_xx_ = new _xxx______xx__x_xxx__xx(bitmap.Width * scale, bitmap.Height * scale), // shrink the bitmap
                    _x_xxx_xxxxxxx__x_xx__ = bitmap.BytesPerPixel * 8
                };
            }
            return new __xxxx_x_x_x_xx__<SKBitmap> { __xxx_xxxxx_xxx_xxx___xx = false };
        }

        private static readonly ILogger Logger = _x__xx_xx_x_xx___x_x_x_.GetLogger(DecodeString("[~xfYSP.i\n'=\u0014\u0003\u001F\u001FQÕæýúñÁÑÅÎë\u009F¸³\u0080»\u0087\u0097\u008FuE~{FMbWS%,7+", ""));

        private static readonly SKColor TransparentColor = new SKColor(0, 0, 0, 0);

        protected override __xxxx_x_x_x_xx__<SKBitmap> __xxx_xxxxx_x_xxxx_x___(string path)
        {
            if (!System.IO.File.Exists(path))
            {
                return _xx_x_xxx_x_x_xx_x_x_x_(path);
            }

            using (System.IO.Stream stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                return _____x__xxx_x_x__xx____(stream);
            }
        }

        protected override __xxxx_x_x_x_xx__<SKBitmap> _____x__xxx_x_x__xx____(System.IO.Stream stream)
        {
            var bitmap = WelreLio._x_x__xx__x_x__xxx_xx_x._x___x_xxxxx___x_x_xx_x_._x_x__xx__xx_x____x____x(stream);
            var result = new __xxxx_x_x_x_xx__<SKBitmap>();

            if (bitmap == null)
            {
                result.__xxx_xxxxx_xxx_xxx___xx = false;
            }
            else
            {
                result.__xxx_xxxxx_xxx_xxx___xx = true;
                result._______xx__x______xxxxx_ = bitmap;
                result._x__x__x_x_x_xxxx_xx_xx_ = new _xxx______xx__x_xxx__xx(bitmap.Width, bitmap.Height);
                result._x_xxx_xxxxxxx__x_xx__ = bitmap.BytesPerPixel * 8;
            }

            return result;
        }

        protected override SKBitmap ___xxxx___xxx_x__xx_(SKBitmap bitmap, _xxx______xx__x_xxx__xx size)
        {
            var resized = new SKBitmap((int)size._xx_xx_xx_xxxxxx_x__x__x, (int)size._x___x_xx_x_xx____x__xx_, false);
            bitmap.ScalePixels(resized, SKFilterQuality.Medium);
            return resized;
        }
    }
}
