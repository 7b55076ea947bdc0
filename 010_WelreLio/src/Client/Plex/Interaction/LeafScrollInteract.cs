/*
 * Scrolls a node's leaf list in the expanded layout and lights its scroll bar on hover. A scroll
 * moves the node, saves the node's new offset in the factory's map keyed by thought id, and
 * refreshes the layout's animation. A hover pins the node in the factory, and the hover's release
 * unpins it.
 */
using CoreFx.System.Drawing;
using System.Collections.Generic;


namespace WelreLio.Client.Plex.Interaction
{
  using Layouts;
  using Layouts.Expanded;
  using Graphics;

  public class LeafScrollInteract : PlexInteraction
  {
    LeafScrollFactory factory;
    NodeRep node;
    ExpandedLayout expanded;

    /// <summary>
    /// Scrolls the node first, then stores the node's resulting leafScrollOffset, not the delta, in
    /// the factory map under the thought id. The map is created on first use.
    /// </summary>
    void DoNodeLeafScroll(float delta, NodeRep node)
    {
      node.DoScrollBy(delta);

      if (factory.leafScrollOffsets == null)
        factory.leafScrollOffsets = new Dictionary<System.Guid, int>();
      var id = node.Thought.Id;
      if (!factory.leafScrollOffsets.ContainsKey(id))
        factory.leafScrollOffsets[id] = 0;

      factory.leafScrollOffsets[id] = node.leafScrollOffset;
    }

    /// <summary>
    /// Gives the empty Guid when there is no node or thought, so two such interactions compare
    /// equal.
    /// </summary>
    public System.Guid ThoughtId => node != null && node.Thought != null ? node.Thought.Id : default(System.Guid);

    public override bool Equals(object other)
    {
      if (other == this)
        return true;

      var li = other as LeafScrollInteract;
      if (li == null)
        return false;

      if (this.ThoughtId != li.ThoughtId)
        return false;
      return true;
    }

    public LeafScrollInteract(
      LeafScrollFactory factory,
      NodeRep node,
      ExpandedLayout expanded)
    {
      this.factory = factory;
      this.node = node;
      this.expanded = expanded;
    }

    public override void OnHoverStart(StageInputEvent sie)
    {
      if (sie.Released && factory.thoughtInteractNodeHover_Animated != null)
      {
        factory.Plex.Highlighter.MouseOutThought(factory.thoughtInteractNodeHover_Animated);
        factory.thoughtInteractNodeHover_Animated.Fixed = false;
        factory.thoughtInteractNodeHover_Animated.MouseOutHighlightScrollBar();
        factory.thoughtInteractNodeHover_Animated = null;
      }
      else
      {
        var node = (sie.CurTag as LeafScrollInteract).node;
        factory.thoughtInteractNodeHover_Animated = node;
        factory.thoughtInteractNodeHover_Animated.Fixed = true;
        factory.thoughtInteractNodeHover_Animated.HighlightScrollBar();
      }
    }

    public override void OnScrollCur(StageInputEvent sie)
    {
      var node = (sie.CurTag as LeafScrollInteract).node;
      // Folds both axes into one delta. When X outweighs Y, Y is dropped, so X 3 and Y 1 give 3.
      // Otherwise both are summed, so X 1 and Y 4 give 5.
      float delta = sie.CurLocation.Y;
      float deltaY = sie.CurLocation.Y;

      if (sie.CurLocation.X > 0 || sie.CurLocation.X < 0)
      {
        if (System.Math.Abs(sie.CurLocation.X) > System.Math.Abs(sie.CurLocation.Y))
          deltaY = 0;
      }

      delta = deltaY + sie.CurLocation.X;

      DoNodeLeafScroll( delta, node);
      expanded.RefreshAnimationAndPhysics();
    }
  }
}
