/*
 * Arranges a tree of nodes around one root. The root is placed and centred, and two sorted side
 * lists are set in two-column blocks on either vertical side of its bounds. The root's children
 * are measured, split into two groups of near-equal height, and laid out recursively to the right
 * and to the left. The layout override runs the steps in order: reset the per-pass state, build
 * the root and its children, place the root, place the side blocks, run MeasureSubtree to fill
 * _subtreeHeights, run LayoutRightSide and LayoutLeftSide (which read those heights), and finally
 * compute a rectangle from the bounds of every node in a collection. Link anchors are later
 * adjusted using a flag that the right-side layout sets on each node it places.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.__xx____x____xxxx_____xx;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx
{
    public class _xx____xxxx__x_x_x_x_x : __x_x_x_xx__x____x_xx_x_
    {
        private const float DefaultScale = 1f;

        /// <summary>
        /// Used twice: it scales the width subtracted from side-node connectors in PlaceSideNode,
        /// and the extra horizontal gap between the root and both child sides.
        /// </summary>
        private const float SideOffsetFactor = 0.9f;

        /// <summary>
        /// Ids already measured in the current pass, so MeasureSubtree measures a node only once
        /// even if it is reached through more than one parent list; it is recreated at the start of
        /// each layout pass.
        /// </summary>
        private HashSet<Guid> _measuredNodeIds;

        /// <summary>
        /// Vertical extent per node id, written by MeasureSubtree and read by LayoutRightSide,
        /// LayoutLeftSide and the left/right split. A leaf stores RowHeight, a parent stores the y
        /// distance its children consumed, and a parent with a null child list stores -17.
        /// </summary>
        private Dictionary<Guid, float> _subtreeHeights;

        public _xx____xxxx__x_x_x_x_x()
        {
            ___x__x__x___x_x_x__x_xx();
        }

        public override void __x__x__xx__x__x_xxx_xx_(__xxx_xxx_xxx__xx___xxxx context, float scale)
        {
            base.__x__x__xx__x__x_xxx_xx_(context, scale);
            __x_x___xx___x_xx_xxx_x();
        }

        public override void _x_xxx___x__x______xx__(_xxxx___x_xxxx_x_xxx___ node, bool select,
            bool animate)
        {
            // Compares the node's item with one held elsewhere, which picks between the two
            // branches below.
            bool isOtherNode = node.___xxxxx_xx_xx_x_xx__x_x.Id !=
                      _xxxx_xx_x___x_xxxx__x_.___xx_x_x___xx___xx__x_x.Id;
            // Captured before the call on the next line, so the else branch acts on the state as
            // it was before that call.
            bool wasMarked = _xxxx_xx_x___x_xxxx__x_.__xxx__x____xx_____x(node.___xxxxx_xx_xx_x_xx__x_x.Id);
            _xxxx_xx_x___x_xxxx__x_.____xxxxxxx_x_x_x____xx_(node.___xxxxx_xx_xx_x_xx__x_x.Id);
            if (isOtherNode)
            {
                _xxxx_xx_x___x_xxxx__x_._x_____x___x____x_x_x_x(node.___xxxxx_xx_xx_x_xx__x_x);
                _xxxx_xx_x___x_xxxx__x_._xx__xx_xx_xxx__x__xxx();
                _xxxx_xx_x___x_xxxx__x_._x_x_xx__xxx_____xxxx_x(node.___xxxxx_xx_xx_x_xx__x_x);
            }
            else
            {
                _xxxx_xx_x___x_xxxx__x_._xx__xx_xx_xxx__x__xxx();
                if (wasMarked)
                {
                    _xxxx_xx_x___x_xxxx__x_.__x__xx__xxxx_xx_xx_xxxx(animate);
                }
            }
        }

        public override bool __x_x_xxx_x_x_xx_____xx_()
        {
            return true;
        }

        /// <summary>
        /// Gives a tree node its geometry, registers it and links it to its parent. The connector
        /// length defaults to SiblingIndent, leaves get -1, and the root item always gets
        /// LevelIndent * 1.3, which overrides the leaf case.
        /// </summary>
        private void PlaceNode(Guid parentId, _xxxx___x_xxxx_x_xxx___ node,
            _xxxx____x_xxx___xx_xxxx position, bool isLeaf, float scale = 1f)
        {
            float connectorLength = SiblingIndent;
            if (isLeaf)
            {
                connectorLength = -1f;
            }

            if (__x___x__xx___x___xx____._______xxx_xx__xxx_xx_x.Id == node.___xxxxx_xx_xx_x_xx__x_x.Id)
            {
                connectorLength = LevelIndent * 1.3f;
            }

            node._xx_xx__x_xxxx_x_x__x_(this, ___xxx___x_x_x__x____x__,
                __x_x_x_xx__x____x_xx_x_._x_x_x___xxxxxxx_x_x_x_x, __x_x_x_xx__x____x_xx_x_.__x__x____x__xx___x_x,
                position, scale, connectorLength, false);
            // Only the first node stored for an id is kept; a later placement of the same id still
            // updates geometry but does not replace the registered node.
            if (!_x_xx___xxx_____xx_xx__.ContainsKey(node.___xxxxx_xx_xx_x_xx__x_x.Id))
            {
                _x_xx___xxx_____xx_xx__[
                        node.___xxxxx_xx_xx_x_xx__x_x.Id] =
                    node;
            }

            // Guid.Empty means no parent link is made; the root and the top-level side calls pass
            // it because the root links are made separately during the split.
            if (parentId != Guid.Empty)
            {
                ___xx__x__x___x_x___x___(parentId, node.___xxxxx_xx_xx_x_xx__x_x.Id);
            }
        }

        /// <summary>
        /// Records the node as measured and returns one row's height; the position argument does
        /// not affect the result.
        /// </summary>
        private float MeasureLeaf(_xxxx___x_xxxx_x_xxx___ node,
            _xxxx____x_xxx___xx_xxxx position)
        {
            if (_measuredNodeIds == null)
            {
                _measuredNodeIds = new HashSet<Guid>();
            }

            _measuredNodeIds.Add(node.___xxxxx_xx_xx_x_xx__x_x.Id);
            return RowHeight;
        }

        /// <summary>
        /// One row's vertical size: (1.15 plus a base-class value) times (a static measure of the
        /// style plus a field). Every leaf band and every half-row shift in this class derives from
        /// it.
        /// </summary>
        private float RowHeight
        {
            get
            {
                return (1.15f + __x_x_x_xx__x____x_xx_x_._x_x_x__xx___xxxx_xx_x__) * (_xxxx___x_xxxx_x_xxx___.
                    __xxxx___x_xxx_xxxxxxx(___xxx___x_x_x__x____x__,
                        __x_x_x_xx__x____x_xx_x_.__x__x____x__xx___x_x) + _xx_x_xxx__xx_xxxxx_xxx_);
            }
        }

        /// <summary>
        /// Horizontal step between tree levels; SiblingIndent is 70% of it. For example, a field
        /// value of 2 gives LevelIndent 20 and SiblingIndent 14.
        /// </summary>
        private float LevelIndent
        {
            get { return _x____x_xxxx___xx___x_x * 10f; }
        }

        private float SiblingIndent
        {
            get { return LevelIndent * 0.7f; }
        }

        /// <summary>
        /// Walks the children depth-first, advancing y as each unmeasured child takes space, and
        /// stores the total advance as the parent's height. For example, three leaves with
        /// RowHeight 20 advance y by 60, so the parent stores 60.
        /// </summary>
        private void MeasureSubtree(int depth, Guid parentId,
            List<_xxxx___x_xxxx_x_xxx___> children, float x, ref float y)
        {
            if (children == null)
            {
                _subtreeHeights[parentId] = -17f;
                return;
            }

            // Kept so the parent's height is the difference between the final y and this start.
            float startY = y;
            foreach (_xxxx___x_xxxx_x_xxx___ child in children)
            {
                if (!_measuredNodeIds.Contains(child.___xxxxx_xx_xx_x_xx__x_x.Id))
                {
                    _xxxx____x_xxx___xx_xxxx position = new _xxxx____x_xxx___xx_xxxx(x,
                        y);
                    float leafHeight = MeasureLeaf(child, position);
                    child._xx_x_xxx__xxxx_xxxx_x_x = true;
                    // Tracks the deepest level reached; the layout pass resets this field to 0
                    // before measuring.
                    _____________x_x___xxx = Math.Max(_____________x_x___xxx, depth);
                    y = y + leafHeight;
                    if (child.__xxxxxxx___xx_x_x_xx_x != null && child.__xxxxxxx___xx_x_x_xx_x.Count > 0)
                    {
                        // A child that has children does not count its own row. Its band is a
                        // fixed gap of eight times the field plus whatever its own subtree
                        // consumes, and the recursive call stores that child's height under its
                        // id.
                        y = y - leafHeight;
                        y = y + _xx_x_xxx__xx_xxxxx_xxx_ * 8f;
                        MeasureSubtree(depth + 1,
                            child.___xxxxx_xx_xx_x_xx__x_x.Id,
                            child.__xxxxxxx___xx_x_x_xx_x, x + LevelIndent,
                            ref y);
                    }
                    else
                    {
                        _subtreeHeights[child.___xxxxx_xx_xx_x_xx__x_x.Id] = RowHeight;
                    }
                }
            }

            float height = y - startY;
            _subtreeHeights[parentId] = height;
        }

        /// <summary>
        /// Lays the children out top to bottom at column x, in post-order. A child's subtree is
        /// placed first, then the child is positioned at the middle of the band it used, measured
        /// back from the current y by its stored height. Returns the y after the last child, so
        /// callers can continue below it.
        /// </summary>
        private float LayoutRightSide(int depth, Guid parentId,
            List<_xxxx___x_xxxx_x_xxx___> children, float x, float y,
            ref float maxX)
        {
            if (children == null)
            {
                return y;
            }

            foreach (_xxxx___x_xxxx_x_xxx___ child in children)
            {
                // Children the base-class check rejects are skipped entirely and take no vertical
                // space.
                if (!__xx_____x__x_xx_xx_x(child.___xxxxx_xx_xx_x_xx__x_x.Id))
                {
                    float height = 0f;
                    if (_subtreeHeights.ContainsKey(child.___xxxxx_xx_xx_x_xx__x_x.Id))
                    {
                        height = _subtreeHeights[child.___xxxxx_xx_xx_x_xx__x_x.Id];
                    }
                    else
                    {
                        height = RowHeight;
                    }

                    // Grows the caller's right extent by one level beyond this column.
                    maxX = Math.Max(maxX,
                        x + LevelIndent);

                    bool isLeaf = true;
                    if (child.__xxxxxxx___xx_x_x_xx_x != null && child.__xxxxxxx___xx_x_x_xx_x.Count > 0)
                    {
                        // Subtrees step right by 1.2 levels, and the returned y continues below
                        // the deepest grandchild before a gap of four times the field is added.
                        y = LayoutRightSide(depth + 1,
                            child.___xxxxx_xx_xx_x_xx__x_x.Id,
                            child.__xxxxxxx___xx_x_x_xx_x, x + LevelIndent * 1.2f,
                            y,
                            ref maxX);
                        y += _xx_x_xxx__xx_xxxxx_xxx_ * 4f;
                        isLeaf = false;
                    }
                    else
                    {
                        y += height;
                    }

                    // For a leaf, y - height / 2 is the centre of the band just added; for a
                    // parent it is height / 2 above the y reached after its subtree.
                    _xxxx____x_xxx___xx_xxxx position =
                        new _xxxx____x_xxx___xx_xxxx(x, y - height / 2f);
                    PlaceNode(parentId, child, position, isLeaf);
                    // This flag is what AdjustLinkEnd reads to give right-side nodes a different
                    // link anchor.
                    child.__x_xx_xxx__x_x_x__x_xxx = true;
                    if (child.__xxxxxxx___xx_x_x_xx_x != null && child.__xxxxxxx___xx_x_x_xx_x.Count > 0)
                    {
                        // Parents are raised by half a row relative to the computed centre.
                        child.____xxx__x____x__xx___x(0f, -RowHeight / 2f);
                    }
                }
            }

            return y;
        }

        /// <summary>
        /// Mirror of LayoutRightSide: subtrees step left by 1.2 levels. After placement, each node
        /// is moved left by a bounds value of its own plus a field, so it sits to the left of its
        /// anchor x. Unlike the right side, maxX is never updated here.
        /// </summary>
        private float LayoutLeftSide(int depth, Guid parentId,
            List<_xxxx___x_xxxx_x_xxx___> children, float x, float y,
            ref float maxX)
        {
            if (children == null)
            {
                return y;
            }

            foreach (_xxxx___x_xxxx_x_xxx___ child in
                     children)
            {
                if (!__xx_____x__x_xx_xx_x(child.___xxxxx_xx_xx_x_xx__x_x.Id))
                {
                    float height = 0f;
                    if (_subtreeHeights.ContainsKey(child.___xxxxx_xx_xx_x_xx__x_x.Id))
                    {
                        height = _subtreeHeights[child.___xxxxx_xx_xx_x_xx__x_x.Id];
                    }
                    else
                    {
                        height = RowHeight;
                    }

                    bool isLeaf = true;
                    if (child.__xxxxxxx___xx_x_x_xx_x != null && child.__xxxxxxx___xx_x_x_xx_x.Count > 0)
                    {
                        y = LayoutLeftSide(depth + 1,
                            child.___xxxxx_xx_xx_x_xx__x_x.Id,
                            child.__xxxxxxx___xx_x_x_xx_x, x - LevelIndent * 1.2f,
                            y, ref maxX);
                        y += _xx_x_xxx__xx_xxxxx_xxx_ * 4f;
                        isLeaf = false;
                    }
                    else
                    {
                        y += height;
                    }

                    _xxxx____x_xxx___xx_xxxx position = new
                        _xxxx____x_xxx___xx_xxxx(x, y - height / 2f);
                    PlaceNode(parentId, child, position, isLeaf);
                    child._xx______xx____x____xx_x = true;
                    if (child.__xxxxxxx___xx_x_x_xx_x != null && child.__xxxxxxx___xx_x_x_xx_x.Count > 0)
                    {
                        child.____xxx__x____x__xx___x(0f, -RowHeight / 2f);
                    }

                    // Runs after PlaceNode has given the node its bounds, since the shift amount
                    // is read from those bounds.
                    child.____xxx__x____x__xx___x(
                        -child._xxxxxxxx__xx_x__xxxxxx_._x_xxx_____x__x_xxx___x_ - _xx_x_xxx___xx__xxxxxxx_,
                        0f);
                }
            }

            return y;
        }

        /// <summary>
        /// Only links of the one kind checked are changed. Their end gets one anchor by default, or
        /// the other if the node was placed by LayoutRightSide.
        /// </summary>
        private void AdjustLinkEnd(ref ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x anchor,
            _xx_xxxxx__xxx_xx_x_xx_x kind, _xxxx___x_xxxx_x_xxx___ node)
        {
            if (kind == _xx_xxxxx__xxx_xx_x_xx_x.___xxx___xxxx_x___x__x)
            {
                anchor =
                    ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x._x___x__xx_x_____x_xx;
                if (node.__x_xx_xxx__x_x_x__x_xxx)
                {
                    anchor =
                        ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x._xxxxx__xx___x_xx__x_x_;
                }
            }
        }

        public override void _xxxxx___x_x_x_xx__x____(_xxxx___x_xxxx_x_xxx___ fromNode,
            _xxxx___x_xxxx_x_xxx___ toNode, _xx_xxxxx__xxx_xx_x_xx_x kind,
            out ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x fromAnchor,
            out ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x toAnchor)
        {
            // The base anchors are computed first and then refined per end, so both out values are
            // always assigned before the adjustments.
            base._xxxxx___x_x_x_xx__x____(fromNode, toNode, kind,
                out fromAnchor, out toAnchor);
            AdjustLinkEnd(ref fromAnchor, kind,
                fromNode);
            AdjustLinkEnd(ref toAnchor, kind,
                toNode);

            // When either end is the node whose id matches the field, both anchors are forced to
            // the same value, overriding the per-end choice above.
            if (kind == _xx_xxxxx__xxx_xx_x_xx_x.___xxx___xxxx_x___x__x)
            {
                if (_xx___x__x__x__x__xxx__x == fromNode.___xxxxx_xx_xx_x_xx__x_x.Id ||
                    _xx___x__x__x__x__xxx__x == toNode.___xxxxx_xx_xx_x_xx__x_x.Id)
                {
                    fromAnchor =
                        ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x._x___x__xx_x_____x_xx;
                    toAnchor = ____xx__x__xxx_x__xxx__x._xx_x_xxxx_xx_xx_______x
                        ._x___x__xx_x_____x_xx;
                }
            }
        }

        public override void __x__x______xxx__x__x()
        {
            base.__x__x______xxx__x__x();
            __x_x___xxx__xx___x__xxx();
        }

        /// <summary>
        /// Places a list of items as a two-column block next to rootBounds. Direction -1 uses one
        /// vertical edge of the bounds and +1 the other, and the block is offset further away from
        /// the bounds as shown in offsetY.
        /// </summary>
        public void _xx___xxx_____x____xx__x(Guid parentId, List<_xx_xx_x__x_x_xx_xx_xxx_> items,
            _xx__xxx__xx_xx____xx rootBounds, float direction)
        {
            // The column pitch is SiblingIndent * 3.6, and the second column starts half of it to
            // the right. With fewer than two items, the width is halved, which moves the origin's
            // x but leaves the offset at the same value.
            float columnWidth = SiblingIndent * 2f * 1.2f * 1.5f;
            float columnOffset = columnWidth / 2f;
            int slotCount = items.Count;
            if (slotCount < 2)
            {
                columnWidth /= 2f;
                columnOffset = columnWidth;
            }

            // Rounding an odd count up to even makes the first column the longer one. For example,
            // 5 items give slotCount 6: indices 0-2 go in the first column and 3-4 in the second.
            if (slotCount % 2 == 1)
            {
                slotCount++;
            }

            float rowHeight = RowHeight * 1f;
            float baseY = direction < 0f
                ? rootBounds.___xx__xxxx______xxx____
                : rootBounds._xx_xxx____x_x___x_xxxx_;
            // With direction +1, the block starts two rows past the edge. With -1, it starts
            // slotCount / 2 + 2 rows before the edge, so the tallest column ends two rows short of
            // it; for 5 items that is 5 rows back.
            float offsetY = direction * rowHeight * ((direction < 0f ? slotCount / 2 : 0) + 2);
            // The block's x origin is an x coordinate derived from rootBounds by a static helper,
            // minus half the column width.
            _xxxx____x_xxx___xx_xxxx origin = new _xxxx____x_xxx___xx_xxxx(__xx____x____xxxx_____xx._x____xxx___x__x___xxx.
                    _x__xx___xx_x__x_x_x_x__(rootBounds)._x_xxxxx__xx__x_xx__xx_ - columnWidth / 2f,
                baseY + offsetY);
            int index = 0;
            foreach (_xx_xx_x__x_x_xx_xx_xxx_ item in items)
            {
                if (index >= items.Count)
                {
                    return;
                }

                float dx = 0f;
                float dy = index * rowHeight;
                if (index >= slotCount / 2)
                {
                    dx = columnOffset;
                    dy = (index - slotCount / 2) * rowHeight;
                }

                // The link kind given to the new node depends on the side; the +1 side uses the
                // same kind that the anchor logic treats specially.
                _xxxx___x_xxxx_x_xxx___ itemNode = new _xxxx___x_xxxx_x_xxx___(item,
                    direction > 0f
                        ? _xx_xxxxx__xxx_xx_x_xx_x.___xxx___xxxx_x___x__x
                        : _xx_xxxxx__xxx_xx_x_xx_x.____x__x__x_x__xx__x,
                    _xxxx_xx_x___x_xxxx__x_._x__x___xxxx____x_xxxx__().
                        ____x_x___x__xx_xxx_, this,
                    ___xxx___x_x_x__x____x__.__x___x___x___xxxxxx____,
                    ___xxx___x_x_x__x____x__._x_x_x_x_xx_x______xx__ * 1f,
                    false, false, false, false);

                PlaceSideNode(parentId, itemNode,
                    new _xxxx____x_xxx___xx_xxxx(origin._x_xxxxx__xx__x_xx__xx_ + dx, origin._xxx_xxxx___x_xx_xxx__x_ + dy),
                    columnOffset);

                index++;
            }
        }

        /// <summary>
        /// Same registration and linking as PlaceNode, but at scale 1 with the final flag set. The
        /// connector is shortened by 0.9 times a style value.
        /// </summary>
        private void PlaceSideNode(Guid parentId, _xxxx___x_xxxx_x_xxx___ node, _xxxx____x_xxx___xx_xxxx position, float connectorLength)
        {
            node._xx_xx__x_xxxx_x_x__x_(this, ___xxx___x_x_x__x____x__,
                __x_x_x_xx__x____x_xx_x_._x_x_x___xxxxxxx_x_x_x_x, __x_x_x_xx__x____x_xx_x_.__x__x____x__xx___x_x,
                position, 1f,
                connectorLength - ___xxx___x_x_x__x____x__._x_x_x_x_xx_x______xx__ * SideOffsetFactor, true);

            if (!_x_xx___xxx_____xx_xx__.ContainsKey(
                    node.___xxxxx_xx_xx_x_xx__x_x.Id))
            {
                _x_xx___xxx_____xx_xx__
                [node.___xxxxx_xx_xx_x_xx__x_x.Id] = node;
            }

            if (parentId != Guid.Empty)
            {
                ___xx__x__x___x_x___x___(parentId, node.___xxxxx_xx_xx_x_xx__x_x.Id);
            }
        }
        
        public override void _xx_xxxxx_____x_xxxxx__x(int[] path, int depth, bool animate)
        {
            // Per-pass state is rebuilt here; MeasureSubtree and the layout methods assume these
            // are non-null.
            _subtreeHeights = new Dictionary<Guid, float>();
            _measuredNodeIds = new HashSet<Guid>();
            _xx_xx_x__x_x_xx_xx_xxx_ rootThought = __x___x__xx___x___xx____._______xxx_xx__xxx_xx_x;
            _xxxx___x_xxxx_x_xxx___ root = new _xxxx___x_xxxx_x_xxx___(rootThought, _xx_xxxxx__xxx_xx_x_xx_x.
                _x__xx_xxx_x_x_x__x__x_, _xxxx_xx_x___x_xxxx__x_._x__x___xxxx____x_xxxx__().____x_x___x__xx_xxx_,
                this, ___xxx___x_x_x__x____x__.__x___x___x___xxxxxx____,
                ___xxx___x_x_x__x____x__._x_x_x_x_xx_x______xx__, false, true, false,
                false)
            {
                __xxxxxxx___xx_x_x_xx_x = new List<_xxxx___x_xxxx_x_xxx___>(),
                __xxxx___x___xx_xx__xx__ = new List<_xxxx___x_xxxx_x_xxx___>(),
                _____xxx___x_xx_xxxx_x_ = new List<_xxxx___x_xxxx_x_xxx___>()
            };
            // Registered unconditionally, so the root is in the map even if the method returns
            // early below.
            _x_xx___xxx_____xx_xx__[rootThought.Id] = root;
            foreach (_xx__x____x__xx_xxxx___x link in __x___x__xx___x___xx____.___x___x__x_x_xxxxx_x_x)
            {
                _xx___xxx__xx__x___x_x.Add(link);
            }

            __x_xx_x___xx_______x_._x_x_x_____xxxxxxxxx_xxx neighborhood =
                _xxxx_xx_x___x_xxxx__x_._xx_x__xx_____xxxxx_xx_x(rootThought);
            // Without a neighbourhood for the root, nothing beyond the root is built or placed and
            // the final rectangle is not recomputed.
            if (neighborhood == null)
            {
                return;
            }

            neighborhood.__x___xx_xx___x__x__xx_x(
                _xxxx_xx_x___x_xxxx__x_.___x_xx_x_xx_x__xxxxx_x,
                this, 0,
                _xxxx_xx_x___x_xxxx__x_.__x__x_xxx___x__xxx___);
            // The same comparison orders all three lists, so the child list and both side blocks
            // are laid out in that order.
            Comparison<_xx_xx_x__x_x_xx_xx_xxx_> comparison = _x_x_x_xxxx_xx_xxxx___();
            neighborhood.__xx_x_xxx_x___x__x____.Sort(comparison);
            neighborhood.____x__x_xxxx_x__x___xx_.Sort(comparison);
            neighborhood.__xxxx___xx__x_x_xxxxx__.Sort(comparison);
            _x_xx______xxxx_xxx(root, neighborhood.__xx_x_xxx_x___x__x____,
                _xx_xxxxx__xxx_xx_x_xx_x.___x__x_______x___x_, 0);
            // Reset before MeasureSubtree, which raises this field to the deepest level it visits.
            _____________x_x___xxx = 0;
            _xxxx____x_xxx___xx_xxxx center = new _xxxx____x_xxx___xx_xxxx(___xxx___x_x_x__x____x__
                .__x_x___xxx_xxx_x_______ / 2f,
                ___xxx___x_x_x__x____x__.__x_xx_xxx_x_x_x_x_xx___ / 2f);
            root._____xxx_xx__xxxxx___x_x();
            // The root is placed at half of two style dimensions, at scale 1.2 and with no parent,
            // then moved back by half of two of its bounds values.
            PlaceNode(Guid.Empty, root, center, false, 1.2f);
            _xxxx___x_xxxx_x_xxx___ movedRoot = root;
            float shiftX =
                -root._xxxxxxxx__xx_x__xxxxxx_
                    ._x_xxx_____x__x_xxx___x_ / 2f;
            _xx__xxx__xx_xx____xx bounds = root._xxxxxxxx__xx_x__xxxxxx_;
            float shiftY = -bounds._x___xx__xxx__xx_x_____ / 2f;
            movedRoot.____xxx__x____x__xx___x(shiftX, shiftY);
            // Side blocks use the root's bounds after the shift: one list goes on the -1 side and
            // the other on the +1 side.
            _xx___xxx_____x____xx__x(
                neighborhood._______xxx_xx__xxx_xx_x.Id,
                neighborhood.____x__x_xxxx_x__x___xx_,
                root._xxxxxxxx__xx_x__xxxxxx_, -1f);
            _xx___xxx_____x____xx__x(
                neighborhood._______xxx_xx__xxx_xx_x.Id,
                neighborhood.__xxxx___xx__x_x_xxxxx__,
                root._xxxxxxxx__xx_x__xxxxxx_, 1f);
            float indent =
                LevelIndent;
            float margin =
                __xxxxxxx__xxxxxx_x__xxx;
            _xxxx____x_xxx___xx_xxxx start = root._x_x_xxxx____xxxxx____x_;
            float x = start._x_xxxxx__xx__x_xx__xx_ + indent;
            start = root._x_x_xxxx____xxxxx____x_;
            float y = start._xxx_xxxx___x_xx_xxx__x_ + margin;
            float rightExtent = 0f;
            // Measuring starts at depth 1 and one level in from the root's x; only the heights it
            // stores matter afterwards, not the final y.
            MeasureSubtree(1, root.___xxxxx_xx_xx_x_xx__x_x.Id, root.__xxxxxxx___xx_x_x_xx_x, x, ref y);
            float totalHeight = 0f;
            List<_xxxx___x_xxxx_x_xxx___> measuredChildren = new List<_xxxx___x_xxxx_x_xxx___>();
            // Only children that received a height take part in the split; totalHeight is their
            // sum.
            foreach (_xxxx___x_xxxx_x_xxx___ child in root.__xxxxxxx___xx_x_x_xx_x)
            {
                if (_subtreeHeights.ContainsKey(child.___xxxxx_xx_xx_x_xx__x_x.Id))
                {
                    float childHeight = _subtreeHeights[child.___xxxxx_xx_xx_x_xx__x_x.Id];
                    measuredChildren.Add(child);
                    totalHeight += childHeight;
                }
            }

            float halfHeight = totalHeight / 2f;
            float bestDistance = float.MaxValue;
            int splitIndex = -1;
            float runningHeight = 0f;
            int childIndex = 0;
            // Picks the child whose running height is closest to half of the total; a strict
            // comparison keeps the earliest on ties. For example, heights 40, 20 and 60 give a
            // half of 60 and prefixes 40, 60 and 120, so the split index is 1: the first two go
            // left and the third goes right.
            foreach (_xxxx___x_xxxx_x_xxx___ child in root.__xxxxxxx___xx_x_x_xx_x)
            {
                if (_subtreeHeights.ContainsKey(
                        child.___xxxxx_xx_xx_x_xx__x_x.Id))
                {
                    float childHeight =
                        _subtreeHeights[child.___xxxxx_xx_xx_x_xx__x_x.Id];
                    runningHeight += childHeight;
                    float distance = Math.Abs(runningHeight - halfHeight);
                    if (distance < bestDistance)
                    {
                        bestDistance = distance;
                        splitIndex = childIndex;
                    }
                }

                childIndex++;
            }

            List<_xxxx___x_xxxx_x_xxx___> leftChildren = new List<_xxxx___x_xxxx_x_xxx___>();
            float leftHeight = 0f;
            List<_xxxx___x_xxxx_x_xxx___> rightChildren = new List<_xxxx___x_xxxx_x_xxx___>();
            float rightHeight = 0f;
            for (int i = 0; i < measuredChildren.Count; i++)
            {
                _xxxx___x_xxxx_x_xxx___ child = measuredChildren[i];
                float childHeight =
                    _subtreeHeights[child.___xxxxx_xx_xx_x_xx__x_x.Id];
                // Every measured child is linked to the root whichever side it goes to, because
                // the layout calls below pass Guid.Empty as the parent.
                if (i <= splitIndex)
                {
                    leftChildren.Add(child);
                    leftHeight += childHeight;
                    ___xx__x__x___x_x___x___(root.___xxxxx_xx_xx_x_xx__x_x.Id,
                        child.___xxxxx_xx_xx_x_xx__x_x.Id);
                }
                else
                {
                    rightChildren.Add(child);
                    rightHeight += childHeight;
                    ___xx__x__x___x_x___x___(root.___xxxxx_xx_xx_x_xx__x_x.Id,
                        child.___xxxxx_xx_xx_x_xx__x_x.Id);
                }
            }

            // A lone group is always drawn on the right: if the split leaves the right side empty,
            // the groups are swapped.
            if (rightChildren.Count == 0)
            {
                rightChildren = leftChildren;
                rightHeight = leftHeight;
                leftChildren = new List<_xxxx___x_xxxx_x_xxx___>();
            }

            float sideOffset =
                SideOffsetFactor * SiblingIndent;
            start = root._x_x_xxxx____xxxxx____x_;
            x = start._x_xxxxx__xx__x_xx__xx_ + LevelIndent + sideOffset;
            start = root._x_x_xxxx____xxxxx____x_;
            // Each side is centred vertically on the root by starting half of that side's height
            // above the root's y, raised by a further three quarters of a row, and is offset
            // horizontally by one level plus the side gap.
            y = margin + start._xxx_xxxx___x_xx_xxx__x_ - rightHeight / 2f -
                         RowHeight * 0.75f;
            LayoutRightSide(1, Guid.Empty, rightChildren, x, y, ref rightExtent);
            start = root._x_x_xxxx____xxxxx____x_;
            x = start._x_xxxxx__xx__x_xx__xx_ - LevelIndent - sideOffset;
            start = root._x_x_xxxx____xxxxx____x_;
            y = margin + start._xxx_xxxx___x_xx_xxx__x_ - leftHeight / 2f -
                   RowHeight * 0.75f;
            float leftExtent = 0f;
            LayoutLeftSide(1, Guid.Empty, leftChildren, x, y, ref leftExtent);
            float minLeft = float.MaxValue;
            float maxRight = float.MinValue;
            float minTop = float.MaxValue;
            float maxBottom = float.MinValue;
            // Collects the extreme edges over all nodes in the collection; with no nodes, the
            // MaxValue and MinValue seeds go into the rectangle unchanged.
            foreach (_xxxx___x_xxxx_x_xxx___ node in _____x_x___xxx__x_____)
            {
                float previousLeft = minLeft;
                bounds = node._xxxxxxxx__xx_x__xxxxxx_;
                minLeft = Math.Min(previousLeft, bounds._x__x_______xx__x_xxx___);
                float previousRight = maxRight;
                bounds = node._xxxxxxxx__xx_x__xxxxxx_;
                maxRight = Math.Max(previousRight, bounds._xx_xx_xxx_xxxxx_x__x_xx);
                float previousTop = minTop;
                bounds = node._xxxxxxxx__xx_x__xxxxxx_;
                minTop = Math.Min(previousTop, bounds.___xx__xxxx______xxx____);
                float previousBottom = maxBottom;
                bounds = node._xxxxxxxx__xx_x__xxxxxx_;
                maxBottom = Math.Max(previousBottom, bounds._xx_xxx____x_x___x_xxxx_);
            }

            // The stored rectangle is derived from the node extremes and the style size. For
            // example, with a width of 1000, minLeft 100 and maxRight 700, left = -700 + 500 =
            // -200 and right = 1000 - 100 - 500 = 400, giving a width of 600; top and bottom use
            // twice the margin field instead of half the height.
            float rightSpace =
                ___xxx___x_x_x__x____x__.__x_x___xxx_xxx_x_______ - minLeft;
            float left = -maxRight + ___xxx___x_x_x__x____x__.__x_x___xxx_xxx_x_______ / 2f;
            float right = rightSpace - ___xxx___x_x_x__x____x__.__x_x___xxx_xxx_x_______ / 2f;
            float bottomSpace = ___xxx___x_x_x__x____x__.__x_xx_xxx_x_x_x_x_xx___ - minTop;
            float top = -maxBottom + __xxxxxxx__xxxxxx_x__xxx * 2f;
            float bottom = bottomSpace - __xxxxxxx__xxxxxx_x__xxx * 2f;
            _x_x_x_x__xxxx__xx___xx = new _xx__xxx__xx_xx____xx(left, top, right - left, bottom - top);
        }
    }
}
