/*
 * Arranges the active thought in the middle of the stage, with its parents in a two-column block
 * above it, its jumps in a block below it, and its child subtrees spreading out to the left and
 * right. LayoutThoughts runs the whole layout: a measuring pass fills heightMap with the vertical
 * span of each subtree, the children are split into two groups of about equal total height, and
 * each group is placed recursively in one direction. Each parent is centred on the span of its own
 * children. heightMap and computeSet are rebuilt on every call and shared by the recursive passes;
 * the computeSet, HasThoughtRep and cache checks lay out a thought reachable by several paths only
 * once. Finally scrollBounds is set from the extent of every placed rep.
 */
using System.Collections.Generic;
using CoreFx.System.Drawing;

using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using System;
using WelreLio.Core;
using WelreLio.Graphics;
using System.Linq;

namespace WelreLio.Client.Plex.Layouts
{
    /// <summary>
    /// Layout the thoughts in a mindmap format.
    /// </summary>
    public class MindmapLayout : Layout
    {
        /// <summary>
        /// Size factor for parent and jump reps; at 1 they match the normal font size and row
        /// height.
        /// </summary>
        const float SMALL_THOUGHT_RATIO = 1f;
        /// <summary>
        /// Scales colTextWidth into the extra gap between the centre thought and its first columns,
        /// and into the width trimmed from small thoughts.
        /// </summary>
        const float HORIZONTAL_FIRST_GEN_EXTRA_SPACE = 0.9f;

        /// <summary>
        /// Ids already measured in the current pass, so a thought under several parents adds its
        /// height only once.
        /// </summary>
        HashSet<Guid> computeSet;

        /// <summary>
        /// Vertical span per thought id: one row for a leaf, the whole subtree plus spacing for a
        /// parent; read by both placement passes and by the left/right split.
        /// </summary>
        Dictionary<Guid, float> heightMap;

        public override void AddToStage(Stage stage, float time)
        {
            base.AddToStage(stage, time);

            // Pan and scroll rectangles are added after the base content.
            AddBackgroundPanAndScrollRectangles();
        }

        /// <summary>
        /// Every poke expands the thought. A poke on any thought other than the focused one moves
        /// focus to it, relays out and animates the focus ring. A poke on the focused thought
        /// relays out, and passes the poke to Plex only if the thought was already expanded before
        /// this poke.
        /// </summary>
        public override void PokeThought(ThoughtRep rep, bool hasBeenEnqueuedDuringAnimation, bool isKeyboardInteraction)
        {
            var pokedIsActiveThoughtChildOrJump =
                rep.Thought.Id != Plex.FocusedThought.Id;
            // Read before ExpandThought so it holds the state from before this poke.
            bool oldExpanded = Plex.IsThoughtExpanded(rep.Thought.Id);

            Plex.ExpandThought(rep.Thought.Id);
            if (pokedIsActiveThoughtChildOrJump)
            {
                Plex.SetFocusedItem(rep.Thought);
                Plex.RelayoutAndAnimate();
                Plex.AnimateFocusedItemRing(rep.Thought);
            }
            else
            {
                Plex.RelayoutAndAnimate();
                if (oldExpanded)
                {
                    Plex.PokeFocusedThought(isKeyboardInteraction);
                }
            }
        }

        public override bool RelayoutNeededOnResize()
        {
            // Positions are worked out from Stage width and height, so any resize needs a new
            // layout.
            return true;
        }

        /// <summary>
        /// Text width is colTextWidth for inner thoughts and -1 for leaves, but the active thought
        /// always gets 1.3 column spacings. Only the first rep cached for an id is kept, and a
        /// primary link from relatedId is added unless it is Guid.Empty.
        /// </summary>
        void LayoutThought(Guid relatedId,
                            ThoughtRep tr, PointF topLeft, bool isLeaf, float extraScale = 1)
        {
            float width = colTextWidth;
            if (isLeaf)
            {
                width = -1;
            }
            if (ThoughtGraph.ActiveThought.Id == tr.Thought.Id)
            {
                width = colSpacing * 1.3f;
            }

            tr.MeasureTextForSingleLine(this, Stage, Layout.leftRightPadding,
                Layout.vertPadding, topLeft, extraScale, width);
            if (!thoughtLayoutCache.ContainsKey(tr.Thought.Id))
            {
                thoughtLayoutCache[tr.Thought.Id] = tr;
            }

            if (relatedId != Guid.Empty)
            {
                AddPrimaryLink(relatedId, tr.Thought.Id);
            }
        }

