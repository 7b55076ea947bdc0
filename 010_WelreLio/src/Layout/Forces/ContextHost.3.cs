/*
 * Applies stage commands to the layout host and keeps its hover, selection, overlay and render
 * state in step with them. ExecuteCommand is the entry point. It throttles zoom, wraps
 * non-replayed work in a Transport batch, and queues Select commands while CanDispatch holds.
 * Queued commands are replayed one at a time through DispatchQueuedCommands with isReplay set. The
 * ApplyState overloads, NotifyDeviceStateChanged and ReleaseOverlay clear hover, active thought,
 * selection and overlay state, reading it from services fetched with GetService and from
 * Transport.
 */
using System;
using System.Collections.Concurrent;
using WelreLio.IStageController2;
using WelreLio.Rendering.Effects;
using WelreLio.TreeLayout;

namespace WelreLio.Layout.Forces
{
    public partial class ContextHost : IStageController
    {
        public StageTransport Transport { get; private set; }

        /// <summary>
        /// Zoom commands arriving within 0.15 s of the last accepted one are dropped. That return
        /// happens before BeginBatch, so it needs no EndBatch.
        /// </summary>
        public void ExecuteCommand(StageCommand command, bool isReplay = false)
        {
            if (command.Kind == CommandKind.Zoom)
            {
                if ((DateTime.UtcNow - lastPollTime).TotalSeconds < 0.15)
                {
                    return;
                }
                lastPollTime = DateTime.UtcNow;
            }
            // Every command except Load and ResetColor ends preview mode.
            if (command.Kind != CommandKind.Load && command.Kind != CommandKind.ResetColor && IsPreviewing)
            {
                IsPreviewing = false;
            }
            // An expired highlight timeout is cleared on the next command of any kind, followed by
            // a single redraw and a change notification.
            if (GetService<HighlightEffect>().TimeOutTime.HasValue && DateTime.UtcNow > GetService<HighlightEffect>().TimeOutTime.Value)
            {
                GetService<HighlightEffect>().TimeOutTime = null;
                RenderFrame(1f);
                RaiseChanged();
            }
            // Replayed commands come from DispatchQueuedCommands inside an outer call, so they run
            // within that call's batch rather than opening their own.
            if (!isReplay)
            {
                Transport.BeginBatch();
            }
            if (pendingActions == null)
            {
                pendingActions = new ConcurrentQueue<StageCommand>();
            }
            // Queuing applies only when neither an AnimatedLayer target nor a SpriteAnimator
            // source is involved. It also skips Select commands whose source is a TransientEffect.
            if (!(CurrentTarget is AnimatedLayer) && !(command.Source is SpriteAnimator))
            {
                if (!(command.Source is TransientEffect) || command.Kind != CommandKind.Select)
                {
                    // A Select arriving while CanDispatch holds is parked and flagged. This early
                    // return must close the batch itself, because the closing EndBatch further
                    // down is skipped.
                    if (CanDispatch && command.Kind == CommandKind.Select)
                    {
                        pendingActions.Enqueue(command);
                        command.IsQueued = true;
                        if (!isReplay)
                        {
                            Transport.EndBatch();
                        }
                        return;
                    }
                    // Once dispatch is no longer possible, a non-replayed command first replays at
                    // most one queued command, then continues with its own handling.
                    if (!CanDispatch && !isReplay)
                    {
                        DispatchQueuedCommands();
                    }
                }
            }
            switch (command.Kind)
            {
                case CommandKind.Zoom:
                    {
                        // The payload value is mapped linearly: 0 gives zoom 1, 0.5 gives 2.5, and
                        // 1 gives 4.
                        float zoom = command.Payload.Value * 3f + 1f;
                        SetZoom(zoom);
                        break;
                    }
                // Load wipes all four pending notices and releases hover and the active thought.
                // Passing Guid.Empty as the id to keep means nothing is kept unless it has that
                // id.
                case CommandKind.Load:
                    sampleBuffer = null;
                    if (!(command.Source is StreamSource))
                    {
                        GetService<ContentStream>().LastContentTimeStamp = DateTime.UtcNow;
                    }
                    GetService<Workspace>().PendingNotice = null;
                    GetService<Cursor>().PendingNotice = null;
                    GetService<Session>().PendingNotice = null;
                    GetService<ContentStream>().PendingNotice = null;
                    ApplyState(default(Guid));
                    // Content that is playing is stopped unless the load targets a StreamSource.
                    if (GetService<ContentStream>().ActiveContent != null && !(command.Target is StreamSource))
                    {
                        GetService<ContentStream>().StopContent();
                    }
                    GetService<Session>().Reset();
                    break;
                case CommandKind.Deselect:
                    // Only a deselect with no target clears state; a targeted deselect changes
                    // nothing here.
                    if (command.Target == null)
                    {
                        ApplyState(default(Guid));
                    }
                    break;
                case CommandKind.Select:
                    UpdateActiveState(command);
                    break;
            }
            // This reduces to a Select whose target is not a ContentMarker.
            if (!(command.Target is ContentMarker && command.Kind == CommandKind.Select) && command.Kind == CommandKind.Select)
            {
                ResetState();
            }
            // The source participant is notified before the target participant.
            if (command.Source is CommandParticipant)
            {
                (command.Source as CommandParticipant).HandleAsSource(command);
            }
            if (command.Target is CommandParticipant)
            {
                (command.Target as CommandParticipant).HandleAsTarget(command);
            }
            // A payload outside the render bounds drops the render and source and invalidates
            // once. Setting both flags keeps the timed branch below from invalidating again.
            if (!renderContext.Bounds.Contains(command.Payload))
            {
                SetSource(null);
                Render = null;
                UiHelper.Invalidate();
                isAnimating = true;
                isPaused = true;
            }
            else
            {
                // Notices are taken in priority order: Workspace, then Cursor, Session and
                // ContentStream. Guid.Empty stands in for a missing notice or render when the ids
                // are compared.
                ChangeNotice notice = GetService<Workspace>().PendingNotice ?? GetService<Cursor>().PendingNotice ?? GetService<Session>().PendingNotice ?? GetService<ContentStream>().PendingNotice;
                // A new notice id restarts the 0.15 s settle timer and re-arms both one-shot
                // flags.
                if ((notice != null ? notice.Id : Guid.Empty) != ((Render != null) ? Render.Id : Guid.Empty))
                {
                    lastUpdateUtc = DateTime.UtcNow;
                    isAnimating = false;
                    isPaused = false;
                    Render = notice;
                }
                else if (DateTime.UtcNow.Subtract(lastUpdateUtc).TotalSeconds >= 0.15000000596046448)
                {
                    // After the notice has stayed the same for 0.15 s, the source is set once.
                    // Invalidation happens once as well, and only when dispatch is not possible.
                    if (!isPaused)
                    {
                        SetSource(Render);
                        isPaused = true;
                    }
                    if (!isAnimating && !CanDispatch)
                    {
                        UiHelper.Invalidate();
                        isAnimating = true;
                    }
                }
            }
            if (command.IsUserInitiated && command.Kind == CommandKind.Deselect && command.Target == null)
            {
                GetService<Workspace>().RecordDeselect(command);
            }
            // A Load raises a change only when orderedIds holds at least one entry.
            if (command.Kind == CommandKind.Load && orderedIds.Count > 0)
            {
                RaiseChanged();
            }
            // An AnimatedLayer target is advanced once per executed command, queued or replayed
            // commands included.
            if (CurrentTarget is AnimatedLayer)
            {
                (CurrentTarget as AnimatedLayer).Advance();
            }
            if (command.Kind == CommandKind.ResetColor)
            {
                GetService<HighlightEffect>().HighlightColor = null;
                Transport.ClearHighlight();
            }
            if (!isReplay)
            {
                Transport.EndBatch();
            }
        }

