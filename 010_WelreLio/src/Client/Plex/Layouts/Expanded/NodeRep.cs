using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Client.Plex.Layouts.Expanded;
using WelreLio.Client.Plex.Interaction;
using WelreLio.Graphics;
using WelreLio.Graphics.Primitives;
using CoreFx.System.Drawing;


namespace WelreLio.Client.Plex.Layouts.Expanded
{
    public class NodeRep : ThoughtRep
    {
        public NodeRep FakeTreeParent;
        bool highlightScrollbar;

   
        Dictionary<Guid, List<Link>> thoughtToLinks;
        public float lowHue;
        public float highHue;
        public int leafScrollOffset;
        public ExpandStyle expandOrCollapseHighlightStyle;

        HashSet<Guid> linksOut;
        List<NodeRep> leaves;


        public float LeavesRadius
        {
            get
            {
                return 150f;
            }
        }


        public PointF BallPhysicsCenter;

        /// <summary>
        /// In "physics space" coordinates, even under zoom and pan.
        /// </summary>
        public PointF p;

        public NodeRep TreeParent;
        Stage stage;


        public bool IsLeafBackup;
        public bool IsLeaf;



        public bool Fixed;


        public const float padFactor = 1.3f;
        public float Weight;

        /// <summary>
        /// When measured in the Physics coordinate system, e.g. NOT the display
        /// coordinate system with zoom and pan evaluated in.
        /// 
        /// FullNegCharge = -950 looks good for a tree with 3 levels under the parent.
        /// 
        /// Physics charge is NOT the settings for a given user -- think of it as 
        /// the “default” charge. This is a physics simulation, so this is a constant in
        /// (some unspecified) units of “charge.” Real world settings can cause the rendered
        /// system to move around faster or slower. It does not affect the stability or
        /// oscillation frequency.
        /// </summary>
        public float Charge = -150f;
        public const float FullNegCharge = -950;

        public int LeavesCount
        {
            get
            {
                if (leaves == null)
                    return 0;
                return leaves.Count;
            }
        }

        public IEnumerable<NodeRep> Leaves
        {
            get
            {
                if (leaves == null)
                    yield break;
                foreach (NodeRep leaf in leaves)
                    yield return leaf;
            }
        }

        /// <summary>
        /// This is a mapping to all Links that a thought touches, not just the Link between 'me' and the thought.
        /// This mapping is used to find Links between a Layout's main thought (ie inside a TreeNode) and a leaf.
        /// </summary>
        public void MapThoughtToLink(Guid tid, Link l)
        {
            // Lazily created; one link is normally mapped under both of its thought ids, so it
            // appears in two lists.
            if (thoughtToLinks == null)
                thoughtToLinks = new Dictionary<Guid, List<Link>>();

            if (!thoughtToLinks.ContainsKey(tid))
                thoughtToLinks[tid] = new List<Link>();

            thoughtToLinks[tid].Add(l);
        }

        /// <summary>
        /// Finds the link going from a to b among the links mapped to either thought.
        /// </summary>
        Link GetLink(Guid a, Guid b)
        {
            if (thoughtToLinks == null)
                return null;

            // Links for a are checked first, then links for b; only the a-to-b direction matches,
            // never b-to-a.
            if (thoughtToLinks.ContainsKey(a))
            {
                foreach (Link l in thoughtToLinks[a])
                {
                    if (l.ThoughtIdA == a && l.ThoughtIdB == b)
                        return l;
                }
            }

            if (thoughtToLinks.ContainsKey(b))
            {
                foreach (Link l in thoughtToLinks[b])
                {
                    if (l.ThoughtIdA == a && l.ThoughtIdB == b)
                        return l;
                }
            }

            return null;
        }

        /// <summary>
        /// This is the guy we add and then hide when we add thoughts to a full page.
        /// </summary>
        NodeRep MakeNewNode(Thought t, Stage stage, Plex plex, ExpandedLayout expanded)
        {
            NodeRep newRep = new NodeRep(BallDisplayCenter, 0, Color.Blue, this.stage,
                SpringRep.MakeDistance(stage.FontSize), t, ParentLayout, 1f, expanded.ColorSettings, false, false, false)
            {
                TreeParent = this,
                IsLeaf = true,
                IsLeafBackup = true
            };

            newRep.ResetThought(t, ParentLayout, plex.IsThoughtSelected(t.Id), -1);
            newRep.BallColor = Color.Blue;
            newRep.MakeOpaque();

            return newRep;
        }


