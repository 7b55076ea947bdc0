/*
 * Draws a node's gauge: three clickable circles with hover glows, plus toggle icons above or below
 * the node. RenderGauge draws the three circles, each with a hit area twice its radius. Each
 * circle is tagged with a gate from GateProvider, and the same gates are passed to pendingCallback
 * when one is set. ApplyArcStyle sets the stroke and fill for each circle from its segment index.
 * DrawSegment calls DrawNodeArcs only once progress reaches MaxFraction or the node is the tree
 * root. DrawNodeArcs adds a toggle hit region tagged by ToggleProvider.
 */
using CoreFx.System.Drawing;
using WelreLio.Graphics;
using WelreLio.Rendering.Effects;
using WelreLio.TreeLayout;

namespace WelreLio.Layout.Forces
{
    public partial class ForceLayout
    {
        /// <summary>
        /// Negates the height, so the region runs the other way vertically from bounds.Y.
        /// DrawNodeArcs uses this for the toggle below the node.
        /// </summary>
        private RenderSurface.HitRegion CreateFlippedRegion(RenderSurface surface, RectangleF bounds)
        {
            var flipped = new RectangleF(bounds.X, bounds.Y, bounds.Width, -bounds.Height);
            return CreateRegion(surface, flipped);
        }

        private void DrawNodeArcs(RenderSurface surface, float size, float iconSize, Cursors normalColor, Cursors highlightColor, Cursors fillColor, int layer)
        {
            if (!IsVisible)
            {
                return;
            }

            // With iconSize 10, boxSize is 15. The top hit box then spans X-7.5 to X+7.5 and Y-15
            // to Y, and its hit area is 22.5 by 18.
            var boxSize = iconSize * 1.5f;

            surface.StrokeColor = isHighlighted ? highlightColor : normalColor;
            surface.StrokeWidth = 1.2f * size;
            // The fill keeps fillColor's RGB but forces alpha to 160, which is partly transparent.
            surface.FillColor = Cursors.FromArgb(160, fillColor.R, fillColor.G, fillColor.B);

            // Top toggles sit above ContentBounds and are tagged with GetToggle(this, true).
            // Bottom toggles sit below RightBounds and use false. Any other state draws nothing.
            if (state == GaugeState.Top && IsInteractive)
            {
                var hitBounds = new RectangleF(ContentBounds.X - boxSize / 2f, ContentBounds.Y - boxSize, boxSize, boxSize);
                var hitArea = new RectangleF(ContentBounds.X - boxSize / 2f, ContentBounds.Y - boxSize, boxSize * 1.5f, boxSize * 1.2f);
                CreateRegion(surface, hitBounds).AddHitRect(hitArea, 0f, HitMode.Default).WithTag(Context.Resolve<ToggleProvider>().GetToggle(this, true)).SetLayer(layer);
                // Both colors switch to normalColor before the icon is drawn, replacing the
                // highlight stroke and translucent fill set above.
                surface.StrokeColor = normalColor;
                surface.FillColor = normalColor;
                Icons.Current.DrawAbove(ContentBounds.X, ContentBounds.Y - iconSize / 1.5f, iconSize * 0.85f, surface).AddToLayer(layer);
            }
            else if (state == GaugeState.Bottom && CanHighlight)
            {
                var hitBounds = new RectangleF(RightBounds.X - boxSize / 2f, RightBounds.Y, boxSize, boxSize);
                // The hit area is twice boxSize wide and starts one boxSize left of RightBounds.X,
                // so it is centred horizontally on the icon.
                var hitArea = new RectangleF(RightBounds.X - boxSize, RightBounds.Y, boxSize * 2f, boxSize);
                CreateFlippedRegion(surface, hitBounds).AddHitRect(hitArea, 0f, HitMode.Default).WithTag(Context.Resolve<ToggleProvider>().GetToggle(this, false)).SetLayer(layer);
                surface.StrokeColor = normalColor;
                surface.FillColor = normalColor;
                Icons.Current.DrawBelow(RightBounds.X, RightBounds.Y + iconSize / 1.6f, iconSize * 0.85f, surface).AddToLayer(layer);
            }
        }

        private void DrawSegment(RenderSurface surface, float progress, float size, float iconSize, Cursors glowColor, Cursors normalColor, Cursors highlightColor, Cursors fillColor, int layer)
        {
            // Root layouts skip the progress check, so their arcs show even before the animation
            // finishes.
            if (progress >= MaxFraction || this is TreeLayoutHost.RootLayout)
            {
                if (ShowLabels)
                {
                    this.DrawNodeArcs(surface, size, iconSize, normalColor, highlightColor, fillColor, layer);
                }
            }
        }

