/*
 * Holds the shared state for dragging a new link out of a thought's gate. MakeLinklessLinkRep
 * starts a drag: it builds an invisible placeholder thought at the target rectangle and a link
 * from the source gate to it. GateInteractionFinished drops the link and placeholder, restages,
 * and may relayout. HoverOccurredSoPleaseResetDragLink clears all drag state unless
 * PreventResetDragLink has set a countdown, and TryCancelDrag only raises a flag for other code to
 * act on.
 */
using System;
using CoreFx.System;
using CoreFx.System.Drawing;
using SkFx;
using WelreLio.Client.Plex.Layouts;
using WelreLio.Core.Model;
using WelreLio.Core.Strings;
using WelreLio.Graphics;
using WelreLio.Graphics.Drawing;
using NodeRep = WelreLio.Client.Plex.Layouts.Expanded.NodeRep;

namespace WelreLio.Client.Plex.Interaction
{
    public class GateInteractFactory : PlexInteractionFactory
    {
        /// <summary>
        /// Invisible placeholder thought that the dragged link ends at.
        /// </summary>
        public ThoughtRep interactiveFakeThought;
        /// <summary>
        /// Thought being hovered as the link's target; null until one is hovered.
        /// </summary>
        public ThoughtRep interactThoughtRepTarget;
        public ThoughtRep lastHighlightedThoughtRepTarget;
        /// <summary>
        /// Link drawn while dragging; null when no drag is shown.
        /// </summary>
        public LinkRep interactiveLink;

        /// <summary>
        /// Max |delta| while dragging ball. Used to distinguish a click selection from a drag motion.
        /// </summary>
        public double maxMoveDelta;
        public bool dialogOpen;
        public ThoughtRep currentHighlightThoughtRep;
        public AttachmentSourceInfo preHoverItem;
        public bool dragInProgress;

        /// <summary>
        /// dragCancelled is set by TryCancelDrag; both flags are cleared by the reset.
        /// </summary>
        public bool dragCancelled = false, dragCancelHandled = false;

        public GateInteractFactory(Plex plex) : base(plex)
        {
        }

        public GateInteract Create(LinkRep.GateLocation gateA, LinkRep.GateLocation gateB, int gateIndex, bool hideGateStyle, LinkRelation dir, ThoughtRep thoughtA)
        {
            GateInteract gi = new GateInteract(this, gateA, gateB, gateIndex, hideGateStyle, dir, thoughtA);
            return gi;
        }

        /// <summary>
        /// Only flags the cancel, and only while a drag is in progress; the drag is not torn down
        /// here.
        /// </summary>
        public void TryCancelDrag()
        {
            if (dragInProgress)
            {
                dragCancelled = true;
            }
        }

        /// <summary>
        /// Prevent link from being reset during current and next up to 2 hovers
        /// </summary>
        public void PreventResetDragLink()
        {
            // With COUNTDOWN_TOTAL 2, the next two resets only count down (2→1, 1→0) and return;
            // the third clears the state.
            countdown = COUNTDOWN_TOTAL;
        }

        private const int COUNTDOWN_TOTAL = 2;
        private int countdown = 0;

        /// <summary>
        /// Restores every field to its idle value unless the countdown is still running.
        /// </summary>
        public void HoverOccurredSoPleaseResetDragLink()
        {
            if (countdown > 0)
            {
                --countdown;
                return;
            }

            // Go back to the original state so we are ready for dragging a new link right away
            this.interactiveFakeThought = null;
            this.interactThoughtRepTarget = null;
            this.lastHighlightedThoughtRepTarget = null;
            this.interactiveLink = null;
            this.maxMoveDelta = 0;
            this.dialogOpen = false;
            this.currentHighlightThoughtRep = null;
            this.preHoverItem = null;
            this.dragInProgress = false;
            this.dragCancelled = false;
            this.dragCancelHandled = false;
        }

        public void MakeLinklessLinkRep(GateInteract sourceGi, RectangleF targetRect)
        {
            // Placeholder thought with an empty id and name, so it matches no real thought.
            Thought thoughtToDrag = new Thought();
            thoughtToDrag.Id = default(Guid);
            thoughtToDrag.Name = "";
            // Wrapped in a NodeRep when the expanded layout is current, otherwise built as a plain
            // ThoughtRep with the same arguments.
            if (this.Plex.CurrentLayout is ExpandedLayout)
            {
                this.interactiveFakeThought = new NodeRep(new ThoughtRep(thoughtToDrag, LinkRelation.Not_Assigned, this.Plex.Colors, "", targetRect, this.Plex.Stage.FontSize, this.Plex.Stage.FontName, 0, 0, this.Plex.CurrentLayout, false, false, false, false));
            }
            else
            {
                this.interactiveFakeThought = new ThoughtRep(thoughtToDrag, LinkRelation.Not_Assigned, this.Plex.Colors, "", targetRect, this.Plex.Stage.FontSize, this.Plex.Stage.FontName, 0, 0, this.Plex.CurrentLayout, false, false, false, false);
            }
            this.interactiveFakeThought.MakeInvisible();
            this.interactThoughtRepTarget = null; // at least until we hover over a thought
            // Link with no model Link behind it, from the source gate's endpoints and thought to
            // the placeholder.
            this.interactiveLink = new LinkRep((Link)null, this.Plex.Colors, sourceGi.gateA, sourceGi.gateB, sourceGi.dir, sourceGi.thoughtA, this.interactiveFakeThought, this.Plex.CurrentLayout);
        }

        /// <summary>
        /// Ends a gate interaction: restages, relayouts when asked, and always dequeues extra
        /// layouts; target and highlight fields are left for the reset.
        /// </summary>
        public void GateInteractionFinished(bool relayout = true)
        {
            interactiveLink = null;
            this.Plex.NeedsAddToStage();
            if (relayout)
            {
                this.Plex.Relayout(false, 1);
            }
            this.Plex.DequeueExtraLayouts();
            interactiveFakeThought = null;
            dialogOpen = false;
            dragInProgress = false;
        }
    }
}