        public void PossiblyReorderLeaves(Plex info, ExpandedLayout expanded, ThoughtGraph moreThoughts)
        {
            // Leaves never manage a ring of their own.
            if (IsLeaf)
                return;

            if (leaves == null)
                leaves = new List<NodeRep>();

            // The map is built only once from moreThoughts; later calls reuse it even if a
            // different graph is passed.
            if (thoughtToLinks == null)
            {
                thoughtToLinks = new Dictionary<Guid, List<Link>>();
                if (moreThoughts != null)
                {
                    foreach (Link l in moreThoughts.Links)
                    {
                        MapThoughtToLink(l.ThoughtIdA, l);
                        MapThoughtToLink(l.ThoughtIdB, l);
                    }
                }
            }

            //
            // The current dragged node is no longer a leaf of this highlighted node because it has become the highlighted node.
            // Pull it off the list of leaves if it was there.
            //
            List<NodeRep> removeMe = new List<NodeRep>();
            // Collected first and removed afterwards because removing from leaves while
            // enumerating it would throw.
            foreach (var leaf in leaves)
            {
                if (expanded.IsDraggedNode(leaf.Thought.Id))
                    removeMe.Add(leaf);
            }
            foreach (var b in removeMe)
            {
                leaves.Remove(b);
                maxLeafScrollOffset = -1;
            }
            

            //
            // There is one special case we cannot deal with here. If a thought T has just become the highlighted thought in
            // the layout, and it is outside the 'viewport' of the leaves scrollable thoughts, then where we are going
            // to bring it into viewport is unknown, because after we set it in viewport, it will cease to be "T is outside
            // the viewport."
            //
            // If that is not the case, T is already in the viewport, and it is fine to set its position in the existing
            // scrollable leaves. If it is the case, T is not in the viewport, and we make a new NodeRep for it and
            // put it at the end of the leaves. Then, since that invalidates maxLeafScrollOffset, set it to -1.
            // Since the loop iterative assignment loop for leaves skips T because it has a rep, T will
            // keep the slot at the end of the leaves list.
            //

            //
            // The set of thoughts to reposition
            //
            List<Thought> s = new List<Thought>();
            //
            // The new (unlimited) list of thoughts to map to repositioned free leaves
            //
            HashSet<Thought> m = new HashSet<Thought>();
            //
            // The thoughts paired with the links they track
            //
            List<KeyValuePair<Thought, HashSet<Guid>>> pairs = new List<KeyValuePair<Thought, HashSet<Guid>>>();
            //
            // Whats left on this over-extended level is moved along into leaves
            //
            foreach (var leaf in leaves)
            {
                // m guards against the same thought being listed twice when several leaves already
                // carry it.
                if (!m.Contains(leaf.Thought))
                {
                    s.Add(leaf.Thought);
                    m.Add(leaf.Thought);
                    pairs.Add(new KeyValuePair<Thought, HashSet<Guid>>(leaf.Thought, leaf.linksOut));
                }
            }
            //
            // Fill the rest from the graph
            //
            if (moreThoughts != null)
            {
                foreach (Thought t in moreThoughts.Thoughts)
                {
                    if (m.Contains(t))
                        continue;

                    
                    //
                    // If there is already a representation for the lead in this layout, but it is not in our leaves,
                    // 1. it is not dynamic
                    // 2. it is the active thought
                    // 3. it is a ball being dragged from the active center scale off screen spot
                    // then do not treat it as a leaf.
                    //
                    ThoughtRep rep;
                    if (expanded.TryGetThoughtRep(t.Id, out rep))
                    {
                        NodeRep nodeRep = rep as NodeRep;
                        // Reps owned by another parent, non-leaf reps, the active thought and the
                        // dragged ball are left where they are and not pulled into this ring.
                        if (nodeRep == null && rep != null || 
                            nodeRep.TreeParent != this || !nodeRep.IsLeaf ||
                            nodeRep.IsActiveThoughtStyle || expanded.IsDraggedNode(t.Id)) 
                            continue;
                    }

                    s.Add(t);
                    m.Add(t);
                    pairs.Add(new KeyValuePair<Thought, HashSet<Guid>>(t, null));
                }
            }

            //
            // Reorder all leaves to that layout around the highlighted center ball.
            //
            Comparison<NodeRep> h = ByAngle(this);
            // Existing leaves are ordered by angle around this node so slots run in ring order
            // starting from the parent direction.
            leaves.Sort(h);

            Comparison<Thought> g = expanded.GetThoughtSorter();
            var f = expanded.GetPairsThoughtSorter<HashSet<Guid>>();
            s.Sort(g);
            pairs.Sort(f);



            //
            // The new (limited) thoughts that will become leaves
            //
            var relatedThoughts = new HashSet<Thought>();

            //
            // Here risk exceeding the maximum leaf node count.
            //
            int totalScrollThoughts = s.Count;

            HashSet<Guid> maybeAffectedLinkReps = new HashSet<Guid>();

            
            float dneq = totalScrollThoughts + 1;
            // The divisor is totalScrollThoughts + 1 so hue steps never reach highHue exactly;
            // e.g. 4 thoughts gives dneq 5 and fractions 0, 0.2, 0.4, 0.6.
            float delta_h = this.highHue - this.lowHue * (totalScrollThoughts / dneq);

            for (int i = 0; i < totalScrollThoughts; i++)
            {
                Thought t = s[i];
                // j maps the thought at overall position i onto a visible slot; thoughts before
                // leafScrollOffset give negative j and are skipped below.
                int j = i - leafScrollOffset;

                //
                // Make a new node if this slot does not have a node.
                //
                NodeRep makeNewNodeRep = null;
                // New reps are only made while fewer than 15 leaves exist and fewer leaves than
                // thoughts, so the ring never holds more than 15 balls; the rest are reached by
                // scrolling.
                if (leaves.Count < 15 && leaves.Count < s.Count && !expanded.IsDraggedNode(t.Id) && !expanded.HasThoughtRep(t.Id))
                {
                    makeNewNodeRep = MakeNewNode(t, this.stage, info, expanded);
                    leaves.Add(makeNewNodeRep);
                    expanded.SetNodeRepInThoughtLayoutCache(t.Id, makeNewNodeRep);

                    // The spring is oriented the way the stored link runs, so the leaf-to-centre
                    // direction is tried first and the reverse lookup is the fallback.
                    Link l = GetLink(makeNewNodeRep.Thought.Id, Thought.Id);
                    if (l != null)
                        expanded.AddSpring(l, makeNewNodeRep, this, makeNewNodeRep.Colors, false);
                    else
                    {
                        l = GetLink(Thought.Id, makeNewNodeRep.Thought.Id);
                        expanded.AddSpring(l, this, makeNewNodeRep, makeNewNodeRep.Colors, false);
                    }
                }


                if (j < 0 || j >= leaves.Count)
                    continue;


                NodeRep thisSlot = leaves[j];

                if (expanded.IsDraggedNode(thisSlot.Thought.Id))
                    continue;       // It is in front of this node drawn somewhere else!

                if (thisSlot.Thought.Id == t.Id && makeNewNodeRep == null)
                    continue;           // already set. We do not need to do anything.



                // Any slot change invalidates the scroll limit; -1 forces the recompute after the
                // loop.
                maxLeafScrollOffset = -1;
                relatedThoughts.Add(t);

                thisSlot.ResetThought(t, ParentLayout, info.IsThoughtSelected(t.Id), -1f);
                thisSlot.ResetTextAndRecomputeWhenDrawn();

                // Hue is indexed by i, the position in the full sorted list, not by slot j, so a
                // thought keeps its colour while the page scrolls.
                var hue = delta_h * (i / dneq) + this.lowHue;
                thisSlot.BallColor = ColorByHue(hue);


                // pairs is sorted by a separate comparer, so pairs[i] lines up with s only when
                // both sorters order the thoughts alike.
                var pair = pairs[i];
                var inner_l = pair.Value;
                if (inner_l != null)
                {
                    foreach (var id in inner_l)
                    {
                        if (id != Guid.Empty)
                        {
                            maybeAffectedLinkReps.Add(id);
                        }
                    }

                    // Clearing linksOut after harvesting keeps the same link ids from being queued
                    // again on the next pass.
                    thisSlot.linksOut = null;     // null it to prevent needless loop
                }

                expanded.ForceEnqueuedBackgroundLoad();
                expanded.SetNodeRepInThoughtLayoutCache(t.Id, thisSlot);
            }

            //
            // If the content of leaves was set, but the maxLeafScrollOffset has not been measured again, recompute it.
            //
            if (maxLeafScrollOffset < 0)
            {
                maxLeafScrollOffset = 0;
                lastTotalScrollThoughts = s.Count;
                if (leaves.Count < lastTotalScrollThoughts)
                {
                    maxLeafScrollOffset = lastTotalScrollThoughts - leaves.Count;
                }

                if (leafScrollOffset > maxLeafScrollOffset)
                    leafScrollOffset = maxLeafScrollOffset;
            }



            //
            // Update the SpringReps. First the maybeAffectedLinks, and then the others after we have
            // mapped thoughts to LinkReps.
            //
            foreach (Guid id in maybeAffectedLinkReps)
            {
                LinkRep linkRep = null;
                if (expanded.TryGetLinkRep(id, out linkRep))
                {
                    if (linkRep is SpringRep)
                    {
                        SpringRep spring = linkRep as SpringRep;
                        ThoughtRep startThoughtRep;
                        if (expanded.TryGetThoughtRep(spring.taId, out startThoughtRep))
                        {
                            spring.PossiblyRewire(startThoughtRep);
                        }
                        ThoughtRep endThoughtRep;
                        if (expanded.TryGetThoughtRep(spring.tbId, out endThoughtRep))
                        {
                            spring.PossiblyRewire(endThoughtRep);
                        }
                    }
                }
            }

            //
            // Crawl over all thoughts mapped to Links by thought, and find those not having Link Reps, but having thought reps,
            // and add those SpringReps
            //
            var additionalSprings = new HashSet<Link>();
            // Only thoughts whose slot actually changed are scanned for links still lacking a
            // spring.
            foreach (Thought t in relatedThoughts)
            {
                if (thoughtToLinks.ContainsKey(t.Id))
                {
                    foreach (var link in thoughtToLinks[t.Id])
                    {
                        additionalSprings.Add(link);
                    }
                }
            }
            foreach (Link l in additionalSprings)
            {
                if (expanded.HasLinkRep(l.Id))
                    continue;

                if (expanded.HasThoughtRep(l.ThoughtIdA) && expanded.HasThoughtRep(l.ThoughtIdB))
                {
                    NodeRep inA, inB;
                    expanded.TryGetNodeRep(l.ThoughtIdA, out inA);
                    expanded.TryGetNodeRep(l.ThoughtIdB, out inB);
                    if (inA != null && inB != null)
                    {
                        bool isSlack = true;
                        // Springs between this centre and a leaf are taut; every other spring
                        // among shown reps is slack.
                        if ((inA == this && inB.IsLeaf) || (inB == this && inA.IsLeaf))
                            isSlack = false;

                        expanded.AddSpring(l, inA, inB, Colors, isSlack);
                    }
                }
            }

            //
            // Finally, determine whether some thoughts have straggled off our graph and need to be removed
            //
            foreach (var leaf in leaves)
            {
                var id = leaf.Thought.Id;
                if (thoughtToLinks.ContainsKey(id))
                {
                    int nonSlackLinksInReality = 0;
                    foreach (var link in thoughtToLinks[id])
                    {
                        Guid otherThought = Guid.Empty;
                        if (link.ThoughtIdA == Thought.Id) otherThought = link.ThoughtIdB;
                        if (link.ThoughtIdB == Thought.Id) otherThought = link.ThoughtIdA;

                        // Only links between this node and the leaf that already have a rep are
                        // counted.
                        if (otherThought != id || expanded.HasLinkRep(link.Id))
                        {
                            if (otherThought == id && expanded.HasLinkRep(link.Id))
                            {
                                SpringRep spring;
                                expanded.TryGetSpringRep(link.Id, out spring);
                                // Assumes TryGetSpringRep succeeds whenever HasLinkRep is true for
                                // the same id.
                                if (!spring.Slack)
                                    nonSlackLinksInReality++;

                                // A spring attached to neither end of this leaf has drifted onto
                                // other reps and is pointed back at the reps for its own thought
                                // ids.
                                if (spring.ThoughtRepA.Thought.Id != id && spring.ThoughtRepB.Thought.Id != id)
                                {
                                    ThoughtRep thoughtA, thoughtB;
                                    expanded.TryGetThoughtRep(spring.taId, out thoughtA);
                                    expanded.TryGetThoughtRep(spring.tbId, out thoughtB);

                                    // Push the LinkRep towards the correct real thought (thoughtA or thoughtB).
                                    spring.PossiblyRewire(thoughtA);
                                    spring.PossiblyRewire(thoughtB);
                                }
                            }
                        }
                    }
                    // A leaf with no taut spring to this node is no longer held in the ring, so
                    // its rep is dropped from the layout cache.
                    if (nonSlackLinksInReality < 1)
                    {
                        foreach (var link in thoughtToLinks[id])
                        {
                            Guid otherThought = Guid.Empty;
                            if (link.ThoughtIdA == Thought.Id) otherThought = link.ThoughtIdB;
                            if (link.ThoughtIdB == Thought.Id) otherThought = link.ThoughtIdA;

                            if (otherThought == id && expanded.HasThoughtRep(id))
                            {
                                expanded.TryRemoveNodeRepInThoughtLayoutCache(id);
                                break;
                            }
                        }
                    }
                }
            }
        
        }