        private void ApplyArcStyle(RenderSurface surface, bool dimmed, bool forgotten, ArcStyle style, int index)
        {
            // Both colors start transparent, so an early return or an unmatched index leaves the
            // circle invisible while its hit area still works.
            surface.FillColor = Cursors.Transparent;
            surface.StrokeColor = Cursors.Transparent;
            if (IsLocked && style == ArcStyle.None)
            {
                return;
            }

            // Alpha is halved when dimmed and halved again when forgotten. For example, dimmed and
            // forgotten gives 127 / 2 = 63.
            int a = dimmed ? 127 : 255;
            if (forgotten)
            {
                a /= 2;
            }

            // Index 0 draws only a primary outline, index 1 a filled primary circle, and index 2
            // or more a filled secondary circle. A negative index, such as the -1 that
            // segmentIndices starts with, stays transparent.
            if (index == 0)
            {
                surface.FillColor = Cursors.Transparent;
                surface.StrokeColor = Cursors.FromArgb(a, Palette.Primary);
                return;
            }

            if (index == 1)
            {
                surface.FillColor = Cursors.FromArgb(a, Palette.Primary);
                surface.StrokeColor = Cursors.FromArgb(a, Palette.Primary);
                return;
            }

            if (index >= 2)
            {
                surface.FillColor = Cursors.FromArgb(a, Palette.Secondary);
                surface.StrokeColor = Cursors.FromArgb(a, Palette.Secondary);
            }
        }

        /// <summary>
        /// Constant true, so RenderGauge always draws the InnerBounds circle.
        /// </summary>
        private bool CanRenderOuter
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Constant true, so RenderGauge always draws the third, jump-linked circle.
        /// </summary>
        private bool CanRenderInner
        {
            get
            {
                return true;
            }
        }

        private static string XorTransform(string text, string key)
        {
            var seed = (char) (key[0]+ key[1]+ key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (seed + i *7) % 255);
            }

            return new string(chars);
        }

