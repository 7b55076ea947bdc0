/*
 * Converts colours between HSL, RGB, XYZ and L*a*b* using fixed 3×3 matrices and named white
 * points. The RGB↔Lab pairs chain through XYZ: RgbToXyz feeds XyzToLab, and LabToXyz feeds
 * XyzToRgb. Each white point is a chromaticity pair with a zero third entry; the Lab steps fill in
 * that entry inside the caller's array on first use, so the public static arrays are shared,
 * mutable state across calls.
 */
namespace WelreLio.SpaceDataStructures
{
    public class ColorConversion
    {
        /// <summary>
        /// Hue, saturation and lightness are fractions; hue wraps by one unit. For example, hue 0,
        /// saturation 1, lightness 0.5 gives temp2 = 1 and temp1 = 0, so red (hue 1/3) hits the
        /// plateau at 255 while green and blue get 0. The three channels go to
        /// _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_.
        /// </summary>
        public static _xx__xxx__x___xx_xx___ HslToColor(double hue, double saturation, double lightness)
        {
            byte red = 0;
            byte green = 0;
            byte blue = 0;

            // With no saturation, every channel equals lightness scaled to 0–255, giving a grey.
            if (saturation == 0.0)
            {
                red = (byte)System.Math.Round(lightness * 255.0);
                green = (byte)System.Math.Round(lightness * 255.0);
                blue = (byte)System.Math.Round(lightness * 255.0);
            }
            else
            {
                double h = hue;
                double temp1;
                double temp2;

                if (lightness < 0.5)
                {
                    temp2 = lightness * (1.0 + saturation);
                }
                else
                {
                    temp2 = (lightness + saturation) - (lightness * saturation);
                }

                temp1 = 2.0 * lightness - temp2;

                // Red and blue are sampled a third of a turn either side of the green hue, and
                // HueToRgb wraps them back into range.
                double tempRed = h + (1.0 / 3.0);
                double tempGreen = h;
                double tempBlue = h - (1.0 / 3.0);

                tempRed = HueToRgb(tempRed, temp1, temp2);
                tempGreen = HueToRgb(tempGreen, temp1, temp2);
                double blueValue = HueToRgb(tempBlue, temp1, temp2);

                red = (byte)System.Math.Round(tempRed * 255.0);
                green = (byte)System.Math.Round(tempGreen * 255.0);
                blue = (byte)System.Math.Round(blueValue * 255.0);
            }

            return _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_((int)red, (int)green, (int)blue);
        }

        /// <summary>
        /// Maps a hue position to a channel level along a piecewise ramp: rising over the first
        /// sixth, flat at temp2 to one half, falling to two thirds, then flat at temp1. The input
        /// is wrapped at most once in each direction.
        /// </summary>
        private static double HueToRgb(double hue, double temp1, double temp2)
        {
            if (hue < 0)
                hue += 1.0;
            if (hue > 1)
                hue -= 1.0;

            if ((6.0 * hue) < 1)
                return (temp1 + (temp2 - temp1) * 6.0 * hue);
            if ((2.0 * hue) < 1)
                return (temp2);
            if ((3.0 * hue) < 2)
                return (temp1 + (temp2 - temp1) * ((2.0 / 3.0) - hue) * 6.0);

            return (temp1);
        }

        private static readonly double[,] RgbToXyzMatrix = {
            { 0.4900, 0.3100, 0.2000 },
            { 0.17697, 0.81240, 0.01063 },
            { 0, 0.0100, 0.9900 }, };

        private static readonly double[,] XyzToRgbMatrix = {
            { 2.3646138465383700, -0.8965405707396680, -0.4680732757986970 },
            { -0.5151662084478880, 1.4264081038563900, 0.0887581045914992 },
            { 0.00520369907523119, -0.0144081626652160, 1.0092044635899800 } };

        /// <summary>
        /// Cube root above the 0.008856 threshold and a linear segment below it. For value 1 the
        /// result is 1, so L* is 100; for value 0 it is 4/29, so L* is 0.
        /// </summary>
        private static double LabFunction(double value) // nonlinearity
        {
            double result = 0;

            if (value > 0.008856)
                result = System.Math.Pow(value, 1.0 / 3.0);
            else
                result = 7.787 * value + 4.0 / 29.0;

            return result;
        }

