/*
 * Adapts the host to the stage controller interface, mostly by passing each call to a service from
 * the host's type registry, to the Layout graph, or to the layout collections. Services are looked
 * up by their exact type on every call, so no service reference is cached here. CurrentTarget is
 * the canvas that geometry, page attachment and readiness checks run against. Once it is set it
 * can only be replaced, never cleared. The first time it becomes an AnimatedLayer, deferred work
 * is committed.
 */
using CoreFx.System.Drawing;
using WelreLio.Rendering.Effects;
using WelreLio.TreeLayout;
using IPageHandle = WelreLio.TreeLayout.PageHandles.IPageHandle;
using LayoutResult = WelreLio.ThoughtNode.ConnectionStatus.LayoutTypes.LayoutResult;
using Thought = WelreLio.ThoughtNode.ConnectionStatus.Thought;
using Thought2 = WelreLio.ThoughtNode.ConnectionStatus.Thought2;

namespace WelreLio.Layout.Forces;

public partial class ContextHost : IStageController2.IStageController
{
    /// <summary>
    /// The sample buffer and last sample are cleared on every call. A null command meets both
    /// conditions, so SetActive(true) runs first and SetActive(false) runs last.
    /// </summary>
    public void UpdateActiveState(IStageController2.StageCommand command)
    {
        sampleBuffer = null;
        lastSample = 0f;
        if (command == null || (command.IsExclusive && command.Page is ActivePage))
            SetActive(true);

        if (command == null || (command.IsExclusive && !(command.Page is PassivePage)))
            SetActive(false);
    }

    public void NotifyNodeChanged(IPageHandle page)
    {
        // If the current target is not an AnimatedLayer, the cast passes null to Attach.
        page.Attach(CurrentTarget as AnimatedLayer, FindLayer(((Thought)page.Node).Id));
    }

    /// <summary>
    /// Workspace is initialized before the Session starts, and the Anchor is reset last.
    /// </summary>
    public void InitializeServices()
    {
        GetService<Workspace>().Initialize();
        GetService<Session>().Start();
        GetService<Anchor>().Reset();
    }

    public T GetService<T>() where T : IHostService
    {
        // The key is typeof(T), so a service is found only when it was registered under exactly T.
        return (T)typeRegistry[typeof(T)];
    }

    public void CommitPending()
    {
        // The focused layout is applied only while a target canvas exists. With no target, or no
        // focused layout, nothing happens.
        if (CurrentTarget != null)
        {
            ForceLayout layout = focusedLayout;
            if (layout != null)
                layout.Apply();
        }
    }

    public void ProcessDeletion(Thought2 node)
    {
        ForceLayout layout = null;
        // All layouts are searched. A node that has no layout is ignored.
        if (TryFindLayout(((Thought)node).Id, out layout, LayoutSearch.All))
            layout.ShowPrimary();
    }

    public void AddPendingId(Guid id)
    {
        // Entries queued by id alone carry no canvas.
        pendingEntries.Add(new(id, null));
    }

    public void AddPendingEntry(Guid id, LayerCanvas canvas)
    {
        // Entries that come with a canvas go into activeEntries, not pendingEntries.
        activeEntries.Add(new(id, canvas));
    }

    public bool HasRoot => GetService<IRootState>().IsLoaded;
    public bool IsExpanded => GetService<IRootState>().IsExpanded;
    public bool IsHidden => GetService<VisibilityState>().IsHidden;

    public bool CanHandleKind(int kind)
    {
        return GetService<KindFilter>().Accepts(kind);
    }

    public bool IsCurrentPage(ForceLayout layout)
    {
        return GetService<Workspace>().ActiveLayout == layout;
    }

    /// <summary>
    /// The viewport must have a positive area. A width of 0 gives false even when UiHelper is set.
    /// </summary>
    public bool IsMoving => UiHelper != null && Viewport.Width > 0f && Viewport.Height > 0f;

