/*
 * Tracks which thoughts are expanded in the current view and drives the work done on each frame.
 * Expansion state lives in the shared `view` object: `ExpandedThoughts` holds the expanded ids,
 * and `PruneOrder` lists them in expansion order so `PruneOldest` can collapse the earliest.
 * `OnFrame` starts the resume wait, handles pending entries, refills `sceneCache` from the current
 * target and the extra layers, and applies a held focus notice. Three object pools are created in
 * `InitializeTaskManagers`; `QueueAction`, `RefreshMapDocument` and `OnThoughtChanged` post work
 * to the `frameCallback` pool.
 */
namespace WelreLio.Layout.Forces;
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Threading.Tasks;
using WelreLio.ThoughtNode;
using WelreLio.ThoughtNode.Maybe;
using CoreFx.System.Drawing;
using global::Newtonsoft.Json;
using System.Dynamic;
using System.Text.Json.Serialization;
using static WelreLio.Common.ThoughtKind;
using WelreLio.Common;
using WelreLio.IStageController2;
using WelreLio.ThoughtNode.ConnectionStatus;
using CoreFx;
using System.Collections.Concurrent;
using WelreLio.TreeLayout;
using WelreLio.IStageController2.DrawCommand;
using WelreLio.Licensing;
using SkiaSharp;
using WelreLio.Rendering.Effects;

public partial class ContextHost : IStageController {

    /// <summary>
    /// A collapsed view is first switched to expanded, persisted and rebuilt. Then, for tree or
    /// graph layouts, every visible element on the deepest level is collapsed and the layout is
    /// animated.
    /// </summary>
    public void ExpandView(    ) {

        if (view.ViewMode == ViewMode.Collapsed) {
            view.ViewMode = ViewMode.Expanded;
            PersistState(false);
            RebuildScene();
        }
        
        if (CurrentTarget is WalkerTreeLayout || 
            CurrentTarget is GraphLayout) {
            
            // For example, LevelCount 3 gives lastLevel 2, so elements at level 2 or deeper are
            // removed from the expanded set.
            int lastLevel = CurrentTarget.LevelCount - 1;
            foreach (ForceLayout element in visibleElements) {
                if (element.Level >= lastLevel) {
                    CollapseThought(((Thought)element.Node).Id);
                }
            }
            AnimateLayout(true, 1f);
        }
        
    }

    /// <summary>
    /// Mirrors the two branches of `ExpandView`: true for a collapsed view, or for a tree or graph
    /// target with more than one level.
    /// </summary>
    public bool CanExpandView(    ) {
        if (view.ViewMode == ViewMode.Collapsed) {
            return true;
        }

        return ((CurrentTarget is WalkerTreeLayout || 
            CurrentTarget is GraphLayout) &&
            CurrentTarget.LevelCount > 1);
    }

    /// <summary>
    /// When `PruneOrder` is empty, nothing is collapsed and the default-constructed Guid is
    /// returned.
    /// </summary>
    public Guid PruneOldest( ) {
        var thoughtId = new Guid();
        
        if (view.PruneOrder.Count > 0) {
            // `First` is the earliest expanded id, since `ExpandThought` appends with `AddLast`.
            thoughtId = view.PruneOrder.First.Value;
            view.PruneOrder.RemoveFirst();
            CollapseThought(thoughtId);
        }
        
        return thoughtId;
    }
    
    /// <summary>
    /// Clears the id from both collections so they stay in step. `LinkedList.Remove` returns false
    /// for an absent value, so collapsing an id that is not expanded changes nothing.
    /// </summary>
    void CollapseThought(Guid thoughtId) {
        if (view.ExpandedThoughts.Contains(thoughtId)) {
            view.ExpandedThoughts.Remove(thoughtId);
        }
                    
        view.PruneOrder.Remove(thoughtId);
    }

