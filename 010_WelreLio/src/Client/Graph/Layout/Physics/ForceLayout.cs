/*
 * Advances a force-directed graph layout by one tick. Pinned nodes are reset first, and alpha
 * decays until it falls below a floor, at which point onCooled runs instead of any movement.
 * Otherwise, link springs, centre gravity, four edge anchors and quadtree-approximated charge
 * repulsion displace nodes before a friction-damped Verlet step. Alpha scales every force. Anchors
 * persist across calls through the ref argument, guarded by syncRoot. Repulsion only shifts
 * PreviousPosition, so it takes effect as velocity in the final integration pass.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.Diagnostics.Logging;
using WelreLio.Model.Entities;
using WelreLio.Rendering;
#nullable disable

namespace WelreLio.Client.Graph.Layout.Physics;

public class ForceLayout
{
  private static readonly ILogger Logger = LogManager.GetLogger(Decode("gR$\n=74\nE1\u0016òâ\u00A0ÅðÆÒ\u009FôÞ¿¢¡¯\u0091Çµ\u008F\u008Egcp~F\u0007rVR)\u001C;#\u0012\u0001\u000C\u0005", ""));
  public const float ReheatAlpha = 0.02f;
  private const float Gravity = 0.08f;
  private const float Friction = 0.65f;
  private const float ThetaSquared = 0.64f;
  private const float MaxDistanceSquared = float.PositiveInfinity;
  private const float LinkDamping = 0.95f;
  private const double MinAlpha = 0.005;
  private static Random random;

  public static void Tick(
    Action onCooled,
    List<LayoutLink> links,
    List<LayoutNode> nodes,
    Viewport viewport,
    ref double alpha,
    ref LayoutNode[] anchors,
    object syncRoot)
  {
    for (int index = 0; index < nodes.Count; ++index)
    {
      LayoutNode node = nodes[index];
      if (node.IsPinned)
      {
        node.Position = node.PinnedPosition;
        node.PreviousPosition = node.PinnedPosition;
      }
    }
    // Alpha shrinks by 0.01% per tick, so starting from 0.1 it takes roughly 30,000 ticks to drop
    // below MinAlpha.
    alpha = alpha * 0.9999;
    if (alpha < MinAlpha)
    {
      Logger.Write(LogMessage.Format(Decode("ÛÐ(!3~NFJ\u0016J-?:y0\u000F\u0017\u0006\u0015àù", "¯Yþî="), Array.Empty<object>()), 94);
      onCooled();
      return;
    }
    foreach (LayoutNode node in nodes)
    {
      // Charge becomes 50 more negative each tick and is clamped at -950, so a node starting at 0
      // reaches full repulsion after 19 ticks.
      node.Charge -= 50f;
      if (node.Charge < -950f)
        node.Charge = -950f;
    }
    int linkCount = links.Count;
    for (int index = 0; index < linkCount; ++index)
    {
      LayoutLink link = links[index];
      float strength = link.Strength;
      // A releasing link is weakened by dividing by 1 + Release before Release grows by 0.05. Once
      // Release passes 0.95 (it is clamped to 0..1), the link exerts no force.
      if (link.IsReleasing)
        strength /= 1f + link.Release;
      if (link.IsReleasing)
        link.Release += 0.05f;
      if (link.Release < 0f)
        link.Release = 0f;
      if (link.Release > 1f)
        link.Release = 1f;
      if (!link.IsReleasing || !(link.Release > 0.95))
      {
        LayoutNode source = link.Source;
        LayoutNode target = link.Target;
        double dx = target.Position.X - source.Position.X;
        double dy = target.Position.Y - source.Position.Y;
        double distance = dx * dx + dy * dy;
        if (distance > 0.0)
        {
          distance = Math.Sqrt(distance);
          // Example: alpha 0.1, strength 1, distance 10 and length 6 give 0.1*4/10 = 0.04, damped
          // to 0.038, so a link longer than its rest length pulls the ends together and a shorter
          // one pushes them apart.
          double factor = alpha * strength * (distance - link.Length) / distance;
          factor *= LinkDamping;
          dx *= factor;
          dy *= factor;
          // The target moves by the source's weight fraction and the source by the rest. With
          // source weight 3 and target weight 1, the target covers 75% of the correction and the
          // source 25%.
          double share = source.Weight / (target.Weight + source.Weight);
          if (!target.IsPinned)
          {
            target.MoveX((float) (-dx * share));
            target.MoveY((float) (-dy * share));
          }
          share = 1.0 - share;
          if (!source.IsPinned)
          {
            source.MoveX((float) (dx * share));
            source.MoveY((float) (dy * share));
          }
        }
      }
    }
    // Gravity pulls unpinned nodes toward the viewport centre in layout units. For example, zoom 2
    // and width 800 give scale 8 and centreX 3200.
    float scale = 16f / viewport.Zoom;
    double pull;
    if ((pull = alpha * Gravity) > 0.0)
    {
      float centerX = viewport.Width * scale / 2f;
      float centerY = viewport.Height * scale / 2f;
      if (pull > 0.0)
      {
        foreach (LayoutNode node in nodes)
        {
          if (!node.IsPinned)
          {
            node.MoveX((centerX - node.Position.X) * pull);
            node.MoveY((centerY - node.Position.Y) * pull);
          }
        }
      }
    }
    // Anchor points in order: right-middle, top-centre, left-middle, bottom-centre.
    double[] anchorX = new double[4]
    {
      viewport.Width * scale,
      viewport.Width * scale / 2f,
      0.0,
      viewport.Width * scale / 2f
    };
    double[] anchorY = new double[4]
    {
      viewport.Height * scale / 2f,
      0.0,
      viewport.Height * scale / 2f,
      viewport.Height * scale
    };
    lock (syncRoot)
    {
      // Anchors are chosen once and then reused through the ref parameter. Each visible node whose
      // Id has not yet won competes for every anchor by Manhattan distance, and its Id is recorded
      // as soon as it wins any of them.
      if (anchors == null && alpha > 0.0025)
      {
        anchors = new LayoutNode[4];
        double[] bestDistances = new double[4];
        HashSet<Guid> usedIds = new HashSet<Guid>();
        foreach (LayoutNode node in nodes)
        {
          if (!usedIds.Contains(((Entity) node.Model).Id) && !node.IsHidden)
          {
            for (int index = 0; index < 4; ++index)
            {
              double distance = DistanceTo(node, anchorX[index], anchorY[index]);
              if (anchors[index] == null || distance < bestDistances[index])
              {
                bestDistances[index] = distance;
                anchors[index] = node;
                usedIds.Add(((Entity) node.Model).Id);
              }
            }
          }
        }
      }
      // Each anchor node is pulled toward its edge point at half gravity. Unfilled slots are
      // ignored by PullToward.
      for (int index = 0; index < 4; ++index)
        PullToward(anchors[index], 0.5, anchorX[index], anchorY[index], alpha);
    }
    QuadNode tree = new QuadNode(nodes);
    float stepAlpha = (float) alpha;
    // Charges and centres must be accumulated before the repulsion visits read them.
    AccumulateCharge(tree, stepAlpha);
    for (int index = 0; index < nodes.Count; ++index)
    {
      LayoutNode node = nodes[index];
      if (!node.IsPinned)
        tree.Visit(CreateRepulsion(node), tree.Extent);
    }
    foreach (LayoutNode node in nodes)
    {
      if (node.IsPinned)
      {
        node.PreviousPosition = node.Position;
      }
      else
      {
        PointF position = node.Position;
        // Velocity is the last displacement scaled by Friction. Example: previous (0,0) and
        // current (10,0) give velocity 6.5, so the node ends at (16.5,0) with previous (10,0).
        float velocityX = -(node.PreviousPosition.X - node.Position.X) * Friction;
        float velocityY = -(node.PreviousPosition.Y - node.Position.Y) * Friction;
        node.PreviousPosition = position;
        node.MoveX(velocityX);
        node.MoveY(velocityY);
      }
    }
  }

  /// <summary>
  /// Recursively sets each quad's alpha-scaled total charge and its charge-weighted centre,
  /// combining child quads with the quad's own item.
  /// </summary>
  private static void AccumulateCharge(QuadNode quad, double alpha)
  {
    if (random == null)
      random = new Random();
    double weightedX = 0.0;
    double weightedY = 0.0;
    quad.Charge = 0.0;
    if (!quad.IsLeaf)
    {
      Action<QuadNode> accumulate = child =>
      {
        if (child == null)
          return;
        AccumulateCharge(child, alpha);
        quad.Charge += child.Charge;
        weightedX += child.Charge * child.CenterX;
        weightedY += child.Charge * child.CenterY;
      };
      accumulate(quad.TopLeft);
      accumulate(quad.TopRight);
      accumulate(quad.BottomLeft);
      accumulate(quad.BottomRight);
    }
    if (quad.Item != null)
    {
      // An item stored in an internal quad is jittered by up to ±0.5 per axis to separate
      // coincident points.
      if (!quad.IsLeaf)
        quad.Item.Position = new PointF(quad.Item.Position.X + (float) random.NextDouble() - 0.5f, quad.Item.Position.Y + (float) random.NextDouble() - 0.5f);
      double charge = alpha * quad.Item.Charge;
      quad.Charge += quad.ItemCharge = charge;
      weightedX += charge * quad.Item.Position.X;
      weightedY += charge * quad.Item.Position.Y;
    }
    quad.CenterX = weightedX / quad.Charge;
    quad.CenterY = weightedY / quad.Charge;
  }

  /// <summary>
  /// Moves a node a fraction, alpha*Gravity*strength, of the way toward (x, y).
  /// </summary>
  private static void PullToward(LayoutNode node, double strength, double x, double y, double alpha)
  {
    if (node == null)
      return;
    double factor = alpha * Gravity * strength;
    if (factor > 0.0)
    {
      node.MoveX((x - node.Position.X) * factor);
      node.MoveY((y - node.Position.Y) * factor);
    }
  }

  /// <summary>
  /// Each char is XORed with (seed + 7*index) mod 255, where seed is the sum of the first four key
  /// chars. Keys shorter than four chars return the text unchanged.
  /// </summary>
  private static string Decode(string text, string key)
  {
    if (key.Length < 4) return text;
    char seed = (char) (key[0] + key[1] + key[2] + key[3]);
    char[] chars = text.ToCharArray();
    for (int index = 0; index < chars.Length; ++index)
      chars[index] = (char) (chars[index] ^ ((seed + index * 7) % 255));
    return new string(chars);
  }

  /// <summary>
  /// Manhattan distance, used only to rank anchor candidates.
  /// </summary>
  private static double DistanceTo(LayoutNode node, double x, double y)
  {
    double dx = node.Position.X - x;
    double dy = node.Position.Y - y;
    return Math.Abs(dx) + Math.Abs(dy);
  }

  /// <summary>
  /// Builds the Barnes–Hut visitor for one node. Repulsion is applied to PreviousPosition; since
  /// charges are negative, this shifts PreviousPosition toward the quad, so the node's velocity
  /// points away.
  /// </summary>
  private static Func<QuadNode, RectangleF, bool> CreateRepulsion(LayoutNode node)
  {
    return (quad, extent) =>
    {
      if (!ReferenceEquals(quad.Item, node))
      {
        double factor;
        double dx = (float) (quad.CenterX - node.Position.X);
        double dy = (float) (quad.CenterY - node.Position.Y);
        double width = extent.Width;
        double distanceSquared = dx * dx + dy * dy;
        // This is the opening-angle test, width/distance < 0.8. Example: width 8 at distance 12
        // gives 100 < 144, so the whole quad acts as one charge at its centre and true is
        // returned.
        if (width * width / ThetaSquared < distanceSquared)
        {
          if (distanceSquared < MaxDistanceSquared)
          {
            factor = quad.Charge / distanceSquared;
            node.PreviousPosition = new PointF((float) (node.PreviousPosition.X - dx * factor), (float) (node.PreviousPosition.Y - dy * factor));
          }
          return true;
        }
        // For a quad too close to treat as a whole, only its own item pushes, and a point at
        // exactly the same position is skipped.
        if (quad.Item != null && distanceSquared != 0.0 && distanceSquared < MaxDistanceSquared)
        {
          factor = quad.ItemCharge / distanceSquared;
          node.PreviousPosition = new PointF((float) (node.PreviousPosition.X - dx * factor), (float) (node.PreviousPosition.Y - dy * factor));
        }
      }
      // An empty-charge quad also reports true.
      return quad.Charge == 0.0;
    };
  }
}
