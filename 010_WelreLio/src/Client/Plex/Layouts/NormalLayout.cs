/*
 * Lays out a thought graph in five zones around an active thought and maps arrow keys to moves
 * between the laid-out thoughts. The zones are: the active thought (0), children in a band below
 * it (1), siblings on the right (2), parents in a band above it (3) and jumps on the left (4).
 * LayoutThoughts sizes the zone rectangles and calls LayoutZone for each zone. LayoutZone hands
 * off to LayoutColumns, which either stacks one column or picks a column count and recurses once
 * per column. Each generation-0 thought is recorded in two inverse key-nav maps and its ThoughtRep
 * is cached. When Generations > 1, every generation-0 thought also gets a smaller sub-layout of
 * its own children, parents and jumps through SubLayout, and their links are gathered for
 * LayoutLinks, which builds LinkReps only between cached reps. The KeyUp/KeyDown/KeyLeft/KeyRight
 * handlers read the maps filled by the last layout and build kbNavMap lazily on first use.
 */
using System;
using System.Collections.Generic;

using CoreFx.System.Drawing;

using WelreLio.Core;
using WelreLio.Core.Extensions;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Graphics.Animations;
using WelreLio.Graphics.Animators;
using WelreLio.Graphics.SkiaSharp;
using WelreLio.Graphics;
using WelreLio.Graphics.Rendering;

namespace WelreLio.Client.Plex.Layouts {
    public class NormalLayout : ScrollLayout {
        #region Keyboard Navigation

        #region   Indexes into keyboard nav array for returning from non-active thoughts
        /// <summary>
        /// Holds, per direction index KB_UP..KB_RT, the id of the thought that leaving the active
        /// thought should land on; it stays null until a key handler first calls
        /// ComputeKeyNavigation.
        /// </summary>
        private Guid[] kbNavMap;
        private const int KB_UP = 0;
        private const int KB_DN = 1;
        private const int KB_LT = 2;
        private const int KB_RT = 3;
        #endregion

        #region   Map from knt to thought id
        /// <summary>
        /// Inverse maps filled together in LayoutColumns for generation-0 thoughts only and cleared
        /// at the start of every LayoutThoughts; a tuple missing from kntToThoughtId counts as not
        /// being on a thought.
        /// </summary>
        private Dictionary<KeyNavTuple, Guid> kntToThoughtId;
        private Dictionary<Guid, KeyNavTuple> thoughtIdToKnt;
        #endregion

        /// <summary>
        /// Links of the per-thought sub-graphs built when Generations &gt; 1; it is created on
        /// first use in LayoutColumns and merged with the main graph's links in LayoutLinks.
        /// </summary>
        private List<Link> smallLinks;

        /// <summary>
        /// Values for the scrollHorizontal argument of LayoutZone and LayoutColumns.
        /// </summary>
        private const bool SCROLL_VERTICAL = false;
        private const bool SCROLL_HORIZONTAL = true;

        /// <summary>
        /// Steps one cell by (dx, dy) inside the current section and returns the new tuple if it
        /// maps to a thought. A rightward step that misses first tries TryFixKeyNav, so moving
        /// right off the end of a short last row can land on a thought in a row above. Otherwise it
        /// may trigger a scroll of the section and returns old unchanged, so the caller sees no
        /// move.
        /// </summary>
        private KeyNavTuple KBMoveWithinCurrentSection (KeyNavTuple old, int dx, int dy, bool maybeScroll) {
            // indicates whether we're moving vertically (dy==0) or horizontally (dx==0)
            int mov = (dx == 0) ? dy : dx;

            KeyNavTuple test = new KeyNavTuple (old.KBsection, old.KBcol + dx, old.KBrow + dy);
            if (NotOnThought (test)) {
                if (dx == 1 && dy == 0) {
                    KeyNavTuple kntTest = TryFixKeyNav (test);
                    bool fixedSomehow = !NotOnThought (kntTest);
                    if (fixedSomehow) {
                        return kntTest;
                    }
                }
                // Only sections 2 and 4 on Up/Down, and sections 1 and 3 on Left/Right, pass true
                // here; the scroll amount is the negated step.
                if (maybeScroll) {
                    // causes a side-effect scroll, to scroll the old zone in the right direction
                    Plex.TryScrollDelta (old.KBsection, -mov);
                }
                return old;
            }
            return test;
        }

        // This is a trick to go up from bottom right , thought above, to proper parent column
        public KeyNavTuple TryFixKeyNav (KeyNavTuple knt) {
            if (NotOnThought (knt) && knt.Visible) {
                int breaksies = 0;
                while (NotOnThought (knt)) {
                    knt = knt.Above;
                    if (breaksies > 1000) {
                        break; // silly infinite loop avoidance
                    }
                    breaksies++;
                }
                return knt;
            }
            return knt;
        }

        /// <summary>
        /// Falls back to defaulter when knt maps to no thought. The handlers use it to jump to the
        /// active thought at (0,0,0) and stay put if that spot is empty.
        /// </summary>
        private KeyNavTuple TryNavSpot (KeyNavTuple knt, KeyNavTuple defaulter) {
            if (NotOnThought (knt)) {
                return defaulter;
            }
            return knt;
        }

        // zone numbers
        //            | | |
        //          --4-0-2--
        //            | 3 |
        //              1

        // indexes for the keyboard nav array
        // 0 up
        // 1 down
        // 2 left
        // 3 right

