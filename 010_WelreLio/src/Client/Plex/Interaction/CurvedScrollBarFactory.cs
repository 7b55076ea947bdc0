/*
 * Turns pointer positions around a circular scroll bar into a NodeRep's leaf scroll offset. Angles
 * are measured around the bar's center with Atan2 and shifted into [0, 2π). On the small part (the
 * thumb), the press stores the starting offset and angle in the factory, and every event maps the
 * angle moved since then to a share of maxLeafScrollOffset. On the big part (the track), a press
 * that starts and stays there pages by LeavesCount - 1 toward the side of the thumb where it
 * began. Each result is clamped to [0, maxLeafScrollOffset] before RefreshAnimationAndPhysics.
 */
using System;
using WelreLio.Client.Plex.Layouts;
using WelreLio.Core.Model;
using WelreLio.Core.Strings;
using WelreLio.Graphics;
using WelreLio.Graphics.Drawing;
using CoreFx.System.Drawing;
using WelreLio.Client.Plex.Layouts.Expanded;
using WelreLioCore.Utility;
using NodeRep = WelreLio.Client.Plex.Layouts.Expanded.NodeRep;
using WelreLio.Client.Plex.Controls;
using WelreLio.Client.Extensions;

namespace WelreLio.Client.Plex.Interaction
{
    public class CurvedScrollBarFactory : PlexInteractionFactory
    {
        // Curved part of leaf scrolling
        public float curvedBar_startLeafScroll_thetaClick0 = 0f;
        /// <summary>
        /// Leaf scroll offset at the fresh press on the thumb; -1 until the first such press.
        /// </summary>
        public int curvedBar_startLeafScrollOffset = -1;

        public CurvedScrollBarFactory(Plex plex) : base(plex)
        {
        }
        public CurvedScrollBarInteract Create(ExpandedLayout expanded, NodeRep nr, bool isBig, float theta0Big, float dthetaBig, float theta0Small, float dthetaSmall, PointF center)
        {
            CurvedScrollBarInteract interact = new CurvedScrollBarInteract(this, expanded, nr, isBig, theta0Big, dthetaBig, theta0Small, dthetaSmall, center);
            return interact;
        }
    }

    public class CurvedScrollBarInteract : PlexInteraction
    {
        private CurvedScrollBarFactory factory;
        public NodeRep nr;
        public bool isBig;
        public float theta0Small;
        public float dthetaSmall;
        public float theta0Big;
        public float dthetaBig;
        public PointF center;
        public ExpandedLayout expanded;

        public Guid ThoughtId { get { return nr != null && nr.Thought != null ? nr.Thought.Id : default(Guid); } }

        /// <summary>
        /// Equal when both target the same thought id and the same part of the bar (thumb or
        /// track).
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == this) return true;
            CurvedScrollBarInteract rhs = other as CurvedScrollBarInteract;
            if (rhs == null) return false;

            if (this.ThoughtId != rhs.ThoughtId) return false;
            if (this.isBig != rhs.isBig) return false;