        float ComputeThought(ThoughtRep tr, PointF topLeft)
        {
            // Measuring only marks the id as done and returns a fixed row height; the text is not
            // measured in this pass.
            if (computeSet == null)
            {
                computeSet = new HashSet<Guid>();
            }
            computeSet.Add(tr.Thought.Id);
            return oneThoughtHeight;
        }

        /// <summary>
        /// Row pitch: the measured rep height plus spacer, enlarged by 1.15 plus the thought
        /// spacing.
        /// </summary>
        float oneThoughtHeight { get { return (1.15f + Layout.thoughtSpacing) * (ThoughtRep.MeasureHeight(Stage, Layout.vertPadding) + areaSpacerHeight); } }
        /// <summary>
        /// Column pitch is ten font sizes, and 70% of it is allowed for text.
        /// </summary>
        float colSpacing { get { return fontsize * 10; } }
        float colTextWidth { get { return colSpacing * 0.7f; } }

        /// <summary>
        /// Depth-first measuring pass that moves lastY down as it goes. A leaf adds one row and
        /// records it. A parent's own row is swapped for 8 spacers before recursing, so its span is
        /// its children's spans plus that. E.g. a parent with two leaves of height H records
        /// 8·spacer + 2H. id gets the total advance of its list.
        /// </summary>
        void ComputeGenerationsDR(
            int gen,
            Guid id,
            List<ThoughtRep> reps,
            float left, ref float lastY)
        {
            if (reps == null)
            {
                // A missing list records -17 for id and moves lastY by nothing.
                heightMap[id] = -17;
                return;
            }

            float startY = lastY;
            foreach (ThoughtRep tr in reps)
            {
                if (!computeSet.Contains(tr.Thought.Id))
                {
                    var topLeft = new PointF(left, lastY);
                    float h = ComputeThought(tr, topLeft);
                    tr.NeedChildrenTabs = true;
                    // Generations ends up as the deepest level measured.
                    Generations = Math.Max(Generations, gen);


                    lastY += h;
                    if (tr.Children != null && tr.Children.Count > 0)
                    {
                        lastY -= h;
                        lastY += this.areaSpacerHeight * 8;

                        ComputeGenerationsDR(gen + 1, tr.Thought.Id,
                            tr.Children,
                            left + colSpacing, ref lastY);
                    }
                    else
                    {
                        heightMap[tr.Thought.Id] = this.oneThoughtHeight;
                    }
                }
            }

            float heightChange = lastY - startY;
            heightMap[id] = heightChange;
        }



