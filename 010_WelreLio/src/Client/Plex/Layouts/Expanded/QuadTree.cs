/*
 * Builds a quad tree over the ball physics centers of NodeReps. The constructor fits a square
 * around all centers, then inserts each node by descending into the quadrant that holds it. A leaf
 * holds one node and splits when a second one arrives. Visit walks the tree depth first,
 * recomputing each child's rectangle from its parent's and letting the callback prune subtrees.
 * Charge, PointCharge, cx and cy are not assigned here; callers can fill them during Visit.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;

namespace WelreLio.Client.Plex.Layouts.Expanded
{
    public class QuadTree
    {
        /// <summary>
        /// True until a child is created below this node; the root is set false in the constructor.
        /// </summary>
        public bool IsLeaf = true;
        /// <summary>
        /// x and y are the stored node's position, copied at insertion.
        /// </summary>
        public double x;
        public double y;
        public double cx;
        public double cy;
        public double Charge;
        public double PointCharge;
        /// <summary>
        /// Quadrants by index: kidA low x/low y, kidB high x/low y, kidC low x/high y, kidD high
        /// x/high y.
        /// </summary>
        public QuadTree kidA;
        public QuadTree kidB;
        public QuadTree kidC;
        public QuadTree kidD;
        public NodeRep NodeRep;
        public RectangleF Bounds;

        public QuadTree()
        {
        }

        /// <summary>
        /// Bounding box of all centers, grown to a square from its top-left corner; e.g. x 0..10
        /// and y 0..4 give dX 10 &gt; dY 4, so bottom becomes top + 10 and the box is 10 by 10.
        /// </summary>
        private static RectangleF CalcBounds(List<NodeRep> nodes)
        {
            // find bounding box
            float lft = float.PositiveInfinity;
            float rgt = float.NegativeInfinity;
            float top = float.PositiveInfinity;
            float bot = float.NegativeInfinity;
            foreach (NodeRep rep in nodes)
            {
                lft = Math.Min(lft, rep.BallPhysicsCenter.X);
                rgt = Math.Max(rgt, rep.BallPhysicsCenter.X);
                top = Math.Min(top, rep.BallPhysicsCenter.Y);
                bot = Math.Max(bot, rep.BallPhysicsCenter.Y);
            }

            // fit to square
            float dX = rgt - lft;
            float dY = bot - top;
            if (dX > dY)
            {
                bot = top + dX;
            }
            else
            {
                rgt = lft + dY;
            }

            return new RectangleF(lft, top, rgt - lft, bot - top);
        }

        private void Insert(NodeRep d, PointF xy, RectangleF r, int levels)
        {
            // Nodes with a NaN center are left out of the tree.
            if (float.IsNaN(xy.X) || float.IsNaN(xy.Y))
                return;
            // Depth cap that ends recursion when points keep landing in the same quadrant.
            if (levels > 5000)
                return;

            if (this.IsLeaf == false)
            {
                this.InsertChild(d, xy, r, levels);
            }
            else
            {
                // An empty leaf simply takes the node.
                if (this.NodeRep == null)
                {
                    this.NodeRep = d;
                    x = xy.X;
                    y = xy.Y;
                }
                else
                {
                    double a = this.x;
                    double b = this.y;
                    // Points whose x and y differences sum below 0.01 count as coincident: the new
                    // one goes one extra level down, and this node keeps its own node while also
                    // gaining a child.
                    if (Math.Abs(a - xy.X) + Math.Abs(b - xy.Y) < 0.01f)
                    {
                        // Minor hack here... Prevent nodes from being on top of each other...
                        this.InsertChild(d, xy, r, levels + 1);
                    }
                    else
                    {
                        // split
                        PointF xy2 = new PointF((float)a, (float)b);
                        NodeRep othernr = this.NodeRep;
                        this.NodeRep = null; // no longer a leaf
                        this.InsertChild(othernr, xy2, r, levels);
                        this.InsertChild(d, xy, r, levels);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the requested child on first use; an index outside 0..3 gives null.
        /// </summary>
        private QuadTree GetChild(int i)
        {
            switch (i)
            {
                case 0:
                    if (this.kidA == null)
                    {
                        this.kidA = new QuadTree();
                    }
                    return this.kidA;
                case 1:
                    if (this.kidB == null)
                    {
                        this.kidB = new QuadTree();
                    }
                    return this.kidB;
                case 2:
                    if (this.kidC == null)
                    {
                        this.kidC = new QuadTree();
                    }
                    return this.kidC;
                case 3:
                    if (this.kidD == null)
                    {
                        this.kidD = new QuadTree();
                    }
                    return this.kidD;
            }
            return null;
        }

        private void InsertChild(NodeRep d, PointF xy, RectangleF r, int levels)
        {
            float x = xy.X;
            float y = xy.Y;
            float bLft = r.Left;
            float bRgt = r.Right;
            float bTop = r.Top;
            float bBot = r.Bottom;
            float midx = 0.5f * (bLft + bRgt);
            float midy = 0.5f * (bTop + bBot);
            bool xGtMidX = x >= midx;
            bool yGtMidY = y >= midy;
            // Index is 2 for the lower half plus 1 for the right half. E.g. rect (0,0,10,10) and
            // point (7,3): midx 5, midy 5, so i = 1 (kidB) with child rect (5,0,5,5); points
            // exactly on a midline go right or down.
            int i = (yGtMidY ? 2 : 0) + (xGtMidX ? 1 : 0);

            this.IsLeaf = false;
            QuadTree t = this.GetChild(i);
            if (xGtMidX)
                bLft = midx;
            else
                bRgt = midx;
            if (yGtMidY)
                bTop = midy;
            else
                bBot = midy;
            t.Insert(d, xy, new RectangleF(bLft, bTop, bRgt - bLft, bBot - bTop), levels + 1);
        }

        /// <summary>
        /// Root is marked non-leaf so every node is stored in a child and the root holds none.
        /// </summary>
        public QuadTree(List<NodeRep> nodes)
        {
            this.Bounds = CalcBounds(nodes);

            // Build a quad tree
            this.IsLeaf = false;
            foreach (NodeRep d in nodes)
            {
                this.Insert(d, d.BallPhysicsCenter, this.Bounds, 0);
            }
        }

        private static RectangleF newRectangleF(float x0, float y0, float x1, float y1)
        {
            return new RectangleF(x0, y0, x1 - x0, y1 - y0);
        }

        /// <summary>
        /// Child rectangles are derived from r, so callers should pass the root's Bounds to match
        /// how nodes were placed.
        /// </summary>
        public void Visit(Func<QuadTree, RectangleF, bool> onQuadNode, RectangleF r)
        {
            // Callback called with each tree node. If callback returns true then the node's children are (implicitly) not visited from this tree node.
            if (onQuadNode(this, r) == false)
            {
                float m0 = (r.Left + r.Right) * 0.5f;
                float m1 = (r.Top + r.Bottom) * 0.5f;
                float r0 = r.Left;
                float r1 = r.Right;
                float r2 = r.Top;
                float r3 = r.Bottom;

                if (this.kidA != null)
                    this.kidA.Visit(onQuadNode, newRectangleF(r0, r2, m0, m1));
                if (this.kidB != null)
                    this.kidB.Visit(onQuadNode, newRectangleF(m0, r2, r1, m1));
                if (this.kidC != null)
                    this.kidC.Visit(onQuadNode, newRectangleF(r0, m1, m0, r3));
                if (this.kidD != null)
                    this.kidD.Visit(onQuadNode, newRectangleF(m0, m1, r1, r3));
            }
        }
    }
}