    /// <summary>
    /// Removing before `AddLast` moves a re-expanded id to the end of `PruneOrder`. It is then
    /// never listed twice and counts as the newest, while the `HashSet.Add` ignores duplicates.
    /// </summary>
    public void ExpandThought(Guid thoughtId) {
        view.ExpandedThoughts.Add(thoughtId);
        view.PruneOrder.Remove(thoughtId);
        view.PruneOrder.AddLast(thoughtId);
    }
    
    public bool IsExpanded(Guid thoughtId) {
        return view.ExpandedThoughts.Contains(thoughtId);
    }
    
    bool IsCollapsed(Guid thoughtId) {
        return !view.ExpandedThoughts.Contains(thoughtId);
    }

    /// <summary>
    /// Only collapsed thoughts can expand. If the pending command holds an element for this id,
    /// that element must also be interactive.
    /// </summary>
    public bool CanExpand(Guid thoughtId) {
        if (!IsCollapsed(thoughtId)) {
            return false;
        }
        ForceLayout? element;
        return pendingCommand == null || 
                !pendingCommand.TryGetElement(thoughtId, out element) ||
                element.IsInteractive;
    }
    
    /// <summary>
    /// A thought that is not expanded reports true. An expanded one is gated by the pending
    /// command's element through `CanHighlight`.
    /// </summary>
    public bool CanCollapse(Guid thoughtId) {
        if (!IsExpanded(thoughtId)) {
            return true;
        }
        ForceLayout? element;
        return pendingCommand == null || 
                !pendingCommand.TryGetElement(thoughtId, out element) ||
                element.CanHighlight;
    }
    
    void ToggleExpanded(Guid thoughtId) {
        if (IsExpanded(thoughtId)) {
             CollapseThought(thoughtId);
        }
        else {
            ExpandThought(thoughtId);
        }
    }
    
    /// <summary>
    /// A group-element target yields `Invalid` for any id. Otherwise a collapsed thought maps to
    /// `Before` and an expanded one to `Inside`.
    /// </summary>
    public ForceLayout.GaugeState GetGaugeState(Guid thoughtId) {
        if (CurrentTarget is ThoughtGroupElement) {
            return ForceLayout.GaugeState.Invalid;
        }
        if (IsCollapsed(thoughtId)) {
            return ForceLayout.GaugeState.Before;
        }
        return ForceLayout.GaugeState.Inside;
    }

    /// <summary>
    /// The id of the current target's root content, or a default Guid when there is no target.
    /// </summary>
    public Guid CenterThoughtId {
        get {
            if (CurrentTarget != null) {
                return ((Thought)CurrentTarget.Root.Content).Id;                
            }
            return new ();
        }
    }

    /// <summary>
    /// Lazy iterator over the keys of a `ConcurrentDictionary`. A null map yields nothing.
    /// </summary>
    public IEnumerable<Guid> GetDraggedIds() {
        if (view.DraggedNodes == null) {
            yield break; 
        }
        foreach (var id in view.DraggedNodes.Keys) {
            yield return id;
        }
    }

    public CoreFx.System.Drawing.ColorValue? GetDraggedPosition(Guid thoughtId) {
        if (view.DraggedNodes == null) {
            return null;
        }
        if (view.DraggedNodes.ContainsKey(thoughtId)) {
            return view.DraggedNodes[thoughtId];
        }
        return null;
    }

    /// <summary>
    /// The map is created on first use, and the indexer overwrites any earlier position for the id.
    /// </summary>
    public void SetDraggedPosition(Guid thoughtId, CoreFx.System.Drawing.ColorValue position) {
        if (view.DraggedNodes == null) {
            view.DraggedNodes = new ConcurrentDictionary<Guid, ColorValue>();
        }

        view.DraggedNodes[thoughtId] = position;
    }

    public void ClearDraggedPosition(Guid thoughtId) {
        if (view.DraggedNodes == null) {
            view.DraggedNodes = new ConcurrentDictionary<Guid, ColorValue>();
        }
        view.DraggedNodes.Remove(thoughtId);
    }

