using SkiaSharp;

// Types that the overlay files of Ixlerio.Members name and no file declares (no twin found), with
// only what they use.
namespace Ixlerio.Members
{
	/// <summary>
	/// An overlay element on a board: its bounds, the bounds that take the pointer and the clip;
	/// nothing is drawn unless a subclass draws.
	/// </summary>
	public abstract class RElement
	{
		public readonly RBoard Board;
		public readonly RContainer Parent;
		public readonly SKRect Bounds;
		public readonly SKRect HitBounds;
		public readonly SKRect ClipBounds;

		protected RElement(RBoard board, RContainer parent, SKRect bounds, SKRect hitBounds, SKRect clipBounds)
		{
			Board = board;
			Parent = parent;
			Bounds = bounds;
			HitBounds = hitBounds;
			ClipBounds = clipBounds;
		}

		public virtual void Draw(SKCanvas canvas)
		{
		}

		public abstract bool IsInteractive { get; }
	}

	/// <summary>The board the overlay elements belong to.</summary>
	public class RBoard
	{
	}

	/// <summary>The element that holds other elements (an element's parent).</summary>
	public class RContainer
	{
	}

	/// <summary>What an anchor belongs to (RAnchor.Target).</summary>
	public class RTarget
	{
	}

	/// <summary>The text an outline is drawn over: a reference to a name in it. (Its position, RFood.TextPosition, is the
	/// built Ixlerio.TextModel.TextPosition with Line and Column, which the outlines name.)</summary>
	public class RFood
	{
		public class NameRef
		{
			public readonly int NameIndex;

			public NameRef(int nameIndex)
			{
				NameIndex = nameIndex;
			}
		}
	}

	/// <summary>The kind of an outline; each outline class sets its own.</summary>
	public enum OutlineKind
	{
		None,
		Grid,
		Line,
		Point,
		Name
	}

	/// <summary>The paints the overlays draw with.</summary>
	public static class Paints
	{
		public static readonly SKPaint MarkerFill = new SKPaint { Style = SKPaintStyle.Fill, Color = SKColors.White, IsAntialias = true };
		public static readonly SKPaint MarkerStroke = new SKPaint { Style = SKPaintStyle.Stroke, Color = SKColors.Gray, StrokeWidth = 1, IsAntialias = true };
		public static readonly SKPaint Grid = new SKPaint { Style = SKPaintStyle.Stroke, Color = SKColors.Gray, StrokeWidth = 1, IsAntialias = true };
		public static readonly SKPaint Outline = new SKPaint { Style = SKPaintStyle.Stroke, Color = SKColors.Gray, StrokeWidth = 2, IsAntialias = true };
		public static readonly SKPaint SelectedOutline = new SKPaint { Style = SKPaintStyle.Stroke, Color = SKColors.DodgerBlue, StrokeWidth = 2, IsAntialias = true };
		public static readonly SKPaint PointHover = new SKPaint { Style = SKPaintStyle.Fill, Color = SKColors.DodgerBlue, IsAntialias = true };
	}

	/// <summary>The view an outline is tracked in: the layout of its text and where that text starts.</summary>
	public class RView
	{
		public RFoodLayout Layout { get; set; }
		public float OriginX { get; set; }
		public float OriginY { get; set; }
	}

	/// <summary>The area the overlays' text takes, across the view (a name row spans it); the host view sets it.</summary>
	public static class ContentArea
	{
		public static float Left { get; set; }
		public static float Right { get; set; }
	}

	/// <summary>The layout of a text: the top and height of each line, and the lines of each name.</summary>
	public class RFoodLayout
	{
		private readonly float[] lineTops;
		private readonly float[] lineHeights;
		private readonly System.Collections.Generic.IList<RNameLine> nameLines;

		public RFoodLayout(float[] lineTops, float[] lineHeights, System.Collections.Generic.IList<RNameLine> nameLines)
		{
			this.lineTops = lineTops;
			this.lineHeights = lineHeights;
			this.nameLines = nameLines;
		}

		public RNameLine GetNameLine(int nameIndex) => nameLines[nameIndex];
		public float GetLineTop(int line) => lineTops[line];
		public float GetLineHeight(int line) => lineHeights[line];
	}

	/// <summary>
	/// The lines one name takes in a layout and its entries along them: each entry's offset (measured
	/// as the name's left is) and width; the name spans from its left to the end of its last entry.
	/// </summary>
	public class RNameLine
	{
		private readonly float[] offsets;
		private readonly float[] widths;
		private readonly float left;
		private readonly float height;

		public int FirstLine { get; }
		public int LastLine { get; }
		public int Count => offsets.Length;

		public RNameLine(int firstLine, int lastLine, float left, float height, float[] offsets, float[] widths)
		{
			FirstLine = firstLine;
			LastLine = lastLine;
			this.left = left;
			this.height = height;
			this.offsets = offsets;
			this.widths = widths;
		}

		public float GetHeight() => height;
		public float GetOffset(int index) => offsets[index];
		public float GetWidth(int index) => widths[index];
		public float GetLeft() => left;
		public float GetTotalWidth() => offsets.Length == 0 ? 0 : offsets[offsets.Length - 1] + widths[widths.Length - 1] - left;
	}
}
