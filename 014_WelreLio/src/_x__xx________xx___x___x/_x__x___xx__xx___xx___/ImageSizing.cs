using CoreFx.System.Drawing;
using System;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
// join: the scale mode, alignment and centre helper of its built twin WelreLio.Graphics.Layout.SizeCalculator (the same members)
using _x__x__x_xx__x__x_xxxx__ = WelreLio.Core.Maths.ZoomMode;
using ___x_x_x___x___xxx_xx = WelreLio.Data.Definitions.Alignment;
using __x_xx_x_x_xxxx__xx____x = WelreLio.Core.Maths.GeometryHelper;

namespace WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___
{
    public static class ImageSizing
    {
        public static SizeF FitSize(SizeF size, SizeF bounds, _x__x__x_xx__x__x_xxxx__ mode, bool force = false)
        {
            if (size.Width <= bounds.Width && size.Height <= bounds.Height && !force)
            {
                return size;
            }

            float width;
            float height;
            if (mode == _x__x__x_xx__x__x_xxxx__.Fill)
            {
                if (size.Width / size.Height > bounds.Width / bounds.Height)
                {
                    height = bounds.Height;
                    width = height * size.Width / size.Height;
                }
                else
                {
                    width = bounds.Width;
                    height = width * size.Height / size.Width;
                }
            }
            else if (mode == _x__x__x_xx__x__x_xxxx__.Fit)
            {
                if (size.Width / size.Height < bounds.Width / bounds.Height)
                {
                    height = bounds.Height;
                    width = height * size.Width / size.Height;
                }
                else
                {
                    width = bounds.Width;
                    height = width * size.Height / size.Width;
                }
            }
            else
            {
                throw new Exception(Decode("Xz~ZYUTJ (s\u0013\u000C\t\u0008\u0013.çêþüóÓ×ÙÙãè", "*'ÚàB\u008E?\u0010") + mode.ToString() + Decode("u", ""));
            }

            return new SizeF((int)Math.Round(width, MidpointRounding.AwayFromZero), (int)Math.Round(height, MidpointRounding.AwayFromZero));
        }

        public static RectangleF AlignRectangle(RectangleF bounds, SizeF size, _x__x__x_xx__x__x_xxxx__ mode, bool force, ___x_x_x___x___xxx_xx alignment)
        {
            var fitted = FitSize(size, bounds.Size, mode, force);

            PointF center = __x_xx_x_x_xxxx__xx____x.GetCenter(bounds);
            float x = 0f;
            switch (alignment)
            {
                case ___x_x_x___x___xxx_xx.TopLeft:
                case ___x_x_x___x___xxx_xx.MiddleLeft:
                case ___x_x_x___x___xxx_xx.BottomLeft:
                    x = bounds.X;
                    break;

                case ___x_x_x___x___xxx_xx.MiddleCenter:
                case ___x_x_x___x___xxx_xx.TopCenter:
                case ___x_x_x___x___xxx_xx.BottomCenter:
                    x = center.X - fitted.Width / 2;
                    break;

                case ___x_x_x___x___xxx_xx.TopRight:
                case ___x_x_x___x___xxx_xx.MiddleRight:
                case ___x_x_x___x___xxx_xx.BottomRight:
                    x = bounds.Right - fitted.Width;
                    break;
            }

            float y = 0f;
            switch (alignment)
            {
                case ___x_x_x___x___xxx_xx.TopLeft:
                case ___x_x_x___x___xxx_xx.TopCenter:
                case ___x_x_x___x___xxx_xx.TopRight:
                    y = bounds.Y;
                    break;

                case ___x_x_x___x___xxx_xx.MiddleCenter:
                case ___x_x_x___x___xxx_xx.MiddleLeft:
                case ___x_x_x___x___xxx_xx.MiddleRight:
                    y = center.Y - fitted.Height / 2;
                    break;

                case ___x_x_x___x___xxx_xx.BottomLeft:
                case ___x_x_x___x___xxx_xx.BottomCenter:
                case ___x_x_x___x___xxx_xx.BottomRight:
                    y = bounds.Bottom - fitted.Height;
                    break;
            }

            return new RectangleF(x, y, fitted.Width, fitted.Height);
        }

        public static SizeF LimitArea(SizeF size, int maxArea)
        {
            if (size.Width * size.Height > maxArea)
            {
                // conver to w = a * h; 
                var aspect = size.Width / size.Height;
                // a*h*h = k
                var height = (int)Math.Round(Math.Sqrt(maxArea / aspect), 0, MidpointRounding.AwayFromZero);
                return new SizeF((int)Math.Round((height * aspect), 0, MidpointRounding.AwayFromZero), height);
            }
            return size;
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new String(chars);
        }
    }
}
