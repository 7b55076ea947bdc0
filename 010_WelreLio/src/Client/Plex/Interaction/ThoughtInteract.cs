using System;
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using CoreFx.System.Geometry;
using WelreLio.Client.Plex.Layouts;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Graphics;

namespace WelreLio.Client.Plex.Interaction
{
    /// <summary>
    /// Interaction tag attached to one thought node on the stage; all drag, hover and long-press
    /// state is kept on the shared factory, so every instance reads and writes the same fields.
    /// </summary>
    public class ThoughtInteract : PlexInteraction
    {
        public ThoughtInteract(ThoughtInteractFactory factory, Guid id, ThoughtRep trep)
        {
            this.factory = factory;
            this.id = id;
            this.trep = trep;
        }

        #region PlexInteraction Members

        /// <summary>
        /// Two interacts are equal when they carry the same thought id, even if their reps differ,
        /// so a rep cloned during a drag still matches its original tag.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == this)
                return true;

            ThoughtInteract interact = other as ThoughtInteract;

            if (interact == null)
                return false;

            if (id != interact.id)
                return false;

            return true;
        }

        public override void OnHoverStart(StageInputEvent sie)
        {
            ThoughtInteract hover = sie.CurTag as ThoughtInteract;

            if (hover == null)
                return;

            // Records the hovered thought as the possible source before the released check, so it
            // is set on release as well as during hover.
            factory.prehoverItem = new AttachmentSourceInfo(hover.trep.Thought.Id, Core.Model.Attachment.SourceKind.Thought, factory.Plex.GetLayoutType(hover.trep.ParentLayout));

            if (sie.Released)
                {
                // On release the animated hover rep is cleared and unfixed before the hovered
                // thought is moused out, so no rep stays highlighted after the pointer leaves.
                if (factory.thoughtInteractNodeHover_Animated != null)
                    {
                    factory.Plex.Highlighter.MouseOutThought(factory.thoughtInteractNodeHover_Animated);
                    factory.thoughtInteractNodeHover_Animated.Fixed = false;

                    // to make text visible when inverting back to normal state
                    // will in fact invalidate on the next OnStart call, but whatever
                    factory.thoughtInteractNodeHover_Animated.MouseOutHighlightScrollBar();
                    factory.thoughtInteractNodeHover_Animated = null;
                    }

                // mouse out all possible expand collapse gate buttons
                factory.Plex.GetFactory<ExpandCollapseFactory>().ExpandCollapseEndHover();
                factory.Plex.Highlighter.MouseOutThought(hover.trep);
                }
            else
                ThoughtInteractHover(sie);
        }

        public override void OnInspectStart(StageInputEvent sie)
        {
            ThoughtInteract interact = sie.StartTag as ThoughtInteract;

            if (sie.Released)
                {
                factory.Plex.SetContextItem(interact.trep);
                factory.Plex.TryInspectThought(interact.trep.ParentLayout, interact.trep.Thought);
                }
        }

        public override void OnAlterStart(StageInputEvent sie)
        {
            ThoughtInteract interact = sie.StartTag as ThoughtInteract;

            // Provenance VP alters at once without waiting for a release; every other source
            // alters only on release.
            if (sie.Released || sie.Provenance == Provenance.VP)
                {
                factory.Plex.SetContextItem(interact.trep);
                factory.Plex.AlterThought(interact.trep.ParentLayout, interact.trep.Thought);
                }
        }

        public override void OnPokeCur(StageInputEvent sie)
        {
            // A delta of zero or less marks the first event of an interaction, so drag tracking is
            // reset here before any movement is measured.
            if (sie.DeltaTimeMS <= 0) // We might need a dedicated "interaction started" event
                {
                factory.persistentMaxDistanceSquared = 0;
                factory.thoughtInteractDragStartLoc = sie.CurLocation;
                factory.thoughtInteractDragged = false;

                Thought thought = (sie.CurTag as ThoughtInteract).trep.Thought;

                factory.Plex.TryClearFocusedLink(true);

                //
                // Make sure thought selected during this interaction is properly highlighted
                //
                if (factory.lastThoughtHighlight != null)
                    factory.Plex.ChangeThoughtHighlight(factory.lastThoughtHighlight.Id, ThoughtRep.DisplayStyle.NoHighlight);
                // The previous highlight is cleared before the new thought is remembered, so at
                // most one thought keeps the selection highlight.
                factory.lastThoughtHighlight = thought;

                factory.Plex.ClearExtraAnimation();
                factory.Plex.NeedsRedraw();
                }
            else if (sie.Released)
                {
                ThoughtInteract releaseInteract = sie.CurTag as ThoughtInteract;
                ThoughtInteract startInteract = sie.StartTag as ThoughtInteract;

                // check if the interaction ended on the same thought, but wasn't a drag
                if (!sie.LongPressed &&
                    releaseInteract != null && startInteract != null &&
                    releaseInteract.trep.Thought.Id == startInteract.trep.Thought.Id)
                    {
                    factory.PokeThought((sie.CurTag as ThoughtInteract).trep, sie.HasBeenEnqueuedDuringAnimation, false);
                    }

                // Unknown after a long press means no gate was chosen, or it was cancelled, while
                // the focused link may still have changed, so the stage is rebuilt.
                if (sie.LongPressed && factory.longPressSelectedDirection == CardinalDirection.Unknown)
                    {
                    // The focused link changed after a long press on this thought, we need to re-add to the stage to regenerate the link reps.
                    factory.Plex.NeedsAddToStage();
                    }
                }
        }

