/*
 * Places a flat list of thoughts in a single row, either along the top of the stage from left to
 * right or along the bottom from right to left with two paging arrows. Each constructor does all
 * the placing: it measures every name, fits the widths into the bounding rectangle, builds a
 * ThoughtRep for each thought that fits and stores it in thoughtLayoutCache under the thought's
 * id. The bottom variant also adjusts the caller's stackOffset and saves Count, Total, StackOffset
 * and AllowLeft, which AddToStage later passes to AddNavPrims to draw and enable the arrows.
 * LayoutThoughts and LayoutLinks do nothing here.
 */
using System.Collections.Generic;
using CoreFx.System.Drawing;

using WelreLio.Core.Model;
using WelreLio.Graphics;
using WelreLio.Graphics.Primitives;

using WelreLio.Client.Plex.Interaction;
using System;

namespace WelreLio.Client.Plex.Layouts
{
    /// <summary>
    /// Layout thoughts in a line.
    /// </summary>
    public class LinearLayout : Layout
    {
        /// <summary>
        /// True after the top-row constructor and false after the bottom-row one.
        /// </summary>
        public bool IsTop { get; private set; }

        /// <summary>
        /// The bounds given to the constructor; AddNavPrims positions the arrows from its Left
        /// edge.
        /// </summary>
        RectangleF bounding;

        /// <summary>
        /// Gap between neighbouring thoughts and between the arrows, as a fraction of
        /// thoughtHeight.
        /// </summary>
        float padder { get { return thoughtHeight * 0.45f; } }

        /// <summary>
        /// Margin kept between the row and the edges of the bounds.
        /// </summary>
        float padderOuter { get { return thoughtHeight * 0.25f; } }

        /// <summary>
        /// Side length of the square each navigation arrow is drawn in.
        /// </summary>
        float arrowSize { get { return thoughtHeight * 0.7f; } }

        /// <summary>
        /// Caps the base size at 13 units scaled by density but never goes below half the base;
        /// e.g. base 40 at density 1 gives max(20, 13) = 20, and base 20 gives 13.
        /// </summary>
        protected override float fontsize {
            get {
                return Math.Max(base.fontsize * 0.5f, Math.Min(base.fontsize, 13 * Stage.Density));
            }
        }

        public int Height {
            get {
                return (int)Math.Round(fontsize * 2);
            }
        }

        /// <summary>
        /// Both gates are left Uninitialized, so no gate side is chosen for links in this layout.
        /// </summary>
        public override void ComputeLinkGates(ThoughtRep ta, ThoughtRep tb, LinkRelation dir, out LinkRep.GateLocation gateA, out LinkRep.GateLocation gateB)
        {
            gateA = LinkRep.GateLocation.Uninitialized;
            gateB = LinkRep.GateLocation.Uninitialized;
        }

        /// <summary>
        /// Builds a closed triangle whose tip sits at the vertical middle of the right side, inset
        /// from every edge by a share of the rectangle's size; the caller adds colliders and the
        /// layer.
        /// </summary>
        static Stage.PrimitiveBuilder MakeRightArrow(Stage stage, RectangleF r)
        {
            float px = r.Width * EXTRA_ACTIVE_THOUGHT_FONT_SCALE;
            float py = r.Height * EXTRA_ACTIVE_THOUGHT_FONT_SCALE;
            float my = 0.5f * r.Top + 0.5f * r.Bottom;
            return stage.CreatePath(
                PathBuilder
                    .Create()
                    .MoveTo(r.Right - px, my)
                    .LineTo(r.Left + px, r.Top + py)
                    .LineTo(r.Left + px, r.Bottom - py)
                    .LineTo(r.Right - px, my)
                    .ClosePath()
            );
        }

