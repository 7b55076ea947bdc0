/*
 * Routes input on a tag shown on a thought to actions on the tag's own thought. A released poke
 * activates the tag thought, and a released inspect opens the tag in the context of the tagged
 * thought. An alter on release or from a menu edits the tag thought within the tagged rep's
 * layout. Hovering highlights both and re-renders.
 */
using CoreFx;

namespace WelreLio.Client.Plex.Interaction
{
  using Layouts;
  using Graphics;
  using WelreLio.Core.Model;

  public class TagInteractFactory : PlexInteractionFactory
  {
    public TagInteractFactory(Plex plex) : base(plex) { }

    public AttachmentSourceInfo prehoverItem = null;

    public TagInteract Create(ThoughtRep taggedThoughtRep, Thought tagThought) { return new TagInteract(this, taggedThoughtRep, tagThought); }
  }

  public class TagInteract : PlexInteraction
  {
    TagInteractFactory factory;
    ThoughtRep taggedThoughtRep;
    Thought tagThought;

    public TagInteract(TagInteractFactory factory, 
      ThoughtRep taggedThoughtRep,
      Thought tagThought)
    {
      this.factory = factory;
      this.taggedThoughtRep = taggedThoughtRep;
      this.tagThought = tagThought;
    }

    /// <summary>
    /// Equal when the tagged rep is the same instance and the tag thought ids match.
    /// </summary>
    public override bool Equals(object other)
    {
      if (other == this)
        return true;

      var ti = other as TagInteract;
      if (ti == null)
        return false;

      if (this.taggedThoughtRep != ti.taggedThoughtRep)
        return false;
      if (this.tagThought.Id != ti.tagThought.Id)
        return false;
      return true;
    }

    public override void OnPokeStart(StageInputEvent sie)
    {
      if (sie.Released)
      {
        factory.Plex.ActivateThought(tagThought.Id);
      }
    }

    public override void OnInspectStart(StageInputEvent sie)
    {
      if (sie.Released)
      {
        factory.Plex.PlexUiHelper.InspectTagForThought(
          tagThought,
          taggedThoughtRep.Thought);
      }
    }

    public override void OnAlterStart(StageInputEvent sie)
    {
      if (sie.Released  || sie.Provenance == Provenance.Menu)
      {
        // The tag thought, not the tagged thought, becomes the context item before it is altered.
        factory.Plex.SetContextItem(
          new AttachmentSourceInfo(
            tagThought.Id,
            WelreLio.Core.Model.Attachment.SourceKind.Thought,
            LayoutType.Unknown));
        factory.Plex.AlterThought(
          taggedThoughtRep.ParentLayout,
          tagThought);
      }
    }

    public override void OnHoverCur(StageInputEvent sie)
    {
      var ti = sie.CurTag as TagInteract;

      // Both the tagged thought and the tag are marked so that each can be drawn hovered.
      factory.Plex.Highlighter.SetThoughtWithHoveredTag(
        ti.taggedThoughtRep.Thought.Id);
      factory.Plex.Highlighter.SetHoveredTag(ti.tagThought.Id);

      factory.Plex.RestageAndRender();
    }
  }
}
