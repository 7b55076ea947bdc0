using System;
using System.Linq;
using SkiaSharp;

namespace Ixlerio.Members
{
	/// <summary>
	/// Follows the pointer while an outline is shown and works out the text index, line and
	/// rectangles to highlight.
	/// </summary>
	public class OutlineTracker
	{
		private const float Margin = 2;

		private RView view;

		// Whether the current outline is an RName.
		public bool IsName
		{
			get { return Outline is RName; }
		}

		// Whether the current outline is an RLine.
		public bool IsLine
		{
			get { return Outline is RLine; }
		}

		// Whether an outline is currently shown.
		public bool IsSet
		{
			get { return Outline != null; }
		}

		// Stays true until the pointer moves away from where the outline was shown.
		public bool IsInitial { get; private set; }

		// The horizontal distance the pointer has moved since the outline was shown.
		internal float PointerOffsetX { get { return PointerPoint.X - StartPoint.X; } }

		// The vertical distance the pointer has moved since the outline was shown.
		internal float PointerOffsetY { get { return PointerPoint.Y - StartPoint.Y; } }

		// The current ROutline instance.
		public ROutline Outline { get; private set; }

		// The position at which the ROutline was first shown.
		public SKPoint StartPoint { get; private set; }

		// The current pointer position.
		public SKPoint PointerPoint { get; private set; }

		private RFoodLayout Layout { get { return view.Layout; } }

		public OutlineTracker(RView view)
		{
			this.view = view;

			// Leaves the tracker with no outline and in the initial state.
			Clear();
		}

		// Shows the given outline at the given position.
		public void Show(ROutline outline, float x, float y)
		{
			Outline = outline;

			// Both points start the same, so the pointer offsets begin at zero.
			PointerPoint = StartPoint = new SKPoint(x, y);
		}

		// Updates the pointer position.
		public void MoveTo(float x, float y)
		{
			PointerPoint = new SKPoint(x, y);

			// moving the pointer more than a little clears the initial state.
			if(IsInitial && SKPoint.Distance(PointerPoint, StartPoint) > 5)
				IsInitial = false;
		}

		// Clears the current outline.
		public void Clear()
		{
			Outline = null;
			IsInitial = true;
		}

		// The rendering rectangle of the row that holds the current name.
		internal SKRect GetNameRowRect()
		{
			var nameLine = Layout.GetNameLine(Outline.Name.NameIndex);
			float top = Layout.GetLineTop(nameLine.FirstLine) + view.OriginY;
			float height = nameLine.GetHeight();
			return new SKRect(ContentArea.Left, top, ContentArea.Right, top + height);
		}

		// The rendering rectangle for ROutline.
		// For RName, it's the whole row, and for RLine it spans its start and the pointer.
		internal SKRect GetOutlineRect()
		{
			if(IsName)
				return GetNameRowRect();
			if(IsLine)
			{
				var startRect = GetPositionRect(false);
				var pointerRect = GetPositionRect(true);
				startRect.Union(pointerRect);
				return startRect;
			}
			// Points, grids and a missing outline have no such rectangle.
			throw new InvalidOperationException();
		}

		// Whether the pointer is at a position other than the one the outline marks or the one after it.
		internal bool IsAwayFromPosition()
		{
			if(Outline.IsHorizontal)
			{
				var index = GetPointerIndex();
				// Dropping at the marked column or the one after it leaves the text where it is.
				if(index == Outline.Position.Column || index == Outline.Position.Column + 1)
					return false;
			}
			else
			{
				var line = GetPointerLine();
				if(line == Outline.Position.Line || line == Outline.Position.Line + 1)
					return false;
			}

			return true;
		}

		// Returns the rectangle of the insertion mark nearest to the pointer.
		internal SKRect GetCaretRect()
		{
			var nameLine = Layout.GetNameLine(Outline.Name.NameIndex);
			// The 6-wide mark is centred on the boundary: 3 on each side.
			int caretSize = 6;

			if(Outline.IsHorizontal)
			{
				var index = GetPointerIndex();
				var rect = GetNameRect(nameLine, index, 0);
				// The integer division 6 / 2 gives exactly 3.
				rect.Left -= caretSize / 2;
				rect.Right = rect.Left + caretSize;
				return rect;
			}
			else
			{
				var line = GetPointerLine();
				var rect = GetLineRect(nameLine, line, 0);
				rect.Top -= caretSize / 2;
				rect.Bottom = rect.Top + caretSize;
				return rect;
			}
		}

		// Returns the index within the name that is closest to the pointer.
		internal int GetPointerIndex()
		{
			var nameLine = Layout.GetNameLine(Outline.Name.NameIndex);
			// The loop covers the boundary before each entry, the first one included.
			int best = 0;
			// A negative distance means that nothing has been measured yet.
			float bestDistance = -1;
			for(int i = 0; i < nameLine.Count; ++i)
			{
				float x = nameLine.GetOffset(i) + view.OriginX;
				float distance = Math.Abs(PointerPoint.X - x);
				// On a tie the earlier index is kept, because only strictly closer ones replace
				// it.
				if(bestDistance < 0 || distance < bestDistance)
				{
					bestDistance = distance;
					best = i;
				}
			}
			return best;
		}

		// Returns the index of the line closest to the pointer, counted from the first line of the name.
		internal int GetPointerLine()
		{
			var nameLine = Layout.GetNameLine(Outline.Name.NameIndex);
			int best = 0;
			float bestDistance = -1;
			// This goes one past the last line, so the boundary below the name can be chosen; the
			// result counts from 0.
			for(int line = nameLine.FirstLine; line <= nameLine.LastLine + 1; ++line)
			{
				float y = Layout.GetLineTop(line) + view.OriginY;
				float distance = Math.Abs(PointerPoint.Y - y);
				if(bestDistance < 0 || distance < bestDistance)
				{
					bestDistance = distance;
					best = line - nameLine.FirstLine;
				}
			}
			return best;
		}

		// Returns the rendering rectangle at the outline's position, or moved by the pointer's offset from it.
		internal SKRect GetPositionRect(bool atPointer)
		{
			var outline = Outline;
			var nameLine = Layout.GetNameLine(outline.Name.NameIndex);
			if(outline.IsHorizontal)
				return GetNameRect(nameLine, outline.Position.Column, atPointer ? PointerOffsetX : 0);
			else
				return GetLineRect(nameLine, outline.Position.Line, atPointer ? PointerOffsetY : 0);
		}

		// These two methods take a name line and an index to calculate where that position is going to be.
		internal SKRect GetNameRect(RNameLine nameLine, int index, float offset)
		{
			float top = Layout.GetLineTop(nameLine.FirstLine) + view.OriginY;
			float bottom = top + nameLine.GetHeight();
			float left = nameLine.GetOffset(index) + view.OriginX + offset;
			float right = left + nameLine.GetWidth(index);
			return new SKRect(left, top, right, bottom);
		}
		internal SKRect GetLineRect(RNameLine nameLine, int line, float offset)
		{
			// The line is counted from the name's first line, as GetPointerLine returns it.
			float top = Layout.GetLineTop(nameLine.FirstLine + line) + view.OriginY + offset;
			float bottom = top + Layout.GetLineHeight(nameLine.FirstLine + line);
			float left = view.OriginX + nameLine.GetLeft();
			float right = left + nameLine.GetTotalWidth();
			return new SKRect(left, top, right, bottom);
		}
	}
}