        public void ComputeKeyNavigation () {
            // Rebuilt on every call. Each direction is restricted by its predicate to thoughts
            // whose recorded section is the zone in that direction: up to 3, down to 1, left to 4,
            // right to 2. Thoughts absent from thoughtIdToKnt never qualify.
            kbNavMap = new Guid [4];

            Guid original = ThoughtGraph.ActiveThought.Id;

            kbNavMap [KB_UP] = GetClosestThoughtInDirection (0, -1, original, (t) => thoughtIdToKnt.ContainsKey (t) && thoughtIdToKnt [t].KBsection == 3);
            kbNavMap [KB_DN] = GetClosestThoughtInDirection (0, 1, original, (t) => thoughtIdToKnt.ContainsKey (t) && thoughtIdToKnt [t].KBsection == 1);
            kbNavMap [KB_LT] = GetClosestThoughtInDirection (-1, 0, original, (t) => thoughtIdToKnt.ContainsKey (t) && thoughtIdToKnt [t].KBsection == 4);
            kbNavMap [KB_RT] = GetClosestThoughtInDirection (1, 0, original, (t) => thoughtIdToKnt.ContainsKey (t) && thoughtIdToKnt [t].KBsection == 2);
        }

        /// <summary>
        /// Returns the id of the thought at the specified keynav UNLESS it doesn't contain that thought
        /// in which case we return a visible keynav that does
        /// </summary>
        private KeyNavTuple TryIdSpot (Guid tid, KeyNavTuple defaulter) {
            // On a miss it returns a visible copy of the caller's current tuple, so the section is
            // unchanged and KeyUp/KeyDown treat that as no move.
            if (thoughtIdToKnt.ContainsKey (tid)) {
                return thoughtIdToKnt [tid];
            }

            return defaulter.CopyAndMakeVisible ();
        }

        #region Keyboard nav functions
        /// <summary>
        /// Moving up from the active thought enters the parents band. Moving up from the children
        /// band returns to the active thought once no thought lies above. Moving up within the side
        /// columns may scroll them.
        /// </summary>
        public override KeyNavTuple KeyUp (KeyNavTuple knt) {
            if (kbNavMap == null) {
                ComputeKeyNavigation ();
            }
            switch (knt.KBsection) {
                case 0:
                    KeyNavTuple defaultSpot = TryIdSpot (kbNavMap [KB_UP], knt);
                    // No mapped target in another section, so the key does nothing.
                    if (defaultSpot.KBsection == knt.KBsection) {
                        return knt;
                    }

                    // With no recorded parent columns, the column of the found tuple is kept but
                    // clamped to 0..1, and the row is 0.
                    var maxCols = 2;
                    var maxRows = 0;
                    int tryCol = defaultSpot.KBcol;

                    // If active thought graph has generation1 parents...
                    if (zoneCols.Length > 3) {
                        // Lands on the middle-left column of the parents' bottom row. For example,
                        // zoneCols[3]=4 and zoneRows[3]=2 give column 4/2-1=1 and row 1;
                        // zoneCols[3]=1 gives -1, which is clamped to 0 below.
                        maxCols = zoneCols [3];
                        maxRows = zoneRows [3] - 1;
                        tryCol = maxCols / 2 - 1;
                    }

                    if (tryCol < 0) {
                        tryCol = 0;
                    }

                    if (tryCol >= maxCols) {
                        tryCol = maxCols - 1;
                    }

                    return new KeyNavTuple (defaultSpot.KBsection, tryCol, maxRows);
                case 3:
                    return KBMoveWithinCurrentSection (knt, 0, -1, false);
                case 2:
                case 4:
                    return KBMoveWithinCurrentSection (knt, 0, -1, true);
                case 1:
                    // From the children band, Up goes back to the active thought when the cell
                    // above is empty.
                    if (NotOnThought (knt.Above)) {
                        return TryNavSpot (new KeyNavTuple (0, 0, 0), knt);
                    }
                    return KBMoveWithinCurrentSection (knt, 0, -1, false);
            }
            // Reached only for a section number outside 0..4.
            throw new Exception ("Should have returned a new KeyNavTuple");
        }

        /// <summary>
        /// Moving down from the active thought enters the children band at row 0. Moving down from
        /// the parents band returns to the active thought once nothing lies below.
        /// </summary>
        public override KeyNavTuple KeyDown (KeyNavTuple knt) {
            if (kbNavMap == null) {
                ComputeKeyNavigation ();
            }
            switch (knt.KBsection) {
                case 0:
                    KeyNavTuple defaultSpot = TryIdSpot (kbNavMap [KB_DN], knt);
                    if (defaultSpot.KBsection == knt.KBsection) {
                        return knt;
                    }

                    var maxCols = 2;
                    int tryCol = defaultSpot.KBcol;

                    if (zoneCols.Length > 1) {
                        maxCols = zoneCols [1];
                        // Middle-left column of the children band; for example, zoneCols[1]=6
                        // gives column 2.
                        tryCol = (maxCols / 2) - 1;
                    }

                    if (tryCol < 0) {
                        tryCol = 0;
                    }

                    if (tryCol >= maxCols) {
                        tryCol = maxCols - 1;
                    }

                    return new KeyNavTuple (defaultSpot.KBsection, tryCol, 0);

                case 3:
                    // From the parents band, Down goes back to the active thought when the cell
                    // below is empty.
                    if (NotOnThought (knt.Below)) {
                        return TryNavSpot (new KeyNavTuple (0, 0, 0), knt);
                    }
                    return KBMoveWithinCurrentSection (knt, 0, 1, false);
                case 1:
                    return KBMoveWithinCurrentSection (knt, 0, 1, false);
                case 2:
                case 4:
                    return KBMoveWithinCurrentSection (knt, 0, 1, true);
            }
            throw new Exception ("Should have returned a new KeyNavTuple");
        }

