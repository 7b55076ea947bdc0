// Stand-in for the Xwt UI toolkit (headless): an immutable font description (family, size, weight).
using System;
using System.Globalization;

namespace Xwt.Drawing
{
	public enum FontWeight { Normal = 400, Bold = 700 }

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

		public Font WithSize (double size) => new Font (Family, size, Weight);
		public Font WithWeight (FontWeight weight) => new Font (Family, Size, weight);

		public bool Equals (Font other) => other != null && other.Family == Family && other.Size == Size && other.Weight == Weight;
		public override bool Equals (object obj) => Equals (obj as Font);
		public override int GetHashCode () => HashCode.Combine (Family, Size, Weight);

		public override string ToString ()
			=> Family + (Weight != FontWeight.Normal ? " " + Weight : "") + " " + Size.ToString (CultureInfo.InvariantCulture);
	}
}