        /// <summary>
        /// Items are dequeued until one is found that is not a Load and has no TransientEffect
        /// target. That one is replayed and the method returns. Skipped items are discarded, not
        /// re-queued.
        /// </summary>
        private void DispatchQueuedCommands()
        {
            StageCommand item = null;
            while (pendingActions.Count > 0)
            {
                if (pendingActions.TryDequeue(out item) && item.Kind != CommandKind.Load && !(item.Target is TransientEffect))
                {
                    ExecuteCommand(item, true);
                    return;
                }
            }
        }

        /// <summary>
        /// The node's state is first set on its default-scope layout if one exists. The tertiary,
        /// overlay and secondary canvases are then tried in turn.
        /// </summary>
        public void NotifyDeviceStateChanged(Guid nodeId, ForceLayout.NodeState state)
        {
            ForceLayout layout = null;
            if (TryFindLayout(nodeId, out layout, LayoutScope.Default))
            {
                Transport.SetLayoutState(layout, state);
            }
            NotifyClients(tertiaryLayer, nodeId, state, layout);
            NotifyClients(layerOverlay, nodeId, state, layout);
            NotifyClients(secondaryLayer, nodeId, state, layout);
        }

        /// <summary>
        /// Nothing happens when the canvas is null or holds no layout for the node.
        /// </summary>
        public void NotifyClients(LayerCanvas canvas, Guid nodeId, ForceLayout.NodeState state, ForceLayout fallback)
        {
            ForceLayout layout = null;
            if (canvas != null && canvas.TryGetLayout(nodeId, out layout))
            {
                Transport.SetLayoutState(layout, state);
            }
        }