        /// <summary>
        /// Centres pair with nodes by enumeration order; fixed nodes still consume an index, and
        /// nodes beyond newCenters keep their position.
        /// </summary>
        public static void CopyCenters(IEnumerable<NodeRep> nodeReps, List<PointF> newCenters)
        {
            int i = 0;
            foreach (NodeRep b in nodeReps)
            {
                if (!b.Fixed && i < newCenters.Count)
                    b.BallDisplayCenter = newCenters[i];

                i++;
            }
        }
        public void CopyOldRect(ThoughtRep other)
        {
            if (!other.RectOld.HasValue)
            {
                return;
            }

            BallDisplayCenter = other.RectOld.Value.Center();
            var offset = new PointF(0, 0);
            BallDisplayCenter = new PointF(BallDisplayCenter.X + offset.X, BallDisplayCenter.Y + offset.Y);
        }

        /// <summary>
        /// px turns font size into a scale with 16 as 1; e.g. FontSize 24 gives 1.5, so screen 150
        /// after pan becomes 100.
        /// </summary>
        public void SetNodeLocation(PointF CurLocation, Stage stage, PointF PanOffset)
        {
            float px = stage.FontSize / 16;

            BallDisplayCenter = new PointF((CurLocation.X - PanOffset.X) / px, (CurLocation.Y - PanOffset.Y) / px);
            p = CurLocation;
            BallPhysicsCenter = new PointF((CurLocation.X - PanOffset.X) / px, (CurLocation.Y - PanOffset.Y) / px);
        }

