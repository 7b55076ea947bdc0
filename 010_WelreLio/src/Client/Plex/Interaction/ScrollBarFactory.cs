/*
 * Handles the scroll bars of a layout's scroll zones, numbered 0 to 5. Each interaction stands for
 * one zone's thumb (small) or track (big). Hovering sets that zone's flag in the factory's
 * isHighlighted array. Dragging the thumb scrolls to the matching absolute offset, and pressing on
 * the track steps the offset toward the pointer.
 */
using CoreFx.System.Drawing;

namespace WelreLio.Client.Plex.Interaction
{
  using Layouts;
  using Graphics;

  public class ScrollBarFactory : PlexInteractionFactory
  {
    public ScrollBarFactory(Plex plex) : base(plex)
    {
      isHighlighted = new bool[6];
    }

    /// <summary>
    /// One flag per zone, for indices 0 to 5, sized in the constructor.
    /// </summary>
    public bool[] isHighlighted = null;

    /// <summary>
    /// Returns false for a zone outside the array rather than indexing it.
    /// </summary>
    public bool IsScrollZoneHighlighted(int zone)
    {
      if (zone >= 0 && zone < isHighlighted.Length)
        return isHighlighted[zone];
      return false;
    }

    /// <summary>
    /// The thumb centre recorded at the start of a thumb drag; later events add their drag delta to
    /// it.
    /// </summary>
    public PointF oldScrollClickLocation;

    public ScrollBarInteract Create(ScrollLayout parent, int zone, RectangleF small, RectangleF big, bool isSmall)
    { return new ScrollBarInteract(this, parent, zone, small, big, isSmall); }
  }

  public class ScrollBarInteract : PlexInteraction
  {
    ScrollBarFactory factory;
    int zone;
    RectangleF big, small;
    bool isSmall;
    ScrollLayout parent;

    public ScrollBarInteract(ScrollBarFactory factory,
      ScrollLayout parent,
      int zone,
      RectangleF small,
      RectangleF big,
      bool isSmall)
    {
      this.parent = parent;
      this.zone = zone;
      this.big = big;
      this.small = small;
      this.isSmall = isSmall;
      this.factory = factory;
    }

    /// <summary>
    /// Matches on zone and on thumb versus track; the parent and the rectangles are not compared.
    /// </summary>
    public override bool Equals(object other)
    {
      if (other == this)
        return true;

      var sbi = other as ScrollBarInteract;
      if (sbi == null)
        return false;

      if (this.isSmall != sbi.isSmall)
        return false;

      if (this.zone != sbi.zone)
        return false;

      return true;
    }

    public override void OnHoverCur(StageInputEvent sie)
    {
      var sbi = sie.CurTag as ScrollBarInteract;

      bool prior = this.factory.isHighlighted[sbi.zone];
      this.factory.isHighlighted[sbi.zone] = !sie.Released;
      if (prior != this.factory.isHighlighted[sbi.zone])
        factory.Plex.RestageAndRender();
    }

    public override void OnPokeStart(StageInputEvent sie)
    {
      ScrollBarInteract sbi = (ScrollBarInteract)sie.StartTag;
      var parent = sbi.parent;

      if (parent == null) return;

      int zone = sbi.zone;
      if (zone < 0) zone = 0;
      if (zone > 5) zone = 5;

      if (sbi.isSmall)
      {
        PointF point;
        // Only the first event of the drag records the thumb centre. A thumb spanning x 10 to 30
        // and y 100 to 140 gives (20, 120), and a later delta of (0, 15) turns (20, 135) into an
        // offset.
        if (sie.StartTime == sie.CurTime)
        {
          RectangleF thumb = sbi.small;
          factory.oldScrollClickLocation = new PointF((thumb.Left * 0.5f) + (thumb.Right * 0.5f), (thumb.Top * 0.5f) + (thumb.Bottom * 0.5f));
        }
        point = new PointF(sie.DeltaLocation.X + factory.oldScrollClickLocation.X,
          sie.DeltaLocation.Y + factory.oldScrollClickLocation.Y);

        factory.Plex.DoScrollAbsolute(parent, factory.Plex.ActiveThoughtId,
          parent.XYToScrollOffset(sbi.big, sbi.small, zone, point), zone);
      }
    }

    public override void OnPokeCur(StageInputEvent sie)
    {
      var sbi = sie.CurTag as ScrollBarInteract;
      if (sbi == null) return;

      var parent = sbi.parent;
      if (!factory.Plex.IsValidScrollLayout(parent))
        return;

      int zone = sbi.zone;
      if (zone < 0) zone = 0;
      if (zone > 5) zone = 5;

      if (!sbi.isSmall)
      {
        // Steps only when DeltaTimeMS is at most 1 or above 490. The offset moves toward the
        // pointer by ItemsPerThumb, at least 1, so pos 12.5, offset 4 and speed 3 give 7.
        if (sie.DeltaTimeMS <= 1 || sie.DeltaTimeMS > 490)
        {
          float pos = parent.XYToScrollOffset(sbi.big, sbi.small, zone, sie.CurLocation);
          int scrollOffset = factory.Plex.GetScrollOffsets(parent, factory.Plex.ActiveThoughtId)[zone];
          int speed = parent.ItemsPerThumb(sbi.big, sbi.small, zone);
          if (speed < 1)
          {
            speed = 1;
          }
          if (pos > scrollOffset)
            scrollOffset += speed;
          else if (pos < scrollOffset)
            scrollOffset -= speed;
          factory.Plex.DoScrollAbsolute(parent, factory.Plex.ActiveThoughtId, scrollOffset, zone);
        }
      }
    }
  }
}
