using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;

namespace WelreLio.Client.Graph.Layout.Physics;

// Gap types of the force layout (ForceLayout.cs), declared nowhere in the tree, written from its use: nodes moved by
// Verlet steps (Position and PreviousPosition give the velocity), links pulling two nodes toward a length, the
// view the layout centres on, and the quadtree over the nodes through which the charges repel (Barnes-Hut).
public class LayoutNode
{
  public object Model { get; set; }
  public PointF Position { get; set; }
  public PointF PreviousPosition { get; set; }
  public PointF PinnedPosition { get; set; }
  public bool IsPinned { get; set; }
  public bool IsHidden { get; set; }
  public float Charge { get; set; }
  public float Weight { get; set; } = 1f;

  public void MoveX(double dx) => Position = new PointF(Position.X + (float) dx, Position.Y);

  public void MoveY(double dy) => Position = new PointF(Position.X, Position.Y + (float) dy);
}

public class LayoutLink
{
  public LayoutNode Source { get; set; }
  public LayoutNode Target { get; set; }
  public float Strength { get; set; } = 1f;
  public double Length { get; set; }
  public bool IsReleasing { get; set; }
  public float Release { get; set; }
}

public class Viewport
{
  public float Width { get; set; }
  public float Height { get; set; }
  public float Zoom { get; set; } = 16f;
}

// A square cell: a leaf holds at most one node; a node that falls on (nearly) the same place as the cell's node
// goes down into a child and the cell keeps its own, so an inner cell can hold a node too (the layout jitters it).
public class QuadNode
{
  public LayoutNode Item { get; private set; }
  public bool IsLeaf { get; private set; } = true;
  public QuadNode TopLeft { get; private set; }
  public QuadNode TopRight { get; private set; }
  public QuadNode BottomLeft { get; private set; }
  public QuadNode BottomRight { get; private set; }
  public RectangleF Extent { get; private set; }
  public double Charge { get; set; }
  public double ItemCharge { get; set; }
  public double CenterX { get; set; }
  public double CenterY { get; set; }

  QuadNode() { }

  public QuadNode(List<LayoutNode> nodes)
  {
    float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
    foreach (LayoutNode node in nodes)
    {
      left = Math.Min(left, node.Position.X);
      top = Math.Min(top, node.Position.Y);
      right = Math.Max(right, node.Position.X);
      bottom = Math.Max(bottom, node.Position.Y);
    }
    float size = nodes.Count == 0 ? 0f : Math.Max(right - left, bottom - top);
    Extent = new RectangleF(nodes.Count == 0 ? 0f : left, nodes.Count == 0 ? 0f : top, size, size);
    foreach (LayoutNode node in nodes)
      Insert(node, Extent);
  }

  void Insert(LayoutNode node, RectangleF extent)
  {
    if (!IsLeaf)
    {
      InsertIntoChild(node, extent);
    }
    else if (Item == null)
    {
      Item = node;
    }
    else if (Math.Abs(Item.Position.X - node.Position.X) + Math.Abs(Item.Position.Y - node.Position.Y) < 0.01f)
    {
      InsertIntoChild(node, extent);
    }
    else
    {
      LayoutNode previous = Item;
      Item = null;
      InsertIntoChild(previous, extent);
      InsertIntoChild(node, extent);
    }
  }

  void InsertIntoChild(LayoutNode node, RectangleF extent)
  {
    IsLeaf = false;
    float half = extent.Width / 2f;
    bool right = node.Position.X >= extent.X + half;
    bool below = node.Position.Y >= extent.Y + half;
    RectangleF childExtent = new RectangleF(right ? extent.X + half : extent.X, below ? extent.Y + half : extent.Y, half, half);
    QuadNode child = below ? (right ? BottomRight : BottomLeft) : (right ? TopRight : TopLeft);
    if (child == null)
    {
      child = new QuadNode { Extent = childExtent };
      if (below) { if (right) BottomRight = child; else BottomLeft = child; }
      else { if (right) TopRight = child; else TopLeft = child; }
    }
    child.Insert(node, childExtent);
  }

  // Calls the visitor on this cell and, unless it answers true (done with this cell), on each child cell.
  public void Visit(Func<QuadNode, RectangleF, bool> visitor, RectangleF extent)
  {
    if (visitor(this, extent))
      return;
    foreach (QuadNode child in new[] { TopLeft, TopRight, BottomLeft, BottomRight })
      child?.Visit(visitor, child.Extent);
  }
}