        /// <summary>
        /// Left from the active thought goes to the jump target. Left from the siblings column
        /// (right side) returns to the active thought. Left in the horizontal bands steps left with
        /// scrolling, and Left in the jumps column stays put.
        /// </summary>
        public override KeyNavTuple KeyLeft (KeyNavTuple knt) {
            if (kbNavMap == null) {
                ComputeKeyNavigation ();
            }

            switch (knt.KBsection) {
                case 0:
                    return TryIdSpot (kbNavMap [KB_LT], knt);
                case 2:
                    return TryNavSpot (new KeyNavTuple (0, 0, 0), knt);
                case 1:
                case 3:
                    return KBMoveWithinCurrentSection (knt, -1, 0, true);
                case 4:
                    return knt; // don't wrap left
            }

            throw new Exception ("Should have returned a new KeyNavTuple");
        }

        /// <summary>
        /// Mirror of KeyLeft: Right from the jumps column returns to the active thought, and the
        /// siblings column does not move further right.
        /// </summary>
        public override KeyNavTuple KeyRight (KeyNavTuple knt) {
            if (kbNavMap == null) {
                ComputeKeyNavigation ();
            }

            switch (knt.KBsection) {
                case 0:
                    return TryIdSpot (kbNavMap [KB_RT], knt);
                case 2:
                    return knt; // don't wrap right to up
                case 1:
                case 3:
                    return KBMoveWithinCurrentSection (knt, 1, 0, true);
                case 4:
                    return TryNavSpot (new KeyNavTuple (0, 0, 0), knt);
            }

            throw new Exception ("Should have returned a new KeyNavTuple");
        }
        #endregion
        #endregion
        #region Primary and Secondary Link Distinction
        /// <summary>
        /// Ids of links in the main ThoughtGraph, filled in LayoutLinks; any cached link whose id
        /// is not in this set is styled as secondary.
        /// </summary>
        HashSet<Guid> primaryLinks = new HashSet<Guid> ();
        #endregion

        public NormalLayout () : base () {
            Init ();
        }

        /// <summary>
        /// Init runs before Stage is assigned.
        /// </summary>
        public NormalLayout (Graphics.Stage stage) : base () {
            Init ();
            Stage = stage;
        }

        /// <summary>
        /// An unmapped tuple yields default(Guid), which NotOnThought reads as "no thought here".
        /// </summary>
        public override Guid KeyNavToThoughtId (KeyNavTuple knt) {
            if (kntToThoughtId.ContainsKey (knt)) {
                return kntToThoughtId [knt];
            }
            return default(Guid);
        }

        private bool NotOnThought (KeyNavTuple knt) {
            return KeyNavToThoughtId (knt) == default(Guid);
        }

        /// <summary>
        /// Null when no rep exists for the id at the tuple, including unmapped tuples.
        /// </summary>
        public override ThoughtRep GetKBSelectedThoughtRep (KeyNavTuple knt) {
            var tr = ThoughtRepFromID (KeyNavToThoughtId (knt));
            if (tr == null) {
                return null;
            }
            return tr;
        }

        /// <summary>
        /// Both constructors call this; it creates the base lists and empty key-nav maps.
        /// </summary>
        private void Init () {
            NewLists ();

            kntToThoughtId = new Dictionary<KeyNavTuple, Guid> ();
            thoughtIdToKnt = new Dictionary<Guid, KeyNavTuple> ();
        }

        /// <summary>
        /// Top edge of the side columns and the parents band. It is 1.8 thought heights, minus
        /// SB_BARDIFF thought heights when pins are hidden, plus the stage's top inset. For
        /// example, thoughtHeight 20 with pins shown and no inset gives 36.
        /// </summary>
        private float veryTop {
            get {
                float veryTop = thoughtHeight * 1.8f;
                if (Plex != null && Plex.PlexUiHelper != null && !Plex.PlexUiHelper.ShouldShowPins ()) {
                    veryTop -= thoughtHeight * SB_BARDIFF;
                }

                if (Stage != null) {
                    veryTop += Stage.TopInset;
                }

                return veryTop;
            }
        }

        /// <summary>
        /// Fraction of the layout width taken by the active column; each side then gets (1 - 0.5) /
        /// 2 = 0.25.
        /// </summary>
        public float activeThoughtAreaWidth {
            get {
                return .5f;
            }
        }

        private float sideAreaWidth {
            get {
                return (1f - activeThoughtAreaWidth) / 2f;
            }
        }

        /// <summary>
        /// Vertical centre of the active thought. For example, height 800, vertOffset 0 and
        /// activeThoughtRatio 0.5 give 400.
        /// </summary>
        private float activeThoughtY {
            get {
                return (height + (2.0f * vertOffset)) * activeThoughtRatio;
            }
        }

        private float activeThoughtAreaHeight {
            get {
                return thoughtHeight * 5.75f;
            }
        }

