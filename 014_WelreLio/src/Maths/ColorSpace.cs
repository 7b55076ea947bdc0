/*
 * Converts colors between HSL, RGB bytes, XYZ and Lab. RGB and XYZ are linked by two fixed 3x3
 * matrices applied to channel values scaled to 0..1. Lab adds a white point on top of XYZ, so
 * RgbToLab and LabToRgb chain the two steps, and the D50/D65 wrappers only pick the white point.
 * The white point arrays are shared static state, and the Lab conversions fill in their third
 * entry on first use. HSL goes one way only, to an ArgbColor.
 */
using System;
using WelreLio.Graphics;

namespace WelreLio.Maths
{
    public class ColorSpace
    {
        /// <summary>
        /// Hue, saturation and lightness are fractions of 1, and hue is shifted by a third for red
        /// and blue. Example: (0, 1, 0.5) gives temp2 = 1 and temp1 = 0. HueToRgb then returns 1
        /// for red (hue 1/3), 0 for green (hue 0) and 0 for blue (hue -1/3 wrapped to 2/3), so the
        /// result is 255, 0, 0.
        /// </summary>
        public static ArgbColor FromHsl(double hue, double saturation, double lightness)
        {
            byte R, G, B;

            // Zero saturation is a gray, with every channel set to lightness scaled to 0..255.
            if (saturation == 0.0f)
            {
                R = (byte)System.Math.Round(lightness * 255.0f);
                G = (byte)System.Math.Round(lightness * 255.0f);
                B = (byte)System.Math.Round(lightness * 255.0f);
            }
            else
            {
                double h = hue;
                double S = saturation;
                double L = lightness;

                double temp2;
                // temp2 is the top of the channel range and temp1, mirrored about L, is the
                // bottom; every channel ends between them.
                if (L < 0.5) temp2 = L * (1.0 + S);
                else temp2 = (L + S) - (L * S);

                double temp1 = 2.0 * L - temp2;

                double r = h + 1.0 / 3.0;
                double g = h;
                double b = h - 1.0 / 3.0;

                r = HueToRgb(r, temp1, temp2);
                g = HueToRgb(g, temp1, temp2);
                b = HueToRgb(b, temp1, temp2);

                R = (byte)(System.Math.Round(r * 255.0f));
                G = (byte)(System.Math.Round(g * 255.0f));
                B = (byte)(System.Math.Round(b * 255.0f));
            }

            return ArgbColor.FromArgb(R, G, B);
        }

        /// <summary>
        /// Maps a shifted hue to a channel value along a piecewise line: it rises from temp1 to
        /// temp2 over the first sixth, stays at temp2 up to one half, falls back to temp1 by two
        /// thirds, then stays at temp1.
        /// </summary>
        private static double HueToRgb(double hue, double temp1, double temp2)
        {
            // Wraps a hue pushed out of 0..1 by the third-turn offsets back by one turn.
            if (hue < 0.0f) hue += 1.0f;
            if (hue > 1.0f) hue -= 1.0f;

            if ((6.0f * hue) < 1.0f) return (temp1 + (temp2 - temp1) * 6.0f * hue);
            if ((2.0f * hue) < 1.0f) return (temp2);
            if ((3.0f * hue) < 2.0f) return (temp1 + ((temp2 - temp1) * (2.0 / 3.0 - hue) * 6.0f));

            return temp1;
        }

        /// <summary>
        /// Each row gives one of x, y, z as a weighted sum of r, g, b; XyzToRgbMatrix is used for
        /// the way back.
        /// </summary>
        private static double[,] RgbToXyzMatrix = new double[,]{
        {0.4900, 0.3100, 0.2000}, { 0.1769700, 0.8124000, 0.0106300 }, { 0.0000000, 0.0100000, 0.9900000 }
    };
        private static double[,] XyzToRgbMatrix = new double[,] { { 2.36461384653837, -0.896540570739668, -0.468073275798697 }, { -0.515166208447888, 1.42640810385639, 0.0887581045914992 }, { 0.00520369907523119, -0.014408162665216, 1.00920446358998 } };

