/*
 * Draws one link between two thought representations on a Stage each frame, with an optional
 * label, direction arrow, selection halo and marching-ants highlight. AddToStage is the entry
 * point: it recomputes opacity from both endpoint thoughts, then either takes the spring branch (a
 * straight or bent line between ball centers, which returns early) or builds a four-point cubic
 * from the two gate points through GetCurvePoints. After the cubic is drawn,
 * ComputeLabelAndArrowMetrics must run before AddLabel and MaybeAddArrow, because it sets the
 * shared center, angle, font size and half-height fields that they read. AddLabel then sets
 * labelHalfWidth, which MaybeAddArrow uses to place the arrow beside the label. The fader and the
 * lastLight and lastStyle fields carry highlight state from one frame to the next.
 */
using System;

using WelreLio;
using WelreLio.Graphics;
using WelreLio.Graphics.Primitives;
using WelreLio.Data;
using WelreLio.Utils;
using WelreLio.NugetEx;
using WelreLio.Core.BrainSettings;
using WelreLio.Core.Model;
using WelreLio.Client.Plex.Layouts;
using WelreLio.Client.Plex.Layouts.Expanded;
using WelreLio.Client.Plex.Interaction;
using WelreLio.Client.ResourceManagement;


///////////////////////////////////////////////////////////////////
namespace WelreLio.Client.Plex
{
    //links edges ////////////////////////////////////////////////
    public class LinkRep
    {
        /// <summary>
        /// Stroke multipliers: baseStroke picks THIN_STROKE for secondary links and NORMAL_STROKE
        /// otherwise, and NORMAL_STROKE also scales the final cubic width and the radius of the
        /// secondary-link label circle.
        /// </summary>
        public const float NORMAL_STROKE            = 1.0f;
        public const float THIN_STROKE              = 0.5f;
        /// <summary>
        /// Multiplies the stroke alpha of secondary links unless they are highlighted or selected,
        /// so a fully opaque secondary link is drawn at alpha 127 or 128 after the byte cast.
        /// </summary>
        public const float SECONDARY_LINK_OPACITY_FACTOR = 0.5f;
        /// <summary>
        /// Share of the horizontal gap that each control point moves toward the opposite end in
        /// Neither curves, so with 0.6 the first control point sits at 0.4*ax + 0.6*bx.
        /// </summary>
        public const float MIND_MAP_LINK_CURVINESS  = 0.6f;  //used in GetCurvePoints()
        /// <summary>
        /// The cached spring cubic collider is rebuilt when ccCount is a multiple of this value,
        /// which happens on the first bent-spring draw and then every 30 draws after that.
        /// </summary>
        private const int RECOMPUTE_CUBIC_COLLIDERS_EVERY_N_FRAMES = 30;

        //input from thoughtreps
        public float baseStroke { get { return IsSecondaryLink ? THIN_STROKE : NORMAL_STROKE; } }

        public bool IsSecondaryLink       { get; set; }
        public Link Link                  { get; private set; } 
        /// <summary>
        /// Stays Guid.Empty when the constructor receives no link. AddToStage treats an empty id in
        /// a mindmap as a secondary-style curve, and the id is also the key for selection lookup
        /// and interaction creation.
        /// </summary>
        public Guid linkId               = Guid.Empty;
        /// <summary>
        /// Gates come from the constructor or from SetGateLocation, and AddToStage turns them into
        /// endpoints through GetGate on each thought rep.
        /// </summary>
        public GateLocation gateA        = GateLocation.Uninitialized;
        public GateLocation gateB        = GateLocation.Uninitialized;
        /// <summary>
        /// Chooses the curve shape in GetCurvePoints, unless the wide-gate rule in AddToStage
        /// replaces it with Neither.
        /// </summary>
        public LinkRelation linkDirection;

        //used in minimap, gallery and mobilelayout only
        public Guid taId                 = Guid.Empty;
        /// <summary>
        /// Kept in step with ThoughtRepA and ThoughtRepB by the constructor and the two setters.
        /// </summary>
        public Guid tbId                 = Guid.Empty;
        //thoughtlayouts only
        public NodeRep source            = null;
        public NodeRep target            = null;

        /// <summary>
        /// Used only in the spring branch: a slack link is drawn thinner and more transparent, and
        /// a Slackness of 0.5 or more switches it from a straight line to a bent cubic.
        /// </summary>
        public bool Slack                = false;
        public float Slackness           = 0f;

        //thoughtlayouts only
        public Fader fader               = new Fader();
        //only used in expanded layout. set when a thought runs out of links in a disktalk and shows a "return to parent dislk" tile
        public bool isLinkless           = false;

        /// <summary>
        /// Supplies gates, the active thought, selection state and interaction factories. Plex is
        /// derived from it, so Plex is null when no layout is set.
        /// </summary>
        protected Layout parentLayout    = null;
        private Plex Plex { get { return parentLayout?.Plex; } }


