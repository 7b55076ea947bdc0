/*
 * Holds the shared machinery that concrete layouts build on: it keeps a scene of drawing thoughts
 * and drawing links keyed by id, turns thought graphs into that scene, and draws, steps and
 * animates it. Create sets a new layout up, sorts the root graph's lists, calls the subclass's
 * LayoutThoughts (which can use BuildDrawingThoughts), initializes every drawing thought and then
 * adds the links. Initialize must have created the dictionaries before the members that read them
 * are used. Draw and Advance are then called per frame, and TransitionFrom hands thoughts and
 * links over from the previous layout. Keyboard navigation (Navigate*) picks neighbours by
 * direction with FindNeighbour and then moves PanOffset, which is clamped to _panBounds when those
 * are set.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.Client.Visual.Devices;
using WelreLio.Client.Visual.Layouts.Elements;
using WelreLio.Core;
using WelreLio.Core.Styles;
using WelreLio.Core.Thoughts;
using WelreLio.Core.Thoughts.Graphs;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Visual.Layouts
{
    /// <summary>
    /// Base class for layouts that arrange and draw thoughts and their links
    /// </summary>
    public abstract class BaseLayout : ILayout
    {
        #region CONSTANTS

        /// <summary>
        /// Constant, that defines size of the titles
        /// </summary>
        public const float TitleSizeFactor = 0.2f;

        /// <summary>
        /// Multiplied by Canvas.FontSize in PrepareDrawing to give the outer circle's stroke width;
        /// at font size 20 the stroke is 6.
        /// </summary>
        private const float OutlineWidthFactor = 0.3f;

        /// <summary>
        /// Radius factors for the two circles PrepareDrawing draws around a thought: at font size
        /// 20 the outer circle has radius 16 and the inner circle, using InnerCircleFactor, has
        /// radius 3.
        /// </summary>
        private const float OuterCircleFactor = 0.8f;

        private const float InnerCircleFactor = 0.15f;

        /// <summary>
        /// Alpha passed to BrainColors.WithAlpha in PrepareDrawing. It is applied after the
        /// default, theme or missing-thought colour has been chosen, so each of those cases gets
        /// it.
        /// </summary>
        private const int ThoughtAlpha = 175;

        public const byte InactiveActivation = 84;

        public const int DrawModeSimple = 0;
        public const int DrawModeNormal = 1;
        public const int DrawModeWithLinks = 2;
        public const int DrawModeNoDevices = 3;
        public const int DrawModeNoColorOverrides = 4;
        public const int DrawModeOnlyNew = 5;
        public const int DrawModeOnlyActive = 6;
        public const int DrawModeNewAndActive = 7;
        public const int DrawModeSelectedGroup = 7;
        public const int DrawModeButtons = 8;

        /// <summary>
        /// Layer numbers given to OnLayer/AtLayer. PrepareDrawing uses LayerThoughtCircles, Draw
        /// uses LayerHighlightedThoughts and DrawFrame uses LayerOverlay. Some names share a value
        /// (LayerThoughts and LayerThoughtShapes, LayerIcons and LayerBadges), so each pair
        /// addresses the same layer.
        /// </summary>
        public const int LayerLinks = 9;
        public const int LayerLinkLabels = 10;
        public const int LayerThoughts = 11;
        public const int LayerThoughtShapes = 11;
        public const int LayerThoughtCircles = 12;
        public const int LayerHighlightedThoughts = 13;
        public const int LayerLabels = 14;
        public const int LayerLabelBackgrounds = 15;
        public const int LayerIcons = 16;
        public const int LayerBadges = 16;
        public const int LayerSelection = 17;
        public const int LayerOverlay = 18;
        public const int ErrorCircularParent = 19;
        public const int ErrorCircularChild = 20;
        public const int LayerTooltip = 21;
        public const int LayerButtons = 22;
        public const int LayerTopmost = 23;

        public const int SortNone = 0;
        public const int SortByName = 1;
        public const int SortByNameDescending = 2;
        public const int SortByCreated = 3;
        public const int SortByCreatedDescending = 4;
        public const int SortByModified = 5;
        public const int SortByModifiedDescending = 6;

        #endregion

        /// <summary>
        /// Scene stores: thoughts keyed by thought id, links keyed by link id, with Guid.Empty
        /// reserved for the single temporary link. Both stay null until Initialize runs, and
        /// IsInitialized tests the link store.
        /// </summary>
        protected ConcurrentDictionary<Guid, DrawingThought> _drawingThoughts;
        protected ConcurrentDictionary<Guid, DrawingLink> _drawingLinks;
        public bool IsLocked;
        /// <summary>
        /// When set, the PanOffset setter clamps each new offset into this rectangle and also
        /// pushes it to Brain.View. When null, offsets are stored unclamped and Brain is not
        /// touched.
        /// </summary>
        protected RectangleF? _panBounds;
        private PointF _panOffset;
        /// <summary>
        /// Returned by GetHops for ids without an entry. Because it is negative, SetHopsIfUndefined
        /// treats it like a missing entry and overwrites it.
        /// </summary>
        public const int UndefinedHop = -1337;
        protected Theme _style;
        protected ThoughtSorter _sorter;
        /// <summary>
        /// HideLink stores every hidden pair in both orders, so a lookup of (first, second) also
        /// finds a pair that was hidden as (second, first).
        /// </summary>
        protected HashSet<KeyValuePair<Guid, Guid>> _hiddenLinks;

        /// <summary>
        /// Create calls this once, after sorting the root graph lists and before initializing
        /// drawing thoughts and creating links. An implementation therefore has to fill
        /// _drawingThoughts, and it fills _links through BuildDrawingThoughts, for the later steps
        /// to find anything.
        /// </summary>
        public abstract void LayoutThoughts(int[] thoughtCounts, int startIndex, bool animate);

        private static PointF Lerp(PointF from, PointF to, double amount)
        {
            // Linear interpolation: amount 0 gives from, 1 gives to. For example, from (0,0) to
            // (10,20) at 0.25 gives (2.5, 5). Amounts outside 0..1 are not clamped, so they
            // extrapolate.
            double remaining = 1d - amount;
            return new PointF((float)(from.X * remaining + to.X * amount), (float)(from.Y * remaining + to.Y * amount));
        }

        public bool ClipToView { get; set; }

        /// <summary>
        /// Restricts drawing to the visible area
        /// </summary>
        public void ApplyClip()
        {
            // Sets the clip only when ClipToView is on. PrepareDrawing and Draw reset ClipRect to
            // null when they finish, so the clip does not carry over to later drawing.
            if (ClipToView)
            {
                Canvas.ClipRect = new RectangleF?(Brain.VisibleArea);
            }
        }

        protected void DrawFrame()
        {
            // The background goes on layer 0 first. Then a frame stroked around Brain.VisibleArea
            // is added on LayerOverlay, tagged with the Backdrop device's tag like the background
            // rectangles.
            DrawBackground();
            Canvas.DrawRectangle(Canvas.Bounds, 0f, 0f).Stroke(Brain.VisibleArea, 0f, LineStyle.Thick).WithTag(GetDevice<Backdrop>().GetTag()).OnLayer(LayerOverlay);
        }

        protected void DrawBackground()
        {
            // Stroke and fill are set to transparent before drawing. The two full-canvas
            // rectangles then differ only in stroke style, thin then medium, and both sit on layer
            // 0 with the Backdrop tag.
            Canvas.StrokeColor = BrainColors.Transparent;
            Canvas.FillColor = BrainColors.Transparent;

            RectangleF bounds = new RectangleF(0f, 0f, Canvas.Width, Canvas.Height);

            Canvas.DrawRectangle(bounds, 0f, 0f).Stroke(bounds, 0f, LineStyle.Thin).WithTag(GetDevice<Backdrop>().GetTag()).OnLayer(0);

            Canvas.DrawRectangle(bounds, 0f, 0f).Stroke(bounds, 0f, LineStyle.Medium).WithTag(GetDevice<Backdrop>().GetTag()).OnLayer(0);
        }

        public T GetDevice<T>() where T : DrawingDevice
        {
            // Delegates to Brain, so it needs Brain assigned; Create does that.
            return Brain.GetDevice<T>();
        }

        public void RequestRefresh()
        {
            Brain.Refresh();
        }

        /// <summary>
        /// Checks if the drawing thought is the one the scanner is on
        /// </summary>
        /// <param name="thought">Drawing thought to check</param>
        /// <returns>True, if the drawing thought IS the same</returns>
        public bool IsScanned(DrawingThought thought)
        {
            // Compares the scanner's current thought with the argument using ==.
            return GetDevice<Scanner>().CurrentThought == thought;
        }

        private static string Decode(string value, string key)
        {
            // The seed is the sum of the key's first four characters, so the key needs at least
            // four characters or the indexing throws. Every character is XORed with a mask, and
            // since XOR undoes itself, the same call turns the result back into the input.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is (seed + 7·i) mod 255, so it always lies in 0..254 and changes with
                // position. For a seed of 10, position 2 uses (10 + 14) mod 255 = 24.
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

        #region DRAWING

        /// <summary>
        /// Precalculates the drawing stuff
        /// </summary>
        public void PrepareDrawing(DrawingReference reference, PointF? previousPosition, ref PointF? lastPosition, double progress)
        {
            // An invalid reference draws nothing and leaves lastPosition unchanged.
            if (reference.IsValid)
            {
                // The canvas centre is the fallback position when no drawing thought exists for
                // the reference; in that case the circles are drawn in the MissingThought colour.
                PointF center = new PointF(Canvas.Width / 2f, Canvas.Height / 2f);
                DrawingThought thought = GetDrawingThought(GetThoughtId(reference));
                if (thought != null)
                {
                    center = thought.Position;
                    // With a previous position, the centre moves between it and the target by
                    // progress. From (100,100) to (200,100) at 0.5 the centre is (150,100).
                    // lastPosition receives the target position, not the interpolated one, so the
                    // caller can pass it back as previousPosition for the next move.
                    if (previousPosition.HasValue)
                    {
                        center = Lerp(previousPosition.Value, thought.Position, progress);
                    }
                    lastPosition = new PointF?(thought.Position);
                }

                // Every layout except SpatialLayout shifts the centre by PanOffset.
                if (!(this is SpatialLayout))
                {
                    center = new PointF(center.X + PanOffset.X, center.Y + PanOffset.Y);
                }
                ApplyClip();
                Canvas.StrokeWidth = Canvas.FontSize * OutlineWidthFactor;
                Canvas.StrokeColor = BrainColors.Transparent;
                Canvas.FillColor = BrainColors.DefaultThought;

                // Colour precedence: the default thought colour, replaced by the theme's
                // ThoughtColor when a theme is set, replaced by MissingThought when no drawing
                // thought was found, and finally given ThoughtAlpha.
                if (_style != null)
                {
                    Canvas.FillColor = _style.ThoughtColor;
                }

                if (thought == null)
                {
                    Canvas.FillColor = BrainColors.MissingThought;
                }

                Canvas.FillColor = BrainColors.WithAlpha(ThoughtAlpha, Canvas.FillColor);

                // The outer circle uses a transparent stroke. The inner circle then gets a 1-unit
                // stroke in the fill colour, so its outline matches its fill.
                Canvas.DrawCircle(center, Canvas.FontSize * OuterCircleFactor).AtLayer(LayerThoughtCircles);
                Canvas.StrokeWidth = 1f;
                Canvas.StrokeColor = Canvas.FillColor;

                Canvas.DrawCircle(center, Canvas.FontSize * InnerCircleFactor).AtLayer(LayerThoughtCircles);

                // Removes any clip ApplyClip set earlier in this call.
                Canvas.ClipRect = default(RectangleF?);
            }
        }

        #endregion

        /// <summary>
        /// Finds the closest drawn thought in the given direction
        /// </summary>
        /// <param name="directionX">Horizontal direction</param>
        /// <param name="directionY">Vertical direction</param>
        /// <param name="fromId">Thought to start from</param>
        /// <param name="filter">Decides which thoughts may be chosen</param>
        /// <returns>Empty or the found thought id</returns>
        public Guid FindNeighbour(int directionX, int directionY, Guid fromId, Func<Guid, bool> filter)
        {
            // Returns Guid.Empty when the start id is empty, when the start is not drawn, or when
            // no candidate passes both the filter and the angle test.
            Guid result = default(Guid);
            Guid startId = fromId;
            if (startId == Guid.Empty)
            {
                return Guid.Empty;
            }

            if (!_drawingThoughts.ContainsKey(fromId))
            {
                return Guid.Empty;
            }

            PointF start = _drawingThoughts[fromId].Position;
            double bestDistance = double.MaxValue;
            double bestScore = -1;

            foreach (Guid candidateId in _drawingThoughts.Keys)
            {
                if (fromId == candidateId)
                {
                    continue;
                }

                DrawingThought candidate = _drawingThoughts[candidateId];
                // The array holds one point, so this loop runs once per candidate, and each
                // continue moves on to the next candidate.
                foreach (PointF point in new PointF[] { candidate.Position })
                {
                    // The offset is divided by its length to get a unit direction. The squared
                    // length is kept for ranking by distance.
                    double dx = point.X - start.X;
                    double dy = point.Y - start.Y;
                    double squaredDistance = (dx * dx) + (dy * dy);
                    double distance = Math.Sqrt(squaredDistance);
                    dx /= distance;
                    dy /= distance;

                    // The filter is checked only after the offset has been computed. A rejected
                    // candidate is skipped without affecting the best score or distance.
                    if (!filter(candidateId))
                    {
                        continue;
                    }

                    // The score is the dot product of the unit offset with the requested
                    // direction, whose components are -1, 0 or 1. With direction (1,0), a
                    // candidate 3 right and 4 down has a score of 0.6.
                    double score = (dx * directionX) + (dy * directionY);

                    // round to multiples of 0.25
                    int steps = 4;
                    // Snaps the score to quarter steps: 0.6 × 4 = 2.4, which rounds to 2 and gives
                    // 0.5. Math.Round's default rounds halves to even, so a raw score of 0.125
                    // becomes 0.
                    score *= steps;
                    score = Math.Round(score);
                    score /= steps;

                    // check whether the angle is sane
                    if (score <= 0.10000000149011612)
                    {
                        continue;
                    }

                    double candidateDistance = squaredDistance;
                    // A candidate replaces the current best only if its rounded score is not lower
                    // and it is strictly closer (squared distances rank the same as real ones). A
                    // farther but better-aligned candidate does not displace a closer one, so the
                    // result can depend on enumeration order.
                    if (score < bestScore || candidateDistance >= bestDistance)
                    {
                        continue;
                    }

                    bestDistance = candidateDistance;
                    result = candidateId;
                    bestScore = score;
                }
            }

            return result;
        }

        /// <summary>
        /// Checks if the provided thought id is currently displayed
        /// </summary>
        /// <param name="id">Thought id to examine</param>
        /// <returns>True, if it is visible</returns>
        public bool IsVisible(Guid id)
        {
            return Brain.IsThoughtVisible(id);
        }

        /// <summary>
        /// Returns current hover drawing thought IF there is one
        /// </summary>
        public Guid HoverThoughtId
        {
            get
            {
                // No hover thought yields Guid.Empty; Navigate uses this when the reference has
                // depth 0.
                return Brain.HoverThoughtId ?? Guid.Empty;
            }
        }

        public Renderer Canvas
        {
            get;
            protected set;
        }

        public ThoughtGraph Graph
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns drawing thought object from the current scene
        /// Fast call
        /// </summary>
        /// <param name="id">Thought id</param>
        /// <returns>Thought object</returns>
        public bool TryGetDrawingThought(Guid id, out DrawingThought drawingThought)
        {
            return _drawingThoughts.TryGetValue(id, out drawingThought);
        }

        /// <summary>
        /// Returns all drawing thoughts in the current scene
        /// </summary>
        public IEnumerable<DrawingThought> DrawingThoughts
        {
            get
            {
                return _drawingThoughts.Values;
            }
        }

        public virtual void HighlightThought(DrawingThought thought, bool dontHighlight, bool animate)
        {
            // A null thought is ignored.
            if (thought == null)
            {
                return;
            }
            // dontHighlight matters only when the thought is already the live thought: it
            // suppresses the rebuild. Otherwise the live thought is set again, the selection
            // cleared and the brain rebuilt. Any other thought is activated through
            // Brain.ActivateThought whatever dontHighlight is, and animate is not used on that
            // path.
            if (Brain.LiveThought != null && Brain.LiveThought.Thought.Id == thought.Thought.Id)
            {
                if (dontHighlight)
                {
                    return;
                }

                if (thought != null)
                {
                    Brain.SetLiveThought(thought.Thought);
                    Brain.ClearSelection();
                    Brain.Rebuild(animate);
                    return;
                }
            }
            Brain.ActivateThought(thought.Thought.Id);
        }

        public bool IsDragging { get; set; }

        /// <summary>
        /// Returns existing, or new, drawing thought for the provided one
        /// </summary>
        /// <param name="template">Thought to look up</param>
        /// <param name="created">True, if a new drawing thought was made</param>
        /// <returns>Drawing thought object</returns>
        public DrawingThought GetOrAddDrawingThought(DrawingThought template, out bool created)
        {
            // An existing entry with the template's thought id is returned unchanged. Otherwise a
            // new drawing thought is built from the template and stored under that id.
            if (_drawingThoughts.ContainsKey(template.Thought.Id))
            {
                created = false;
                return _drawingThoughts[template.Thought.Id];
            }
            created = true;
            DrawingThought drawingThought = new DrawingThought(template);
            _drawingThoughts.TryAdd(drawingThought.Thought.Id, drawingThought);
            return drawingThought;
        }

        /// <summary>
        /// Creates a temporary drawing link
        /// </summary>
        /// <param name="from">From thought</param>
        /// <param name="to">To thought</param>
        /// <returns>Belleren</returns>
        public DrawingLink CreateTemporaryLink(DrawingThought from, DrawingThought to)
        {
            // The temporary link has no underlying Link, no ends and no relation, and it is stored
            // under Guid.Empty. TryAdd does not replace an entry, so while one temporary link is
            // stored a new one is returned but not kept. RemoveTemporaryLink frees the slot.
            DrawingLink drawingLink = new DrawingLink(null, _style, DrawingLink.LinkEnd.None, DrawingLink.LinkEnd.None, ThoughtRelation.None, from, to, this)
            {
                IsTemporary = true
            };
            _drawingLinks.TryAdd(Guid.Empty, drawingLink);
            return drawingLink;
        }

        public bool TryGetDrawingLink(Guid id, out DrawingLink drawingLink)
        {
            return _drawingLinks.TryGetValue(id, out drawingLink);
        }

        /// <summary>
        /// Returns IThoughtContainer with provided id
        /// </summary>
        /// <param name="id">Link id</param>
        /// <returns>IThoughtContainer, or null</returns>
        public bool TryGetThoughtContainer(Guid id, out IThoughtContainer container)
        {
            DrawingLink drawingLink = null;
            // Succeeds only when a link with that id exists and also implements IThoughtContainer;
            // otherwise container is null.
            if (_drawingLinks.TryGetValue(id, out drawingLink) && drawingLink is IThoughtContainer)
            {
                container = drawingLink as IThoughtContainer;
                return true;
            }
            container = null;
            return false;
        }

        /// <summary>
        /// Returns IDrawingThought with provided id
        /// </summary>
        /// <param name="id">Thought id</param>
        /// <returns>IDrawingThought, or null</returns>
        public bool TryGetImageThought(Guid id, out IDrawingThought imageThought)
        {
            DrawingThought drawingThought = null;
            // Succeeds only for drawing thoughts that implement IDrawingThought. AddLinks and
            // Navigate treat those as image thoughts.
            if (_drawingThoughts.TryGetValue(id, out drawingThought) && drawingThought is IDrawingThought)
            {
                imageThought = drawingThought as IDrawingThought;
                return true;
            }
            imageThought = null;
            return false;
        }

        /// <summary>
        /// Checks for thought existence, without actually getting the object
        /// </summary>
        /// <param name="id">Thought id</param>
        /// <returns>True, if thought exists drawn</returns>
        public bool HasDrawingThought(Guid id)
        {
            DrawingThought d;
            return TryGetDrawingThought(id, out d);
        }

        /// <summary>
        /// Checks for link existence, without actually getting the object
        /// </summary>
        /// <param name="id">Link id</param>
        /// <returns>True, if link exists drawn</returns>
        public bool HasDrawingLink(Guid id)
        {
            DrawingLink c;
            return TryGetDrawingLink(id, out c);
        }

        public bool IsInitialized
        {
            get
            {
                // Becomes true once Initialize has created the link store.
                return _drawingLinks != null;
            }
        }

        /// <summary>
        /// Returns all drawing links in the current scene
        /// </summary>
        public IEnumerable<DrawingLink> DrawingLinks
        {
            get
            {
                return _drawingLinks.Values;
            }
        }

        private DrawingReference Navigate(DrawingReference reference, int directionX, int directionY)
        {
            // Works on reference.Clone() rather than the argument itself.
            reference = reference.Clone();
            Guid parentId = reference.ThoughtId;
            // A depth-0 reference is replaced by one for the hover thought. If nothing is hovered
            // its id is empty, FindNeighbour returns empty, and that hover reference is what gets
            // returned.
            if (reference.Depth == 0)
            {
                // mock up a new thought to be bounced off of
                reference = new DrawingReference(HoverThoughtId);
                parentId = reference.ThoughtId;
            }

            // find a place to put the new thought
            Guid id = FindNeighbour(directionX, directionY, parentId, delegate (Guid candidate) { return true; });
            // nothing found in that direction
            if (id == default(Guid))
            {
                return reference;
            }

            DrawingReference drawingReference = new DrawingReference(id);

            //check if close to or beyond border of screen
            bool moved;
            // Pans one unit per axis on each pass while the found thought lies outside the middle
            // half of the canvas. The loop ends when a pass moves nothing or the thought is no
            // longer drawn.
            do
            {
                DrawingThought thought = GetDrawingThought(GetThoughtId(drawingReference));
                if (thought == null)
                {
                    break;
                }

                PointF pos = thought.Position;
                // For SpatialLayout the image thought gets the pan applied itself and pos is left
                // unshifted. Other layouts test the pan-shifted position.
                if (this is SpatialLayout)
                {
                    IDrawingThought image = thought as IDrawingThought;
                    image?.ApplyPanOffset(PanOffset);
                }
                else
                {
                    pos = new PointF(pos.X + PanOffset.X, pos.Y + PanOffset.Y);
                }

                moved = false;

                // On an 800-wide canvas the limits are 200 and 600. A thought at x = 700 with zero
                // pan needs 100 passes, each subtracting 1 from PanOffset.X, before 700 + pan is
                // no longer above 600.
                if (pos.X > Canvas.Width * 0.75f)
                {
                    moved = true;
                    PanOffset = new PointF(PanOffset.X - 1f, PanOffset.Y);
                }
                if (pos.Y > Canvas.Height * 0.75f)
                {
                    moved = true;
                    PanOffset = new PointF(PanOffset.X, PanOffset.Y - 1f);
                }
                if (pos.X < Canvas.Width * 0.25f)
                {
                    moved = true;
                    PanOffset = new PointF(PanOffset.X + 1f, PanOffset.Y);
                }
                if (pos.Y < Canvas.Height * 0.25f)
                {
                    moved = true;
                    PanOffset = new PointF(PanOffset.X, PanOffset.Y + 1f);
                }
            } while (moved);
            return drawingReference;
        }

        public virtual DrawingReference NavigateUp(DrawingReference reference)
        {
            // Up passes (0,-1), so FindNeighbour favours candidates with smaller Y; the panning
            // loop treats larger Y as lower on the canvas.
            return Navigate(reference, 0, -1);
        }

        public virtual DrawingReference NavigateDown(DrawingReference reference)
        {
            return Navigate(reference, 0, 1);
        }

        public virtual DrawingReference NavigateLeft(DrawingReference reference)
        {
            return Navigate(reference, -1, 0);
        }

        public virtual DrawingReference NavigateRight(DrawingReference reference)
        {
            return Navigate(reference, 1, 0);
        }

        public virtual Guid GetThoughtId(DrawingReference reference)
        {
            // Overrides change how PrepareDrawing and Navigate resolve references.
            // FindDrawingThought and FindNeighbour read ids directly and do not use this.
            return reference.ThoughtId;
        }

        public virtual DrawingThought FindDrawingThought(DrawingReference reference)
        {
            DrawingThought d;
            // TryGetValue leaves d null for an unknown id, so the result is null.
            _drawingThoughts.TryGetValue(reference.ThoughtId, out d);
            if (d == null)
            {
                return null;
            }
            return d;
        }

        /// <summary>
        /// User scroll panning. This is set by the hosting class.
        /// </summary>
        public PointF PanOffset
        {
            get
            {
                return _panOffset;
            }

            set
            {
                // Without bounds the value is stored as given, and Brain.View is not updated.
                if (!_panBounds.HasValue)
                {
                    _panOffset = value;
                }
                else
                {
                    float x = value.X;
                    float y = value.Y;
                    // Clamps each axis into the bounds. With bounds from (-100,-50) to (100,50),
                    // the value (150,-80) becomes (100,-50).
                    x = Math.Max(_panBounds.Value.Left, x);
                    y = Math.Max(_panBounds.Value.Top, y);
                    x = Math.Min(_panBounds.Value.Right, x);
                    y = Math.Min(_panBounds.Value.Bottom, y);
                    PointF panOffset = new PointF(x, y);
                    _panOffset = panOffset;
                    // Only the clamped path mirrors the offset to Brain.View.
                    Brain.View.PanOffset = panOffset;
                }
            }
        }

        /// <summary>
        /// This is a last pan position.
        /// </summary>
        public PointF LastPanOffset { get; set; }

        public string GetLabel(Guid id)
        {
            // Returns null for thoughts without a label.
            if (_labels.ContainsKey(id))
            {
                return _labels[id];
            }
            return null;
        }

        public void SetLabel(Thought thought, string label)
        {
            _labels[thought.Id] = label;
        }

        /// <summary>
        /// Hop calculated at thought layout time
        /// </summary>
        /// <param name="id">Thought id</param>
        /// <returns>Number of jumps (UndefinedHop for not defined for this item)</returns>
        public int GetHops(Guid id)
        {
            if (_hops.ContainsKey(id))
            {
                return _hops[id];
            }
            return UndefinedHop;
        }

        public void SetHops(Guid id, int hops)
        {
            // Lowering an existing hop count logs a warning (built from the id, the layout type
            // and Level) but still proceeds. Negative values then throw before anything is stored,
            // so the previous value survives.
            if (_hops.ContainsKey(id) && _hops[id] > hops)
            {
                _log.Warn(LogFormat.Format(Decode("w\u0005eø£$« @\u0092", "\u008C\\yÅ¦Ä÷") + $"{id}" + Decode("\u00ADÐ¨Ýèä\u001CýØÛæ7€", ":Ü¨\u0082\r") + GetType().ToString() + Decode("Q¦ÊñõÇÛÑÃ×ª¢\u00A0úÜÈ", "r\u001C5»Úùx\u008BÑÈ") + $"{Level}" + Decode("S", "à;\u008AÖÈ8"), Array.Empty<object>()), 445);
            }
            if (hops < 0)
            {
                throw new Exception(Decode("*\u001C\u0018£äþì¿ÃÕÄÞ¡½ð£±Å\u009F\u0096\u008E\"eqnqPXt_/-=7)\r\u0004\u001CYïá®ô¼×ÂÞÍØ®¹ô¯\u008DÉ¥¹·HD@Rceym{\u0001l{wP[\\AT", "_8H]UrkèÓр»ò6}KAV"));
            }
            _hops[id] = hops;
        }

        public void SetHopsIfUndefined(Guid id, int hops)
        {
            // An id counts as undefined when it has no entry or a negative one, such as
            // UndefinedHop. An existing non-negative value is never replaced here.
            if (_hops.ContainsKey(id))
            {
                if (_hops[id] < 0)
                {
                    _hops[id] = hops;
                }
                else
                {
                    return;
                }
            }
            else
            {
                _hops[id] = hops;
            }
        }

        protected void BuildDrawingThoughts(DrawingThought parent, List<Thought> thoughts, ThoughtRelation relation, int depth)
        {
            // Builds the drawing tree below parent from thoughts at the given depth. It records
            // depth, parent and sibling list per thought id and collects graph links into _links,
            // recursing only in the direction of the relation.
            foreach (Thought thought in thoughts)
            {
                // A fresh drawing thought is built for every entry, even one skipped below. This
                // method does not put it into _drawingThoughts.
                DrawingThought drawingThought = new DrawingThought(thought, relation, Brain.GetSettings().Style, this, Canvas.FontName, Canvas.FontSize, false, false, false, true);
                if (relation == ThoughtRelation.Jump)
                {
                    drawingThought.IsJump = true;
                }

                // A thought reached again keeps its shallowest placement. Seen at depth 2 and now
                // met at 3, it is skipped. Seen at 3 and now met at 2, it is pulled out of its old
                // sibling list and placed under the new parent.
                if (_depths.ContainsKey(thought.Id))
                {
                    if (_depths[thought.Id] <= depth)
                    {
                        continue;
                    }
                    int previousCount = _siblingLists[thought.Id].Count;
                    // Removes the thought's entry from its old sibling list, matched by id. The
                    // old parent is marked dirty only if something was actually removed.
                    _siblingLists[thought.Id].RemoveAll((DrawingThought sibling) => { return sibling.Thought.Id == thought.Id; });
                    if (_siblingLists[thought.Id].Count != previousCount)
                    {
                        _parentOf[thought.Id].IsDirty = true;
                    }
                }
                _depths[thought.Id] = depth;

                // keep a running list of how thoughts are connected together
                if (relation == ThoughtRelation.Child)
                {
                    if (parent.Children == null)
                    {
                        parent.Children = new List<DrawingThought>();
                    }
                    parent.Children.Add(drawingThought);
                    _parentOf[thought.Id] = parent;
                    _siblingLists[thought.Id] = parent.Children;
                }
                else if (relation == ThoughtRelation.Jump)
                {
                    if (parent.Jumps == null)
                    {
                        parent.Jumps = new List<DrawingThought>();
                    }
                    parent.Jumps.Add(drawingThought);
                    _parentOf[thought.Id] = parent;
                    _siblingLists[thought.Id] = parent.Jumps;
                }
                else if (relation == ThoughtRelation.Parent)
                {
                    if (parent.Parents == null)
                    {
                        parent.Parents = new List<DrawingThought>();
                    }
                    parent.Parents.Add(drawingThought);
                    _parentOf[thought.Id] = parent;
                    _siblingLists[thought.Id] = parent.Parents;
                }

                ThoughtGraph graph = Brain.GetGraph(thought);
                if (graph != null)
                {
                    // The expansion hop count is the current depth unless a non-negative hop count
                    // is already stored for this thought.
                    SetHopsIfUndefined(thought.Id, depth);
                    graph.Expand(Brain.Connection, this, GetHops(thought.Id), Brain.Cache);
                    Comparison<Thought> comparison = GetThoughtComparison();
                    // _links is a HashSet, so a link met through several thoughts is kept once;
                    // CreateDrawingLinks later turns these into drawing links.
                    foreach (Link link in graph.Links)
                    {
                        _links.Add(link);
                    }
                    // Recursion continues in one direction only: children of child entries and
                    // parents of parent entries, each one level deeper. Jump entries are not
                    // expanded further.
                    if (relation == ThoughtRelation.Child)
                    {
                        graph.Children.Sort(comparison);
                        BuildDrawingThoughts(drawingThought, graph.Children, ThoughtRelation.Child, depth + 1);
                    }
                    if (relation == ThoughtRelation.Parent)
                    {
                        graph.Parents.Sort(comparison);
                        BuildDrawingThoughts(drawingThought, graph.Parents, ThoughtRelation.Parent, depth + 1);
                    }
                }
            }
        }

        protected float AvailableHeight
        {
            get
            {
                // Reserves 1.5 line heights when Brain is null or the toolbar is missing or
                // hidden, and nothing otherwise. With LineHeight 24.8 that is 37.2 units off the
                // canvas height.
                float toolbarHeight = Brain == null || (Brain.Toolbar == null || Brain.Toolbar.IsHidden()) ? LineHeight * 1.5f : 0f;
                return Canvas.Height - toolbarHeight;
            }
        }

        protected float VerticalSpacing
        {
            get
            {
                // With LinePadding 0.1 this is 0.15 line heights: 3.72 for a line height of 24.8.
                return LineHeight * (1.5f * LinePadding);
            }
        }

        protected float HorizontalSpacing
        {
            get
            {
                // A line height of 24.8 gives a horizontal spacing of 8.68.
                return LineHeight * 0.35f;
            }
        }

        protected float ViewportWidth
        {
            get
            {
                // Viewport is assigned only by Create.
                return Viewport.Width;
            }
        }

        protected float ViewportTop
        {
            get
            {
                return Viewport.Top;
            }
        }

        protected float ViewportHeight
        {
            get
            {
                return Viewport.Height;
            }
        }

        protected string FontName
        {
            get
            {
                // When no canvas is set, the font name falls back to a fixed decoded name and the
                // font size to 16.
                if (Canvas != null)
                {
                    return Canvas.FontName;
                }
                return Decode("\r:1\n\tQ+\u001Eèþ", "\u0097\n\u007F-/Í¨");
            }
        }

        protected virtual float FontSize
        {
            get
            {
                if (Canvas != null)
                {
                    return Canvas.FontSize;
                }
                return 16f;
            }
        }

        public static float LinePadding
        {
            get
            {
                return 0.1f;
            }
        }

        public static float LabelPadding
        {
            get
            {
                // With LinePadding 0.1 this is 0.65.
                return 0.5f + 1.5f * LinePadding;
            }
        }

        public static float RowHeightFactor
        {
            get
            {
                // 1 + 0.1 + 0.45 = 1.55, plus IconSpacing. With IconSpacing 0.3 the factor is
                // 1.85.
                return 1f + LinePadding + 0.45f + IconSpacing;
            }
        }

        public float RowHeight
        {
            get
            {
                // With IconSpacing 0.3 and font size 20, a row is 37 units high.
                return RowHeightFactor * FontSize;
            }
        }

        public float LineHeight
        {
            get
            {
                // Leaves out IconSpacing, so font size 20 always gives 31 whatever the icon
                // spacing; GetLineHeight computes the same for any font size.
                return (RowHeightFactor - IconSpacing) * FontSize;
            }
        }

        public static float GetLineHeight(float fontSize)
        {
            return (RowHeightFactor - IconSpacing) * fontSize;
        }

        public float ThoughtHeight
        {
            get
            {
                float factor = RowHeightFactor;
                // Above level 1 the factor is multiplied by 2.5: with factor 1.85 and font 20 the
                // thought height is 92.5.
                if (Level > 1)
                {
                    factor *= 2.5f;
                }
                return factor * FontSize;
            }
        }

        public int GetColumnCount(float width)
        {
            // Divides width by the scaled line height, drops to an even count and never returns
            // less than 2. For width 500, line height 24.8 and scale 1: 20.16 truncates to 20,
            // which stays 20; a result of 21 would become 20, and 1 becomes 0 and then 2.
            int count = (int)(width / (LineHeight * Brain.Scale));
            if (count % 2 != 0)
            {
                count--;
            }
            return Math.Max(count, 2);
        }

        public void Initialize()
        {
            // Replaces Graph and all three stores with empty ones, so any scene built before this
            // call is discarded.
            Graph = new ThoughtGraph(true);
            _drawingThoughts = new ConcurrentDictionary<Guid, DrawingThought>();
            _drawingLinks = new ConcurrentDictionary<Guid, DrawingLink>();
            _hiddenLinks = new HashSet<KeyValuePair<Guid, Guid>>();
        }

        protected void HideLink(Guid firstId, Guid secondId)
        {
            // Both orders are stored so IsLinkHidden matches regardless of link direction.
            _hiddenLinks.Add(new KeyValuePair<Guid, Guid>(firstId, secondId));
            _hiddenLinks.Add(new KeyValuePair<Guid, Guid>(secondId, firstId));
        }

        public bool IsLinkHidden(Guid firstId, Guid secondId)
        {
            return _hiddenLinks.Contains(new KeyValuePair<Guid, Guid>(firstId, secondId)) || _hiddenLinks.Contains(new KeyValuePair<Guid, Guid>(firstId, secondId));
        }

        protected virtual void UpdateLinkVisibility()
        {
            // With nothing hidden, links keep whatever IsVisible value they already have;
            // otherwise every link's visibility is reassigned.
            if (_hiddenLinks.Count == 0)
            {
                return;
            }
            foreach (DrawingLink link in DrawingLinks)
            {
                if (IsLinkHidden(link.FromId, link.ToId))
                {
                    link.IsVisible = false;
                }
                else
                {
                    link.IsVisible = true;
                }
            }
        }

        public BrainContext Brain
        {
            get;
            protected set;
        }

        public int Level
        {
            get;
            protected set;
        }

        /// <summary>
        /// Static, so all layouts share one value. Each Create overwrites it, and every layout's
        /// RowHeight, LineHeight and ThoughtHeight follow the most recent one.
        /// </summary>
        protected static float IconSpacing
        {
            get;
            private set;
        }

        public RectangleF Viewport
        {
            get;
            private set;
        }

        public Comparison<Thought> GetThoughtComparison()
        {
            // Needs _sorter, which only Create assigns.
            return _sorter.ThoughtComparison();
        }

        public Comparison<KeyValuePair<Thought, T>> GetPairComparison<T>()
        {
            return _sorter.PairComparison<T>();
        }

        public static BaseLayout Create<TLayout>(BrainContext brain, Renderer canvas, int[] thoughtCounts, ThoughtGraph graph, PointF panOffset, int level, float zoom, Theme style, float iconSpacing, RectangleF viewport, bool animate, SortMode sortMode, SortDirection sortDirection) where TLayout : BaseLayout, new()
        {
            new PerfCounter();
            _ = graph.Root;
            BaseLayout layout = Activator.CreateInstance<TLayout>();
            layout.Viewport = viewport;
            layout.Graph = graph;
            // Assigned before Brain. This works only because a fresh instance has no _panBounds,
            // so the setter does not reach Brain.View.
            layout.PanOffset = layout.LastPanOffset = panOffset;
            layout.Canvas = canvas;
            layout.Brain = brain;
            layout.Zoom = zoom;
            layout.Level = level;
            layout._style = style;
            IconSpacing = iconSpacing;
            layout._sorter = new ThoughtSorter(sortMode, sortDirection, layout);
            Comparison<Thought> comparison = layout.GetThoughtComparison();
            // The root graph's lists are sorted with the layout's comparison before LayoutThoughts
            // runs, so the layout receives them in sort order.
            graph.Jumps.Sort(comparison);
            graph.Children.Sort(comparison);
            graph.Siblings.Sort(comparison);
            graph.Parents.Sort(comparison);
            layout.LayoutThoughts(thoughtCounts, 0, animate);
            foreach (DrawingThought drawingThought in layout._drawingThoughts.Values)
            {
                // Each drawing thought is initialized with the brain's current activation for its
                // thought once layout has placed it.
                drawingThought.Initialize(drawingThought.Thought, layout, brain.GetActivation(drawingThought.Thought.Id), -1f);
            }
            // Links come last because CreateDrawingLinks only links thoughts already present in
            // _drawingThoughts.
            layout.CreateDrawingLinks();
            return layout;
        }

        public virtual void GetLinkEnds(DrawingThought from, DrawingThought to, ThoughtRelation relation, out DrawingLink.LinkEnd fromEnd, out DrawingLink.LinkEnd toEnd)
        {
            // Any relation other than Child, Parent or Jump gets no ends.
            fromEnd = DrawingLink.LinkEnd.None;
            toEnd = DrawingLink.LinkEnd.None;
            if (relation == ThoughtRelation.Child)
            {
                fromEnd = DrawingLink.LinkEnd.Bottom;
                toEnd = DrawingLink.LinkEnd.Top;
                return;
            }
            if (relation == ThoughtRelation.Parent)
            {
                fromEnd = DrawingLink.LinkEnd.Top;
                toEnd = DrawingLink.LinkEnd.Bottom;
                return;
            }
            if (relation == ThoughtRelation.Jump)
            {
                // A jump between two non-root thoughts attaches at the side of an end that is
                // itself a jump thought and at the centre of any other end.
                if (from.Thought.Id != Graph.Root.Id && to.Thought.Id != Graph.Root.Id)
                {
                    fromEnd = from.Relation == ThoughtRelation.Jump ? DrawingLink.LinkEnd.Side : DrawingLink.LinkEnd.Center;
                    toEnd = to.Relation == ThoughtRelation.Jump ? DrawingLink.LinkEnd.Side : DrawingLink.LinkEnd.Center;
                    return;
                }
                // A jump touching the root starts at the centre when the root is the source,
                // otherwise at the side, and ends at the side only when the target is a jump
                // thought.
                fromEnd = Graph.Root.Id == from.Thought.Id ? DrawingLink.LinkEnd.Center : DrawingLink.LinkEnd.Side;
                toEnd = DrawingLink.LinkEnd.Center;
                if (to.Relation == ThoughtRelation.Jump)
                {
                    toEnd = DrawingLink.LinkEnd.Side;
                }
                // A non-jump source linking to the root attaches at the centre on both ends,
                // overriding the choices above.
                if (from.Relation != ThoughtRelation.Jump && Graph.Root.Id == to.Thought.Id)
                {
                    fromEnd = DrawingLink.LinkEnd.Center;
                    toEnd = DrawingLink.LinkEnd.Center;
                }
            }
        }

        public Guid RootThoughtId
        {
            get
            {
                // Needs Graph and its root to be set.
                return Graph.Root.Id;
            }
        }

        public virtual bool CanNavigate()
        {
            return true;
        }

        public DrawingThought GetDrawingThought(Guid id)
        {
            // Returns null rather than throwing when called before Initialize or for an unknown
            // id.
            if (_drawingThoughts == null)
            {
                return null;
            }
            if (_drawingThoughts.ContainsKey(id))
            {
                return _drawingThoughts[id];
            }
            return null;
        }

        public bool AddLinks(ThoughtGraph graph)
        {
            // Adds a drawing link only for links not yet drawn whose two thoughts are both
            // present. Returns true only if at least one ordinary link was added.
            bool added = false;
            foreach (Link link in graph.Links)
            {
                DrawingLink existing = null;
                if (!TryGetDrawingLink(link.Id, out existing) && _drawingThoughts.ContainsKey(link.ThoughtIdA) && _drawingThoughts.ContainsKey(link.ThoughtIdB))
                {
                    DrawingThought from = _drawingThoughts[link.ThoughtIdA];
                    DrawingThought to = _drawingThoughts[link.ThoughtIdB];
                    // Ordinary thoughts get a visible drawing link stored under its LinkId, with
                    // ends chosen by GetLinkEnds.
                    if (!(from is IDrawingThought) && !(to is IDrawingThought))
                    {
                        DrawingLink.LinkEnd fromEnd, toEnd;
                        GetLinkEnds(from, to, link.Relation, out fromEnd, out toEnd);
                        DrawingLink drawingLink = new DrawingLink(link, _style, fromEnd, toEnd, link.Relation, from, to, this);
                        drawingLink.IsVisible = true;
                        _drawingLinks[drawingLink.LinkId] = drawingLink;
                        added = true;
                    }
                    else if (from is IDrawingThought fromImage && to is IDrawingThought toImage && this is SpatialLayout spatial)
                    {
                        spatial.PrepareGraph(graph);
                        spatial.AddImageLink(link, fromImage, toImage, _style, true);
                    }
                }
            }
            return added;
        }

        public virtual void Draw(Renderer canvas, float progress)
        {
            // At full progress the last offset catches up, so the pan below equals PanOffset and
            // the next animation starts from here.
            if (progress >= 1f)
            {
                LastPanOffset = PanOffset;
            }
            List<Guid> removed = new List<Guid>();
            PointF pan;
            Thought selected;
            PointF origin;
            // Thoughts flagged IsRemoved are collected first and dropped before drawing, so they
            // are not drawn.
            foreach (Guid id in _drawingThoughts.Keys)
            {
                if (_drawingThoughts[id].IsRemoved)
                {
                    removed.Add(id);
                }
            }
            foreach (Guid id in removed)
            {
                CollectionHelper.RemoveKey(_drawingThoughts, id);
            }
            ApplyClip();
            // The pan used for drawing moves from LastPanOffset to PanOffset as progress goes from
            // 0 to 1.
            pan = Lerp(LastPanOffset, PanOffset, progress);
            selected = Brain.SelectedItem as Thought;
            foreach (DrawingThought drawingThought in _drawingThoughts.Values)
            {
                // Ordinary thoughts go on layer 4; highlighted ones move up to
                // LayerHighlightedThoughts.
                int layer = 4;
                if (Brain.IsHighlighted(drawingThought))
                {
                    layer = LayerHighlightedThoughts;
                }
                drawingThought.Draw(this, Brain, selected, canvas, progress, pan, layer, 0);
            }
            origin = new PointF(0f, 0f);
            // Links are drawn after thoughts, on layer 1, from a zero origin.
            foreach (DrawingLink link in _drawingLinks.Values)
            {
                link.Draw(origin, Brain, canvas, progress, 1);
            }
            canvas.ClipRect = default(RectangleF?);
        }

        public void Advance()
        {
            // Advances the scene one animation step: thoughts are stepped, thoughts that have
            // shrunk away are dropped, links are reset and links to removed thoughts are pruned.
            List<Guid> collapsed = new List<Guid>();
            List<Guid> orphanedLinks;
            foreach (DrawingThought drawingThought in _drawingThoughts.Values)
            {
                RectangleF? target = drawingThought.TargetBounds;
                if (target.HasValue)
                {
                    RectangleF bounds = drawingThought.Bounds;
                    // Collapse is judged on the bounds before this step: a thought with a target
                    // and a width of 1 or less is removed after all thoughts have stepped.
                    if (bounds.Width <= 1f)
                    {
                        collapsed.Add(drawingThought.Thought.Id);
                    }
                }
                drawingThought.Step();
            }
            foreach (Guid id in collapsed)
            {
                CollectionHelper.RemoveKey(_drawingThoughts, id);
            }
            foreach (DrawingThought drawingThought in _drawingThoughts.Values)
            {
                // Link state on each surviving thought is reset before links are pruned and
                // stepped.
                drawingThought.ResetLinks();
            }
            orphanedLinks = new List<Guid>();
            foreach (Guid id in _drawingLinks.Keys)
            {
                DrawingLink link = _drawingLinks[id];
                // Links whose source or target thought is flagged IsRemoved are removed; the
                // remaining links advance by a full step.
                if (link.From.IsRemoved || link.To.IsRemoved)
                {
                    orphanedLinks.Add(id);
                }
            }
            foreach (Guid id in orphanedLinks)
            {
                CollectionHelper.RemoveKey(_drawingLinks, id);
            }
            foreach (DrawingLink link in _drawingLinks.Values)
            {
                link.Step(1f);
            }
        }

        public static KeyValuePair<SizeF, string> FitText(Renderer canvas, float maxWidth, string text, string fontName, float fontSize)
        {
            // Shrinks text until its measured width is below maxWidth. Each attempt cuts one
            // character, snaps to a character boundary and appends Ellipsis.
            int length = text.Length;
            float width, height;
            string fitted = text;
            SizeF size;
            bool fits = false;
            while (true)
            {
                size = canvas.TextMeasurer.MeasureString(fitted, fontName, fontSize);
                width = size.Width;
                height = size.Height;
                // The width must be strictly less than maxWidth; an exact match keeps shrinking.
                if (width < maxWidth)
                {
                    fits = true;
                    break;
                }
                length--;
                // Once the length reaches 3 or less, the result is the first up to three
                // characters with no ellipsis and is not measured again. For a 10-character text
                // that never fits, attempts run at lengths 9 down to 4 before this cut.
                if (length <= 3)
                {
                    fitted = text.Substring(0, Math.Min(text.Length, 3));
                    break;
                }
                length = canvas.TextMeasurer.GetCharBoundary(text, length);
                fitted = text.Substring(0, length);
                fitted += Ellipsis;
            }
            if (!fits)
            {
                // When nothing fit, the reported width is maxWidth, while the height is from the
                // last measurement.
                width = maxWidth;
            }
            return new KeyValuePair<SizeF, string>(new SizeF(width, height), fitted);
        }

        public override string ToString()
        {
            // Formats the layout's type with its thought and link counts.
            return string.Format(Decode("\u000F R\u0014PM^ñäüïÆÀÛÅ\u0087ä°ã¤ÌÇ\u0082\u009C\u0092ox(9[\u0015Sh", "¯ÊI\u0090UØ4C\u0087@eÃ"), GetType(), _drawingThoughts.Count, _drawingLinks.Count);
        }

        public void RemoveTemporaryLink()
        {
            // Frees the Guid.Empty slot that CreateTemporaryLink uses.
            CollectionHelper.RemoveKey(_drawingLinks, Guid.Empty);
        }

        public void TransitionFrom(Renderer canvas, BaseLayout previous)
        {
            if (previous == null)
            {
                return;
            }
            // Pan resets for a PlexLayout, and for a TreeLayout when the root changed or the
            // previous layout was not a TreeLayout.
            if (this is PlexLayout || this is TreeLayout && (RootThoughtId != previous.RootThoughtId || !(previous is TreeLayout)))
            {
                _panOffset = new PointF(0f, 0f);
            }
            new PerfCounter();
            BaseLayout current = this;
            if (Brain.AnimateTransitions)
            {
                // With animated transitions, the previous layout is stepped once before its
                // thoughts are taken over.
                previous.Advance();
            }
            foreach (Guid id in current._drawingThoughts.Keys)
            {
                DrawingThought drawingThought = current._drawingThoughts[id];
                // A thought present in both layouts takes over its previous drawing state.
                if (previous._drawingThoughts.ContainsKey(drawingThought.Thought.Id))
                {
                    DrawingThought previousThought = previous._drawingThoughts[drawingThought.Thought.Id];
                    drawingThought.TakeOverFrom(previousThought);
                }
                else
                {
                    // A new thought appears from a related thought, looked for first among the
                    // previous layout's thoughts and then among the current ones.
                    ThoughtGraph graph = Brain.LoadGraph(drawingThought.Thought, true);
                    Guid neighbourId = graph.FindRelated((Guid relatedId) => { return previous._drawingThoughts.ContainsKey(relatedId); });
                    if (neighbourId == default(Guid))
                    {
                        neighbourId = graph.FindRelated((Guid relatedId) => { return current._drawingThoughts.ContainsKey(relatedId); });
                    }
                    // The start is a 1×1 box at the canvas centre, or at the thought's own target
                    // position for MindMapLayout and OutlineLayout. A related thought's bounds
                    // override either.
                    RectangleF start = new RectangleF(canvas.Width / 2f, canvas.Height / 2f, 1f, 1f);
                    if (current != null)
                    {
                        if (current is MindMapLayout || current is OutlineLayout)
                        {
                            start = new RectangleF(drawingThought.TargetPosition.X, drawingThought.TargetPosition.Y, 1f, 1f);
                        }
                    }
                    if (previous._drawingThoughts.ContainsKey(neighbourId))
                    {
                        start = previous._drawingThoughts[neighbourId].Bounds;
                    }
                    else if (current._drawingThoughts.ContainsKey(neighbourId))
                    {
                        start = current._drawingThoughts[neighbourId].Bounds;
                    }
                    drawingThought.AppearFrom(start);
                }
            }
            foreach (Guid id in previous._drawingThoughts.Keys)
            {
                DrawingThought previousThought = previous._drawingThoughts[id];
                if (!current._drawingThoughts.ContainsKey(previousThought.Thought.Id))
                {
                    // A thought only in the previous layout is moved into the current one so it
                    // can animate out, and its links are reset.
                    current._drawingThoughts[previousThought.Thought.Id] = previousThought;
                    previousThought.ResetLinks();
                    Guid neighbourId = Guid.Empty;
                    RectangleF target;
                    // A BrainException while loading the graph leaves the neighbour empty, so the
                    // fallback target is used.
                    try
                    {
                        ThoughtGraph graph = Brain.LoadGraph(previousThought.Thought, true);
                        neighbourId = graph.FindRelated((Guid relatedId) => { return current._drawingThoughts.ContainsKey(relatedId); });
                        if (neighbourId == default(Guid))
                        {
                            neighbourId = graph.FindRelated((Guid relatedId) => { return previous._drawingThoughts.ContainsKey(relatedId); });
                        }
                    }
                    catch (BrainException)
                    {
                    }
                    target = new RectangleF(canvas.Width / 2f, canvas.Height / 2f, 1f, 1f);
                    if (current != null)
                    {
                        if (current is MindMapLayout || current is OutlineLayout)
                        {
                            target = new RectangleF(previousThought.TargetPosition.X, previousThought.TargetPosition.Y, 1f, 1f);
                        }
                    }
                    // The lookup order is the reverse of the appear case: current thoughts first,
                    // then previous ones.
                    if (current._drawingThoughts.ContainsKey(neighbourId))
                    {
                        target = current._drawingThoughts[neighbourId].Bounds;
                    }
                    else if (previous._drawingThoughts.ContainsKey(neighbourId))
                    {
                        target = previous._drawingThoughts[neighbourId].Bounds;
                    }
                    previousThought.DisappearTo(target);
                }
            }
            if (previous == current)
            {
                // Passing the current layout as previous throws, but only after the thought loops
                // have run.
                throw new Exception(Decode("cs[\tQE[e8;?\u0012\rO\u0005\u0015åù÷ý\u009F\u0087ÚÝÙºê¢°°\u0093\u0081\u0090Ûao1{pVDQ_b(>3~\u000B\u0003\u0007Zõàê¶îÅÆ×\u0099²¢¨°®\u0086\u0084\u0092\u009D,'gs<MOR]L5,&\"", "Î*\n\u0011ê"));
            }
            foreach (Guid id in previous._drawingLinks.Keys)
            {
                DrawingLink link = previous._drawingLinks[id];
                // Previous links carry over unless deleted or already present. Each end is
                // re-pointed at the current layout's drawing thought when one exists.
                if (!Brain.IsLinkDeleted(link.LinkId) && !current._drawingLinks.ContainsKey(link.LinkId))
                {
                    current._drawingLinks[link.LinkId] = link;
                    if (current._drawingThoughts.ContainsKey(link.From.Thought.Id))
                    {
                        link.SetFrom(current._drawingThoughts[link.From.Thought.Id]);
                    }
                    if (current._drawingThoughts.ContainsKey(link.To.Thought.Id))
                    {
                        link.SetTo(current._drawingThoughts[link.To.Thought.Id]);
                    }
                }
            }
            // Hidden pairs are applied last, so carried-over links follow this layout's hidden
            // set.
            UpdateLinkVisibility();
        }

        public virtual void CreateDrawingLinks()
        {
            // Uses the settings' theme, not _style as AddLinks and CreateTemporaryLink do, and
            // leaves the links' visibility as created.
            Theme style = Brain.GetSettings().Style;
            foreach (Link link in _links)
            {
                Guid fromId = link.ThoughtIdA;
                Guid toId = link.ThoughtIdB;
                // Skips links whose id is already drawn or whose ends are not both present.
                if (_drawingThoughts.ContainsKey(fromId) && _drawingThoughts.ContainsKey(toId) && !_drawingLinks.ContainsKey(link.Id))
                {
                    DrawingThought from = _drawingThoughts[fromId];
                    DrawingThought to = _drawingThoughts[toId];
                    DrawingLink.LinkEnd fromEnd, toEnd;
                    GetLinkEnds(from, to, link.Relation, out fromEnd, out toEnd);
                    DrawingLink drawingLink = new DrawingLink(link, style, fromEnd, toEnd, link.Relation, from, to, this);
                    _drawingLinks[link.Id] = drawingLink;
                }
            }
        }

        public int SelectedIndex = -1;

        public float DragStartX = -1;
        public float DragStartY = -1;
        /// <summary>
        /// Initial zoom; Create replaces it.
        /// </summary>
        public float Zoom = 0.5f;
        protected HashSet<Link> _links = new HashSet<Link>();

        /// <summary>
        /// _depths, _siblingLists and _parentOf are private and this class never clears them, so
        /// placements persist across all BuildDrawingThoughts calls on one instance.
        /// </summary>
        private Dictionary<Guid, int> _depths = new Dictionary<Guid, int>();

        private Dictionary<Guid, List<DrawingThought>> _siblingLists = new Dictionary<Guid, List<DrawingThought>>();

        private Dictionary<Guid, DrawingThought> _parentOf = new Dictionary<Guid, DrawingThought>();

        /// <summary>
        /// Filled through SetHops and SetHopsIfUndefined and read by GetHops; BuildDrawingThoughts
        /// passes these values to graph expansion.
        /// </summary>
        protected Dictionary<Guid, int> _hops = new Dictionary<Guid, int>();

        protected Dictionary<Guid, string> _labels = new Dictionary<Guid, string>();

        public float Opacity = 1;

        protected BaseLayout()
        {
        }

        private readonly static ILogger _log = LogManager.GetLogger(Decode("", "\u000Cpèu\u0087Ù"));
        /// <summary>
        /// Static text that FitText appends to shortened strings.
        /// </summary>
        public readonly static string Ellipsis = Decode("₢", "æiLç\u008B\t\n\tA\u00AD¬ËzF³î");
    }
}