        /// <summary>
        /// Places a list in a column, children first: each child subtree moves the startY cursor
        /// down, then the parent is placed centred on the span it passed. E.g. a leaf of height 30
        /// at cursor 100 moves it to 130 and gets top 115. Child columns sit 1.2 column spacings
        /// further right. maxX tracks the rightmost column edge, and the moved cursor is returned.
        /// </summary>
        float LayoutGenerationsGoingRight(
            int gen,
            Guid id,
            List<ThoughtRep> reps,
            float left, float startY, ref float maxX)
        {
            if (reps == null)
            {
                return startY;
            }


            foreach (ThoughtRep tr in reps)
            {
                // Thoughts already placed through another path are skipped and take no room.
                if (!HasThoughtRep(tr.Thought.Id))
                {
                    float heightChange = 0;
                    if (heightMap.ContainsKey(tr.Thought.Id))
                    {
                        heightChange = heightMap[tr.Thought.Id];
                    }
                    else
                    {
                        heightChange = this.oneThoughtHeight;
                    }

                    maxX = Math.Max(maxX, left + colSpacing);
                    bool thoughtIsLeaf = true;
                    if (tr.Children != null && tr.Children.Count > 0)
                    {
                        startY = LayoutGenerationsGoingRight(
                                    gen + 1, tr.Thought.Id,
                                    tr.Children,
                                    left + colSpacing * 1.2f, startY, ref maxX);

                        // Four spacers separate a parent's subtree from the next sibling.
                        startY += areaSpacerHeight * 4;

                        thoughtIsLeaf = false;
                    }
                    else
                    {
                        startY += heightChange;
                    }

                    var topLeft = new PointF(left, startY - (heightChange / 2f));
                    this.LayoutThought(id, tr, topLeft, thoughtIsLeaf);
                    tr.IsWideGateStyleLR = true;

                    if (tr.Children != null && tr.Children.Count > 0)
                    {
                        // Parents are raised half a row to line up with their centred child block.
                        tr.ShiftLocation(0, -(this.oneThoughtHeight / 2f));
                    }
                }
            }

            return startY;
        }

        /// <summary>
        /// Mirror of the rightward pass: columns step 1.2 spacings to the left, and each rep is
        /// laid out with its left edge at right and then shifted left by its own width plus a
        /// spacer, so it ends just short of that x.
        /// </summary>
        float LayoutGenerationsGoingLeft(
            int gen,
            Guid id,
            List<ThoughtRep> reps,
            float right, float startY, ref float minX)
        {
            if (reps == null)
            {
                return startY;
            }

            foreach (ThoughtRep tr in reps)
            {
                if (!HasThoughtRep(tr.Thought.Id))
                {
                    float heightChange = 0;
                    if (heightMap.ContainsKey(tr.Thought.Id))
                    {
                        heightChange = heightMap[tr.Thought.Id];
                    }
                    else
                    {
                        heightChange = this.oneThoughtHeight;
                    }

                    bool thoughtIsLeaf = true;

                    if (tr.Children != null && tr.Children.Count > 0)
                    {
                        startY = LayoutGenerationsGoingLeft(
                            gen + 1, tr.Thought.Id,
                            tr.Children,
                            right - colSpacing * 1.2f, startY, ref minX);

                        startY += areaSpacerHeight * 4f;

                        thoughtIsLeaf = false;
                    }
                    else
                    {
                        startY += heightChange;
                    }

                    var topLeft = new PointF(right, startY - (heightChange / 2f));
                    this.LayoutThought(id, tr, topLeft, thoughtIsLeaf);
                    tr.IsWideGateStyleRL = true;

                    if (tr.Children != null && tr.Children.Count > 0)
                    {
                        tr.ShiftLocation(0, -(this.oneThoughtHeight / 2f));
                    }

                    tr.ShiftLocation(0f - tr.Rect.Width - areaSpacerWidth, 0);
                }
            }

            return startY;
        }

        /// <summary>
        /// Only Jump links are changed: West by default, or East when the rep was placed by the
        /// rightward pass; other relations keep the base gates.
        /// </summary>
        void SetGateLocation(ref LinkRep.GateLocation gateAorB, LinkRelation dir, ThoughtRep thoughtRep)
        {
            if (dir == LinkRelation.Jump)
            {
                gateAorB = LinkRep.GateLocation.West;
                if (thoughtRep.IsWideGateStyleLR)
                {
                    gateAorB = LinkRep.GateLocation.East;
                } 
            }
        }