        /// <summary>
        /// Reused between frames for the bent spring cubic. ccCount counts draws since the last
        /// rebuild.
        /// </summary>
        private WelreLio.Graphics.CubicCollider cubicCollider = null;
        private int ccCount = 0;
        public ThoughtRep ThoughtRepA { get; protected set; }
        public ThoughtRep ThoughtRepB { get; protected set; }
        /// <summary>
        /// Writes both gates, computed from ThoughtRepA toward the given thought, into gateA and
        /// gateB. ThoughtRepB itself is left unchanged.
        /// </summary>
        public void SetGateLocation(LinkRelation dir, ThoughtRep thoughtB)
        {
            parentLayout.ComputeLinkGates(this.ThoughtRepA, thoughtB, dir, out this.gateA, out this.gateB);
        }
        /// <summary>
        /// Set each frame by RecomputeOpacity to a value in 0..1. It scales stroke alpha, label
        /// alpha and font size.
        /// </summary>
        private float opacity = 1.0f;

        public ColorSettings colors      = new ColorSettings();
        /// <summary>
        /// Per-frame label and arrow geometry. ComputeLabelAndArrowMetrics and AddLabel write these
        /// fields, and MaybeAddArrow reads them.
        /// </summary>
        private CoreFx.System.Drawing.PointF center = new CoreFx.System.Drawing.PointF();
        private bool   labelTextFlipped = false;
        private float fontsize = 1.0f;
        private float labelHalfWidth = 0f;
        private float labelHalfHeight = 0f;
        private float labelAngle = 0f;
        /// <summary>
        /// Fader value and style from the previous frame. A change in either requests more
        /// animation so the transition keeps playing.
        /// </summary>
        private float lastLight = 0f;
        private DisplayStyle lastStyle = DisplayStyle.Normal;



        /// <summary>
        /// With a null link, Link stays null and linkId stays empty, so no label, arrow or
        /// interactive collider is produced. ta and tb must be non-null because their Thought ids
        /// are read here.
        /// </summary>
        public LinkRep(
          Link                  link
        , ColorSettings         colors
        , GateLocation          gateA
        , GateLocation          gateB
        , LinkRelation          linkDir
        , ThoughtRep            ta
        , ThoughtRep            tb
        , Layout                parentLayout
        )
        {
            if (link != null)
            {
                this.linkId     = link.Id;
                this.Link       = link.CreateCopy();
            }
            this.colors         = colors;
            this.ThoughtRepA    = ta;
            this.ThoughtRepB    = tb;
            this.taId           = ta.Thought.Id;
            this.tbId           = tb.Thought.Id;
            this.gateA          = gateA;
            this.gateB          = gateB;
            this.linkDirection  = linkDir;
            this.parentLayout   = parentLayout;
        }
        /// <summary>
        /// Keeps taId matching the new rep, so tr must be non-null.
        /// </summary>
        public void SetThoughtRepA(ThoughtRep tr)
        {
            this.ThoughtRepA = tr;
            this.taId = tr.Thought.Id;
        }
        public void SetThoughtRepB(ThoughtRep tr)
        {
            this.ThoughtRepB = tr;
            this.tbId = tr.Thought.Id;
        }
        /// <summary>
        /// Passes the style to the highlighter for each endpoint that is set, which needs a parent
        /// layout so that Plex is available.
        /// </summary>
        public void SetThoughtRepStyles(ThoughtRep.DisplayStyle style)
        {
            if (ThoughtRepA != null) { this.Plex.Highlighter.MouseOverThought(ThoughtRepA, style); }
            if (ThoughtRepB != null) { this.Plex.Highlighter.MouseOverThought(ThoughtRepB, style); }
        }
        /// <summary>
        /// Leaves every field at its default, so both thought reps must be set before AddToStage,
        /// whose RecomputeOpacity reads both of them.
        /// </summary>
        public LinkRep()
        {
        }

        //private
        ////////////

        double dist2(CoreFx.System.Drawing.PointF a, CoreFx.System.Drawing.PointF b)
        {
            // Squared distance, which is enough because the result is only compared.
            float dx = a.X - b.X;
            float dy = a.Y - b.Y;
            return dx*dx + dy*dy;
        }

        /// <summary>
        /// Returns the point at distance d from "from" along the line through "toward", on
        /// whichever side lies nearer to "other". Example: from (0,0), toward (10,0), other (-5,0),
        /// d 3 gives candidates (3,0) and (-3,0), and (-3,0) is returned.
        /// </summary>
        CoreFx.System.Drawing.PointF PointAwayFrom(CoreFx.System.Drawing.PointF from, CoreFx.System.Drawing.PointF toward, CoreFx.System.Drawing.PointF other, float d)
        {
            float dx = toward.X - from.X;
            float dy = toward.Y - from.Y;

            //make the target point like the origin if they are close together to avoid divide by zero
            if (dx*dx + dy*dy < 1.0f * 1.0f)
            {
                // Within one unit there is no usable direction, so the start point itself is used.
                return from;
            }

            float len = (float)Math.Sqrt(dx*dx + dy*dy);
            var a = new CoreFx.System.Drawing.PointF(from.X + dx * d / len, from.Y + dy * d / len);
            var b = new CoreFx.System.Drawing.PointF(from.X - dx * d / len, from.Y - dy * d / len);

            return dist2(b, other) < dist2(a, other) ? b : a;
        }