        /// <summary>
        /// The base stage setup runs first, then the background rect and the zone rects with their
        /// scroll bars are added.
        /// </summary>
        public override void AddToStage (Stage stage, float time) {
            base.AddToStage (stage, time);
            AddInvisibleBackgroundRect ();
            AddZoneRectsAndScrollBars ();
        }

        /// <summary>
        /// Wraps a single thought; a null thought lays out an empty list.
        /// </summary>
        private void LayoutZone (RectangleF rect, Thought thought, float verticalCenterTarget, int maxColumns, int zoneNum, int scrollOffset, bool scrollHorizontal, int gen) {
            List<Thought> thoughts = new List<Thought> ();
            if (thought != null) {
                thoughts.Add (thought);
            }
            LayoutZone (rect, thoughts, verticalCenterTarget, maxColumns, zoneNum, scrollOffset, scrollHorizontal, gen);
        }

        /// <summary>
        /// Starts LayoutColumns with previousColumnTop 0, so the first column of the zone is
        /// centred vertically. Only generation-0 results are recorded as zone rects with their zone
        /// number; sub-layout thought boxes are recorded separately with -1.
        /// </summary>
        private RectangleF LayoutZone (RectangleF rect, List<Thought> thoughts, float verticalCenterTarget, int maxColumns, int zoneNum, int scrollOffset, bool scrollHorizontal, int gen) {
            float endingX = 0;

            var ret = LayoutColumns (rect, thoughts, verticalCenterTarget, maxColumns, ref endingX, zoneNum, scrollOffset, scrollHorizontal, gen, 0);

            if (gen == 0) {
                zoneRects.Add (ret);
                zoneRectNums.Add (zoneNum);
            }

            return ret;
        }

        /// <summary>
        /// Slides the window left until it ends within the list, then trims any negative start, so
        /// scrolling past the end still shows a full last page. For example, Count 10, offset 8,
        /// count 5 moves the offset to 5 and returns items 5..9. Count 3, offset 0, count 5 drops
        /// the offset to -2, then back to 0 with count 3.
        /// </summary>
        private static List<T> SafeGetRange<T> (List<T> l, int offset, int count) {
            while (offset + count > l.Count) {
                offset--;
            }
            while (offset < 0) {
                offset++;
                count--;
            }

            if (count <= 0) {
                count = 0;
            }

            return l.GetRange (offset, count);
        }

        /// <summary>
        /// Trims the count at the end instead of moving the start, and returns an empty list for a
        /// negative offset or no remaining items. For example, Count 10, offset 8, count 5 returns
        /// items 8 and 9; offset 12 returns empty.
        /// </summary>
        private static List<T> SimpleSafeGetRange<T> (List<T> l, int offset, int count) {
            while (offset + count > l.Count) {
                count--;
            }
            if (count <= 0 || offset < 0) {
                return new List<T> ();
            }
            return l.GetRange (offset, count);
        }

        private RectangleF MakeRectCorners (float x, float y, float x2, float y2) {
            return new RectangleF (x, y, x2 - x, y2 - y);
        }

        /// <summary>This soft limit insures that the remaining clickable vertical area is tall enough for the maximum of 5 regular height thoughts
        /// because the area we can click on is OUTSIDE the active thought big rect</summary>
        public float MinActiveThoughtRatio () {
            float tgtPixels = activeThoughtAreaHeight * 0.5f + thoughtHeightMaybeBig * 1f + thoughtHeight * 2f;
            float winRatio = Stage.Height;
            return Math.Min (Math.Max ((tgtPixels / winRatio), 0f), .49f);
        }

        /// <summary>This soft limit insures that the remaining clickable vertical area is tall enough for the maximum number of thoughts (gen0 plus gen1 x 2/side x 5 rows) </summary>
        public float MaxActiveThoughtRatio () {
            return 1f - MinActiveThoughtRatio ();
        }

        /// <summary>
        /// Skips thoughts already in the main graph or already holding a rep, so nothing shown in
        /// the main layout is drawn again in a sub-graph. Jumps get one column, parents three and
        /// children four; each zone is sorted and laid out unscrolled and vertically.
        /// </summary>
        private void SubLayout (int gen, RectangleF rect, float verticalCenterTarget, int zone, List<Thought> thoughts) {
            List<Thought> thoughtsToAdd = new List<Thought> ();

            foreach (var thought in thoughts) {
                if (!ThoughtGraph.ContainsThoughts (thought.Id) && !HasThoughtRep (thought.Id)) {
                    thoughtsToAdd.Add (thought);
                }
            }
            if (thoughtsToAdd.Count == 0) {
                return;
            }

            var maxCols = 4;
            if (zone == 4) {
                maxCols = 1;
            } else if (zone == 3) {
                maxCols = 3;
            }

            thoughtsToAdd.Sort (GetThoughtSorter ());

            LayoutZone (rect, thoughtsToAdd, verticalCenterTarget, maxCols, zone, 0, false, gen);
        }

        /// <summary>
        /// Centres a ThoughtRep at the given point using the layout's font, stage, brain colour
        /// settings and padding.
        /// </summary>
        private ThoughtRep LayoutThought (float centerx, float centery, float wid, float extraScale, Thought thought, int gen, LinkRelation dir, bool halfThought, bool activeThoughtStyle) {
            var colorSettings = Plex.GetBrainSettings ().Colors;

            return ThoughtRep.LayoutThoughtCentered (this, centerx, centery, fontsize, fontname, Stage, colorSettings, Layout.leftRightPadding, Layout.vertPadding, this, wid, extraScale, thought, gen, dir, halfThought, activeThoughtStyle);
        }

