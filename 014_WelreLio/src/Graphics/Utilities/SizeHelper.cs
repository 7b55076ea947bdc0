using System;
using CoreFx.System.Drawing;

namespace WelreLio.Graphics.Utilities {
    public static class SizeHelper {
        public static SizeF ScaleToFit(SizeF size, SizeF bounds, ScaleMode mode, bool alwaysScale = false) {
            if (size.Width <= bounds.Width && size.Height <= bounds.Height && !alwaysScale) {
                return size;
            }
            float height, width;
            if (mode == ScaleMode.Fill) {
                if (size.Width / size.Height > bounds.Width / bounds.Height) {
                    height = bounds.Height;
                    width = height * size.Width / size.Height;
                } else {
                    width = bounds.Width;
                    height = width * size.Height / size.Width;
                }
            } else if (mode == ScaleMode.Fit) {
                if (size.Width / size.Height < bounds.Width / bounds.Height) {
                    height = bounds.Height;
                    width = height * size.Width / size.Height;
                } else {
                    width = bounds.Width;
                    height = width * size.Height / size.Width;
                }
            } else {
                throw new Exception(Decode("âÐ\u00A0´£¿\u0082\u009C\u008A\u0092ÝLar}D{LWQ!\u0018& \u000C\u0002NW", "") + mode.ToString() + Decode("1", "8Þ¸C\u008DPýf"));
            }
            return new SizeF((float)(int)Math.Round((double)width, MidpointRounding.AwayFromZero), (float)(int)Math.Round((double)height, MidpointRounding.AwayFromZero));
        }

        public static RectangleF AlignInBounds(RectangleF bounds, SizeF size, ScaleMode mode, bool alwaysScale, WelreLio.Model.Enums.ImageAlignment alignment) {
            SizeF scaled = ScaleToFit(size, bounds.Size, mode, alwaysScale);
            PointF center = GeometryHelper.GetCenter(bounds);
            float x = 0f;
            switch (alignment) {
            case WelreLio.Model.Enums.ImageAlignment.TopLeft:
            case WelreLio.Model.Enums.ImageAlignment.MiddleLeft:
            case WelreLio.Model.Enums.ImageAlignment.BottomLeft:
                x = bounds.X;
                break;
            case WelreLio.Model.Enums.ImageAlignment.MiddleCenter:
            case WelreLio.Model.Enums.ImageAlignment.TopCenter:
            case WelreLio.Model.Enums.ImageAlignment.BottomCenter:
                x = center.X - scaled.Width / 2f;
                break;
            case WelreLio.Model.Enums.ImageAlignment.TopRight:
            case WelreLio.Model.Enums.ImageAlignment.MiddleRight:
            case WelreLio.Model.Enums.ImageAlignment.BottomRight:
                x = bounds.Right - scaled.Width;
                break;
            }
            float y = 0f;
            switch (alignment) {
            case WelreLio.Model.Enums.ImageAlignment.TopLeft:
            case WelreLio.Model.Enums.ImageAlignment.TopCenter:
            case WelreLio.Model.Enums.ImageAlignment.TopRight:
                y = bounds.Y;
                break;
            case WelreLio.Model.Enums.ImageAlignment.MiddleCenter:
            case WelreLio.Model.Enums.ImageAlignment.MiddleLeft:
            case WelreLio.Model.Enums.ImageAlignment.MiddleRight:
                y = center.Y - scaled.Height / 2f;
                break;
            case WelreLio.Model.Enums.ImageAlignment.BottomLeft:
            case WelreLio.Model.Enums.ImageAlignment.BottomCenter:
            case WelreLio.Model.Enums.ImageAlignment.BottomRight:
                y = bounds.Bottom - scaled.Height;
                break;
            }
            return new RectangleF(x, y, scaled.Width, scaled.Height);
        }

        public static SizeF LimitArea(SizeF size, int maxArea) {
            if (size.Width * size.Height > maxArea) {
                float aspect = size.Width / size.Height;
                int height = (int)Math.Round(Math.Sqrt((double)(maxArea / aspect)), 0, MidpointRounding.AwayFromZero);
                return new SizeF((float)(int)Math.Round((double)(height * aspect), 0, MidpointRounding.AwayFromZero), (float)height);
            }
            return size;
        }
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