    public bool IsSelectedId(Guid id) => GetService<Cursor>().Selection != null && GetService<Cursor>().Selection.Id == id;

    public HashSet<Guid> ComputeReachable(Guid originId, ICollection<Guid> currentlyExisting, ICollection<Thought2> nodes, Action<Thought2> reportSelected, Action<Guid, Guid> reportLink)
    {
        return Layout.Graph.CollectReachable(originId, currentlyExisting, nodes, reportSelected, reportLink);
    }

    /// <summary>
    /// The open page, then the home page, then the linked page are checked. The linked page counts
    /// only when its id differs from id and Transport contains it. For example, if id is the linked
    /// page's own id, that check fails.
    /// </summary>
    public bool IsRelatedTo(Guid id)
    {
        IPageHandle openPage = GetService<PageState>().OpenPage;
        if (openPage != null && ((Thought)openPage.Node).Id == id)
            return true;

        if (GetService<Workspace>().HomePage != null && id == ((Thought)GetService<Workspace>().HomePage.Node).Id)
            return true;

        if (GetService<Session>().LinkedPage != null && id != ((Thought)GetService<Session>().LinkedPage.Node).Id && Transport.Contains(GetService<Session>().LinkedPage))
            return true;

        return false;
    }

    public void TrySelect(Guid id)
    {
        // The out argument writes straight into SelectionState.Layout, so that slot is overwritten
        // even when the search fails. Binding happens only on success.
        if (TryFindLayout(id, out GetService<SelectionState>().Layout, LayoutSearch.All))
            GetService<SelectionState>().Layout.Bind(FindLayer(((Thought)GetService<SelectionState>().Layout.Node).Id), false);
    }

    public LayoutResult GetNode(Thought2 node)
    {
        // Tracked nodes are resolved without forcing. Untracked nodes get a fresh
        // LayoutResult(true) instead.
        if (IsTracked(((Thought)node).Id))
            return Layout.Resolve(((Thought)node).Id, true, false);

        return new LayoutResult(true);
    }

    public void ApplyVisibility(bool visible)
    {
        // Nothing happens when no thought is focused. The layout position is truncated to int, so
        // an X of 12.7 becomes 12.
        if (focusedThought == null)
            return;

        ForceLayout layout = null;
        if (TryFindLayout(((Thought)focusedThought).Id, out layout, LayoutSearch.All))
            UiHelper.ShowAt((int)layout.Position.X, (int)layout.Position.Y, layout, visible, null);
    }

    public LayoutResult ResolveNode(Thought2 node, bool force = false)
    {
        // Unlike GetNode, this resolves without first checking that the id is tracked.
        return Layout.Resolve(((Thought)node).Id, true, force);
    }

    /// <summary>
    /// Yields static layouts first, then secondary layer items, then overlay items. The tertiary
    /// layer is not included. Null layers are checked lazily during enumeration.
    /// </summary>
    private IEnumerable<ForceLayout> AllItems()
    {
        foreach (ForceLayout current in staticLayouts)
            yield return current;

        if (secondaryLayer != null)
            foreach (ForceLayout current in secondaryLayer.Items)
                yield return current;

        if (layerOverlay != null)
            foreach (ForceLayout current in layerOverlay.Items)
                yield return current;
    }

    public float Scale => stageInfo.Scale;
    public int Depth => (int)stageInfo.Depth;
    public bool IsVisibleOnMap => stageInfo.IsVisibleOnMap;
    public bool IsEnabledInView => stageInfo.IsEnabledInView;
    public bool IsPinned => stageInfo.IsPinned;
    public bool IsFocused => stageInfo.IsFocused;

    public bool IsInScope(Guid id)
    {
        // The local set is checked first, then the overlay, secondary and tertiary layers. Null
        // layers count as not containing the id.
        if (!ContainsLocal(id))
        {
            if (layerOverlay == null || !layerOverlay.Contains(id))
            {
                if (secondaryLayer == null || !secondaryLayer.Contains(id))
                    return tertiaryLayer != null && tertiaryLayer.Contains(id);
            }
        }

        return true;
    }

