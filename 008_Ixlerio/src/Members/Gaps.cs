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

	/// <summary>The text an outline is drawn over: a position in it and a reference to a name.</summary>
	public class RFood
	{
		public class TextPosition
		{
			public readonly int Line;
			public readonly int Column;

			public TextPosition(int line, int column)
			{
				Line = line;
				Column = column;
			}
		}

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
}
