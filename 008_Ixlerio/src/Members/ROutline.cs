/*
 * Abstract base for positioned outline elements, built with no parent and empty clip bounds. It
 * stores the text position, name reference, direction and selection, and each subclass supplies
 * its own picture and kind.
 */
using SkiaSharp;

namespace Ixlerio.Members
{
	using TextPosition = Ixlerio.TextModel.TextPosition;
	using NameRef = RFood.NameRef;

	public abstract class ROutline : RElement
	{
		public TextPosition Position { get; protected set; }
		public bool IsSelected { get; protected set; }
		public NameRef Name { get; protected set; }
		public OutlineKind Kind { get; protected set; }
		public bool IsHorizontal { get; protected set; }

		public ROutline(RBoard board,
			SKRect bounds, SKRect hitBounds, TextPosition position, NameRef name,
			bool isHorizontal, bool isSelected)
			: base(board, null, bounds, hitBounds, SKRect.Empty)
		{
			Position = position;
			IsSelected = isSelected;
			Name = name;
			// Subclass constructors run after this one and replace None with their own kind.
			Kind = OutlineKind.None;
			IsHorizontal = isHorizontal;
		}
		protected abstract SKPicture GetPicture();
		/// <summary>
		/// Defaults to no hover drawing; RPoint overrides it.
		/// </summary>
		protected virtual SKPicture GetHoverPicture()
		{
			return null;
		}
		public override bool IsInteractive
		{
			get { return false; }
		}
	}
}
