using CalsaVia;
using System;
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using WelreLio.Client.Plex;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Graphics.Primitives;
using WelreLio.Client.Plex.Layouts;

namespace WelreLio.Client.Plex.Layouts
{
    /// <summary>
    /// This is a kind of layout where there is only one "column" and
    /// thoughts are laid out from top to bottom.  Above the thoughts
    /// there is a header displaying the number of thoughts in the list,
    /// and a Cancel button for closing the layout.
    /// </summary>
    public class VerticalLayout : ScrollLayout
    {
        WelreLio.Graphics.Color textCol;
        WelreLio.Graphics.Color outlineCol;

        // Size of various things, the padder, the lines' height, etc.
        float padder => thoughtHeight * 0.45f;
        float lineHeight => thoughtHeight * 1.0f;
        float padderOuter => thoughtHeight * 0.25f;

        /// <summary>
        /// The font size is capped at 13. It is never below half the base size, so a small base is
        /// used unchanged: with a base of 20 it is 13, and with a base of 10 it is 10.
        /// </summary>
        protected override float fontsize => Math.Max(base.fontsize * 0.5f, Math.Min(base.fontsize, 13));

        int rowCount;

        int totalThoughtsCount;

        string Header;

        RectangleF Rect;

        int Offset;

        /// <summary>
        /// Computes the gate locations for drawing edges.
        /// None, as there are no displayed edges. Also we need
        /// to make sure the link reps are given gate locations.
        /// </summary>
        /// <param name="ta">One thought.</param>
        /// <param name="tb">The second thought.</param>
        /// <param name="dir">The direction of the edge.</param>
        /// <param name="gateA">Where to draw the edge on thought a.</param>
        /// <param name="gateB">Where to draw the edge on thought b.</param>
        public override void ComputeLinkGates(ThoughtRep ta, ThoughtRep tb, LinkRelation dir,
            out LinkRep.GateLocation gateA, out LinkRep.GateLocation gateB)
        {
            // The list draws no edges, so both gates are left uninitialized.
            gateA = LinkRep.GateLocation.Uninitialized;
            gateB = LinkRep.GateLocation.Uninitialized;
        }