    public bool IsReadyFor(Guid id)
    {
        // Returns false unless the target is an AnimatedLayer that contains the id and yields a
        // page. Only then is the page's own readiness reported.
        AnimatedLayer layer = CurrentTarget as AnimatedLayer;
        if (layer == null)
            return false;

        if (!layer.Contains(id))
            return false;

        IPageHandle page;
        if (!layer.TryGetPage(id, out page))
            return false;

        return page.IsReady;
    }

    public List<Thought2> GetItemsInRect(RectangleF area)
    {
        List<Thought2> result = new List<Thought2>();
        foreach (ForceLayout item in AllItems())
        {
            RectangleF bounds = item.Bounds;
            if (item.Canvas == CurrentTarget)
            {
                // Items on the current target are shifted by its offset only for these two layout
                // kinds. For example, bounds at X 10 with an offset X of 5 are tested at X 15.
                if (CurrentTarget is WalkerTreeLayout || CurrentTarget is GraphLayout)
                    bounds = new RectangleF(item.Bounds.X + CurrentTarget.Offset.X, item.Bounds.Y + CurrentTarget.Offset.Y, item.Bounds.Width, item.Bounds.Height);
            }

            if (IStageController2.StageLayout.Geometry(area, bounds, item.Margin))
                result.Add(item.Node);
        }

        return result;
    }

    public LayoutResult FindEnabledNode(Thought2 node)
    {
        // Untracked ids give null. A load that has not completed also gives null, because this
        // does not wait for it.
        if (!IsTracked(((Thought)node).Id))
            return null;

        ThoughtNode.Maybe.AsyncLoad load = Layout.Load(((Thought)node).Id);
        if (((ThoughtNode.Maybe.AsyncLoadHandle<ThoughtNode.Maybe.AsyncLoad>)load).IsCompleted())
            return load.Data;

        return null;
    }

    public ThoughtNode.StageModel CurrentContext()
    {
        return stageModel;
    }

    public bool TryGetSlot(IPageHandle page)
    {
        Dictionary<Guid, int> slots = GetService<Registry>().Slots;
        // On a hit, the registered slot number is copied onto the page.
        if (slots != null && slots.ContainsKey(((Thought)page.Node).Id))
        {
            page.Slot = slots[((Thought)page.Node).Id];
            return true;
        }

        return false;
    }

    public LayerCanvas CurrentTarget
    {
        get => pendingCommand;
        private set
        {
            // Null is accepted only while no target has been set yet. After that, assigning null
            // throws.
            LayerCanvas previous = pendingCommand;
            if (previous == null)
                pendingCommand = value;
            else if (previous != null && value != null)
                pendingCommand = value;
            else
                throw new Exception("CurrentTarget cannot be set to null.");

            // Deferred work is committed only on a change from a non-animated target to an
            // AnimatedLayer.
            if (pendingCommand is AnimatedLayer && !(previous is AnimatedLayer))
                CommitDeferred();
        }
    }

    public void MoveTarget(ColorValue position, float damping = 0.9975f)
    {
        if (CurrentTarget == null)
            return;

        // Without a target or an anchor origin, the move is skipped entirely.
        ColorValue? origin = GetService<Anchor>().Origin;
        if (!origin.HasValue)
            return;

        // The offset is the position plus the anchor origin. For example, position (3,4) with
        // origin (10,20) gives (13,24).
        CurrentTarget.Offset = new ColorValue(position.X + origin.Value.X, position.Y + origin.Value.Y);
        RenderFrame(damping);
        RaiseChanged();
    }

    public void ResetTo(Guid id)
    {
        // The id is forgotten and cached bounds are dropped before the rebuild. The host is marked
        // uninitialized before arranging again from the new root.
        Forget(id);
        layoutBounds = null;
        Layout.Rebuild(id, true, false);
        isInitialized = false;
        Arrange(Layout.Root, null, true, 1f, false);
    }
}
