/*
 * Base for layouts whose zones scroll. It keeps zone rectangles paired with zone numbers, per-zone
 * row and column counts, and the scrollbar shapes built for the current pass. TryLayoutScrollbar
 * and TryLayoutHorizScrollbar turn a zone's offset and maximum into a track and a thumb, each
 * stored as a ScrollBarRep with a ScrollBarFactory interaction. AddZoneRectsAndScrollBars later
 * draws the zone rectangles with ScrollZoneFactory interactions and then the stored bars.
 * GetMaxScroll and GetScrollThumbSize size the scroll range from ThoughtGraph counts, while
 * GetZoneRect and XYToScrollOffset map a pointer back to a zone and an offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Client.Plex.Graphics;
using WelreLio.Client.Plex.Interaction;
using WelreLio.Graphics;
using WelreLio.Graphics.Devices.Effects;
using CR = CoreFx.System.Drawing;
using WelreLio.Core.BrainSettings;



namespace WelreLio.Client.Plex.Layouts
{
    public abstract class ScrollLayout : Layout
    {
        #region ScrollBar Classes
        /// <summary>
        /// One rounded rectangle of a scrollbar, either the track or the thumb. Rect is fixed at
        /// construction, while ColliderRect and Tag are set later and may cover more than what is
        /// drawn.
        /// </summary>
        public class ScrollBarRep
        {
            /// <summary>
            /// When true, each interactive collider is drawn as a yellow outline so hit areas can
            /// be seen.
            /// </summary>
            private static readonly bool DEBUG_COLLIDER_RECTS = false;

            public CR.RectangleF Rect { get; private set; }
            public CR.RectangleF ColliderRect { get; set; }
            public float Radius { get; private set; }

            public Color FillColor { get; private set; }
            public Color StrokeColor { get; private set; }
            public float StrokeWidth { get; private set; }

            public object Tag { get; set; }

            /// <summary>
            /// Zone number used to ask Plex whether this bar's zone is highlighted.
            /// </summary>
            public int Zone { get; private set; }
            public float CollisionPadPixels { get; private set; }
            public ScrollBarRep(int zone, CR.RectangleF bounds, float radius, Color fill, Color stroke, float strokeWidth, float pad, object tag)
            {
                this.Zone = zone;
                this.Rect = bounds;
                this.Radius = radius;
                this.FillColor = fill;
                this.StrokeColor = stroke;
                this.StrokeWidth = strokeWidth;
                this.Tag = tag;
                this.CollisionPadPixels = pad;
            }

            /// <summary>
            /// Draws on layer 12 with the stored colours, swapping the stroke for
            /// ScrollBarHighlighted when Plex reports the zone highlighted. Only a rep with a Tag
            /// gets a collider and an interaction. That collider uses ColliderRect rather than
            /// Rect, so ColliderRect must be set whenever Tag is.
            /// </summary>
            public void AddToStage(Stage Stage, Plex plex, ColorSettings colors)
            {
                if (DEBUG_COLLIDER_RECTS)
                {
                    if (Tag != null)
                    {
                        Stage.StrokeColor = Color.Yellow;
                        Stage.FillColor = Color.Transparent;
                        Stage.StrokeWidth = 2f;
                        Stage.CreateRectangle(this.ColliderRect, 0.0f, 0).AddToLayer(12);
                    }
                }


                Stage.StrokeColor = StrokeColor;
                if (plex.IsScrollZoneHighlighted(Zone))
                    Stage.StrokeColor = colors.ScrollBarHighlighted;
                Stage.StrokeWidth = StrokeWidth;
                Stage.FillColor = FillColor;
                var prim = Stage.CreateRectangle(Rect, Radius, 0);

                if (Tag != null)
                {
                    prim.WithRectCollider(this.ColliderRect, 0.0f, default(Modality)).
                        WithInteraction(Tag).
                        AddToLayer(12);
                }
                else
                {
                    prim.AddToLayer(12);
                }
            }
        }
        #endregion

        /// <summary>
        /// Row and column counts per zone, indexed by zone number. This class only reads them, and
        /// ItemsPerThumb treats a zero count as one.
        /// </summary>
        public int[] zoneRows;
        public int[] zoneCols;


        #region Layout stuff

        /// <summary>
        /// zoneRects and zoneRectNums are parallel lists: entry i of one belongs with entry i of
        /// the other, so they must be added to and cleared together.
        /// </summary>
        protected List<CR.RectangleF> zoneRects;
        protected List<int> zoneRectNums;
        protected List<ScrollBarRep> scrollbars;
        /// <summary>
        /// Also sets the track width: a track spans (3 × 3.5 + 2) − 3.5 = 9 pixels across.
        /// </summary>
        public const float SCROLLBAR_RADIUS = 3.5f;
        /// <summary>
        /// Inset between the track and the thumb on every side, and also the margin added around a
        /// desktop thumb's collider.
        /// </summary>
        public const float SB_BARDIFF = 1.50f;
        /// <summary>
        /// Extra hit width on mobile, so a touch beside a bar's drawn shape still reaches it.
        /// </summary>
        public const float WIDE_MOBILE_EXTRA_PAD = 7.0f;

        /// <summary>
        /// Draws every zone rectangle with transparent fill and stroke, so zones act as hit areas
        /// rather than visible shapes, then draws the stored scrollbars. Call it after this pass's
        /// TryLayout calls, because it only draws what scrollbars already holds.
        /// </summary>
        public void AddZoneRectsAndScrollBars()
        {
            for (int i = 0; i < zoneRectNums.Count; i++)
            {
                var num = zoneRectNums[i];
                var rect = this.zoneRects[i];
                this.Stage.FillColor = Color.Transparent;
                this.Stage.StrokeColor = Color.Transparent;
                if (num == 1)
                {
                    this.Stage.StrokeColor = Color.Transparent;
                }
                this.Stage.StrokeWidth = 1.5f;
                // Zones numbered -1 or below get the smaller 2.0 radius and no collider. The rest
                // get a collider for every modality and a ScrollZoneFactory interaction on layer
                // 18.
                var prim = this.Stage.CreateRectangle(rect, num > -1 ? 5.0f : 2.0f, 0);

                if (num > -1)
                {
                    prim.WithRectCollider(rect, 0, Modality.All).
                    WithInteraction(GetFactory<ScrollZoneFactory>().Create(num, this)).
                    AddToLayer(18);
                }
                else
                {
                    prim.AddToLayer(18);
                }

            }

            foreach (var sb in this.scrollbars)
            {
                sb.AddToStage(this.Stage, Plex, colors);
            }
        }

        public ScrollLayout()
        {
            zoneCols = new int[(int)LayoutZone.cLayoutAreaCount];
            zoneRows = new int[(int)LayoutZone.cLayoutAreaCount];
            zoneRects = new List<CR.RectangleF>();
            zoneRectNums = new List<int>();
            scrollbars = new List<ScrollBarRep>();
        }

        /// <summary>
        /// Both rectangles are ignored. Zones 1 and 3 count in columns and the rest in rows,
        /// returning one less than the count; zoneCols[1] = 4 returns 3, and an unset count of 0 is
        /// raised to 1 and returns 0.
        /// </summary>
        public int ItemsPerThumb(CR.RectangleF rect, CR.RectangleF small, int zone)
        {
            var colCount = Math.Max(1, this.zoneCols[zone]);
            var rowCount = Math.Max(1, this.zoneRows[zone]);
            if (zone == 1 || zone == 3)
            {
                return colCount - 1;
            }
            else
            {
                return rowCount - 1;
            }
        }
        /// <summary>
        /// Checks zones in list order, so where rectangles overlap the earlier one wins; -1 means
        /// the point lies in no zone.
        /// </summary>
        public int GetZoneRect(CR.PointF loc)
        {
            for (int i = 0; i < this.zoneRectNums.Count; i++)
            {
                var num = this.zoneRectNums[i];
                var rect = this.zoneRects[i];
                if (rect.Contains(loc))
                    return num;
            }


            return -1;
        }
        /// <summary>
        /// Maps a point on the track to a scroll offset. The usable track is shortened at each end
        /// by 5 pixels plus half the thumb, measured along Y except for zones 1 and 3, which use X.
        /// With rect.Top 0, height 110 and small height 10, topBuff is 10; a point at Y 55 gives 45
        /// / 90 = 0.5, and with a maximum of 8 the offset rounds to 4. The result is not clamped,
        /// so points past either end give values below 0 or above the maximum.
        /// </summary>
        public int XYToScrollOffset(CR.RectangleF rect, CR.RectangleF small, int zone, CR.PointF pt)
        {
            var topBuff = 5.0f;
            var maxSmall = small.Height / 2;
            if (zone == 1 || zone == 3)
                maxSmall = small.Width / 2;

            topBuff += maxSmall;

            var offsetPerc = (pt.Y - (rect.Top) - topBuff) / (rect.Height - 2 * topBuff);
            if (zone == 1 || zone == 3)
                offsetPerc = (pt.X - (rect.Left) - topBuff) / (rect.Width - 2 * topBuff);

            var offset = (int)Math.Round(this.GetMaxScroll(zone) * offsetPerc);
            return offset;
        }

        /// <summary>
        /// Highest offset per zone, where one step is one row or column. Child and parent zones
        /// scroll by columns: ceil((count − rows × cols) / rows), so 23 children in 3 rows × 4 cols
        /// give ceil(11 / 3) = 4. Jump and sibling zones move one item per step, giving count −
        /// rows. Zone 0, unknown zones and negative results all return 0.
        /// </summary>
        public virtual int GetMaxScroll(int zone)
        {
            int rowCount = this.zoneRows[zone];
            int colCount = this.zoneCols[zone];
            int maxScroll = 0;
            switch (zone)
            {
                case 0: //activate
                    return 0;
                case 1: //child
                    maxScroll = (int)Math.Ceiling((ThoughtGraph.Children.Count - rowCount * colCount) / (1f * rowCount));
                    if (maxScroll < 0)
                        maxScroll = 0;
                    return maxScroll;
                case 4: //jump
                    maxScroll = Math.Max(0, ThoughtGraph.Jumps.Count - rowCount);
                    if (maxScroll < 0)
                        maxScroll = 0;
                    return maxScroll;
                case 3: //parent
                    maxScroll = (int)Math.Ceiling((ThoughtGraph.Parents.Count - rowCount * colCount) / (1f * rowCount));
                    if (maxScroll < 0)
                        maxScroll = 0;
                    return maxScroll;
                case 2:
                case 5: //friend, meaning
                    maxScroll = Math.Max(0, ThoughtGraph.Siblings.Count - rowCount);
                    if (maxScroll < 0)
                        maxScroll = 0;
                    return maxScroll;
            }

            return 0;
        }

        /// <summary>
        /// Total content length of a zone in the same steps as GetMaxScroll, used as the
        /// denominator when placing the thumb. Child and parent zones count columns (23 children in
        /// 3 rows give 8); jumps and siblings count items.
        /// </summary>
        public virtual int GetScrollThumbSize(int zone)
        {
            switch (zone)
            {
                case 0: //activate
                    return 0;
                case 1: //child
                    return (int)Math.Ceiling(this.ThoughtGraph.Children.Count * 1f / zoneRows[(int)LayoutZone.Child]);
                case 4: //jump
                    return this.ThoughtGraph.Jumps.Count;
                case 3: //parent
                    return (int)Math.Ceiling(this.ThoughtGraph.Parents.Count * 1f / zoneRows[(int)LayoutZone.Parent]);
                case 2: //friend
                case 5: //meaning
                    return this.ThoughtGraph.Siblings.Count;
            }

            return 0;
        }

        /// <summary>
        /// Builds a vertical track and thumb for one zone and appends both to scrollbars. Nothing
        /// is built when there is nothing to scroll.
        /// </summary>
        protected void TryLayoutScrollbar(CR.RectangleF rect, int zone, int scrollOffset, int maxScroll, bool onLeft = false)
        {
            if (maxScroll <= 0)
                return;

            // An offset past the end is pinned to maxScroll so the thumb stays on the track.
            scrollOffset = Math.Min(scrollOffset, maxScroll);

            var thumbSize = GetScrollThumbSize(zone);

            // The track is inset 7 pixels from the top and bottom of rect and hugs its right edge,
            // or its left edge when onLeft is set.
            var x1 = rect.Right - SCROLLBAR_RADIUS * 3 - 2.0f;
            var x2 = rect.Right - SCROLLBAR_RADIUS;
            if (onLeft)
            {
                x1 = rect.Left + SCROLLBAR_RADIUS;
                x2 = rect.Left + SCROLLBAR_RADIUS * 3 + 2.0f;
            }
            var y1 = rect.Top + 7.0f;
            var y2 = rect.Bottom - 7.0f;

            Stage.StrokeWidth = 1.0f;
            var sColors = Plex.GetBrainSettings().Colors;
            var sColor = sColors.ScrollBarFill;
            var sOutlineColor = sColors.ScrollBarOutline;

            Stage.StrokeColor = Color.Transparent;
            Stage.FillColor = Color.FromArgb(60, sColor.R, sColor.G, sColor.B);

            var rectangle = new CR.RectangleF(x1, y1, x2 - x1, y2 - y1);
            // The track, drawn in ScrollBarFill at alpha 60 with radius 5 and no stroke, goes into
            // scrollbars before the thumb.
            var scrollBarRep = new ScrollBarRep(zone, rectangle, 5.0f, Stage.FillColor, Stage.StrokeColor, Stage.StrokeWidth, 0.0f, null);
            this.scrollbars.Add(scrollBarRep);

            Stage.FillColor = Color.FromArgb(140, sOutlineColor.R, sOutlineColor.G, sOutlineColor.B);

            var xCenter = x1 + ScrollLayout.SB_BARDIFF;
            var xCenter2 = x2 - ScrollLayout.SB_BARDIFF;
            y1 = y1 + ScrollLayout.SB_BARDIFF;
            y2 = y2 - ScrollLayout.SB_BARDIFF;
            var height = y2 - y1;
            // The thumb covers the visible fraction of the content, running from offset /
            // thumbSize to (thumbSize − maxScroll + offset) / thumbSize of the track. With 20
            // jumps in 5 rows, maxScroll is 15 and thumbSize 20: offset 0 spans 0 to 0.25, and
            // offset 15 spans 0.75 to 1.
            var perc = (scrollOffset * 1.0f) / thumbSize;
            var perc2 = ((thumbSize - maxScroll + scrollOffset) * 1.0f) / thumbSize;

            var t1 = y1 + height * perc;
            var t2 = y1 + height * perc2;



            var huge = false;
            // A thumb shorter than 14 pixels grows equally at both ends to 14. It is then pushed
            // back inside the track if that growth crossed an end.
            if ((t2 - t1) < 14.0f)
            {
                huge = true;
                var diff = 14.0f - (t2 - t1);
                t1 = t1 - diff / 2.0f;
                t2 = t2 + diff / 2.0f;
            }

            if (t1 < y1 && huge)
            {
                t1 = y1;
                t2 = y1 + 14.0f;
            }
            if (t2 > y2 && huge)
            {
                t1 = y2 - 14.0f;
                t2 = y2;
            }


            var rectangle2 = new CR.RectangleF(xCenter, t1, xCenter2 - xCenter, t2 - t1);

            var scrollBarRep2 = new ScrollBarRep(zone, rectangle2, ScrollLayout.SCROLLBAR_RADIUS, Stage.FillColor, Stage.StrokeColor, Stage.StrokeWidth, 0.0f, null);
            this.scrollbars.Add(scrollBarRep2);
            // On desktop, the track collider is the track itself and the thumb collider is the
            // thumb widened by SB_BARDIFF on every side. The factory gets true for the thumb and
            // false for the track.
            if (!Plex.PlatformInfo.IsMobileOs)
            {
                scrollBarRep.Tag = GetFactory<ScrollBarFactory>().Create(this, zone, rectangle2, rectangle, false);
                scrollBarRep.ColliderRect = rectangle;
                scrollBarRep2.Tag = GetFactory<ScrollBarFactory>().Create(this, zone, rectangle2, rectangle, true);
                scrollBarRep2.ColliderRect = CR.RectangleF.FromLTRB(rectangle2.Left - ScrollLayout.SB_BARDIFF,
                    rectangle2.Top - ScrollLayout.SB_BARDIFF,
                    rectangle2.Right + ScrollLayout.SB_BARDIFF,
                    rectangle2.Bottom + ScrollLayout.SB_BARDIFF);
            }
            else
            {
                // On mobile, zone 2 hit areas reach WIDE_MOBILE_EXTRA_PAD further left and out to
                // rect.Right. Jump hit areas reach from rect.Left to WIDE_MOBILE_EXTRA_PAD past
                // the bar. Only the colliders and the rectangles given to the factory change; each
                // rep's drawn Rect keeps its original size.
                if (zone == 2)
                {
                    rectangle = CR.RectangleF.FromLTRB(rectangle.Left - WIDE_MOBILE_EXTRA_PAD, rectangle.Top, rect.Right, rectangle.Bottom);                    
                    rectangle2 = CR.RectangleF.FromLTRB(rectangle2.Left - WIDE_MOBILE_EXTRA_PAD, rectangle2.Top, rect.Right, rectangle2.Bottom);                    
                }
                else if (zone == (int)LayoutZone.Jump)
                {
                    rectangle = CR.RectangleF.FromLTRB(rect.Left, rectangle.Top, rectangle.Right + WIDE_MOBILE_EXTRA_PAD, rectangle.Bottom);                                        
                    rectangle2 = CR.RectangleF.FromLTRB(rect.Left, rectangle2.Top, rectangle2.Right + WIDE_MOBILE_EXTRA_PAD, rectangle2.Bottom);                                        
                }

                scrollBarRep.Tag = GetFactory<ScrollBarFactory>().Create(this, zone, rectangle2, rectangle, false);
                scrollBarRep.ColliderRect = rectangle;
                scrollBarRep2.Tag = GetFactory<ScrollBarFactory>().Create(this, zone, rectangle2, rectangle, true);
                scrollBarRep2.ColliderRect = rectangle2;
            }


        }
        /// <summary>
        /// Horizontal counterpart of TryLayoutScrollbar: the track runs along the bottom of rect,
        /// or the top when onTop is set, inset 7 pixels at each side, and the thumb moves along X.
        /// </summary>
        protected void TryLayoutHorizScrollbar(CR.RectangleF rect, int zone, int scrollOffset, int maxScroll, bool onTop = false)
        {
            if (maxScroll <= 0)
                return;

            scrollOffset = Math.Min(scrollOffset, maxScroll);

            var thumbSize = GetScrollThumbSize(zone);

            var y1 = rect.Bottom - SCROLLBAR_RADIUS * 3 - 2.0f;
            var y2 = rect.Bottom - SCROLLBAR_RADIUS;

            if (onTop)
            {
                y1 = rect.Top + SCROLLBAR_RADIUS;
                y2 = rect.Top + SCROLLBAR_RADIUS * 3 + 2.0f;
            }

            var x1 = rect.Left + 7.0f;
            var x2 = rect.Right - 7.0f;

            Stage.StrokeWidth = 1.0f;
            var sColors = Plex.GetBrainSettings().Colors;
            var sColor = sColors.ScrollBarFill;
            var sOutlineColor = sColors.ScrollBarOutline;

            Stage.FillColor = Color.FromArgb(60, sColor.R, sColor.G, sColor.B);
            Stage.StrokeColor = Color.Transparent;
            var rectangle = new CR.RectangleF(x1, y1, x2 - x1, y2 - y1);

            var scrollBarRep = new ScrollBarRep(zone, rectangle, 5.0f, Stage.FillColor, Stage.StrokeColor, Stage.StrokeWidth, 0.0f, null);

            this.scrollbars.Add(scrollBarRep);

            Stage.FillColor = Color.FromArgb(140, sOutlineColor.R, sOutlineColor.G, sOutlineColor.B);

            var xCenter = x1 + ScrollLayout.SB_BARDIFF;
            var xCenter2 = x2 - ScrollLayout.SB_BARDIFF;
            y1 = y1 + ScrollLayout.SB_BARDIFF;
            y2 = y2 - ScrollLayout.SB_BARDIFF;
            // Despite its name, height here is the horizontal length of the thumb's travel.
            var height = xCenter2 - xCenter;
            var perc = (scrollOffset * 1.0f) / thumbSize;
            var perc2 = ((thumbSize - maxScroll + scrollOffset) * 1.0f) / thumbSize;

            var h1 = xCenter + height * perc;
            var h2 = xCenter + height * perc2;

            // Applies the vertical bar's 14-pixel minimum and end clamping along X.
            var huge = false;
            if ((h2 - h1) < 14.0f)
            {
                huge = true;
                var diff = 14.0f - (h2 - h1);
                h1 = h1 - diff / 2.0f;
                h2 = h2 + diff / 2.0f;
            }

            if (h1 < xCenter && huge)
            {
                h1 = xCenter;
                h2 = xCenter + 14.0f;
            }
            if (h2 > xCenter2 && huge)
            {
                h1 = xCenter2 - 14.0f;
                h2 = xCenter2;
            }

            Stage.StrokeColor = Color.Transparent;
            var rectangle2 = new CR.RectangleF(h1, y1, h2 - h1, y2 - y1);

            var scrollBarRep2 = new ScrollBarRep(zone, rectangle2, ScrollLayout.SCROLLBAR_RADIUS, Stage.FillColor, Stage.StrokeColor, Stage.StrokeWidth, 0.0f, null);
            this.scrollbars.Add(scrollBarRep2);
            if (!Plex.PlatformInfo.IsMobileOs)
            {
                scrollBarRep.Tag = GetFactory<ScrollBarFactory>().Create(this, zone, rectangle2, rectangle, false);
                scrollBarRep.ColliderRect = rectangle;
                scrollBarRep2.Tag = GetFactory<ScrollBarFactory>().Create(this, zone, rectangle2, rectangle, true);
                scrollBarRep2.ColliderRect = CR.RectangleF.FromLTRB(rectangle2.Left - ScrollLayout.SB_BARDIFF,
                    rectangle2.Top - ScrollLayout.SB_BARDIFF,
                    rectangle2.Right + ScrollLayout.SB_BARDIFF,
                    rectangle2.Bottom + ScrollLayout.SB_BARDIFF);
            }
            else
            {
                // On mobile, child-zone hit areas reach WIDE_MOBILE_EXTRA_PAD upward and down to
                // rect.Bottom. Parent-zone hit areas reach from rect.Top to WIDE_MOBILE_EXTRA_PAD
                // below the bar; the drawn shapes stay unchanged.
                if (zone == (int)LayoutZone.Child)
                {
                    rectangle = CR.RectangleF.FromLTRB(rectangle.Left, rectangle.Top - WIDE_MOBILE_EXTRA_PAD, rectangle.Right, rect.Bottom);                    
                    rectangle2 = CR.RectangleF.FromLTRB(rectangle2.Left, rectangle2.Top - WIDE_MOBILE_EXTRA_PAD, rectangle2.Right, rect.Bottom);                    
                }
                else if (zone == (int)LayoutZone.Parent)
                {
                    rectangle = CR.RectangleF.FromLTRB(rectangle.Left, rect.Top, rectangle.Right, rectangle.Bottom + WIDE_MOBILE_EXTRA_PAD);                    
                    rectangle2 = CR.RectangleF.FromLTRB(rectangle2.Left, rect.Top, rectangle2.Right, rectangle2.Bottom + WIDE_MOBILE_EXTRA_PAD);                    
                }


                scrollBarRep.Tag = GetFactory<ScrollBarFactory>().Create(this, zone, rectangle2, rectangle, false);
                scrollBarRep.ColliderRect = rectangle;
                scrollBarRep2.Tag = GetFactory<ScrollBarFactory>().Create(this, zone, rectangle2, rectangle, true);
                scrollBarRep2.ColliderRect = rectangle2;
            }

        }

        /// <summary>
        /// The TryLayout methods only append, so this must run before a new pass, or bars from the
        /// previous pass are drawn again. A null list is recreated first.
        /// </summary>
        protected void ClearScrollbars()
        {
            if (this.scrollbars == null)
                this.scrollbars = new List<ScrollBarRep>();
            this.scrollbars.Clear();
        }
        #endregion
    }
}