        public override void OnPokeStart(StageInputEvent sie)
        {
            // Only the distance tracking is reset on the first event; the rest of the poke needs a
            // nonzero delta.
            if (sie.DeltaTimeMS <= 0) // We might need a dedicated "interaction started" event
                {
                factory.persistentMaxDistanceSquared = 0;
                return;
                }

            Guid oldId = factory.Plex.ActiveThoughtId;
            ThoughtInteract startInteract = sie.StartTag as ThoughtInteract;

            // Events queued while an animation runs are dropped, so a stale drag cannot act on a
            // layout that has already moved.
            if (sie.HasBeenEnqueuedDuringAnimation)
                return;

            if (sie.LongPressed)
                {
                // The pie radius is worked out on every long-press event, while the gate and name
                // tables below are built only once, when longPressStart is still null.
                float circleSize = ThoughtInteractFactory.CirclePopupRadius(factory.Plex.Stage);

                if (factory.longPressStart == null)
                    {
                    factory.longPressStart = sie.CurLocation;

                    // Slot order is 0 north/parent, 1 west/jump, 2 east, 3 south/child; slot 2 has
                    // no gate by default and may be filled by the remap below.
                    factory.regimeGates = new GateInteract[]{
                        startInteract.ParentGate,
                        startInteract.JumpGate,
                        null,
                        startInteract.ChildGate};

                    // since its dynamic, need to compute (or store) every time this regime is started
                    string expandCollapseText = null;

                    // Expand or collapse is offered only in mindmap and outline layouts; elsewhere
                    // slot 2 keeps a null name, so choosing east counts as a cancel.
                    if ((factory.Plex.CurrentLayout is MindmapLayout || factory.Plex.CurrentLayout is OutlineLayout))
                        {
                        if (factory.Plex.CanExpandThought(startInteract.id))
                            expandCollapseText = EXPAND_STR;
                        else if (factory.Plex.CanCollapseThought(startInteract.id))
                            expandCollapseText = COLLAPSE_STR;
                        }

                    factory.regimeNames = new string[]{
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("LongPress.Parent"),
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("LongPress.Jump"),
                        expandCollapseText,
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("LongPress.Child")};

                    //
                    // Remap the missing jump/parent gate around the pie chart according to
                    // where the gate would be located if it were visible.
                    // Needed for close up thoughts when the popup is big compared to the thought
                    //
                    if ((sie.CurLocation.Y - circleSize * 0.75) < 0)
                        {
                        factory.regimeGates[2] = startInteract.ParentGate;
                        factory.regimeNames[2] = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("LongPress.Parent");
                        }
                    else if ((sie.CurLocation.Y + circleSize * 0.75) > factory.Plex.Stage.Height)
                        {
                        factory.regimeGates[2] = startInteract.ChildGate;
                        factory.regimeNames[2] = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("LongPress.Child");
                        }
                    else if ((sie.CurLocation.X + circleSize * 0.75) <= factory.Plex.Stage.Width && (sie.CurLocation.X - circleSize * 0.75) < 0)
                        {
                        factory.regimeGates[2] = startInteract.JumpGate;
                        factory.regimeNames[2] = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("LongPress.Jump");
                        }
                    }

                // toggle present, want to either cancel (release) or leave pie chart (going definitly one way or the other)
                if (factory.longPressExpandCollapseChosen != null)
                    {
                    if (sie.Released)
                        {
                        // Could actually look for CardinalDirection.Unknown, but there will be other situations that get added in the future
                        factory.ResetLongPressVisuals();
                        return;
                        }
                    }
                else if (factory.longPressGateInteract != null) // gate chosen present - pass the events on to the gate
                    {
                    // A copy is handed to the gate with the gate as start tag, so the gate handles
                    // the rest of the gesture as if it had started on the gate.
                    StageInputEvent newsie = StageInputEvent.FullCopy(sie);

                    newsie.StartTag = factory.longPressGateInteract;

                    //
                    // Check whether the long-press interaction has been long enough for the long-press animation to be run, which
                    // would have performed a drag. In which case we should remove the StartTag from the MouseUp event
                    if (sie.Released)
                        {
                        ThoughtInteract releaseInteract = sie.CurTag as ThoughtInteract;
                        // Releasing back on the starting thought undoes the gate drag begun by the
                        // long-press animation before the copied event reaches the gate.
                        if (releaseInteract != null &&
                            startInteract != null &&
                            startInteract.trep.Thought.Id == releaseInteract.trep.Thought.Id)
                            // removing the long press gate start tag can also cause it to cancel the long drag begun on the gate
                            {
                            factory.Plex.GetFactory<GateInteractFactory>().TryCancelDrag();
                            }
                        }

                    // pass the event on to the gate
                    factory.longPressGateInteract.OnPokeStart(newsie);

                    if (sie.Released)
                        {
                        factory.ResetLongPressVisuals();
                        }

                    return;
                    }
                else if (startInteract.ParentGate != null &&
                    startInteract.JumpGate != null &&
                    startInteract.ChildGate != null &&
                    factory.longPressStart.HasValue)
                    {
                    // Deep long press - either choosing between valid gates, or declaring we don't want to go anywhere
                    factory.needsLongPressVisual = true;
                    factory.Plex.RequestALittleExtraAnimation();

                    float dragx = sie.CurLocation.X - factory.longPressStart.Value.X;
                    float dragy = sie.CurLocation.Y - factory.longPressStart.Value.Y;

                    // A direction is chosen only once the finger moves more than one thought
                    // height from the long-press point; distances are compared squared, so no
                    // square root is needed.
                    if (dragx * dragx + dragy * dragy > factory.Plex.CurrentLayout.thoughtHeight * factory.Plex.CurrentLayout.thoughtHeight)
                        {
                        factory.longPressFader.Value = 1;

                        string desiredText = null;
                        // pick: -x -y +x +y
                        if (dragx < 0 && Math.Abs(dragx) > Math.Abs(dragy))
                            {
                            factory.longPressGateInteract = factory.regimeGates[1];
                            desiredText = factory.regimeNames[1];
                            factory.longPressSelectedDirection = CardinalDirection.West;
                            }
                        else if (dragx > 0 && Math.Abs(dragx) > Math.Abs(dragy))
                            {
                            factory.longPressGateInteract = factory.regimeGates[2];
                            desiredText = factory.regimeNames[2];
                            factory.longPressSelectedDirection = CardinalDirection.East;
                            }
                        else if (dragy < 0)
                            {
                            factory.longPressGateInteract = factory.regimeGates[0];
                            desiredText = factory.regimeNames[0];
                            factory.longPressSelectedDirection = CardinalDirection.North;
                            }
                        else if (dragy > 0)
                            {
                            factory.longPressGateInteract = factory.regimeGates[3];
                            desiredText = factory.regimeNames[3];
                            factory.longPressSelectedDirection = CardinalDirection.South;
                            }

                        // A named slice with no gate is the expand or collapse slice, so the
                        // thought is toggled and the choice stored, which then blocks more
                        // selection until release.
                        if (factory.longPressGateInteract == null && desiredText != null)
                            {
                            factory.Plex.ToggleAndReload(startInteract.id);
                            factory.longPressExpandCollapseChosen = desiredText;
                            }
                        else if (factory.longPressGateInteract == null)
                            {
                            // Cancelled, which might be because they tried expand/collapse or tried to cancel - either way the behaviour is the same
                            factory.longPressSelectedDirection = CardinalDirection.Unknown;
                            }
                        }

                    if (sie.Released)
                        {
                        factory.ResetLongPressVisuals();
                        }

                    return;
                    }
                }

            bool useCustomPinDrag = false;

            var parentLinearLayout = startInteract.trep.ParentLayout as LinearLayout;

            // Editing needs rights on both the pressed thought and the active thought, since a
            // drag re-links the two.
            bool canEditThoughtAndParent = factory.Plex.BrainContext.CanEditEntity(EntityType.Thought, startInteract.id) && factory.Plex.BrainContext.CanEditEntity(EntityType.Thought, factory.Plex.ActiveThoughtId);

            // The active thought can be dragged only as a top pin in a linear layout.
            bool canDragThought = factory.Plex.ActiveThoughtId != startInteract.id || (parentLinearLayout != null && parentLinearLayout.IsTop);
            // issue 3527: to drag pins, there must be an active thought
            canDragThought &= canEditThoughtAndParent;

            if (parentLinearLayout != null && !parentLinearLayout.IsTop)
                // attachments are not draggable
                canDragThought = false;

            // Access-denied is shown once per gesture and only after 200 ms, so a quick tap on a
            // read-only thought gives no notice; the flag is cleared on release.
            if (!canEditThoughtAndParent && !factory.dragNotificationSent && sie.DeltaTimeMS > NOTIFICATION_DELAY)
                {
                Notification note = Notification.CreateBrainContextNotification(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Dialog.AccessDenied.Notification"),
                    factory.Plex.BrainContext.ContextId,
                    Notification.DurationType.TIMED_INTERACTIVE,
                    Core.NotificationProgressIndicator.NONE);
                factory.Plex.NotificationManager.BroadcastNotification(note);
                factory.dragNotificationSent = true;
                }

            // Dragging starts only past the drag distance, only in normal or linear layouts, and
            // only with edit rights.
            if (factory.CrossedThoughtDragDist(sie) && (startInteract.trep.ParentLayout is NormalLayout || startInteract.trep.ParentLayout is LinearLayout) &&
                 canDragThought)
                {
                factory.thoughtInteractDragged = true;

                if (parentLinearLayout != null)
                    {
                    // dragging a topic in the linear sketch cannot modify the parent list as soon as we start the drag.

                    if (parentLinearLayout.IsTop)
                        {
                        // It is at the top: the pin order is only changed at the end of the drag.
                        useCustomPinDrag = true;
                        }
                    else
                        {
                        // It is in the middle of the list. clone just this segment so that the layout does not change while dragging it.
                        bool guidWasChangedDuringClone;
                        // The rep may be replaced by a clone, so startInteract.trep is reassigned
                        // and every later use in this handler works on the clone.
                        startInteract.trep = factory.Plex.CurrentLayout.GetOrCloneThoughtRep(startInteract.trep, out guidWasChangedDuringClone);

                        // Issue #3397, box had new thought rep id so needed to be linked - although at this point in the code it has no parent - try again next time
                        if (guidWasChangedDuringClone)
                            factory.Plex.CurrentLayout.CreateLinklessLinkRep(startInteract.trep, factory.Plex.ActiveThoughtRep);
                        }
                    }

                factory.thoughtInteractDragThoughtRep = startInteract.trep;
                factory.draggedThought = true;

                // The new centre is the drag start point plus the total delta, not the previous
                // centre plus the last step, so small errors do not add up.
                var newLoc = new PointF(
                    factory.thoughtInteractDragStartLoc.X + sie.DeltaLocation.X,
                    factory.thoughtInteractDragStartLoc.Y + sie.DeltaLocation.Y);

                factory.thoughtInteractDragThoughtRep.RepositionCenter(newLoc);

                int newZone = factory.Plex.GetZoneRect(sie.CurLocation);
                bool zoneHasChanged = factory.dragThoughtZone != newZone;

                // Link direction is reset when the zone changes, so a direction from the old zone
                // does not carry into the new one.
                if (zoneHasChanged)
                    {
                    factory.dragThoughtZone = newZone;
                    factory.dragBelleRenDir = 0;
                    }

                //
                // Exit if the drag operation has been cancelled.
                //
                if (factory.dragCancelled)
                    {
                    // DraggingFinished runs once per cancel; both flags stay set until release, so
                    // later moves in the same gesture just return.
                    if (!factory.dragCancelHandled)
                        {
                        DraggingFinished(useCustomPinDrag);
                        factory.dragCancelHandled = true;
                        }

                    if (sie.Released)
                        {
                        factory.dragCancelled = false;
                        factory.dragCancelHandled = false;
                        }

                    return;
                    }

                //
                // Capture link info on first drag so we can restore the link later on if need be
                //
                if (factory.dragBelleRenRep == null && !useCustomPinDrag)
                    {
                    factory.dragThoughtMoving = startInteract.trep.Thought.Id;

                    //
                    // Get all reps from thought we're dragging to active thought (outbound reps)
                    //

                    List<Guid> parentIds = factory.Plex.BrainContext.CurrentThoughtGraph.Parents.Select(t => t.Id).ToList();

                    bool reverse = false;
                    bool parent = true;
                    LinkRep lrep = null;

                    // A direct link to the previously active thought wins and stops the loop;
                    // parent links only set a candidate, and the last one found is kept.
                    foreach (LinkRep lr in factory.Plex.LinkReps)
                        {
                        if (lr.ThoughtRepA.Thought.Id == oldId && lr.ThoughtRepB.Thought.Id == factory.dragThoughtMoving)
                            {
                            lrep = lr;
                            reverse = false;
                            parent = false;
                            break;
                            }
                        else if (lr.ThoughtRepB.Thought.Id == oldId && lr.ThoughtRepA.Thought.Id == factory.dragThoughtMoving)
                            {
                            lrep = lr;
                            reverse = true;
                            parent = false;
                            break;
                            }
                        else if (parentIds.Contains(lr.ThoughtRepA.Thought.Id) && lr.ThoughtRepB.Thought.Id == factory.dragThoughtMoving)
                            {
                            lrep = lr;
                            reverse = false;
                            parent = true;
                            }
                        else if (parentIds.Contains(lr.ThoughtRepB.Thought.Id) && lr.ThoughtRepA.Thought.Id == factory.dragThoughtMoving)
                            {
                            lrep = lr;
                            reverse = true;
                            parent = true;
                            }
                        }

                    factory.dragBelleRenRep = lrep;

                    // When no link was found lrep stays null and only the parent-only sibling
                    // branch avoids dereferencing it.
                    if (reverse) // These are the direction from the perspective of the dragged thought to the other thought - reversed from what we want to display
                        {
                        factory.dragThoughtOldDir = parent ? LinkRelation.Sibling : Link.GetOpposite(lrep.linkDirection);
                        // Gate number 0 means the active side is A and the dragged thought is B; 1
                        // means the reverse. Later zone handling and the release use this to pick
                        // which end to move.
                        factory.dragThoughtGateNum = 1;
                        }
                    else
                        {
                        factory.dragThoughtOldDir = parent ? LinkRelation.Sibling : lrep.linkDirection;
                        factory.dragThoughtGateNum = 0;
                        }
                    }

                // At this point we have the drag direction (plus parent info) and the link, move the link if need be, we might not have the direction yet
                if (factory.dragBelleRenRep != null)
                    {
                    // The direction is recomputed from the current zone on every move, so a zone
                    // that sets nothing leaves 0 and nothing is saved on release.
                    factory.dragBelleRenDir = 0;
                    HandleHideStateOfAdditionalLinkReps(newZone);

                    // Zone 1 is the child direction in this code, even though the summary below
                    // calls it siblings; the rep's linkDirection is set only after the direction
                    // is known.
                    if (newZone == 1)
                        {
                        factory.dragBelleRenRep.linkDirection = factory.dragBelleRenDir;

                        if (factory.dragThoughtGateNum == 0)
                            {
                            // outgoing
                            factory.dragBelleRenRep.SetThoughtRepA(factory.Plex.ActiveThoughtRep);
                            factory.dragBelleRenRep.gateA = LinkRep.GateLocation.South;
                            factory.dragBelleRenRep.gateB = LinkRep.GateLocation.North;
                            factory.dragBelleRenDir = LinkRelation.Child;
                            }
                        else
                            {
                            // incoming
                            factory.dragBelleRenRep.SetThoughtRepB(factory.Plex.ActiveThoughtRep);
                            factory.dragBelleRenRep.gateA = LinkRep.GateLocation.North;
                            factory.dragBelleRenRep.gateB = LinkRep.GateLocation.South;
                            factory.dragBelleRenDir = LinkRelation.Parent;
                            }

                        factory.dragBelleRenRep.linkDirection = factory.dragBelleRenDir;
                        }
                    else if (newZone == 3)
                        {
                        if (factory.dragThoughtGateNum == 0)
                            {
                            // incoming  notice switch from old since direction is different
                            factory.dragBelleRenRep.SetThoughtRepA(factory.Plex.ActiveThoughtRep);
                            factory.dragBelleRenRep.gateA = LinkRep.GateLocation.North;
                            factory.dragBelleRenRep.gateB = LinkRep.GateLocation.South;
                            factory.dragBelleRenDir = LinkRelation.Parent;
                            }
                        else
                            {
                            // outgoing
                            factory.dragBelleRenRep.SetThoughtRepB(factory.Plex.ActiveThoughtRep);
                            factory.dragBelleRenRep.gateA = LinkRep.GateLocation.South;
                            factory.dragBelleRenRep.gateB = LinkRep.GateLocation.North;
                            factory.dragBelleRenDir = LinkRelation.Child;
                            }

                        factory.dragBelleRenRep.linkDirection = factory.dragBelleRenDir;
                        }
                    else if (newZone == 4)
                        {
                        factory.dragBelleRenDir = LinkRelation.Jump;
                        factory.dragBelleRenRep.linkDirection = factory.dragBelleRenDir;

                        if (factory.dragThoughtGateNum == 0)
                            {
                            // outgoing
                            factory.dragBelleRenRep.SetThoughtRepA(factory.Plex.ActiveThoughtRep);
                            factory.dragBelleRenRep.gateA = LinkRep.GateLocation.West;
                            factory.dragBelleRenRep.gateB = LinkRep.GateLocation.East;
                            }
                        else
                            {
                            // incoming
                            factory.dragBelleRenRep.SetThoughtRepB(factory.Plex.ActiveThoughtRep);
                            factory.dragBelleRenRep.gateA = LinkRep.GateLocation.East;
                            factory.dragBelleRenRep.gateB = LinkRep.GateLocation.West;
                            }
                        }
                    else if (newZone == 2)
                        {
                        ThoughtRep tl = GetTopLeftMostThoughtInParentZone();
                        if (tl != null)
                            {
                            // The sibling zone re-parents under the top-left parent, so that
                            // parent must be editable; if it is not, the link is left as it is and
                            // a notice is sent once.
                            if (!factory.Plex.BrainContext.CanEditEntity(EntityType.Thought, tl.Thought.Id))
                                {
                                if (!factory.dragNotificationSent)
                                    {
                                    Notification note = Notification.CreateBrainNotification(
                                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Dialog.AccessDenied.Notification"),
                                        factory.Plex.BrainId,
                                        factory.Plex.BrainContext.Brain.UserId,
                                        Notification.DurationType.TIMED_INTERACTIVE,
                                        Core.NotificationProgressIndicator.NONE);
                                    factory.Plex.NotificationManager.BroadcastNotification(note);
                                    factory.dragNotificationSent = true;
                                    }
                                }
                            else
                                {
                                factory.dragBelleRenDir = LinkRelation.Sibling;

                                if (factory.dragThoughtGateNum == 0)
                                    {
                                    // Try to not modify links from the "hanging" zone - might be TR if parent is active, otherwise might be the thought you came from
                                    if (factory.dragBelleRenRep.ThoughtRepA.Thought.Id == factory.Plex.ActiveThoughtId)
                                        factory.dragBelleRenRep.SetThoughtRepA(factory.dragParentIfSibling == null ? tl : factory.dragParentIfSibling);
                                    else
                                        factory.dragParentIfSibling = factory.dragBelleRenRep.ThoughtRepA;
                                    factory.dragBelleRenRep.linkDirection = LinkRelation.Child;
                                    factory.dragBelleRenRep.gateA = LinkRep.GateLocation.South;
                                    factory.dragBelleRenRep.gateB = LinkRep.GateLocation.North;
                                    }
                                else
                                    {
                                    // Try to not modify links from the "hanging" zone - might be TR if parent is active, otherwise might be the thought you came from
                                    if (factory.dragBelleRenRep.ThoughtRepB.Thought.Id == factory.Plex.ActiveThoughtId)
                                        factory.dragBelleRenRep.SetThoughtRepB(factory.dragParentIfSibling == null ? tl : factory.dragParentIfSibling);
                                    else
                                        factory.dragParentIfSibling = factory.dragBelleRenRep.ThoughtRepB;
                                    factory.dragBelleRenRep.linkDirection = LinkRelation.Parent;
                                    factory.dragBelleRenRep.gateA = LinkRep.GateLocation.North;
                                    factory.dragBelleRenRep.gateB = LinkRep.GateLocation.South;
                                    }
                                }
                            }
                        }
                    }

                // We don't want to end up with selected lines if dragging in the layout switches this on for whatever is left under the cursor
                factory.Plex.ClearExtraAnimation();

                factory.Plex.AddToStage();
                factory.Plex.NeedsRedraw();
                }

            if (sie.Released && factory.draggedThought)
                {
                // The stored direction is from the active side, so for gate 1 it is flipped before
                // comparing with the old direction taken from the dragged side.
                LinkRelation linkdir = factory.dragThoughtGateNum == 0
                                          ? factory.dragBelleRenDir
                                          : Link.GetOpposite(factory.dragBelleRenDir);

                // Nothing is saved when no zone was reached or the relation did not change.
                if (linkdir != 0 && factory.dragThoughtOldDir != linkdir)
                    {
                    Guid brainId = factory.Plex.BrainId;
                    Guid thought1Id, thought2Id;
                    LinkRelation linkDir;

                    // A sibling drop is saved as a child link from the chosen parent to the
                    // dragged thought.
                    if (factory.dragBelleRenDir == LinkRelation.Sibling)
                        {
                        // These links alwyas start out hanging so need modification
                        thought1Id = factory.dragParentIfSibling.Thought.Id;
                        thought2Id = factory.dragThoughtMoving;
                        linkDir = LinkRelation.Child;
                        }
                    else if (factory.dragThoughtGateNum == 0)
                        {
                        // Don't have to switch it around
                        thought1Id = oldId;
                        thought2Id = factory.dragThoughtMoving;
                        linkDir = factory.dragBelleRenDir;
                        }
                    else
                        {
                        thought1Id = factory.dragThoughtMoving;
                        thought2Id = oldId;
                        linkDir = factory.dragBelleRenDir;
                        }

                    // A linkless rep has no saved link, so one is created; a real link is moved
                    // instead, after links hidden during the drag are deleted.
                    if (factory.dragBelleRenRep.isLinkless)
                        {
                        // Links end up causing 2 refreshes, first going to a waiting position then 1.5 seconds later a zoom on the stage, we just want 1 refresh process.
                        factory.Plex.BrainContext.CreateOrModifyLink(thought1Id, thought2Id, linkDir);
                        }
                    else
                        {
                        //
                        // Delete all visible links.
                        //
                        DeleteHiddenLinks();

                        factory.Plex.SetDesiredAnimationSpeedForNextRefresh(FAST_DRAG_RELEASE_ANIM_SPEED);

                        // Links end up causing 2 refreshes, first going to a waiting position then 1.5 seconds later a zoom on the stage, we just want 1 refresh process.
                        factory.Plex.BrainContext.MoveLink(brainId, factory.dragBelleRenRep.linkId, thought1Id, thought2Id, linkDir);
                        }
                    }
                else if (useCustomPinDrag)
                    {
                    // See issue 2540

                    // Don't use factory.Plex.CurrentLayout because that is the Location layout, not the pinned list
                    // You can't get here unless the pinned list layout is active, so use that instead
                    List<Guid> pinOrder = startInteract.trep.ParentLayout.ThoughtReps.OrderBy(t => t.Center.X).Select(t => t.Thought.Id).ToList();

                    // set pin order automatically changes the pinned list, and hence the layout
                    factory.Plex.BrainContext.SetPinOrder(factory.Plex.BrainId, pinOrder);

                    // Order has already been modified at this point so fine to call load pins
                    factory.Plex.BrainContext.BrainGraph.LoadPins();
                    }

                // Every drag that ended with a release goes through cleanup here, whether or not a
                // link changed.
                DraggingFinished(useCustomPinDrag);
                return;
                }

            if (sie.Released)
                {
                factory.dragNotificationSent = false;
                }
        }