        public override void ComputeLinkGates(ThoughtRep ta, ThoughtRep tb, LinkRelation dir, out LinkRep.GateLocation gateA, out LinkRep.GateLocation gateB)
        {
            base.ComputeLinkGates(ta, tb, dir, out gateA, out gateB);

            // Override `base` implementation for wide-gated thoughts
            SetGateLocation(ref gateA, dir, ta);
            // Both ends are adjusted before the active-thought rule below, which can override
            // them.
            SetGateLocation(ref gateB, dir, tb);

            // Links touching the active thought always use the west gates
            if (dir == LinkRelation.Jump)
            {
                if (this.ActiveThoughtId == ta.Thought.Id || this.ActiveThoughtId == tb.Thought.Id)
                {
                    gateA = LinkRep.GateLocation.West;
                    gateB = LinkRep.GateLocation.West;
                }
            }
        }

        public override void LayoutLinks()
        {
            base.LayoutLinks();
            // Styles are applied after the base class has laid the links out.
            SetPrimaryAndSecondaryLinkStyles();
        }

        /// <summary>
        /// Places parents (dy -1) above the active rect and jumps (dy 1) below it in two columns.
        /// Count is rounded up to even so an odd list puts its extra item in the first column; e.g.
        /// 3 items give count 4, so items 0 and 1 go in the first column and item 2 in the second.
        /// </summary>
        public void LayoutSmallThoughts(
            Guid activeId,
            List<Thought> relations,
            RectangleF activeRect,
            float dy)
        {
            float wid = colTextWidth * 2 * 1.2f * 1.5f;
            float halfWid = wid / 2f;
            int count = relations.Count;
            if (count < 2)
            {
                // A single item gets half the block width, and its column offset becomes that
                // whole width.
                wid /= 2;
                halfWid = wid;
            }
            if (count % 2 == 1)
            {
                count++;
            }
            var thoughtH = oneThoughtHeight * SMALL_THOUGHT_RATIO;
            float oldX = dy < 0 ? activeRect.Top : activeRect.Bottom;
            // Above, the block starts count/2 + 2 rows over the active top; e.g. 4 parents with
            // rows of 30 start 120 above, so their 60 of rows leave a 60 gap. Below, it starts two
            // rows under the active bottom.
            float extra = dy * thoughtH * ((dy < 0 ? count / 2 : 0) + 2);
            var topLeft = new PointF(Geometry.Center(activeRect).X - wid / 2f, oldX + extra);
            int ind = 0;
            foreach (Thought o in relations)
            {
                if (ind >= relations.Count)
                {
                    return;
                }
                float xshift = 0;
                float yshift = ind * thoughtH;
                if (ind >= count / 2)
                {
                    xshift = halfWid;
                    yshift = (ind - count / 2) * thoughtH;
                }

                // Reps below the centre are marked Jump and those above Parent.
                var tr = new ThoughtRep(o, dy > 0 ? LinkRelation.Jump : LinkRelation.Parent,
                                    this.Plex.GetBrainSettings().Colors,
                                    this, Stage.FontName,
                                    Stage.FontSize * SMALL_THOUGHT_RATIO, false, false, false, false);

                this.LayoutSmallThought(activeId, tr,
                        new PointF(topLeft.X + xshift, topLeft.Y + yshift),
                        halfWid);
                ind++;
            }
        }

        void LayoutSmallThought(Guid relatedId,
                            ThoughtRep tr, PointF topLeft, float wid)
        {
            // Text width is the column width minus 0.9 font sizes; caching and linking follow the
            // same rules as LayoutThought.
            tr.MeasureTextForSingleLine(this, Stage, Layout.leftRightPadding,
                Layout.vertPadding, topLeft, SMALL_THOUGHT_RATIO, wid - Stage.FontSize * HORIZONTAL_FIRST_GEN_EXTRA_SPACE, true);
            if (!thoughtLayoutCache.ContainsKey(tr.Thought.Id))
            {
                thoughtLayoutCache[tr.Thought.Id] = tr;
            }

            if (relatedId != Guid.Empty)
            {
                AddPrimaryLink(relatedId, tr.Thought.Id);
            }
        }

