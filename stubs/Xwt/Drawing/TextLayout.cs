// Stand-in for the Xwt UI toolkit (headless): text layout keeps its text, font and bounds and estimates its size from font size and text length.
using System;
using System.Collections.Generic;

namespace Xwt.Drawing
{
	public enum TextTrimming { Word, WordElipsis, Middle }
	public enum TextDirection { LeftToRight, RightToLeft }

	public abstract class TextAttribute
	{
		public int StartIndex { get; set; }
		public int Count { get; set; }
	}

	public sealed class FontWeightTextAttribute : TextAttribute { public FontWeight Weight { get; set; } }
	public sealed class FontStyleTextAttribute : TextAttribute { public FontStyle Style { get; set; } }
	public sealed class ColorTextAttribute : TextAttribute { public Color Color { get; set; } }
	public sealed class BackgroundTextAttribute : TextAttribute { public Color Color { get; set; } }
	public sealed class UnderlineTextAttribute : TextAttribute { public bool Underline { get; set; } = true; }
	public sealed class StrikethroughTextAttribute : TextAttribute { public bool Strikethrough { get; set; } = true; }
	public sealed class FontTextAttribute : TextAttribute { public Font Font { get; set; } }
	public sealed class LinkTextAttribute : TextAttribute { public Uri Target { get; set; } }

	public class TextLayout : IDisposable
	{
		readonly List<TextAttribute> attributes = new List<TextAttribute> ();
		string text = string.Empty;

		public TextLayout ()
		{
		}

		public TextLayout (Context ctx)
		{
			if (ctx != null)
				Font = ctx.Font;
		}

		public TextLayout (Canvas canvas)
		{
			if (canvas != null)
				Font = canvas.Font;
		}

		public string Text { get => text; set { text = value ?? string.Empty; attributes.Clear (); } }
		public Font Font { get; set; } = Font.SystemFont;
		public double Width { get; set; } = -1;
		public double Height { get; set; } = -1;
		public TextTrimming Trimming { get; set; }
		public Alignment TextAlignment { get; set; }
		public WrapMode WrapMode { get; set; } = WrapMode.Word;
		public double Baseline => Font.Size * 0.8;
		public double Meanline => Font.Size * 0.5;
		public IReadOnlyList<TextAttribute> Attributes => attributes;

		public void SetMarkup (string markup) => Text = markup;

		public void AddAttribute (TextAttribute attribute) => attributes.Add (attribute);
		public void ClearAttributes () => attributes.Clear ();
		public void SetForeground (Color color, int startIndex, int count) => attributes.Add (new ColorTextAttribute { Color = color, StartIndex = startIndex, Count = count });
		public void SetBackground (Color color, int startIndex, int count) => attributes.Add (new BackgroundTextAttribute { Color = color, StartIndex = startIndex, Count = count });
		public void SetFontWeight (FontWeight weight, int startIndex, int count) => attributes.Add (new FontWeightTextAttribute { Weight = weight, StartIndex = startIndex, Count = count });
		public void SetFontStyle (FontStyle style, int startIndex, int count) => attributes.Add (new FontStyleTextAttribute { Style = style, StartIndex = startIndex, Count = count });
		public void SetUnderline (int startIndex, int count) => attributes.Add (new UnderlineTextAttribute { StartIndex = startIndex, Count = count });
		public void SetStrikethrough (int startIndex, int count) => attributes.Add (new StrikethroughTextAttribute { StartIndex = startIndex, Count = count });

		double CharWidth => Font.Size * 0.55;
		double LineHeight => Font.Size * 1.25;

		/// <summary>Lays the text into lines: breaks at new lines and, when a width is set, wraps at it.</summary>
		List<string> Lines ()
		{
			var lines = new List<string> ();
			int perLine = Width > 0 && WrapMode != WrapMode.None ? Math.Max (1, (int)(Width / CharWidth)) : int.MaxValue;
			foreach (var raw in text.Replace ("\r\n", "\n").Split ('\n')) {
				var rest = raw;
				while (rest.Length > perLine) {
					int cut = WrapMode == WrapMode.Character ? perLine : rest.LastIndexOf (' ', perLine);
					if (cut <= 0)
						cut = perLine;
					lines.Add (rest.Substring (0, cut));
					rest = rest.Substring (cut).TrimStart (' ');
				}
				lines.Add (rest);
			}
			return lines;
		}

		public Size GetSize ()
		{
			var lines = Lines ();
			double w = 0;
			foreach (var l in lines)
				w = Math.Max (w, l.Length * CharWidth);
			if (Width > 0)
				w = Math.Min (w, Width);
			double h = lines.Count * LineHeight;
			if (Height > 0)
				h = Math.Min (h, Height);
			return new Size (Math.Ceiling (w), Math.Ceiling (h));
		}

		/// <summary>Character index at a point of the laid-out text, or -1 when outside it.</summary>
		public int GetIndexFromCoordinates (double x, double y)
		{
			if (x < 0 || y < 0)
				return -1;
			var lines = Lines ();
			int line = (int)(y / LineHeight);
			if (line >= lines.Count)
				return -1;
			int index = 0;
			for (int i = 0; i < line; i++)
				index += lines[i].Length + 1;
			int col = (int)(x / CharWidth);
			if (col > lines[line].Length)
				return -1;
			return Math.Min (index + col, text.Length);
		}

		public int GetIndexFromCoordinates (Point p) => GetIndexFromCoordinates (p.X, p.Y);

		public Point GetCoordinateFromIndex (int index)
		{
			var lines = Lines ();
			int pos = 0;
			for (int i = 0; i < lines.Count; i++) {
				if (index <= pos + lines[i].Length)
					return new Point ((index - pos) * CharWidth, i * LineHeight);
				pos += lines[i].Length + 1;
			}
			return new Point (0, lines.Count * LineHeight);
		}

		public IEnumerable<double> GetLinePositions ()
		{
			int n = Lines ().Count;
			for (int i = 0; i < n; i++)
				yield return i * LineHeight;
		}

		public void Dispose ()
		{
		}
	}
}
