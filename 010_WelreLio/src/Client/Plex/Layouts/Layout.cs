/*
 * Holds the shared base for layouts that place thought reps and link reps on a Stage, with
 * subclasses filling the reps in through LayoutThoughts. FromThoughtGraph builds a layout: it sets
 * bounds, graph, pan, stage and sorter, sorts the graph's lists, runs LayoutThoughts, resets every
 * rep, and then turns the links gathered in LinkSet into link reps. thoughtLayoutCache and
 * linkLayoutCache stay null until NewLists runs. FromThoughtGraph reads thoughtLayoutCache after
 * LayoutThoughts returns, so that call must have created them. CalculateLayoutAnimationChanges
 * then carries animation state over from the previous layout, AddToStage draws each frame with an
 * interpolated pan, and AnimationCleanup drops collapsed or expired reps. Keyboard navigation
 * picks the nearest rep in a direction and pans until it is near the middle of the stage.
 */
using CoreFx.System.Drawing;
using CalsaVia.ExceptionHandling;
using CalsaVia.Extensions;
using WelreLio.Client.Plex.Interaction;
using WelreLio.Client.Plex.Layouts.Expanded;
using WelreLio.Client.Plex.Widgets;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Extensions;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Extensions;
using WelreLio.Sys.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.Client.Plex.Layouts
{
    /// <summary>
    /// Subclasses supply LayoutThoughts and may override key handling, gate placement, link styling
    /// and the resize rule. Everything else here works on the two rep caches.
    /// </summary>
    public abstract class Layout : ILayout
    {
        // fundamental layout values

        public int LayoutThoughtCount = -1;

        public bool doneAnimating = false;

        public float animStart = -1;
        public float animEnd = -1;
        /// <summary>
        /// Default ratio; FromThoughtGraph overwrites it with the caller's value.
        /// </summary>
        public float activeThoughtRatio = .5f;



        public const float EXTRA_ACTIVE_THOUGHT_FONT_SCALE = 0.2f;
        /// <summary>
        /// The keyboard-navigation indicator is scaled from Stage.FontSize. At font size 20 the
        /// ring stroke is 6, the ring radius is 16 and the inner dot radius is 3.
        /// </summary>
        private const float NAV_INDICATOR_OUTER_STROKE_MULTIPLIER = .3f;
        private const float NAV_INDICATOR_OUTER_RADIUS_MULTIPLIER = .8f;
        private const float NAV_INDICATOR_INNER_RADIUS_MULTIPLIER = .15f;
        /// <summary>
        /// Alpha out of 255, applied to whichever stroke color MaybeDrawKBNavIndicator picks, so
        /// the indicator is partly see-through.
        /// </summary>
        private const int NAV_INDICATOR_ALPHA = 175;
        public const byte WHITE_OVERLAY_OPACITY = 84;
        /// <summary>
        /// GetStrSize appends this to truncated names.
        /// </summary>
        public const string ELLIPSIS_STRING = "…";




        // Layers for stacking: lower numbered layers are behind higher numbered
        public const int LAYER_BACKGROUND = 0;
        public const int LAYER_LINKS = 1;
        public const int LAYER_LINKS_LABEL = 2;
        public const int LAYER_LINKS_OVERLAY = 3;
        public const int LAYER_THOUGHTS_RECTS = 4;
        public const int LAYER_THOUGHTS_TEXT_SHADOW = 5;
        public const int LAYER_THOUGHTS_TEXT = 6;
        /// <summary>
        /// Gates and tags share a layer number at each level (7, 11 and 16), so their relative
        /// order within that layer is left to the Stage.
        /// </summary>
        public const int LAYER_THOUGHTS_GATES = 7;
        public const int LAYER_THOUGHTS_TAGS = 7;
        public const int LAYER_ACTIVE_THOUGHT_RECTS = 8;
        public const int LAYER_ACTIVE_THOUGHT_TEXT_SHADOW = 9;
        public const int LAYER_ACTIVE_THOUGHT_TEXT = 10;
        public const int LAYER_ACTIVE_THOUGHT_GATES = 11;
        public const int LAYER_ACTIVE_THOUGHT_TAGS = 11;
        public const int LAYER_JUST_ABOVE_THOUGHTS_AND_LINKS = 12;
        public const int LAYER_THOUGHTS_OVERLAY_RECTS = 13;
        public const int LAYER_THOUGHTS_OVERLAY_TEXT_SHADOW = 14;
        public const int LAYER_THOUGHTS_OVERLAY_TEXT = 15;
        public const int LAYER_THOUGHTS_OVERLAY_GATES_ICONS = 16;
        public const int LAYER_THOUGHTS_OVERLAY_TAGS = 16;
        public const int LAYER_THOUGHT_TABS = 17;
        public const int LAYER_ZONES = 18;
        public const int LAYER_COLLIDERS_ON_TOP = 19;
        public const int LAYER_LABEL_OVERLAY = 20;
        public const int LAYER_ICON_OVERLAY = 21;
        public const int LAYER_GESTURE_OVERLAY = 22;
        public const int LAYER_DEBUG_OVERLAY_TRUMPS_ALL = 23;

        /// <summary>
        /// Zone indices run from 0 to 5, and NUM_ZONES equals the count of them.
        /// </summary>
        public const int ZONE_ACTIVE = 0;
        public const int ZONE_CHILDREN = 1;
        public const int ZONE_SIBLINGS = 2;
        public const int ZONE_PARENTS = 3;
        public const int ZONE_JUMPS = 4;
        public const int ZONE_SELECTED = 5; // for clicking links
        public const int NUM_ZONES = 6;

        /// <summary>
        /// Keyed by Thought.Id, so each thought has at most one rep. It is null until NewLists
        /// creates it.
        /// </summary>
        protected ConcurrentDictionary<Guid, ThoughtRep> thoughtLayoutCache;
        /// <summary>
        /// Keyed by link id. Guid.Empty is reserved for the single linkless rep made by
        /// CreateLinklessLinkRep.
        /// </summary>
        protected ConcurrentDictionary<Guid, LinkRep> linkLayoutCache;

        protected Layout() { }

        /// <summary>
        /// Filled with every link of each expanded graph that ConnectThoughtReps visits.
        /// LayoutLinks later turns these into link reps.
        /// </summary>
        protected HashSet<Link> LinkSet = new HashSet<Link>();

        /// <summary>
        /// These three maps track, per thought id, the lowest generation at which it was placed,
        /// the list that holds its rep, and the rep that owns that list. They are private and never
        /// cleared here, so they last for the life of the layout.
        /// </summary>
        private Dictionary<Guid, int> thoughtsSeen = new Dictionary<Guid, int>();
        private Dictionary<Guid, List<ThoughtRep>> thoughtsRelated = new Dictionary<Guid, List<ThoughtRep>>();
        private Dictionary<Guid, ThoughtRep> thoughtsRelatedTo = new Dictionary<Guid, ThoughtRep>();

        /// <summary>
        /// Per-thought layout generation. LayoutGenerationForThoughtId reports the sentinel below
        /// for ids that are absent.
        /// </summary>
        protected Dictionary<Guid, int> genMap = new Dictionary<Guid, int>();
        protected Dictionary<Guid, string> displayNameMap = new Dictionary<Guid, string>();

        public float thoughtWidth = 1f;
        /// <summary>
        /// A negative sentinel. Setters treat any negative stored value as uninitialized, and
        /// SetLayoutGenerationForThoughtId refuses to store it.
        /// </summary>
        public const int UNITIALIZED_LAYOUT_GENERATION = -1337;

        /// <summary>
        /// May be null. MaybeDrawKBNavIndicator checks for that before reading the highlight color.
        /// </summary>
        protected BrainSettings.ColorSettings colors;

        /// <summary>
        /// Created in FromThoughtGraph. GetThoughtSorter and GetPairsThoughtSorter fail until then.
        /// </summary>
        protected ThoughtSorter thoughtSorter;

        /// <summary>
        /// FromThoughtGraph calls this once with generation 0, after stage, sorter and spacing are
        /// set and the graph lists are sorted.
        /// </summary>
        public abstract void LayoutThoughts(int[] scrollOffsets, int gen, bool activeThoughtChanged);

        /// <summary>
        /// Linear interpolation with t left unclamped: t of 0 gives a and t of 1 gives b. For
        /// a=(0,0), b=(10,20) and t=.25 the result is (2.5,5).
        /// </summary>
        private static PointF InterpolatePoint(PointF a, PointF b, double t)
        {
            var z = 1.0 - t;
            return new PointF((float)(a.X * z + b.X * t), (float)(a.Y * z + b.Y * t));
        }

        public T GetFactory<T>() where T : PlexInteractionFactory
        {
            return Plex.GetFactory<T>();
        }

        public void RequestALittleExtraAnimation()
        {
            Plex.RequestALittleExtraAnimation();
        }

        /// <summary>
        /// True when the icon interaction factory currently tracks this rep, compared with ==.
        /// </summary>
        public bool IsIconMouseOver(ThoughtRep tr)
        {
            return GetFactory<IconInteractFactory>().ThoughtRep == tr;
        }

        // this method may modify the oldKBNavAnim_OutLoc value; its new value will persist per loop
        public void MaybeDrawKBNavIndicator(KeyNavTuple knt, PointF? oldKBNavAnim_Loc, ref PointF? oldKBNavAnim_OutLoc, double time)
        {
            if (knt.Visible)
            {
                var pretty_loc = new PointF(Stage.Width / 2f, Stage.Height / 2f);
                var tr = ThoughtRepFromID(KeyNavToThoughtId(knt));
                if (tr != null)
                {
                    // The target ignores pan here; any pan shift is added further down.
                    pretty_loc = tr.KeyNavCenter;

                    // possibly animate
                    if (oldKBNavAnim_Loc.HasValue)
                        pretty_loc = InterpolatePoint(oldKBNavAnim_Loc.Value, tr.KeyNavCenter, time);

                    oldKBNavAnim_OutLoc = tr.KeyNavCenter;
                }
                // ExpandedLayout positions are used as they are, while every other layout shifts
                // the indicator by the current PanOffset.
                if (!(this is ExpandedLayout))
                {
                    pretty_loc = new PointF(pretty_loc.X + PanOffset.X, pretty_loc.Y + PanOffset.Y);
                }

                SetClipRectangle();
                // Color precedence: lime green, then the configured highlight outline, then red if
                // no rep was found. The alpha is always replaced by NAV_INDICATOR_ALPHA
                // afterwards.
                Stage.StrokeWidth = Stage.FontSize * NAV_INDICATOR_OUTER_STROKE_MULTIPLIER;
                Stage.FillColor = Color.Transparent;
                Stage.StrokeColor = Color.LimeGreen;
                if (colors != null)
                    Stage.StrokeColor = colors.ThoughtHighlightOutline;
                if (tr == null)
                    Stage.StrokeColor = Color.Red;
                Stage.StrokeColor = Color.FromArgb(NAV_INDICATOR_ALPHA, Stage.StrokeColor);
                // The outer ring has a transparent fill. The inner dot below reuses the final
                // stroke color as its fill and has a thin stroke.
                Stage.CreateCircle(pretty_loc, Stage.FontSize * NAV_INDICATOR_OUTER_RADIUS_MULTIPLIER).AddToLayer(LAYER_JUST_ABOVE_THOUGHTS_AND_LINKS);
                Stage.StrokeWidth = 1;
                Stage.FillColor = Stage.StrokeColor;
                Stage.CreateCircle(pretty_loc, Stage.FontSize * NAV_INDICATOR_INNER_RADIUS_MULTIPLIER).AddToLayer(LAYER_JUST_ABOVE_THOUGHTS_AND_LINKS);
                // Clears the clip that SetClipRectangle may have set, so later drawing is not
                // clipped.
                Stage.ClipRectangle = null;
            }
        }

        /// <summary>
        /// Returns Guid.Empty when the start id is empty, has no rep, or no other rep qualifies.
        /// Otherwise it returns the rep judged nearest in direction (sectorDx, sectorDy), measured
        /// between KeyNavCenter points.
        /// </summary>
        public Guid GetClosestThoughtInDirection(int sectorDx, int sectorDy, Guid ida, Func<Guid, bool> filter)
        {
            var retval = new Guid();

            Guid id = ida;
            if (id == new Guid())
            {
                return new Guid();
            }

            if (!thoughtLayoutCache.ContainsKey(ida))
            {
                return new Guid();
            }

            var loc_src = thoughtLayoutCache[ida].KeyNavCenter;
            double bestDist = double.MaxValue;
            double bestAlign = -1;
            // Every other cached rep is a candidate, and only those passing the filter are scored.
            foreach (var k in thoughtLayoutCache.Keys)
            {
                if (ida == k)
                    continue;

                var tr = thoughtLayoutCache[k];

                // The array has one element, so this body runs exactly once per candidate.
                foreach (var L in new[] { tr.KeyNavCenter })
                {

                    double dx = L.X - loc_src.X;
                    double dy = L.Y - loc_src.Y;
                    double sqrLen = dx * dx + dy * dy;
                    // When two centers coincide, Len is 0 and dx and dy become NaN. Every later
                    // comparison is then false, so that candidate is never chosen.
                    double Len = Math.Sqrt(sqrLen);

                    dx /= Len;
                    dy /= Len;

                    if (filter(k))
                    {
                        // dot product - project (sectorDx,sectorDy) onto L
                        double align = dx * sectorDx + dy * sectorDy;
                        // Alignment is rounded to quarters. For direction (1,0) and a target at
                        // dx=3, dy=4, the unit vector is (.6,.8), so align = .6, then 2.4, then 2,
                        // then .5.
                        int quantize = 4;
                        align *= quantize;
                        align = Math.Round(align);
                        align /= quantize;
                        // After quantizing, only values of .25 or more pass. That needs a raw dot
                        // product above .125, which is roughly within 83 degrees of the requested
                        // direction.
                        if (align > .1f)
                        {
                            double sqrLen2 = sqrLen;
                            // A candidate replaces the best only when it is both at least as well
                            // aligned and strictly closer. The outcome can therefore depend on the
                            // order in which keys are visited.
                            if (align >= bestAlign && sqrLen2 < bestDist)
                            {
                                bestDist = sqrLen2;
                                retval = k;
                                bestAlign = align;
                            }
                        }
                    }
                }
            }

            return retval;

        }

        public bool LinkSelected(Guid linkId)
        {
            return Plex.IsLinkSelected(linkId);
        }

        /// <summary>
        /// Maps an absent focus to Guid.Empty, so callers compare against that rather than checking
        /// for null.
        /// </summary>
        public Guid FocusedThoughtId
        {
            get
            {
                if (!Plex.FocusedThoughtId.HasValue)
                    return Guid.Empty;
                return Plex.FocusedThoughtId.Value;
            }
        }

        public Stage Stage { get; protected set; }

        public ThoughtGraph ThoughtGraph { get; private set; }

        /// <summary>
        /// Returns true if and only if we have a visible node rep for the given thought id.
        /// </summary>
        public bool TryGetThoughtRep(Guid id, out ThoughtRep thoughtRep)
        {
            // Unlike ThoughtRepFromID, this reads the cache without a null check, so it needs
            // NewLists to have run.
            return thoughtLayoutCache.TryGetValue(id, out thoughtRep);
        }

        public IEnumerable<ThoughtRep> ThoughtReps
        {
            get
            {
                return thoughtLayoutCache.Values;
            }
        }

        /// <summary>
        /// A null rep is ignored. Poking the active thought focuses it, makes it the context item
        /// and pokes it, unless the poke was queued during an animation. Any other rep becomes the
        /// new active thought instead.
        /// </summary>
        public virtual void PokeThought(ThoughtRep rep, bool hasBeenEnqueuedDuringAnimation, bool isKeyboardInteraction)
        {
            if (rep == null)
                return;

            if (Plex.ActiveThoughtRep != null && Plex.ActiveThoughtRep.Thought.Id == rep.Thought.Id)
            {
                if (hasBeenEnqueuedDuringAnimation)
                    return;

                if (rep != null)
                {
                    // the exchange proper...
                    Plex.SetFocusedItem(rep.Thought);
                    Plex.SetContextItemToFocusedItem();
                    Plex.PokeFocusedThought(isKeyboardInteraction);
                }
            }
            else
                Plex.ActivateThought(rep.Thought.Id);
        }

        public bool NeedsActiveThoughtBounceInPlace { get; set; }

        /// <summary>
        /// Because the cache is keyed by thought id, an existing rep for the same thought is
        /// returned unchanged. Otherwise a copy of the given rep is stored and returned, with
        /// cloned set to true.
        /// </summary>
        public ThoughtRep GetOrCloneThoughtRep(ThoughtRep thoughtRep, out bool cloned)
        {
            if (thoughtLayoutCache.ContainsKey(thoughtRep.Thought.Id))
            {
                cloned = false;
                return thoughtLayoutCache[thoughtRep.Thought.Id];
            }
            else
            {
                cloned = true;

                var copy = new ThoughtRep(thoughtRep);
                thoughtLayoutCache.TryAdd(copy.Thought.Id, copy);
                return copy;
            }
        }

        /// <summary>
        /// Builds a rep with no link, default relation and uninitialized gates between two reps,
        /// and stores it under Guid.Empty. TryAdd keeps an already stored linkless rep, so in that
        /// case the returned rep is not the cached one. RemoveLinklessLinkRep clears the slot.
        /// </summary>
        public LinkRep CreateLinklessLinkRep(ThoughtRep thoughtRepA, ThoughtRep thoughtRepB)
        {
            var linklessLinkRep = new LinkRep(
                                              null,
                                              colors,
                                              LinkRep.GateLocation.Uninitialized,
                                              LinkRep.GateLocation.Uninitialized,
                                              default(LinkRelation),
                                              thoughtRepA,
                                              thoughtRepB,
                                              this)
            {
                isLinkless = true
            };

            linkLayoutCache.TryAdd(Guid.Empty, linklessLinkRep);

            return linklessLinkRep;
        }


        /// <summary>
        /// Returns true if and only if we have a visible link rep for the given link id.
        /// </summary>
        public bool TryGetLinkRep(Guid id, out LinkRep linkRep)
        {
            return linkLayoutCache.TryGetValue(id, out linkRep);
        }

        /// <summary>
        /// Returns true if and only if we have a visible SPRING rep for the given LINK ID.
        /// </summary>
        public bool TryGetSpringRep(Guid id, out SpringRep springRep)
        {
            LinkRep linkRep = null;
            if (linkLayoutCache.TryGetValue(id, out linkRep) && linkRep is SpringRep)
            {
                springRep = linkRep as SpringRep;
                return true;
            }

            springRep = null;
            return false;
        }

        /// <summary>
        /// Returns true if and only if we have a visible NODE rep for the given THOUGHT ID.
        /// </summary>
        public bool TryGetNodeRep(Guid id, out NodeRep nodeRep)
        {
            ThoughtRep thoughtRep = null;
            if (thoughtLayoutCache.TryGetValue(id, out thoughtRep) && thoughtRep is NodeRep)
            {
                nodeRep = thoughtRep as NodeRep;
                return true;
            }
            nodeRep = null;
            return false;
        }


        public bool HasThoughtRep(Guid id)
        {
            ThoughtRep discard = null;
            return TryGetThoughtRep(id, out discard);
        }


        public bool HasLinkRep(Guid id)
        {
            LinkRep discard = null;
            return TryGetLinkRep(id, out discard);
        }

        /// <summary>
        /// False before NewLists. LinkReps must not be read in that state.
        /// </summary>
        public bool HasLinkLayoutCache { get { return linkLayoutCache != null; } }

        /// <summary>
        /// Returns the link rep collection, if and only if HasLinkLayoutCache is true...
        /// </summary>
        public IEnumerable<LinkRep> LinkReps
        {
            get
            {
                return linkLayoutCache.Values;
            }
        }

        /// <summary>
        /// Shared by the four arrow-key methods. It makes the tuple visible and restarts from the
        /// focused thought when column 0 is set. It then moves to the nearest rep in the direction,
        /// or returns the visible tuple unchanged when there is none.
        /// </summary>
        private KeyNavTuple KNTbyDirection(KeyNavTuple knt, int dx, int dy)
        {
            knt = knt.CopyAndMakeVisible();

            var id = knt.KBthoughtId;
            if (knt.KBcol == 0)
            {
                knt = new KeyNavTuple(FocusedThoughtId);
                id = knt.KBthoughtId;
            }

            var id2 = GetClosestThoughtInDirection(dx, dy, id, (t) => true);
            if (id2 == new Guid())
                return knt;

            var knt2 = new KeyNavTuple(id2);
            bool again = false;
            // Pans one unit per pass until the target's center lies inside the middle half of the
            // stage, between 25% and 75% on each axis. PanOffset clamps to scrollBounds, so the
            // loop also stops once clamping prevents any further movement.
            do
            {
                again = false;
                var panBefore = PanOffset;
                var rep = ThoughtRepFromID(KeyNavToThoughtId(knt2));
                if (rep == null)
                    break;

                var center = rep.KeyNavCenter;

                // In ExpandedLayout the node's rects are recomputed for the current pan, and its
                // center is used without adding pan. Other layouts add PanOffset to get on-stage
                // coordinates.
                if (this is ExpandedLayout)
                {
                    var expRep = rep as NodeRep;
                    if (expRep != null)
                    {
                        expRep.RecomputeRects(PanOffset);
                    }
                }
                else
                {
                    center = new PointF(center.X + PanOffset.X, center.Y + PanOffset.Y);
                }

                // For a stage 800 wide and a center at X=650, the 600 limit is exceeded, so pan X
                // drops by 1 on each pass until the shifted center reaches 600.
                if (center.X > Stage.Width * .75f)
                {
                    again = true;
                    PanOffset = new PointF(PanOffset.X - 1, PanOffset.Y);
                }
                if (center.Y > Stage.Height * .75f)
                {
                    again = true;
                    PanOffset = new PointF(PanOffset.X, PanOffset.Y - 1);
                }
                if (center.X < Stage.Width * .25f)
                {
                    again = true;
                    PanOffset = new PointF(PanOffset.X + 1, PanOffset.Y);
                }
                if (center.Y < Stage.Height * .25f)
                {
                    again = true;
                    PanOffset = new PointF(PanOffset.X, PanOffset.Y + 1);
                }
                // If clamping absorbed every change this pass, the loop stops even when the target
                // is still outside the middle half.
                if (PanOffset.X == panBefore.X && PanOffset.Y == panBefore.Y)
                    again = false;
            }
            while (again);

            return knt2;
        }

        /// <summary>
        /// Screen Y grows downward, so "up" is dy = -1 and "down" is +1.
        /// </summary>
        public virtual KeyNavTuple KeyUp(KeyNavTuple knt)
        {
            return KNTbyDirection(knt, 0, -1);
        }

        public virtual KeyNavTuple KeyDown(KeyNavTuple knt)
        {
            return KNTbyDirection(knt, 0, 1);
        }

        public virtual KeyNavTuple KeyLeft(KeyNavTuple knt)
        {
            return KNTbyDirection(knt, -1, 0);
        }

        public virtual KeyNavTuple KeyRight(KeyNavTuple knt)
        {
            return KNTbyDirection(knt, 1, 0);
        }

        /// <summary>
        /// Subclasses can map a tuple to a thought differently. GetKBSelectedThoughtRep below reads
        /// KBthoughtId directly and does not use this mapping.
        /// </summary>
        public virtual Guid KeyNavToThoughtId(KeyNavTuple knt)
        {
            return knt.KBthoughtId;
        }

        public virtual ThoughtRep GetKBSelectedThoughtRep(KeyNavTuple knt)
        {
            ThoughtRep retval = null;
            thoughtLayoutCache.TryGetValue(knt.KBthoughtId, out retval);
            if (retval == null)
                return null;
            return retval;
        }

        private PointF panOffset;
        /// <summary>
        /// With no scrollBounds the value is stored as given and not copied to UserState. Otherwise
        /// each axis is clamped into the bounds and mirrored into Plex.UserState.PanOffset. With
        /// bounds Left -100, Right 0, Top -50, Bottom 0, the value (20,-70) becomes (0,-50).
        /// </summary>
        public PointF PanOffset
        {
            get
            {
                return panOffset;
            }

            set
            {
                if (scrollBounds == null)
                {
                    panOffset = value;
                    return;
                }

                var x = value.X;
                var y = value.Y;

                x = Math.Max(scrollBounds.Value.Left, x);
                y = Math.Max(scrollBounds.Value.Top, y);

                x = Math.Min(scrollBounds.Value.Right, x);
                y = Math.Min(scrollBounds.Value.Bottom, y);

                var newValue = new PointF(x, y);
                panOffset = newValue;
                Plex.UserState.PanOffset = newValue;
            }
        }

        /// <summary>
        /// Start point of the pan interpolation in AddToStage. It catches up to PanOffset once a
        /// frame with time of 1 or more is drawn.
        /// </summary>
        public PointF OldPanOffset { get; set; } // used only for animation

        /// <summary>
        /// Null means panning is unclamped. FromThoughtGraph sets PanOffset before any subclass
        /// logic runs, so that first value is clamped only if the subclass constructor already set
        /// bounds.
        /// </summary>
        protected RectangleF? scrollBounds;

        // Layout interface
        public string DisplayNameForThoughtId(Guid thoughtId)
        {
            if (displayNameMap.ContainsKey(thoughtId))
                return displayNameMap[thoughtId];
            return null;
        }

        // Layout interface
        public void SetDisplayNameForThought(Thought t, string displayName)
        {
            displayNameMap[t.Id] = displayName;
        }

        // Layout interface
        public int LayoutGenerationForThoughtId(Guid thoughtId)
        {
            if (genMap.ContainsKey(thoughtId))
                return genMap[thoughtId];
            return UNITIALIZED_LAYOUT_GENERATION;
        }

        //Layout interface
        public void SetLayoutGenerationForThoughtId(Guid thoughtId, int generation)
        {
            if (genMap.ContainsKey(thoughtId) && genMap[thoughtId] > generation)
                logger.Error(LogMessage.Create(string.Format("Did not expect to change layoutGeneration of a thought to a smaller value. Thought ID = {0}. Layout Type = {1}. Generations = {2}.", thoughtId, GetType().ToString(), Generations)));
            if (generation < 0)
                throw new Exception("Did not expect to set layoutGeneration of a thought to UNINITIALIZED (-1337)");
            genMap[thoughtId] = generation;
        }

        //Layout interface
        public void IfUninitializedSetLayoutGenerationForThoughtId(Guid thoughtId, int generation)
        {
            if (genMap.ContainsKey(thoughtId))
            {
                if (genMap[thoughtId] < 0)
                    genMap[thoughtId] = generation;
            }
            else
                genMap[thoughtId] = generation;
        }

        /// <summary>
        /// Recursively builds rep trees under individual for the given relation, recording each
        /// thought's generation and the list holding its rep. The lowest generation wins. If a
        /// thought first placed at gen 2 under B is later reached at gen 1, it is taken out of B's
        /// list, B gets StolenThoughts, and the thought is re-added under the new owner. Reaching
        /// it again at the same or a deeper generation is skipped, which also ends cycles such as
        /// A, then B, then A.
        /// </summary>
        protected void ConnectThoughtReps(ThoughtRep individual, List<Thought> thoughts, LinkRelation dir, int gen)
        {
            foreach (var thought in thoughts)
            {
                // A fresh rep is built for every visit. It is attached only when the generation
                // check below lets it through.
                var thoughtRep = new ThoughtRep(thought, dir, Plex.GetBrainSettings().Colors, this, Stage.FontName, Stage.FontSize, false, false, false, true);

                if (dir == LinkRelation.Jump)
                    thoughtRep.ShouldRepressPlusMinusTabs = true;

                if (thoughtsSeen.ContainsKey(thought.Id))
                {
                    if (thoughtsSeen[thought.Id] <= gen)
                        continue;

                    var origCount = thoughtsRelated[thought.Id].Count;
                    // Removes every rep of this thought from the list where it was last placed.
                    // StolenThoughts is set only if something was actually removed.
                    thoughtsRelated[thought.Id].RemoveAll((rep) => { return rep.Thought.Id == thought.Id; });

                    if (thoughtsRelated[thought.Id].Count != origCount)
                        thoughtsRelatedTo[thought.Id].StolenThoughts = true;
                }

                thoughtsSeen[thought.Id] = gen;

                // Only Child, Jump and Parent relations append to a list. Other relations still
                // record the generation and may expand the thought below.
                if (dir == LinkRelation.Child)
                {
                    if (individual.Children == null) individual.Children = new List<ThoughtRep>();
                    individual.Children.Add(thoughtRep);
                    thoughtsRelatedTo[thought.Id] = individual;
                    thoughtsRelated[thought.Id] = individual.Children;
                }
                else if (dir == LinkRelation.Jump)
                {
                    if (individual.Jumps == null) individual.Jumps = new List<ThoughtRep>();
                    individual.Jumps.Add(thoughtRep);
                    thoughtsRelatedTo[thought.Id] = individual;
                    thoughtsRelated[thought.Id] = individual.Jumps;
                }
                else if (dir == LinkRelation.Parent)
                {
                    if (individual.Parents == null) individual.Parents = new List<ThoughtRep>();
                    individual.Parents.Add(thoughtRep);
                    thoughtsRelatedTo[thought.Id] = individual;
                    thoughtsRelated[thought.Id] = individual.Parents;
                }
                // For a thought that has an expanded graph, the code fixes its generation if
                // unset, filters that graph's links using that generation, and collects its links.
                // It then descends one generation along the same relation. Jump thoughts are not
                // descended.
                var tg = Plex.GetExpandedThoughtGraph(thought);
                if (tg != null)
                {
                    IfUninitializedSetLayoutGenerationForThoughtId(thought.Id, gen);
                    tg.SetGenerationsAndFilterOneWayLinks(Plex.SafeOneWayLinkSources, this, LayoutGenerationForThoughtId(thought.Id), Plex.ContextSensitive);

                    var comparison = GetThoughtSorter();

                    foreach (Link L in tg.Links)
                        LinkSet.Add(L);

                    if (dir == LinkRelation.Child)
                    {
                        tg.Children.Sort(comparison);
                        ConnectThoughtReps(thoughtRep, tg.Children, LinkRelation.Child, gen + 1);
                    }

                    if (dir == LinkRelation.Parent)
                    {
                        tg.Parents.Sort(comparison);
                        ConnectThoughtReps(thoughtRep, tg.Parents, LinkRelation.Parent, gen + 1);
                    }
                }
            }
        }

        #region Spaces Between Lists
        /// <summary>
        /// Leaves room for the past-thoughts strip, which is 1.5 thought heights. That room is also
        /// kept when Plex or its helper is missing. For a height of 600, font size 16 and spacing
        /// 0, thoughtHeight is 24.8, so the result is 600 - 37.2 = 562.8.
        /// </summary>
        protected float mainAreaHeight
        {
            get
            {
                var pastThoughtSpace = (this.Plex == null || this.Plex.PlexUiHelper == null || this.Plex.PlexUiHelper.ShouldShowPastThoughts()) ? thoughtHeight * 1.5f : 0;
                return Stage.Height - pastThoughtSpace;
            }
        }

        /// <summary>
        /// With vertPadding at .1 this is .15 thought heights, which is 3.72 at font size 16.
        /// </summary>
        protected float areaSpacerHeight
        {
            get
            {
                return thoughtHeight * (1.5f * vertPadding);
            }
        }

        protected float areaSpacerWidth
        {
            get
            {
                return thoughtHeight * .35f;
            }
        }
        #endregion Spaces Between Lists



        /// <summary>
        /// These read the rectangle assigned in FromThoughtGraph.
        /// </summary>
        protected float width { get { return bounds.Width; } }
        protected float vertOffset { get { return bounds.Top; } }
        protected float height { get { return bounds.Height; } }



        /// <summary>
        /// Falls back to a fixed font name when no Stage is attached yet.
        /// </summary>
        protected string fontname
        {
            get
            {
                if (Stage != null)
                    return Stage.FontName;

                return "Comic Sans";
            }
        }

        /// <summary>
        /// Falls back to 16 without a Stage. It is virtual so subclasses can scale text.
        /// </summary>
        protected virtual float fontsize
        {
            get
            {
                if (Stage != null)
                    return Stage.FontSize;

                return 16.0f;
            }
        }


        public static float vertPadding { get { return .1f; } }
        /// <summary>
        /// This works out to .65.
        /// </summary>
        public static float leftRightPadding { get { return .5f + 1.5f * vertPadding; } }
        /// <summary>
        /// This works out to 1.55 plus thoughtSpacing.
        /// </summary>
        public static float tightness { get { return 1f + vertPadding + .45f + thoughtSpacing; } }
        /// <summary>
        /// Static, so FromThoughtGraph's assignment changes the heights of every Layout instance,
        /// not only the new one.
        /// </summary>
        protected static float thoughtSpacing { get; private set; }
        public int Generations { get; protected set; }

        /// <summary>
        /// Includes spacing: at font size 16 with spacing .5 this is 2.05 × 16 = 32.8, while
        /// thoughtHeight stays at 1.55 × 16 = 24.8.
        /// </summary>
        public float thoughtHeightWithSpacing
        {
            get
            {
                return tightness * fontsize;
            }
        }

        public float thoughtHeight
        {
            get
            {
                return (tightness - thoughtSpacing) * fontsize;
            }
        }

        public static float GetThoughtHeight(float fontsize)
        {
            return (tightness - thoughtSpacing) * fontsize;
        }

        /// <summary>
        /// Uses the spaced height, multiplied by 2.5 when more than one generation is shown. At
        /// font size 16, spacing 0 and two generations that is 1.55 × 2.5 × 16 = 62.
        /// </summary>
        public float thoughtHeightMaybeBig
        {
            get
            {
                float retval = tightness;
                if (Generations > 1)
                    retval *= 2.5f;

                return retval * fontsize;
            }
        }
        #region Utils
        /// <summary>
        /// Each column is five thought heights wide, the count is rounded down to even, and the
        /// minimum is 2. With thoughtHeight 24.8, width 800 gives 6.45, so 6. Width 900 gives 7,
        /// reduced to 6. Zero or negative widths give 2.
        /// </summary>
        public int GetMaxColumnsForWidth(float width)
        {
            var retval = (int)(width / (thoughtHeight * 5));
            if ((retval % 2) != 0)
                retval--;
            retval = Math.Max(retval, 2);
            return retval;
        }
        #endregion Utils



        /// <summary>
        /// Replaces the graph and both caches with empty ones, discarding every existing rep, and
        /// resets the primary-link pairs. Cache-reading members need this to have run.
        /// </summary>
        public void NewLists()
        {
            ThoughtGraph = new ThoughtGraph(true);
            thoughtLayoutCache = new ConcurrentDictionary<Guid, ThoughtRep>();
            linkLayoutCache = new ConcurrentDictionary<Guid, LinkRep>();
            primaryLinksAB = new HashSet<KeyValuePair<Guid, Guid>>();
        }


        protected HashSet<KeyValuePair<Guid, Guid>> primaryLinksAB;

        /// <summary>
        /// Both orders are stored, so a lookup in either order finds the pair.
        /// </summary>
        protected void AddPrimaryLink(Guid a, Guid b)
        {
            primaryLinksAB.Add(new KeyValuePair<Guid, Guid>(a, b));
            primaryLinksAB.Add(new KeyValuePair<Guid, Guid>(b, a));
        }

        public bool IsPrimaryLink(Guid a, Guid b)
        {
            // order independent
            return primaryLinksAB.Contains(new KeyValuePair<Guid, Guid>(a, b)) ||
                   primaryLinksAB.Contains(new KeyValuePair<Guid, Guid>(a, b));
        }

        /// <summary>
        /// With no primary pairs recorded, existing IsSecondaryLink flags are left as they are.
        /// Otherwise every link rep is marked primary exactly when its endpoint pair was
        /// registered.
        /// </summary>
        protected virtual void SetPrimaryAndSecondaryLinkStyles()
        {
            // bail early if there are no primary links: everything stays width-two
            if (primaryLinksAB.Count == 0)
                return;

            foreach (var L in LinkReps)
            {
                if (IsPrimaryLink(L.taId, L.tbId))
                    L.IsSecondaryLink = false;
                else
                    L.IsSecondaryLink = true;
            }
        }

        public Plex Plex { get; protected set; }
        public RectangleF bounds { get; private set; }


        public Comparison<Thought> GetThoughtSorter()
        {
            return thoughtSorter.GetThoughtSorter();
        }

        public Comparison<KeyValuePair<Thought, T>> GetPairsThoughtSorter<T>()
        {
            return thoughtSorter.GetPairsThoughtSorter<T>();
        }



        /// <summary>
        /// Builds and lays out a layout of the given type. Order matters: spacing and sorter must
        /// exist before LayoutThoughts measures and sorts, and reps must exist before LayoutLinks
        /// can connect them. The graph's four lists are sorted in place, so the caller's graph is
        /// changed.
        /// </summary>
        public static Layout FromThoughtGraph<AnyLayoutType>(
                                                            Plex plex,
                                                            Stage stage,
                                                            int[] scrollOffsets,
                                                            ThoughtGraph tg,
                                                            PointF oldLayoutPanOffset,
                                                            int generations,
                                                            float activeThoughtRatio,
                                                            BrainSettings.ColorSettings colors,
                                                            float thoughtSpacing,
                                                            RectangleF bounds,
                                                            bool activeThoughtChanged,
                                                            SortMethod thoughtSortMethod,
                                                            ThoughtTypeTree thoughtTypeTree
                                                            ) where AnyLayoutType : Layout, new()

        {
            var hotspotter = new Hotspotter();

            var at = tg.ActiveThought;

            var layout = new AnyLayoutType();

            layout.bounds = bounds;

            layout.ThoughtGraph = tg;

            // Old and current pan both start at the previous layout's pan, so the pan does not
            // animate until something changes it.
            layout.PanOffset = layout.OldPanOffset = oldLayoutPanOffset;

            layout.Stage = stage;
            layout.Plex = plex;
            layout.activeThoughtRatio = activeThoughtRatio;
            layout.Generations = generations;
            layout.colors = colors;
            // A static assignment, shared by all layouts; see thoughtSpacing.
            Layout.thoughtSpacing = thoughtSpacing;
            layout.thoughtSorter = new ThoughtSorter(thoughtSortMethod, thoughtTypeTree, layout);


            var comparison = layout.GetThoughtSorter();

            tg.Siblings.Sort(comparison);
            tg.Children.Sort(comparison);
            tg.Jumps.Sort(comparison);
            tg.Parents.Sort(comparison);

            // Generation 0 marks the active level. Deeper levels are numbered by
            // ConnectThoughtReps.
            layout.LayoutThoughts(scrollOffsets, 0, activeThoughtChanged);

            // Each rep is reset with its current selection state once all reps exist.
            foreach (var thoughtRep in layout.thoughtLayoutCache.Values)
            {
                thoughtRep.ResetThought(
                                        thoughtRep.Thought,
                                        layout,
                                        plex.IsThoughtSelected(thoughtRep.Thought.Id),
                                        -1);

            }

            // Runs last so that only links whose endpoints both got reps become link reps.
            layout.LayoutLinks();

            return layout;
        }

        /// <summary>
        /// Child links leave A from the south and enter B from the north, and Parent links do the
        /// reverse. For jumps between two non-active reps, each end faces east if its rep's
        /// direction is Jump and west otherwise. If A is active and B is a jump rep, A is west and
        /// B is east. Relations other than these three leave both gates Uninitialized.
        /// </summary>
        public virtual void ComputeLinkGates(ThoughtRep ta, ThoughtRep tb, LinkRelation dir, out LinkRep.GateLocation gateA, out LinkRep.GateLocation gateB)
        {
            // default/fallback behavior if the link relation is something unexpected
            gateA = LinkRep.GateLocation.Uninitialized;
            gateB = LinkRep.GateLocation.Uninitialized;

            if (dir == LinkRelation.Child)
            {
                gateA = LinkRep.GateLocation.South;
                gateB = LinkRep.GateLocation.North;
            }
            else if (dir == LinkRelation.Parent)
            {
                gateA = LinkRep.GateLocation.North;
                gateB = LinkRep.GateLocation.South;
            }
            else if (dir == LinkRelation.Jump)
            {
                if (ta.Thought.Id != ThoughtGraph.ActiveThought.Id && tb.Thought.Id != ThoughtGraph.ActiveThought.Id)
                {
                    gateA = ta.Direction == LinkRelation.Jump ? LinkRep.GateLocation.East : LinkRep.GateLocation.West;
                    gateB = tb.Direction == LinkRelation.Jump ? LinkRep.GateLocation.East : LinkRep.GateLocation.West;
                }
                else
                {
                    gateA = ThoughtGraph.ActiveThought.Id == ta.Thought.Id ? LinkRep.GateLocation.West : LinkRep.GateLocation.East;
                    gateB = LinkRep.GateLocation.West;

                    if (tb.Direction == LinkRelation.Jump)
                        gateB = LinkRep.GateLocation.East;

                    // When B is the active thought and A is not a jump rep, both ends use the west
                    // gate, overriding the values above.
                    if (ta.Direction != LinkRelation.Jump && ThoughtGraph.ActiveThought.Id == tb.Thought.Id)
                    {
                        gateA = LinkRep.GateLocation.West;
                        gateB = LinkRep.GateLocation.West;
                    }
                }
            }

        }

        public Guid ActiveThoughtId { get { return ThoughtGraph.ActiveThought.Id; } }

        /// <summary>
        /// Default is to relayout on every resize. Subclasses can opt out.
        /// </summary>
        public virtual bool RelayoutNeededOnResize()
        {
            return true;
        }

        /// <summary>
        /// Null-safe even before NewLists has run, and returns null for unknown ids.
        /// </summary>
        public ThoughtRep ThoughtRepFromID(Guid id)
        {
            if (thoughtLayoutCache == null)
                return null;

            if (thoughtLayoutCache.ContainsKey(id))
                return thoughtLayoutCache[id];

            return null;
        }


        #region Helpers

        /// <summary>
        /// Adds reps for graph links that have none, but only when both endpoints already have
        /// reps. Node endpoints get no plain LinkRep. An ExpandedLayout with two node endpoints
        /// gets a spring instead. New plain reps are marked secondary. Returns true only when a
        /// plain rep was added; springs do not count.
        /// </summary>
        public bool SyncMissingLinks(ThoughtGraph tg)
        {
            var retval = false;
            foreach (var link in tg.Links)
            {
                LinkRep rep = null;
                if (TryGetLinkRep(link.Id, out rep))
                {
                    continue;
                }

                if (thoughtLayoutCache.ContainsKey(link.ThoughtIdA) && thoughtLayoutCache.ContainsKey(link.ThoughtIdB))
                {
                    var taRep = thoughtLayoutCache[link.ThoughtIdA];
                    var tbRep = thoughtLayoutCache[link.ThoughtIdB];

                    if (taRep is NodeRep || tbRep is NodeRep)
                    {
                        if (taRep is NodeRep && tbRep is NodeRep && this is ExpandedLayout)
                        {
                            // new logic: add springs for dynamically created links when
                            // animating active model...
                            (this as ExpandedLayout).TrackThoughtGraph(tg);
                            (this as ExpandedLayout).AddSpring(link, (NodeRep)taRep, (NodeRep)tbRep, colors, true);
                        }

                        continue;
                    }

                    LinkRep.GateLocation gateA, gateB;
                    ComputeLinkGates(taRep, tbRep, link.Relation, out gateA, out gateB);

                    var newRep = new LinkRep(link, colors, gateA, gateB, link.Relation, taRep, tbRep, this);
                    newRep.IsSecondaryLink = true;
                    linkLayoutCache[newRep.linkId] = newRep;
                    retval = true;
                }
            }
            return retval;
        }

        /// <summary>
        /// When false, SetClipRectangle leaves the stage clip untouched.
        /// </summary>
        public bool ShouldUseClipRectangle { get; set; }
        public void SetClipRectangle()
        {
            if (ShouldUseClipRectangle)
            {
                Stage.ClipRectangle = Plex.CurrentMainLayoutBounds;
            }
        }

        /// <summary>
        /// Relies on AddInvisibleBackgroundRect having left the fill and stroke transparent. The
        /// extra full-stage rect collides only within the main layout bounds, handles pan, click
        /// and zoom, and sits on LAYER_ZONES, above the thought and link layers.
        /// </summary>
        protected void AddBackgroundPanAndScrollRectangles()
        {
            AddInvisibleBackgroundRect();

            Stage.CreateRectangle(Stage.Bounds, 0, 0)
                 .WithRectCollider(Plex.CurrentMainLayoutBounds, 0, Modality.Pan | Modality.Click | Modality.Zoom)
                 .WithInteraction(GetFactory<PanInteractFactory>().Create())
                 .AddToLayer(LAYER_ZONES);
        }

        /// <summary>
        /// Expired reps are collected first and then removed, rather than being removed while the
        /// keys are being walked. Pan is interpolated from OldPanOffset, and each rep is drawn at
        /// that offset.
        /// </summary>
        public virtual void AddToStage(Stage stage, float time)
        {
            // Once the animation finishes, the old pan catches up, so later frames draw at the
            // final pan.
            if (time >= 1)
                OldPanOffset = PanOffset;

            // clean out any thought reps whose expiration flags are set
            var toRemove = new List<Guid>();
            foreach (var k in thoughtLayoutCache.Keys)
            {
                if (thoughtLayoutCache[k].IsExpired)
                    toRemove.Add(k);
            }
            var numToRemove = toRemove.Count;
            foreach (var k in toRemove)
            {
                thoughtLayoutCache.TryRemove(k);
            }

            SetClipRectangle();

            var diampanOffset = InterpolatePoint(OldPanOffset, PanOffset, time);

            var hoverThought = Plex.HoverItem as Thought;
            foreach (var rep in thoughtLayoutCache.Values)
            {
                // 4 equals LAYER_THOUGHTS_RECTS. A dragged rep moves to the overlay rect layer so
                // it draws above the others.
                int offsetRects = 4;
                if (Plex.IsDragging(rep))
                    offsetRects = LAYER_THOUGHTS_OVERLAY_RECTS;

                rep.AddToStage(this, Plex, hoverThought, stage, time, diampanOffset, offsetRects, 0);
            }


            var ptz = new PointF(0, 0);

            foreach (var linkRep in linkLayoutCache.Values)
            {
                linkRep.AddToStage(ptz, Plex, stage, time, 1);
            }

            // The clip is cleared even if SetClipRectangle left it unset.
            stage.ClipRectangle = null;
        }

        /// <summary>
        /// Drops reps that animated down to a width of at most 1 and asks every rep to expire. It
        /// then saves the survivors' animation fields as the start of the next animation. Link reps
        /// are dropped when either endpoint is flagged expired, even if that endpoint was already
        /// removed from the cache. The rest have their opacity recomputed.
        /// </summary>
        public void AnimationCleanup()
        {
            var removeTheseThoughtReps = new List<Guid>();
            foreach (var thoughtRep in thoughtLayoutCache.Values)
            {
                // Only reps with a saved old rect are candidates for the width check.
                var rectOld = thoughtRep.RectOld;
                if (rectOld != null)
                {
                    var rsize = thoughtRep.Rect;
                    if (rsize.Width <= 1)
                    {
                        removeTheseThoughtReps.Add(thoughtRep.Thought.Id);
                    }
                }

                thoughtRep.TryExpire();
            }
            var numToRemove = removeTheseThoughtReps.Count;
            foreach (var k in removeTheseThoughtReps)
            {
                thoughtLayoutCache.TryRemove(k);
            }

            foreach (var thoughtRep in thoughtLayoutCache.Values)
            {
                thoughtRep.SaveOldAnimationFields();
            }

            var removeTheseLinkReps = new List<Guid>();
            foreach (var linkId in linkLayoutCache.Keys)
            {
                LinkRep linkRep = linkLayoutCache[linkId];
                if (linkRep.ThoughtRepA.IsExpired || linkRep.ThoughtRepB.IsExpired)
                {
                    removeTheseLinkReps.Add(linkId);
                }
            }

            var numtoremove2 = removeTheseLinkReps.Count;

            foreach (var k in removeTheseLinkReps)
            {
                linkLayoutCache.TryRemove(k);
            }

            foreach (var linkRep in linkLayoutCache.Values)
            {
                linkRep.RecomputeOpacity(1);
            }
        }

        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Client.Plex.Layouts");

        /// <summary>
        /// Shrinks the text one cut at a time: take the prefix at a platform-approved cut point,
        /// add an ellipsis, and remeasure until the width is strictly under maxWid. If every
        /// character is 10 wide and the ellipsis is 10 wide, "abcdefgh" with maxWid 65 measures 80,
        /// then 80, then 70, then 60, so "abcde…" is returned with width 60.
        /// </summary>
        public static KeyValuePair<SizeF, string> GetStrSize(Stage stage, float maxWid, string origname, string fontname, float fontsize)
        {
            int cutTo = origname.Length;
            float wid;
            float hei;
            string name = origname;
            var success = false;
            while (true)
            {
                var result = stage.PlatformGraphics.MeasureText(name, fontname, fontsize);
                wid = result.Width;
                hei = result.Height;

                if (wid < maxWid)
                {
                    success = true;
                    break;
                }

                cutTo--;
                // At three characters or fewer it gives up and returns the first three characters
                // without an ellipsis. The width is reported as maxWid, and the height is the one
                // measured on the last try.
                if (cutTo <= 3)
                {
                    name = origname.Substring(0, Math.Min(origname.Length, 3));
                    break;
                }

                cutTo = stage.PlatformGraphics.ValidateCutPoint(origname, cutTo);
                name = origname.Substring(0, cutTo);
                name += ELLIPSIS_STRING;
            }
            if (!success)
            {
                wid = maxWid;
            }

            return new KeyValuePair<SizeF, string>(new SizeF(wid, hei), name);
        }

        /// <summary>
        /// Leaves the Stage fill and stroke transparent. Two invisible full-stage rects on the
        /// background layer each get their own pan interaction, one answering clicks and one
        /// answering zoom.
        /// </summary>
        protected void AddInvisibleBackgroundRect()
        {
            Stage.FillColor = Color.Transparent;
            Stage.StrokeColor = Color.Transparent;
            var rect = new RectangleF(0, 0, Stage.Width, Stage.Height);
            Stage.CreateRectangle(rect, 0, 0)
                 .WithRectCollider(rect, 0, Modality.Click)
                 .WithInteraction(GetFactory<PanInteractFactory>().Create())
                 .AddToLayer(LAYER_BACKGROUND);
            Stage.CreateRectangle(rect, 0, 0)
                 .WithRectCollider(rect, 0, Modality.Zoom)
                 .WithInteraction(GetFactory<PanInteractFactory>().Create())
                 .AddToLayer(LAYER_BACKGROUND);
        }

        public override string ToString()
        {
            // Both caches must exist, since their counts are read directly.
            return $"[{GetType()} : thoughts: {thoughtLayoutCache.Count}, links: {linkLayoutCache.Count}]";
        }
        #endregion

        /// <summary>
        /// Removes the single rep that CreateLinklessLinkRep stores under Guid.Empty, if there is
        /// one.
        /// </summary>
        public void RemoveLinklessLinkRep()
        {
            linkLayoutCache.TryRemove(Guid.Empty);
        }

        /// <summary>
        /// Prepares this layout's reps to animate from the previous layout. Reps the layouts share
        /// keep their animation state. New reps grow from a related rep, and vanished reps are
        /// adopted into this layout so they can shrink away. The thought pass must come before the
        /// link pass, so that adopted link reps can be re-pointed at adopted thought reps.
        /// </summary>
        public void CalculateLayoutAnimationChanges(Stage stage, Layout oldLayout)
        {
            if (oldLayout == null)
                return;

            // if new list type
            if (this is NormalLayout || (this is MindmapLayout && (ActiveThoughtId != oldLayout.ActiveThoughtId || !(oldLayout is MindmapLayout))))
            {
                panOffset = new PointF(0, 0);
            }

            var hs = new Hotspotter();

            var currentLayout = this;

            // An interrupted animation is first finished on the old layout, so its collapsed or
            // expired reps are not carried over.
            if (Plex.IsAnimating)
            {
                oldLayout.AnimationCleanup();
            }

            #region Do Appear and Disappear Animations
            // Only reps that belong to this layout are visited here. Adopted old reps are added
            // later, so they are never treated as appearing.
            foreach (var a in currentLayout.thoughtLayoutCache.Keys)
            {
                var tr = currentLayout.thoughtLayoutCache[a];
                if (oldLayout.thoughtLayoutCache.ContainsKey(tr.Thought.Id))
                {
                    var oldRep = oldLayout.thoughtLayoutCache[tr.Thought.Id];
                    tr.CopyAnimationFieldsFrom(oldRep);
                }
                else
                {
                    // based on links: start where you're going to
                    var relatedThoughtGraph = Plex.GetFastRelated(tr.Thought, true);
                    // The related thought is preferably one visible in the old layout, falling
                    // back to one visible in this layout.
                    var relatedOld = relatedThoughtGraph.GetPreferredVisibleRelation(guid =>
                        {
                            return oldLayout.thoughtLayoutCache.ContainsKey(guid);
                        });
                    if (relatedOld == new Guid())
                    {
                        relatedOld = relatedThoughtGraph.GetPreferredVisibleRelation(guid =>
                        {
                            return currentLayout.thoughtLayoutCache.ContainsKey(guid);
                        });
                    }
                    // The default start is a 1 by 1 rect at the stage center, or at the rep's own
                    // center for Linear and Vertical layouts. A related rep's rect overrides that,
                    // taken from the old layout first.
                    var startPosition = new RectangleF(stage.Width / 2f, stage.Height / 2f, 1, 1);
                    if (currentLayout != null)
                    {
                        if(currentLayout is LinearLayout || currentLayout is VerticalLayout)
                        {
                            startPosition = new RectangleF(tr.Center.X, tr.Center.Y, 1, 1);
                        }
                    }
                    if (oldLayout.thoughtLayoutCache.ContainsKey(relatedOld))
                    {
                        startPosition = oldLayout.thoughtLayoutCache[relatedOld].Rect;
                    }
                    else if (currentLayout.thoughtLayoutCache.ContainsKey(relatedOld))
                    {
                        startPosition = currentLayout.thoughtLayoutCache[relatedOld].Rect;
                    }
                    tr.MakeAppearFromCenterOf(startPosition);
                }
            }
            foreach (var a in oldLayout.thoughtLayoutCache.Keys)
            {
                var tr = oldLayout.thoughtLayoutCache[a];
                if (!currentLayout.thoughtLayoutCache.ContainsKey(tr.Thought.Id))
                {
                    // old layout: check the value after the change and if it's not present in "(probable) old = "new" layout thoughtreps,
                    // then instead go to the "new-new" layout position, rather than snapping back to the old/oldold position to disappear
                    currentLayout.thoughtLayoutCache[tr.Thought.Id] = tr;
                    tr.SaveOldAnimationFields();

                    var relatedOld = Guid.Empty;
                    try
                    {
                        var relatedThoughtGraph = Plex.GetFastRelated(tr.Thought, true);
                        // The lookup order is reversed from the appear case: a relation visible in
                        // the new layout is preferred as the destination.
                        relatedOld = relatedThoughtGraph.GetPreferredVisibleRelation(guid =>
                            {
                                return currentLayout.thoughtLayoutCache.ContainsKey(guid);
                            });
                        if (relatedOld == new Guid())
                        {
                            relatedOld = relatedThoughtGraph.GetPreferredVisibleRelation(guid =>
                            {
                                return oldLayout.thoughtLayoutCache.ContainsKey(guid);
                            });
                        }
                    }
                    catch (PrivateThoughtException)
                    {
                        // private thoughts whose relatives are hidden will get upset by this at some point (not critical);
                        // the run-time seems to be okay though!
                    }
                    var destPosition = new RectangleF(stage.Width / 2f, stage.Height / 2f, 1, 1);
                    if (currentLayout != null)
                    {
                        if (currentLayout is LinearLayout || currentLayout is VerticalLayout)
                        {
                            destPosition = new RectangleF(tr.Center.X, tr.Center.Y, 1, 1);
                        }
                    }
                    if (currentLayout.thoughtLayoutCache.ContainsKey(relatedOld))
                    {
                        destPosition = currentLayout.thoughtLayoutCache[relatedOld].Rect;
                    }
                    else if (oldLayout.thoughtLayoutCache.ContainsKey(relatedOld))
                    {
                        destPosition = oldLayout.thoughtLayoutCache[relatedOld].Rect;
                    }
                    tr.MakeDisappearToCenterOf(destPosition);
                }
            }
            #endregion

            #region Link Appear and Disappear Animations
            if (oldLayout == currentLayout)
            {
                throw new Exception("why are these shared? they should be copied and not the same reference, if necessary");
            }

            // Old link reps that are not dead and have no counterpart here are adopted. Each end
            // is re-pointed to this layout's rep for the same thought when one exists, including
            // thought reps adopted in the loop above.
            foreach (var a in oldLayout.linkLayoutCache.Keys)
            {
                var lr = oldLayout.linkLayoutCache[a];
                if (Plex.IsLinkDead(lr.linkId))
                {
                    continue;
                }

                if (!currentLayout.linkLayoutCache.ContainsKey(lr.linkId))
                {
                    currentLayout.linkLayoutCache[lr.linkId] = lr;
                    if (currentLayout.thoughtLayoutCache.ContainsKey(lr.ThoughtRepA.Thought.Id))
                    {
                        lr.SetThoughtRepA(currentLayout.thoughtLayoutCache[lr.ThoughtRepA.Thought.Id]);
                    }
                    if (currentLayout.thoughtLayoutCache.ContainsKey(lr.ThoughtRepB.Thought.Id))
                    {
                        lr.SetThoughtRepB(currentLayout.thoughtLayoutCache[lr.ThoughtRepB.Thought.Id]);
                    }
                }
            }


            #endregion

            // Runs after adoption, so adopted link reps are styled too.
            SetPrimaryAndSecondaryLinkStyles();
        }

        /// <summary>
        /// Creates a rep, with gates from ComputeLinkGates, for each collected link whose endpoints
        /// both have reps. Links with a missing endpoint are skipped, and existing reps for the
        /// same link id are kept. Colors come from Plex's brain settings, not from the colors
        /// field.
        /// </summary>
        public virtual void LayoutLinks()
        {
            var colors = this.Plex.GetBrainSettings().Colors;
            foreach (Link link in LinkSet)
            {
                var taId = link.ThoughtIdA;
                var tbId = link.ThoughtIdB;

                // need to ensure ThoughtReps exist for both thoughts connected by a given link before
                // creating a link rep for a connection between them...
                if (thoughtLayoutCache.ContainsKey(taId) && thoughtLayoutCache.ContainsKey(tbId))
                {

                    if (linkLayoutCache.ContainsKey(link.Id))
                    {
                        continue;
                    }

                    var taRep = thoughtLayoutCache[taId];
                    var tbRep = thoughtLayoutCache[tbId];

                    LinkRep.GateLocation gateA, gateB;
                    ComputeLinkGates(taRep, tbRep, link.Relation, out gateA, out gateB);
                    var newRep = new LinkRep(link, colors, gateA, gateB, link.Relation, taRep, tbRep, this);
                    linkLayoutCache[link.Id] = newRep;
                }
            }
        }
    }
}