        private static readonly double Delta = 6.0 / 29.0;
        public static double[] EqualEnergyWhitePoint = { 0.3333333333, 0.3333333333, 0.0000000000 };
        public static double[] D50WhitePoint = { 0.34567, 0.35850, 0.00000 };
        public static double[] D65WhitePoint = { 0.31271, 0.32902, 0.00000 };
        public static double[] D75WhitePoint = { 0.29902, 0.31485, 0.00000 };
        public static double[] IlluminantAWhitePoint = { 0.44757, 0.40745, 0.00000 };
        public static double[] CoolWhitePoint = { 0.2848, 0.29320, 0.00000 };

        /// <summary>
        /// Inputs are clamped to 0–255, scaled to 0–1, then multiplied by RgbToXyzMatrix row by
        /// row.
        /// </summary>
        public static void RgbToXyz(int r, int g, int b, out double x, out double y, out double z)
        {
            if (r > 255) r = 255;
            if (g > 255) g = 255;
            if (b > 255) b = 255;

            if (r < 0) r = 0;
            if (g < 0) g = 0;
            if (b < 0) b = 0;

            double red = r / 255.0;
            double green = g / 255.0;
            double blue = b / 255.0;

            x = (RgbToXyzMatrix[0, 0] * red) + (RgbToXyzMatrix[0, 1] * green) + (RgbToXyzMatrix[0, 2] * blue);
            y = (RgbToXyzMatrix[1, 0] * red) + (RgbToXyzMatrix[1, 1] * green) + (RgbToXyzMatrix[1, 2] * blue);
            z = (RgbToXyzMatrix[2, 0] * red) + (RgbToXyzMatrix[2, 1] * green) + (RgbToXyzMatrix[2, 2] * blue);
        }

        /// <summary>
        /// Channels are clamped to 0–255 after the matrix product and then truncated by the byte
        /// cast, not rounded.
        /// </summary>
        public static void XyzToRgb(double x, double y, double z, out byte r, out byte g, out byte b)
        {
            double red = 255.0 * ((XyzToRgbMatrix[0, 0] * x) + (XyzToRgbMatrix[0, 1] * y) + (XyzToRgbMatrix[0, 2] * z));
            double green = 255.0 * ((XyzToRgbMatrix[1, 0] * x) + (XyzToRgbMatrix[1, 1] * y) + (XyzToRgbMatrix[1, 2] * z));
            double blue = 255.0 * ((XyzToRgbMatrix[2, 0] * x) + (XyzToRgbMatrix[2, 1] * y) + (XyzToRgbMatrix[2, 2] * z));

            red = System.Math.Max(0, red);
            green = System.Math.Max(0, green);
            blue = System.Math.Max(0, blue);

            red = System.Math.Min(255, red);
            green = System.Math.Min(255, green);
            blue = System.Math.Min(255, blue);

            r = (byte)red;
            g = (byte)green;
            b = (byte)blue;
        }

        public static void XyzToLab(double x, double y, double z, double[] whitePoint, out double lStar, out double aStar, out double bStar)
        {
            double whiteX = whitePoint[0];
            double whiteY = whitePoint[1];
            double whiteZ = whitePoint[2];

            // A zero third entry means it must be derived as 1 − x − y. It is written back into
            // the caller's array, so later calls with the same array skip this branch.
            if (whiteZ == 0)
            {
                whitePoint[2] = 1 - whitePoint[0] - whitePoint[1];
                whiteZ = whitePoint[2];
            }
            // Dividing by the y chromaticity normalises white to Y = 1. For D65: z = 0.35827,
            // whiteX ≈ 0.9504 and whiteZ ≈ 1.0889.
            whiteX = whitePoint[0] / whitePoint[1];
            whiteZ = whitePoint[2] / whitePoint[1];
            whiteY = 1.0;

            lStar = 116.0 * ColorConversion.LabFunction(y / whiteY) - 16.0;
            aStar = 500.0 * (ColorConversion.LabFunction(x / whiteX) - ColorConversion.LabFunction(y / whiteY));
            bStar = 200.0 * (ColorConversion.LabFunction(y / whiteY) - ColorConversion.LabFunction(z / whiteZ));
        }

