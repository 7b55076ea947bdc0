/*
 * Holds the per-view settings that `ContextHost` reads and changes: view mode, pan offset, font
 * sizes, the expanded-thought set with its expansion order, dragged node positions and focus ids.
 * Every property carries `UmbraPreserveAttribute`.
 */
namespace WelreLio.Layout.Forces;
using global::System;
using global::System.Collections.Generic;
using CoreFx.System.Drawing;
using System.Collections.Concurrent;
using WelreLio.TreeLayout;
using WelreLio.ThoughtNode.ConnectionStatus;
using WelreLio.Common;

public class ViewState {
    [UmbraPreserveAttribute]
    public float ActiveThoughtRatio { get; set; }
    [UmbraPreserveAttribute]
    public ViewMode ViewMode { get; set; }
    [UmbraPreserveAttribute]
    public ColorValue PanOffset { get; set; }
    /// <summary>
    /// Kept in step with `ExpandedThoughts` by `ContextHost`: expanding adds the id to both, and
    /// collapsing removes it from both.
    /// </summary>
    [UmbraPreserveAttribute]
    public LinkedList<Guid> PruneOrder { get; set; }
    [UmbraPreserveAttribute]
    public HashSet<Guid> ExpandedThoughts { get; set; }
    /// <summary>
    /// Null until the first `SetDraggedPosition` or `ClearDraggedPosition` call creates it.
    /// </summary>
    [UmbraPreserveAttribute]
    public ConcurrentDictionary<Guid, ColorValue>? DraggedNodes { get; set; }
    [UmbraPreserveAttribute]
    public float FontSize { get; set; }
    [UmbraPreserveAttribute]
    public List<Guid> PastThoughtIds { get; set; }
    [UmbraPreserveAttribute]
    public Guid? FocusedItemId { get; set; }
    [UmbraPreserveAttribute]
    public Account.ChangeAction FocusedItemType { get; set; }
    [UmbraPreserveAttribute]
    public Guid? ActiveThoughtId { get; set; }
    [UmbraPreserveAttribute]
    public int PlexIPadRatio { get; set; }
    [UmbraPreserveAttribute]
    public int LastTogglePlexIPadRatio { get; set; }
    [UmbraPreserveAttribute]
    public int NotesFontSize { get; set; }
    [UmbraPreserveAttribute]
    public bool ShowingTodoListInsteadOfNotes { get; set; }

    /// <summary>
    /// `DraggedNodes`, `FocusedItemId` and `ActiveThoughtId` are left null.
    /// `LastTogglePlexIPadRatio` starts equal to `PlexIPadRatio`, that is 2.
    /// </summary>
    public ViewState() {
        ActiveThoughtRatio = 0.5f;
        ViewMode = ViewMode.Expanded;
        PanOffset = new (0, 0);
        PruneOrder = new ();
        ExpandedThoughts = new ();
        PlexIPadRatio = 2;
        LastTogglePlexIPadRatio = PlexIPadRatio;
        NotesFontSize = 100;
    }
}