        /// <summary>
        /// Each holds two coordinates and a zero third entry that XyzToLab and LabToXyz replace
        /// with 1 minus the other two.
        /// </summary>
        public static double[] WhitePointE = { 0.3333333333, 0.3333333333, 0.0 };
        public static double[] WhitePointD50 = { 0.34567, 0.35850, 0.0 };
        public static double[] WhitePointD65 = { 0.31271, 0.32902, 0.0 };
        public static double[] WhitePointD75 = { 0.29902, 0.31485, 0.0 };
        public static double[] WhitePointA = { 0.44757, 0.40745, 0 };
        public static double[] WhitePointD93 = { 0.28480, 0.29320, 0 };

        private static double LabDelta = 6.0 / 29.0;
        /// <summary>
        /// Cube root above 0.008856, otherwise the linear segment 7.787·v + 16/116, so tiny ratios
        /// stay near 16/116.
        /// </summary>
        private static double LabF(double value)
        {
            double result = 0.0;
            if (value > 0.008856) result = System.Math.Pow(value, 1.0 / 3.0);
            else result = 7.787 * value + 16.0 / 116.0;
            return result;
        }

        public static void RgbToXyz(int red, int green, int blue, out double x, out double y, out double z)
        {
            // Channels are clamped to 0..255 before scaling to 0..1, and the matrix is applied to
            // these values with no other curve.
            if (red > 255) red = 255;
            if (green > 255) green = 255;
            if (blue > 255) blue = 255;

            if (red < 0) red = 0;
            if (green < 0) green = 0;
            if (blue < 0) blue = 0;

            double r = red / 255.0;
            double g = green / 255.0;
            double b = blue / 255.0;

            x = RgbToXyzMatrix[0, 0] * r + RgbToXyzMatrix[0, 1] * g + RgbToXyzMatrix[0, 2] * b;
            y = RgbToXyzMatrix[1, 0] * r + RgbToXyzMatrix[1, 1] * g + RgbToXyzMatrix[1, 2] * b;
            z = RgbToXyzMatrix[2, 0] * r + RgbToXyzMatrix[2, 1] * g + RgbToXyzMatrix[2, 2] * b;
        }

        public static void XyzToRgb(double x, double y, double z, out byte red, out byte green, out byte blue)
        {
            // Each channel is scaled to 0..255, clamped, then truncated by the byte cast, so 254.9
            // becomes 254.
            double r = 255.0 * (XyzToRgbMatrix[0, 0] * x + XyzToRgbMatrix[0, 1] * y + XyzToRgbMatrix[0, 2] * z);
            double g = 255.0 * (XyzToRgbMatrix[1, 0] * x + XyzToRgbMatrix[1, 1] * y + XyzToRgbMatrix[1, 2] * z);
            double b = 255.0 * (XyzToRgbMatrix[2, 0] * x + XyzToRgbMatrix[2, 1] * y + XyzToRgbMatrix[2, 2] * z);

            if (r < 0.0f) r = 0;
            if (g < 0.0f) g = 0;
            if (b < 0.0f) b = 0;

            if (r > 255.0f) r = 255;
            if (g > 255.0f) g = 255;
            if (b > 255.0f) b = 255;

            red = (byte)r;
            green = (byte)g;
            blue = (byte)b;
        }