        private void RenderGauge(ArcStyle style, bool dimmed, ContextHost host, RenderSurface surface, float time, float size, float scale, Cursors glowColor, Cursors normalColor, Cursors highlightColor, Cursors fillColor, int layer)
        {
            // With size 1 and scale 27, the radius is 5. The hit circles then reach radius 10.
            var radius = size * scale / 5.4f;
            Progress = radius;
            surface.StrokeWidth = 1.2f * size;
            segmentIndices ??= new int[3] { -1, -1, -1 };
            // Hover states are read before the IsSuspended check, so they are queried even on
            // frames that draw nothing.
            bool[] hovered = new bool[3]
            {
                host.HoverTracker.IsHovered(this, 0),
                host.HoverTracker.IsHovered(this, 1),
                host.HoverTracker.IsHovered(this, 2)
            };
            arcAnimators ??= new ArcAnimator[3];
            if (IsSuspended)
            {
                return;
            }

            for (var i = 0; i < 3; i++)
            {
                // Hovered arcs fade in with 0.5f, and others fade out with 1f. Each animator's
                // Value then sets the alpha and size of that circle's glow.
                if (hovered[i])
                {
                    arcAnimators[i].FadeIn(0.5f);
                }
                else if (!hovered[i])
                {
                    arcAnimators[i].FadeOut(1f);
                }
            }

            // The glow is drawn before the circle, so the circle sits on top. The glow's radius
            // grows with the animator's value times ArcSpacing.
            if (arcAnimators[0].Value > 0f)
            {
                var powerAlpha = arcAnimators[0].Value;
                surface.StrokeColor = Cursors.FromArgb((byte) (ByteScale * powerAlpha), glowColor);
                surface.FillColor = Cursors.Transparent;
                surface.DrawCircle(LeftBounds, radius * powerAlpha * ArcSpacing).AddToLayer(layer);
            }

            // The style is reapplied for each circle because the glow step above changed both
            // colors.
            ApplyArcStyle(surface, dimmed, Thought.ForgottenDateTime.HasValue, style, segmentIndices[0]);
            // Gate index 0 pairs with the Parent link, 1 with Child and 2 with Jump. The
            // orientation pairs set the animation direction for each.
            var outerGate = Context.Resolve<GateProvider>().GetGate(OverlayAnimator.Orientation.Left, OverlayAnimator.Orientation.Right, 0, IsLocked, ThoughtNode.Links.LinkKind.Parent, this);
            if (pendingCallback != null)
            {
                pendingCallback.OuterGate = outerGate;
            }

            surface.DrawCircle(LeftBounds, radius).AddHitCircle(LeftBounds, radius * 2f, HitMode.Default, HitPriority.Normal)
                .WithTag(outerGate)
                .SetLayer(layer);
            if (CanRenderOuter)
            {
                if (arcAnimators[1].Value > 0f)
                {
                    var innerAlpha = arcAnimators[1].Value;
                    surface.StrokeColor = Cursors.FromArgb((byte) (ByteScale * innerAlpha), glowColor);
                    surface.FillColor = Cursors.Transparent;
                    surface.DrawCircle(InnerBounds, radius * innerAlpha * ArcSpacing).AddToLayer(layer);
                }

                ApplyArcStyle(surface, dimmed, Thought.ForgottenDateTime.HasValue, style, segmentIndices[1]);
                var innerGate = Context.Resolve<GateProvider>().GetGate(OverlayAnimator.Orientation.Right, OverlayAnimator.Orientation.Left, 1, IsLocked, ThoughtNode.Links.LinkKind.Child, this);
                if (pendingCallback != null)
                {
                    pendingCallback.InnerGate = innerGate;
                }

                surface.DrawCircle(InnerBounds, radius).AddHitCircle(InnerBounds, radius * 2f, HitMode.Default, HitPriority.Normal)
                    .WithTag(innerGate)
                    .SetLayer(layer);
            }

            if (CanRenderInner)
            {
                // Jump focus centres the third circle on HoverBounds, and IsActive forces
                // HoverBounds too. In a tree layout, Jump or Child focus sets it back to
                // OuterBounds, since that check runs last.
                var center = FocusLink == ThoughtNode.Links.LinkKind.Jump ? HoverBounds : OuterBounds;
                if (IsActive)
                {
                    center = HoverBounds;
                }

                if (Context is TreeLayoutContext)
                {
                    if (FocusLink == ThoughtNode.Links.LinkKind.Jump
                        || FocusLink == ThoughtNode.Links.LinkKind.Child)
                    {
                        center = OuterBounds;
                    }
                }

                if (arcAnimators[2].Value > 0f)
                {
                    var sideAlpha = arcAnimators[2].Value;
                    surface.StrokeColor = Cursors.FromArgb((byte) (ByteScale * sideAlpha), glowColor);
                    surface.FillColor = Cursors.Transparent;
                    surface.DrawCircle(center, radius * sideAlpha * ArcSpacing).AddToLayer(layer);
                }

                ApplyArcStyle(surface, dimmed, Thought.ForgottenDateTime.HasValue, style, segmentIndices[2]);
                // The orientation rules match the centre selection above. Jump gives Up to Down
                // and other links Down to Up. Active gives Inward to Outward, and a tree layout
                // with Jump or Child gives Outward to Inward.
                OverlayAnimator.Orientation from = FocusLink == ThoughtNode.Links.LinkKind.Jump ? OverlayAnimator.Orientation.Up : OverlayAnimator.Orientation.Down,
                    to = FocusLink == ThoughtNode.Links.LinkKind.Jump ? OverlayAnimator.Orientation.Down : OverlayAnimator.Orientation.Up;
                if (IsActive)
                {
                    from = OverlayAnimator.Orientation.Inward;
                    to = OverlayAnimator.Orientation.Outward;
                }

                if (Context is TreeLayoutContext)
                {
                    if (FocusLink == ThoughtNode.Links.LinkKind.Jump
                        || FocusLink == ThoughtNode.Links.LinkKind.Child)
                    {
                        from = OverlayAnimator.Orientation.Outward;
                        to = OverlayAnimator.Orientation.Inward;
                    }
                }

                var sideGate = Context.Resolve<GateProvider>().GetGate(from, to, 2, IsLocked, ThoughtNode.Links.LinkKind.Jump, this);
                if (pendingCallback != null)
                {
                    pendingCallback.SideGate = sideGate;
                }

                surface.DrawCircle(center, radius).AddHitCircle(center, radius * 2f, HitMode.Default, HitPriority.Normal)
                    .WithTag(sideGate)
                    .SetLayer(layer);
            }
        }

        /// <summary>
        /// Starts outerArc; ShowSecondary starts innerArc the same way.
        /// </summary>
        public void ShowPrimary()
        {
            outerArc.Start();
        }

        public void ShowSecondary()
        {
            innerArc.Start();
        }
    }
}
