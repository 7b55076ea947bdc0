/*
 * Builds a point quadtree over ConstraintNodes and walks it. The list constructor squares the
 * nodes' bounding box and inserts each node, with FindIn and InsertNodeAt calling each other. A
 * leaf keeps at most one node, and a second node pushes both one level down into the quadrant of
 * the halved box. Only the root stores a box; Traverse rebuilds each child box from its parent's
 * midpoint in the same quadrant order that insertion uses. ConstraintNodeWfc binds itself to
 * source and target visuals by Thought id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using WelreLio.Core.Model;


namespace WelreLio.Client.Windows.Layout.Constraints
{
    public class WaveFunctionCollapse
    {
        public double _entropy_x;
        public double _entropy_y;
        public double _c_x;
        public double _c_y;
        /// <summary>
        /// Coordinates of the node held in this cell, written when a leaf takes a node.
        /// </summary>
        public double _s_x;
        public double _s_y;
        public WaveFunctionCollapse _upLeft = null;
        public WaveFunctionCollapse _rightUp = null;
        public WaveFunctionCollapse _downRight = null;
        public WaveFunctionCollapse _leftDown = null;
        public ConstraintNode _constraintNode = null;
        public Rectangle _boundingBox;
        /// <summary>
        /// Stays true until InsertNodeAt first routes a node through this cell.
        /// </summary>
        public bool _leaf = true;

        public WaveFunctionCollapse()
        {
        }

        /// <summary>
        /// Takes the minimum and maximum X and Y over all points, then stretches the shorter side
        /// to match the longer so the box is square. For example, X in 0..10 and Y in 0..4 give dx
        /// 10 &gt; dy 4, so maxY becomes 10 and the box is (0, 0, 10, 10). An empty list leaves the
        /// extents at the infinities.
        /// </summary>
        private static Rectangle ComputeBoundingBox(List<ConstraintNode> nodes)
        {
            float minX = float.PositiveInfinity;
            float maxX = float.NegativeInfinity;
            float minY = float.PositiveInfinity;
            float maxY = float.NegativeInfinity;
            foreach (ConstraintNode node in nodes)
            {
                minX = Math.Min(minX, node.Point.X);
                maxX = Math.Max(maxX, node.Point.X);
                minY = Math.Min(minY, node.Point.Y);
                maxY = Math.Max(maxY, node.Point.Y);
            }
            float dx = maxX - minX;
            float dy = maxY - minY;
            if (dx > dy)
            {
                maxY = minY + dx;
            }
            else
            {
                maxX = minX + dy;
            }
            return new Rectangle(minX, minY, maxX - minX, maxY - minY);
        }

        private void FindIn(
            ConstraintNode n,
            PointF p,
            Rectangle box,
            int iteration)
        {
            // A node with a NaN coordinate is not stored.
            if (float.IsNaN(p.X) || float.IsNaN(p.Y))
            {
                return;
            }

            // Depth cap: past 5000 levels the node is not stored, which ends the recursion for
            // points that keep landing in the same quadrant.
            if (iteration > 5000)
            {
                return;
            }

            // Internal cells never keep the node themselves and pass it straight on to a child
            // quadrant.
            if (!this._leaf)
            {
                // Not a leaf, so the node goes on to the matching quadrant.
                InsertNodeAt(n, p, box, iteration);
            }
            else
            {
                // An empty leaf simply keeps the node.
                if (this._constraintNode == null)
                {
                    this._constraintNode = n;
                    this._s_x = p.X;
                    this._s_y = p.Y;
                    return;
                }

                // At this point, we already have a node within the quadrant; however,
                // we need to split up more: We take our currently-held node,
                // redistribute it a level further down, and put the current node
                // (passed in to this method) one level further down, as well.
                double prl_point_x = this._s_x;
                double prl_point_y = this._s_y;
                // Points closer than 0.01 in Manhattan distance are not split apart. Only the new
                // node goes down, with one extra step added to its iteration, while the held node
                // stays in this cell even though InsertNodeAt now marks the cell as internal.
                if (Math.Abs(prl_point_x - p.X) + Math.Abs(prl_point_y - p.Y) < 0.01f)
                {
                    InsertNodeAt(n, p, box, iteration + 1);
                    return;
                }

                // Push the held node a level down.
                ConstraintNode prl_point_node = this._constraintNode;
                // The held node is cleared first, so both points end up in children; if they share
                // a child again, that child splits in turn.
                this._constraintNode = null;
                InsertNodeAt(prl_point_node, new PointF((float)prl_point_x, (float)prl_point_y), box, iteration);

                // Finally, we can re-distribute the newest node.
                InsertNodeAt(n, p, box, iteration);
            }
        }

        private WaveFunctionCollapse InstantiateRegion(int region)
        {
            // Maps a region index to its child field and creates that child on first use; indices
            // outside 0..3 give null.
            switch (region)
            {
                case 0:
                    if (this._upLeft == null)
                    {
                        this._upLeft = new WaveFunctionCollapse();
                    }

                    return this._upLeft;
                case 1:
                    if (this._rightUp == null)
                    {
                        this._rightUp = new WaveFunctionCollapse();
                    }

                    return this._rightUp;
                case 2:
                    if (this._downRight == null)
                    {
                        this._downRight = new WaveFunctionCollapse();
                    }

                    return this._downRight;
                case 3:
                    if (this._leftDown == null)
                    {
                        this._leftDown = new WaveFunctionCollapse();
                    }

                    return this._leftDown;
                default:
                    return null;
            }
        }

        private void InsertNodeAt(ConstraintNode newNode, PointF newPoint, Rectangle box, int iteration)
        {
            float x = newPoint.X;
            float y = newPoint.Y;
            float minX = box.Left;
            float maxX = box.Right;
            float minY = box.Top;
            float maxY = box.Bottom;
            float midX = 0.5f * (minX + maxX);
            float midY = 0.5f * (minY + maxY);
            // Points on a midline go to the right or bottom half, because of >=.
            var isRight = x >= midX;
            var isBottom = y >= midY;
            // Region 0 is top-left, 1 top-right, 2 bottom-left and 3 bottom-right, stored in
            // _upLeft, _rightUp, _downRight and _leftDown. For example, box (0, 0, 10, 10) and
            // point (5, 2) give midX 5 and midY 5, so region 1 with child box (5, 0, 5, 5).
            int region = (isBottom ? 2 : 0) + (isRight ? 1 : 0);

            // Set before recursing, so this cell is treated as internal from now on.
            this._leaf = false;
            var quadrant = InstantiateRegion(region);

            // Actual subdivision
            if (isRight)
            {
                minX = midX;
            }
            else
            {
                maxX = midX;
            }

            if (isBottom)
            {
                minY = midY;
            }
            else
            {
                maxY = midY;
            }

            quadrant.FindIn(newNode, newPoint, new Rectangle(minX, minY, maxX - minX, maxY - minY), iteration + 1);
        }

        public WaveFunctionCollapse(List<ConstraintNode> nodes)
        {
            // The root is marked internal at once, so it never holds a node and every node starts
            // in a child quadrant at iteration 0.
            this._boundingBox = ComputeBoundingBox(nodes);

            this._leaf = false;
            foreach (ConstraintNode node in nodes)
            {
                FindIn(node, node.Point, this._boundingBox, 0);
            }
        }

        private static Rectangle InitializeRectangle(float x, float y, float cx, float cy)
        {
            // Turns two corners into the position and size form the Rectangle constructor takes.
            return new Rectangle(x, y, cx - x, cy - y);
        }

        /// <summary>
        /// Walks depth first, visiting each cell before its children; the callback sees each cell
        /// with its box, and returning true stops the walk below that cell. Child boxes match
        /// insertion, so _downRight gets the lower-left quarter and _leftDown the lower-right.
        /// </summary>
        public void Traverse(Func<WaveFunctionCollapse, Rectangle, bool> cb, Rectangle b)
        {
            if (!cb(this, b))
            {
                float mx = (b.Left + b.Right) * 0.5f;
                float my = (b.Top + b.Bottom) * 0.5f;
                float minX = b.Left;
                float maxX = b.Right;
                float minY = b.Top;
                float maxY = b.Bottom;

                if (this._upLeft != null)
                {
                    this._upLeft.Traverse(cb, InitializeRectangle(minX, minY, mx, my));
                }

                if (this._rightUp != null)
                {
                    this._rightUp.Traverse(cb, InitializeRectangle(mx, minY, maxX, my));
                }

                if (this._downRight != null)
                {
                    this._downRight.Traverse(cb, InitializeRectangle(minX, my, mx, maxY));
                }

                if (this._leftDown != null)
                {
                    this._leftDown.Traverse(cb, InitializeRectangle(mx, my, maxX, maxY));
                }
            }
        }
    }

    public class ConstraintNodeWfc : NodeConstraint
    {
        public ConstraintNodeWfc(ConstraintNode sourceNode, ConstraintNode targetNode, ConstraintLink link)
        {
            SourceNode = sourceNode;
            TargetNode = targetNode;
            Link = link;
        }

        public float Width
        {
            get
            {
                return 2f;
            }
        }

        public float Height
        {
            get
            {
                // Always 160, since GetLength multiplies its argument by 160 / 16 = 10.
                return GetLength(16f);
            }
        }

        /// <summary>
        /// For example, GetLength(16) = 160 * 16 / 16 = 160 and GetLength(2) = 20.
        /// </summary>
        public static float GetLength(float cx)
        {
            return 160f * cx / 16f;
        }

        /// <summary>
        /// Binds the visual whose Thought id matches SourceId, or failing that TargetId, storing it
        /// as both node and visual and adding Constraint to it. A visual that matches both ids
        /// fills only the source side, and one that matches neither is ignored. The cast to
        /// ConstraintNode throws InvalidCastException when the visual is not one.
        /// </summary>
        public void Attach(NodeVisual visual)
        {
            if (SourceId == ((Thought)visual.Entity).Id)
            {
                SourceNode = (ConstraintNode)(object)visual;
                SourceVisual = visual;
                ((ConstraintNode)(object)visual).AddConstraint(Constraint);
                return;
            }

            if (TargetId == ((Thought)visual.Entity).Id)
            {
                TargetNode = (ConstraintNode)(object)visual;
                TargetVisual = visual;
                ((ConstraintNode)(object)visual).AddConstraint(Constraint);
            }
        }
    }
}