        bool HasLabel
        {
            get
            {
                if (this.Link == null) { return false; }
                if (string.IsNullOrEmpty(this.Link.CachedLabel)) { return false; }
                return true;
            }
        }
        bool LabelIsBigger
        {
            get
            {
                // True when the link is highlighted in the Plex or selected. Such a label is 10%
                // larger, opaque and drawn on layer 3, and a secondary link then shows full text
                // instead of a dot.
                return this.Plex != null && this.Plex.Highlighter.GetLinkStyle(this) == DisplayStyle.Highlighted || this.IsSelected;
            }
        }
        void AddLabel(CoreFx.System.Drawing.PointF[] pts, Stage stage, bool isDim, Color textCol, Color bgCol, int layer)
        {
            // Draws at the center and angle from ComputeLabelAndArrowMetrics and leaves
            // labelHalfWidth and labelHalfHeight for MaybeAddArrow to read.
            if (!this.HasLabel)
            {
                return;
            }

            // Skips the label when the endpoints are no farther apart than one thought height:
            // with a height of 20, endpoints 18 apart get no label. MaybeAddArrow uses the same
            // test.
            var linkTooShort = (Geometry.DistanceTo(pts[0], pts[3]) <= this.ThoughtRepA.ParentLayout.thoughtHeight);
            if (linkTooShort)
            {
                return;
            }

            // opac runs 0..255, for example opacity 0.8 gives 204 and dimming gives 102. The
            // background alpha is then 0.75*opac when highlighted (153) or 0.30*opac otherwise (61
            // after rounding).
            int opac = (int)(255 * this.opacity);
            if (isDim) { opac /= 2; }

            var isHighlighted = false;
            if (this.Plex.Highlighter.GetLinkStyle(this) == DisplayStyle.Highlighted || this.IsSelected) { isHighlighted = true; }

            //"heavy" to carry into RECT
            Color bgB = Color.FromArgb(
                (int)Math.Round(isHighlighted ? ((float)opac) * 0.75f : ((float)opac) * 0.30f),
                bgCol
                );
            //"light" to carry into RECT
            Color textA = Color.FromArgb(
                (int)((float)opac * (this.LabelIsBigger ? 1.0 : 0.5)),
                textCol);

            //first draw the label...
            if (this.IsSecondaryLink && !this.LabelIsBigger)
            {
                // A secondary link that is not enlarged shows a small dot instead of text, and
                // labelHalfWidth becomes the dot diameter so the arrow clears it.
                float circleRadius = Link.PixelThickness * LinkRep.NORMAL_STROKE;
                stage.StrokeWidth = 1.0f;
                stage.StrokeColor = bgB;
                stage.FillColor = textA;
                stage.CreateCircle(center, circleRadius).AddToLayer(layer);
                labelHalfWidth = circleRadius * 2.0f;
            }
            else
            {
                //draw rounded rectangle without borders
                stage.StrokeWidth = 1.0f;
                stage.StrokeColor = Color.Transparent;
                stage.FillColor = bgB;

                // The half sizes are 0.52 of the measured text, which leaves a small margin around
                // the text inside the rounded box.
                string label = Link.CachedLabel; 
                var charSize = stage.PlatformGraphics.MeasureText(label, stage.FontName, fontsize);
                labelHalfWidth = charSize.Width * 0.52f;
                labelHalfHeight = charSize.Height * 0.52f;
                // The rectangle origin is the center moved back by labelHalfWidth along the label
                // direction (cos, sin) and by labelHalfHeight across it. At angle 0 this is simply
                // (center.X - hw, center.Y - hh).
                var angle = labelAngle;

                //rotated rectangle outline
                CoreFx.System.Drawing.RectangleF rect = new CoreFx.System.Drawing.RectangleF(
                     (float)(center.X - labelHalfWidth * Math.Cos(angle) + labelHalfHeight * Math.Sin(angle))
                   , (float)(center.Y - labelHalfWidth * Math.Sin(angle) - labelHalfHeight * Math.Cos(angle))
                   , 2.0f*labelHalfWidth, 2.0f*labelHalfHeight
                    );
                // The corner radius is 0.17 of the stage font size, and the rotation is passed as
                // the negated label angle.
                stage.CreateRectangle(rect, stage.FontSize * 0.17f, (float)-angle).AddToLayer(layer); 

                //draw text
                stage.FillColor = textA;
                // The text anchor is built the same way from the exact half text size, so the text
                // sits centered inside the padded box.
                stage.CreateText(new CoreFx.System.Drawing.PointF(
                    (float)(center.X - charSize.Width * 0.5f  * Math.Cos(angle) + charSize.Height * 0.5f  * Math.Sin(angle))
                  , (float)(center.Y - charSize.Width * 0.5f  * Math.Sin(angle) - charSize.Height * 0.5f  * Math.Cos(angle)))
                  , stage.FontName, fontsize, label, (float)-angle)
                .AddToLayer(layer);
            }
        }

