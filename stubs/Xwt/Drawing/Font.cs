// Stand-in for the Xwt UI toolkit (headless): an immutable font description (family, size, weight, style).
using System;
using System.Globalization;

namespace Xwt.Drawing
{
	public enum FontWeight { Thin = 100, Ultralight = 200, Light = 300, Semilight = 350, Book = 380, Normal = 400, Medium = 500, Semibold = 600, Bold = 700, Ultrabold = 800, Heavy = 900, Ultraheavy = 1000 }
	public enum FontStyle { Normal, Oblique, Italic }
	public enum FontStretch { UltraCondensed, ExtraCondensed, Condensed, SemiCondensed, Normal, SemiExpanded, Expanded, ExtraExpanded, UltraExpanded }

	public sealed class Font : IEquatable<Font>
	{
		public string Family { get; private set; }
		public double Size { get; private set; }
		public FontWeight Weight { get; private set; }
		public FontStyle Style { get; private set; }
		public FontStretch Stretch { get; private set; }

		Font (string family, double size, FontWeight weight = FontWeight.Normal, FontStyle style = FontStyle.Normal, FontStretch stretch = FontStretch.Normal)
		{
			Family = family;
			Size = size;
			Weight = weight;
			Style = style;
			Stretch = stretch;
		}

		public static Font SystemFont { get; } = new Font ("Sans", 12);
		public static Font SystemMonospaceFont { get; } = new Font ("Monospace", 12);
		public static Font SystemSerifFont { get; } = new Font ("Serif", 12);
		public static Font SystemSansSerifFont { get; } = new Font ("Sans", 12);

		/// <summary>Parses "Family [Bold] [Italic] [size]", e.g. "Helvetica Bold 13".</summary>
		public static Font FromName (string name)
		{
			if (string.IsNullOrWhiteSpace (name))
				return SystemFont;
			var parts = name.Trim ().Split (new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
			int end = parts.Length;
			double size = SystemFont.Size;
			if (end > 1 && double.TryParse (parts[end - 1].TrimEnd ('p', 'x', 't'), NumberStyles.Float, CultureInfo.InvariantCulture, out double s)) {
				size = s;
				end--;
			}
			var weight = FontWeight.Normal;
			var style = FontStyle.Normal;
			while (end > 1) {
				if (Enum.TryParse (parts[end - 1], true, out FontWeight w) && !int.TryParse (parts[end - 1], out _))
					weight = w;
				else if (Enum.TryParse (parts[end - 1], true, out FontStyle st) && !int.TryParse (parts[end - 1], out _))
					style = st;
				else
					break;
				end--;
			}
			return new Font (string.Join (" ", parts, 0, end), size, weight, style);
		}

		public Font WithFamily (string family) => new Font (family, Size, Weight, Style, Stretch);
		public Font WithSize (double size) => new Font (Family, size, Weight, Style, Stretch);
		public Font WithScaledSize (double scale) => new Font (Family, Size * scale, Weight, Style, Stretch);
		public Font WithWeight (FontWeight weight) => new Font (Family, Size, weight, Style, Stretch);
		public Font WithStyle (FontStyle style) => new Font (Family, Size, Weight, style, Stretch);
		public Font WithStretch (FontStretch stretch) => new Font (Family, Size, Weight, Style, stretch);

		public bool Equals (Font other) => other != null && other.Family == Family && other.Size == Size && other.Weight == Weight && other.Style == Style && other.Stretch == Stretch;
		public override bool Equals (object obj) => Equals (obj as Font);
		public override int GetHashCode () => HashCode.Combine (Family, Size, Weight, Style, Stretch);

		public override string ToString ()
		{
			var s = Family;
			if (Weight != FontWeight.Normal) s += " " + Weight;
			if (Style != FontStyle.Normal) s += " " + Style;
			return s + " " + Size.ToString (CultureInfo.InvariantCulture);
		}
	}
}
