/*
 * Opens the selection inspector when an inspect gesture on the selection context target is
 * released.
 */
namespace WelreLio.Client.Plex.Interaction
{
  using Layouts;
  using Graphics;

  public class SelectionContextInteractFactory : PlexInteractionFactory
  {
    public SelectionContextInteractFactory(Plex plex) : base(plex) { }

    public SelectionContextInteract Create()
      { return new SelectionContextInteract(this); }
  }

  public class SelectionContextInteract : PlexInteraction
  {
    SelectionContextInteractFactory factory;

    /// <summary>
    /// Any two selection context interactions compare equal, so they are interchangeable.
    /// </summary>
    public override bool Equals(object other)
    {
      if (other == this)
        return true;

      var sci = other as SelectionContextInteract;
      if (sci == null)
        return false;

      return true;
    }

    public SelectionContextInteract(SelectionContextInteractFactory factory)
    {
      this.factory = factory;
    }

    public override void OnInspectStart(StageInputEvent sie)
    {
      if (sie.Released)
        factory.Plex.PlexUiHelper.InspectSelection();
    }
  }
}
