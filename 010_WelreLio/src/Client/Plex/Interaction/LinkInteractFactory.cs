/*
 * Turns pokes, hovers and menu actions on links into focus, highlight and context changes on the
 * plex. The factory holds the state that all link interactions share: the focused link rep, the
 * last highlighted id and the pre-hover source. Focusing a new link sets the old one back to
 * Normal style, records the new one as the focused item, re-renders and styles it Highlighted. A
 * poke on the link that is already focused goes to PokeFocusedLink instead.
 */
using System;
using CoreFx;

namespace WelreLio.Client.Plex.Interaction
{
  using Layouts;
  using Graphics;

  public class LinkInteractFactory : PlexInteractionFactory
  {
    public LinkInteractFactory(Plex plex) : base(plex) { }

    /// <summary>
    /// The link rep that currently has focus, or null when no link is focused; reps are matched by
    /// linkId.
    /// </summary>
    public LinkRep LastLinkFocused = null;

    public Guid? LastLinkHighlight = null;

    public AttachmentSourceInfo prehoverItem = null;

    public LinkInteract Create(LinkRep lr, Guid id) { return new LinkInteract(this, lr, id); }
  }

  public class LinkInteract : PlexInteraction
  {
    LinkInteractFactory factory;
    LinkRep lr;
    Guid id;

    public LinkInteract(LinkInteractFactory factory, 
      LinkRep lr, 
      Guid id)
    {
      this.factory = factory;
      this.lr = lr;
      this.id = id;
    }

    /// <summary>
    /// Two link interactions are equal when their ids match; the reps are not compared.
    /// </summary>
    public override bool Equals(object other)
    {
      if (other == this)
        return true;

      var li = other as LinkInteract;
      if (li == null)
        return false;

      if (this.id != li.id)
        return false;
      return true;
    }

    public override void OnInspectStart(StageInputEvent sie)
    {
      // Acts on the interaction tagged at the start of the gesture, and only once it is released.
      var li = sie.StartTag as LinkInteract;

      if (sie.Released)
      {
        FocusLink(li.lr);
        factory.Plex.InspectLink();
      }
    }

    public override void OnAlterStart(StageInputEvent sie)
    {
      var li = sie.StartTag as LinkInteract;

      if (sie.Released)
      {
        FocusLink(li.lr);
        factory.Plex.AlterLink();
      }
    }

    /// <summary>
    /// Always updates the context item, but returns early when this link is already focused, so its
    /// focus and style stay unchanged. The Highlighted style is skipped for a link whose linkId is
    /// the default Guid.
    /// </summary>
    void FocusLink(LinkRep linkRep)
    {
      this.factory.Plex.SetContextItem(linkRep);
      if (factory.LastLinkFocused != null)
      {
        if (factory.LastLinkFocused.linkId == linkRep.linkId)
        {
          return;
        }
        else
        {
          factory.Plex.Highlighter.TrySetLinkStyle(factory.LastLinkFocused, LinkRep.DisplayStyle.Normal);

          factory.LastLinkFocused = null;
          factory.Plex.SetFocusedItem(null);
        }
      }

      factory.LastLinkFocused = linkRep;
      factory.Plex.SetFocusedItem(new AttachmentSourceInfo(
        factory.LastLinkFocused.Link.Id, 
        WelreLio.Core.Model.Attachment.SourceKind.Link,
        LayoutType.CenterPlex));
      factory.Plex.RestageAndRender();
      factory.Plex.PlexUiHelper.RefreshContentSourceId();

      if (factory.LastLinkFocused.linkId != default(System.Guid))
        factory.Plex.Highlighter.TrySetLinkStyle(factory.LastLinkFocused, LinkRep.DisplayStyle.Highlighted);
    }

    public override void OnPokeStart(StageInputEvent sie)
    {
      // Stays empty unless a different link was focused; in that case it keeps that link's id so
      // its style can be reset below.
      Guid fromId = default(System.Guid);
      var li = sie.StartTag as LinkInteract;
      if (sie.Released)
      {
        if (factory.LastLinkFocused != null)
        {
          if (factory.LastLinkFocused.linkId == li.lr.linkId)
          {
            factory.Plex.SetContextItem(li.lr);
            // Layout sources are captured before the poke and cleared from the callback passed to
            // PokeFocusedLink.
            factory.Plex.CaptureCurrentLayoutAsExtraSafeSources();
            factory.Plex.PlexUiHelper.PokeFocusedLink(
              (int)sie.CurLocation.X,
              (int)sie.CurLocation.Y,
              delegate ()
              {
                factory.Plex.ClearExtraSafeSources();
              });
          }
          else
          {
            fromId = factory.LastLinkFocused.linkId;
            factory.Plex.Highlighter.TrySetLinkStyle(factory.LastLinkFocused, LinkRep.DisplayStyle.Normal);

            factory.LastLinkFocused = null;
            factory.Plex.SetFocusedItem(null);
          }
        }

        // Focus is null here either because nothing was focused or because the branch above just
        // unfocused another link. A poke on the already-focused link leaves focus set and skips
        // this block.
        if (factory.LastLinkFocused == null)
        {
          if (fromId != Guid.Empty)
          {
            // Looks the previous link up again by id and sets that rep to Normal as well.
            LinkRep linkRep = null;
            if (factory.Plex.TryGetLinkRep(fromId, out linkRep))
              factory.Plex.Highlighter.TrySetLinkStyle(linkRep, LinkRep.DisplayStyle.Normal);
          }

          factory.LastLinkFocused = li.lr;
          factory.Plex.SetFocusedItem(new AttachmentSourceInfo(
            factory.LastLinkFocused.Link.Id,
            WelreLio.Core.Model.Attachment.SourceKind.Link,
            LayoutType.CenterPlex));
          factory.Plex.RestageAndRender();
          factory.Plex.PlexUiHelper.RefreshContentSourceId();

          if (factory.LastLinkFocused != null)
          {
            if (factory.LastLinkFocused.linkId != default(System.Guid))
              factory.Plex.Highlighter.TrySetLinkStyle(factory.LastLinkFocused, LinkRep.DisplayStyle.Highlighted);
          }
        }
      }
    }

    public override void OnHoverStart(StageInputEvent sie)
    {
      var li = sie.CurTag as LinkInteract;
      // Highlighting and LastLinkHighlight use the interaction id, while the pre-hover item uses
      // lr.linkId.
      Guid from = li.id;

      factory.prehoverItem = new AttachmentSourceInfo(
        li.lr.linkId,
        WelreLio.Core.Model.Attachment.SourceKind.Link,
        LayoutType.CenterPlex);

      factory.Plex.ClearHighlights(from);
      factory.Plex.ChangeLinkHighlight(from, LinkRep.DisplayStyle.Highlighted);

      // Spring reps also get the style directly, and the expanded layout's animation is refreshed
      // so the change shows.
      if (li.lr is Layouts.Expanded.SpringRep)
      {
        factory.Plex.Highlighter.TrySetLinkStyle(li.lr, LinkRep.DisplayStyle.Highlighted);

        ExpandedLayout expanded = factory.Plex.CurrentLayout as ExpandedLayout;
        if (expanded != null)
          expanded.RefreshAnimationAndPhysics();
      }

      factory.LastLinkHighlight = from;
    }
  }
}
