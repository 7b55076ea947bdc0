/*
 * Finds the viewport surface region for a node at a point by converting the point to surface-local
 * coordinates and passing the node's padding and horizontal bounds to GetRegion.
 */
using CoreFx.System.Drawing;
using WelreLio.Rendering;

namespace WelreLio.Client.Graph.Layout.Physics;

public static class LayoutNodeExtensions
{
  #nullable disable
  public static Viewport.Region GetNodeRegion(
    this Viewport.Surface surface,
    LayoutNode node,
    PointF point,
    Transform transform)
  {
    float padding = node.Padding;
    float[] bounds = node.GetBounds();
    float left = bounds[0];
    float right = bounds[2];
    PointF local = node.ToSurface(point);
    return surface.GetRegion(local, 0f, padding, left, right, transform);
  }
}
