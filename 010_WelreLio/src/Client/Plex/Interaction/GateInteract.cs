/*
 * Handles pointer input on a thought's gates: hovering highlights the gate and previews its
 * relation, a release toggles the thoughts related through that gate, and a drag from a gate
 * either links the thought to another one or starts creating a new thought. Each GateInteract is a
 * tag for one gate of one thought rep. All drag progress lives on the shared GateInteractFactory:
 * the largest move, the current target, the interactive link, the fake thought, and the cancel and
 * dialog flags. Successive events of one gesture therefore read and write the same state. The
 * first event of a gesture, which has a DeltaTimeMS of zero or less, resets the largest move
 * before the drag logic runs.
 */
using System;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using CoreFx.System.Drawing;
using WelreLio.Client.Plex.Layouts;
using WelreLio.Client.Plex.Layouts.Expanded;
using WelreLio.Extensions;
using WelreLio.Graphics;
using WelreLio.Graphics.Imaging;
using WelreLio.Sys;

namespace WelreLio.Client.Plex.Interaction
{
    public class GateInteract : PlexInteraction
    {
        /// <summary>
        /// Shared with other gate tags; it holds the state that must outlive a single input event.
        /// </summary>
        GateInteractFactory factory;

        public LinkRep.GateLocation gateA;
        public LinkRep.GateLocation gateB;
        /// <summary>
        /// Identifies the gate of the thought. Hover maps 0 to Parent, 1 to Child and any other
        /// value to Jump. Toggling maps 0 to children, 1 to parents and 2 to jumps.
        /// </summary>
        public int gateIndex;
        public bool hideGateStyle;
        /// <summary>
        /// Relation used when a drag from this gate creates or modifies a link.
        /// </summary>
        public LinkRelation dir;
        public ThoughtRep thoughtA;

        public Guid ThoughtId
        {
            // Returns Guid.Empty when there is no rep or no thought, so such tags all share the
            // same id.
            get { return (thoughtA != null && thoughtA.Thought != null) ? thoughtA.Thought.Id : Guid.Empty; }
        }

        /// <summary>
        /// Two tags are equal when they have the same thought id and gate index, even if they are
        /// different objects with different gate locations or directions.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == this) { return true; }
            var gi = other as GateInteract;
            if (gi == null) { return false; }
            if (ThoughtId != gi.ThoughtId) { return false; }
            if (gateIndex != gi.gateIndex) { return false; }
            return true;
        }

        public GateInteract(GateInteractFactory factory, LinkRep.GateLocation gateA, LinkRep.GateLocation gateB, int gateIndex, bool hideGateStyle, LinkRelation dir, ThoughtRep thoughtA)
        {
            this.factory = factory;
            this.gateA = gateA;
            this.gateB = gateB;
            this.gateIndex = gateIndex;
            this.hideGateStyle = hideGateStyle;
            this.dir = dir;
            this.thoughtA = thoughtA;
        }


        /// <summary>
        /// Undoes what OnHoverStart set up: it clears the node's Fixed flag, removes the thought
        /// and gate highlights, and forgets the currently highlighted rep.
        /// </summary>
        void EndHover(GateInteract gi)
        {
            var rep = gi.thoughtA;
            var nodeA = rep as NodeRep;
            if (nodeA != null) { nodeA.Fixed = false; }
            factory.Plex.Highlighter.MouseOverThought(rep, ThoughtRep.DisplayStyle.NoHighlight);
            if (rep is NodeRep)
            {
                NodeRep nodeXX = rep as NodeRep;
                factory.Plex.Highlighter.MouseOutThought(nodeXX);
            }
            factory.Plex.Highlighter.MouseOverGate(rep, gi.gateIndex, false);
            factory.currentHighlightThoughtRep = null;
        }

