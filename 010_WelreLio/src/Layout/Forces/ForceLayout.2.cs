/*
 * Draws parts of a node onto a RenderSurface and measures its text, reading and writing the
 * partial class's cached sizes. DrawNode only does anything when the instance is a GaugeNode: it
 * draws an optional pin tab, then the gauge circle, then an optional state mark on top.
 * UpdateLayout fills the footer, body and label sizes only while they are still zero, so later
 * calls keep earlier results. DrawBadge sets the surface colors, gets its outline from
 * CreateShape, and then either paints it or glows it with the style from ResolveStyle.
 */
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.Drawing;
using WelreLio.Rendering.Effects;
using WelreLio.TreeLayout;
using WelreLio.TreeLayout.Gauges;
using ThoughtModel = WelreLio.ThoughtNode.Model;

namespace WelreLio.Layout.Forces
{
    public partial class ForceLayout
    {
        /// <summary>
        /// ゲージノードのインジケータと状態を描画します
        /// </summary>
        private void DrawNode(RenderSurface surface, ColorValue origin, Cursors color)
        {
            GaugeNode gauge = this as GaugeNode;
            if (gauge == null) return;

            // The glyph size follows the surface scale, so the pin, check and cross icons grow
            // with zoom.
            var glyphSize = surface.Scale * 1.2f;
            var radius = gauge.Radius;
            var center = gauge.GetCenter(origin);
            var margin = radius * 1.2f;
            // The tab sits left of the circle and is centered vertically on it. With radius 10,
            // margin is 12, so it starts at center.X - 34, is 46 wide and 24 high, and ends 12
            // past the circle's center.
            var pinBounds = new RectangleF(center.X - radius - margin * 2f, center.Y - margin, radius + margin * 3f, margin * 2f);

            if (gauge.ShowPin)
            {
                surface.StrokeColor = color;
                surface.FillColor = color;

                surface
                    .AddRoundRect(pinBounds, margin, 0f)
                    .Glow(pinBounds, 0f, BlendMode.Normal)
                    .WithEffect(Host.Resolve<HighlightEffect>().Create(gauge, Host as AnimatedLayer, true))
                    .DrawOn(4);

                // After the tab is drawn in the node color, the colors switch to white so the pin
                // glyph shows on top of it.
                surface.StrokeColor = Cursors.White;
                surface.FillColor = Cursors.White;
                Glyphs.Default.DrawPin(center.X - margin - radius, center.Y, glyphSize, surface)
                    .Paint(4);
            }

            // Any state other than the default value shows an indicator, unless SuppressIndicator
            // clears it below.
            bool showState = gauge.State != default;

            surface.StrokeWidth = 1.5f;  // 枠のサイズ
            surface.StrokeColor = color;
            surface.FillColor = color;
            if (SuppressIndicator)
                showState = false;

            surface
                .AddCircle(center, radius)
                .Shade(center, radius, BlendMode.Normal, default(ShadowStyle?))
                .WithEffect(Host.Resolve<HighlightEffect>().Create(gauge, Host as AnimatedLayer, false))
                .DrawOn(4);

            if (showState)
            {
                surface.FillColor = color;
                surface.StrokeColor = Cursors.White;
                // This inner disc is the background for the check or cross drawn next.
                surface.AddCircle(center, surface.Scale * SelectedScale).Paint(4);

                // Passed and Failed are tested separately, so other non-default states get only
                // the disc.
                if (gauge.State == GaugeState.Passed)
                {
                    surface.StrokeColor = Cursors.White;
                    Glyphs.Default.DrawCheck(center.X, center.Y, glyphSize * SelectedScale, surface)
                        .Paint(4);
                }
                if (gauge.State == GaugeState.Failed)
                {
                    surface.StrokeColor = Cursors.White;
                    Glyphs.Default.DrawCross(center.X, center.Y, glyphSize * SelectedScale, surface)
                        .Paint(4);
                }
            }
        }

        /// <summary>テキストの大きさを計算します</summary>
        public void UpdateLayout(RenderSurface surface)
        {
            // A zero width or height means the size has not been measured yet, so it is measured
            // once here and kept after that.
            if (nodeBounds.Width == 0f || nodeBounds.Height == 0f)  // 計算済みか
            {
                nodeBounds = surface.Fonts.Measure(FooterText, fontFamily, FontSize);
            }

            if (LabelWidth <= 0f || LabelHeight <= 0f)
            {
                FrameSize bodySize = surface.Fonts.Measure(BodyText, fontFamily, FontSize);
                LabelWidth = bodySize.Width;
                LabelHeight = bodySize.Height;
            }

            // Only gauge nodes wrap, and only when the measured width is over 8 × Scale (16 at
            // scale 2). The wrapped HeaderText then replaces labelText and both label dimensions.
            if (this is GaugeNode && LabelWidth > 8f * surface.Scale)
            {
                KeyValuePair<FrameSize, string> wrapped = LayerCanvas.WrapText(surface, 8f * surface.Scale, HeaderText, surface.DefaultFont, surface.Scale);
                labelText = wrapped.Value;
                LabelWidth = wrapped.Key.Width;
                LabelHeight = wrapped.Key.Height;
            }

            var label = Label;
            if (!string.IsNullOrEmpty(label))
            {
                if (labelBounds.Width <= 0f || labelBounds.Height <= 0f)
                {
                    // The label font size is FontSize multiplied by BaseRadius.
                    labelBounds = surface.Fonts.Measure(label, fontFamily, FontSize * BaseRadius);
                }
            }
        }