        /// <summary>
        /// True when exactly one of the inputs is true.
        /// </summary>
        static bool Xor(bool a, bool b)
        {
            return a && !b || (b && !a);
        }
        /// <summary>
        /// False without a link. Otherwise the result is decided by the cached direction code.
        /// </summary>
        bool IsDirected
        {
            get
            {
                if (this.Link == null) { return false; }
                int dir = this.Link.CachedDir;
                return Link.IsDirected(dir);
            }
        }
        /// <summary>
        /// False unless the link exists, is directed and its cached code marks the direction as B
        /// to A.
        /// </summary>
        bool IsDirectionBA
        {
            get
            {
                if (this.Link == null) { return false; }
                int dir = this.Link.CachedDir;
                if (!Link.IsDirected(dir)) { return false; }
                return Link.IsDirectionBA(dir);
            }
        }
        public CoreFx.System.Drawing.PointF Center
        {
            get { return this.center; }
        }
        /// <summary>
        /// Draws a triangle just beyond the label in the label-rotated frame around center. One-way
        /// links also get an outward gap and a small bar between the label and the triangle.
        /// </summary>
        void MaybeAddArrow(CoreFx.System.Drawing.PointF[] pts, Stage stage, bool isDim, int layer, Color stroke, Color fill)
        {
            if (this.Link == null) { return; }
            int dir = this.Link.CachedDir;
            if (!Link.IsDirected(dir)) { return; }

            var linkTooShort = (Geometry.DistanceTo(pts[0], pts[3]) <= this.ThoughtRepA.ParentLayout.thoughtHeight);
            if (linkTooShort) { return; }

            // For A to B with unflipped text, sign is +1, and for B to A it is -1. Flipped text
            // swaps the sign, because the label angle was turned by PI and the arrow must still
            // point the real way.
            float sign = Xor(!Link.IsDirectionBA(dir), this.labelTextFlipped ) ? 1 : -1;
            var oneWay = Link.IsOneWay(dir);

            stage.StrokeColor = Color.FromArgb(isDim ? 127 : 255, stroke);
            stage.FillColor   = Color.FromArgb(isDim ? 127 : 255, fill); 
            stage.StrokeWidth = 1.0f;
            // One-way links push the triangle outward by 0.7 of labelHalfHeight to make room for
            // the bar.
            float extra = oneWay ? this.labelHalfHeight * 0.7f : 0;

            // Without a label the base moves to -1.5*hh, so the triangle spans from -1.5*hh to
            // +0.4*hh along the curve and sits on the midpoint instead of beside a label. The
            // field is reset in the next frame's metrics pass.
            if (!HasLabel)  labelHalfWidth = -labelHalfHeight*1.5f;
            var center = this.center;

            // The offsets given to the rotate helpers run along and across the label: the base
            // lies at sign*(hw+extra) from -0.65*hh to +0.65*hh, and the tip lies at
            // sign*(hw+extra+1.9*hh) on the axis.
            stage.CreatePath(Geometry.LineToWithRotate(
                   Geometry.LineToWithRotate(
                   Geometry.LineToWithRotate(
                   Geometry.MoveToWithRotate(PathBuilder.Create(), this.labelAngle, center, sign * (this.labelHalfWidth + extra), -this.labelHalfHeight * 0.65f),
                   this.labelAngle, center, sign * (this.labelHalfWidth + extra + this.labelHalfHeight * 1.9f), 0),
                   this.labelAngle, center, sign * (this.labelHalfWidth + extra), this.labelHalfHeight * 0.65f),            
                   this.labelAngle, center, sign * (this.labelHalfWidth + extra), -this.labelHalfHeight * 0.65f
                ).ClosePath())
             .AddToLayer(layer);

            // The bar spans from hw to hw+0.75*extra with the same height as the triangle base,
            // filling most of the one-way gap.
            if (oneWay)
            {
                stage.CreatePath(Geometry.LineToWithRotate(
                       Geometry.LineToWithRotate(
                       Geometry.LineToWithRotate(
                       Geometry.LineToWithRotate(
                       Geometry.MoveToWithRotate(PathBuilder.Create(), this.labelAngle, center, sign * (this.labelHalfWidth), -this.labelHalfHeight * 0.65f),
                       this.labelAngle, center, sign * (this.labelHalfWidth + extra * 0.75f), -this.labelHalfHeight * 0.65f),
                       this.labelAngle, center, sign * (this.labelHalfWidth + extra * 0.75f), this.labelHalfHeight * 0.65f),
                       this.labelAngle, center, sign * (this.labelHalfWidth), this.labelHalfHeight * 0.65f),
                       this.labelAngle, center, sign * (this.labelHalfWidth), -this.labelHalfHeight * 0.65f
                    ).ClosePath())
                 .AddToLayer(layer);
            }
        }
        void ComputeLabelAndArrowMetrics(Stage stage, CoreFx.System.Drawing.PointF[] pts)
        {
            // Resets every per-frame label field from the final curve points, sampling the cubic
            // at parameter 0.5 for the center. It must run before AddLabel and MaybeAddArrow.
            center = Geometry.GetCubicValueAt(pts, 0.5f);

            // The font size is the stage font times opacity times 0.75, at least 1. For example
            // font 16 at full opacity gives 12, and 13.2 when enlarged.
            fontsize = (float)Math.Max(1.0f, stage.FontSize * this.opacity * 0.75f);
            if (this.LabelIsBigger)
            {
                fontsize *= 1.1f;
            }

            labelAngle = 0f;
            int dir = 0;
            if (this.Link != null) { dir = this.Link.CachedDir; }
            // The angle is computed only when a label or arrow will show, and stays 0 otherwise.
            if (this.HasLabel || Link.IsDirected(dir))
            {
                labelTextFlipped = false;
                var tan = Geometry.GetCubicTangentValueAt(pts, 0.5f);
                //calculate atan and put in range: -0.5PI..1.5PI
                double angle = Math.Atan2(tan.Y, tan.X) + (float)Math.PI * 2;
                while (angle >= (float)Math.PI * 2) // mod 2PI
                    angle -= (float)Math.PI * 2;     // mod 2PI
                //if between quadrant 1 and 4
                if (angle > (float)Math.PI / 2 && angle < 3 * (float)Math.PI / 2)
                {
                    //flip billboarded text and arrows
                    labelTextFlipped = true;
                    angle += (float)Math.PI;
                    if (angle > (float)Math.PI * 2) angle -= (float)Math.PI * 2;
                }
                this.labelAngle = (float)angle;
            }

            // Half height is 0.26 of the font for a small secondary dot and 0.52 otherwise.
            // labelHalfWidth is cleared here for AddLabel to fill.
            labelHalfHeight = fontsize * ((this.IsSecondaryLink && !this.LabelIsBigger) ? 0.26f : 0.52f);
            labelHalfWidth = 0f;
        }
        public bool IsSelected
        {
            // Asks the parent layout by linkId, and is false when there is no layout.
            get { return this.parentLayout != null && this.parentLayout.LinkSelected(this.linkId); }
        }
        public void RecomputeOpacity(float time)
        {
            // Multiplies the endpoint opacities, forces 1 once time reaches 1, clamps the result,
            // then takes the square root. Example: 0.5 and 0.5 give 0.25, which becomes 0.5, so a
            // link fades more gently than the product alone.
            var oa = this.ThoughtRepA.LastOpacity;
            var ob = this.ThoughtRepB.LastOpacity;
            float opacity = oa * ob;

            if (time >= 1.0f) { opacity = 1.0f; }
            opacity = Math.Min(Math.Max(opacity, 0f), 1f);
            opacity = (float)Math.Sqrt(opacity);

            this.opacity = opacity;
        }
        /// <summary>
        /// When set, AddToStage draws nothing for this link.
        /// </summary>
        public bool IsHidden { get; set; }