        public void SetColorByHue(float unitHue)
        {
            BallColor = ColorByHue(unitHue);
        }

        /// <summary>
        /// Maps a unit hue onto a ball color through the Lab color space.
        /// </summary>
        public static Color ColorByHue(float unitHue)
        {
            // unitHue 0..1 sweeps a full turn of the a/b plane at fixed lightness and chroma, so 0
            // and 1 give the same colour.
            float hue = unitHue * 2 * (float)Math.PI;
            float eachS = 0.55f;
            float l = 0.6f * 200f;
            double a = 255.0 * (eachS * Math.Cos(hue));
            double b = 255.0 * (eachS * Math.Sin(hue));
            var fromLAB = ColorSpaces.LabtoRGB(l, a, b);
            var finalColor = Color.FromArgb(255, fromLAB);
            return finalColor;
        }

        /// <summary>
        /// This will return a value [0,1] as good enough to be an unstructured evaluation.
        /// </summary>
        public static float GuidHue(Guid thoughtId)
        {
            // Use the first 2 bytes in the Guid, that's
            // all we need for 1000s of thoughts, and the math is easy.
            Guid g = thoughtId;
            int num = 0;
            byte[] dby = g.ToByteArray();
            for (int bi = 0; bi < 2; bi++)
            {
                byte b = dby[bi];
                num <<= 8;
                num += (int)b;
            }
            float relhue = (float)num / 65536.0f;
            return relhue;
        }

        public static Comparison<NodeRep> ByGuidHue(float offsetHue)
        {
            return (NodeRep a, NodeRep b) => {

                // Hues are shifted by offsetHue and wrapped into [0, 1) so the ordering starts at
                // the offset.
                float ai = GuidHue(a.Thought.Id) - offsetHue;
                if (ai < 0) ai += 1f;
                float bi = GuidHue(b.Thought.Id) - offsetHue;
                if (bi < 0) bi += 1f;

                return ai.CompareTo(bi);
            };
        }

        public float MiddleHue
        {
            get
            {
                return (lowHue + highHue) / 2;
            }
        }

        public static Comparison<NodeRep> ByAngle(NodeRep middle)
        {
            // Default baseline used when no parent direction is available.
            double baselineAngle = -Math.PI / 2 + middle.D_angle() * DistantThoughtLineSpacing;

            var parent = middle.TreeParent;
            // FakeTreeParent stands in for the real parent whenever one is set.
            if (parent == null || (parent == middle.TreeParent && middle.FakeTreeParent != null))
                parent = middle.FakeTreeParent;

            if (parent != null && parent != middle)
            {
                baselineAngle = AngleFromTo(middle, parent);
            }

            return (a, b) =>
            {
                // Angles are measured from the baseline and wrapped to [0, 2π); the comparison is
                // reversed, so larger offsets sort first.
                double da = AngleFromTo(middle, b) - baselineAngle;
                if (da < 0) da += 2 * Math.PI;

                double dc = AngleFromTo(middle, a) - baselineAngle;
                if (dc < 0) dc += 2 * Math.PI;
                return dc.CompareTo(da);
            };
        }