        /// <summary>
        /// Runs on release or cancel: drops any temporary linkless rep, restores the dragged look,
        /// then relays out at release speed.
        /// </summary>
        private void DraggingFinished(bool draggingPin)
        {
            factory.Plex.CurrentLayout.RemoveLinklessLinkRep();

            //
            // Restore the appearance of the dragged thought before its looks were changed for the
            // drag operation.
            //
            factory.ClearDraggedThoughtState();

            float desiredAnimSpeed = FAST_DRAG_RELEASE_ANIM_SPEED;

            factory.Plex.Relayout(true, desiredAnimSpeed);
            factory.draggedThought = false;
        }

        public override void OnToggleStart(StageInputEvent sie)
        {
            ThoughtInteract interact = sie.CurTag as ThoughtInteract;

            if (interact == null)
                return;

            if (sie.Released)
                factory.Plex.ToggleThoughts(new[] { interact.trep.Thought.Id }, false, true);
        }

        public override void OnDragDropCur(StageInputEvent sie)
        {
            if (sie.Released)
                factory.DragDropReleased(sie);
            else
                ThoughtInteractHover(sie);
        }

        /// <summary>
        /// Assumes CurTag is a ThoughtInteract; any other tag throws here.
        /// </summary>
        void ThoughtInteractHover(StageInputEvent sie)
        {
            ThoughtRep thtrep = (sie.CurTag as ThoughtInteract).trep;
            factory.DoThoughtInteractHover(thtrep);
        }

