/*
 * Animates a sidebar panel between a menu's start bounds and its collapsed or expanded bounds, and
 * draws a fading circular highlight. MenuButton and Close set AnimationStart, StartBounds,
 * IsClosing and Progress. StartAnimation then installs a frame callback that turns elapsed time
 * into progress, eases it and lerps CurrentBounds, which Draw paints on layer 21. On completion
 * the callback removes itself: opening sets IsOpen or IsFlat, while closing clears ActiveMenu and
 * ends the view's animation. StartFade arms a separate highlight that Draw advances on every call,
 * and its completion action runs once when the highlight runs out.
 */
using CoreFx.System.Drawing;
using System;

namespace WelreLio.Client.Interface.Sidebar
{
  public class MenuSidebar : SidebarPanel
  {
    public DateTime AnimationStart;
    public RectangleF CurrentBounds;
    public RectangleF StartBounds;
    public bool IsClosing;
    public MenuSelection PendingSelection;
    /// <summary>
    /// The furthest progress reached while opening; closing plays back from this value, so a
    /// half-open sidebar closes from where it stopped.
    /// </summary>
    public float Progress;
    public DateTime LastToggle;
    const float AnimationDuration = 0.2f;
    public bool IsFlat;
    public bool IsOpen;
    SidebarMenu activeMenu;

    RectangleF? fadeBounds;
    FadeAnimation fadeAnimation;
    PointF fadeOffset;
    WelreLio.Model.Settings.Theme theme;
    private Action fadeCompleted;

    /// <summary>
    /// Setting a menu takes its owner's color with the palette background as base; setting null
    /// resets BarColor to the default.
    /// </summary>
    public SidebarMenu ActiveMenu
    {
      set
      {
        activeMenu = value;
        if (activeMenu != null)
        {
          barColor = activeMenu.Owner.Color;
          barColor.BaseColor = View.Context.Palette.Background;
        }
        else
        {
          barColor = WelreLio.Graphics.Theming.ThemeColor.Default;
        }
      }
      get
      {
        return activeMenu;
      }
    }

    public WelreLio.Graphics.Theming.ThemeColor BarColor { get => barColor; }


    private WelreLio.Graphics.Theming.ThemeColor barColor = WelreLio.Graphics.Theming.ThemeColor.Default;
    public MenuSidebar(SidebarHost host) : base(host)
    {
    }

    /// <summary>
    /// Draws the active menu's background, bars and fade line within CurrentBounds, then the fade
    /// highlight. The color falls back from BarColor to the owner's color and then to
    /// SidebarMenu.DefaultColor.
    /// </summary>
    public void Draw(WelreLio.Graphics.RenderContext context)
    {
      if (activeMenu != null)
      {
        context.Clip = null;
        context.FillColor = WelreLio.Graphics.ArgbColor.Transparent;
        context.StrokeColor = WelreLio.Graphics.ArgbColor.Transparent;

        var hasBarColor = View.Colors.IsSet(barColor);
        WelreLio.Graphics.Theming.ThemeColor color;
        if (hasBarColor)
          color = barColor;
        else if (View.Colors.IsSet(activeMenu.Owner.Color))
          color = activeMenu.Owner.Color;
        else
          color = SidebarMenu.DefaultColor;

        //Set the color to use.
        if (hasBarColor)
        {
          CoreFx.System.Drawing.Color resolvedColor = View.Colors.Resolve(barColor);
          activeMenu.ApplyColor(context, resolvedColor);

          // An open sidebar with a set bar color restarts an opening animation from CurrentBounds;
          // the callback then targets ExpandedBounds and finishes with IsFlat true.
          if (IsOpen)
          {
            IsOpen = false;
            IsClosing = false;
            StartBounds = CurrentBounds;
            View.ResetLayout();
            View.IsAnimating = true;
            View.BeginAnimation();
            StartAnimation(View.Context);
            AnimationStart = DateTime.UtcNow;
          }
        }

        //Draw the top and bottom bars.
        context.FillBackground(color, CurrentBounds, !IsFlat).OnLayer(21);
        activeMenu.DrawBars(context, true, CurrentBounds, activeMenu.Owner.Style.BarHeight, 21);

        //Draw the fading line that goes at the start of the top bar.
        activeMenu.DrawFadeLine(context, CurrentBounds, 255, 21);
      }

      if (IsFading)
      {
        RectangleF fade = fadeBounds.Value;
        PointF location = WelreLio.Graphics.Geometry.GetLocation(fade);
        float x = location.X;
        float y = location.Y;
        int layer = 21;
        float lineWidth = context.LineWidth;
        context.FillColor = WelreLio.Graphics.ArgbColor.White;

        WelreLio.Graphics.ArgbColor highlight = theme.MenuBarColor;

        PointF offset = fadeOffset;
        PointF center = new PointF(x + offset.X, y + offset.Y);
        float remaining = fadeAnimation.Remaining;
        remaining = WelreLio.Utilities.Easing.SmoothStep(remaining);

        // The eased remaining value is inverted into t. For example, t = 0.25 gives a radius
        // factor of 3, a line width of 2.75 and alpha 191, so the circle grows and fades as t
        // rises.
        remaining = 1f - remaining;

        float radius = 12f * remaining;
        context.LineWidth = 1f + 7f * remaining;
        byte alpha = (byte)(255f * (1f - remaining));
        context.StrokeColor = WelreLio.Graphics.ArgbColor.FromArgb(alpha, highlight);
        context.DrawCircle(center, fade.Width * radius).OnLayer(layer);
        // The animation steps once per Draw, so the fade's pace depends on how often Draw runs.
        fadeAnimation.Advance(3f);
        context.LineWidth = lineWidth;
      }

      // The fading animation is done.
      if (fadeAnimation.Remaining <= 0f)
      {
        // Clearing fadeBounds ends IsFading. The completion action is nulled after its call, so it
        // runs once per StartFade.
        fadeBounds = null;

        if (fadeCompleted != null)
        {
          fadeCompleted();
          fadeCompleted = null;
        }
      }
    }

