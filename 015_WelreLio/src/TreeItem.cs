/*
 * Base for one row of a collapsible tree and its child rows, laid out top to bottom in child order
 * without stored positions. Draw and HitTest walk the same layout: each item takes RowHeight, and
 * when it is expanded its children follow below, each taking its own TotalHeight. Subclasses
 * supply only the row content through DrawContent, while Draw handles the background stripes, the
 * expander icon and the indentation. Adding or clearing children and toggling tell the owning
 * TreeCanvas to recompute its height.
 */
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;
using WelreLio.Core;
using WelreLio.Client;

namespace WelreLio
{
    /// <summary>
    /// Abstract base class for collapsible tree items drawn on a tree canvas
    /// </summary>
    public abstract class TreeItem
    {
        #region Protected Members

        /// <summary>
        /// AddChild, ClearChildren and Toggle, and Draw for items with children, all dereference
        /// this owner.
        /// </summary>
        protected TreeCanvas _owner = null;
        private List<TreeItem> _children = new List<TreeItem>();

        #endregion

        #region Public Members

        /// <summary>
        /// Setting this field directly does not invalidate the owner's layout, so callers must call
        /// InvalidateLayout afterwards.
        /// </summary>
        public bool IsExpanded = false;

        #endregion

        #region Constructor

        public TreeItem(TreeCanvas owner, double rowHeight, double indent)
        {
            _owner = owner;
            RowHeight = rowHeight;
            Indent = indent;
        }
        #endregion

        #region Public Methods

        public int Draw(Context context, Rectangle dirtyRect, double x, double y, double width, double indent, int rowIndex)
        {
            Rectangle itemBounds = new Rectangle(x, y, width, TotalHeight);
            // Skips a subtree outside the dirty area but still returns its row count, so the
            // stripes of later rows do not shift.
            if (dirtyRect.Intersect(itemBounds) == Rectangle.Zero)
            {
                return VisibleRowCount;
            }
            bool isEvenRow = rowIndex % 2 == 0;
            context.Rectangle(new Rectangle(x, y, width, RowHeight));
            Color rowColor = isEvenRow ? WelreLio.Desktop.Colors.AlternateRowColor : WelreLio.Desktop.Colors.BackgroundColor;
            context.SetColor(rowColor);
            context.Fill();
            double iconWidth = 20d;
            if (HasChildren)
            {
                Image icon = IsExpanded ? _owner.ExpandedIcon : _owner.CollapsedIcon;
                context.DrawImage(icon, x + (iconWidth - icon.Width) / 2d, y + (RowHeight - icon.Height) / 2d, 1d);
            }
            // The icon stays at x at every depth, and only the content moves right by the icon
            // column plus the indent summed from ancestors.
            DrawContent(context, new Rectangle(x + iconWidth + indent, y, width - (iconWidth + indent), RowHeight), isEvenRow);
            if (IsExpanded)
            {
                y += RowHeight;
                indent += Indent;
                // The item's own row takes one index. For example, an expanded item at row 4 with
                // two leaf children puts them at rows 5 and 6.
                rowIndex++;
                foreach (TreeItem child in _children)
                {
                    rowIndex += child.Draw(context, dirtyRect, x, y, width, indent, rowIndex);
                    y += child.TotalHeight;
                }
            }
            return VisibleRowCount;
        }

        public TreeItem HitTest(double position, double top)
        {
            // Rejects positions outside this subtree's span so that the parent can try the next
            // sibling.
            if (position < top || position > top + TotalHeight)
            {
                return null;
            }
            if (position < top + RowHeight)
            {
                return this;
            }
            if (IsExpanded)
            {
                top += RowHeight;
                foreach (TreeItem child in _children)
                {
                    TreeItem hit = child.HitTest(position, top);
                    if (hit != null)
                    {
                        return hit;
                    }
                    // Steps past the child's full visible height, the same way Draw places the
                    // next sibling.
                    top += child.TotalHeight;
                }
            }
            return null;
        }
        #endregion

        public virtual void Toggle()
        {
            if (HasChildren)
            {
                IsExpanded = !IsExpanded;
                _owner.InvalidateLayout();
            }
        }

        public abstract void DrawContent(Context context, Rectangle bounds, bool isEvenRow);
        #region Private Members

        private double RowHeight { get; set; }

        private double Indent { get; set; }

        private bool HasChildren => _children.Count > 0;

        #endregion

        #region Public Members

        /// <summary>
        /// Recomputed recursively on each access. A collapsed item is exactly RowHeight tall.
        /// </summary>
        public double TotalHeight { get => RowHeight + (_children.Count == 0 || !IsExpanded ? 0 : _children.Sum((TreeItem child) => child.TotalHeight)); }

        /// <summary>
        /// For example, an expanded item with two collapsed children counts 3, whatever those
        /// children hold.
        /// </summary>
        public int VisibleRowCount { get => 1 + (!IsExpanded ? 0 : _children.Sum((TreeItem child) => child.VisibleRowCount)); }
        #endregion

        public void AddChild(TreeItem child)
        {
            _children.Add(child);
            _owner.InvalidateLayout();
        }

        public void ClearChildren()
        {
            _children.Clear();
            _owner.InvalidateLayout();
        }

        public void SetExpandedRecursive(bool expanded)
        {
            foreach (TreeItem child in _children)
            {
                // Leaves keep their flag, and this item's own IsExpanded is not touched.
                if (child.HasChildren)
                {
                    child.IsExpanded = expanded;
                    child.SetExpandedRecursive(expanded);
                }
            }
        }
    }
}
