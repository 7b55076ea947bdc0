/*
 * Lays out the active thought's neighbourhood as an indented outline centred on the stage.
 * LayoutThoughts builds a rep for the active thought, pulls the expanded graph, sorts and connects
 * its children, parents and jumps, then places the active rep at the stage centre. Children go
 * below and to the right depth-first, parents above and to the left with their own ancestors
 * stepping further left, and jumps below on the left in a single column. Every placement goes
 * through LayoutThought, which measures the rep, records it in thoughtLayoutCache and adds a
 * primary link. The box around the placed reps then sets scrollBounds, and a changed active
 * thought moves the pan so the active rep sits inside the main layout bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.BrainSettings;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Client.Plex.Graphics;
using WelreLio.Client.Plex.Interaction;
using WelreLio.Graphics;
using WelreLio.Graphics.Devices.Effects;
using CR = CoreFx.System.Drawing;
using WelreLio.Data.Manager;

namespace WelreLio.Client.Plex.Layouts
{
    public class OutlineLayout : Layout
    {
        /// <summary>
        /// Multiplier on thoughtHeight for the vertical gap between the active thought and the
        /// first child row and first parent row.
        /// </summary>
        private const float MORE_SPACE = 1.25f;
        /// <summary>
        /// Adds the background pan and scroll hit rectangles after the base stage content.
        /// </summary>
        public override void AddToStage(WelreLio.Graphics.Stage stage, float time)
        {
            base.AddToStage(stage, time);
            AddBackgroundPanAndScrollRectangles();
        }

        /// <summary>
        /// Every position is derived from Stage.Width / 2 and Stage.Height / 2, so a resize moves
        /// the whole outline and needs a fresh layout.
        /// </summary>
        public override bool RelayoutNeededOnResize()
        {
            return true;
        }
        /// <summary>
        /// Only jump links are changed: the end whose rep has Direction IsaJumpTo gets the East
        /// gate and the other end gets West. Every other relation keeps the gate passed in.
        /// </summary>
        private void SetGateLocation(ref LinkRep.GateLocation gateAorB, LinkRelation dir, ThoughtRep thoughtRep)
        {
            if (dir == LinkRelation.IsaJumpTo)
            {
                if (thoughtRep.Direction == LinkRelation.IsaJumpTo)
                {
                    gateAorB = LinkRep.GateLocation.East;
                }
                else
                {
                    gateAorB = LinkRep.GateLocation.West;
                }
            }
        }

        /// <summary>
        /// The base class picks both gates first, and SetGateLocation then overrides them for jump
        /// links only.
        /// </summary>
        public override void ComputeLinkGates(ThoughtRep ta, ThoughtRep tb, LinkRelation dir, out LinkRep.GateLocation gateA, out LinkRep.GateLocation gateB)
        {
            base.ComputeLinkGates(ta, tb, dir, out gateA, out gateB);

            SetGateLocation(ref gateA, dir, ta);
            SetGateLocation(ref gateB, dir, tb);
        }

        /// <summary>
        /// relatedId is the thought the primary link comes from, and Guid.Empty is passed for the
        /// active thought. A rep already cached under the same id is kept, so the first cached rep
        /// for an id wins, while the link is added on every call.
        /// </summary>
        private void LayoutThought(Guid relatedId, ThoughtRep tr, CR.PointF topLeft, float extraScale = 1.0f)
        {
            tr.MeasureTextForSingleLine(this, Stage, leftRightPadding, vertPadding, topLeft, extraScale, -1.0f);
            if (!thoughtLayoutCache.ContainsKey(tr.Thought.Id))
                thoughtLayoutCache[tr.Thought.Id] = tr;
            AddPrimaryLink(relatedId, tr.Thought.Id);
        }

        /// <summary>
        /// Horizontal step between outline levels; a fontsize of 12 gives 120.
        /// </summary>
        float colWid
        {
            get { return fontsize * 10; }
        }

        /// <summary>
        /// Places children in preorder. Each child sits at (left, lastY), and its own children
        /// follow directly beneath it one colWid further right before the next sibling is placed.
        /// lastY and maxX are shared by ref across the whole recursion, so every row lands below
        /// the previous one.
        /// </summary>
        private void LayoutGenerationsDR(int gen, Guid relatedId, List<ThoughtRep> reps, float left, ref float lastY, ref float maxX)
        {
            if (reps == null)
                return;

            foreach (var child in reps)
            {
                // Skipping an already placed thought also skips its subtree, so a thought
                // reachable along two paths is placed once.
                if (HasThoughtRep(child.Thought.Id))
                    continue;

                var childLoc = new CR.PointF(left, lastY);
                LayoutThought(relatedId, child, childLoc);
                child.NeedChildrenTabs = true;

                Generations = Math.Max(Generations, gen);
                // Row step is height plus areaSpacerHeight plus height times thoughtSpacing;
                // height 20, spacer 10 and spacing 0.5 give 20 + 10 + 10 = 40.
                lastY = lastY + child.Rect.Height + areaSpacerHeight + child.Rect.Height*thoughtSpacing;
                maxX = Math.Max(maxX, left + colWid);

                if (child.Children != null)
                {
                    LayoutGenerationsDR(gen + 1, child.Thought.Id, child.Children, left+colWid, ref lastY, ref maxX);
                }
            }
        }

        /// <summary>
        /// Upward mirror of LayoutGenerationsDR: rows climb by decreasing lastY, and each deeper
        /// ancestor level moves one colWid to the left.
        /// </summary>
        private void LayoutGenerationsUL(int gen, Guid relatedId, List<ThoughtRep> reps, float right, ref float lastY, ref float minX)
        {
            if (reps == null)
                return;
            // Reverse works in place on the rep's stored Parents list. Because rows are stacked
            // upward, the last sorted parent lands lowest, so reading top to bottom shows the
            // sorted order.
            reps.Reverse();
            foreach (var parent in reps)
            {
                if (HasThoughtRep(parent.Thought.Id))
                    continue;

                var childLoc = new CR.PointF(right, lastY);
                LayoutThought(relatedId, parent, childLoc);
                parent.NeedParentsTabs = true;

                Generations = Math.Max(Generations, gen);
                // The passed location acts as a bottom-right corner: the shift puts the rep's
                // right edge areaSpacerWidth left of right and its bottom areaSpacerHeight above
                // lastY.
                parent.ShiftLocation(-parent.Rect.Width - areaSpacerWidth, -parent.Rect.Height - areaSpacerHeight);
                lastY = lastY - parent.Rect.Height - areaSpacerHeight - parent.Rect.Height * thoughtSpacing;

                minX = Math.Min(minX, (right - parent.Rect.Width - areaSpacerWidth));

                if (parent.Parents != null)
                {
                    LayoutGenerationsUL(gen + 1, parent.Thought.Id, parent.Parents, right - colWid, ref lastY, ref minX);
                }
            }
        }

        /// <summary>
        /// Jumps form one flat column, with no recursion and no tabs flag. Each rep is
        /// right-aligned areaSpacerWidth left of right and stacked downward like children.
        /// </summary>
        private void LayoutGenerationsDL(int gen, Guid relatedId, List<ThoughtRep> reps, float right, ref float lastY, ref float minX)
        {
            if (reps == null)
                return;

            foreach (var child in reps)
            {
                if (HasThoughtRep(child.Thought.Id))
                    continue;

                var childLoc = new CR.PointF(right, lastY);
                LayoutThought(relatedId, child, childLoc);

                Generations = Math.Max(Generations, gen);

                child.ShiftLocation(-child.Rect.Width - areaSpacerWidth, 0);
                lastY = lastY + child.Rect.Height + areaSpacerHeight + child.Rect.Height*thoughtSpacing;

                minX = Math.Min(minX, (right - child.Rect.Width - areaSpacerWidth));
            }
        }

        /// <summary>
        /// After the base link layout, primary and secondary links get their styles.
        /// </summary>
        public override void LayoutLinks()
        {
            base.LayoutLinks();
            SetPrimaryAndSecondaryLinkStyles();
        }

        public override void LayoutThoughts(int[] scrollOffsets, int gen, bool activeThoughtChanged)
        {
            var t = ThoughtGraph.ActiveThought;
            SetLayoutGenerationForThoughtId(t.Id, gen);
            var rep = new ThoughtRep(t, default(LinkRelation), Plex.GetBrainSettings().Colors,
                this, Stage.FontName, Stage.FontSize, false, true, false, false);
            // The active rep starts with empty Children, Parents and Jumps lists, which
            // ConnectThoughtReps fills from the sorted expanded graph.
            rep.Children = new List<ThoughtRep>();
            rep.Parents = new List<ThoughtRep>();
            rep.Jumps = new List<ThoughtRep>();
            // Caching the active rep first means LayoutThought keeps this same rep when it is
            // placed later.
            thoughtLayoutCache[t.Id] = rep;

            // Every link of the graph goes into LinkSet, whichever reps are placed afterwards.
            foreach (var link in ThoughtGraph.Links)
                LinkSet.Add(link);

            var expanded = Plex.GetExpandedThoughtGraph(t);

            // Without an expanded graph, only the active rep is cached; nothing is positioned and
            // scrollBounds keeps its previous value.
            if (expanded == null)
                return;

            expanded.SetGenerationsAndFilterOneWayLinks(Plex.SafeOneWayLinkSources, this, 0, Plex.ContextSensitive);

            var compareFunc = GetThoughtSorter();

            // Sorting before ConnectThoughtReps fixes the order in which each group is stacked in
            // the outline.
            expanded.Children.Sort(compareFunc);
            expanded.Parents.Sort(compareFunc);
            expanded.Jumps.Sort(compareFunc);

            ConnectThoughtReps(rep, expanded.Children,  LinkRelation.IsaParentOf, gen);
            ConnectThoughtReps(rep, expanded.Parents,   LinkRelation.IsaChildOf,  gen);
            ConnectThoughtReps(rep, expanded.Jumps,     LinkRelation.IsaJumpTo,   gen);

            // Generations is reset here, and the layout passes raise it to the deepest level they
            // place.
            Generations = 0;
            var topLeft = new CR.PointF(Stage.Width / 2, Stage.Height / 2);
            rep.UseFullName();
            // The active thought is drawn with its full name at 1.2 times the normal scale. It is
            // then shifted back by half its size so its centre sits on the stage centre.
            LayoutThought(Guid.Empty, rep, topLeft, 1.2f);
            rep.ShiftLocation(-rep.Rect.Width / 2, -rep.Rect.Height / 2);

            // Children start one colWid right of the active centre and 1.25 thoughtHeights below
            // it.
            var prevX = colWid + rep.FinalCenter.X;
            var prevY = thoughtHeight * MORE_SPACE + rep.FinalCenter.Y;
            var newMaxX = 0f;
            LayoutGenerationsDR(1, rep.Thought.Id, rep.Children, prevX, ref prevY, ref newMaxX);

            // Here prevDlx carries the Y coordinate and prevDly the X coordinate. Parents start
            // one thoughtHeight (0.8 × 1.25) above the active centre and one colWid left of it.
            var prevDlx = -thoughtHeight * .8f * MORE_SPACE + rep.FinalCenter.Y;
            var prevDly = -colWid + rep.FinalCenter.X;
            var newMinX = 0f;
            LayoutGenerationsUL(1, rep.Thought.Id, rep.Parents, prevDly, ref prevDlx, ref newMinX);

            // Jumps start one thoughtHeight below the active centre, in the same left column as
            // the parents; newMinX is shared with the parent pass.
            var prevDlx2 = thoughtHeight + rep.FinalCenter.Y;
            var prevDly2 = -colWid + rep.FinalCenter.X;
            LayoutGenerationsDL(1, rep.Thought.Id, rep.Jumps, prevDly2, ref prevDlx2, ref newMinX);

            // Bounding box over ThoughtReps; because each bound starts at the opposite extreme,
            // the first rect sets all four values.
            var allMinX = float.MaxValue;
            var allMaxX = float.MinValue;
            var allMinY = float.MaxValue;
            var allMaxY = float.MinValue;
            foreach (var tr in ThoughtReps)
            {
                allMinX = Math.Min(allMinX, tr.Rect.Left);
                allMaxX = Math.Max(allMaxX, tr.Rect.Right);
                allMinY = Math.Min(allMinY, tr.Rect.Top);
                allMaxY = Math.Max(allMaxY, tr.Rect.Bottom);
            }

            // Horizontal pan range: left = Stage.Width/2 − allMaxX and realRight = Stage.Width/2 −
            // allMinX, so the range is as wide as the content. Content from 100 to 700 on an
            // 800-wide stage gives −300 to 300.
            var right = Stage.Width - allMinX;
            var left = -allMaxX + Stage.Width / 2;
            var realRight = right - Stage.Width / 2;
            // The vertical range keeps 2 × thoughtHeight at the top and bottom: top2 =
            // 2·thoughtHeight − allMaxY and realBottom = Stage.Height − allMinY − 2·thoughtHeight.
            var bottom2 = Stage.Height - allMinY;
            var top2 = -allMaxY + thoughtHeight * 2;
            var realBottom = bottom2 - thoughtHeight * 2;
            scrollBounds = new CR.RectangleF(left, top2, realRight - left, realBottom - top2);
            // The pan is adjusted only when the active thought changed, so a relayout otherwise
            // keeps the user's panning.
            if (activeThoughtChanged)
            {
                var changeScaleX = 0f;
                var changeScaleY = 0f;
                // Each edge test uses the PanOffset left by the previous correction. For a rep
                // wider or taller than the bounds, the right or bottom correction runs last and
                // wins.
                if (PanOffset.X + rep.Rect.Left < Plex.CurrentMainLayoutBounds.Left)
                {
                    PanOffset = new CR.PointF(Plex.CurrentMainLayoutBounds.Left - rep.Rect.Left, PanOffset.Y);
                    changeScaleX = (Plex.CurrentMainLayoutBounds.Left - (PanOffset.X + rep.Rect.Left));
                }

                if (PanOffset.X + rep.Rect.Right >= Plex.CurrentMainLayoutBounds.Right)
                {
                    PanOffset = new CR.PointF(Plex.CurrentMainLayoutBounds.Right - rep.Rect.Right, PanOffset.Y);
                    changeScaleX = (Plex.CurrentMainLayoutBounds.Right - (PanOffset.X + rep.Rect.Right));
                }

                if (PanOffset.Y + rep.Rect.Top < Plex.CurrentMainLayoutBounds.Top)
                {
                    PanOffset = new CR.PointF(PanOffset.X, Plex.CurrentMainLayoutBounds.Top - rep.Rect.Top);
                    changeScaleY = (Plex.CurrentMainLayoutBounds.Top - (PanOffset.Y + rep.Rect.Top));
                }

                if (PanOffset.Y + rep.Rect.Bottom >= Plex.CurrentMainLayoutBounds.Bottom)
                {
                    PanOffset = new CR.PointF(PanOffset.X, Plex.CurrentMainLayoutBounds.Bottom - rep.Rect.Bottom);
                    changeScaleY = (Plex.CurrentMainLayoutBounds.Bottom - (PanOffset.Y + rep.Rect.Bottom));
                }
                OldPanOffset = new CR.PointF(OldPanOffset.X + changeScaleX, OldPanOffset.Y + changeScaleY);

            }

        }

        #region streamweaver
        /// <summary>
        /// The constructor prepares the base lists through NewLists.
        /// </summary>
        public OutlineLayout()
        {
            NewLists();
        }
        #endregion
    }
}