        #endregion

        #region Fields

        public ThoughtRep trep;
        public Guid id;
        public GateInteract ParentGate;
        public GateInteract JumpGate;
        public GateInteract ChildGate;
        public ThoughtInteractFactory factory;

        private static readonly string COLLAPSE_STR = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Plex.Collapse");
        private static readonly string EXPAND_STR = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Plex.Expand");

        private const int NOTIFICATION_DELAY = 200;

        /// <summary>
        /// 0.4 is passed as the relayout speed after a drag release or cancel, and also before a
        /// link move.
        /// </summary>
        public const float FAST_DRAG_RELEASE_ANIM_SPEED = 0.4f; // matches time of the drag operation before the click was released

        #endregion

        #region Underlying model

        /// <summary>
        /// If there is just the active thought and its parent left in reps, this is the topmost leftmost one (for dragging)
        /// </summary>
        /// <returns></returns>
        ThoughtRep GetTopLeftMostThoughtInParentZone()
        {
            List<Guid> activeParentThoughtIds = factory.Plex.BrainContext.CurrentThoughtGraph.Parents.Select(t => t.Id).ToList();

            // Returns null when the active thought has no parents; it can still throw if none of
            // the parents has a rep on the stage.
            if (activeParentThoughtIds.Count == 0)
                return null;

            return factory.Plex.ThoughtReps.Where(t => activeParentThoughtIds.Contains(t.Thought.Id)).OrderBy(t => t.TopLeftCorner.Y).ThenBy(t => t.TopLeftCorner.X).First();
            }