        public static void XyzToLab(double x, double y, double z, double[] whitePoint, out double l, out double a, out double b)
        {
            double whiteX = whitePoint[0];
            double whiteY = whitePoint[1];
            double whiteZ = whitePoint[2];
            // A zero third entry is computed and written back into the caller's array, so a shared
            // static white point keeps it for later calls. The white is then scaled so its Y is 1.
            // For D65, z = 1 - 0.31271 - 0.32902 = 0.35827, giving whiteX ≈ 0.9504 and whiteZ ≈
            // 1.0889.
            if (whiteZ == 0.0f)
            {
                whitePoint[2] = 1.0f - whitePoint[0] - whitePoint[1];
                whiteZ = whitePoint[2];
            }
            whiteX = whitePoint[0] / whitePoint[1];
            whiteZ = whitePoint[2] / whitePoint[1];
            whiteY = 1.0;

            l = 116.0 * LabF(y / whiteY) - 16.0;
            a = 500.0 * (LabF(x / whiteX) - LabF(y / whiteY));
            b = 200.0 * (LabF(y / whiteY) -
                LabF(z / whiteZ));
        }
        public static void LabToXyz(double l, double a, double b, double[] whitePoint, out double x, out double y, out double z)
        {
            double whiteX = whitePoint[0];
            double whiteY = whitePoint[1];
            double whiteZ = whitePoint[2];
            // Uses the same white point completion and scaling as XyzToLab, so both directions
            // work against the same white.
            if (whiteZ == 0.0f)
            {
                whitePoint[2] = 1.0f - whitePoint[0] - whitePoint[1];
                whiteZ = whitePoint[2];
            }
            whiteX = whitePoint[0] / whitePoint[1];
            whiteZ = whitePoint[2] / whitePoint[1];
            whiteY = 1.0;

            // Recovers the f value for each axis, then undoes LabF: cubing above 6/29, otherwise
            // the linear segment with slope 3·(6/29)². Each result passes through float, so it
            // carries only single precision.
            double fy = (l + 16.0) / 116.0;
            double fx = fy + a / 500.0;
            double fz = fy - b / 200.0;

            double delta = LabDelta;
            if (fy > delta)
            {
                y = (float)(whiteY * System.Math.Pow(fy, 3));
            }
            else
            {
                y = (float)((fy - 16.0 / 116.0) * 3 * delta * delta * whiteY);
            }

            if (fx > delta)
            {
                x = (float)(whiteX * System.Math.Pow(fx, 3));
            }
            else
            {
                x = (float)((fx - 16.0 / 116.0) * 3 * delta * delta * whiteX);
            }

            if (fz > delta)
            {
                z = (float)(whiteZ * System.Math.Pow(fz, 3));
            }
            else
            {
                z = (float)((fz - 16.0 / 116.0) * 3 * delta * delta * whiteZ);
            }
        }

        public static void RgbToLab(byte red, byte green, byte blue, double[] whitePoint, out double l, out double a, out double b)
        {
            double x, y, z;

            // Bytes widen to int, so the clamping in RgbToXyz never changes them.
            RgbToXyz(red, green, blue, out x, out y, out z);
            XyzToLab(x, y, z, whitePoint, out l, out a, out b);
        }
        public static void LabToRgb(double l, double a, double b, double[] whitePoint, out byte red, out byte green, out byte blue)
        {
            double x, y, z;

            LabToXyz(l, a, b, whitePoint, out x, out y, out z);
            XyzToRgb(x, y, z, out red, out green, out blue);
        }

        public static void RgbToLabD50(byte red, byte green, byte blue, out double l, out double a, out double b)
        {
            RgbToLab(red, green, blue, WhitePointD50, out l, out a, out b);
        }

        public static void LabD50ToRgb(double l, double a, double b, out byte red, out byte green, out byte blue)
        {
            LabToRgb(l, a, b, WhitePointD50, out red, out green, out blue);
        }

        public static void RgbToLabD65(byte red, byte green, byte blue, out double l, out double a, out double b)
        {
            RgbToLab(red, green, blue, WhitePointD65, out l, out a, out b);
        }

        public static void LabD65ToRgb(double l, double a, double b, out byte red, out byte green, out byte blue)
        {
            LabToRgb(l, a, b, WhitePointD65, out red, out green, out blue);
        }

        public static ArgbColor LabToRgb(double l, double a, double b)
        {
            byte red, green, blue;
            // Defaults to the D50 white point and sets alpha to 255.
            LabToRgb(l, a, b, WhitePointD50, out red, out green, out blue);
            return ArgbColor.FromArgb(255, red, green, blue);
        }
    }
}