        public static double AngleFromTo(NodeRep fro, NodeRep too)
        {
            double dx = too.BallDisplayCenter.X - fro.BallDisplayCenter.X;
            return Math.Atan2(too.BallDisplayCenter.Y - fro.BallDisplayCenter.Y, dx);
        }


        public bool ShowCloseDragTab { get; private set; }

        public void MouseOver(ExpandedLayout expanded, ExpandStyle style)
        {
            if (expanded != null && expanded.IsDraggedNode(Thought.Id))
                ShowCloseDragTab = true;

            // Return if None
            if (style == ExpandStyle.None)
                return;

            // Check for a MoreHidden that needs coloring
            if (style == ExpandStyle.Expand && AppropriateGateMoreHidden)
                expandOrCollapseHighlightStyle = style;

            // Check for a CollapseNextHops that needs coloring
            if (style == ExpandStyle.Collapse)
                expandOrCollapseHighlightStyle = style;
        }

        public void MouseOut(ExpandedLayout expanded)
        {
            ShowCloseDragTab = false;
            expandOrCollapseHighlightStyle = ExpandStyle.None;
        }


        public void TrackLink(Guid lid)
        {
            if (linksOut == null)
                linksOut = new HashSet<Guid>();

            linksOut.Add(lid);
        }

        public void TrackLeaf(NodeRep leaf)
        {
            if (leaves == null)
                leaves = new List<NodeRep>();

            foreach (NodeRep other in leaves)
            {
                if (leaf.Thought.Id == other.Thought.Id)
                    return;
            }

            leaves.Add(leaf);
        }

        public bool HasLeaf
        {
            get
            {
                if (leaves != null && leaves.Count > 0)
                    return true;

                return false;
            }
        }

         
        public float Angle { get; set; }



        public void MoveX(float dx)
        {
            BallPhysicsCenter = new PointF(BallPhysicsCenter.X + dx, BallPhysicsCenter.Y);
        }

        public void MoveY(float dy)
        {
            BallPhysicsCenter = new PointF(BallPhysicsCenter.X, BallPhysicsCenter.Y + dy);
        }

        public void MoveX(double dx)
        {
            BallPhysicsCenter = new PointF((float)(BallPhysicsCenter.X + dx), BallPhysicsCenter.Y);
        }

        public void MoveY(double dy)
        {
            BallPhysicsCenter = new PointF(BallPhysicsCenter.X, (float)(BallPhysicsCenter.Y + dy));
        }




        int lastTotalScrollThoughts = -1;

        public float thoughtHeight
        {
            get { return FontSize * 1.5f; }
        }

        public int maxLeafScrollOffset { get; private set; }
        public void HighlightScrollBar()
        {
            highlightScrollbar = true;
        }

        public void MouseOutHighlightScrollBar()
        {
            highlightScrollbar = false;
        }

        /// <summary>
        /// Each call moves one step whatever the delta magnitude; zero counts as a step back.
        /// Result is clamped to [0, maxLeafScrollOffset].
        /// </summary>
        public void DoScrollBy(float delta)
        {
            if (delta > 0)
                leafScrollOffset++;
            else if (delta <= 0)
                leafScrollOffset--;

            if (leafScrollOffset > maxLeafScrollOffset)
                leafScrollOffset = maxLeafScrollOffset;

            if (leafScrollOffset < 0)
                leafScrollOffset = 0;
        }

        public void RemoveLeaf(NodeRep nr)
        {
            if (leaves != null && leaves.Contains(nr))
            {
                leaves.Remove(nr);
                // -1 marks the scroll limit stale so the next reorder recomputes it.
                maxLeafScrollOffset = -1;
            }
        }


