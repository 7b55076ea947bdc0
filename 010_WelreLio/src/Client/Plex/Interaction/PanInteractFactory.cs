/*
 * Handles input on the plex background: wheel and drag panning, clicks and double-clicks,
 * right-click, dragging the active thought's position in the normal layout, and rubber-band
 * selection. The factory keeps the state that a gesture carries across events, such as the start
 * pan offset, the selection rectangle that AddDragRect draws, the drag start fraction and a cancel
 * flag. An event with DeltaTimeMS at most zero is treated as the first of a gesture and sets up
 * that state.
 */
using System;
using System.Linq;
using CoreFx.System.Drawing;

namespace WelreLio.Client.Plex.Interaction
{
  using Layouts;
  using Graphics;

  public class PanInteractFactory : PlexInteractionFactory
  {
    public PanInteractFactory(Plex plex) : base(plex) { }

    public PointF? lastPanOffset = null;

    public RectangleF? currentSelectionRect = null;

    public DateTime? PanLayoutRedrawDueDate = null;

    /// <summary>
    /// Set by TryCancelToggle to drop the selection in progress; cleared when that gesture is
    /// released.
    /// </summary>
    public bool toggleCancelled = false;

    /// <summary>
    /// The press position as a fraction of stage height for the normal-layout drag; -1 means no
    /// drag is in progress.
    /// </summary>
    public float starty = -1;

    public float lastActiveThoughtRatio = 0.5f;

    public PanInteract Create() { return new PanInteract(this); }

    public void TryCancelToggle()
    {
      toggleCancelled = true;
    }

    /// <summary>
    /// Does nothing without a selection rectangle. Otherwise it draws the rectangle with a faint
    /// white fill, a black outline and marching ants on layer 12, then re-renders.
    /// </summary>
    public void AddDragRect(Stage stage, RectangleF CurLayoutBounds)
    {
      if (this.currentSelectionRect == null)
        return;

      stage.FillColor = Color.FromArgb(38, Color.White);
      stage.StrokeColor = Color.FromArgb(255, Color.Black);
      stage.StrokeWidth = 1.5f;
      stage.CreateRectangle(this.currentSelectionRect.Value, 0, 0)
        .WithMarchingAnts(1, Color.White)
        .AddToLayer(12);

      this.Plex.RestageAndRender();
    }
  }

  public class PanInteract : PlexInteraction
  {
    PanInteractFactory factory;

    public const double DoubleClickTime = 0.4;
    /// <summary>
    /// Static, so every pan interaction shares the same double-click timing.
    /// </summary>
    private static DateTime lastPokeReleaseDateTime = DateTime.MinValue;

    public override bool Equals(object other)
    {
      if (other == this)
        return true;

      var pi = other as PanInteract;
      if (pi == null)
        return false;

      return true;
    }

    public PanInteract(PanInteractFactory factory)
    {
      this.factory = factory;
    }

    public override void OnScrollStart(StageInputEvent sie)
    {
      bool isButtonGesture = sie.DeltaTimeMS <= 0;

      if (factory.Plex.CurrentLayout == null)
        return;

      if (!(factory.Plex.CurrentLayout is OutlineLayout)
        && !(factory.Plex.CurrentLayout is MindmapLayout))
        return;

      if (isButtonGesture)
        factory.lastPanOffset = factory.Plex.CurrentLayout.PanOffset;

      float panMultiplier = 0.9975f;

      // Schedules a redraw 250 ms ahead and pans by four times the scroll amounts.
      factory.PanLayoutRedrawDueDate = DateTime.UtcNow +
        TimeSpan.FromSeconds(0.250);
      factory.Plex.PanLayout(new PointF(
        sie.CurLocation.X * 4,
        sie.CurLocation.Y * 4),
          panMultiplier);
    }

