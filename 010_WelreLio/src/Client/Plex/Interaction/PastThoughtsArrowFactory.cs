/*
 * Drives the two arrows that page through past thoughts. Hovering an arrow sets its flag in the
 * factory and re-renders only when a flag changes. A released poke shifts the shared offset by the
 * arrow's direction, and the plex then updates its past-thoughts display.
 */
namespace WelreLio.Client.Plex.Interaction
{
  using Layouts;
  using Graphics;

  public class PastThoughtsArrowFactory : PlexInteractionFactory
  {
    public PastThoughtsArrowFactory(Plex plex) : base(plex) { }

    /// <summary>
    /// Kept at zero or above by OnPokeStart.
    /// </summary>
    public int pastThoughtsOffset = 0;

    public bool IsLeftHighlighted = false;
    public bool IsRightHighlighted = false;

    public PastThoughtsArrowInteract Create(int direction) { return new PastThoughtsArrowInteract(this, direction); }
  }

  public class PastThoughtsArrowInteract : PlexInteraction
  {
    PastThoughtsArrowFactory factory;

    public int direction;

    public PastThoughtsArrowInteract(
      PastThoughtsArrowFactory factory,
      int direction)
    {
      this.factory = factory;
      this.direction = direction;
    }

    /// <summary>
    /// Equal when the directions match.
    /// </summary>
    public override bool Equals(object other)
    {
      if (other == this)
        return true;

      var pti = other as PastThoughtsArrowInteract;
      if (pti == null)
        return false;

      if (pti.direction != this.direction)
        return false;

      return true;
    }

    public override void OnHoverCur(StageInputEvent sie)
    {
      var spti = sie.CurTag as PastThoughtsArrowInteract;

      // Direction 1 drives the left flag; any other direction drives the right one.
      if (spti.direction == 1)
      {
        bool prior = factory.IsLeftHighlighted;
        factory.IsLeftHighlighted = !sie.Released;
        if (prior != factory.IsLeftHighlighted)
          factory.Plex.RestageAndRender();
      }
      else
      {
        bool prior = factory.IsRightHighlighted;
        factory.IsRightHighlighted = !sie.Released;
        if (prior != factory.IsRightHighlighted)
          factory.Plex.RestageAndRender();
      }
    }

    public override void OnPokeStart(StageInputEvent sie)
    {
      // Acts once per poke, when it is released.
      if (sie.Released)
      {
        PastThoughtsArrowInteract spti = (PastThoughtsArrowInteract)sie.StartTag;
        factory.Plex.MakeActiveThoughtLookActive();
        // An offset of 0 with direction -1 gives -1, which is clamped back to 0.
        factory.pastThoughtsOffset += spti.direction;
        if (factory.pastThoughtsOffset < 0)
          factory.pastThoughtsOffset = 0;
        factory.Plex.UpdatePastThoughts(true);
      }
    }
  }
}