        void AddNoodle(int layer, PointF center, float rad, double theta0, double theta1, float thickness, float cornerRad, object tag, Collider collider)
        {
            //
            // We require theta1 > theta0.
            //
            if (theta0 < 0)
                theta0 += 2 * Math.PI;        // [0, 2pi]
            if (theta1 < 0)
                theta1 += 2 * Math.PI;        // [0, 2pi]
            if (theta1 < theta0)
                theta1 += 2 * Math.PI;        // [-2pi, 2pi]

            //
            // 0. Locate the inner and outer circle INTERSECTION WITH the start and end radial lines
            //
            double innerSpar = rad - thickness / 2;
            double outerSpar = rad + thickness / 2;

            // Angular width of each rounded end; 2.1 × corner radius is turned into radians along
            // the inner edge. The inner/outer names are swapped against the radii they use.
            double cornerRadAngleRadOuter = 2.1 * cornerRad / innerSpar;
            double startTanRadStartOuter = theta0 + cornerRadAngleRadOuter;
            double startTanRadEndOuter = theta1 - cornerRadAngleRadOuter;

            double cornerRadAngleRadInner = 2.1 * cornerRad / outerSpar;
            double startTanOuterEndInner = theta0 + cornerRadAngleRadInner;
            double startTanRadEndInner = theta1 - cornerRadAngleRadInner;

            //
            // 1. Locate the center of the start point and end point
            //
            double startTanCenterOuterX = center.X + innerSpar * Math.Cos(theta0);
            double startTanCenterOuterY = center.Y + innerSpar * Math.Sin(theta0);

            double startTanCenterInnerX = center.X + outerSpar * Math.Cos(theta0);
            double startTanCenterInnerY = center.Y + outerSpar * Math.Sin(theta0);

            double controlStartOuterAfterX = center.X + innerSpar * Math.Cos(theta0 + cornerRadAngleRadOuter);
            double controlStartOuterAfterY = center.Y + innerSpar * Math.Sin(theta0 + cornerRadAngleRadOuter);

            double controlStartInnerAfterX = center.X + outerSpar * Math.Cos(theta0 + cornerRadAngleRadInner);
            double controlStartInnerAfterY = center.Y + outerSpar * Math.Sin(theta0 + cornerRadAngleRadInner);

            double controlInnerAfterX = controlStartOuterAfterX * 0.5 + controlStartInnerAfterX * 0.5;
            double controlInnerAfterY = controlStartOuterAfterY * 0.5 + controlStartInnerAfterY * 0.5;

            double endTanCenterInnerX = center.X + outerSpar * Math.Cos(theta1);
            double endTanCenterInnerY = center.Y + outerSpar * Math.Sin(theta1);

            double endTanCenterOuterX = center.X + innerSpar * Math.Cos(theta1);
            double endTanCenterOuterY = center.Y + innerSpar * Math.Sin(theta1);

            double controlEndOuterToX = center.X + innerSpar * Math.Cos(theta1 - cornerRadAngleRadOuter);
            double controlEndOuterToY = center.Y + innerSpar * Math.Sin(theta1 - cornerRadAngleRadOuter);

                // When the corners would overlap, an extra round cap is drawn at the start so a
                // very short bar stays visible.
                if(startTanRadStartOuter > startTanRadEndOuter || startTanOuterEndInner > startTanRadEndInner) {
                stage.CreatePath(PathBuilder.Create()
                        .Arc((float)controlInnerAfterX, (float)controlInnerAfterY, thickness/2, 0, (float)(2 * Math.PI), false)
                        .ClosePath()).WithCollider(collider).WithInteraction(tag).AddToLayer(layer);
                }

            // Path: start corner curve, outer arc, end corner curve, then inner arc drawn backward
            // to close.
            stage.CreatePath(PathBuilder.Create()
             // (1) Begin the path after the start corner on the inner circle and curve around the corner.
             .MoveTo((float)controlStartOuterAfterX, (float)controlStartOuterAfterY).
             CurveTo((float)startTanCenterOuterX, (float)startTanCenterOuterY, (float)startTanCenterInnerX, (float)startTanCenterInnerY, (float)controlStartInnerAfterX, (float)controlStartInnerAfterY).
             // (2) Arc to the end corner:

             Arc((float)center.X, (float)center.Y, (float)outerSpar, (float)(startTanOuterEndInner), (float)(startTanRadEndInner), false). 

             CurveTo((float)endTanCenterInnerX, (float)endTanCenterInnerY, (float)endTanCenterOuterX, (float)endTanCenterOuterY, (float)controlEndOuterToX, (float)controlEndOuterToY).
             // (3) Arc back to controlStartOuterAfter
             Arc((float)center.X, (float)center.Y, (float)innerSpar, (float)startTanRadEndOuter, (float)startTanRadStartOuter, true).

             ClosePath())
             .WithCollider(collider).WithInteraction(tag).AddToLayer(layer);
        }

        float D_angle()
        {
            // With fewer than 3 leaves the spacing is as if 15 were shown.
            if (leaves == null || leaves.Count < 3)
                return (float)(2 * Math.PI / 15);

            return (float)(2 * Math.PI / leaves.Count);
        }

        float LeavesAngleStart()
        {
            if (leaves == null || leaves.Count < 3)
                return (float)-(Math.PI / 4);

            PointF acenter = BallDisplayCenter;
            PointF bcenter = leaves[0].BallDisplayCenter;

            return (float)Math.Atan2(bcenter.Y - acenter.Y, bcenter.X - acenter.X);
        }

        float LeavesAngleEnd()
        {
            if (leaves == null || leaves.Count < 3)
                return (float)(Math.PI / 2);

            PointF acenter = BallDisplayCenter;
            var bcenter = leaves[leaves.Count - 1].BallDisplayCenter;

            return (float)Math.Atan2(bcenter.Y - acenter.Y, bcenter.X - acenter.X);
        }

        public float[] GetAngles()
        {
            float A = LeavesAngleStart();
            float B = LeavesAngleEnd();

            float angleSpread = B - A;
            if (angleSpread < 0)
                angleSpread += 2f * (float)Math.PI;

            // The bar spans at least half a circle and at most 2π − π/6, widened or trimmed
            // symmetrically about its middle.
            if (angleSpread < Math.PI)
            {
                float oldAngleSpread = angleSpread;
                angleSpread = (float)Math.PI;
                float delta = angleSpread - oldAngleSpread;
                A -= delta / 2;
            }
            else

            if (angleSpread > (2 * Math.PI - Math.PI / 6))
            {
                float oldAngleSpread = angleSpread;
                angleSpread = (float)(2 * Math.PI - Math.PI / 6);
                float delta = oldAngleSpread - angleSpread;
                A += delta / 2;
            }

            float D = D_angle();

            // Trims one eighth of a slot at each end so the bar sits inside the outer balls.
            A += D / 8;
            angleSpread -= D / 4;

            return new float[]{ A, B, angleSpread };
        }

