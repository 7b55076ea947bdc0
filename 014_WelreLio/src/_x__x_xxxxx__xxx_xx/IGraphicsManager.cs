/*
 * Declares the rendering contracts: a manager that supplies render contexts and offscreen
 * renderers, a controller that drives a stage, and a platform drawing surface with shape, text,
 * image and clip primitives. An offscreen renderer from CreateOffscreenRenderer is tied to one
 * controller and a fixed width and height, and its output is produced later by its RenderTo. The
 * manager and the platform surface both expose an IImageManager. The enums here are parameters to
 * the drawing calls.
 */
using WelreLio.__x_x__x__x_x___xxxx__x_;
using WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____;

namespace WelreLio._x__x_xxxxx__xxx_xx
{
    /// <summary>
    /// Normal is the zero value, so an unset RenderMode field reads as Normal.
    /// </summary>
    public enum RenderMode
    {
        Normal = 0,
        Offscreen = 1
    }

    /// <summary>
    /// Passed to DrawRectangle and DrawPath. DrawPath uses Solid when the argument is omitted.
    /// </summary>
    public enum StrokeStyle
    {
        Solid = 0,
        Dashed = 1,
        Dotted = 2
    }

    public enum ElementKind
    {
        None = 0,
        Thought = 1,
        Link = 2,
        Gate = 3,
        Label = 4,
        Icon = 5,
        Image = 6,
        Tag = 7,
        Note = 8,
        Attachment = 9,
        Background = 10
    }

    /// <summary>
    /// RedrawRequested is a settable delegate property, not an event, so assigning it replaces any
    /// earlier handler instead of adding another.
    /// </summary>
    public interface IStageController
    {
        _xxxx__xxx_x____x__x__x GetContext();
        global::System.Action RedrawRequested { get; set; }
        bool IsBusy();
        void Navigate(PointerInteraction target, bool animate = false);
        void Start();
        void Stop();
        bool IsRunning();
    }

    public interface IGraphicsManager
    {
        IImageManager ImageManager { get; }
        _xxxx__xxx_x____x__x__x CreateRenderContext();
        IOffscreenStageRenderer CreateOffscreenRenderer(IStageController controller, int width, int height);
    }

    /// <summary>
    /// Begin and End take the same target and pointer context, marking the two ends of one
    /// interaction.
    /// </summary>
    public interface Interact<T>
    {
        void Begin(T target, PointerInteraction context);
        void End(T target, PointerInteraction context);
    }

    public interface IPlatformGraphics
    {
        IImageManager ImageManager { get; }
        object NativeContext { get; set; }
        void Attach(object target);

        global::CoreFx.System.Drawing.SizeF MeasureText(string text, string fontName, float fontSize);
        /// <summary>
        /// Unlike MeasureText, this takes no font name or size, so the font used for the count
        /// depends on the implementation.
        /// </summary>
        int CountFittingCharacters(string text, int width);
        void DrawEllipse(_xx__xxx__x___xx_xx___ fill, _xx__xxx__x___xx_xx___ stroke, float strokeWidth, global::CoreFx.System.Drawing.PointF center, float radius);
        void DrawRectangle(_xx__xxx__x___xx_xx___ fill, _xx__xxx__x___xx_xx___ stroke, float strokeWidth, global::CoreFx.System.Drawing.RectangleF bounds, float radiusX, float radiusY, StrokeStyle style, float opacity);
        void DrawLines(_xx__xxx__x___xx_xx___ stroke, float strokeWidth, global::CoreFx.System.Drawing.PointF[] points, bool closed, float opacity);
        void DrawPath(_xx__xxx__x___xx_xx___ fill, _xx__xxx__x___xx_xx___ stroke, float strokeWidth, global::System.Collections.Generic.List<WelreLio._x__x_xxxxx__xxx_xx._xxx___xx_x_xx__x_xx__._x_x_xx_xxxx_xxx______x.IPathCommand> commands, StrokeStyle style = StrokeStyle.Solid, float opacity = 0);
        void DrawText(_xx__xxx__x___xx_xx___ brush, string text, string fontName, float fontSize, global::CoreFx.System.Drawing.PointF location, float maxWidth);
        void DrawImage(WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x image, global::CoreFx.System.Drawing.RectangleF bounds, float opacity, bool highQuality);
        _xx__xxx__x___xx_xx___ CreateImageBrush(WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x image);
        /// <summary>
        /// SaveState and RestoreState are declared as a pair, as are SetClip and ResetClip.
        /// </summary>
        void SaveState();
        void RestoreState();
        void SetClip(global::CoreFx.System.Drawing.RectangleF clip);
        void ResetClip();
        void Flush();
        void DrawImageFrame(WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x image, _xx__xxx__x___xx_xx___ fill, _xx__xxx__x___xx_xx___ stroke, global::CoreFx.System.Drawing.RectangleF bounds, global::CoreFx.System.Drawing.RectangleF source, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xx__x___x___ mode);
    }

}