            return true;
        }

        public CurvedScrollBarInteract(CurvedScrollBarFactory factory, ExpandedLayout expanded, NodeRep nr, bool isBig, float theta0Big, float dthetaBig, float theta0Small, float dthetaSmall, PointF center)
        {
            this.factory = factory;
            this.expanded = expanded;
            this.nr = nr;
            this.isBig = isBig;
            this.theta0Small = theta0Small;
            // Shifts a negative start angle up by one full turn so comparisons work in [0, 2π);
            // values below -2π would stay negative.
            if (this.theta0Small < 0)
                this.theta0Small += (float)(2 * Math.PI);
            this.theta0Big = theta0Big;
            if (this.theta0Big < 0)
                this.theta0Big += (float)(2 * Math.PI);
            this.dthetaSmall = dthetaSmall;
            this.dthetaBig = dthetaBig;
            this.center = center;
        }

        public override void OnPokeStart(StageInputEvent sie)
        {
            CurvedScrollBarInteract curvedScrollBar = sie.StartTag as CurvedScrollBarInteract;
            NodeRep nr = curvedScrollBar.nr;

            PointF mouseLoc = sie.CurLocation;
            double delta_x = mouseLoc.X - curvedScrollBar.center.X;
            // Atan2 returns (-π, π]; adding 2π below zero maps it to [0, 2π) to match the stored
            // start angles.
            double dvar = Math.Atan2(mouseLoc.Y - curvedScrollBar.center.Y, delta_x);
            if (dvar < 0)
                dvar += 2 * Math.PI;

            // First event of a press on the thumb: capture the anchor offset and angle the drag is
            // measured from.
            if (sie.DeltaTimeMS <= 0)
            {
                if (!curvedScrollBar.isBig)
                {
                    // This is a fresh mouse down on the little part of the scroll bar, remember where we started so clicking and
                    // dragging along the big part of the scroll bar works right.
                    factory.curvedBar_startLeafScrollOffset = nr.leafScrollOffset;
                    factory.curvedBar_startLeafScroll_thetaClick0 = (float)dvar;
                }
            }

            // Turn XY mouse position into a leaf scroll offset value
            if (!curvedScrollBar.isBig)
            {
                double dtheta0 = curvedScrollBar.dthetaSmall / 2.0;
                // Divides by the track arc minus the thumb arc, the angle the thumb can travel.
                // E.g. dthetaBig 2.0 and dthetaSmall 0.4 give 1.6; moving 0.8 rad gives 0.5; with
                // maxLeafScrollOffset 10 and start offset 2 the new offset is 2 + 5 = 7.
                double frac_into_range = (dvar - factory.curvedBar_startLeafScroll_thetaClick0) / (curvedScrollBar.dthetaBig - 2 * dtheta0);
                nr.leafScrollOffset = factory.curvedBar_startLeafScrollOffset + (int)Math.Round(nr.maxLeafScrollOffset * frac_into_range);
                // Clamp to [0, maxLeafScrollOffset], since the angle can run past either end of
                // the track.
                nr.leafScrollOffset = Math.Min(nr.maxLeafScrollOffset, nr.leafScrollOffset);
                nr.leafScrollOffset = Math.Max(0, nr.leafScrollOffset);

                expanded.RefreshAnimationAndPhysics();
            }
        }

        public override void OnPokeCur(StageInputEvent sie)
        {
            CurvedScrollBarInteract cur = sie.CurTag as CurvedScrollBarInteract;
            NodeRep nr = cur.nr;
            bool curIsBig = cur.isBig;

            CurvedScrollBarInteract st = sie.StartTag as CurvedScrollBarInteract;
            if (st == null)
                return;
            bool stIsBig = st.isBig;

            // Uses the press's start location, not the current one, so the paging direction is
            // fixed by where the press began.
            PointF mist = sie.StartLocation;
            double delta_x = mist.X - cur.center.X;
            double dvar = Math.Atan2(mist.Y - cur.center.Y, delta_x);
            if (dvar < 0)
                dvar += 2 * Math.PI;

            // Pages only when both the press start and the current position are on the track, not
            // the thumb.
            if (curIsBig && stIsBig)
            {
                // Acts on events with DeltaTimeMS of 1 or less (the press) and on those more than
                // 490 ms after it.
                if (sie.DeltaTimeMS <= 1 || sie.DeltaTimeMS > 490)
                {
                    double theta0Big = cur.theta0Big;
                    if (theta0Big < 0)
                        theta0Big += 2 * Math.PI;
                    // Each pair below is a start angle and an angular width: the track before the
                    // thumb runs from theta0Big over theta4, and the track after it runs from the
                    // thumb's end over theta3; widths below zero get a full turn added.
                    double theta4 = cur.theta0Small - theta0Big;
                    if (theta4 < 0)
                        theta4 += 2 * Math.PI;
                    double theta0Small = cur.theta0Small + cur.dthetaSmall;
                    if (theta0Small < 0)
                        theta0Small += 2 * Math.PI;
                    double theta3 = cur.theta0Big + cur.dthetaBig - theta0Small;
                    if (theta3 < 0)
                        theta3 += 2 * Math.PI;

                    int dir = 0;
                    if (SectorCollider.AngleBetween(dvar, theta0Big, theta4))
                    {
                        dir = -1;
                    }
                    else if (SectorCollider.AngleBetween(dvar, theta0Small, theta3))
                    {
                        dir = +1;
                    }
                    // dir is -1 before the thumb, +1 after it, 0 elsewhere. E.g. 5 leaves, offset
                    // 8, dir -1 gives 4, then it is clamped to range.
                    nr.leafScrollOffset += dir * (nr.LeavesCount - 1);
                    nr.leafScrollOffset = Math.Min(nr.maxLeafScrollOffset, nr.leafScrollOffset);
                    nr.leafScrollOffset = Math.Max(0, nr.leafScrollOffset);

                    expanded.RefreshAnimationAndPhysics();
                }
            }
        }
    }
}