    /// <summary>
    /// Ids added here are skipped by the scene-cache handler until its second callback clears
    /// `lookupIds`.
    /// </summary>
    public void AddLookupIds(IEnumerable<Guid> thoughtIds) {
        foreach (var thoughtId in thoughtIds) {
            lookupIds.Add(thoughtId);
        }
    }

    void InitializeTaskManagers() {
        // The per-element handler starts a load for the element's thought and uses the result only
        // if the load has already completed. The revision is always copied, while the content is
        // applied only to elements that are not pinned.
        sceneCache = new ObjectPool<ForceLayout>(4,  element => 
        {
            // `&&` binds tighter than `||`. Skipped elements are therefore those whose id is in
            // `lookupIds`, or restricted nodes when the layout hides restricted ones.
            if (lookupIds.Contains(((Thought)element.Node).Id) ||  
                element.Node.ACType == ThoughtKind.GetAcType(AccessType.Restricted) && 
                Layout.HidesRestricted) {
                return;
            }

            AsyncLoad handle = Layout.BeginLoad(((Thought)element.Node).Id);
            if (handle.IsCompleted()) {
                var result = handle.Data;
                element.Revision = result.Revision;
                if (!element.IsPinned) {
                    element.ApplyResult(result);
                }
                if (CurrentTarget != null) {
                    ApplyLayoutResult(result);
                }
                TryResume();
            }

            return;
        }, () =>
        {
            // The second callback re-initializes a group-element target with more than one level,
            // or otherwise just raises a change. In both cases it then empties `lookupIds`.
            if (CurrentTarget is ThoughtGroupElement && CurrentTarget.LevelCount > 1) {
                EnsureInitialized();
            }
            else {
                RaiseChanged();
            }
            lookupIds.Clear();
            return;
        });

        frameCallback = new ObjectPool<Action> (1, callback => {
            callback();
            return;
        });

        // Physics layouts are stepped by this pool; a null entry is ignored.
        physicsLayouts = new ObjectPool<IPhysicsLayout>(1, (layout) => {
            if (layout != null) {
                layout.Step();
            }
            return;
        });
    }

    /// <summary>
    /// The null-conditional means actions are dropped until `InitializeTaskManagers` has created
    /// the pool.
    /// </summary>
    public void QueueAction(Action action) {
        frameCallback?.Add(action);
    }
    
    public void RefreshMapDocument(bool importDocument = true) {
        // Runs later, on the callback pool. Non-empty document text becomes a render request at a
        // fixed 3840×2160 frame size, plus the style palette and an optional import; empty text
        // sets `RenderRequest.Empty`. A change is raised in both cases.
        frameCallback?.Add(() => {

            string? initialText = Layout.GetDocumentText(true);
            if (!string.IsNullOrEmpty(initialText)) {
                renderContext.Request = new RenderRequest
                {
                    Pages = DocumentParser.Parse(initialText),
                    Size = new FrameSize(3840f, 2160f),
                    SourceKind = MapDocumentSource.Text,
                    RootThoughtId = ActiveThoughtId,
                };
                Source.Palette = Layout.Style.Palette;

                if (importDocument) {
                    renderContext.Document.Importer.Import(initialText);
                }
            }
            else {
                renderContext.Request = RenderRequest.Empty;
            }
            RaiseChanged();
        });
    }


    /// <summary>
    /// Only reached with a non-null target from the scene-cache handler. Resuming happens only when
    /// `TryApply` accepts the result.
    /// </summary>
    void ApplyLayoutResult(LayoutTypes.LayoutResult result) {

        if (!CurrentTarget.SupportsResults) {
            return;
        }

        if (CurrentTarget.TryApply(result)) {
            TryResume();
        }
    }
    
    public void ClearSceneCache() {
        sceneCache.Clear();
    }

    void ProcessPendingEntries() {
        ProcessEntries(pendingEntries, ( element) => {
            element.ShowSecondary();
            return;
        });
    }