        /// <summary>
        /// Starts the rectangle at the old Right with a negative width, so its Right is the old
        /// Left; MakeRightArrow then places the tip near the old left side and the base near the
        /// old right side, mirroring the triangle.
        /// </summary>
        static Stage.PrimitiveBuilder MakeLeftArrow(Stage stage, RectangleF rold)
        {
            var r = new RectangleF(rold.Right, rold.Top, -rold.Width, rold.Height);
            return MakeRightArrow(stage, r);
        }

        /// <summary>
        /// Draws the back and forward arrows at the bottom-left of the bounds, the second one
        /// arrowSize plus padder to the right of the first. An enabled arrow is filled at alpha 220
        /// and gets a rectangle collider with a PastThoughtsArrowFactory interaction (1 for the
        /// left arrow, -1 for the right); a disabled one is drawn at alpha 40 with no collider.
        /// </summary>
        void AddNavPrims(Stage stage, int count, int total, int stackOffset, bool allowLeft, bool leftHighlight, bool rightHighlight)
        {
            WelreLio.Core.BrainSettings.ColorSettings s = Plex.GetBrainSettings().Colors;
            float left = padderOuter + bounding.Left;
            float top = Stage.Height - padderOuter;
            RectangleF rleft = new RectangleF(left, top - arrowSize, arrowSize, arrowSize);
            RectangleF rright = new RectangleF(left + padder + arrowSize, top - arrowSize, arrowSize, arrowSize);
            // The right arrow is enabled only when some leading thoughts are skipped, so there is
            // a page to go back to.
            bool drright = stackOffset > 0;
            // The left arrow needs both more thoughts than were placed and the allowLeft flag from
            // layout.
            bool drleft = count < total & allowLeft;
            Stage.StrokeWidth = 1.5f;
            Stage.FillColor = WelreLio.Graphics.Color.FromArgb(drleft ? 220 : 40, WelreLio.Graphics.Color.Black);
            // The stroke stays faint unless the arrow is both enabled and highlighted; the next
            // step then swaps in the highlight outline colour.
            Stage.StrokeColor = WelreLio.Graphics.Color.FromArgb(!(drleft & leftHighlight) ? 40 : 220, WelreLio.Graphics.Color.Black);
            if (leftHighlight & drleft)
            {
                Stage.StrokeColor = s.ThoughtHighlightOutline;
            }
            var leftPb = MakeLeftArrow(Stage, rleft);
            if (drleft)
            {
                leftPb.WithRectCollider(rleft, 0)
                .WithInteraction(GetFactory<PastThoughtsArrowFactory>().Create(1))
                .AddToLayer(4);
            }
            else
            {
                leftPb.AddToLayer(4);
            }

            // Fill and stroke are reset for the right arrow after the left one is built, so each
            // arrow gets its own state.
            Stage.FillColor = WelreLio.Graphics.Color.FromArgb(drright ? 220 : 40, WelreLio.Graphics.Color.Black);
            Stage.StrokeColor = WelreLio.Graphics.Color.FromArgb(!(drright & rightHighlight) ? 40 : 220, WelreLio.Graphics.Color.Black);
            if (rightHighlight & drright)
            {
                Stage.StrokeColor = s.ThoughtHighlightOutline;
            }
            var rightPb = MakeRightArrow(Stage, rright);
            if (drright)
            {
                rightPb.WithRectCollider(rright, 0)
                .WithInteraction(GetFactory<PastThoughtsArrowFactory>().Create(-1))
                .AddToLayer(4);
            }
            else
            {
                rightPb.AddToLayer(4);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinearLayout" /> class.
        /// </summary>
        public LinearLayout(RectangleF bounds, Plex plex, Stage stage, List<Thought> thoughts)
        {
            // Counts every thought passed in, including any that InitTop later drops for lack of
            // room.
            LayoutThoughtCount = thoughts.Count;
            InitTop(bounds, plex, stage, thoughts.Count, thoughts);
        }

        /// <summary>
        /// Plain running total; an empty list gives 0.
        /// </summary>
        float Sum(List<float> list)
        {
            float sum = 0;
            foreach (float item in list)
            {
                sum += item;
            }
            return sum;
        }

        /// <summary>
        /// Lays the row out left to right at the top. Widths are first measured at full size, then
        /// shrunk in stages until they fit, and only then are the reps built, so a single long name
        /// cannot push all the others out.
        /// </summary>
        void InitTop(RectangleF bounds, Plex plex, Stage stage, int total, List<Thought> thoughts)
        {
            IsTop = true;
            Plex = plex;
            bounding = bounds;
            Stage = stage;
            NewLists();

            float x = arrowSize * 2 + padder * 2 + padderOuter + bounds.Left;
            float bot = bounds.Right - padderOuter + padder;
            // Row top sits below the stage's top inset plus the outer margin.
            float y = padderOuter + stage.TopInset;

            List<float> twidths = new List<float>();

            // Horizontal padding per thought in font units, added to every measured width and
            // taken off again when text is fitted.
            float x_extra = (Layout.leftRightPadding + stage.FontPadding) * fontsize;
            foreach (Thought t in thoughts)
            {
                // Desired width is text width plus padding and gap, plus one font size when the
                // thought will show an icon.
                float tw = stage.PlatformGraphics.MeasureText(t.CleanedUpName, this.fontname, fontsize).Width;
                tw += x_extra;
                tw += padder;
                if (t.WillHaveIcon())
                {
                    tw += fontsize;
                }
                twidths.Add(tw);
            }

            x = padderOuter + bounds.Left;
            bot = bounds.Right - padderOuter;
            float maxwid = bot - x;
            // One thoughtHeight of the usable width is held back from the thoughts.
            maxwid -= thoughtHeight;
            float pad_x = padder;
            // Halves the gap when gaps alone would take over 5% of the width; e.g. 10 thoughts
            // with padder 9 and maxwid 1000 give 0.09, so pad_x becomes 4.5.
            if (twidths.Count * padder / maxwid > 0.05f)
            {
                pad_x *= 0.5f;
            }
            // Smallest width any thought is squeezed to.
            float minThoughtW = thoughtHeight * 0.5f + pad_x + pad_x + x_extra;
            if (Sum(twidths) > maxwid)
            {
                // First caps each width at 1.5 times an even share; e.g. maxwid 600 with widths
                // 500, 100, 100 caps at 300, and the sum of 500 now fits.
                float unitsmax = maxwid * 1.5f / twidths.Count;
                for (int i = 0; i < twidths.Count; i++)
                {
                    twidths[i] = Math.Min(twidths[i], unitsmax);
                }
                if (Sum(twidths) > maxwid)
                {
                    // Still too wide, so every width is scaled by the same factor; widths that
                    // fall under the minimum are raised to it and the extra room is collected.
                    float scale = maxwid / Sum(twidths);
                    float extraAdjSpace = 0;
                    int numExtras = 0;
                    for (int i = 0; i < twidths.Count; i++)
                    {
                        twidths[i] *= scale;
                        if (twidths[i] < minThoughtW)
                        {
                            extraAdjSpace += minThoughtW - twidths[i];
                            numExtras++;
                            twidths[i] = minThoughtW;
                        }
                    }
                    // Spreads the collected extra evenly over the widths left above the minimum.
                    // If every width was raised the divisor is zero, but then no width exceeds
                    // minThoughtW and the result is never applied.
                    float adjAmount = extraAdjSpace / (twidths.Count - numExtras);
                    for (int i = 0; i < twidths.Count; i++)
                    {
                        if (twidths[i] > minThoughtW)
                        {
                            twidths[i] -= adjAmount;
                        }
                    }
                }
            }
            // Places thoughts left to right, fitting each name into its width minus gap, icon and
            // padding; the extra 1 gives the measurement a pixel of slack.
            int ctr = 0;
            foreach (Thought thought in thoughts)
            {
                float npix = 0;
                if (thought.WillHaveIcon())
                {
                    npix = fontsize;
                }
                string n = thought.CleanedUpName;
                float maxtw = twidths[ctr];
                maxtw -= pad_x;
                maxtw -= npix;
                maxtw -= x_extra;
                var szandn = GetStrSize(stage, maxtw + 1, n, stage.FontName, fontsize);
                SizeF textSize = szandn.Key;
                n = szandn.Value;
                float wid = textSize.Width + x_extra + npix;
                float hei = textSize.Height + fontsize * (Layout.vertPadding + stage.FontPadding);

                // The first thought that would pass the right limit ends the layout, so only a
                // leading run of the list gets reps.
                if (x + wid + pad_x > bot)
                {
                    //done
                    return;
                }

                RectangleF rc = new RectangleF(x, y, wid, hei);
                ThoughtRep t = new ThoughtRep(thought, LinkRelation.Unrelated, plex.GetBrainSettings().Colors, n, rc, fontsize, stage.FontName, textSize.Width, textSize.Height, this, false, false, true, false);
                // Reps are keyed by thought id, so a repeated id keeps only the last rep.
                thoughtLayoutCache[thought.Id] = t;
                x += wid + pad_x;

                ctr++;
            }
        }

        /// <summary>
        /// stackOffset is passed by ref so the caller gets back the offset that was actually used
        /// after clamping.
        /// </summary>
        public LinearLayout(RectangleF bounds, Plex plex, Stage stage, List<Thought> thoughts,
                ref int stackOffset)
        {
            int total = thoughts.Count;
            LayoutThoughtCount = thoughts.Count;
            InitBottom(bounds, plex, stage, total, thoughts, ref stackOffset);
        }


        /// <summary>
        /// Lays the row out right to left along the bottom, skipping stackOffset thoughts from the
        /// start of the list, leaving room on the left for the arrows.
        /// </summary>
        void InitBottom(RectangleF bounds, Plex plex, Stage stage, int total, List<Thought> thoughts,
                ref int stackOffset)
        {
            IsTop = false;
            Plex = plex;
            bounding = bounds;
            if (stackOffset < 0)
            {
                stackOffset = 0;
            }

            Stage = stage;
            NewLists();

            int count = 0;
            // The row starts after two arrows and their gaps. Adding padder to bot cancels the
            // padder subtracted at each placement, so the rightmost box ends exactly padderOuter
            // from bounds.Right.
            float x = arrowSize * 2 + padder * 2 + padderOuter + bounds.Left;
            float bot = bounds.Right - padderOuter + padder;
            // y is the row's bottom edge; each rectangle extends upward from it by its own height.
            float y = stage.Height - padderOuter;

            int maxCols = GetMaxColumnsForWidth(bot - x);
            // Per-thought width cap: the space left after the arrows divided evenly among the most
            // columns that fit.
            float unitsMax = (bot - x) / (1f * maxCols);
            // Lowers the offset until more than maxCols thoughts remain after skipping. E.g. total
            // 10, maxCols 4, offset 8 goes 8, 7, 6, 5 and stops at 5, where 10 - 4 - 5 = 1. A
            // start offset of 0 with few thoughts ends at -1, which the next check clamps.
            do
            {
                if (total - maxCols - stackOffset <= 0)
                {
                    stackOffset--;
                }
                else
                {
                    break;
                }

            } while (stackOffset > 0);

            if (stackOffset < 0)
            {
                stackOffset = 0;
            }

            // Reps from one attempt go here and are copied to the cache only after the final
            // attempt, so discarded attempts leave nothing behind.
            Dictionary<Guid, ThoughtRep> nextCacheAdditions = new Dictionary<Guid, ThoughtRep>();
            int lastIndDrawn = 0;

            // Meat of Layout.  Determine layout of linear layout carefully
            do
            {
                x = arrowSize * 2 + padder * 2 + padderOuter + bounds.Left;
                bot = bounds.Right - padderOuter + padder;
                count = 0;
                nextCacheAdditions.Clear();
                bool stop = false;

                int skipped = stackOffset;
                lastIndDrawn = 0;
                foreach (Thought thought in thoughts)
                {
                    if (skipped > 0)
                    {
                        skipped--;
                        lastIndDrawn++;
                        continue;
                    }
                    float npix = 0;
                    if (thought.WillHaveIcon())
                    {
                        npix = fontsize;
                    }
                    string n = thought.CleanedUpName;
                    // Space left is truncated to whole units and capped at unitsMax before icon,
                    // gap and padding are subtracted; under one thoughtHeight of text room the row
                    // counts as full.
                    float maxtw = (int)(bot - x);
                    if (maxtw > unitsMax)
                    {
                        maxtw = unitsMax;
                    }
                    maxtw -= npix;
                    maxtw -= padder; // right-side
                    maxtw -= fontsize * (1.3f + stage.FontPadding);
                    if (maxtw < thoughtHeight)
                    {
                        stop = true;
                        break;
                    }
                    var szandn = GetStrSize(stage, (int)maxtw, n,
                        stage.FontName, fontsize);
                    SizeF textSize = szandn.Key;
                    n = szandn.Value;
                    float wid = textSize.Width + fontsize * (Layout.leftRightPadding + stage.FontPadding) + npix;
                    float hei = textSize.Height + fontsize * (Layout.vertPadding + stage.FontPadding);

                    float rightX = bot - wid - padder;
                    // The box would cross into the arrow area, so the row is full.
                    if (bot - wid - padder < x)
                    {
                        stop = true;
                        break;
                    }

                    RectangleF rc = new RectangleF(rightX, y - hei, wid, hei);
                    ThoughtRep t = new ThoughtRep(thought, LinkRelation.Unrelated, plex.GetBrainSettings().Colors,
                        n, rc, fontsize, stage.FontName, textSize.Width, textSize.Height, this, false, false, true, false);
                    nextCacheAdditions[thought.Id] = t;
                    count++;
                    bot -= wid + padder;
                    lastIndDrawn++;
                }

                // A full row, or no thoughts left to skip, ends the retries.
                if (stackOffset == 0 || stop)
                {
                    break;
                }
                //else try again with less thoughts on left
                stackOffset--;
            } while (stackOffset >= 0);
            if (stackOffset < 0)
            {
                stackOffset = 0;
            }

            // lastIndDrawn counts skipped plus placed thoughts, so it is below the total only when
            // some later thought did not fit, which leaves a further page for the left arrow.
            bool allowLeft = lastIndDrawn < thoughts.Count;

            foreach (Guid guid in nextCacheAdditions.Keys)
            {
                thoughtLayoutCache[guid] = nextCacheAdditions[guid];
            }

            // Saved for AddToStage, which draws the arrows from these values.
            Count = count;
            Total = total;
            StackOffset = stackOffset;
            AllowLeft = allowLeft;
        }


        /// <summary>
        /// Set only by InitBottom; in a top layout they stay 0 and false, so both arrows are drawn
        /// disabled without colliders.
        /// </summary>
        int Count, Total, StackOffset;
        bool AllowLeft;

        public override void AddToStage(Stage stage, float time)
        {
            // Base content is added first and the arrows after it; the highlight flags are read
            // from Plex on every call.
            base.AddToStage(stage, time);

            bool leftHighlight = Plex.IsLeftPTLArrowHighlighted;
            bool rightHighlight = Plex.IsRightPTLArrowHighlighted;

            AddNavPrims(stage, Count, Total, StackOffset, AllowLeft, leftHighlight, rightHighlight);
        }

        /// <summary>
        /// Placement is finished in the constructor, so nothing is redone here.
        /// </summary>
        public override void LayoutLinks()
        {
        }

        public override void LayoutThoughts(int[] scrollOffsets, int gen, bool activeThoughtChanged)
        {
        }
    }
}
