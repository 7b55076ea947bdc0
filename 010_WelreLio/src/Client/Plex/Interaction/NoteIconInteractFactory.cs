/*
 * Routes input on a thought's note icon to plex actions on that thought. A released poke activates
 * it and a released inspect opens it for inspection. An alter on release or from a menu makes it
 * the context item and opens it for altering. Each hover update marks the icon hovered and
 * re-renders.
 */
using CoreFx;

namespace WelreLio.Client.Plex.Interaction
{
  using Layouts;
  using Graphics;

  public class NoteIconInteractFactory : PlexInteractionFactory
  {
    public NoteIconInteractFactory(Plex plex) : base(plex) { }

    public AttachmentSourceInfo prehoverItem = null;

    public NoteIconInteract Create(ThoughtRep thoughtRep) { return new NoteIconInteract(this, thoughtRep); }
  }

  public class NoteIconInteract : PlexInteraction
  {
    NoteIconInteractFactory factory;
    ThoughtRep thoughtRep;

    public NoteIconInteract(NoteIconInteractFactory factory, ThoughtRep thoughtRep)
    {
      this.factory = factory;
      this.thoughtRep = thoughtRep;
    }

    /// <summary>
    /// Equal when both refer to the same ThoughtRep instance.
    /// </summary>
    public override bool Equals(object other)
    {
      if (other == this)
        return true;

      var ni = other as NoteIconInteract;
      if (ni == null)
        return false;

      if (this.thoughtRep != ni.thoughtRep)
        return false;
      return true;
    }

    public override void OnPokeStart(StageInputEvent sie)
    {
      if (sie.Released)
      {
        factory.Plex.ActivateThought(thoughtRep.Thought.Id);
      }
    }

    public override void OnInspectStart(StageInputEvent sie)
    {
      if (sie.Released)
      {
        factory.Plex.PlexUiHelper.InspectThought(thoughtRep.Thought, false);
      }
    }

    public override void OnAlterStart(StageInputEvent sie)
    {
      if (sie.Released || sie.Provenance == Provenance.Menu)
      {
        // The context item is set before AlterThought, with LayoutType.Unknown as its layout.
        factory.Plex.SetContextItem(
          new AttachmentSourceInfo(
            thoughtRep.Thought.Id,
            WelreLio.Core.Model.Attachment.SourceKind.Thought,
            LayoutType.Unknown));
        factory.Plex.AlterThought(
          thoughtRep.ParentLayout,
          thoughtRep.Thought);
      }
    }

    public override void OnHoverCur(StageInputEvent sie)
    {
      var tiIcon = sie.CurTag as NoteIconInteract;

      // Runs on every hover update, so the plex restages each time.
      factory.Plex.Highlighter.SetIconHovered(tiIcon.thoughtRep.Thought.Id);

      factory.Plex.RestageAndRender();
    }
  }
}
