/*
 * Turns wheel input over one scroll zone of a layout into a relative scroll of that zone for the
 * active thought. The zone number is clamped to 0 to 5. A zero delta instead lets the plex
 * relayout if it had extra layouts queued.
 */
using CoreFx.System.Drawing;

namespace WelreLio.Client.Plex.Interaction
{
  using Layouts;
  using Graphics;

  public class ScrollZoneFactory : PlexInteractionFactory
  {
    public ScrollZoneFactory(Plex plex) : base(plex) { }

    public ScrollZoneInteract Create(int zone, ScrollLayout parent) { return new ScrollZoneInteract(this, zone, parent); }
  }

  public class ScrollZoneInteract : PlexInteraction
  {
    ScrollZoneFactory factory;

    public ScrollLayout parent;

    /// <summary>
    /// Stays -1 until the constructor sets it, and is clamped to 0 to 5 before use.
    /// </summary>
    public int zoneNum = -1;

    public ScrollZoneInteract(ScrollZoneFactory factory, 
      int zone, 
      ScrollLayout parent)
    {
      this.factory = factory;
      zoneNum = zone;
      this.parent = parent;
    }

    public override bool Equals(object other)
    {
      if (other == this)
        return true;

      var szi = other as ScrollZoneInteract;
      if (szi == null)
        return false;

      if (zoneNum != szi.zoneNum)
        return false;

      return true;
    }

    public override void OnScrollCur(StageInputEvent sie)
    {
      ScrollZoneInteract szi = (ScrollZoneInteract)sie.CurTag;
      ScrollLayout parent = szi.parent;
      if (!factory.Plex.IsValidScrollLayout(parent))
        return;

      if (factory.Plex.CurrentLayout != null)
        factory.Plex.ResetSpecialAnimation();

      int zone = szi.zoneNum;
      if (zone < 0) zone = 0;
      if (zone > 5) zone = 5;
      float delta = sie.CurLocation.Y;

      // Zones 1 and 3 take horizontal input too. When X outweighs Y only X counts; otherwise both
      // are summed, so X 2 and Y 5 give 7.
      if (zone == 1 || zone == 3)
      {
        float deltaY = sie.CurLocation.Y;
        
        if (sie.CurLocation.X > 0 || sie.CurLocation.X < 0)
        {
          if (System.Math.Abs(sie.CurLocation.X) > System.Math.Abs(sie.CurLocation.Y))
            deltaY = 0;
        }

        delta = deltaY + sie.CurLocation.X;
      }

      if (parent != null && this.factory.Plex.PlatformInfo.IsMobileOs)
        factory.Plex.ClearHighlights();

      if (delta == 0)
      {
        if (factory.Plex.DequeueExtraLayouts())
          factory.Plex.Relayout(false, 1.0f);
      }
      else
        factory.Plex.DoScroll(parent, delta, zone, factory.Plex.ActiveThoughtId);
    }
  }
}
