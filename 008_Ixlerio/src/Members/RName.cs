/*
 * Name-kind outline that records no picture and, unlike the ROutline default, reports itself as
 * interactive.
 */
using SkiaSharp;

namespace Ixlerio.Members
{
	public class RName : ROutline
	{
		public RName(RBoard board, SKRect bounds, SKRect hitBounds,
			Ixlerio.TextModel.TextPosition position, RFood.NameRef name, bool isHorizontal, bool isSelected)
			: base(board, bounds, hitBounds, position, name, isHorizontal, isSelected)
		{
			// Overwrites the None kind that the base constructor assigned.
			Kind = OutlineKind.Name;
		}

		// No drawing of its own (see the summary).
		protected override SKPicture GetPicture()
		{
			return null;
		}

		public override bool IsInteractive
		{
			get { return true; }
		}
	}
}
