// Stand-in for the Xwt UI toolkit (headless): an immutable font description (family, size, weight).
using System;
using System.Globalization;

namespace Xwt.Drawing
{
	public enum FontWeight { Normal = 400, Medium = 500, Bold = 700 }

	public sealed class Font : IEquatable<Font>
	{
		public string Family { get; }
		public double Size { get; }
		public FontWeight Weight { get; }

		Font (string family, double size, FontWeight weight = FontWeight.Normal)
		{
			Family = family;
			Size = size;
			Weight = weight;
		}

		internal static Font SystemFont { get; } = new Font ("Sans", 12);
		public static Font SystemMonospaceFont { get; } = new Font ("Monospace", 12);

		/// <summary>Parses "Family [Weight] [size]", e.g. "Helvetica Bold 13"; an empty name is the system font.</summary>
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
			if (end > 1 && !int.TryParse (parts[end - 1], out _) && Enum.TryParse (parts[end - 1], true, out FontWeight w)) {
				weight = w;
				end--;
			}
			return new Font (string.Join (" ", parts, 0, end), size, weight);
		}

		public Font WithSize (double size) => new Font (Family, size, Weight);
		public Font WithScaledSize (double scale) => new Font (Family, Size * scale, Weight);
		public Font WithWeight (FontWeight weight) => new Font (Family, Size, weight);

		public bool Equals (Font other) => other != null && other.Family == Family && other.Size == Size && other.Weight == Weight;
		public override bool Equals (object obj) => Equals (obj as Font);
		public override int GetHashCode () => HashCode.Combine (Family, Size, Weight);

		public override string ToString ()
			=> Family + (Weight != FontWeight.Normal ? " " + Weight : "") + " " + Size.ToString (CultureInfo.InvariantCulture);
	}
}