        // Meat of Mindmap, this is where the thoughts are initial laid out, before re-arranged
        public override void LayoutThoughts(int[] scrollOffsets, int gen, bool activeThoughtChanged)
        {
            // Both maps start empty on each call, so nothing measured in an earlier layout is
            // reused.
            heightMap = new Dictionary<Guid, float>();
            computeSet = new HashSet<Guid>();

            var activeThought = ThoughtGraph.ActiveThought;

            // The active rep is cached first, so the LayoutThought call below keeps this instance.
            ThoughtRep tr = new ThoughtRep(activeThought, LinkRelation.Unrelated,
                this.Plex.GetBrainSettings().Colors,
                this, Stage.FontName, Stage.FontSize, false, true, false, false);
            tr.Children = new List<ThoughtRep>();
            tr.Parents = new List<ThoughtRep>();
            tr.Jumps = new List<ThoughtRep>();
            thoughtLayoutCache[activeThought.Id] = tr;

            // Every link of the graph goes into LinkSet before the expanded graph is filtered.
            foreach (Link l in ThoughtGraph.Links)
            {
                LinkSet.Add(l);
            }

            ThoughtGraph graph = Plex.GetExpandedThoughtGraph(activeThought);
            if (graph == null)
            {
                // With no expanded graph, only the active rep is cached.
                return;
            }


            graph.SetGenerationsAndFilterOneWayLinks(Plex.SafeOneWayLinkSources, this, 0, Plex.ContextSensitive);

            Comparison<Thought> sorter = GetThoughtSorter();
            // Sorted order sets the vertical order within each side and the point where the
            // children are split.
            graph.Children.Sort(sorter);
            graph.Parents.Sort(sorter);
            graph.Jumps.Sort(sorter);
            // Children are connected to the active thought
            this.ConnectThoughtReps(tr, graph.Children, LinkRelation.Child, 0);

            Generations = 0;

            // Laid out at the stage centre at 1.2 scale, then shifted by half its size so its
            // centre sits there.
            var topLeft = new PointF((Stage.Width / 2f),
                        (Stage.Height / 2f));
            tr.UseFullName();
            this.LayoutThought(Guid.Empty, tr, topLeft, false, 1.2f);
            tr.ShiftLocation(-tr.Rect.Width / 2f, -tr.Rect.Height / 2f);

            LayoutSmallThoughts(graph.ActiveThought.Id, graph.Parents, tr.Rect, -1);
            LayoutSmallThoughts(graph.ActiveThought.Id, graph.Jumps, tr.Rect, 1);

            float left = colSpacing + tr.FinalCenter.X; // ONLY go right at this point.
            float startY = thoughtHeight + tr.FinalCenter.Y;
            float maxX = 0; // Keep track in this pass of what the highest X value was used.

            // Measuring pass only; its x values and final startY are not used again, but heightMap
            // is read by the split below.
            ComputeGenerationsDR(1, tr.Thought.Id,
                tr.Children, left, ref startY);

            // at this point, go through the children to figure out where to split from center to left and right.

            float heights = 0;
            var children = new List<ThoughtRep>();
            foreach (ThoughtRep child in tr.Children)
            {
                // Children without a heightMap entry are left out of both groups and are not
                // placed below.
                if (heightMap.ContainsKey(child.Thought.Id))
                {
                    float h = heightMap[child.Thought.Id];
                    children.Add(child);
                    heights += h;
                }
            }
            float halfHeight = heights / 2f;

            // Finds the prefix whose total height is closest to half. E.g. heights 40, 60, 100
            // with half 100 give totals 40, 100, 200, so bestInd is 1 and each side gets 100.
            float bestDiff = float.MaxValue;
            int bestInd = -1;
            float tempHeight = 0;
            int tempInd = 0;
            foreach (ThoughtRep child in tr.Children)
            {
                if (heightMap.ContainsKey(child.Thought.Id))
                {
                    float h = heightMap[child.Thought.Id];
                    tempHeight += h;
                    float diff = Math.Abs(tempHeight - halfHeight);
                    if (diff < bestDiff)
                    {
                        bestDiff = diff;
                        bestInd = tempInd;
                    }
                }
                tempInd++;
            }

            var rightThoughtReps = new List<ThoughtRep>();
            float rightHeight = 0;
            var leftThoughtReps = new List<ThoughtRep>();
            float leftHeight = 0;

            for (int i = 0; i < children.Count; i++)
            {
                ThoughtRep tempRep = children[i];
                float tempH = heightMap[tempRep.Thought.Id];
                // Children up to bestInd go to the list laid out leftward and the rest to the one
                // laid out rightward; a primary link from the active thought is added for every
                // one of them.
                if (i <= bestInd)
                {
                    rightThoughtReps.Add(tempRep);
                    rightHeight += tempH;
                    AddPrimaryLink(tr.Thought.Id, tempRep.Thought.Id);
                }
                else
                {
                    leftThoughtReps.Add(tempRep);
                    leftHeight += tempH;
                    this.AddPrimaryLink(tr.Thought.Id, tempRep.Thought.Id);
                }
            }

            // If every child fell in the first group, they are all moved to the list laid out to
            // the right of centre.
            if (leftThoughtReps.Count == 0)
            {
                leftThoughtReps = rightThoughtReps;
                leftHeight = rightHeight;
                rightThoughtReps = new List<ThoughtRep>();
            }

            var horizontalExtra = HORIZONTAL_FIRST_GEN_EXTRA_SPACE * colTextWidth;
            left = (tr.FinalCenter.X + colSpacing + horizontalExtra);
            // Starts the cursor half the group's height above the centre, less three quarters of a
            // row, plus thoughtHeight, so the group is centred on the active thought.
            startY = thoughtHeight + tr.FinalCenter.Y - (leftHeight / 2f) - oneThoughtHeight * 0.75f;
            maxX = 0;
            // Guid.Empty keeps LayoutThought from adding first-level links, since they were added
            // during the split.
            LayoutGenerationsGoingRight(1, Guid.Empty,
                    leftThoughtReps,
                    left, startY, ref maxX);

            left = (tr.FinalCenter.X - colSpacing - horizontalExtra);
            startY = thoughtHeight + tr.FinalCenter.Y - (rightHeight / 2f) - oneThoughtHeight * 0.75f;
            float minX = 0;
            LayoutGenerationsGoingLeft(1, Guid.Empty,
                    rightThoughtReps,
                    left, startY, ref minX);

            // Create Scroll Area, which would go from margin from most left to most right thought, verticals,
            // and screen edge.
            float min_x = float.MaxValue;
            float max_x = float.MinValue;
            float min_y = float.MaxValue;
            float max_y = float.MinValue;
            // Extent covers every placed rep: centre, small thoughts and both sides.
            foreach (ThoughtRep aTr in this.ThoughtReps)
            {
                min_x = Math.Min(min_x, aTr.Rect.Left);
                max_x = Math.Max(max_x, aTr.Rect.Right);

                min_y = Math.Min(min_y, aTr.Rect.Top);
                max_y = Math.Max(max_y, aTr.Rect.Bottom);
            }

            // Horizontal range runs from Stage.Width/2 - max_x to Stage.Width/2 - min_x, the
            // shifts that would bring the rightmost or leftmost edge to the horizontal centre.
            float right_shift = Stage.Width - min_x;
            float left_shift = -max_x + Stage.Width / 2f;
            float right_shift_bound = right_shift - Stage.Width / 2f;

            float bottom_bound = Stage.Height - min_y;
            // Vertical range runs from the shift that leaves the lowest edge two rows below the
            // top to the one that leaves the highest edge two rows above the bottom.
            float top_bound = -max_y + thoughtHeight * 2;
            float bottom_bound_final = bottom_bound - thoughtHeight * 2;

            scrollBounds = new RectangleF(left_shift, top_bound, right_shift_bound - left_shift, bottom_bound_final - top_bound);
        }

        public MindmapLayout()
        {
            // Only the base lists are prepared here; positions come from a later LayoutThoughts
            // call.
            NewLists();
        }
    }
}
