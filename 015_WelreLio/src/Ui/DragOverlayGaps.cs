// Gap: the thought's drag overlays (DragHighlightOverlay and its DragDisable, LeftRight and TopBottom kinds, in this
// folder) are handed the thought's view model and read and switch its drag highlight scheme (left/right or
// top/bottom), hide the overlays and start or cancel the drag; no file declares the view model or the scheme.
// Joins: Images.FromFile and Util.gdk_color / Util.ThoughtNormalBG, as the overlays call them from WelreLio.UI,
// are the project's image getter (DistribHelpers.GetImage) and the desktop colours (accent, content background).
using System;

namespace WelreLio.Core.ViewModel
{
    public class ThoughtViewModel
    {
        /// <summary>How a thought dragged over this one is highlighted: left/right or top/bottom halves.</summary>
        public WelreLio.UI.DiagramConstants.DragHighlightTypes drag_highlight_scheme { get; private set; }

        public bool overlays_visible { get; private set; } = true;

        public bool is_dragging { get; private set; }

        public event EventHandler OverlaysHidden;

        public void set_left_right_drag_highlight() => drag_highlight_scheme = WelreLio.UI.DiagramConstants.DragHighlightTypes.LeftRight;

        public void set_top_bottom_drag_highlight() => drag_highlight_scheme = WelreLio.UI.DiagramConstants.DragHighlightTypes.TopBottom;

        public void hide_overlays()
        {
            if (!overlays_visible)
            {
                return;
            }

            overlays_visible = false;
            OverlaysHidden?.Invoke(this, EventArgs.Empty);
        }

        public void start_drag() => is_dragging = true;

        public void cancel_drag() => is_dragging = false;
    }
}

namespace WelreLio.UI
{
    public static class DiagramConstants
    {
        public enum DragHighlightTypes
        {
            TopBottom,
            LeftRight
        }
    }

    internal static class Images
    {
        public static Xwt.Drawing.Image FromFile(string name, bool adaptToTheme) => WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetImage(name, adaptToTheme);
    }

    internal static class Util
    {
        public static Xwt.Drawing.Color gdk_color => WelreLio.Desktop.Colors.AccentColor;

        public static Xwt.Drawing.Color ThoughtNormalBG => WelreLio.Desktop.Colors.ContentBackgroundColor;
    }
}