        public override void OnHoverStart(StageInputEvent sie)
        {
            // While the new-thought dialog opened by a drag is showing, gate hover is ignored.
            if(factory.dialogOpen) { return; }
            var gi1 = sie.CurTag as GateInteract;
            var canUserEdit = factory.Plex.BrainContext.CanEditEntity(EntityType.Thought, gi1.ThoughtId);
            // Records the hovered thought as the pre-hover attachment source before any
            // highlighting.
            factory.preHoverItem = new AttachmentSourceInfo(gi1.ThoughtId, Model.Attachment.SourceKind.Thought, factory.Plex.GetLayoutType(gi1.thoughtA.ParentLayout));
            if (sie.Released)
            {
                EndHover(gi1);
            }
            else
            {
                var rep = gi1.thoughtA;
                factory.currentHighlightThoughtRep = rep;
                factory.Plex.Highlighter.MouseOverGate(rep, gi1.gateIndex, canUserEdit);
                var nodeX = rep as NodeRep;
                // Fixed stays set until EndHover clears it.
                if (nodeX != null) { nodeX.Fixed = true; }

                // Gate 0 previews as Parent, gate 1 as Child, and every other index as Jump.
                var dir = LinkRelation.Jump;
                if (gi1.gateIndex == 0) { dir = LinkRelation.Parent; }
                else if(gi1.gateIndex == 1) { dir = LinkRelation.Child; }
                factory.Plex.GetFactory<ThoughtInteractFactory>().DoThoughtInteractHover(gi1.thoughtA, false, dir);

                factory.Plex.Highlighter.MouseOverThought(gi1.thoughtA, ThoughtRep.DisplayStyle.HalfOpaque);
                // The gate highlight is applied again after the thought is set half opaque, so it
                // is the last highlight call made.
                factory.Plex.Highlighter.MouseOverGate(gi1.thoughtA, gi1.gateIndex, canUserEdit);
            }
        }