    public override void OnPokeStart(StageInputEvent sie)
    {
      if (sie.Released)
      {
        // Releases less than 0.4 s apart count as a double click: a release at 10.0 s and the next
        // at 10.3 s give 0.3, which is below 0.4.
        if ((sie.CurTime - PanInteract.lastPokeReleaseDateTime).TotalSeconds < PanInteract.DoubleClickTime)
          this.factory.Plex.PlexUiHelper.DoubleClickPlex();
        else
          this.factory.Plex.PlexUiHelper.ClickPlex();
        PanInteract.lastPokeReleaseDateTime = sie.CurTime;
      }

      // While a layout other than the expanded one is animating, the poke only clicks and ends any
      // drag on release.
      if (!(factory.Plex.CurrentLayout is ExpandedLayout))
      {
        if (this.factory.Plex.IsNormallyAnimating)
        {
          if (sie.Released)
            this.factory.starty = -1;
          return;
        }
      }

      bool isButtonGesture = sie.DeltaTimeMS <= 0;

      if (this.factory.Plex.CurrentLayout != null)
      {
        if (this.factory.Plex.CurrentLayout is OutlineLayout
          || this.factory.Plex.CurrentLayout is MindmapLayout
          || this.factory.Plex.CurrentLayout is ExpandedLayout)
        {
          if (isButtonGesture)
            factory.lastPanOffset = factory.Plex.CurrentLayout.PanOffset;

          float panMultiplier = 0.9975f;

          if (sie.Released)
            panMultiplier = 1.0f;

          factory.Plex.PanLayout(sie.DeltaLocation, panMultiplier);
        }
      }

      if (factory.Plex.CurrentLayout is NormalLayout)
      {
        if (sie.HasBeenEnqueuedDuringAnimation)
          return;

        if (isButtonGesture)
        {
          factory.starty = sie.CurLocation.Y / this.factory.Plex.Stage.Height;
          factory.lastActiveThoughtRatio = this.factory.Plex.CurrentLayout != null
            ? this.factory.Plex.CurrentLayout.activeThoughtRatio
          : 0.5f;
        }

        // Moves the active thought by the drag, measured as a fraction of stage height. On an
        // 800-high stage, a press at y 400 gives starty 0.5, and moving to y 480 adds 0.1 to the
        // ratio saved at press time before it is clamped. When the pointer has not moved, the poke
        // clears the selection instead.
        if (factory.starty >= 0)
        {
          var amount = (sie.CurLocation.Y / this.factory.Plex.Stage.Height) - factory.starty;
          if (amount != 0)
          {
            this.factory.Plex.UserState.ActiveThoughtRatio = factory.lastActiveThoughtRatio + amount;
            this.factory.Plex.ClampActiveThoughtRatioLimitsAndRelayout(true);
          }
          else
          {
            this.factory.Plex.PokeToClearSelection(null);
            this.factory.Plex.RequestALittleExtraAnimation();
          }
        }
      }

      if (sie.Released)
        factory.starty = -1;
    }

    public override void OnInspectStart(StageInputEvent sie)
    {
      if (sie.Released)
      {
        factory.Plex.RightClick();
      }
    }

    public override void OnToggleStart(StageInputEvent sie)
    {
      if (factory.Plex.CurrentLayout == null)
        return;

      factory.currentSelectionRect = new CoreFx.System.Drawing.RectangleF(
        sie.StartLocation.X,
        sie.StartLocation.Y,
        sie.CurLocation.X - sie.StartLocation.X,
        sie.CurLocation.Y - sie.StartLocation.Y
        );

      // The rectangle is clipped to the main layout bounds before it is drawn or hit-tested.
      factory.currentSelectionRect = Graphics.Geometry.IntersectWithRect(factory.currentSelectionRect.Value,
        factory.Plex.CurrentMainLayoutBounds);

      if (sie.DeltaTimeMS <= 0)
        factory.Plex.StopGates();

      factory.Plex.RestageAndRender();

      // The flag is cleared only on release, so every later event of a cancelled gesture also
      // drops the rectangle.
      if (factory.toggleCancelled)
      {
        factory.currentSelectionRect = null;
        if (sie.Released)
          factory.toggleCancelled = false;
        return;
      }

      if (sie.Released)
      {
        // On release, the thought reps inside the rectangle are sorted by the layout's sorter and
        // toggled by id, then the rectangle is dropped.
        var sorter = factory.Plex.CurrentLayout.GetThoughtSorter();
        var entries = factory.Plex.IntersectThoughtRepsInRect(factory.currentSelectionRect.Value);
        entries.Sort(sorter);
        factory.Plex.ToggleThoughts(
          entries.Select(t => t.Id),
          false,
          true);
        factory.currentSelectionRect = null;
      }
    }
  }
}