        /// <summary>
        /// Inverts XyzToLab with the same white-point preparation. L* = 100 with a* = b* = 0 gives
        /// fx = fy = fz = 1, so the result is the white point itself. Each output is rounded
        /// through float.
        /// </summary>
        public static void LabToXyz(double lStar, double aStar, double bStar, double[] whitePoint, out double x, out double y, out double z)
        {
            double whiteX = whitePoint[0];
            double whiteY = whitePoint[1];
            double whiteZ = whitePoint[2];

            if (whiteZ == 0)
            {
                whitePoint[2] = 1 - whitePoint[0] - whitePoint[1];
                whiteZ = whitePoint[2];
            }
            whiteX = whitePoint[0] / whitePoint[1];
            whiteZ = whitePoint[2] / whitePoint[1];
            whiteY = 1.0;

            double fy = (lStar + 16.0) / 116.0;
            double fx = fy + aStar / 500.0;
            double fz = fy - bStar / 200.0;

            double delta = Delta;

            // Above 6/29 the cube undoes the cube root; below it the linear segment is reversed,
            // using 16/116 (= 4/29) as the offset.
            if (fy > delta)
                y = (float)(whiteY * System.Math.Pow(fy, 3));
            else
                y = (float)((fy - 16.0 / 116.0) * 3 * delta * delta * whiteY);

            if (fx > delta)
                x = (float)(whiteX * System.Math.Pow(fx, 3));
            else
                x = (float)((fx - 16.0 / 116.0) * 3 * delta * delta * whiteX);

            if (fz > delta)
                z = (float)(whiteZ * System.Math.Pow(fz, 3));
            else
                z = (float)((fz - 16.0 / 116.0) * 3 * delta * delta * whiteZ);
        }

        /// <summary>
        /// Output is relative to the given white point, whose array may gain its derived third
        /// entry.
        /// </summary>
        public static void RgbToLab(byte r, byte g, byte b, double[] whitePoint, out double lStar, out double aStar, out double bStar)
        {
            double x, y, z;

            ColorConversion.RgbToXyz(r, g, b, out x, out y, out z);

            ColorConversion.XyzToLab(x, y, z, whitePoint, out lStar, out aStar, out bStar);
        }

        public static void LabToRgb(double lStar, double aStar, double bStar, double[] whitePoint, out byte r, out byte g, out byte b)
        {
            double x, y, z;

            ColorConversion.LabToXyz(lStar, aStar, bStar, whitePoint, out x, out y, out z);

            ColorConversion.XyzToRgb(x, y, z, out r, out g, out b);
        }

        public static void RgbToLabD50(byte r, byte g, byte b, out double lStar, out double aStar, out double bStar)
        {
            ColorConversion.RgbToLab(r, g, b, ColorConversion.D50WhitePoint, out lStar, out aStar, out bStar);
        }

        public static void LabToRgbD50(double lStar, double aStar, double bStar, out byte r, out byte g, out byte b)
        {
            ColorConversion.LabToRgb(lStar, aStar, bStar, ColorConversion.D50WhitePoint, out r, out g, out b);
        }

        public static void RgbToLabD65(byte r, byte g, byte b, out double lStar, out double aStar, out double bStar)
        {
            ColorConversion.RgbToLab(r, g, b, ColorConversion.D65WhitePoint, out lStar, out aStar, out bStar);
        }

        public static void LabToRgbD65(double lStar, double aStar, double bStar, out byte r, out byte g, out byte b)
        {
            ColorConversion.LabToRgb(lStar, aStar, bStar, ColorConversion.D65WhitePoint, out r, out g, out b);
        }

        /// <summary>
        /// Uses the D50 white point and passes 255 ahead of the three channels to
        /// _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_.
        /// </summary>
        public static _xx__xxx__x___xx_xx___ LabToRgb(double lStar, double aStar, double bStar)
        {
            byte r = 0;
            byte g = 0;
            byte b = 0;

            ColorConversion.LabToRgb(lStar, aStar, bStar, ColorConversion.D50WhitePoint, out r, out g, out b);

            return _xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(255, (int)r, (int)g, (int)b);
        }
    }
}