        /// <summary>
        /// On release, shows or hides the thoughts related through this gate, sorted by the current
        /// layout's sorter. Gate 0 uses the graph's children, 1 its parents and 2 its jumps; any
        /// other index does nothing.
        /// </summary>
        public override void OnToggleStart(StageInputEvent sie)
        {
            var gi = sie.CurTag as GateInteract;
            if (gi == null) { return; }
            if (sie.Released)
            {
                var tg = factory.Plex.BrainContext.GetThoughtGraph(gi.thoughtA.Thought.Id, false, false).Data;
                // Without graph data for the thought there is nothing to toggle.
                if (tg == null) { return; }
                var sorter = factory.Plex.CurrentLayout.GetThoughtSorter();
                switch (gi.gateIndex)
                {
                    case 0:
                        {
                            var tgAs = tg.Children;
                            tgAs.Sort(sorter);
                            factory.Plex.ToggleThoughts(tgAs.Select(t=>t.Id),false,true);
                        }
                        break;
                    case 1:
                        var tgADs = tg.Parents;
                        tgADs.Sort(sorter);
                        factory.Plex.ToggleThoughts(tgADs.Select(t => t.Id), false, true);
                        break;
                    case 2:
                        var tgABs = tg.Jumps;
                        tgABs.Sort(sorter);
                        factory.Plex.ToggleThoughts(tgABs.Select(t => t.Id), false, true);
                        break;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// On release, makes the thought the context item and then asks the plex to inspect it. The
        /// tag is taken from where the gesture started.
        /// </summary>
        public override void OnInspectStart(StageInputEvent sie)
        {
            var atag = sie.StartTag as GateInteract;

            if (sie.Released)
            {
                factory.Plex.SetContextItem(atag.thoughtA);
                factory.Plex.TryInspectThought(atag.thoughtA.ParentLayout, atag.thoughtA.Thought);
            }
        }

        /// <summary>
        /// On release, makes the thought the context item and then asks the plex to alter it.
        /// </summary>
        public override void OnAlterStart(StageInputEvent sie)
        {
            var atag = sie.StartTag as GateInteract;

            if (sie.Released)
            {
                factory.Plex.SetContextItem(atag.thoughtA);
                factory.Plex.AlterThought(atag.thoughtA.ParentLayout, atag.thoughtA.Thought);
            }
        }

        /// <summary>
        /// Called for each event of a poke gesture that starts on a gate. If the gesture's largest
        /// move stays within one thought height, it counts as a click on the thought. A longer drag
        /// builds a temporary link toward whatever thought is under the pointer. On release, it
        /// either links to that target or opens thought creation at the release point.
        /// </summary>
        public override void OnPokeStart(StageInputEvent sie)
        {
            var gi = sie.StartTag as GateInteract;
            if (gi == null) { return; }
            var canUserEdit = factory.Plex.BrainContext.CanEditEntity(EntityType.Thought, gi.ThoughtId);
            // Marks the drag as running and asks the factory not to reset the drag link while it
            // lasts.
            factory.dragInProgress = true;
            factory.PreventResetDragLink();
            // A 4×4 rectangle centred on the pointer serves as the fake thought's bounds; for
            // example, a pointer at (100, 50) gives (98, 48, 4, 4).
            var fakeRect = new RectangleF(sie.CurLocation.X - 2, sie.CurLocation.Y - 2, 4, 4);
            // A non-positive elapsed time marks the gesture's first event, so the running maximum
            // restarts from zero.
            if (sie.DeltaTimeMS <= 0)
            {
                factory.maxMoveDelta = 0;
            }
            // Straight-line distance from the start point; for example, a delta of (3, 4) gives 5.
            var goalBeingMovedDistanceFromStart = Math.Sqrt(sie.DeltaLocation.X *
                                                        sie.DeltaLocation.X + sie.DeltaLocation.Y * sie.DeltaLocation.Y);
            // After a cancel, the gate interaction is finished only once and all further events
            // are swallowed. The flags are cleared on release so the next gesture starts fresh.
            if (factory.dragCancelled)
            {
                if (!factory.dragCancelHandled)
                {
                    factory.GateInteractionFinished(true);
                    factory.dragCancelHandled = true;
                }

                if (sie.Released)
                {
                    factory.dragCancelled = false;
                    factory.dragCancelHandled = false;
                }
                return;
            }

            // Live drag: this branch runs only while the pointer is held and the user may edit the
            // source thought.
            if (!sie.Released && canUserEdit)
            {
                factory.maxMoveDelta = Math.Max(factory.maxMoveDelta, Math.Sqrt(sie.DeltaLocation.X *
                                              sie.DeltaLocation.X + sie.DeltaLocation.Y * sie.DeltaLocation.Y));
                // Once the drag has at any point gone farther than one thought height, a link rep
                // with no real link is built to follow the pointer.
                if (factory.maxMoveDelta > factory.Plex.CurrentLayout.thoughtHeight)
                {
                    factory.MakeLinklessLinkRep(gi, fakeRect);
                }
                // Highlights are rebuilt on every drag event, so old target highlights are dropped
                // first.
                factory.Plex.Highlighter.ClearAll();
                if (factory.interactiveLink != null)
                {
                    if (factory.interactThoughtRepTarget != null)
                    {
                        factory.Plex.Highlighter.MouseOutThought(factory.interactThoughtRepTarget);
                    }
                    if (factory.lastHighlightedThoughtRepTarget != null)
                    {
                        var nodeX = factory.lastHighlightedThoughtRepTarget;
                        factory.Plex.Highlighter.MouseOutThought(nodeX);
                    }

                }
                if (factory.interactiveFakeThought != null)
                {
                    factory.interactiveFakeThought.CopyFakeRect(fakeRect);
                }
                // A target is looked for only when the pointer is over a different tag from the
                // one where the drag began. Gate, thought and icon tags that belong to the source
                // thought itself are ignored, and a pan tag means there is no target.
                ThoughtRep trepTarget = null;
                if (!ReferenceEquals(sie.CurTag, sie.StartTag))
                {
                    var gi2 = sie.CurTag as GateInteract;
                    var ii = sie.CurTag as ThoughtInteract;
                    var ini = sie.CurTag as IconInteract;

                    if (gi2 != null)
                    {
                        if (gi2.thoughtA.Thought.Id != gi.thoughtA.Thought.Id)
                        {
                            trepTarget = gi2.thoughtA;
                            if (factory.interactiveLink != null)
                            {
                                factory.interactiveLink.SetGateLocation(gi.dir, trepTarget);
                            }
                        }
                    }
                    else if (ii != null)
                    {
                        if (ii.trep.Thought.Id != gi.thoughtA.Thought.Id)
                        {
                            trepTarget = ii.trep;
                            if (factory.interactiveLink != null)
                            {
                                factory.interactiveLink.SetGateLocation(gi.dir, trepTarget);
                            }
                        }
                    }
                    else if (ini != null)
                    {
                        if (ini.ThoughtRep.Thought.Id != gi.thoughtA.Thought.Id)
                        {
                            trepTarget = ini.ThoughtRep;
                            if (factory.interactiveLink != null)
                            {
                                factory.interactiveLink.SetGateLocation(gi.dir, trepTarget);
                            }
                        }
                    }
                    else if (sie.CurTag is PanInteract)
                    {
                        trepTarget = null;
                    }
                }
                // A target takes effect only if the user may edit it. The fake thought then snaps
                // to the target's rectangle and rotation, and the target becomes the highlighted
                // one.
                if (trepTarget != null && ReferenceEquals(gi.thoughtA, trepTarget) == false && factory.interactiveFakeThought != null)
                {
                    if (factory.Plex.BrainContext.CanEditEntity(EntityType.Thought, trepTarget.Thought.Id))
                    {
                        factory.interactiveFakeThought.CopyRect(trepTarget);
                        factory.interactiveFakeThought.Rotate = trepTarget.Rotate;
                        if (factory.interactThoughtRepTarget != null) { factory.Plex.Highlighter.MouseOutThought(factory.interactThoughtRepTarget); }
                        factory.interactThoughtRepTarget = trepTarget;
                        factory.Plex.Highlighter.MouseOverThought(factory.interactThoughtRepTarget, ThoughtRep.DisplayStyle.Highlighted);
                        factory.lastHighlightedThoughtRepTarget = trepTarget;
                    }
                }
                // Without a target, every earlier target highlight is removed and both target
                // references are cleared.
                if (trepTarget == null)
                {
                    if (factory.interactThoughtRepTarget != null)
                    {
                        factory.Plex.Highlighter.MouseOutThought(factory.interactThoughtRepTarget);
                    }
                    if (factory.lastHighlightedThoughtRepTarget != null)
                    {
                        factory.Plex.Highlighter.MouseOutThought(factory.lastHighlightedThoughtRepTarget);
                    }
                    factory.lastHighlightedThoughtRepTarget = null;
                    factory.interactThoughtRepTarget = null;
                }
                factory.Plex.RestageAndRender();
            }
            else
            {
                // Runs on release, and also on every event when the user cannot edit the source
                // thought. A link or a new thought requires both the largest move and the final
                // distance to exceed one thought height. For example, with a height of 30, a drag
                // that reached 80 but ended 20 from the start takes neither this branch nor the
                // click branch.
                if (factory.maxMoveDelta > factory.Plex.CurrentLayout.thoughtHeight && goalBeingMovedDistanceFromStart > factory.Plex.CurrentLayout.thoughtHeight)
                {
                    factory.lastHighlightedThoughtRepTarget = null;

                    if (factory.interactThoughtRepTarget != null)
                    {
                        // Creates or modifies the link from the source thought to the target,
                        // using this gate's relation.
                        factory.Plex.BrainContext.CreateOrModifyLink(gi.thoughtA.Thought.Id, factory.interactThoughtRepTarget.Thought.Id, gi.dir);
                        // On touch, a Child or Parent link also removes the other parent links;
                        // the order of the two ids swaps with the direction.
                        if (sie.Modality == Modality.Touch)
                        {
                            if (gi.dir == LinkRelation.Child || gi.dir == LinkRelation.Parent)
                            {
                                if (gi.dir == LinkRelation.Child)
                                {
                                    factory.Plex.BrainContext.DeleteOtherParentLinks(gi.thoughtA.Thought.Id, factory.interactThoughtRepTarget.Thought.Id);
                                }
                                else
                                {
                                    factory.Plex.BrainContext.DeleteOtherParentLinks(factory.interactThoughtRepTarget.Thought.Id, gi.thoughtA.Thought.Id);
                                }
                            }
                        }
                        // Drops the temporary link and fake thought, then expands the source and
                        // relays out so the new link is shown.
                        factory.interactiveLink = null;
                        factory.interactiveFakeThought = null;
                        factory.Plex.ExpandThought(gi.thoughtA.Thought.Id);
                        factory.Plex.NeedsAddToStage();
                        factory.Plex.Relayout(true, 1f);
                        factory.Plex.DequeueExtraLayouts();
                    }
                    else
                    {
                        // With no target, a dialog opens to create a new thought at the release
                        // point. dialogOpen blocks gate hover, and a callback that finishes the
                        // gate interaction is passed along.
                        factory.dialogOpen = true;
                        factory.Plex.ExpandThought(gi.thoughtA.Thought.Id);
                        var pug = factory.Plex.GetFactory<PanInteractFactory>();
                        // Clears the pan factory's last pan offset before thought creation starts.
                        pug.lastPanOffset = null;
                        factory.Plex.PlexUiHelper.StartThoughtCreation(gi.thoughtA.Thought, gi.dir,
                                                                       (int)sie.EndLocation.X, (int)sie.EndLocation.Y,
                                                                       () => factory.GateInteractionFinished(true));
                    }

                }
                else
                {
                    // A gesture that never moved more than one thought height counts as a click:
                    // the thought is poked, and the interaction is finished with false.
                    if (factory.maxMoveDelta <= factory.Plex.CurrentLayout.thoughtHeight)
                    {
                        factory.lastHighlightedThoughtRepTarget = null;
                        factory.Plex.GetFactory<ThoughtInteractFactory>().PokeThought(gi.thoughtA, sie.HasBeenEnqueuedDuringAnimation, false);
                        factory.GateInteractionFinished(false);
                    }
                }
            }
        }
    }
}
