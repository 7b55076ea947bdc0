/*
 * Element that records whether it is the start or end anchor for a given target, both fixed at
 * construction, and always reports itself as interactive.
 */
using SkiaSharp;

namespace Ixlerio.Members
{
	public class RAnchor : RElement
	{
		public readonly AnchorKind Kind;
		public readonly RTarget Target;
		
		public override bool IsInteractive
		{
			get { return true; }
		}

		public RAnchor (RBoard board, RContainer parent,
			SKRect bounds, SKRect hitBounds, SKRect clipBounds,
			AnchorKind kind, RTarget target)
			: base(board, parent, bounds, hitBounds, clipBounds)
		{
			Kind = kind;
			Target = target;
		}
		
		public enum AnchorKind
		{
			Start = 0,
			End
		}
	}
}
