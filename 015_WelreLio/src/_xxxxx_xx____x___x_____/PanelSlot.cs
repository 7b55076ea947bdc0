/*
 * Defines one row of a collapsible tree and the recursion that lays it out. Each slot has a row of
 * fixed height and a list of child slots. The children are drawn below the row, one indent step
 * further in, only while the slot is expanded. TotalHeight and VisibleCount are recomputed
 * recursively on each read, and drawing, hit testing and the panel's height all walk the tree with
 * them. Every change to the children goes through the panel's InvalidateSize so that the new
 * height is picked up.
 */
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxx_xx____x___x_____ 
{
	public abstract class PanelSlot
	{
		#region Properties

		/// <summary>
		/// Owning panel. It supplies the expander images and receives InvalidateSize on each change
		/// to children or expansion.
		/// </summary>
		protected CollapsiblePanel parent;
		private List<PanelSlot> children;
		public bool IsExpanded;
		private double RowHeight { get; set; }
		private double IndentStep { get; set; }

		#endregion Properties

		#region CTOR

		#region PanelSlot(owner, rowHeight, indentStep)
		public PanelSlot(CollapsiblePanel owner, double rowHeight, double indentStep)
		{
			parent = owner;
			RowHeight = rowHeight;
			IndentStep = indentStep;

			children = new List<PanelSlot>();
		}
        #endregion PanelSlot(owner, rowHeight, indentStep)

        #endregion CTOR

        #region DrawContent(ctx, area, isEvenRow)

        /// <summary>
        /// The area passed in is the row minus the image column and the indent.
        /// </summary>
        public abstract void DrawContent(Context ctx, Rectangle area, bool isEvenRow);

        #endregion DrawContent(ctx, area, isEvenRow)

        #region Draw(ctx, dirtyRect, x, y, width, indent, level)
        /// <summary>
        /// level is the visible row index, not the depth. A first child gets its parent's index
        /// plus one, and each later sibling is shifted by the rows shown before it. For example,
        /// the root is 0 and child A is 1; A's two open children are 2 and 3, so the next sibling B
        /// is 4. Returning VisibleCount even when drawing is skipped keeps the stripes of later
        /// siblings correct.
        /// </summary>
        public int Draw(
			Context ctx, 
			Rectangle dirtyRect,
			double x,
			double y,
			double width,
			double indent,
			int level
			)
		{
			var area = new Rectangle(x, y, width, TotalHeight);

			// Skips the whole subtree when it lies outside the dirty region.
			if (dirtyRect.Intersect(area) == Rectangle.Zero) {
				return VisibleCount;
			}

			var isBlackRow = level % 2 == 0;
			ctx.Rectangle(new Rectangle(x, y, width, RowHeight));
			ctx.SetColor(isBlackRow ? ___xxx__x___x___x_xx_._x__xx__x__xx__x_xx___xx : ___xxx__x___x___x_xx_._x__x___x_x__xx___x_xxx_);
			ctx.Fill();

			double imageSize = 20;

			// Show image
			if (HasChildren) {
				Image image = IsExpanded ? parent.ExpandedImage : parent.CollapsedImage;
				// The image is centered in a 20-wide column at x, which is not indented.
				ctx.DrawImage(image, x + (imageSize - image.Width) / 2, y + (RowHeight - image.Height) / 2, 1.0);
			}

			// Show text
			DrawContent(ctx, new Rectangle(x + imageSize + indent, y, width - (imageSize + indent), RowHeight), isBlackRow);

			// Add children!
			if (IsExpanded)
            {
				y += RowHeight;
				indent += IndentStep;
				level++;

				foreach (var subSlot in children)
                {
					level += subSlot.Draw(ctx, dirtyRect, x, y, width, indent, level);
					y += subSlot.TotalHeight;
                }
            }

			return VisibleCount;
		}
        #endregion Draw(ctx, dirtyRect, x, y, width, indent, level)

        #region FindSlotAt(position, top)
        public PanelSlot FindSlotAt(double position, double top)
		{
			// Returns null outside this subtree's span. A position exactly at the bottom of this
			// slot's row falls through to the children.
			if (position < top || position > top + TotalHeight)
				return null;
			else if (position < top + RowHeight) {
				return this;
			}

			if(IsExpanded)
			{
				top += RowHeight;

				foreach (var subSlot in children)
				{
					var retval = subSlot.FindSlotAt(position, top);
					if (retval != null) {
						return retval;
					}

					top += subSlot.TotalHeight;
				}
			}
			return null;
		}
        #endregion FindSlotAt(position, top)

        #region ToggleExpanded()
        public virtual void ToggleExpanded()
        {
			// Toggling a slot with no children does nothing.
			if (HasChildren) {
					IsExpanded = !IsExpanded;
				parent.InvalidateSize();
			}
		}

        #endregion ToggleExpanded()

        #region HasChildren
        private bool HasChildren {
			get {
				return children.Count > 0;
			}
		}

        #endregion HasChildren

        #region TotalHeight
        public double TotalHeight {
			get {
				double newHeight = RowHeight;
				// A collapsed slot counts only its own row.
				if (children.Count == 0 || !IsExpanded) {
					return newHeight;
				} else {
					foreach (var subSlot in children) {
						newHeight += subSlot.TotalHeight;
					}
					return newHeight;
				}
			}
		}

        #endregion TotalHeight

        #region VisibleCount
        public int VisibleCount {
			get {
				var counter = 1;

				if (IsExpanded == false) {
					return counter;
				}

				foreach (var subSlot in children) {
					counter += subSlot.VisibleCount;
				}

				return counter;
			}
		}

        #endregion VisibleCount

        #region AddChild(child)
        public void AddChild(PanelSlot child)
        {
			// There is no duplicate check, so adding the same slot twice shows it twice.
			children.Add(child);
			parent.InvalidateSize();
		}

        #endregion AddChild(child)

        #region ClearChildren()
        public void ClearChildren()
        {
			children.Clear();
			parent.InvalidateSize();
		}

        #endregion ClearChildren()

        #region SetExpandedRecursive(expanded)
        public void SetExpandedRecursive(bool expanded)
        {
			foreach(var subSlot in children)
            {
				// Slots with no children are left unchanged, and the state of this slot itself is
				// never touched.
				if(subSlot.HasChildren)
                {
					subSlot.IsExpanded = expanded;
					subSlot.SetExpandedRecursive(expanded);
                }
            }
        }

        #endregion SetExpandedRecursive(expanded)
    }
}