        /// <summary>
        /// Clears hover, the active thought, pending selection and pending hover without exception,
        /// raising a change after each one that was present.
        /// </summary>
        public void ApplyState()
        {
            if (GetService<Cursor>().HoveredId.HasValue)
            {
                ReleaseOverlay(GetService<Cursor>().HoveredId.Value, OverlayAnimator.Mode.Hidden);
                RaiseChanged();
                GetService<Cursor>().HoveredId = null;
            }
            if (GetService<Workspace>().ActiveThought != null)
            {
                NotifyDeviceStateChanged(((WelreLio.ThoughtNode.ConnectionStatus.Thought)GetService<Workspace>().ActiveThought).Id, ForceLayout.NodeState.Released);
                RaiseChanged();
                GetService<Workspace>().ActiveThought = null;
            }
            if (Transport.HasPendingSelection)
            {
                Transport.ClearSelection();
                RaiseChanged();
            }
            if (Transport.HasPendingHover)
            {
                Transport.ClearHover();
                RaiseChanged();
            }
        }

        /// <summary>
        /// Works like the parameterless overload, except that a hovered or active item whose id
        /// equals keepId is kept. Releasing hover or the thought raises no change here; only
        /// clearing a selection or hover does.
        /// </summary>
        public void ApplyState(Guid keepId)
        {
            if (GetService<Cursor>().HoveredId.HasValue && keepId != GetService<Cursor>().HoveredId.Value)
            {
                ReleaseOverlay(GetService<Cursor>().HoveredId.Value, OverlayAnimator.Mode.Hidden);
                GetService<Cursor>().HoveredId = null;
            }
            if (GetService<Workspace>().ActiveThought != null && keepId != ((WelreLio.ThoughtNode.ConnectionStatus.Thought)GetService<Workspace>().ActiveThought).Id)
            {
                GetService<SelectionTracker>().Reset();
                NotifyDeviceStateChanged(((WelreLio.ThoughtNode.ConnectionStatus.Thought)GetService<Workspace>().ActiveThought).Id, ForceLayout.NodeState.Released);
                // A ThoughtNotFoundException from Collapse is ignored, so the active thought is
                // still cleared.
                try
                {
                    GetService<Workspace>().Collapse(GetService<Workspace>().ActiveThought, OverlayAnimator.Mode.Hidden, false, WelreLio.ThoughtNode.ConnectionStatus.CollapseMode.Default);
                }
                catch (WelreLio.ThoughtNode.ThoughtNotFoundException)
                {
                }
                GetService<Workspace>().ActiveThought = null;
            }
            if (Transport.HasPendingSelection)
            {
                Transport.ClearSelection();
                RaiseChanged();
            }
            if (Transport.HasPendingHover)
            {
                Transport.ClearHover();
                RaiseChanged();
            }
        }

        public void ReleaseOverlay(Guid overlayId, OverlayAnimator.Mode mode)
        {
            OverlayAnimator animator = null;
            if (TryFindAnimator(overlayId, out animator))
            {
                Transport.ApplyMode(animator, mode);
                // Mode None restores the animator to Normal; every other mode marks it Active.
                Transport.SetAnimatorState(animator, mode == OverlayAnimator.Mode.None ? ForceLayout.NodeState.Normal : ForceLayout.NodeState.Active);
            }
        }

        /// <summary>
        /// Does nothing when no animator is active. With notify set, a Deleted notice for the
        /// session is published before the animator is hidden and released.
        /// </summary>
        public void SetActive(bool notify)
        {
            if (GetService<Cursor>().ActiveAnimator == null)
            {
                return;
            }
            if (notify)
            {
                Publish(new ChangeNotice(sessionId, WelreLio.ThoughtNode.ConnectionStatus.Account.ChangeAction.Deleted, LayoutScope.Default));
            }
            Transport.ApplyMode(GetService<Cursor>().ActiveAnimator, OverlayAnimator.Mode.Hidden);
            GetService<Cursor>().ActiveAnimator = null;
            UiHelper.Invalidate();
        }
    }
}
