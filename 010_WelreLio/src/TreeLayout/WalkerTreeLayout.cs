/*
 * Arranges the active thought and its related thoughts as a horizontal tree around the viewport
 * centre. ArrangeTree loads the active thought and builds a central root node. It fills the root's
 * child, parent and jump lists from the layout result. Children are then placed to the right
 * stacking downward, parents to the left stacking upward, and jumps to the left below the root.
 * Every placement goes through SetItemPosition, which records the node in the shared _nodes map
 * and links it to its parent id, and the final node bounds give LastRect and, if asked, a scroll
 * and pan correction.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using WelreLio.Layout.Forces;
using WelreLio.Rendering;
using WelreLio.ThoughtNode.Model;

namespace WelreLio.TreeLayout
{
    public class WalkerTreeLayout : LayerCanvas
    {
        private const float _defaultFieldWidth = 1.25F;

        public override void ApplyLayout(RenderSurface context, float dpiX)
        {
            base.ApplyLayout(context, dpiX);

            RefreshNodes();
        }

        public override bool CanAnimate()
        {
            return true;
        }

        /// <summary>
        /// Changes the orientation only for jump edges; other relations keep what the base
        /// RouteEdge chose. An endpoint that is itself a jump node gets EntryBlock, any other
        /// endpoint (such as the central root) gets BasicBlock.
        /// </summary>
        private void UpdateDragBox(ref OverlayAnimator.Orientation layout, ThoughtRelation relation, ForceLayout info)
        {
            if (relation == ThoughtRelation.Jump)
            {
                if (info.Relation == ThoughtRelation.Jump)
                {
                    layout = OverlayAnimator.Orientation.EntryBlock;
                }
                else
                {
                    layout = OverlayAnimator.Orientation.BasicBlock;
                }
            }
        }

        /// <summary>
        /// The base routing runs first so both out values are assigned before the jump override
        /// adjusts each end independently.
        /// </summary>
        public override void RouteEdge(ForceLayout from, ForceLayout to, ThoughtRelation relation, out OverlayAnimator.Orientation leftLayout, out OverlayAnimator.Orientation rightLayout)
        {
            base.RouteEdge(from, to, relation, out leftLayout, out rightLayout);

            UpdateDragBox(ref leftLayout, relation, from);
            UpdateDragBox(ref rightLayout, relation, to);
        }

        /// <summary>
        /// Applies position and scale to the node, then links it under key. Guid.Empty is passed as
        /// key for the root. A node already present in _nodes is not replaced, so the first
        /// ForceLayout registered for an id stays the stored one.
        /// </summary>
        private void SetItemPosition(Guid key, ForceLayout kt, ColorValue pos, float scale = 1f)
        {
            kt.SetNodeProperties(this, Viewport, LayerCanvas.DefaultStyle, LayerCanvas.DefaultTheme, pos, scale, -1f, false);

            if (!_nodes.ContainsKey(((Thought)kt.TableInfo).Id))
            {
                _nodes[((Thought)kt.TableInfo).Id] = kt;
            }

            LinkNodes(key, ((Thought)kt.TableInfo).Id);
        }

        /// <summary>
        /// Horizontal step between tree levels; with _fieldWidth of 20 each level sits 200 units
        /// further out.
        /// </summary>
        private float TargetWidthClu => _fieldWidth * 10f;

        /// <summary>
        /// Places child nodes depth-first to the right. lastHeight is used as the x coordinate and
        /// currentHeight as the running y, and both refs are shared with the recursion. Because of
        /// this sharing, a node's whole subtree is stacked below it before its next sibling, so
        /// subtrees never overlap vertically.
        /// </summary>
        private void LayoutInputs(int level, Guid parentId, List<ForceLayout> collection, float lastHeight, ref float currentHeight, ref float currentDepth)
        {
            if (collection == null)
            {
                return;
            }

            foreach (ForceLayout item in collection)
            {
                //ignore looping
                if (IsNodeParsed(((Thought)item.TableInfo).Id))
                {
                    continue;
                }

                // The node's top-left corner goes at the anchor with no further shift, so children
                // hang to the right of and below the running y.
                ColorValue pos = new ColorValue(lastHeight, currentHeight);

                SetItemPosition(parentId, item, pos, 1f);

                item.DebugValue = true;

                maxLevel = Math.Max(maxLevel, level);

                // Advances y by the node height plus a gap: with height 30, _dragDropSizeYFix 4
                // and DefaultFieldWidth 1.25, y grows by 30 + 4 + 37.5 = 71.5.
                currentHeight = currentHeight + (item.Bounds.Height + _dragDropSizeYFix + item.Bounds.Height * DefaultFieldWidth);

                //calculate the max depth
                currentDepth = Math.Max(currentDepth, lastHeight + TargetWidthClu);

                if (item.SourceCollection != null)
                {
                    LayoutInputs(level + 1, ((Thought)item.TableInfo).Id, item.SourceCollection, lastHeight + TargetWidthClu, ref currentHeight, ref currentDepth);
                }
            }
        }

        /// <summary>
        /// Mirror of LayoutInputs for parent nodes: x moves left by one step per level and y
        /// decreases, so ancestors stack upward. Recursion follows InputCollection, so parents of
        /// parents are placed further left.
        /// </summary>
        private void LayoutOutputs(int level, Guid parentId, List<ForceLayout> collection, float lastHeight, ref float currentHeight, ref float currentDepth)
        {
            if (collection == null)
            {
                return;
            }

            // Reverse works on the caller's list in place. Because nodes are stacked bottom-up,
            // reversing first makes the sorted order read top to bottom on screen.
            collection.Reverse();

            foreach (ForceLayout item in collection)
            {
                //ignore looping
                if (IsNodeParsed(((Thought)item.TableInfo).Id))
                {
                    continue;
                }

                ColorValue pos = new ColorValue(lastHeight, currentHeight);

                SetItemPosition(parentId, item, pos, 1f);

                item.IsMirrored = true;

                maxLevel = Math.Max(maxLevel, level);

                // Shifts the node so its bottom-right corner, less the drag-drop fixes, sits at
                // the anchor, placing it left of and above the running y.
                item.MoveBy(-item.Bounds.Width - _dragDropSizeXFix, -item.Bounds.Height - _dragDropSizeYFix);

                currentHeight = currentHeight - (item.Bounds.Height + _dragDropSizeYFix + item.Bounds.Height * DefaultFieldWidth);

                //calculate the max depth
                currentDepth = Math.Min(currentDepth, lastHeight - item.Bounds.Width - _dragDropSizeXFix);

                if (item.InputCollection != null)
                {
                    LayoutOutputs(level + 1, ((Thought)item.TableInfo).Id, item.InputCollection, lastHeight - TargetWidthClu, ref currentHeight, ref currentDepth);
                }
            }
        }

        /// <summary>
        /// Places jump nodes in a single column left of the root, stacking downward, with no
        /// recursion. Only the x shift is applied, so each node's right edge sits _dragDropSizeXFix
        /// left of lastHeight.
        /// </summary>
        private void LayoutJumps(int level, Guid parentId, List<ForceLayout> collection, float lastHeight, ref float currentHeight, ref float currentDepth)
        {
            if (collection == null)
            {
                return;
            }

            foreach (ForceLayout item in collection)
            {
                //ignore looping
                if (IsNodeParsed(((Thought)item.TableInfo).Id))
                {
                    continue;
                }

                ColorValue pos = new ColorValue(lastHeight, currentHeight);

                SetItemPosition(parentId, item, pos, 1f);

                maxLevel = Math.Max(maxLevel, level);

                item.MoveBy(-item.Bounds.Width - _dragDropSizeXFix, 0f);

                currentHeight = currentHeight + (item.Bounds.Height + _dragDropSizeYFix + item.Bounds.Height * DefaultFieldWidth);

                //calculate the max depth
                currentDepth = Math.Min(currentDepth, lastHeight - item.Bounds.Width - _dragDropSizeXFix);
            }
        }

        public override void ResetLayout()
        {
            base.ResetLayout();

            ResetNodes();
        }

        public override void ArrangeTree(int[] path, int depth, bool keepInView)
        {
            // The parameter path is not read here; depth limits both loading and AddRelatedNodes.
            ThoughtEntry active = ThoughtMap.ActiveThought;

            LoadThought(((Thought)active).Id, depth);

            ForceLayout root = new ForceLayout(active, ThoughtRelation.Central, LayoutMetrics.GetCurrent().NodeStyle, this, Viewport.Font, Viewport.Theme, false, true, false, false);
            root.SourceCollection = new List<ForceLayout>();
            root.InputCollection = new List<ForceLayout>();
            root.JumpCollection = new List<ForceLayout>();

            // The root is stored before the null result check, so an early return still leaves it
            // in _nodes.
            _nodes[((Thought)active).Id] = root;

            foreach (Link link in ThoughtMap.Links)
            {
                _links.Add(link);
            }

            LayoutTypes.LayoutResult result = LayoutMetrics.GetLayout(active);

            if (result is null)
            {
                return;
            }

            result.Populate(LayoutMetrics.Brain, (LayoutTypes.ILayout)this, 0, LayoutMetrics.Settings);

            // All three lists are sorted with the same comparison before becoming node lists, so
            // the placement order follows it.
            Comparison<ThoughtEntry> comparison = GetThoughtComparison();
            result.Children.Sort(comparison);
            result.Parents.Sort(comparison);
            result.Jumps.Sort(comparison);

            AddRelatedNodes(root, result.Children, ThoughtRelation.Child, depth);
            AddRelatedNodes(root, result.Parents, ThoughtRelation.Parent, depth);
            AddRelatedNodes(root, result.Jumps, ThoughtRelation.Jump, depth);

            // maxLevel is reset here and only grows inside the three placement passes.
            maxLevel = 0;

            ColorValue middle = new ColorValue(Viewport.Width / 2f, Viewport.Height / 2f);

            root.Measure();

            // The root is placed with its top-left at the viewport centre at 1.2 scale, then moved
            // back by half its size so its centre sits there.
            SetItemPosition(Guid.Empty, root, middle, 1.2f);

            root.MoveBy(-root.Bounds.Width / 2f, -root.Bounds.Height / 2f);

            Guid rootId = ((Thought)root.TableInfo).Id;

            float childX = TargetWidthClu + root.Location.X;
            // Starting y offsets from the root top: with _fieldHeight 40, children start 50 below
            // it, parents at 40 above (40 * 0.8 * 1.25), jumps at 40 below.
            float childY = _fieldHeight * _defaultFieldWidth + root.Location.Y;
            float childDepth = 0f;

            LayoutInputs(1, rootId, root.SourceCollection, childX, ref childY, ref childDepth);

            float parentY = -_fieldHeight * 0.8f * _defaultFieldWidth + root.Location.Y;
            float parentX = -TargetWidthClu + root.Location.X;
            float leftDepth = 0f;

            // Parents and jumps share leftDepth, so it ends as the leftmost edge of either group.
            LayoutOutputs(1, rootId, root.InputCollection, parentX, ref parentY, ref leftDepth);

            float jumpY = _fieldHeight + root.Location.Y;
            parentX = -TargetWidthClu + root.Location.X;

            LayoutJumps(1, rootId, root.JumpCollection, parentX, ref jumpY, ref leftDepth);

            float minX = float.MaxValue;
            float maxX = float.MinValue;
            float minY = float.MaxValue;
            float maxY = float.MinValue;

            foreach (ForceLayout node in AllNodes)
            {
                minX = Math.Min(minX, node.Bounds.Left);
                maxX = Math.Max(maxX, node.Bounds.Right);
                minY = Math.Min(minY, node.Bounds.Top);
                maxY = Math.Max(maxY, node.Bounds.Bottom);
            }

            // LastRect spans the content width. With Viewport.Width 800, minX 100 and maxX 700:
            // left = -700 + 400 = -300 and right = 700 - 400 = 300, a width of 600.
            float rightLimit = Viewport.Width - minX;
            float left = -maxX + Viewport.Width / 2f;
            float right = rightLimit - Viewport.Width / 2f;

            float bottomLimit = Viewport.Height - minY;
            // Vertically the range is widened by the viewport height less 4 * _fieldHeight, since
            // top adds and bottom subtracts 2 * _fieldHeight.
            float top = -maxY + _fieldHeight * 2f;
            float bottom = bottomLimit - _fieldHeight * 2f;

            LastRect = new RectangleF(left, top, right - left, bottom - top);

            if (keepInView)
            {
                float offsetX = 0f;
                float offsetY = 0f;

                // Each check compares the root bounds, offset by ScrollPosition, with the visible
                // area. The right check runs after the left one, so a root wider than the area
                // ends aligned to the right edge. Likewise the bottom check wins over the top.
                if (ScrollPosition.X + root.Bounds.Left < LayoutMetrics.VisibleArea.Left)
                {
                    ScrollPosition = new ColorValue(LayoutMetrics.VisibleArea.Left - root.Bounds.Left, ScrollPosition.Y);
                    offsetX = LayoutMetrics.VisibleArea.Left - (ScrollPosition.X + root.Bounds.Left);
                }

                if (ScrollPosition.X + root.Bounds.Right >= LayoutMetrics.VisibleArea.Right)
                {
                    ScrollPosition = new ColorValue(LayoutMetrics.VisibleArea.Right - root.Bounds.Right, ScrollPosition.Y);
                    offsetX = LayoutMetrics.VisibleArea.Right - (ScrollPosition.X + root.Bounds.Right);
                }

                if (ScrollPosition.Y + root.Bounds.Top < LayoutMetrics.VisibleArea.Top)
                {
                    ScrollPosition = new ColorValue(ScrollPosition.X, LayoutMetrics.VisibleArea.Top - root.Bounds.Top);
                    offsetY = LayoutMetrics.VisibleArea.Top - (ScrollPosition.Y + root.Bounds.Top);
                }

                if (ScrollPosition.Y + root.Bounds.Bottom >= LayoutMetrics.VisibleArea.Bottom)
                {
                    ScrollPosition = new ColorValue(ScrollPosition.X, LayoutMetrics.VisibleArea.Bottom - root.Bounds.Bottom);
                    offsetY = LayoutMetrics.VisibleArea.Bottom - (ScrollPosition.Y + root.Bounds.Bottom);
                }

                // The pan offsets are added to the existing PanOffset rather than replacing it.
                PanOffset = new ColorValue(PanOffset.X + offsetX, PanOffset.Y + offsetY);
            }
        }

        /// <summary>
        /// InitializeLayout runs in the constructor, before any layout or arrange call is made on
        /// the instance.
        /// </summary>
        public WalkerTreeLayout()
        {
            InitializeLayout();
        }
    }
}