        /// <summary>
        /// Works in two modes. With maxColumns 1 it stacks the thoughts in one column, records
        /// key-nav tuples, caches reps and, for generation 0, builds sub-graphs. Otherwise it picks
        /// a column count, slices the list per column and recurses in single-column mode.
        /// previousColumnTop is shared by ref, so every column of a zone uses the top found for the
        /// first one.
        /// </summary>
        private RectangleF LayoutColumns (RectangleF rect, List<Thought> thoughts, float verticalCenterTarget, int maxColumns, ref float previousColumnTop, int zoneNum, int scrollOffset, bool scrollHorizontal, int gen, int colNum) {
            float myThoughtHeight = thoughtHeightWithSpacing;
            float slideSixWide = thoughtHeightMaybeBig;

            // Sub-graph thoughts use 45% of the normal row height, both for spacing and as the row
            // height.
            if (gen > 0) {
                myThoughtHeight *= 0.45f;
                slideSixWide = myThoughtHeight;
            }

            // A degenerate rect is returned untouched; smaller-than-one-row rects are grown to a
            // minimum below.
            if (rect.Width < 1 && rect.Height < 1) {
                return rect;
            }

            if (rect.Height < slideSixWide) {
                rect = new RectangleF (rect.Left, rect.Top, rect.Width, slideSixWide * 1.1f); // Add a bit for landing on and resizing bug
            }
            if (rect.Width < slideSixWide) {
                rect = new RectangleF (rect.Left, rect.Top, slideSixWide * 2.5f, rect.Height);
            }

            // An empty zone still returns its (possibly grown) rect, so zone rects exist for empty
            // zones.
            if (thoughts.Count < 1) {
                return rect;
            }

            // single column
            if (maxColumns == 1) {
                // Rows that fit; zoneRows keeps the first non-zero value recorded for a
                // generation-0 zone.
                int rows = (int)Math.Floor (rect.Height / slideSixWide);
                if (zoneRows [zoneNum] == 0 && gen == 0) {
                    zoneRows [zoneNum] = rows;
                }

                scrollOffset = Math.Min (scrollOffset, GetMaxScroll (zoneNum));

                // Vertically scrolling zones reserve a 14-pixel strip when they can scroll: on the
                // right for siblings, on the left for jumps.
                if (gen == 0)
                    if (GetMaxScroll (zoneNum) != 0)
                        if (!scrollHorizontal) {
                            if (zoneNum == 2) { // siblings on right-side
                                rect = new RectangleF (rect.Left, rect.Top, rect.Width - 14f, rect.Height); // make room for scroll bar
                            } else if (zoneNum == 4) { // jumps on left side
                                rect = new RectangleF (rect.Left + 14f, rect.Top, rect.Width - 14f, rect.Height); // move over right, make room for scroll bar
                            }
                        }

                if (rows < 1) {
                    rows = 1;
                }

                if (thoughts.Count > rows) {
                    // Horizontal zones pass 0 because their scrolling already chose which columns'
                    // slices reach this call.
                    thoughts = SafeGetRange (thoughts, scrollHorizontal ? 0 : scrollOffset, rows);
                }

                float totalHeight = GetTotalHeight (thoughts, rect.Width, slideSixWide);
                float columnTop = 0;
                // Later columns reuse the first column's top so rows align. Otherwise the column
                // is centred on verticalCenterTarget and clamped into rect. For example, target
                // 400 and 3 rows of 30 give top 355; a rect top of 380 raises it to 380.
                if (previousColumnTop != 0) {
                    columnTop = previousColumnTop;
                } else {
                    columnTop = verticalCenterTarget - totalHeight * 0.5f;
                    if (columnTop < rect.Top) {
                        columnTop = rect.Top;
                    }
                    if (columnTop + totalHeight > rect.Top + rect.Height) {
                        columnTop = rect.Top + rect.Height - totalHeight;
                    }
                    previousColumnTop = columnTop;
                }

                int count = thoughts.Count;
                float h = slideSixWide;
                for (int i = 0; i < count; i++) {
                    float dx = 0.5f * (rect.Right + rect.Left);
                    // Centre of row i; dy2 keeps this unshifted centre for the sub-graph box even
                    // after dy moves up.
                    float dy = columnTop + h * (0.5f + i);

                    float dy2 = dy;

                    // Width is 94% of the column minus a padding term; realWidth is the same value
                    // and sizes the sub-graph box.
                    float width = rect.Width * 0.94f - (Layout.leftRightPadding * myThoughtHeight * 0.46f);
                    float realWidth = (rect.Width * 0.94f - (Layout.leftRightPadding * myThoughtHeight * 0.46f));
                    Thought thought = thoughts [i];

                    ThoughtGraph localGraph = null;
                    // Fetches this thought's own related graph and moves the thought up a quarter
                    // row, leaving room below for its children.
                    if (gen == 0 && Generations > 1) {
                        localGraph = this.Plex.GetFastRelated (thought, false);
                        localGraph.SetGenerationsAndFilterOneWayLinks (this.Plex.SafeOneWayLinkSources, this, LayoutGenerationForThoughtId (thought.Id), this.Plex.ContextSensitive);

                        dy -= myThoughtHeight * 0.25f;
                    }

                    float scaleFactor = 1f;
                    // The active thought's box is enlarged 1.2 times.
                    if (ThoughtGraph.ActiveThought.Id == thought.Id) {
                        scaleFactor = 1.2f;
                    }

                    // Box around the unshifted centre; the sub-graph strips are cut from it.
                    RectangleF dgraphRect = new RectangleF (dx - scaleFactor * realWidth / 2f, dy2 - scaleFactor * slideSixWide / 2f, scaleFactor * realWidth, scaleFactor * slideSixWide);

                    LinkRelation direction = 0;
                    bool halfThought = false;
                    bool activeThoughtStyle = zoneNum == 0;

                    // tiny caret (pushes out jump names a bit)
                    if ((gen > 0 && zoneNum == 4) || ThoughtGraph.Jumps.Contains (thought)) {
                        direction = LinkRelation.Jump;
                    }

                    if (gen > 0) {
                        halfThought = true;
                    }

                    ThoughtRep tr = LayoutThought (dx, dy, width, scaleFactor, thought, gen, direction, halfThought, activeThoughtStyle);
                    // Only generation 0 is navigable. The tuple is (zone, column, row in the
                    // visible window), so scrolled items are renumbered from row 0.
                    if (gen < 1) {
                        KeyNavTuple kntTest = new KeyNavTuple (zoneNum, colNum, i);
                        kntToThoughtId [kntTest] = thought.Id;

                        thoughtIdToKnt [thought.Id] = kntTest;
                    }

                    // Registers the sub-graph box as a zone rect marked -1, then splits it around
                    // the thought's outline. Children go in the strip below the outline across the
                    // full box, centred at the strip's top. Parents go above the outline in the
                    // right 75%, centred at its bottom. Jumps go above the outline in the left
                    // 25%, targeted at the outline's middle.
                    if (gen == 0 && Generations > 1) {
                        zoneRects.Add (dgraphRect);
                        zoneRectNums.Add (-1);
                        RectangleF dougheOutlineRect = new RectangleF (dx - (realWidth / 2f), dy - (myThoughtHeight / 2f), realWidth, myThoughtHeight);
                        RectangleF rc;
                        float ch;

                        rc = MakeRectCorners (dgraphRect.Left, dougheOutlineRect.Bottom, dgraphRect.Right, dgraphRect.Bottom);
                        ch = rc.Top;
                        SubLayout (gen + 1, rc, ch, 1, localGraph.Children);

                        rc = MakeRectCorners (dgraphRect.Left + dgraphRect.Width * .25f, dgraphRect.Top, dgraphRect.Right, dougheOutlineRect.Top);
                        ch = rc.Bottom;
                        SubLayout (gen + 1, rc, ch, 3, localGraph.Parents);

                        rc = MakeRectCorners (dgraphRect.Left, dgraphRect.Top, dgraphRect.Left + dgraphRect.Width * .25f, dougheOutlineRect.Top);
                        ch = dougheOutlineRect.Top + dougheOutlineRect.Height * 0.5f;
                        SubLayout (gen + 1, rc, ch, 4, localGraph.Jumps);

                        if (smallLinks == null) {
                            smallLinks = new List<Link> ();
                        }
                        // Links of the sub-graph are drawn later by LayoutLinks as secondary
                        // links.
                        smallLinks.AddRange (localGraph.Links);
                    }

                    if (thoughtLayoutCache != null) {
                        var tgtId = thought.Id;
                        // The first rep laid out for an id is kept, and links attach to that rep.
                        if (!thoughtLayoutCache.ContainsKey (tgtId)) {
                            thoughtLayoutCache [tgtId] = tr;
                        }
                    }
                }

                return rect;
            }

            // multi column
            int maxRows = -1;
            if (thoughts.Count <= 2) {
                maxRows = thoughts.Count;
            } else {
                int maxReps = 0;

                // For more than two thoughts, it tries column counts from 2 up to maxColumns (in
                // steps of 2 at generation 0) and keeps the smallest count that shows the most
                // thoughts. For example, 3 rows per column and 10 thoughts give 6 for 2 columns,
                // and 10 for both 4 and 6 columns, so 4 is chosen.
                for (int i = 2; i <= maxColumns; i += gen == 0 ? 2 : 1) {
                    int reps = CountThoughtsForColumns (rect, thoughts, i, slideSixWide);
                    if (reps > maxReps) {
                        maxReps = reps;
                        maxRows = i;
                    }
                }
            }

            // The loop never runs when maxColumns is below 2, so two columns are used.
            if (maxRows < 0) {
                maxRows = 2;
            }

            thoughtWidth = width / maxRows;

            // Rows per column is the ceiling of count over columns, reduced until it fits. For
            // example, 10 thoughts in 4 columns give 3 rows, which fit if 3 × 30 ≤ 100.
            int actualRows = ((int)Math.Ceiling ((thoughts.Count) / ((float)maxRows)));
            while (actualRows * slideSixWide > rect.Height) {
                actualRows--;
            }

            if (gen == 0) {
                zoneCols [zoneNum] = maxRows;
                zoneRows [zoneNum] = actualRows;
            }

            float colWidth = rect.Width / maxRows;

            RectangleF newRect = rect;

            float lastRecalcHeight = rect.Top;
            float downshift = 0;

            // Horizontally scrolling zones reserve a 14-pixel strip: at the bottom for children,
            // at the top for parents. Rows are then recomputed for the shorter rect.
            if (gen == 0 && GetMaxScroll (zoneNum) != 0 && scrollHorizontal) {
                if (zoneNum == 1) {
                    downshift = 14f;
                    newRect = new RectangleF (rect.Left, rect.Top, rect.Width, rect.Height - downshift);
                } else if (zoneNum == 3) {
                    downshift = 14f;
                    newRect = new RectangleF (rect.Left, rect.Top + 14f, rect.Width, rect.Height - downshift);
                }
                actualRows = ((int)Math.Ceiling ((thoughts.Count) / ((float)maxRows)));
                while (actualRows * slideSixWide > newRect.Height) {
                    actualRows--;
                }
            }

            if (actualRows <= 0) {

                actualRows = 1;
            }

            // These counts clamp the target column and row when KeyUp/KeyDown enter a band.
            if (gen == 0) {
                zoneCols [zoneNum] = maxRows;
                zoneRows [zoneNum] = actualRows;
            }

            // Column i shows thoughts from (i + scrollOffset) × actualRows, so horizontal
            // scrolling shifts whole columns. For example, 3 rows with scroll 1 give column 0
            // items 3..5.
            for (int i = 0; i < maxRows; i++) {
                int offset = i;
                scrollOffset = Math.Min (scrollOffset, GetMaxScroll (zoneNum));
                if (scrollHorizontal) {
                    offset += scrollOffset;
                }
                List<Thought> l = SimpleSafeGetRange (thoughts, offset * actualRows, actualRows);
                RectangleF buddhaOutline = new RectangleF (newRect.Left + i * colWidth, newRect.Top, colWidth, newRect.Height);
                RectangleF lastRect = LayoutColumns (buddhaOutline, l, verticalCenterTarget, 1, ref previousColumnTop, zoneNum, scrollOffset, scrollHorizontal, gen, i);

                // Tracks a column top that moved off the rect's top. The returned rect starts
                // there and adds back the scrollbar strip; LayoutThoughts compares this Top with
                // kidRect.Top.
                if (buddhaOutline.Top != lastRect.Top) {
                    lastRecalcHeight = lastRect.Top;
                }
            }

            return new RectangleF (newRect.Left, lastRecalcHeight, newRect.Width, newRect.Bottom - lastRecalcHeight + downshift);
        }