        // This whole function is to be prepared for possible future changes to the UI that could introduce simultaneous links with parents

        /// <summary>
        /// Decides which links to hide when dragging based on other links.
        /// </summary>
        /// <param name="zone"> The zone we are draggging to - 1 is siblings, 2 is parent, 3 is children, 4 is jumps</param>
        void HandleHideStateOfAdditionalLinkReps(int zone)
        {
            // Zones -1 and 0 lie outside every link zone, so hidden states are left as they are.
            if (zone == -1 || zone == 0)
                return;

            List<LinkRep> add_links = new List<LinkRep>();
            bool make_hidden = false;

            // For a sibling, links to other parents are hidden in zone 1; otherwise, in zone 2,
            // the link to the top-left parent is hidden, unless that parent is read-only.
            if (factory.Plex.CurrentLayout.ThoughtGraph.Siblings.FirstOrDefault(s => s.Id == factory.dragThoughtMoving) != null)
                {
                make_hidden = zone == 1;
                add_links = GetAdditionalLinkRepsFromActiveThoughtToOtherParents();
                }
            else
                {
                ThoughtRep tl = GetTopLeftMostThoughtInParentZone();
                if (tl != null && !factory.Plex.BrainContext.CanEditEntity(EntityType.Thought, tl.Thought.Id))
                    {
                    return;
                    }
                make_hidden = zone == 2;
                var conflicts = GetConflictingLinkRepFromDraggedThoughtToFirstParent();
                if (conflicts.Count > 1)
                    {
                    // More than one link between the dragged thought and the top-left parent
                    // breaks the assumption that a thought has at most one such link.
                    throw new Exception("Expected 0 or 1 conflicting links.");
                    }

                add_links = conflicts;
                }

            // Every candidate gets the current flag on each move, so leaving the zone shows the
            // links again.
            foreach (var a in add_links)
                {
                a.IsHidden = make_hidden;
                }
        }

