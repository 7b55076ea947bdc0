// Stand-in for the Xwt UI toolkit (headless): RGBA colour with HSL views, parsing and blending, computed for real.
using System;
using System.Globalization;

namespace Xwt.Drawing
{
	public struct Color : IEquatable<Color>
	{
		double r, g, b, a;

		public Color (double red, double green, double blue) : this (red, green, blue, 1)
		{
		}

		public Color (double red, double green, double blue, double alpha)
		{
			r = Clamp (red);
			g = Clamp (green);
			b = Clamp (blue);
			a = Clamp (alpha);
		}

		static double Clamp (double v) => v < 0 ? 0 : v > 1 ? 1 : v;

		public double Red { get => r; set => r = Clamp (value); }
		public double Green { get => g; set => g = Clamp (value); }
		public double Blue { get => b; set => b = Clamp (value); }
		public double Alpha { get => a; set => a = Clamp (value); }

		public static readonly Color Empty = new Color ();

		public double Hue {
			get { ToHsl (out double h, out _, out _); return h; }
			set { ToHsl (out _, out double s, out double l); this = FromHsl (value, s, l, a); }
		}

		public double Light {
			get { ToHsl (out _, out _, out double l); return l; }
			set { ToHsl (out double h, out double s, out _); this = FromHsl (h, s, value, a); }
		}

		/// <summary>Perceived brightness (0..1).</summary>
		public double Brightness => Math.Sqrt (r * r * .241 + g * g * .691 + b * b * .068);

		void ToHsl (out double h, out double s, out double l)
		{
			double max = Math.Max (r, Math.Max (g, b)), min = Math.Min (r, Math.Min (g, b));
			l = (max + min) / 2;
			if (max == min) {
				h = s = 0;
				return;
			}
			double d = max - min;
			s = l > 0.5 ? d / (2 - max - min) : d / (max + min);
			if (max == r)
				h = (g - b) / d + (g < b ? 6 : 0);
			else if (max == g)
				h = (b - r) / d + 2;
			else
				h = (r - g) / d + 4;
			h /= 6;
		}

		public static Color FromHsl (double h, double s, double l) => FromHsl (h, s, l, 1);

		public static Color FromHsl (double h, double s, double l, double alpha)
		{
			if (s == 0)
				return new Color (l, l, l, alpha);
			double q = l < 0.5 ? l * (1 + s) : l + s - l * s;
			double p = 2 * l - q;
			return new Color (HueToRgb (p, q, h + 1.0 / 3), HueToRgb (p, q, h), HueToRgb (p, q, h - 1.0 / 3), alpha);
		}

		static double HueToRgb (double p, double q, double t)
		{
			if (t < 0) t += 1;
			if (t > 1) t -= 1;
			if (t < 1.0 / 6) return p + (q - p) * 6 * t;
			if (t < 1.0 / 2) return q;
			if (t < 2.0 / 3) return p + (q - p) * (2.0 / 3 - t) * 6;
			return p;
		}

		public static Color FromBytes (byte red, byte green, byte blue) => FromBytes (red, green, blue, 255);

		public static Color FromBytes (byte red, byte green, byte blue, byte alpha)
			=> new Color (red / 255.0, green / 255.0, blue / 255.0, alpha / 255.0);

		/// <summary>From a 0xRRGGBBAA value.</summary>
		public static Color FromInt (uint c)
			=> FromBytes ((byte)(c >> 24), (byte)((c >> 16) & 0xff), (byte)((c >> 8) & 0xff), (byte)(c & 0xff));

		public static Color FromInt (int c) => FromInt ((uint)c);

		public static Color FromArgb (int alpha, int red, int green, int blue)
			=> FromBytes ((byte)red, (byte)green, (byte)blue, (byte)alpha);

		public static Color FromName (string name)
		{
			TryParse (name, out Color c);
			return c;
		}

		public static bool TryParse (string color, out Color result)
		{
			result = Empty;
			if (string.IsNullOrWhiteSpace (color))
				return false;
			color = color.Trim ();
			if (color.StartsWith ("#"))
				color = color.Substring (1);
			else {
				var named = typeof (Colors).GetProperty (color, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);
				if (named != null && named.PropertyType == typeof (Color)) {
					result = (Color)named.GetValue (null);
					return true;
				}
			}
			if (color.Length == 3 || color.Length == 4)
				color = string.Concat (Array.ConvertAll (color.ToCharArray (), ch => new string (ch, 2)));
			if ((color.Length != 6 && color.Length != 8) || !uint.TryParse (color, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v))
				return false;
			result = color.Length == 6 ? FromInt ((v << 8) | 0xff) : FromInt (v);
			return true;
		}

		public static Color FromHex (string hex)
		{
			if (!TryParse (hex, out Color c))
				throw new FormatException ("Invalid colour: " + hex);
			return c;
		}

		public Color WithAlpha (double alpha) => new Color (r, g, b, alpha);

		/// <summary>Blends this colour towards the target by the given amount (0: this, 1: target).</summary>
		public Color BlendWith (Color target, double amount)
		{
			amount = Clamp (amount);
			return new Color (
				r + (target.r - r) * amount,
				g + (target.g - g) * amount,
				b + (target.b - b) * amount,
				a + (target.a - a) * amount);
		}

		public string ToHexString () => ToHexString (true);

		public string ToHexString (bool withAlpha)
		{
			var s = "#" + ((int)Math.Round (r * 255)).ToString ("x2") + ((int)Math.Round (g * 255)).ToString ("x2") + ((int)Math.Round (b * 255)).ToString ("x2");
			return withAlpha ? s + ((int)Math.Round (a * 255)).ToString ("x2") : s;
		}

		public static bool operator == (Color c1, Color c2) => c1.r == c2.r && c1.g == c2.g && c1.b == c2.b && c1.a == c2.a;
		public static bool operator != (Color c1, Color c2) => !(c1 == c2);

		public bool Equals (Color other) => this == other;
		public override bool Equals (object o) => o is Color c && this == c;
		public override int GetHashCode () => HashCode.Combine (r, g, b, a);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "[Color: Red={0}, Green={1}, Blue={2}, Alpha={3}]", r, g, b, a);
	}

	public static class Colors
	{
		public static Color Transparent => new Color (0, 0, 0, 0);
		public static Color Black => new Color (0, 0, 0);
		public static Color White => new Color (1, 1, 1);
		public static Color Red => new Color (1, 0, 0);
		public static Color Green => new Color (0, 0.5, 0);
		public static Color Blue => new Color (0, 0, 1);
		public static Color Yellow => new Color (1, 1, 0);
		public static Color Gray => Color.FromBytes (128, 128, 128);
		public static Color LightGray => Color.FromBytes (211, 211, 211);
		public static Color DarkGray => Color.FromBytes (169, 169, 169);
		public static Color Purple => Color.FromBytes (128, 0, 128);
		public static Color MediumBlue => Color.FromBytes (0, 0, 205);
		public static Color Orange => Color.FromBytes (255, 165, 0);
		public static Color Magenta => new Color (1, 0, 1);
	}
}
