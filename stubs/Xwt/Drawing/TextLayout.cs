// Stand-in for the Xwt UI toolkit (headless): text layout keeps its text, font and bounds and estimates its size from font size and text length.
using System;
using System.Collections.Generic;

namespace Xwt.Drawing
{
	abstract class TextAttribute
	{
		public int StartIndex { get; set; }
		public int Count { get; set; }
	}

	sealed class FontWeightTextAttribute : TextAttribute { public FontWeight Weight { get; set; } }

	public class TextLayout : IDisposable
	{
		readonly List<TextAttribute> attributes = new List<TextAttribute> ();
		string text = string.Empty;

		public TextLayout ()
		{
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
		public WrapMode WrapMode { get; set; } = WrapMode.Word;

		public void SetFontWeight (FontWeight weight, int startIndex, int count) => attributes.Add (new FontWeightTextAttribute { Weight = weight, StartIndex = startIndex, Count = count });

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

		public void Dispose ()
		{
		}
	}
}
