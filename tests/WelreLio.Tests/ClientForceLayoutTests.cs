using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.Client.Graph.Layout.Physics;
using WelreLio.Core.Model;
using Xunit;

namespace WelreLio.Tests
{
    // Force layout: one step keeps a pinned node on its pin and pulls the node linked to it in (the link is longer
    // than its length); once the layout has cooled below its floor, a step only reports that and moves nothing.
    public class ClientForceLayoutTests
    {
        [Fact]
        public void Tick_PinnedNodeStays_LinkedNodePulledIn_CooledLayoutStops()
        {
            var pinned = new LayoutNode { Model = new Thought { Id = Guid.NewGuid() }, IsPinned = true, PinnedPosition = new PointF(0, 0) };
            var free = new LayoutNode { Model = new Thought { Id = Guid.NewGuid() }, Position = new PointF(100, 0), PreviousPosition = new PointF(100, 0) };
            var nodes = new List<LayoutNode> { pinned, free };
            var links = new List<LayoutLink> { new LayoutLink { Source = pinned, Target = free, Length = 10 } };
            var viewport = new Viewport { Width = 200, Height = 0, Zoom = 16 };
            LayoutNode[] anchors = null;
            double alpha = 0.1;
            bool cooled = false;

            ForceLayout.Tick(() => cooled = true, links, nodes, viewport, ref alpha, ref anchors, new object());

            Assert.False(cooled);
            Assert.Equal(new PointF(0, 0), pinned.Position);
            Assert.InRange(free.Position.X, 10f, 99f);
            Assert.NotNull(anchors);

            PointF before = free.Position;
            alpha = 0.005;
            ForceLayout.Tick(() => cooled = true, links, nodes, viewport, ref alpha, ref anchors, new object());

            Assert.True(cooled);
            Assert.Equal(before, free.Position);
        }
    }
}