        /// <summary>
        /// Thoughts visible with the given column count: whole rows that fit, times columns, capped
        /// at the list size.
        /// </summary>
        private int CountThoughtsForColumns (RectangleF rect, List<Thought> thoughts, int columns, float thoughtHeightMaybeBig) {
            int maxHt = (int)((rect.Height) / (thoughtHeightMaybeBig));
            return Math.Min (thoughts.Count, maxHt * columns);
        }

        /// <summary>
        /// Every thought counts as one uniform row height.
        /// </summary>
        private float GetTotalHeight (List<Thought> thoughts, float width, float thoughtHeightMaybeBig) {
            return (float)(thoughts.Count * thoughtHeightMaybeBig);
        }

        /// <summary>
        /// Combines the main graph's links with the sub-graph links. Main-graph links become
        /// primary, and each link is built once both ends have cached reps.
        /// </summary>
        public override void LayoutLinks () {
            // Add small links
            var all_links = new List<Link> (ThoughtGraph.Links);

            // Figure out which of these are small vs primary links
            foreach (var link in ThoughtGraph.Links) {
                primaryLinks.Add (link.Id);
            }

            if (smallLinks != null) {
                all_links.AddRange (smallLinks);
            }

            var colorSettings = Plex.GetBrainSettings ().Colors;

            foreach (var link in all_links) {
                Guid aId = link.ThoughtIdA;
                Guid bId = link.ThoughtIdB;

                // Ignore it if we don't have real thought tree
                if (thoughtLayoutCache.ContainsKey (aId) && thoughtLayoutCache.ContainsKey (bId)) {
                    // Layedout links can only be created after we have the thoughtRep
                    if (!linkLayoutCache.ContainsKey (link.Id)) {
                        var trA = thoughtLayoutCache [aId];
                        var trB = thoughtLayoutCache [bId];

                        LinkRep.GateLocation gateA, gateB;
                        ComputeLinkGates (trA, trB, link.Relation, out gateA, out gateB);

                        LinkRep l = new LinkRep (link, colorSettings, gateA, gateB, link.Relation, trA, trB, this);

                        l.IsSecondaryLink = !primaryLinks.Contains (link.Id);

                        linkLayoutCache [link.Id] = l;
                    }
                }
            }
        }

