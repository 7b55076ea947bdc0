/*
 * Runs one step of a force-directed layout. Springs pull linked pairs toward their rest distance,
 * and gravity draws free nodes to the stage centre. Four non-leaf nodes are drawn toward the
 * midpoints of the stage edges, and nodes repel each other through a quadtree of summed charges.
 * Each node's p holds its previous position: repulsion nudges p, and the last pass moves the node
 * by its previous displacement scaled by friction. The caller passes back physicsSpeed, which
 * decays every step until whenDone fires, and heavyNodes, which is chosen once and then reused.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;

namespace WelreLio.Client.Plex.Layouts.Expanded
{
    public class BallPhysics
    {
        public const float MAX_PHYSICS_SPEED = 0.02f;
        /// <summary>
        /// Works bottom-up, summing the children first, so each cell's Charge is its subtree total
        /// and (cx, cy) is its charge-weighted centre. A node held directly by a cell adds alpha
        /// times its own charge, which is kept as PointCharge for the close-range case in Repulse.
        /// </summary>
        private static void ForceAccumulate(QuadTree quad, double alpha)
        {
            if (r == null) r = new Random();
            var cx= 0.0;
            var cy = 0.0;
            quad.Charge = 0;
            if (!quad.IsLeaf)
            {
                Action<QuadTree> TryAccumulate = (QuadTree c) =>
                  {
                      if (c == null) return;
                      ForceAccumulate(c, alpha);
                      quad.Charge += c.Charge;
                      cx += c.Charge * c.cx;
                      cy += c.Charge * c.cy;
                  };
                TryAccumulate(quad.kidA);
                TryAccumulate(quad.kidB);
                TryAccumulate(quad.kidC);
                TryAccumulate(quad.kidD);
            }
            if (quad.NodeRep != null)
            {
                if (!quad.IsLeaf)
                {
                    // A node held by a non-leaf cell is shifted by a random amount in [-0.5, 0.5)
                    // on each axis before its charge is added.
                    quad.NodeRep.BallPhysicsCenter = new PointF(
                            quad.NodeRep.BallPhysicsCenter.X + (float)r.NextDouble() - 0.5f,
                            quad.NodeRep.BallPhysicsCenter.Y + (float)r.NextDouble() - 0.5f);
                }

                var center = quad.NodeRep.BallPhysicsCenter;
                var pc = alpha * quad.NodeRep.Charge;
                quad.Charge += quad.PointCharge = pc;
                cx += pc * center.X;
                cy += pc * center.Y;
            }
            // For example, children with charges -2 and -6 at x 0 and 4 give Charge -8 and cx = (0
            // - 24) / -8 = 3.
            quad.cx = cx / quad.Charge;
            quad.cy = cy / quad.Charge;
        }

        /// <summary>
        /// At the 0.9999 decay per step, a speed that starts at MAX_PHYSICS_SPEED (0.02) falls
        /// below this after about 13,860 steps.
        /// </summary>
        private const double END_PHYSICS = 0.005;

        private const float gravity = 0.08f;
        private const float friction = 0.65f;
        /// <summary>
        /// Squared opening ratio: the test w*w/0.64 &lt; l holds when the cell width divided by the
        /// distance is below 0.8.
        /// </summary>
        private const float theta2 = 0.64f;
        private const float chargeDistance2 = float.PositiveInfinity;
        private const float SPRING_DAMP = 0.95f;

        private static Random r;
        private static readonly WelreLio.Sys.Logging.ILogger logger = WelreLio.Sys.Logging.LogManager.GetLogger("WelreLio.Core.Plex.Layouts.Expanded.BallPhysics");

        /// <summary>
        /// Moves the node toward (x, y) by the fraction physicsSpeed * gravity * h of the gap; a
        /// null node is ignored.
        /// </summary>
        private static void TryGravity(NodeRep nodeRep, double h, double x, double y, double physicsSpeed)
        {
            if (nodeRep == null) return;
            var k = 0.0;
            var realGravity = physicsSpeed * gravity * h;
            k = realGravity;	
            if (k > 0 && k > 0)
                {
                nodeRep.MoveX((x - nodeRep.BallPhysicsCenter.X) * k);
                nodeRep.MoveY((y - nodeRep.BallPhysicsCenter.Y) * k);
            }
        }

        private static double ManhattanDist(NodeRep no, double x, double y)
        {
            var dx = no.BallPhysicsCenter.X - x;
            var dy = no.BallPhysicsCenter.Y - y;
            return Math.Abs(dx) + Math.Abs(dy);
        }

        /// <summary>
        /// physicsSpeed is decayed on entry and scales the spring, gravity and repulsion strengths.
        /// heavyNodes is filled under locker only while it is null, so the caller keeps it between
        /// calls.
        /// </summary>
        public static void SingleStep(Action whenDone, List<SpringRep> springs, List<NodeRep> nodeReps,
            WelreLio.Graphics.Stage stage, ref double physicsSpeed, 
            ref NodeRep[] heavyNodes, object locker)
        {
            for (int i = 0; i < nodeReps.Count; i++)
            {
                var n = nodeReps[i];
                if (n.Fixed)
                {
                    // A fixed node is snapped to where it is displayed, and p is set to match, so
                    // it carries no velocity into this step.
                    n.BallPhysicsCenter = n.BallDisplayCenter;
                    n.p = n.BallDisplayCenter;
                }
            }

            var alpha = 0.0;
            physicsSpeed = physicsSpeed * 0.9999;
            if (physicsSpeed < END_PHYSICS)
            {
                logger.Debug(WelreLio.Sys.Logging.LogMessage.Create("---- done with Physics"));
                 whenDone();
                return;
            }

            // Each step makes every charge 50 more negative, down to a floor of -950; for example,
            // a node at -100 reaches the floor after 17 steps.
            foreach (var nr in nodeReps)
                {
                nr.Charge -= 50;
                    if (nr.Charge < -950)
                        nr.Charge = -950;
                }

            {
                var linkCount = springs.Count;
                for (var i = 0; i < linkCount; i++)
                {
                    var link = springs[i];
                    float k = link.Strength;
                    // k is computed from the slackness before the 0.05 increase, so a slackness of
                    // 0.5 gives Strength / 1.5.
                    if (link.Slack)
                        k /= 1+link.Slackness;

                    if (link.Slack) link.Slackness += 0.05f;
                    if (link.Slackness < 0) link.Slackness = 0;
                    if (link.Slackness > 1) link.Slackness = 1;

                    // Once a slack spring's slackness passes 0.95, for instance at the clamp of 1,
                    // the spring stops acting.
                    if (link.Slack && link.Slackness > SPRING_DAMP)
                    {
                        continue;
                    }
                            
                    var s = link.source;
                    var t = link.target;
                    double x = t.BallPhysicsCenter.X - s.BallPhysicsCenter.X;
                    double y = t.BallPhysicsCenter.Y - s.BallPhysicsCenter.Y;
                    double l = (x * x + y * y);
                    if (l > 0)
                    {
                        l = Math.Sqrt(l);
                        // The value is positive when the spring is stretched beyond Distance, so
                        // the target moves toward the source and the source toward the target.
                        var epsilon = physicsSpeed * k * (l - link.Distance) / l;
                        epsilon = epsilon * SPRING_DAMP;
                        x *= epsilon;
                        y *= epsilon;
                        // Each end moves by the other end's share of the total weight: with source
                        // weight 1 and target weight 3, the source takes three quarters of the
                        // correction. A fixed end's share is dropped.
                        var tw = s.Weight / (t.Weight + s.Weight);
                        if (!t.Fixed)
                        {
                            t.MoveX((float)(-x * tw));
                            t.MoveY((float)(-y * tw));
                        }

                        tw = 1 - tw;
                        if (!s.Fixed)
                        {
                            s.MoveX((float)(x * tw));
                            s.MoveY((float)(y * tw));
                        }
                    }
                }
            }
            var fontScale = 16f / stage.FontSize;
           {
                var realGravity = physicsSpeed * gravity;
                if (realGravity > 0)
                {

                    // The gravity target is the stage centre in layout units; for example, a
                    // 1000-wide stage at FontSize 32 gives fontScale 0.5 and maxX 250.
                    var maxX = stage.Width * fontScale / 2f;
                    var maxY = stage.Height * fontScale / 2f;
                    if (realGravity > 0)
                    {
                        foreach (var nr in nodeReps)
                        {
                            if (nr.Fixed) continue;
                            nr.MoveX((maxX - nr.BallPhysicsCenter.X) * realGravity);
                            nr.MoveY((maxY - nr.BallPhysicsCenter.Y) * realGravity);
                        }
                    }
                }
                        
                // The anchors are the edge midpoints (W, H/2), (W/2, 0), (0, H/2) and (W/2, H).
                double[] table_x = { stage.Width * fontScale , stage.Width * fontScale / 2f, 0.0,                  stage.Width * fontScale / 2f };
                double[] table_y = { stage.Height * fontScale / 2f,               0.0,                 stage.Height * fontScale / 2f,stage.Height * fontScale};

                lock (locker)
                {

                    // For each anchor, the nearest non-leaf node by Manhattan distance wins. One
                    // node may win several anchors. An anchor stays null when no node is non-leaf,
                    // and TryGravity skips null entries.
                    if (heavyNodes == null && physicsSpeed > 0.0025)
                    {
                        heavyNodes = new NodeRep[4];

                        var distances = new double[4];
                        var nodesAssigned = new HashSet<Guid>();
                        foreach (var nr in nodeReps)
                        {
                            if (nodesAssigned.Contains(nr.Thought.Id)) continue;

                            if (nr.IsLeaf) continue;
                            for (var ic = 0; ic < 4; ic++)
                            {

                                var dist = ManhattanDist(nr, table_x[ic], table_y[ic]);
                                if (heavyNodes[ic] == null || dist < distances[ic])
                                {
                                    distances[ic] = dist;
                                    heavyNodes[ic] = nr;
                                    nodesAssigned.Add(nr.Thought.Id);
                                }
                            }
                        }
                    }

                    for (var dx = 0; dx < 4; dx++)
                    {
                        // Anchored nodes are pulled with half the normal gravity strength.
                        TryGravity(heavyNodes[dx], 0.5, table_x[dx], table_y[dx], physicsSpeed);							
                    }
                }

                var quad = new QuadTree(nodeReps);
                var falpha = (float)physicsSpeed;
                ForceAccumulate(quad, falpha);

                // Visit all nodes in the quadtree
                for (int i = 0; i < nodeReps.Count; i++)
                {
                    var nr = nodeReps[i];
                    if (nr.Fixed) continue;
                    quad.Visit(Repulse(nr), quad.Bounds);
                }



                // Move nodes by their pushing 
                foreach (var n in nodeReps)
                {
                    if (n.Fixed)
                    {
                        n.p = n.BallPhysicsCenter;
                        continue;
                    }

                    var d = n.BallPhysicsCenter;
                    // Velocity is the current position minus p, damped by 0.65; for example, a
                    // node that moved 10 units last step and feels no repulsion moves 6.5.
                    var ax = -(n.p.X - n.BallPhysicsCenter.X) * friction;
                    var ay = -(n.p.Y - n.BallPhysicsCenter.Y) * friction;
                    n.p = d;
                    n.MoveX(ax);
                    n.MoveY(ay);
                }
            }
        }



        /// <summary>
        /// Returns a visitor for one node that adjusts only its p and never counts the node against
        /// itself. Cells that pass the opening test act as one charge at (cx, cy). Otherwise only
        /// the node a cell holds pushes, using its PointCharge.
        /// </summary>
        private static Func<QuadTree, RectangleF, bool> Repulse(NodeRep node)
        {
            return (QuadTree quad, RectangleF rect) =>
            {
                if (quad.NodeRep != node)
                {
                    double dx = (float)(quad.cx - node.BallPhysicsCenter.X);
                    double dy = (float)(quad.cy - node.BallPhysicsCenter.Y);

                    double w = rect.Width;
                    double l = dx * dx + dy * dy;

                    // Apply the Barnes-Hut approximation if possible.
                    // http://en.wikipedia.org/wiki/Barnes%E2%80%93Hut_simulation
                    if (w * w / theta2 < l)
                    {
                        if (l < chargeDistance2)
                        {
                            // Charges are negative, so this shifts p toward the cell, and the
                            // final pass then moves the node away from it.
                            var k = quad.Charge / l;
                            node.p = new PointF((float)(node.p.X - dx * k), (float)(node.p.Y - dy * k));
                        }

                        return true;
                    }

                    if (quad.NodeRep != null
                        && l != 0 && l < chargeDistance2)
                    {
                        var k = quad.PointCharge / l;
                        node.p = new PointF((float)(node.p.X - dx * k), (float)(node.p.Y - dy * k));
                    }
                }

                // Returns true after the far-field case; otherwise returns true only when the cell
                // carries no charge.
                return quad.Charge == 0;
            };
        }
    }
}
