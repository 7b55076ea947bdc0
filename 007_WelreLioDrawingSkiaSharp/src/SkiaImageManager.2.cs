using System;
using System.IO;
using CoreFx.System.Drawing;
using SkiaSharp;
using WelreLio.___xx_xxxxx__xx_xxxx_xx_;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio._x_x__xx__x_x_x__xxxx_xx;
using WelreLio._x_x__xx__x_x_x__xxxx_xx.__x_x____x__xx____x____;

namespace WelreLio.Drawing.SkiaSharp
{
    public sealed class SkiaImageManager : __x__xxx_x__xxxx_xxx__xx<SKBitmap>
    {
        //------------------------------------------------------------------------

        private ISkiaNativeImageLoader nativeImageLoader;
        public const int ______x_x__xx_____ = 64;

        //------------------------------------------------------------------------

        private static readonly SKColor transparent =
            new SKColor(0, 0, 0, 0);

        private SKPaint backgroundPaint = new SKPaint
        {
            IsAntialias = true
        };

        //------------------------------------------------------------------------

#pragma warning disable 0414

        private static readonly ILogger logger = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(DecodeString("LwCoFZ+\'~\u0013,\u0004\u001B\u001A\u0014" +
            "æ¦ÜýôÅøÚØ²·à\u0086·\u008A\u008B¢\u0090au~\\qBMTu^(,3>\u0010", "IEÏ¹/ïN\u009D"));

#pragma warning restore 0414

        //------------------------------------------------------------------------

        public SkiaImageManager(
            ISkiaNativeImageLoader nativeImageLoader)
        {
            this.nativeImageLoader = nativeImageLoader;
        }

        //------------------------------------------------------------------------

        public override ___x__xx_xxxx___x_xx___ ___x_xx___xxx___xxxxxx_(SKBitmap bitmap)
        {   
            if (bitmap == null)
                return ___x__xx_xxxx___x_xx___._x_xxxxx_xxx_x_x_x_x____;

            //------------------------------------------------------------------

            const int
                sampleWidth = 10,
                sampleHeight = 10;

            using (var sample =
                new SKBitmap(sampleWidth, sampleHeight, false))
            {
                using (var canvas =
                    new SKCanvas(sample))
                {   
                    //----------------------------------------------------------

                    canvas.DrawColor(transparent, SKBlendMode.Src);
                    canvas.DrawBitmap(
                        bitmap,
                        new SKRect(0F, 0F, bitmap.Width, bitmap.Height),
                        new SKRect(0F, 0F, sampleWidth, sampleHeight));

                    //----------------------------------------------------------

                    var totalAlpha = (long)0;
                    long green = totalAlpha, blue =
                        green, red = blue;

                    //----------------------------------------------------------

                    for (var x = 0; x < sampleWidth; x++)
                        for (var y = 0; y < sampleHeight; y++)
                        {
                            //--------------------------------------------------

                            var pixel
                                = sample.GetPixel(x, y);

                            var alpha = pixel.Alpha;

                            //--------------------------------------------------

                            red += pixel.Red * alpha;
                            green += pixel.Green * alpha;
                            blue += pixel.Blue * alpha;
                            totalAlpha += alpha;
                        }

                    //------------------------------------------------------

                    if (totalAlpha < 1)
                        totalAlpha = 1;

                    //------------------------------------------------------

                    return ___x__xx_xxxx___x_xx___.__x__x_x__x_______xx__x(
                        (int)(red / totalAlpha),    
                        (int)(green / totalAlpha),    
                        (int)(blue / totalAlpha));
                }
            }
        }

        public override ___x__xx_xxxx___x_xx___ ___x_xx___xxx___xxxxxx_(
            _______x__x__x_xxxxxxx_ image) =>
                ___x_xx___xxx___xxxxxx_(_xx___x_xx_x__xx_x___x(image));

        //------------------------------------------------------------------------