        public void AddLeavesScrollBar(float rad, Stage stage, PointF offset, WelreLio.Core.BrainSettings.ColorSettings colors)
        {
            // No bar unless some thoughts lie off the page.
            if (maxLeafScrollOffset <= 0)
                return;

            // Guarded at 1 so the fractions below never divide by zero.
            float totalThoughts = (lastTotalScrollThoughts < 1) ? 1 : lastTotalScrollThoughts;
            float offscreenThoughts = maxLeafScrollOffset;
            float offset_i = leafScrollOffset;

            float onscreenThoughts = totalThoughts - offscreenThoughts;

            float start_frac = offset_i / totalThoughts;
            float onscreen_frac = onscreenThoughts / totalThoughts;
            float end_frac = start_frac + onscreen_frac;
            const float min_frac = 0.04f;
            // A thumb under 4 % of the track is widened to 4 %, recentred and clamped into [0, 1].
            if (onscreen_frac < min_frac)
            {
                onscreen_frac = min_frac;

                start_frac -= (onscreen_frac / 2);
                end_frac = start_frac + onscreen_frac;
                if (start_frac < 0) start_frac = 0;
                if (end_frac > 1) end_frac = 1;
            }

            float fs = this.stage.FontSize / 16;

            float outsetWidth = 3.5f * fs;
            float stepWidth = 1.5f * fs;

            rad *= fs;

            // Set up angles for the noodle

            float[] angles = GetAngles();
            float A = angles[0];
            float AmB = angles[2];

            float r_angles = AmB;
            float r_radius = rad;
            float r_arcLength = (float)r_radius * r_angles;

            float lengthUnits = outsetWidth;

            // The thumb ends are pulled in by 0.65 of the rounded-end width, expressed as a
            // fraction of the arc length.
            float ngscroll_start_frac = start_frac + 0.65f * outsetWidth / r_arcLength;
            float ngscroll_end_frac = end_frac - 0.65f * outsetWidth / r_arcLength;

            stage.StrokeWidth = 1f * fs;
            stage.StrokeColor = Color.Transparent;

            PointF sectorCenterOffset = ScaledBallCenter(offset);

            float r_start_tan_R_start = A;
            float r_start_tan_R_end = AmB;

            float R_start = r_start_tan_R_start + ngscroll_start_frac * r_angles;
            // R_end is a span in radians, not an end angle.
            float R_end = ngscroll_end_frac * r_angles - ngscroll_start_frac * r_angles;
            float ls = 3 * lengthUnits;

            stage.FillColor = Color.FromArgb((highlightScrollbar) ? 120 : 60, colors.ScrollBarFill.R, colors.ScrollBarFill.G, colors.ScrollBarFill.B);
            stage.StrokeColor = (highlightScrollbar) ? Color.FromArgb(255, colors.ScrollBarHighlighted.R, colors.ScrollBarHighlighted.G, colors.ScrollBarHighlighted.B) :
                Color.FromArgb(120, colors.ScrollBarOutline.R, colors.ScrollBarOutline.G, colors.ScrollBarOutline.B);
            AddNoodle(18, sectorCenterOffset,
                rad - outsetWidth * 2.5f, (float)(A), (float)(A + AmB), ls, outsetWidth,
                ParentLayout.GetFactory<CurvedScrollBarFactory>().Create(ParentLayout as ExpandedLayout, this, true, r_start_tan_R_start, r_start_tan_R_end, (float)R_start, (float)R_end, sectorCenterOffset),
                new SectorCollider(sectorCenterOffset, rad - outsetWidth * 2.5f - ls/2, rad - outsetWidth*2.5f + ls/2, A, AmB, Modality.Drag));

            // Regular thick ring bar
            stage.FillColor = (highlightScrollbar) ? Color.FromArgb(255, colors.ScrollBarOutline.R, colors.ScrollBarOutline.G, colors.ScrollBarOutline.B) :
                Color.FromArgb(110, colors.ScrollBarOutline.R, colors.ScrollBarOutline.G, colors.ScrollBarOutline.B);
            var len2 = ls - 3 * stepWidth;
            AddNoodle(18, sectorCenterOffset,
                rad - outsetWidth * 2.5f, (float)(A + ngscroll_start_frac * (AmB)), (float)(A + ngscroll_end_frac * (AmB)), len2, outsetWidth,
                ParentLayout.GetFactory<CurvedScrollBarFactory>().Create(ParentLayout as ExpandedLayout, this, false, r_start_tan_R_start, r_start_tan_R_end, (float)R_start, (float)R_end, sectorCenterOffset),
                new SectorCollider(sectorCenterOffset, rad - outsetWidth * 2.5f - ls/2, rad - outsetWidth * 2.5f + ls/2, A + ngscroll_start_frac * (AmB), R_end, Modality.Drag));
        }

        public static PointF ComputeScaledBallCenter(PointF center, Stage stage, PointF PanOffset)
        {
            // Inverse of SetNodeLocation: physics point times the font scale plus the pan.
            float px = stage.FontSize / 16;
            var result = new PointF(center.X * px + PanOffset.X, center.Y * px + PanOffset.Y);
            return result;
        }

        public PointF ScaledBallCenter(PointF PanOffset)
        {
            return ComputeScaledBallCenter(BallDisplayCenter, stage, PanOffset);
        }

        

        public NodeRep(ThoughtRep tr) : base(tr)
        {
        }

