/*
 * Holds per-user view settings for the plex view as plain settable properties with defaults, such
 * as an active-thought ratio of 0.5, a zero pan offset and empty prune and expansion collections.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.Client.Plex.Interaction;
using WelreLio.Core.Model;
using static WelreLio.Core.Model.Attachment; // its nested types
using System.ComponentModel.DataAnnotations.Schema;


namespace WelreLio.Client.Plex {
    public class PlexPersistentUserState {
        public float ActiveThoughtRatio { get; set; } = 0.5f;
        public ViewModeType ViewMode { get; set; } = ViewModeType.Normal;
        public PointF PanOffset { get; set; } = new PointF(0, 0);
        public LinkedList<Guid> PruneOrder { get; set; } = new LinkedList<Guid>();
        public HashSet<Guid> ExpandedThoughts { get; set; } = new HashSet<Guid>();
        /// <summary>
        /// Unlike the collections above, DraggedNodes and PastThoughtIds have no initializer and
        /// start null, so readers need a null check before use.
        /// </summary>
        public ConcurrentDictionary<Guid, PointF> DraggedNodes { get; set; }
        public float FontSize { get; set; }
        public List<Guid> PastThoughtIds { get; set; }
        /// <summary>
        /// FocusedItemId starts null while FocusedItemType starts at its enum's zero value.
        /// </summary>
        public Guid? FocusedItemId { get; set; }
        public EntityType FocusedItemType { get; set; }
        public Guid? ActiveThoughtId { get; set; }
        public int PlexIPadRatio { get; set; } = 2;
        public int LastTogglePlexIPadRatio { get; set; } = 2;
        public int NotesFontSize { get; set; } = 100;
        public bool ShowingTodoListInsteadOfNotes { get; set; }
    }
}