        private void DrawBadge(
            RenderSurface surface,
            BadgeKind kind,
            int layer,
            RectangleF bounds,
            float spread,
            float height,
            Cursors strokeColor,
            Cursors fillColor,
            Cursors tintColor,
            bool isSelected,
            bool isFaded,
            bool animate,
            ThoughtModel.ShapeKind shape)
        {
            // A hidden badge draws nothing. Non-solid kinds use gray by default, the accent color
            // when selected, or the tint at alpha 192 with a thinner stroke for any shape other
            // than Plain.
            if (kind == BadgeKind.Hidden) return;
            if (kind != BadgeKind.Solid)
            {
                surface.FillColor = Cursors.Gray;
                if (isSelected) surface.FillColor = Cursors.FromArgb(255, Palette.Accent);
                else if (shape != ThoughtModel.ShapeKind.Plain) { surface.StrokeWidth = 0.75f; surface.FillColor = Cursors.FromArgb(192, tintColor); }
            }
            else surface.FillColor = fillColor;
            // A faded badge halves the current alpha with integer division, so 255 becomes 127.
            if (isFaded) surface.FillColor = Cursors.FromArgb(surface.FillColor.A / 2, surface.FillColor);

            surface.StrokeColor = strokeColor;
            var badge = CreateShape(surface, bounds, spread, height, shape);
            // The highlight gradient takes precedence over the mark gradient.
            if (IsHighlighted) badge.Gradient(1, Cursors.Highlight, Cursors.White);
            else if (settings.UiHelper.IsMarked(((ThoughtModel.Thought)Node).Id))
                badge.Gradient(1, Palette.MarkStart, Palette.MarkEnd);
            if (animate)
            {
                // Animated badges are glowed with the node's resolved style and return early, so
                // Paint is not also called.
                badge.Glow(bounds, spread, BlendMode.Normal).WithEffect(ResolveStyle()).DrawOn(layer);
                return;
            }
            badge.Paint(layer);
        }

        /// <summary>形状の種類に応じた図形を作成します</summary>
        private RenderSurface.Shape CreateShape(RenderSurface surface, RectangleF bounds, float spread, float height, ThoughtModel.ShapeKind shape)
        {
            RenderSurface.Shape item;
            // Corner size scales with the height. At height 20, Rounded uses a radius of 12,
            // Chamfered cuts 8, and the other shapes use a radius of 4.
            if (shape == ThoughtModel.ShapeKind.Rounded)
            {
                item = surface.AddRoundRect(bounds, height * 0.6f, spread);
            }
            else if (shape == ThoughtModel.ShapeKind.Chamfered)
            {
                float corner = height * 0.4f;
                // The path cuts only the top-left and bottom-right corners diagonally. The other
                // two corners stay square.
                item = surface.AddPath(Glyphs.Default.CreatePath()
                    .MoveTo(bounds.Left, bounds.Top + corner)
                    .LineTo(bounds.Left + corner, bounds.Top)
                    .LineTo(bounds.Right, bounds.Top)
                    .LineTo(bounds.Right, bounds.Bottom - corner)
                    .LineTo(bounds.Right - corner, bounds.Bottom)
                    .LineTo(bounds.Left, bounds.Bottom)
                    .LineTo(bounds.Left, bounds.Top + corner)
                    .Close());
            }
            else
            {
                item = surface.AddRoundRect(bounds, height * 0.2f, spread);
            }

            return item;
        }

        private NodeStyle ResolveStyle() => Host.Resolve<StyleCatalog>().GetStyle(((ThoughtModel.Thought)Node).Id, this);

        private float ComputeAnchorX(RectangleF textBounds)
        {
            // The checks run in order: active, right-aligned, then header placement. The first
            // match decides the side.
            ColorValue anchor = LeftBounds;
            float width = textBounds.Width;
            if (IsActive)
            {
                // With anchor.X = 100, width 40 and leftPadding 5, the left side gives 55, while
                // the right-side branches below give 140.
                return anchor.X - leftPadding - width;
            }
            if (IsRightAligned)
            {
                return anchor.X + width;
            }
            if (HasHeader)
            {
                if (Placement == ThoughtModel.HeaderPlacement.Left || Placement == ThoughtModel.HeaderPlacement.LeftBelow)
                {
                    return anchor.X - leftPadding - width;
                }
                return anchor.X + width;
            }
            return anchor.X + width;
        }
    }
}