        protected override SKBitmap _xx_x_________x__xx_x(
            SKBitmap bitmap,
            ___x__xx_xxxx___x_xx___ backgroundColor)
        {   
            var result = new SKBitmap(bitmap.Width, 
                bitmap.Height, false);

            using (var canvas = new SKCanvas(result))
            {   
                //----------------------------------------------------------

                canvas.DrawColor(transparent, SKBlendMode.Src);

                backgroundPaint.Color = _xxx_x_xx__x____x___xx_x._x_xxx___x_xxx__(backgroundColor);
                canvas.DrawRoundRect(
                    new SKRect(0F, 0F, bitmap.Width, bitmap.Height),
                    new SKSize(bitmap.Width / 5, bitmap.Height / 5), 
                    backgroundPaint);

                canvas.DrawBitmap(bitmap, 0, 0);
            }
            
            //------------------------------------------------------------------

            return result;
        }

        //------------------------------------------------------------------------

        protected override
            ______xxxx_x___xxxx_xx<SKBitmap> _x_x_x_xx__xx_xx_____x(
                string path)
        {   
            var
                bitmap =

                nativeImageLoader._x__xx__xxx__x_x__xx__xx(path);

            //------------------------------------------------------------------

            if (bitmap != null)
            {
                float
                    largestSide = Math.Max(bitmap.Width, bitmap.Height),

                scale = 1F;

                //----------------------------------------------------------

                if (largestSide > ______x_x__xx_____)
                    scale = ______x_x__xx_____ / largestSide;

                //----------------------------------------------------------

                return new ______xxxx_x___xxxx_xx<SKBitmap>
                {
                    _xx__xxx__x__xx__xx_____ = true,
                    __xx__xxx____x__x_xxxxxx = bitmap,
                    ___xx_x_xxxxx__x__xx_xx = new _x_x___xxxxx__x___xxxx(
                        bitmap.Width * scale,
                        bitmap.Height * scale),

                    ___xxxxxxx_xx_xx_xx_ = bitmap.BytesPerPixel * 8
                };
            }

            //------------------------------------------------------------------

            else
                return new ______xxxx_x___xxxx_xx<SKBitmap>
                {
                    _xx__xxx__x__xx__xx_____ = false
                };
        }

        //------------------------------------------------------------------------

        private static string DecodeString(
            string encoded,  string key)
        {
            var seed =

                (char)(key[0] + key[1]
                    + key[2] + key[3]);

            //----------------------------------------------------------------

            var chars = encoded.ToCharArray();

            //----------------------------------------------------------------

            for (var i = 0;
                i < chars.Length; i++)

                chars[i] =

                    (char)(chars[i] ^
                        ((seed + i * 7) % 255));

            //----------------------------------------------------------------

            return new string(chars);
        }

        protected override ______xxxx_x___xxxx_xx<SKBitmap> __xx____x_____xxx_x_x__(
            string path)
        {
            if (!File.Exists(path))
                return _x_x_x_xx__xx_xx_____x(path);

            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                return _xxxxxxxx__x_x__x__xx_x(stream);
        }

        protected override ______xxxx_x___xxxx_xx<SKBitmap> _xxxxxxxx__x_x__x__xx_x(
            Stream stream)
        {
            var bitmap = ___x_xxxx__xx___x_xxx__.
                __xx__xxxx_xxxx__xxxx__(stream);

            //----------------------------------------------------------------

            var result =
                    new ______xxxx_x___xxxx_xx<SKBitmap>();

            //----------------------------------------------------------------

            if (bitmap == null)
                result._xx__xxx__x__xx__xx_____ = false;

            #region 

            else
            {
                result._xx__xxx__x__xx__xx_____ = true;

                result.__xx__xxx____x__x_xxxxxx = bitmap;

                result.___xx_x_xxxxx__x__xx_xx =
                    
                    new _x_x___xxxxx__x___xxxx(bitmap.Width,
                        
                        bitmap.Height);
            
                result.___xxxxxxx_xx_xx_xx_ =

                    bitmap.BytesPerPixel * 8;
            }   
            #endregion

            //----------------------------------------------------------------

            return result;
        }

        protected override SKBitmap _x__xxxxx__x_x_x____x_x(
            SKBitmap bitmap,
            _x_x___xxxxx__x___xxxx size)
        {
            var resized = new SKBitmap(
                (int)size.___x_x_xxxxx__x_x_______, 
                (int)size._xxxx__xxx___xx__x__xxxx);
                
            //------------------------------------------------------------------

            bitmap.ScalePixels(resized, SKFilterQuality.Medium);

            //------------------------------------------------------------------

            return resized;
        }

        //------------------------------------------------------------------------
    }
}