        public NodeRep(PointF loc, float angle, Color color, Stage stage, float dist, Thought thought, Layout layout, float extraScale, WelreLio.Core.BrainSettings.ColorSettings colors, bool halfThought = false, bool activeThoughtStyle = false, bool hideGatesStyle = false, bool outlineStyle = false)
            : base(thought, default(LinkRelation), colors, layout, stage.FontName, stage.FontSize * extraScale, halfThought, activeThoughtStyle, hideGatesStyle, outlineStyle)
        {
            // -1 forces the scroll limit to be measured on the first reorder.
            maxLeafScrollOffset = -1;
            BallDisplayCenter = loc;

            BallPhysicsCenter = loc;
            p = loc;
            BallColor = color;

            Angle = angle;

            this.stage = stage;

            // This is going to be the exact text size because width is 0 and height is 0.
            SizeF strTxtMeasure = stage.PlatformGraphics.MeasureText(layout.DisplayNameForThoughtId(thought.Id) ?? thought.CleanedUpName, stage.FontName, FontSize);
            StringWidth = strTxtMeasure.Width;
            StringHeight = strTxtMeasure.Height;
        }


        public void RecomputeRects(PointF offset)
        {
            float txthl = 0;
            if (Thought.WillHaveIcon())
            {
                txthl = FontSize;
            }
            float iconExtraSpace = (txthl) > 0 ? (txthl + FontSize * 0.2f) : 0;

            SizeF S = new SizeF((StringWidth + FontSize + iconExtraSpace) * 1.0f, thoughtHeight * padFactor);
            SizeF str_size = new SizeF(StringWidth, StringHeight);

            // This has to be in Ball. This overload cannot work in ThoughtRep.
            PointF P = CalcRotatedText(str_size, stage, Color.Transparent, 0, offset, S);

            Rect = new RectangleF(P, S);
            RectOld = Rect;
            RectLast = RectOld.Value;
        }

        public override void AddToStage(Layout parent, Plex info, Thought plexHoverItem, Stage stage, float time, PointF offset, int layer = 4, int highlightStyle = 0)
        {
            CheckComputeTextSizes(stage);
            RecomputeRects(offset);

            base.AddToStage(parent, info, plexHoverItem, stage, time, offset, layer, highlightStyle);
            
        }

        public PointF CalcRotatedText(SizeF str_Size, Stage stage, Color fill, int layer, PointF offset,
            Nullable<SizeF> justCompute_Size = null)
        {
            //
            // This is the GetReferenceFrame
            // 
            stage.FillColor = fill;



            bool isRight = false;
            bool doRotation = true;
            float runAngle = 0;
            float txthl = 0;
            if (Thought.WillHaveIcon())
            {
                txthl = FontSize;
            }
            float iconExtraSpace = (txthl) > 0 ? (txthl + FontSize * 0.2f) : 0;

            if (justCompute_Size.HasValue)
            {
                iconExtraSpace = 0;
            }

            float th = stage.FontSize * 1.4f + iconExtraSpace;

            if (TreeParent != null)
            {
                float dx = BallDisplayCenter.X - TreeParent.BallDisplayCenter.X;
                float dy = BallDisplayCenter.Y - TreeParent.BallDisplayCenter.Y;

                if (doRotation)
                {
                    // The angle is the direction from the parent with y flipped for screen space,
                    // kept in (0, 2π].
                    runAngle = (float)(2*Math.PI + (-1) * Math.Atan2(dy, dx));
                    if (runAngle > 2 * Math.PI)
                        runAngle -= (float)(2 * Math.PI);
                }
            }

            PointF f = ScaledBallCenter(offset);

            // Labels pointing left are turned by π so text never reads upside down, and the icon
            // goes on the right.
            if (runAngle <= 3f / 2f * Math.PI && runAngle >= Math.PI / 2f)
            {
                isRight = true;

                if (doRotation)
                {
                    runAngle += (float)Math.PI;
                    if (runAngle > 2 * Math.PI)
                        runAngle -= (float)(2 * Math.PI);
                }
            }

            if (doRotation)
            {
                Angle = runAngle;
                SetRightIcon(isRight);
            }
            else
            {
                runAngle = Angle;
            }

            if (IsRightIcon)
            {
                SizeF str_size_ = str_Size;
                // Right-side labels are pushed back by their width so the text ends next to the
                // ball.
                float fk = str_size_.Width + th * padFactor;
                if (justCompute_Size.HasValue)
                {
                    fk = justCompute_Size.Value.Width + th;
                }
                f = new PointF(f.X - fk * (float)Math.Cos(runAngle),
                f.Y + fk * (float)Math.Sin(runAngle));
            }
            else
            {
                float rd = (th * padFactor); 
                if (justCompute_Size.HasValue)
                {
                    rd = (th);
                }
                f = new PointF(f.X + rd * (float)Math.Cos(runAngle),
                f.Y - rd * (float)Math.Sin(runAngle));
            }

            float ag1 = runAngle + (float)Math.PI / 2f;
            //"in-progress" height
            float lhm;
            lhm = stage.FontSize * 0.5f;
            if (justCompute_Size.HasValue)
            {
                lhm = justCompute_Size.Value.Height * 0.5f;
            }
            // Shifts the anchor by half the text height across the run direction so the line is
            // centred on the ray.
            f = new PointF(f.X + lhm * (float)Math.Cos(ag1),
                    f.Y - lhm * (float)Math.Sin(ag1));
            return f;
        }



        public float BallRadius
        {
            get
            {
                // Leaves draw at 0.65 of the font size; centres and the active thought draw full
                // size.
                if (!IsLeaf || IsActiveThoughtStyle)
                {
                    return stage.FontSize;
                }
                return stage.FontSize * 0.65f;
            }
        }

        public float BallRadius2
        {
            get
            {
                float brl = BallRadius;
                return brl * brl;
            }
        }

        public override PointF Center
        {
            get
            {
                return BallDisplayCenter;
            }
        }
    }
}