    /// <summary>
    /// True only from StartFade until the fade animation runs out.
    /// </summary>
    public bool IsFading { get => fadeBounds.HasValue && fadeAnimation.Remaining > 0f; }

    /// <summary>
    /// Starts the fading highlight.
    /// </summary>
    /// <param name="bounds">The location the highlight fades under.</param>
    /// <param name="offset">The offset of the highlight from that location.</param>
    /// <param name="onComplete">The action to call when the animation is complete.</param>
    public void StartFade(RectangleF bounds, PointF offset, Action onComplete)
    {
      // The theme is captured here, so the highlight color stays fixed for this fade.
      theme = View.Theme;
      fadeOffset = offset;
      fadeBounds = bounds;
      fadeAnimation.Restart();
      fadeCompleted = onComplete;
    }

    /// <summary>
    /// Called by the MenuButton.
    /// </summary>
    public void Close()
    {
      // If the animation is already closing then don't do it again.
      if (IsClosing)
        return;

      // StartBounds becomes the menu's Bounds, and Progress is kept so that closing runs back from
      // it.
      IsClosing = true;
      IsFlat = false;
      if (ActiveMenu != null)
        StartBounds = ActiveMenu.Bounds;

      AnimationStart = DateTime.UtcNow;

      View.IsAnimating = true;
      View.BeginAnimation();
      StartAnimation(View.Context);
    }

    public void StartAnimation(WelreLio.Graphics.RenderContext context)
    {
      // The callback replaces any earlier FrameCallback, so opening and closing never animate at
      // the same time.
      View.FrameCallback = new Action<double>((elapsed) =>
      {
        View.BeginFrame();

        // How far along the animation we are.
        float progress = (float)(DateTime.UtcNow.Subtract(AnimationStart).TotalSeconds / AnimationDuration);

        // The animation is complete.
        if (progress > 1f || IsClosing && progress > Progress)
        {
          // Completion triggers past 1, or, while closing, once progress passes the Progress
          // reached when opening; for example, after opening to 0.6, closing finishes after 0.12
          // s.
          progress = 1f;

          // Animate In:
          if (!IsClosing)
          {
            // Unregister this update function.
            View.FrameCallback = null;

            View.UpdateLayout();

            IsOpen = true;

            if (View.Colors.IsSet(barColor))
            {
              IsOpen = false;
              IsFlat = true;
            }
          }
          // Animate Out:
          else
          {
            // Closing teardown: a null ActiveMenu resets BarColor, and Progress 0 readies the next
            // opening.
            View.UpdateLayout();
            View.IsAnimating = false;
            View.FrameCallback = null;
            ActiveMenu = null;
            Progress = 0f;
            View.Invalidate();
            View.EndAnimation();
          }
        }

        // Execution continues after completion with progress clamped to 1, so an opening lands
        // exactly on its target bounds. While closing, amount runs down from Progress; for
        // example, Progress 0.6 at progress 0.2 gives 0.4, moving CurrentBounds back toward
        // StartBounds.
        float amount = progress;

        // The animation is closing so reverse it.
        if (IsClosing)
          amount = Progress - progress;

        // Change the animation to be a smoother stepping animation rather than linear.
        amount = WelreLio.Utilities.Easing.SmoothStep(amount);

        if (!IsClosing)
        {
          // Progress only grows while opening, recording how far the opening got.
          Progress = Math.Max(progress, Progress);
        }

        // Draw the animation.
        if (ActiveMenu != null)
        {
          RectangleF target;

          // A set bar color selects ExpandedBounds; otherwise the sidebar animates to
          // CollapsedBounds.
          if (View.Colors.IsSet(BarColor))
          {
            CoreFx.System.Drawing.Color resolvedColor = View.Colors.Resolve(BarColor);
            ActiveMenu.ApplyColor(View.Context, resolvedColor);
            target = ActiveMenu.ExpandedBounds;
          }
          else
          {
            target = ActiveMenu.CollapsedBounds;
          }

          CurrentBounds = WelreLio.Graphics.Geometry.Lerp(StartBounds, amount, target);

          View.Invalidate();
        }
      });
    }

    /// <summary>
    /// Each button shares this sidebar's animation state.
    /// </summary>
    public MenuButton CreateButton(SidebarMenu menu)
    {
      return new MenuButton(this, menu);
    }
  }
}