    void ProcessActiveEntries(Action onCompleted) {
        ProcessEntries(activeEntries, ( element) => {
            // The current target's offset is passed unless there is no target or the element is a
            // page handle, in which case the offset is (0, 0).
            this.GetService<HighlightEffect>().Play(element.Bounds, CurrentTarget != null && element is not WelreLio.TreeLayout.Paging.IPageHandle ? CurrentTarget.Offset : new(0, 0), onCompleted);
        });
    }

    /// <summary>
    /// Each entry pairs a thought id with a layer, and a null layer falls back to `CurrentTarget`.
    /// Ids not found in their layer are skipped.
    /// </summary>
    void ProcessEntries(HashSet<Tuple<Guid, LayerCanvas>> entries, Action<ForceLayout> handler) {
        foreach (var item in entries) {
            ForceLayout? itemValue = null;
            var layer = item.Item2;
            if (layer == null) {
                layer = CurrentTarget;
            }

        if (layer.TryGetElement(item.Item1, out itemValue)) {
                handler(itemValue);
            }
        }
        // The test uses `pendingEntries` whichever set was passed, and it runs before the clear.
        // Clearing afterwards ensures each entry is handled once.
        if (pendingEntries.Count > 0) {
            Reset();
        }
        entries.Clear();
    }

    /// <summary>
    /// `OnFrame` applies a stored notice only when its action is `Focused`. Any other notice stays
    /// stored until it is replaced.
    /// </summary>
    public void SetSceneState(ChangeNotice notice) {
        sceneState = notice;
    }
    
    public void OnFrame() {
        // Not awaited: `OnFrame` continues at once, and any resume happens after the delay.
        WaitAndResumeAsync();
        ProcessPendingEntries();
        // The clear sits inside this branch. While commands are queued, the extra layers are added
        // on top of whatever the cache already holds.
        if (commandQueue.Count == 0 && CurrentTarget != null) {
            sceneCache.Clear();
            foreach (var element in CurrentTarget.Elements) {
                sceneCache.Add(element);
            }
        }
        if (tertiaryLayer != null) {
            foreach (var element in tertiaryLayer.Elements) {
                sceneCache.Add(element);
            }
        }
        if (secondaryLayer != null) {
            foreach (var element in secondaryLayer.Elements) {
                sceneCache.Add(element);
            }
        }
        if (layerOverlay != null) {
            foreach (var element in layerOverlay.Elements) {
                sceneCache.Add(element);
            }
        }
        if (sceneState != null && 
            sceneState.Action == Account.ChangeAction.Focused) {
            ApplySceneState(sceneState);
            sceneState = null;
        }
        UiHelper?.Tick();
    }

    /// <summary>
    /// Nothing happens unless an overlay exists for the notice's target. The notice is applied both
    /// before and after `RebuildScene`, so the rebuilt scene also receives it.
    /// </summary>
    public void ApplySceneState(ChangeNotice notice) {
        OverlayAnimator? overlay;
        TryGetOverlay(notice.TargetId, out overlay);
        if (overlay != null) {
            this.GetService<Cursor>().Overlay = overlay;
            ApplyNotice(notice);
            RebuildScene();
            ApplyNotice(notice);
        }
    }

    async Task WaitAndResumeAsync() {
        if (isSuspended) {
            await Task.Delay(Timing.ResumeDelay);
            // Rechecking after the delay skips the resume if suspension ended in the meantime.
            if (!isSuspended) {
                return;
            }
            canvasContext.Resume();
        }
    }

    /// <summary>
    /// Layouts other than the current target are ignored. Clearing first keeps at most one layout
    /// queued by this method.
    /// </summary>
    public void SchedulePhysics(IPhysicsLayout layout) {
        if (CurrentTarget != layout) {
            return;
        }
        physicsLayouts.Clear();
        physicsLayouts.Add(layout);
    }

    public void CancelPhysics() {
        physicsLayouts.Clear();
    }

    public void OnThoughtChanged(Thought2 thought) {
        // Deferred to the callback pool, so the reset runs when that pool processes it rather than
        // during this call.
        frameCallback?.Add(() => {
            ResetTo(((Thought)thought).Id);
            return;
        });
    }
}
