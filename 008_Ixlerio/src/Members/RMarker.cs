/*
 * Colour-tagged marker element drawn as an oval filling its bounds, and always interactive.
 */
using SkiaSharp;

namespace Ixlerio.Members
{
	public class RMarker : RElement
	{
		public readonly MarkerKind Kind;

		public RMarker(RBoard board, RContainer parent,
			SKRect bounds, SKRect hitBounds, SKRect clipBounds, MarkerKind kind)
			: base(board, parent, bounds, hitBounds, clipBounds)
		{
			Kind = kind;
		}

		public override void Draw(SKCanvas canvas)
		{
			// The fill goes first so that the stroke drawn next stays visible on top of it.
			canvas.DrawOval(Bounds, Paints.MarkerFill);
			canvas.DrawOval(Bounds, Paints.MarkerStroke);
		}

		public override bool IsInteractive
		{
			get { return true; }
		}

		public enum MarkerKind
		{
			None = 0,
			Red,
			Orange,
			Yellow,
			Green,
			Blue,
			Purple,
			Gray
		}
	}
}
