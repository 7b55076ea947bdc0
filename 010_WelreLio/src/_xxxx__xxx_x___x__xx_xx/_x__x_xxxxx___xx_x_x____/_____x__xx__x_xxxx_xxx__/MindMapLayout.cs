/*
 * Lays out nodes around a central root. The root is placed at the middle of the view, one child
 * list goes in a column to its right, a second grows upward on the left and a third runs downward
 * on the left. The main override builds the root from the active thought, copies the links, and
 * sorts three relation lists before passing each one to a helper together with the root and a
 * relation kind. All placement goes through PlaceNode, which shares a node dictionary keyed by Id
 * with the rest of the class, while the column walkers share a running y through ref and raise a
 * shared maximum-depth field. Afterwards, the extents of all nodes produce a bounds rectangle, and
 * when asked a point field is clamped against a reference rectangle.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using CoreFx.Graphics;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x__x_xxxxx__xxx_xx;
using Model = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__
{
	public class MindMapLayout : __x__x_xxx__xx_xx_xxxxx
	{
		private const float SpacingScale = 1.25f;
		public override void _x______x_xx__x__x___xx_(_xxxx__xxx_x____x__x__x __x_x_xx___xxx_x_xx__xx, float ______xx__x__x___x_xxxx)
		{
			// The base call runs first, and the extra step comes after it.
			base._x______x_xx__x__x___xx_(__x_x_xx___xxx_x_xx__xx, ______xx__x__x___x_xxxx);
			____xx__xxx_____xxx__xxx();
		}

		public override bool ___x_xxx__x_xxx_xxx_x__x()
		{
			// Returns true in every case, so callers always get a positive answer for this layout.
			return true;
		}

		/// <summary>
		/// Rewrites an anchor only when the relation is the __x___xx kind. The new value depends on
		/// whether the node's own kind is also __x___xx. For any other relation, the anchor from
		/// the base class is left unchanged.
		/// </summary>
		private void AdjustAnchor(ref __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx anchor, Model.__x_xx____x_xx__x_xx_ relation, _x_x___x__xxxx____xxxx node)
		{
			if (relation == Model.__x_xx____x_xx__x_xx_.__x___xx)
			{
				if (node.___x_xxxx_xx__x___x_xx == Model.__x_xx____x_xx__x_xx_.__x___xx)
				{
					anchor = __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x_xx__xx___xxx_x_xxxxx;
				}
				else
				{
					anchor = __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x__x_x___xx_x__xx_x_xx;
				}
			}
		}

		public override void __xxxx_x___x___x____x_x_(_x_x___x__xxxx____xxxx _xxx_x_x_xxxx_x__x__xx__, _x_x___x__xxxx____xxxx __x___xx_____x_xxxx_x_x, Model.__x_xx____x_xx__x_xx_ _x_x____xxxx_xxxxx___x__, out __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx _x__xxxx_xxxxx_x____x, out __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx _xxx_x___xx___x__x_xx_xx)
		{
			// The base class computes both anchors first. Each anchor is then adjusted against its
			// own node: the first against the first node, the second against the second.
			base.__xxxx_x___x___x____x_x_(_xxx_x_x_xxxx_x__x__xx__, __x___xx_____x_xxxx_x_x, _x_x____xxxx_xxxxx___x__, out _x__xxxx_xxxxx_x____x, out _xxx_x___xx___x__x_xx_xx);
			AdjustAnchor(ref _x__xxxx_xxxxx_x____x, _x_x____xxxx_xxxxx___x__, _xxx_x_x_xxxx_x__x__xx__);
			AdjustAnchor(ref _xxx_x___xx___x__x_xx_xx, _x_x____xxxx_xxxxx___x__, __x___xx_____x_xxxx_x_x);
		}

		/// <summary>
		/// Positions a node, registers it, and connects it to its parent. The root passes
		/// Guid.Empty as parentId and a scale of 1.2.
		/// </summary>
		private void PlaceNode(Guid parentId, _x_x___x__xxxx____xxxx node, PointF position, float scale = 1f)
		{
			node.__xxx__xx_xx_xxx__xx_x(this, _xxxxxx_x__xx_x_x__xx_x, _x_x_____xxxxx_xxxxx__, ___x_____xxx_x_xx____xxx, position, scale);
			// The first node stored for an Id is kept. A later node with the same Id is still
			// positioned and linked to its parent, but it does not replace the dictionary entry.
			if (!_______xx__x__x_____xx_x.ContainsKey(node.___xxx_xx_x_x_xxx_xxxxxx.Id))
			{
				_______xx__x__x_____xx_x[node.___xxx_xx_x_x_xxx_xxxxxx.Id] = node;
			}
			__x_x__xx_xx__x_xx_xx_xx(parentId, node.___xxx_xx_x_x_xxx_xxxxxx.Id);
		}

		private float ColumnSpacing
		{
			get
			{
				// Horizontal step between tree levels. It is ten times the base unit, so a unit of
				// 12 gives a step of 120.
				return _xx__xx__xxx_xx_x_xxx * 10f;
			}
		}

		/// <summary>
		/// Walks a subtree depth-first and stacks nodes downward. Each descendant is placed
		/// directly below its parent, shifted one ColumnSpacing to the right for each level.
		/// Because y is passed by ref, siblings continue below the whole subtree of the previous
		/// sibling.
		/// </summary>
		private void LayoutRightColumn(int depth, Guid parentId, List<_x_x___x__xxxx____xxxx> nodes, float x, ref float y, ref float maxX)
		{
			if (nodes == null)
			{
				return;
			}
			foreach (_x_x___x__xxxx____xxxx node in nodes)
			{
				// When the check returns true for a node's Id, that node and all of its
				// descendants are skipped.
				if (!_xx_xx___xx_x_xxx_xx__x_(node.___xxx_xx_x_x_xxx_xxxxxx.Id))
				{
					PointF position = new PointF(x, y);
					PlaceNode(parentId, node, position, 1f);
					node._xx_______xx_xx______xxx = true;
					// The shared depth only grows here; it records the deepest level placed since
					// it was last reset.
					___x__xx__x__xxxxxx_x_x = Math.Max(___x__xx__x__xxxxxx_x_x, depth);
					// The y advance is height plus gap plus height times the factor. For example,
					// height 20, gap 10 and factor 0.5 give an advance of 20 + 10 + 10 = 40.
					y = y + (node.__xx_x__xx_xx_xx___x___x.Height + _xx_xx______x___x_xxx___ + node.__xx_x__xx_xx_xx___x___x.Height * _x_xx_xx___xx__xxx__x__x);
					maxX = Math.Max(maxX, x + ColumnSpacing);
					if (node._x_xxxxxxx__xxxxx__xxxx_ != null)
					{
						LayoutRightColumn(depth + 1, node.___xxx_xx_x_x_xxx_xxxxxx.Id, node._x_xxxxxxx__xxxxx__xxxx_, x + ColumnSpacing, ref y, ref maxX);
					}
				}
			}
		}

		/// <summary>
		/// Mirror of the right column that grows upward to the left, with each level shifted one
		/// ColumnSpacing further left.
		/// </summary>
		private void LayoutUpperLeftColumn(int depth, Guid parentId, List<_x_x___x__xxxx____xxxx> nodes, float x, ref float y, ref float minX)
		{
			if (nodes == null)
			{
				return;
			}
			// Reverse works in place, so the caller's list (the node's own child list) is
			// reordered every time this runs. The reversal puts the first item nearest the root
			// once y starts decreasing.
			nodes.Reverse();
			foreach (_x_x___x__xxxx____xxxx node in nodes)
			{
				if (!_xx_xx___xx_x_xxx_xx__x_(node.___xxx_xx_x_x_xxx_xxxxxx.Id))
				{
					PointF position = new PointF(x, y);
					PlaceNode(parentId, node, position, 1f);
					node.___x___xx___x____xxxx__ = true;
					___x__xx__x__xxxxxx_x_x = Math.Max(___x__xx__x__xxxxxx_x_x, depth);
					// The node is shifted by its negative width plus margin and its negative
					// height plus gap. This puts its box left of and above the point (x, y), in
					// the same way the root is shifted by half its size after being placed at the
					// center.
					node._x____xxxxx_xxxxx__xx(-node.__xx_x__xx_xx_xx___x___x.Width - ____x_xx___x_x__x__x_xx, -node.__xx_x__xx_xx_xx___x___x.Height - _xx_xx______x___x_xxx___);
					// Moving y upward by the same amount the right column uses keeps the spacing
					// symmetric.
					y = y - (node.__xx_x__xx_xx_xx___x___x.Height + _xx_xx______x___x_xxx___ + node.__xx_x__xx_xx_xx___x___x.Height * _x_xx_xx___xx__xxx__x__x);
					minX = Math.Min(minX, x - node.__xx_x__xx_xx_xx___x___x.Width - ____x_xx___x_x__x__x_xx);
					if (node.___xx__xx___x________xx != null)
					{
						LayoutUpperLeftColumn(depth + 1, node.___xxx_xx_x_x_xxx_xxxxxx.Id, node.___xx__xx___x________xx, x - ColumnSpacing, ref y, ref minX);
					}
				}
			}
		}

		/// <summary>
		/// Lists one level of nodes downward on the left and does not descend into their children.
		/// Unlike the other two walkers, it does not set a flag on the nodes.
		/// </summary>
		private void LayoutLowerLeftColumn(int depth, Guid parentId, List<_x_x___x__xxxx____xxxx> nodes, float x, ref float y, ref float minX)
		{
			if (nodes == null)
			{
				return;
			}
			foreach (_x_x___x__xxxx____xxxx node in nodes)
			{
				if (!_xx_xx___xx_x_xxx_xx__x_(node.___xxx_xx_x_x_xxx_xxxxxx.Id))
				{
					PointF position = new PointF(x, y);
					PlaceNode(parentId, node, position, 1f);
					___x__xx__x__xxxxxx_x_x = Math.Max(___x__xx__x__xxxxxx_x_x, depth);
					// Only the horizontal shift is applied here, so each box hangs to the left of
					// x with its top at y.
					node._x____xxxxx_xxxxx__xx(-node.__xx_x__xx_xx_xx___x___x.Width - ____x_xx___x_x__x__x_xx, 0f);
					y = y + (node.__xx_x__xx_xx_xx___x___x.Height + _xx_xx______x___x_xxx___ + node.__xx_x__xx_xx_xx___x___x.Height * _x_xx_xx___xx__xxx__x__x);
					minX = Math.Min(minX, x - node.__xx_x__xx_xx_xx___x___x.Width - ____x_xx___x_x__x__x_xx);
				}
			}
		}

		public override void _xxxxx__xx__x_xx__xx__xx()
		{
			base._xxxxx__xx__x_xx__xx__xx();
			_x__x_______xxx__x___x_x();
		}

		public override void __x__xx__x_xxxx_xx___x(int[] ___x_x__xxx_xxx__xx___x_, int __xx___xx__x__x_x_x__xx, bool ____x__xx_x_xxxxx__xxxxx)
		{
			// Resolves the active thought, builds the root node with three empty child lists and
			// registers it, all before any relations are read.
			Model.___xxxxx_x_xx___xx__xx_ activeThought = ___x_xx_xx_xx____xx__xx._x_x__x__xxxxx__xxxxxxxx;
			____x__xx_xxxx_x_x___xxx(activeThought.Id, __xx___xx__x__x_x_x__xx);
			_x_x___x__xxxx____xxxx activeNode = new _x_x___x__xxxx____xxxx(activeThought, Model.__x_xx____x_xx__x_xx_.__xxxx__xx__x, _xx__xx_xxx_xxx___x__.__xx_x_xxx___x_xxx_xx__x()._x_x_xxx_x_xx_x_xxxxx_x_, this, _xxxxxx_x__xx_x_x__xx_x.__x__xxxx_xx__x_xx__xxxx, _xxxxxx_x__xx_x_x__xx_x._xxxxxxx_x__x__xx_xx_xx, false, true, false, false);
			activeNode._x_xxxxxxx__xxxxx__xxxx_ = new List<_x_x___x__xxxx____xxxx>();
			activeNode.___xx__xx___x________xx = new List<_x_x___x__xxxx____xxxx>();
			activeNode._x_xx__x____x_x_x_xx_x_ = new List<_x_x___x__xxxx____xxxx>();
			_______xx__x__x_____xx_x[activeThought.Id] = activeNode;
			using (IEnumerator<Model.___xxx__xx_x_x_x_xxxx_x> enumerator = ___x_xx_xx_xx____xx__xx.___x_x__xxxx___xxx__xx_x.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Model.___xxx__xx_x_x_x_xxxx_x link = enumerator.Current;
					// Every link from the source collection is appended to the field in
					// enumeration order.
					___xxxx_xx__x_x_xxxx____.Add(link);
				}
			}
			Model.__x__x_xxxxx_x__x__x_xx.__x_xx_xx____xx___x_x relations = _xx__xx_xxx_xxx___x__.__x_x_xxx_xxxx__x_xx_(activeThought);
			// When there are no relations, the method returns early. The root is registered but
			// never placed, and the bounds are not updated.
			if (relations == null)
			{
				return;
			}
			relations.__xx_x_xxxxx__xxx____x(_xx__xx_xxx_xxx___x__._x_xxx_xx__xxx_xx_x___, this, 0, _xx__xx_xxx_xxx___x__.___x_xxx___x_xx_xx_x_xxx);
			Comparison<Model.___xxxxx_x_xx___xx__xx_> comparison = _x__xxx_x_xxx_x___xx____();
			// All three relation lists are sorted with the same comparison before they are handed
			// off, so the placement order follows that comparison.
			relations._xxxx_xx__xxxx__xxx___x.Sort(comparison);
			relations.__x_xx_xx_x___xxxxxxxxxx.Sort(comparison);
			relations._x_xxxxxx__xxx_xxxx_xx_x.Sort(comparison);
			_x_x__x____x_xx___x___xx(activeNode, relations._xxxx_xx__xxxx__xxx___x, Model.__x_xx____x_xx__x_xx_.__xx__xx_, __xx___xx__x__x_x_x__xx);
			_x_x__x____x_xx___x___xx(activeNode, relations.__x_xx_xx_x___xxxxxxxxxx, Model.__x_xx____x_xx__x_xx_.__x__xx, __xx___xx__x__x_x_x__xx);
			_x_x__x____x_xx___x___xx(activeNode, relations._x_xxxxxx__xxx_xxxx_xx_x, Model.__x_xx____x_xx__x_xx_.__x___xx, __xx___xx__x__x_x_x__xx);
			// The depth is reset before the column walkers run, so it reflects only this pass. The
			// root counts as depth 0 and its direct children as depth 1.
			___x__xx__x__xxxxxx_x_x = 0;
			PointF center = new PointF(_xxxxxx_x__xx_x_x__xx_x._x___xxxxxx_xxx_xx__x_xx / 2f, _xxxxxx_x__xx_x_x__xx_x._xxxx_x__xx___x_x__x_xx_ / 2f);
			activeNode._x_xxx_x_x_x__x_x__x_x__();
			// The root is placed at the view's center at 1.2 scale and then shifted back by half
			// its size, so it ends up centered.
			PlaceNode(Guid.Empty, activeNode, center, 1.2f);
			activeNode._x____xxxxx_xxxxx__xx(-activeNode.__xx_x__xx_xx_xx___x___x.Width / 2f, -activeNode.__xx_x__xx_xx_xx___x___x.Height / 2f);
			float rightX = ColumnSpacing + activeNode._xxxxx_x_x_xxx__x__x_x_x.X;
			// The right column starts 1.25 units below the root, and the upper-left column starts
			// one unit above it (0.8 × 1.25). For example, a unit of 40 gives +50 and −40, and the
			// lower-left column starts at +40.
			float rightY = ____x__xx___x__x_x_x_x_ * 1.25f + activeNode._xxxxx_x_x_xxx__x__x_x_x.Y;
			float rightMaxX = 0f;
			LayoutRightColumn(1, activeNode.___xxx_xx_x_x_xxx_xxxxxx.Id, activeNode._x_xxxxxxx__xxxxx__xxxx_, rightX, ref rightY, ref rightMaxX);
			float upperY = -____x__xx___x__x_x_x_x_ * 0.8f * 1.25f + activeNode._xxxxx_x_x_xxx__x__x_x_x.Y;
			float leftX = -ColumnSpacing + activeNode._xxxxx_x_x_xxx__x__x_x_x.X;
			float leftMinX = 0f;
			LayoutUpperLeftColumn(1, activeNode.___xxx_xx_x_x_xxx_xxxxxx.Id, activeNode.___xx__xx___x________xx, leftX, ref upperY, ref leftMinX);
			float lowerY = ____x__xx___x__x_x_x_x_ + activeNode._xxxxx_x_x_xxx__x__x_x_x.Y;
			leftX = -ColumnSpacing + activeNode._xxxxx_x_x_xxx__x__x_x_x.X;
			LayoutLowerLeftColumn(1, activeNode.___xxx_xx_x_x_xxx_xxxxxx.Id, activeNode._x_xx__x____x_x_x_xx_x_, leftX, ref lowerY, ref leftMinX);
			float minLeft = float.MaxValue;
			float maxRight = float.MinValue;
			float minTop = float.MaxValue;
			float maxBottom = float.MinValue;
			// Scans every node in the collection to find the outer edges of the finished layout.
			foreach (_x_x___x__xxxx____xxxx node in ___xxx__xx_xx_xx__x___x_)
			{
				minLeft = Math.Min(minLeft, node.__xx_x__xx_xx_xx___x___x.Left);
				maxRight = Math.Max(maxRight, node.__xx_x__xx_xx_xx___x___x.Right);
				minTop = Math.Min(minTop, node.__xx_x__xx_xx_xx___x___x.Top);
				maxBottom = Math.Max(maxBottom, node.__xx_x__xx_xx_xx___x___x.Bottom);
			}
			// The rectangle spans from half the width minus maxRight to half the width minus
			// minLeft. For example, width 800, minLeft 100 and maxRight 900 give a span from −500
			// to 300. Vertically, the range is inset by two units at each end.
			float rightSpace = _xxxxxx_x__xx_x_x__xx_x._x___xxxxxx_xxx_xx__x_xx - minLeft;
			float boundsLeft = -maxRight + _xxxxxx_x__xx_x_x__xx_x._x___xxxxxx_xxx_xx__x_xx / 2f;
			float boundsRight = rightSpace - _xxxxxx_x__xx_x_x__xx_x._x___xxxxxx_xxx_xx__x_xx / 2f;
			float bottomSpace = _xxxxxx_x__xx_x_x__xx_x._xxxx_x__xx___x_x__x_xx_ - minTop;
			float boundsTop = -maxBottom + ____x__xx___x__x_x_x_x_ * 2f;
			float boundsBottom = bottomSpace - ____x__xx___x__x_x_x_x_ * 2f;
			__xx_xxx____xxxxx_xx_ = new RectangleF(boundsLeft, boundsTop, boundsRight - boundsLeft, boundsBottom - boundsTop);
			// When the flag is set, the point field is clamped so that the root's box, offset by
			// that point, stays inside the reference rectangle.
			if (____x__xx_x_xxxxx__xxxxx)
			{
				float offsetX = 0f;
				float offsetY = 0f;
				if (_xx_x___x_xxx____xx_.X + activeNode.__xx_x__xx_xx_xx___x___x.Left < _xx__xx_xxx_xxx___x__._xxx_xx___x__xxxxxxx_x.Left)
				{
					_xx_x___x_xxx____xx_ = new PointF(_xx__xx_xxx_xxx___x__._xxx_xx___x__xxxxxxx_x.Left - activeNode.__xx_x__xx_xx_xx___x___x.Left, _xx_x___x_xxx____xx_.Y);
					offsetX = _xx__xx_xxx_xxx___x__._xxx_xx___x__xxxxxxx_x.Left - (_xx_x___x_xxx____xx_.X + activeNode.__xx_x__xx_xx_xx___x___x.Left);
				}
				// This check runs after the left check, so if the box is too wide to fit both
				// sides, right alignment wins. Likewise, the bottom check below wins over the top
				// check.
				if (_xx_x___x_xxx____xx_.X + activeNode.__xx_x__xx_xx_xx___x___x.Right >= _xx__xx_xxx_xxx___x__._xxx_xx___x__xxxxxxx_x.Right)
				{
					_xx_x___x_xxx____xx_ = new PointF(_xx__xx_xxx_xxx___x__._xxx_xx___x__xxxxxxx_x.Right - activeNode.__xx_x__xx_xx_xx___x___x.Right, _xx_x___x_xxx____xx_.Y);
					offsetX = _xx__xx_xxx_xxx___x__._xxx_xx___x__xxxxxxx_x.Right - (_xx_x___x_xxx____xx_.X + activeNode.__xx_x__xx_xx_xx___x___x.Right);
				}
				if (_xx_x___x_xxx____xx_.Y + activeNode.__xx_x__xx_xx_xx___x___x.Top < _xx__xx_xxx_xxx___x__._xxx_xx___x__xxxxxxx_x.Top)
				{
					_xx_x___x_xxx____xx_ = new PointF(_xx_x___x_xxx____xx_.X, _xx__xx_xxx_xxx___x__._xxx_xx___x__xxxxxxx_x.Top - activeNode.__xx_x__xx_xx_xx___x___x.Top);
					offsetY = _xx__xx_xxx_xxx___x__._xxx_xx___x__xxxxxxx_x.Top - (_xx_x___x_xxx____xx_.Y + activeNode.__xx_x__xx_xx_xx___x___x.Top);
				}
				if (_xx_x___x_xxx____xx_.Y + activeNode.__xx_x__xx_xx_xx___x___x.Bottom >= _xx__xx_xxx_xxx___x__._xxx_xx___x__xxxxxxx_x.Bottom)
				{
					_xx_x___x_xxx____xx_ = new PointF(_xx_x___x_xxx____xx_.X, _xx__xx_xxx_xxx___x__._xxx_xx___x__xxxxxxx_x.Bottom - activeNode.__xx_x__xx_xx_xx___x___x.Bottom);
					offsetY = _xxxxxx_x__xx_x_x__xx_x._xxxx_x__xx___x_x__x_xx_ - (_xx_x___x_xxx____xx_.Y + _xx__xx_xxx_xxx___x__._xxx_xx___x__xxxxxxx_x.Bottom);
				}
				center = new PointF(center.X + offsetX, center.Y + offsetY);
			}
		}

		public MindMapLayout()
		{
			// Runs the initialization step once when the object is created.
			__xx__xx_x__x___x____x_x();
		}
	}
}