        /// <summary>
        /// Get all the non-dragged reps to the currently active thought's parents (besides dragthought)
        /// </summary>
        /// <returns></returns>
        List<LinkRep> GetAdditionalLinkRepsFromActiveThoughtToOtherParents()
        {
            ThoughtGraph tg = factory.Plex.CurrentLayout.ThoughtGraph;
            return factory.Plex.LinkReps.Where(lr => lr.linkId != factory.dragBelleRenRep.linkId &&
                ((
                lr.ThoughtRepA.Thought.Id == factory.dragThoughtMoving &&
                                 tg.Parents.FirstOrDefault(t => t.Id == lr.ThoughtRepB.Thought.Id) != null
               ) ||
                (
                lr.ThoughtRepB.Thought.Id == factory.dragThoughtMoving &&
                                 tg.Parents.FirstOrDefault(t => t.Id == lr.ThoughtRepA.Thought.Id) != null
               ))).ToList();
            }

        /// <summary>
        /// Get all the reps to the top leftmost thought in the parent ST.
        /// </summary>
        /// <returns></returns>
        List<LinkRep> GetConflictingLinkRepFromDraggedThoughtToFirstParent()
        {
            // Previously this was just showing one link - but we shouldn't be trying to hide existing links, it is too confusing
            // now it hides any links that would be on the general path ST -> parent ST

            Guid topLeftParentGuid = default(Guid);

            ThoughtRep tl = GetTopLeftMostThoughtInParentZone();
            if (tl != null)
                {
                topLeftParentGuid = tl.Thought.Id;
                }

            return factory.Plex.LinkReps
              .Where(lr =>
                lr.linkId != factory.dragBelleRenRep.linkId && (
                (// there is a hanging rep between the dragged thought and topleft parent
                 lr.ThoughtRepA.Thought.Id == factory.dragThoughtMoving &&
                                  lr.ThoughtRepB.Thought.Id == topLeftParentGuid
                ) ||
                (
                lr.ThoughtRepB.Thought.Id == factory.dragThoughtMoving &&
                                  lr.ThoughtRepA.Thought.Id == topLeftParentGuid
                ))).ToList();
            }

        /// <summary>
        /// Find all the hidden links and tell the factory to delete them.
        /// </summary>
        void DeleteHiddenLinks()
        {
            // Only links still hidden at release are deleted, which are the links that would
            // conflict with the moved link.
            IEnumerable<LinkRep> hidden_lreps = factory.Plex.LinkReps.Where(lr => lr.IsHidden);
            if (hidden_lreps.Count() > 0)
                {
                factory.Plex.BrainContext.DeleteLinks(hidden_lreps.Select(lr => lr.linkId).ToList());
                }
            }

        #endregion
    }
}