        /// <summary>
        /// Re-applies the primary/secondary flag and recomputes both gates for every cached rep
        /// that has a Link.
        /// </summary>
        protected override void SetPrimaryAndSecondaryLinkStyles () {

            foreach (var lrep in this.linkLayoutCache.Values) {
                // Just decorative links are null, so don't need to redo style
                if (lrep.Link != null) {
                    lrep.IsSecondaryLink = !primaryLinks.Contains (lrep.Link.Id);

                    // Recompute the gates since their direction can be dependant on the Id of the thought we're centering on
                    LinkRep.GateLocation gateA, gateB;
                    ComputeLinkGates (lrep.ThoughtRepA, lrep.ThoughtRepB, lrep.Link.Relation, out gateA, out gateB);

                    lrep.gateA = gateA;
                    lrep.gateB = gateB;
                }
            }
        }

        /// <summary>
        /// The steps run in order: generations are marked (all thoughts 1, siblings 2, then the
        /// active thought 0 so it wins), one-way links are filtered, and each group is sorted. The
        /// key-nav maps and scroll bars are then cleared. Children are laid out first because their
        /// returned top can shrink the active area, which every later rect is derived from.
        /// </summary>
        public override void LayoutThoughts (int[] scrollOffsets, int gen, bool activeThoughtChanged) {
            if (Single.IsNaN (width) || Single.IsNaN (height)) {
                return; // we cant animate during a wm_size
            }

            foreach (var thought in ThoughtGraph.Thoughts) {
                SetLayoutGenerationForThoughtId (thought.Id, 1);
            }

            foreach (var thought in ThoughtGraph.Siblings) {
                SetLayoutGenerationForThoughtId (thought.Id, 2);
            }

            SetLayoutGenerationForThoughtId (ThoughtGraph.ActiveThought.Id, 0);

            ThoughtGraph.FilterOneWayLinks (this.Plex.SafeOneWayLinkSources, this, this.Plex.ContextSensitive, true);

            ThoughtGraph.Children.Sort (GetThoughtSorter ());
            ThoughtGraph.Parents.Sort (GetThoughtSorter ());
            ThoughtGraph.Siblings.Sort (GetThoughtSorter ());
            ThoughtGraph.Jumps.Sort (GetThoughtSorter ());

            if (gen > 0) {
                Console.WriteLine ("gen should be zero, no?");
            }

            kntToThoughtId.Clear ();
            thoughtIdToKnt.Clear ();

            ClearScrollbars ();

            // With no children, the side columns run from veryTop to mainAreaHeight. Otherwise
            // they end at the active area's bottom less one spacer.
            float bottomAreaHeight = ThoughtGraph.Children.Count == 0 ? (mainAreaHeight - veryTop) : (activeThoughtY + (activeThoughtAreaHeight * 0.5f - areaSpacerHeight) - veryTop);
            RectangleF actRect = new RectangleF (bounds.Left + width * sideAreaWidth, activeThoughtY - activeThoughtAreaHeight / 2, width * activeThoughtAreaWidth, activeThoughtAreaHeight);
            float halfAreaSpacer = (areaSpacerWidth / 2);
            // Children use the full width from the active area's bottom to mainAreaHeight.
            RectangleF kidRect = new RectangleF (bounds.Left, actRect.Bottom, width, mainAreaHeight - actRect.Bottom);
            RectangleF lastReturned = LayoutZone (kidRect, ThoughtGraph.Children, activeThoughtY, GetMaxColumnsForWidth (kidRect.Width), 1, scrollOffsets [1], true, gen);
            TryLayoutHorizScrollbar (kidRect, 1, scrollOffsets [1], GetMaxScroll (1), false);

            // When the children band grew upward, the side columns lose one possibly-big row, and
            // the active area's bottom is pulled up to the children's top.
            if (lastReturned.Top != kidRect.Top) {
                bottomAreaHeight -= thoughtHeightMaybeBig;
                if (actRect.Bottom > lastReturned.Top) {
                    float newBottom = lastReturned.Top;
                    actRect = new RectangleF (actRect.Left, actRect.Top, actRect.Width, newBottom - actRect.Top);
                }
            }

            // Jumps fill from the left bound to half a spacer short of the active area.
            RectangleF jumpRect = new RectangleF (bounds.Left, veryTop, actRect.Left - halfAreaSpacer - bounds.Left, bottomAreaHeight);
            LayoutZone (jumpRect, ThoughtGraph.Jumps, activeThoughtY, 1, 4, scrollOffsets [4], false, gen);
            TryLayoutScrollbar (jumpRect, 4, scrollOffsets [4], GetMaxScroll (4), true);

            // Parents sit between veryTop and the active area's top, inset by half a spacer on
            // each side.
            RectangleF parentRect = new RectangleF (actRect.Left + halfAreaSpacer, veryTop, actRect.Width - areaSpacerWidth, actRect.Top - veryTop);
            LayoutZone (parentRect, ThoughtGraph.Parents, activeThoughtY, GetMaxColumnsForWidth (parentRect.Width), 3, scrollOffsets [3], true, gen);
            TryLayoutHorizScrollbar (parentRect, 3, scrollOffsets [3], GetMaxScroll (3), true);

            // The active thought gets the active area inset by two spacers on each side.
            RectangleF middleRect = new RectangleF (actRect.Left + areaSpacerWidth * 2f, actRect.Top, actRect.Width - areaSpacerWidth * 4f, actRect.Height);
            LayoutZone (middleRect, ThoughtGraph.ActiveThought, activeThoughtY, 1, 0, 0, false, gen);

            if (Plex.ShowSiblings) {
                // Siblings start half a spacer right of the active area and are as wide as the
                // jumps column.
                RectangleF sibRect = new RectangleF (actRect.Right + halfAreaSpacer, veryTop, actRect.Left - halfAreaSpacer - bounds.Left, bottomAreaHeight);
                LayoutZone (sibRect, ThoughtGraph.Siblings, activeThoughtY, 1, 2, scrollOffsets [2], false, gen);
                TryLayoutScrollbar (sibRect, 2, scrollOffsets [2], GetMaxScroll (2), false);
            }

            // Each layout resets panning to the origin.
            PanOffset = new PointF (0f, 0f);
        }
    }
}
