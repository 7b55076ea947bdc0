/*
 * Holds the persisted view settings of a map view: layout ratios and mode, pan offset, font sizes,
 * focus and active IDs, and several collections of thought IDs, each exposed as a plain
 * auto-property marked with UmbraPreserveAttribute. The constructor seeds only part of these and
 * leaves the rest at their type defaults, so some collections start null.
 */
namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____ {
    public class MapViewState {
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public float ActiveThoughtRatio {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public __xx_x_xxx_x__xxx__xxxxx ViewMode {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public CoreFx.System.Drawing.PointF PanOffset {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public System.Collections.Generic.LinkedList<System.Guid> PruneOrder {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public System.Collections.Generic.HashSet<System.Guid> ExpandedThoughts {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public System.Collections.Concurrent.ConcurrentDictionary<System.Guid, CoreFx.System.Drawing.PointF> DraggedNodes {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public float FontSize {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public System.Collections.Generic.List<System.Guid> PastThoughtIds {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public System.Nullable<System.Guid> FocusedItemId {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ FocusedItemType {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public System.Nullable<System.Guid> ActiveThoughtId {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public int PlexIPadRatio {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public int LastTogglePlexIPadRatio {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public int NotesFontSize {
            get;
            set;
        }
        
        [WelreLio._x_x_xxx__xx__x_xxx_x___.UmbraPreserveAttribute]
        public bool ShowingTodoListInsteadOfNotes {
            get;
            set;
        }
        
        /// <summary>
        /// Assigning PruneOrder and ExpandedThoughts here means callers can add to them at once,
        /// while DraggedNodes and PastThoughtIds still need null checks.
        /// </summary>
        public MapViewState() {
            ActiveThoughtRatio = 0.5f;
            ViewMode = __xx_x_xxx_x__xxx__xxxxx.___xx_x_xx_xxxxxxxxxxxx_;
            PanOffset = new CoreFx.System.Drawing.PointF(0, 0);
            PruneOrder = new System.Collections.Generic.LinkedList<System.Guid>();
            ExpandedThoughts = new System.Collections.Generic.HashSet<System.Guid>();
            PlexIPadRatio = 2;
            LastTogglePlexIPadRatio = 2;
            NotesFontSize = 100;
        }
    }
}
