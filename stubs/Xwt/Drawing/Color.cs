// Stand-in for the Xwt UI toolkit (headless): RGBA colour and blending, computed for real.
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

		/// <summary>Perceived brightness (0..1).</summary>
		public double Brightness => Math.Sqrt (r * r * .241 + g * g * .691 + b * b * .068);

		public static Color FromBytes (byte red, byte green, byte blue) => FromBytes (red, green, blue, 255);

		public static Color FromBytes (byte red, byte green, byte blue, byte alpha)
			=> new Color (red / 255.0, green / 255.0, blue / 255.0, alpha / 255.0);

		/// <summary>From a 0xRRGGBBAA value.</summary>
		public static Color FromInt (uint c)
			=> FromBytes ((byte)(c >> 24), (byte)((c >> 16) & 0xff), (byte)((c >> 8) & 0xff), (byte)(c & 0xff));

		public static Color FromInt (int c) => FromInt ((uint)c);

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
		public static Color Purple => Color.FromBytes (128, 0, 128);
	}
}
