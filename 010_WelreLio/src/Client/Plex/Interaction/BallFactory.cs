/*
 * Creates ball interactions for nodes in the expanded layout and keeps the state they share in the
 * factory: the node pinned by hover, the ball pressed at the start of a poke, and the largest step
 * moved since that press. Hovering pins and mouses over the ball's node, and a released hover
 * unpins it. A poke starts with an event whose DeltaTimeMS is zero or less, which records the
 * ball. Later moves grow the move distance and start a drag once it passes the ball radius. A
 * release that never moved past thoughtHeight toggles the thought, while close-tab balls only stop
 * dragging on release.
 */
using System;
using CoreFx.System.Drawing;
using WelreLio.Client.Plex.Layouts;
using WelreLio.Core.Model;
using WelreLio.Core.Strings;
using WelreLio.Graphics;
using WelreLio.Graphics.Drawing;
using NodeRep = WelreLio.Client.Plex.Layouts.Expanded.NodeRep;

namespace WelreLio.Client.Plex.Interaction
{
    public class BallFactory : PlexInteractionFactory
    {
        /// <summary>
        /// Node currently pinned by hover, or null when none; set in OnHoverStart and cleared there
        /// when a released hover arrives.
        /// </summary>
        public NodeRep ballInteractHoverNode;

        public BallFactory(Plex plex) : base(plex)
        {
            this.ballInteractHoverNode = null;
        }
        public BallInteract Create(NodeRep node, ExpandedLayout expanded, bool closeTab = false)
        {
            BallInteract ballInteract = new BallInteract(this, node, closeTab, expanded);
            return ballInteract;
        }

        /// <summary>
        /// Largest single-event movement length seen since the current press began; reset to 0 on
        /// each fresh press.
        /// </summary>
        public double maxMoveDelta;

        /// <summary>
        /// Ball pressed at the start of the current poke; compared by reference in OnPokeStart, so
        /// moves count only for that same instance.
        /// </summary>
        public BallInteract lastBall;
    }

    public class BallInteract : PlexInteraction
    {
        private BallFactory factory;
        private NodeRep node;
        private bool closeTab;
        private ExpandedLayout expanded;

        /// <summary>
        /// Gives Guid.Empty when the node or its thought is missing.
        /// </summary>
        public Guid ThoughtId { get { return node != null && node.Thought != null ? node.Thought.Id : default(Guid); } }

        /// <summary>
        /// Two ball interactions are equal when they point at the same thought id and share the
        /// closeTab flag, whether or not they are the same instance.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == this) return true;
            BallInteract rhs = other as BallInteract;
            if (rhs == null) return false;

            if (this.ThoughtId != rhs.ThoughtId) return false;
            if (this.closeTab != rhs.closeTab) return false;

            return true;
        }

        public BallInteract(BallFactory factory, NodeRep node, bool closeTab, ExpandedLayout expanded)
        {
            this.factory = factory;
            this.node = node;
            this.closeTab = closeTab;
            this.expanded = expanded;
        }

        public override void OnHoverStart(StageInputEvent sie)
        {
            // A released hover with a pinned node is treated as the end of hovering: the node gets
            // MouseOut, is unpinned, and the factory forgets it.
            if (sie.Released && factory.ballInteractHoverNode != null)
            {
                // Touch events are notes on the order of multiple "stuck" hovers
                // Actually it's "OnExit" but I didn't find a method which gets triggered on events whose Released = true

                factory.ballInteractHoverNode.MouseOut(expanded);
                factory.ballInteractHoverNode.Fixed = false;
                factory.ballInteractHoverNode = null;
                return;
            }

            this.factory.Plex.WakeCurrentLayout();
            // Acts on the interaction stored as the event's start tag, which may be a different
            // instance from this one.
            BallInteract ball = sie.StartTag as BallInteract;
            factory.ballInteractHoverNode = ball.node;
            factory.ballInteractHoverNode.Fixed = true;

            factory.Plex.TryMouseOverNodeRep(ball.node); // This will just go find the expanded layout
            factory.Plex.NeedsRedraw();
        }

        public override void OnPokeStart(StageInputEvent sie)
        {
            BallInteract ball = sie.StartTag as BallInteract;
            // Close-tab balls skip click and drag handling entirely; they only end an existing
            // node drag on release.
            if (ball.closeTab)
            {
                if (sie.Released) expanded.StopDraggingNode(ball.node);
                return;
            }

            // DeltaTimeMS of zero or less marks the first event of a press: remember the ball and
            // restart the move measurement.
            if (sie.DeltaTimeMS <= 0)
            {
                factory.lastBall = ball;
                factory.maxMoveDelta = 0;
                return;
            }
            if (sie.Released)
            {
                // Counts as a click only if the largest step stayed within thoughtHeight; e.g.
                // thoughtHeight 20 and largest step 12 toggles the thought, 25 does not.
                if (factory.maxMoveDelta <= expanded.thoughtHeight)
                {
                    factory.lastBall = null;
                    factory.Plex.EnqueueToggleAndReload(ball.node.Thought);
                }
            }
            else
            {
                if (factory.lastBall == ball)
                {
                    // Dead zone to keep small click motions from being interpreted as "dragging"...
                    factory.maxMoveDelta = Math.Max(factory.maxMoveDelta, Math.Sqrt(sie.DeltaLocation.X * sie.DeltaLocation.X + sie.DeltaLocation.Y * sie.DeltaLocation.Y));
                    // The length uses this event's DeltaLocation; a delta of (3, 4) gives 5, so
                    // with BallRadius 4 dragging begins.
                    if (factory.maxMoveDelta > ball.node.BallRadius)
                    {
                        expanded.DraggingNode(sie.CurLocation, ball.node);
                        factory.Plex.WakeCurrentLayout();
                    }
                }
            }
        }
    }
}