        //animate each frame ///////////
        public virtual void AddToStage(CoreFx.System.Drawing.PointF offset, Plex plex, Stage stage, float time, int layer = 1)
        {
            // Draws the whole link for one frame, including collider and interaction, and returns
            // early for hidden links and for springs.
            if (this.IsHidden) { return; }

            //grab colors from theme
            var bgCol       = Color.FromArgb(128, this.colors.ThoughtBackground);
            var textCol     = this.colors.ThoughtText;
            var normalCol   = this.colors.LinkNormal;
            var intenseCol  = this.colors.LinkHighlighted;

            //override default color with link color
            //override default thickness with link thickness
            float strokeThickness = 1.5f * this.baseStroke;
            // With a link, its cached colour replaces the theme colour and the width becomes
            // baseStroke times PixelThickness. Without one, the width is 1.5 times baseStroke.
            if (this.Link != null)
            {
                if (this.Link.CachedColor.HasValue) { normalCol = this.Link.CachedColor.Value; }
                strokeThickness = this.baseStroke * this.Link.PixelThickness;
            }
            
            // Time is capped at 1 so RecomputeOpacity sees fully faded-in thoughts once the intro
            // is over.
            if (time > 1.0f) time = 1.0f;

            //compute thought opacity
            this.RecomputeOpacity(time);

            var isDim = plex.Highlighter.IsDim(this);            
            var style = plex.Highlighter.GetLinkStyle(this);

            // The spring branch draws between ball centers and returns before the halo, ants,
            // label and arrow.
            if ( this is SpringRep)
            {
                SpringRep spring = this as SpringRep;

                //draw line from middle of a gate to middle of b gate
                stage.FillColor = Color.Blue; 
                var ca = Color.Black;
                // Uses the ball colour of the child end: the source's when its tree parent is the
                // target, otherwise the target's.
                if (this.source.TreeParent == this.target) { ca = this.source.BallColor; } else { ca = this.target.BallColor; }

                stage.StrokeColor = Color.FromArgb((int)(255.0f * this.opacity), ca);
                stage.StrokeWidth = strokeThickness;

                //if slack, thinner links, color blackish 
                if (this.Slack) 
                { 
                    // Example: width 3 with Slackness 1 becomes 1.5 and is halved again to 0.75.
                    // Alpha becomes 200 times opacity, or 140 times opacity above 0.95.
                    stage.StrokeWidth /= this.Slackness + 1.0f; 
                    int sa = 200;
                    if (this.Slackness > 0.95f) { sa = 140; }
                    stage.StrokeColor = Color.FromArgb((int)(sa * this.opacity), ca); 
                }

                if (this.Slack) { stage.StrokeWidth /= 2.0f; }  //make slack links thinner again after first pass at black strocke

                //lerp colors
                float fade = this.fader.Value;
                // Fade 0 keeps the ball colour and width, and fade 1 gives the highlight colour at
                // 3.4 times the width (about 11.6 times for slack links). The final colour is
                // fully opaque.
                float scale = 2.4f * fade + 1.0f;
                float cr = ca.R * (1.0f - fade) + this.colors.LinkHighlighted.R * fade;
                float cg = ca.G * (1.0f - fade) + this.colors.LinkHighlighted.G * fade;
                float cb = ca.B * (1.0f - fade) + this.colors.LinkHighlighted.B * fade;

                stage.StrokeWidth *= scale;
                if (this.Slack) { stage.StrokeWidth *= scale; }
                stage.StrokeColor = Color.FromArgb(255, (int)cr, (int)cg, (int)cb);

                // Sets the fader direction after its value has been read, so the change shows from
                // the next frame.
                if (style != DisplayStyle.Normal || this.IsSelected)
                {
                    fader.FadeUp(0.5f);
                }
                // When neither highlighted nor selected, the link fades down.
                else { fader.FadeDown(1.0f); }

                var padab = this.source.ScaledBallCenter(offset);
                var padbb = this.target.ScaledBallCenter(offset);

                // A straight segment between ball centers with a line collider of width 4.5, so
                // the link can be picked and interacted with.
                if (!this.Slack || this.Slackness < 0.5f)
                {
                    //------ rendered on: layout.RenderForeground(e.View, e.Stage); after thoughts------
                    var pa = this.source.ScaledBallCenter(offset);
                    var pb = this.target.ScaledBallCenter(offset);

                    var l1 = new LineCollider(pa, pb, 4.5f, Modality.Link);

                    stage.CreatePath(
                          PathBuilder.Create()
                          .MoveTo(padab.X, padab.Y)
                          .LineTo(padbb.X, padbb.Y)
                          .ClosePath()
                        ).WithCollider(l1)
                        .WithInteraction(this.parentLayout.GetFactory<LinkInteractFactory>().Create(this, linkId))
                        .AddToLayer(layer);
                }
                else
                {
                    // Each control point lies 1.2 spring distances from its end, along the line
                    // toward that end's tree parent, on the side nearer the other end. Both tree
                    // parents must exist.
                    CoreFx.System.Drawing.PointF pax = this.source.TreeParent.ScaledBallCenter(offset);
                    CoreFx.System.Drawing.PointF pbx = this.target.TreeParent.ScaledBallCenter(offset);

                    var pca = PointAwayFrom(padab, pax, padbb, spring.Distance * 1.2f);
                    var pcb = PointAwayFrom(padbb, pbx, padab, spring.Distance * 1.2f);

                    CoreFx.System.Drawing.PointF[] pts = new[]
                    {
                        padab
                        , pca
                        , pcb
                        , padbb
                    };
                    var primitive = stage.CreateCubic(pts);

                    // The collider is reused between rebuilds and reset every 30 draws, so for up
                    // to 29 frames it follows the earlier points.
                    if (this.cubicCollider == null || this.ccCount % RECOMPUTE_CUBIC_COLLIDERS_EVERY_N_FRAMES == 0)
                    {
                        this.cubicCollider = new CubicCollider(pts);
                        ccCount = 0;
                    }
                    ccCount++;
                    primitive.WithCollider(this.cubicCollider)
                    .WithInteraction(this.parentLayout.GetFactory<LinkInteractFactory>().Create(this, linkId))
                    .AddToLayer(layer);
                }
                return;
            }

            // Endpoints are the gate points chosen for each thought.
            CoreFx.System.Drawing.PointF a = this.ThoughtRepA.GetGate(gateA);
            CoreFx.System.Drawing.PointF b = this.ThoughtRepB.GetGate(gateB);

            //trick to compare gate locations in all orientations
            LinkRelation type = this.linkDirection;

            //keep the direction in a mindmap for two-way links touching the central thought and one-way-out links into it (The thought you clicked to focus on)
            var twoWayWithActiveThought = this.linkDirection == LinkRelation.TwoWay
                && (this.parentLayout.ActiveThoughtId == this.ThoughtRepA.Thought.Id || this.parentLayout.ActiveThoughtId == this.ThoughtRepB.Thought.Id);
            var expandingFromParentToChild = this.linkDirection == LinkRelation.OneWayOut && this.parentLayout.ActiveThoughtId == this.ThoughtRepB.Thought.Id;
            // If any endpoint uses a wide gate style and neither is a half thought, the link is
            // drawn as a horizontal S curve. The exception is a mindmap whose two-way link touches
            // the active thought or whose one-way-out link enters it.
            if (this.ThoughtRepA.IsWideGateStyleLR || this.ThoughtRepA.IsWideGateStyleRL || this.ThoughtRepB.IsWideGateStyleLR || this.ThoughtRepB.IsWideGateStyleRL)
            {
                if (!this.ThoughtRepA.IsHalfThought && !this.ThoughtRepB.IsHalfThought
                    && !(this.parentLayout is MindmapLayout
                         && (twoWayWithActiveThought || expandingFromParentToChild)))
                {
                    type = LinkRelation.Neither;
                }
            }

            // Mindmap links with an empty id get the secondary-style spreading in GetCurvePoints.
            bool isFromLR = linkId == Guid.Empty && this.parentLayout is MindmapLayout;
            // Without curved links, the control points equal the endpoints, which draws a straight
            // segment as a cubic.
            CoreFx.System.Drawing.PointF[] spl = plex.CurvedLinks ? GetCurvePoints(type, this.ThoughtRepA, a, this.ThoughtRepB, b, this.IsSecondaryLink || isFromLR) : new[] { a, a, b, b };
            // Read before FadeUp or FadeDown below, so the ants and lastLight reflect the value
            // from the last frame.
            float fade2 = this.fader.Value;

            //draw a fat halo behind;
            if (IsSelected)
            {
                // The halo width is sqrt(48 * thickness), so a thickness of 3 gives 12, drawn at
                // alpha 160 under the link.
                stage.StrokeWidth = (float)Math.Sqrt(24.0f * strokeThickness * 2.0f);
                stage.StrokeColor = Color.FromArgb(160, normalCol);
                stage.CreateCubic(spl).AddToLayer(layer);
            }

            // Example: full opacity gives 255, a plain secondary link gives 127.5, and dimming
            // that gives 63.75, which the byte cast turns into 63.
            float opac = (int)(255.0f * this.opacity);
            if (this.IsSecondaryLink && style != DisplayStyle.Highlighted && !IsSelected)
            {
                opac *= LinkRep.SECONDARY_LINK_OPACITY_FACTOR;
            }
            if (isDim) { opac *= 0.5f; }
            stage.StrokeColor = Color.FromArgb((int)(byte)opac, (int)normalCol.R, (int)normalCol.G, (int)normalCol.B);

            stage.StrokeWidth = LinkRep.NORMAL_STROKE*strokeThickness;
            
            var primitive = stage.CreateCubic(spl); 

            if (style == DisplayStyle.Highlighted || this.IsSelected)
            {
                fader.FadeUp(0.5f);
            }
            else
            {
                fader.FadeDown(1.0f);
            }

            //draw ants
            int animDirection = !this.IsDirected ? 0 : (this.IsDirectionBA ? -1 : 1);
            if (this.IsSelected && animDirection != 0)
            {
                plex.RequestALittleExtraAnimation();
            }
            // The ants alpha is the highlight alpha scaled by the fade, so a fully faded-down link
            // gets no ants.
            var antsColor = Color.FromArgb((byte)((float)(intenseCol.A)*fade2), intenseCol);
            if (antsColor.A > 0)
            {
                primitive.WithMarchingAnts(animDirection, antsColor);
            }

            //tell spring to keep animating (even though "IsActive" which overrides mouseover)
            if (lastLight != fade2 || lastStyle != style)
            {
                lastLight = fade2;
                lastStyle = style;
                plex.RequestALittleExtraAnimation();
            }

            // No collider or interaction is attached while fading in, for springs or without a
            // link. Mobile targets get the collider with a null interaction.
            if (time < 1.0f || this is SpringRep || this.Link == null)
            {                
                primitive.AddToLayer(layer);
            }            
            else
            {
                LinkInteract lI = plex.PlatformInfo.IsMobileOs ? null : 
                                                this.parentLayout.GetFactory<LinkInteractFactory>().Create(this, linkId);

                primitive.WithCubicCollider(spl)
                    .WithInteraction(lI)
                    .AddToLayer(layer);
            }

            // Runs after the curve points are final and before the label and arrow, which depend
            // on its fields.
            ComputeLabelAndArrowMetrics(stage, spl);            

            // The arrow fill uses the highlight colour when highlighted or selected, and its
            // outline uses the half-alpha thought background.
            Color custColor = style == DisplayStyle.Highlighted || this.IsSelected? intenseCol : normalCol;

            //render label and arrow

            var layerLabel = this.LabelIsBigger ? 3 : 2;
            AddLabel(spl, stage, isDim, textCol, bgCol, layerLabel);
            MaybeAddArrow(spl, stage, isDim, layerLabel, bgCol, custColor);                        
        }
        /// <summary>
        /// Returns start, two control points and end. h is the height of the first thought's rect,
        /// and each spread is max(round(0.7*gap), h). For example a gap of 200 gives 140, and a gap
        /// of 10 gives h.
        /// </summary>
        static CoreFx.System.Drawing.PointF[] GetCurvePoints(LinkRelation linktype, ThoughtRep at, CoreFx.System.Drawing.PointF a, ThoughtRep bt, CoreFx.System.Drawing.PointF b, bool IsSecondaryLink)
        {
            float cx = a.X;
            float cy = a.Y;
            float dx = b.X;
            float dy = b.Y;
            float ax = a.X;
            float ay = a.Y;
            float bx = b.X;
            float by = b.Y;

            //spread out destination control points by this factor:
            float slackness = 0.7f;
            float h = at.Rect.Height;

            float extra = 0;

            switch (linktype)
            {
                case LinkRelation.Neither:
                    {
                        // Example ax 0, bx 100: cx becomes 60 and dx becomes 40, each at its own
                        // end's height, so both ends leave horizontally toward each other.
                        float pivot = 1.0f - LinkRep.MIND_MAP_LINK_CURVINESS;

                        //keep curves mostly in the box
                        float outside = LinkRep.MIND_MAP_LINK_CURVINESS;
                        cx = pivot * ax + outside * bx;
                        cy = ay;
                        dx = pivot * bx + outside * ax;
                        dy = by;

                        // A secondary link whose ends are within 2h horizontally has each control
                        // point pushed 2*extra outward, by side of the first thought's center.
                        // With h 20 and a gap of 20, extra is 20 and the push is 40.
                        if (Math.Abs(ax - bx) <= h * 2.0f & IsSecondaryLink)
                        {
                            extra = Math.Max( (float)(int)(Math.Abs(ax - bx) * slackness + 0.5), h);
                            if (ax < at.Center.X) { cx -= extra * 2.0f; }   //factor of two to clear the taw box
                            else { cx += extra * 2.0f; }
                            if (bx < at.Center.X) { dx -= extra * 2.0f; }
                            else { dx += extra * 2.0f; }
                        }
                        break;
                    }
                case LinkRelation.OneWayOut:
                    {
                        // Example ay 0, by 200, h 20: extra 140, so cy becomes 140 and dy becomes
                        // 60. Close secondary links also shift both control points right by 2h.
                        extra = Math.Max((float)(int)(Math.Abs(ay - by) * slackness + 0.5), h);
                        cy += extra;
                        dy -= extra;
                        if (IsSecondaryLink && Math.Abs(ax - bx) < h * 2.0f)
                        {
                            cx += h * 2.0f;
                            dx += h * 2.0f;
                        }
                        break;
                    }
                case LinkRelation.OneWayIn:
                    {
                        // Mirrors OneWayOut vertically, and close secondary links shift left
                        // instead.
                        extra = Math.Max((float)(int)(Math.Abs(ay - by) * slackness + 0.5), h);
                        cy -= extra;
                        dy += extra;

                        if (IsSecondaryLink && Math.Abs(ax - bx) < h * 2.0f)
                        {
                            cx -= h * 2.0f; 
                            dx -= h * 2.0f;
                        }
                        break;
                    }
                case LinkRelation.TwoWay:
                    {
                        // Each control point is pushed horizontally away from its own thought's
                        // center. A secondary link with ends within 2h vertically has both control
                        // points raised by h.
                        extra = Math.Max((float)(int)(Math.Abs(ax - bx) * slackness + 0.5), h);
                        if (ax > at.Center.X) { cx += extra; } else { cx -= extra; }
                        if (bx > bt.Center.X) { dx += extra; } else { dx -= extra; }

                        if (IsSecondaryLink && Math.Abs(ay - by) < h * 2.0f)
                        {
                            cy -= h;
                            dy -= h;
                        }

                        //y values don't need changing. ax.y = cx.y and ax.y = cx.y
                        break;
                    }
            }

            var pts = new CoreFx.System.Drawing.PointF[4];
            pts[0] = new CoreFx.System.Drawing.PointF(ax, ay);
            pts[1] = new CoreFx.System.Drawing.PointF(cx, cy);
            pts[2] = new CoreFx.System.Drawing.PointF(dx, dy);
            pts[3] = new CoreFx.System.Drawing.PointF(bx, by);
            return pts;
        }
        /// <summary>
        /// Uninitialized is the field default until gates are assigned.
        /// </summary>
        public enum GateLocation
        {
            Uninitialized = 0,
            North = 1,
            South = 2,
            East = 3, //halves poke out from these sides of a wide style thought
            West = 4,
        }
        /// <summary>
        /// The spring branch treats any style other than Normal as highlighted.
        /// </summary>
        public enum DisplayStyle
        {
            Normal = 0,
            Highlighted = 1,
        }
    }
}