        void MakeXbutton(Graphics.Stage stage, int layer, RectangleF rect, Graphics.Color fore, Graphics.Color back)
        {
            float radius = lineHeight * 0.3f;

            // The centre Y is measured from 0, not from the rect, so the button always sits in the
            // top line of the stage.
            PointF center = new PointF(rect.Right - lineHeight * 0.4f, lineHeight * 0.5f);
            stage.StrokeColor = stage.FillColor = fore;
            stage.StrokeWidth = 1f;
            // Only the outer circle carries the collider and the cancel interaction. The inner
            // circle and the X are drawn over it and are not clickable themselves.
            stage.CreateCircle(center, radius)
                .WithCircleCollider(center, radius, Graphics.Modality.HighlightAndClick)
                .WithInteraction(Plex.GetFactory<Interaction.CancelButtonFactory>().Create())
                .AddToLayer(layer);
            stage.StrokeColor = stage.FillColor = back;
            // The inner circle is half a pixel smaller than the outer one, so the outer circle
            // shows as a one-pixel ring in the foreground colour.
            stage.CreateCircle(center, radius - 0.5f).AddToLayer(layer);
            stage.StrokeColor = stage.FillColor = fore;
            float xRadius = lineHeight * 0.28f;
            PathBuilder.CreateX(center.X, center.Y, xRadius, stage).AddToLayer(layer);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="plex">The Plex.</param>
        /// <param name="rect">The rect this goes into.</param>
        /// <param name="stage">The stage.</param>
        /// <param name="thoughtIds">The list of thoughts to be displayed.</param>
        /// <param name="header">The header text, shown with the number of thoughts.</param>
        /// <param name="colors">The colour settings to use.</param>
        /// <param name="offset">The scroll offset into the list of thoughts.</param>
        /// <param name="thoughtsFunc">The function (of id list) for returning thoughts.</param>
        public VerticalLayout(Plex plex, RectangleF rect, Graphics.Stage stage, List<Guid> thoughtIds,
            string header, BrainSettings.ColorSettings colors, int offset, Func<List<Guid>, List<Thought>> thoughtsFunc)
        {
            this.colors = colors;
            Header = header;
            Offset = offset;
            textCol = colors.ThoughtText;
            outlineCol = colors.ThoughtBackground;
            Plex = plex;
            Stage = stage;

            NewLists();

            float left = rect.Left + padderOuter;
            // The width leaves room on the right for the outer padding and the scrollbar, so long
            // names are truncated by GetStrSize to fit.
            float width = rect.Width - 3.6f * padderOuter - 7f;
            float top = rect.Top;
            // Move the top of the rect down a notch to allow for the
            // header bar. Get the height of the line. The header rect,
            // then, takes this height from the top rect.
            top += lineHeight;
            float bottom = rect.Bottom;
            // The stored Rect starts below the header line. The header is drawn above Rect.Top,
            // which is why the text positions subtract lineHeight.
            Rect = rect = new RectangleF(rect.Left, top, rect.Width, bottom - top);
            float fsize = fontsize;

            // We record just one zone, which is the entire rect
            // minus the header.
            totalThoughtsCount = thoughtIds.Count;
            // Only whole rows count. For example, a height of 95 with a lineHeight of 20 gives 4
            // rows, and a partial row is not shown.
            rowCount = (int)((bottom - top) / lineHeight);

            // This is the part of the set of items we will be displaying,
            // given the offset provided.
            List<Guid> idsDisplayed = thoughtIds.Skip(offset).Take(rowCount).ToList();

            foreach (Thought t in thoughtsFunc(idsDisplayed))
            {
                // Each row's box is sized to its own text, so rows differ in width but each still
                // advances by the same lineHeight.
                var tmp = Layout.GetStrSize(stage, width - fsize, t.Name, stage.FontName, fontsize);
                SizeF strSize = tmp.Key;
                string displayStr = tmp.Value;
                float w = strSize.Width + fontsize * (Layout.leftRightPadding + stage.FontPadding) + fsize;
                float h = strSize.Height + fontsize * (Layout.vertPadding + stage.FontPadding);
                var r = new RectangleF(left, top, w, h);
                var thoughtRep = new ThoughtRep(t, 0, plex.GetBrainSettings().Colors, displayStr, r, fontsize,
                    stage.FontName, strSize.Width, strSize.Height, this, false, false, true, true);
                // A thought whose id appears twice in the displayed slice overwrites its cache
                // entry, but top still advances once for each entry.
                thoughtLayoutCache[t.Id] = thoughtRep;
                top += lineHeight;
            }

            // Set the layout rows and columns.
            zoneRows[(int)Zone.Thoughts] = rowCount;
            zoneCols[(int)Zone.Thoughts] = 1;

            zoneRects.Add(rect);
            zoneRectNums.Add((int)Zone.Thoughts);

            // This uses the same max scroll as GetMaxScroll, so the scrollbar limits match the
            // paging done through Skip and Take.
            TryLayoutScrollbar(rect, (int)Zone.Thoughts, offset, GetMaxScroll((int)Zone.Thoughts), false);
        }

        void AddHeaderCancelLinePrimitives(Graphics.Stage stage, RectangleF rect, int offset)
        {
            string s = Header;
            s = s + " (" + totalThoughtsCount.ToString() + ")";
            int LayerBewlowHeaderBackground = 12;
            Graphics.Color textOutlineColor = Graphics.Color.FromArgb(128, Graphics.Color.White);
            Graphics.Color textFillColor = Graphics.Color.Black;
            Graphics.Color bgColor = colors.PlexBackgroundTopBottom;
            float intensity = 0.3f * bgColor.R + 0.4f * bgColor.G + 0.3f * bgColor.B;
            float intensityDiff = 84f / 255;
            // This decides whether the header text is dark on light or light on dark. It estimates
            // how bright the background looks once the white wash (alpha 84) is blended over it.
            // If the result is below mid-grey, white text with a dark outline is used instead.
            if (intensity * (1 - intensityDiff) + 84 < 128)
            {
                textOutlineColor = Graphics.Color.FromArgb(128, Graphics.Color.Black);
                textFillColor = Graphics.Color.White;
            }
            stage.StrokeColor = stage.FillColor = textOutlineColor;
            // The text is first drawn one pixel down and to the right in the outline colour, then
            // drawn again in the fill colour, which gives a shadow that keeps it readable.
            stage.CreateText(new PointF(rect.Location.X + 1f + padder * 0.5f, rect.Location.Y + 1f - lineHeight * 0.85f), Plex.DefaultFont, fontsize, s, 0)
                .AddToLayer(LayerBewlowHeaderBackground);
            stage.StrokeColor = stage.FillColor = textFillColor;
            stage.CreateText(new PointF(rect.Location.X + padder * 0.5f, rect.Location.Y - lineHeight * 0.85f), Plex.DefaultFont, fontsize, s, 0)
                .AddToLayer(LayerBewlowHeaderBackground);

            // Now we add the (X) Cancel close by for the entire layout.
            // First we draw the vertical line on the right, then the Cancel button,
            // and finally a primitive on the top layer that captures all the
            // mouse clicks not captured by the display widgets.
            float x = rect.Right;
            float y1 = Plex.CurrentMainLayoutBounds.Top;
            float y2 = Plex.CurrentMainLayoutBounds.Bottom;
            stage.StrokeWidth = 1f;
            // Draw the two line shades.
            stage.FillColor = stage.StrokeColor = Graphics.Color.FromArgb(64, Graphics.Color.Black);
            PathBuilder.CreateLine(x + 0, y1, x + 0, y2, stage).AddToLayer(LayerBewlowHeaderBackground);
            stage.FillColor = stage.StrokeColor = Graphics.Color.FromArgb(24, Graphics.Color.Black);
            PathBuilder.CreateLine(x + 1, y1, x + 1, y2, stage).AddToLayer(LayerBewlowHeaderBackground);
            // Okay, that's done.
            // Now we draw the Cancel button, the circle with the X in it.
            Graphics.Color highlightRed = Graphics.Color.FromArgb(255, 128, 0, 0);
            bool highlight = Plex.IsCancelButtonHighlighted;
            MakeXbutton(stage, LayerBewlowHeaderBackground,
                rect,
                highlight ? Graphics.Color.White : textCol,
                highlight ? highlightRed : outlineCol);
            // And now we add the click-through primitive on the top of the stage.
            // Note, this also covers the right hand scrollbar, which is unfortunate.

            Stage.StrokeColor = Graphics.Color.Transparent;
            Stage.FillColor = Graphics.Color.FromArgb(84, Graphics.Color.White);
            Stage.StrokeWidth = SB_BARDIFF;
            // A semi-transparent white wash covers everything from the left edge up to the list's
            // right edge, at the bottom layer.
            RectangleF layerBgRect = new RectangleF(0, 0, rect.Right, stage.Height);
            Stage.CreateRectangle(layerBgRect, 0f, 0f).AddToLayer(0);
            Stage.StrokeColor = Graphics.Color.Transparent;
            Stage.FillColor = Graphics.Color.Transparent;
            // This is a transparent, full-height rectangle on layer 19 that catches clicks that no
            // widget below it takes. It also covers the scrollbar.
            Stage.CreateRectangle(layerBgRect, 0f, 0f).WithRectCollider(layerBgRect, 0f, Graphics.Modality.Click)
                .WithInteraction(Plex.GetFactory<Interaction.SelectionContextInteractFactory>().Create())
                .AddToLayer(19);
        }

        /// <summary>
        /// Gets the maximum value for the scroll.
        /// </summary>
        /// <param name="zone">The zone.</param>
        /// <returns>The maximum value for scroll. Stop when it gets this high.</returns>
        public override int GetMaxScroll(int zone)
        {
            // This goes negative when all the items fit on screen. For example, 3 items and 10
            // rows give -7.
            if (zone == (int)Zone.Thoughts) return totalThoughtsCount - rowCount;
            return 0;
        }

        public override int GetScrollThumbSize(int zone)
        {
            // The thumb size is the total item count, not the number of visible rows.
            if (zone == (int)Zone.Thoughts) return totalThoughtsCount;
            return 0;
        }

        /// <summary>
        /// Creates the scrollbars and adds them and the zone rects to the stage.
        /// </summary>
        /// <param name="stage">The stage the scrollbars and zone rect primitives will be added to.</param>
        /// <param name="time">The current time.</param>
        public override void AddToStage(Graphics.Stage stage, float time)
        {
            base.AddToStage(stage,time);
            AddHeaderCancelLinePrimitives(stage,Rect,Offset);
            AddZoneRectsAndScrollBars();
        }

        /// <summary>
        /// Positions are fixed in the constructor, so later layout passes are no-ops, and scrolling
        /// means building a new layout with a new offset.
        /// </summary>
        public override void LayoutLinks() { }
        public override void LayoutThoughts(int[] scrollOffsets, int gen, bool activeThoughtChanged) { }
    }
}
